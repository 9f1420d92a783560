using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.VisualTree;
using Solribex.Liquido.Exemplo;
using Solribex.Liquido.Testes;

[assembly: AvaloniaTestApplication(typeof(AplicacaoTeste))]

namespace Solribex.Liquido.Testes;

/// <summary>The example's application, headless.</summary>
public static class AplicacaoTeste
{
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<AplicacaoExemplo>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).WithInterFont();
}

/// <summary>A screen opened the way the example opens it, in a 1280x800 window.</summary>
public sealed class Tela
{
    public Hospedeiro Hospedeiro { get; } = new();
    public Window Janela { get; }
    public bool Voltou { get; private set; }

    public Tela(string nome)
    {
        Janela = new Window { Width = 1280, Height = 800 };
        Janela.Content = Hospedeiro.Abrir(nome, () => Voltou = true);
        Janela.Show();
        Janela.UpdateLayout();
    }

    public object Modelo => ((Control)Janela.Content!).DataContext!;

    /// <summary>The visible controls of a type, in tree order, the popups' content included.</summary>
    public List<T> Todos<T>() where T : Visual
    {
        Janela.UpdateLayout();
        return Janela.GetVisualDescendants().OfType<T>().Where(c => c.IsEffectivelyVisible).ToList();
    }

    /// <summary>A finger's tap at the control's centre: press and release, as on the touch screen.</summary>
    public void Tocar(Visual controle) => Segurar(controle, () => { });

    /// <summary>Holds the finger on the control while the action runs.</summary>
    public void Segurar(Visual controle, Action enquanto)
    {
        Janela.UpdateLayout();
        var centro = controle.TranslatePoint(new Point(controle.Bounds.Width / 2, controle.Bounds.Height / 2), Janela)!.Value;
        Janela.MouseDown(centro, MouseButton.Left);
        enquanto();
        Janela.MouseUp(centro, MouseButton.Left);
        Janela.UpdateLayout();
    }

    public void Tocar(string texto) => Tocar(Todos<Button>().Last(b => Textos(b).Contains(texto)));

    /// <summary>Types into a numeric box as the on-screen keyboard would; empty text erases it.</summary>
    public void Digitar(Visual caixaNumerica, string texto)
    {
        var caixa = caixaNumerica.GetVisualDescendants().OfType<TextBox>().First();
        caixa.Focus();
        caixa.SelectAll();
        if (texto.Length == 0)
            Janela.KeyPressQwerty(PhysicalKey.Backspace, RawInputModifiers.None);
        else
            Janela.KeyTextInput(texto);
        Janela.UpdateLayout();
    }

    public string TextoDe(Visual caixaNumerica) => caixaNumerica.GetVisualDescendants().OfType<TextBox>().First().Text ?? string.Empty;

    public static List<string> Textos(Visual controle) =>
        controle.GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text ?? string.Empty).ToList();

    public List<string> TextosNaTela() => Todos<TextBlock>().Select(t => t.Text ?? string.Empty).ToList();
}
