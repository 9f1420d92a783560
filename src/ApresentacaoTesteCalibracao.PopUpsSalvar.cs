/*
 * Builds the content of two confirmation popups for the calibration test screen and wraps them as
 * data templates. Each template's builder ignores its data item and builds a fresh control tree on
 * every call, so no popup instance is reused. The buttons reach the dialog's CloseDialogCommand
 * through a binding into this control's name scope, and their tap handlers carry out the chosen
 * action. The unsaved-changes popup routes to PopUpOpcaoNao or TappedSalvar, and the
 * differing-value popup routes to VButton_Tapped.
 */
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Threading;
using System;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl
{
    /// <summary>
    /// Lays the popup out in one fixed 1280×800 cell: a blurred backdrop goes in first, and an
    /// 860×347 card is added last, so it draws on top. The card stacks a title, a two-line message
    /// and a row of two buttons.
    /// </summary>
    private Control CriarConteudoNaoSalvouPopUp()
    {
        var grade = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions { new ColumnDefinition(new GridLength(1280d, GridUnitType.Pixel)) },
            RowDefinitions = new RowDefinitions { new RowDefinition(new GridLength(800d, GridUnitType.Pixel)) },
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };

        // The backdrop fills the whole cell behind the card at 0.8 opacity with a blur radius of
        // 30.
        grade.Children.Add(new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF132E41),
            Effect = new BlurEffect { Radius = 30d },
            Height = 800d,
            Opacity = 0.8d,
            Width = 1280d
        });

        // The 36.5 bottom margin is the gap between the message and the button row.
        var mensagem = new TextBlock
        {
            FontSize = 32d,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0d, 0d, 0d, 36.5),
            TextAlignment = TextAlignment.Center
        };
        // The message is split into runs so that chosen phrases can take the accent colour. Line
        // one is Pt1, a space and the highlighted Pt2. After the LineBreak, line two is Pt3, Pt4
        // and the highlighted Pt5, joined by single spaces.
        mensagem.Inlines.Add(new Run { Text = StringsLiquido.NaoSalvouCalibracaoPt1 });
        mensagem.Inlines.Add(" ");
        mensagem.Inlines.Add(new Run { Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF), Text = StringsLiquido.NaoSalvouCalibracaoPt2 });
        mensagem.Inlines.Add(new LineBreak());
        mensagem.Inlines.Add(new Run { Text = StringsLiquido.NaoSalvouCalibracaoPt3 });
        mensagem.Inlines.Add(" ");
        mensagem.Inlines.Add(new Run { Text = StringsLiquido.NaoSalvouCalibracaoPt4 });
        mensagem.Inlines.Add(" ");
        mensagem.Inlines.Add(new Run { Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF), Text = StringsLiquido.NaoSalvouCalibracaoPt5 });

        // With its 32-pixel right margin, the row is 350 + 32 + 350 = 732 pixels wide, so inside
        // the 860-pixel card it leaves 64 pixels on each side.
        var botaoNao = new VButton
        {
            FontSize = 32d,
            FontWeight = FontWeight.SemiBold,
            Height = 70d,
            Margin = new Thickness(0d, 0d, 32d, 0d),
            VCornerRadius = new CornerRadius(8d),
            VNormalBackground = new ImmutableSolidColorBrush(0xFFEFEFEF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsLiquido.ConfigControlFluxoIncrementalPopupNao,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350d
        };
        // The command binding closes the popup, and the tap handler adds the "no" action. Naming
        // both Direct and Bubble lets the handler run whether the tap is raised on the button
        // itself or bubbles up from an element inside it.
        botaoNao.Bind(Button.CommandProperty, CriarBindingFecharPopUp());
        botaoNao.AddHandler(InputElement.TappedEvent, new EventHandler<TappedEventArgs>(PopUpOpcaoNao), RoutingStrategies.Direct | RoutingStrategies.Bubble);

        var botaoSalvar = new VButton
        {
            FontSize = 32d,
            FontWeight = FontWeight.SemiBold,
            Height = 70d,
            VCornerRadius = new CornerRadius(8d),
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsLiquido.Salvar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350d
        };
        // This uses the same close binding as the other button, so both depend on the popup being
        // named NaoSalvouPopUp; the saving itself is left to TappedSalvar.
        botaoSalvar.Bind(Button.CommandProperty, CriarBindingFecharPopUp());
        botaoSalvar.AddHandler(InputElement.TappedEvent, new EventHandler<TappedEventArgs>(TappedSalvar), RoutingStrategies.Direct | RoutingStrategies.Bubble);

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal
        };
        botoes.Children.Add(botaoNao);
        botoes.Children.Add(botaoSalvar);

        var conteudo = new StackPanel();
        conteudo.Children.Add(new TextBlock
        {
            FontSize = 48d,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0d, 24d, 0d, 24d),
            Text = StringsLiquido.Atencao
        });
        conteudo.Children.Add(mensagem);
        conteudo.Children.Add(botoes);

        // This card is added after the backdrop, so it renders above it in the same cell, and it
        // holds the title, message and buttons.
        grade.Children.Add(new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF101010),
            CornerRadius = new CornerRadius(12d),
            Height = 347d,
            Width = 860d,
            Child = conteudo
        });

        return grade;
    }

    private Binding CriarBindingFecharPopUp(string popUp = "NaoSalvouPopUp")
    {
        // The buttons find the dialog's CloseDialogCommand through this control's name scope, so
        // the popup must be registered here under its name (NaoSalvouPopUp unless another is
        // named). The scope is held only weakly, so the binding does not keep it alive.
        return new Binding("CloseDialogCommand")
        {
            ElementName = popUp,
            NameScope = new WeakReference<INameScope>(NameScope.GetNameScope(this))
        };
    }

    /// <summary>
    /// The item and scope arguments are discarded. Each build calls CriarConteudoModeloDados
    /// afresh, so every display gets its own controls instead of sharing one instance.
    /// </summary>
    private IDataTemplate CriarModeloDados()
    {
        return new FuncDataTemplate<object>((item, escopo) => CriarConteudoModeloDados());
    }

    /// <summary>
    /// This follows the same pattern as CriarModeloDados: every build yields a new unsaved-changes
    /// popup, independent of the data item.
    /// </summary>
    private IDataTemplate CriarPopupNaoSalvou() => new FuncDataTemplate<object>((_, _) => CriarConteudoNaoSalvouPopUp());

    /// <summary>
    /// Asks before the calculated pulses per litre replace the controller's: Cancelar only closes,
    /// Salvar closes and writes them (VButton_Tapped).
    /// </summary>
    private IDataTemplate CriarPopupValorDiferente() => new FuncDataTemplate<object>((_, _) =>
    {
        // This matches the unsaved popup's message: 32-point centred text with a 36.5 bottom
        // margin above the buttons.
        var mensagem = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            FontWeight = FontWeight.Regular,
            Foreground = Brushes.White,
            TextAlignment = TextAlignment.Center,
            FontSize = 32,
            Margin = new Thickness(0, 0, 0, 36.5)
        };
        // The message has three lines: Pt1, a space and the highlighted Pt2; then Pt3; then Pt4,
        // each after its own LineBreak.
        mensagem.Inlines!.Add(new Run(StringsLiquido.ValorDiferenteCalibracaoPt1));
        mensagem.Inlines.Add(new Run(" "));
        mensagem.Inlines.Add(new Run(StringsLiquido.ValorDiferenteCalibracaoPt2) { Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF) });
        mensagem.Inlines.Add(new LineBreak());
        mensagem.Inlines.Add(new Run(StringsLiquido.ValorDiferenteCalibracaoPt3));
        mensagem.Inlines.Add(new LineBreak());
        mensagem.Inlines.Add(new Run(StringsLiquido.ValorDiferenteCalibracaoPt4));

        // Both buttons bind to ValorDiferentePopUp rather than the default name. This popup must
        // be registered in the name scope under that name, or the binding finds no
        // CloseDialogCommand and neither button closes it.
        var botaoCancelar = CriarBotaoPopUp(StringsLiquido.Cancelar, 0xFFEFEFEF);
        botaoCancelar.Margin = new Thickness(0, 0, 32, 0);
        botaoCancelar.Bind(Button.CommandProperty, CriarBindingFecharPopUp("ValorDiferentePopUp"));
        var botaoSalvar = CriarBotaoPopUp(StringsLiquido.Salvar, 0xFF5DE4FF);
        botaoSalvar.Bind(Button.CommandProperty, CriarBindingFecharPopUp("ValorDiferentePopUp"));
        // This is subscribed with +=, which uses the Tapped event's default routing, unlike the
        // AddHandler calls in the unsaved popup that name Direct and Bubble.
        botaoSalvar.Tapped += VButton_Tapped;

        var conteudo = new StackPanel();
        conteudo.Children.Add(CriarTituloPopUp(StringsLiquido.Atencao, FontWeight.SemiBold));
        conteudo.Children.Add(mensagem);
        conteudo.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Center,
            Children = { botaoCancelar, botaoSalvar }
        });
        // 347 is the same figure the unsaved-changes card uses for its height.
        return CriarGradePopUp(conteudo, 347);
    });
}
