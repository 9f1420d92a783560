/*
 * Starts the example as a classic desktop application with the Inter font, the dark Fluent theme
 * and the module's styles. It then opens one screen, chosen by the first command-line argument, in
 * a fixed window, while a timer keeps advancing the host's machine.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using Avalonia.Threading;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

namespace Solribex.Liquido.Exemplo;

public static class Program
{
    /// <summary>dotnet run --project example -- ScreenClass</summary>
    [STAThread]
    public static void Main(string[] args) =>
        AppBuilder.Configure<AplicacaoExemplo>().UsePlatformDetect().WithInterFont().StartWithClassicDesktopLifetime(args);
}

/// <summary>The host application: Fluent theme and the module's styles, one screen in a 1280x800 window.</summary>
public class AplicacaoExemplo : Application
{
    /// <summary>
    /// Serves both as the timer interval and as the time each tick adds to the machine.
    /// </summary>
    private static readonly TimeSpan Passo = TimeSpan.FromMilliseconds(100);

    public override void Initialize()
    {
        RequestedThemeVariant = Avalonia.Styling.ThemeVariant.Dark;
        Styles.Add(new FluentTheme());
        Styles.Add(new LayoutStylesLiquido());
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // The list pattern takes the first argument when there is one, so running with
            // ApresentacaoAbastecerTanque opens and titles that page; with no arguments the
            // incremental simulation screen opens.
            var nomeTela = desktop.Args is [var nome, ..] ? nome : nameof(ApresentacaoSimulacaoIncremental);
            var hospedeiro = new Hospedeiro();
            var janela = new Window { Title = nomeTela, Width = 1280, Height = 800, CanResize = false };
            janela.Content = hospedeiro.Abrir(nomeTela, janela.Close);
            // The machine's time runs with the clock: every step advances the stand-in.
            DispatcherTimer.Run(() =>
            {
                // Avancar receives the fixed step, not the measured elapsed time, so a tick that
                // fires late still adds only 100 ms.
                hospedeiro.Maquina.Avancar(Passo);
                // Returning true keeps the timer running for the life of the application.
                return true;
            }, Passo);
            desktop.MainWindow = janela;
        }
        base.OnFrameworkInitializationCompleted();
    }
}
