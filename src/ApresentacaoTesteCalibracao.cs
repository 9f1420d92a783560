/*
 * Builds, in code, pieces of the liquid controller's calibration-test page: converter and icon
 * factories, plus the attention popup shown while the test loads. CriarConteudoModeloDados puts a
 * title, a subtitle, a two-part message and a row of two buttons into a StackPanel. It then passes
 * that stack to CriarGradePopUp, which places it over a blurred backdrop. The buttons come from
 * CriarBotaoPopUp and get their click handlers here, so every call builds a new popup with new
 * subscriptions. Sizes and colours are fixed pixel and ARGB values that fit a 1280x800 screen.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl
{
    public ApresentacaoTesteCalibracao()
    {
        // The page, its resources and its popups are built in code (Layout.cs).
        InicializarLayout();
    }

    /// <summary>
    /// Each call returns a new converter, so no converter state is shared between the places that
    /// use it.
    /// </summary>
    private static IValueConverter CriarConvertFloatToString() => new ConvertFloatToString();

    /// <summary>
    /// Like the float-to-string factory, each call returns its own instance.
    /// </summary>
    private static IValueConverter CriarConvertFloatToColor() => new ConvertFloatToColor();

    // The nozzle drawn on the collection screens.
    private static Geometry CriarIconValvula() => StreamGeometry.Parse(@"
            M9.125 21.5C9.73437 21.5 10.25 22.0156 10.25 22.625C10.25 23.2812 9.73437 23.75 9.125 23.75C8.46875 23.75 8 23.2812 8 22.625C8 22.0156 8.46875 21.5 9.125
            21.5ZM11.375 24.5C11.9844 24.5 12.5 25.0156 12.5 25.625C12.5 26.2812 11.9844 26.75 11.375 26.75C10.7187 26.75 10.25 26.2812 10.25 25.625C10.25 25.0156 10.7187 24.5 11.375 24.5ZM14
            21.5C14.6094 21.5 15.125 22.0156 15.125 22.625C15.125 23.2812 14.6094 23.75 14 23.75C13.3437 23.75 12.875 23.2812 12.875 22.625C12.875 22.0156 13.3437 21.5 14 21.5ZM11.375 18.5C11.9844
            18.5 12.5 19.0156 12.5 19.625C12.5 20.2812 11.9844 20.75 11.375 20.75C10.7187 20.75 10.25 20.2812 10.25 19.625C10.25 19.0156 10.7187 18.5 11.375 18.5ZM6.17187 9.5C5.46875 9.35938 5 8.75
            5 8L5 3.5L8 3.5L8 6.78125L11 7.39063V10.4375L6.17187 9.5ZM6.125 24.5C6.73437 24.5 7.25 25.0156 7.25 25.625C7.25 26.2812 6.73437 26.75 6.125 26.75C5.46875 26.75 5 26.2812 5 25.625C5
            25.0156 5.46875 24.5 6.125 24.5ZM20 3.5L23 3.5V8C23 8.75 22.4844 9.35938 21.7812 9.5L17 10.4375V7.39063L20 6.78125V3.5ZM21.875 24.5C22.4844 24.5 23 25.0156 23 25.625C23 26.2813 22.4844
            26.75 21.875 26.75C21.2187 26.75 20.75 26.2813 20.75 25.625C20.75 25.0156 21.2187 24.5 21.875 24.5ZM18.5 12.5C19.2969 12.5 20 13.2031 20 14C20 14.8438 19.2969 15.5 18.5 15.5L9.5
            15.5C8.65625 15.5 8 14.8438 8 14C8 13.2031 8.65625 12.5 9.5 12.5L12.5 12.5L12.5 6.5C12.5 5.70313 13.1562 5 14 5C14.7969 5 15.5 5.70313 15.5 6.5L15.5 12.5H18.5ZM18.875 21.5C19.4844 21.5
            20 22.0156 20 22.625C20 23.2813 19.4844 23.75 18.875 23.75C18.2187 23.75 17.75 23.2812 17.75 22.625C17.75 22.0156 18.2188 21.5 18.875 21.5ZM16.625 20.75C15.9687 20.75 15.5 20.2812 15.5
            19.625C15.5 19.0156 15.9687 18.5 16.625 18.5C17.2344 18.5 17.75 19.0156 17.75 19.625C17.75 20.2812 17.2344 20.75 16.625 20.75ZM16.625 24.5C17.2344 24.5 17.75 25.0156 17.75 25.625C17.75
            26.2812 17.2344 26.75 16.625 26.75C15.9687 26.75 15.5 26.2812 15.5 25.625C15.5 25.0156 15.9687 24.5 16.625 24.5Z");

    // The plus of the add-collection button.
    private static Geometry CriarIconPlus() => StreamGeometry.Parse(@"
            M26,13 C26,14.125 25.0625,15.0625 24,15.0625
            H15 V24.0625
            C15,25.125 14.0625,26 13,26
            C11.875,26 11,25.125 11,24.0625
            V15.0625 H2
            C0.875,15.0625 0,14.125 0,13
            C0,11.9375 0.875,11.0625 2,11.0625
            H11 V2.0625
            C11,0.9375 11.875,0 13,0
            C14.0625,0 15,0.9375 15,2.0625
            V11.0625 H24
            C25.0625,11 26,11.9375 26,13 Z");

    /// <summary>
    /// This returns whatever CriarModeloDados produces and adds nothing of its own.
    /// </summary>
    private IDataTemplate CriarPopUpAtencaoTesteCarregado() => CriarModeloDados();

    /// <summary>
    /// The attention popup shown while the controller stabilises: Cancelar ends the test, Iniciar
    /// starts the 60 s collection.
    /// </summary>
    private Control CriarConteudoModeloDados()
    {
        // Runs added to Inlines inherit these settings unless they set their own. The bottom
        // margin of 36.5 keeps the message clear of the button row below it.
        var mensagem = new TextBlock
        {
            TextAlignment = TextAlignment.Center,
            FontSize = 48,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 36.5)
        };
        // The null-forgiving operator only silences the nullable warning, because the code expects
        // the inline collection to exist. This first part overrides the weight to SemiBold and the
        // colour to cyan, so it stands out from the rest.
        mensagem.Inlines!.Add(new Run(StringsLiquido.IniciarAColetaPt1) { FontWeight = FontWeight.SemiBold, Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF) });
        // Inlines are joined with no separator, so this run supplies the space between the two
        // text parts.
        mensagem.Inlines.Add(new Run(" "));
        // This run overrides only the size to 32. It keeps the block's Normal weight and white
        // colour.
        mensagem.Inlines.Add(new Run(StringsLiquido.IniciarAColetaPt2) { FontSize = 32 });

        var botaoCancelar = CriarBotaoPopUp(StringsLiquido.Cancelar, 0xFFEFEFEF);
        botaoCancelar.Name = "buttonCancelarColeta";
        // The 32 px right margin is the gap between the buttons. The row is 350 + 32 + 350 = 732
        // px wide, which fits inside the 860 px box.
        botaoCancelar.Margin = new Thickness(0, 0, 32, 0);
        // Cancelar is the light button that backs out, and Iniciar is the cyan button that goes
        // on.
        botaoCancelar.Click += CancelarColeta_Click;
        var botaoIniciar = CriarBotaoPopUp(StringsLiquido.Iniciar, 0xFF5DE4FF);
        botaoIniciar.Name = "buttonIniciarColeta";
        botaoIniciar.Click += IniciarColeta_Click;

        var conteudo = new StackPanel();
        // Children stack top to bottom in the order they are added: title, subtitle, message,
        // buttons.
        conteudo.Children.Add(CriarTituloPopUp(StringsLiquido.Atencao, FontWeight.SemiBold));
        conteudo.Children.Add(new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Text = StringsLiquido.OTesteDeCalibracaoEstaCarregando
        });
        conteudo.Children.Add(mensagem);
        // The two buttons sit side by side, and the row is centred in the box.
        conteudo.Children.Add(new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Children = { botaoCancelar, botaoIniciar }
        });

        // 347 px is the height of the content box. The grid keeps its default height of 800.
        return CriarGradePopUp(conteudo, 347);
    }

    /// <summary>
    /// A popup of the page: the blurred backdrop over the whole screen and, centred on it, the dark
    /// rounded box with the content.
    /// </summary>
    private static Grid CriarGradePopUp(Control conteudo, double alturaCaixa, string alturaGrade = "800") => new()
    {
        ColumnDefinitions = new ColumnDefinitions("1280"),
        RowDefinitions = new RowDefinitions(alturaGrade),
        HorizontalAlignment = HorizontalAlignment.Center,
        VerticalAlignment = VerticalAlignment.Center,
        Children =
        {
            new Border
            {
                // The backdrop and the box share the grid's only cell. The box's ZIndex of 1 draws
                // it above the backdrop. The backdrop is fixed at 1280x800, whatever alturaGrade
                // is, and its 0.8 opacity leaves the page faintly visible behind it. The
                // alturaGrade text is parsed as a single row definition, so the default "800"
                // gives one row of 800 px.
                Background = new ImmutableSolidColorBrush(0xFF132E41),
                Effect = new BlurEffect { Radius = 30 },
                Height = 800,
                Opacity = 0.8,
                Width = 1280
            },
            new Border
            {
                Background = new ImmutableSolidColorBrush(0xFF101010),
                CornerRadius = new CornerRadius(12),
                Height = alturaCaixa,
                Width = 860,
                ZIndex = 1,
                Child = conteudo
            }
        }
    };

    /// <summary>
    /// The 24 px margin above and below separates the title from the box's top edge and from the
    /// content under it. The weight comes from the caller: the attention popup passes SemiBold.
    /// </summary>
    private static TextBlock CriarTituloPopUp(string texto, FontWeight peso) => new()
    {
        FontSize = 48,
        FontWeight = peso,
        Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
        HorizontalAlignment = HorizontalAlignment.Center,
        Margin = new Thickness(0, 24, 0, 24),
        Text = texto
    };

    /// <summary>A 350x70 popup button: light for the way back, cyan for the way on.</summary>
    private static VButton CriarBotaoPopUp(string texto, uint fundo) => new()
    {
        FontSize = 32,
        FontWeight = FontWeight.SemiBold,
        Height = 70,
        VCornerRadius = new CornerRadius(8),
        VNormalBackground = new ImmutableSolidColorBrush(fundo),
        VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
        VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
        VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
        VText = texto,
        VTextHorizontalAlignment = HorizontalAlignment.Center,
        VTextVerticalAlignment = VerticalAlignment.Center,
        Width = 350
    };
}
