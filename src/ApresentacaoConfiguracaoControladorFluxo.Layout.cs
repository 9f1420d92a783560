/*
 * Builds the flow-controller configuration page entirely in code, and shares that builder with the
 * incremental page. MontarLayout first registers deferred resources on the page: the popup
 * templates and an icon. It then creates four DialogHost popups that read those templates by name,
 * lays out a two-column form of numeric fields bound under Configuracao, and adds the bottom
 * buttons. Last, it attaches a name scope that holds the popups and BtnCalibrar. The popup
 * templates find their own DialogHost through that scope when they are shown, so the order must
 * stay resources, then popups, then name scope. The caller supplies the Tapped handlers for going
 * back, for restoring, and for the two leave choices.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Headers;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoConfiguracaoControladorFluxo 
    : UserControl<ModeloApresentacaoConfiguracaoControladorFluxo, IdentidadeTipoControladorPulverizacao, Void>
{
    /// <summary>
    /// These are filled only by InitializeComponent, through MontarLayout's out parameters; they
    /// stay null until then, despite the null! initialisers.
    /// </summary>
    private VButton BtnCalibrar = null!;
    private DialogHost PopUpCalibracao = null!;
    private DialogHost PopUpRestaurar = null!;
    private DialogHost PopUpObter = null!;
    private DialogHost PopupPerguntarSeVoltarSemSalvar = null!;

    /// <summary>
    /// Builds this page under its own title and stores the popups and the Calibrar button in the
    /// fields above, so the rest of the class can reach them.
    /// </summary>
    private void InitializeComponent() =>
        MontarLayout(this, StringsLiquido.ConfigControlFluxoPosicionalTitulo, BotaoVoltar_Tapped, ComandoRestaurar_Tapped,
            PopUpSairSemSalvar, PopUpSalvarAntesDeVoltar,
            out PopUpCalibracao, out PopUpRestaurar, out PopUpObter, out PopupPerguntarSeVoltarSemSalvar, out BtnCalibrar);

    /// <summary>
    /// Builds the page in code, for this page and the incremental one: the popups and their
    /// templates, the fields bound to the model's configuration and the buttons. Returns the left
    /// column, where the incremental page adds its filters.
    /// </summary>
    internal static StackPanel MontarLayout(UserControl pagina, string titulo, EventHandler<TappedEventArgs> voltar,
        EventHandler<TappedEventArgs> restaurar, EventHandler<TappedEventArgs> sairSemSalvar, EventHandler<TappedEventArgs> salvarAntesDeVoltar,
        out DialogHost PopUpCalibracao, out DialogHost PopUpRestaurar, out DialogHost PopUpObter,
        out DialogHost PopupPerguntarSeVoltarSemSalvar, out VButton BtnCalibrar)
    {
        // Collects the popups and BtnCalibrar by name; it is attached to the page only at the end,
        // after everything is registered.
        var escopoNomes = new NameScope();
        // Must run before the CriarPopUp calls, which look up their template resources at once and
        // would otherwise get no template.
        RegistrarRecursos(pagina, restaurar, sairSemSalvar, salvarAntesDeVoltar);

        PopUpCalibracao = CriarPopUp(pagina, "PopUpCalibracao", escopoNomes, centralizado: true);
        PopUpRestaurar = CriarPopUp(pagina, "PopUpRestaurar", escopoNomes, centralizado: true);
        // PopUpObter is the only popup that is not centred, so it stretches over the whole grid.
        PopUpObter = CriarPopUp(pagina, "PopUpObter", escopoNomes, centralizado: false);
        PopupPerguntarSeVoltarSemSalvar = CriarPopUp(pagina, "PopupPerguntarSeVoltarSemSalvar", escopoNomes, centralizado: true);

        // A fixed design surface: the 64 px header row and the 736 px body row add up to the 800
        // px height.
        var grade = new Grid
        {
            Width = 1280,
            Height = 800,
            Background = Cor(0xFF040404),
            RowDefinitions = new RowDefinitions
            {
                new RowDefinition(64, GridUnitType.Pixel),
                new RowDefinition(736, GridUnitType.Pixel)
            }
        };
        // The Viewbox scales that fixed surface to the page's actual size.
        pagina.Content = new Viewbox { Child = grade };

        var cabecalho = new VHeader
        {
            VerticalAlignment = VerticalAlignment.Top,
            VButtonIconTwoForeground = Cor(0xFFFC1D2F),
            VButtonNormalBackground = Cor(0x00FFFFFF),
            VButtonPressedBackground = Cor(0x00FFFFFF),
            VButtonSolribexHeight = 50,
            VFirstText = titulo,
            VHeaderBackground = Cor(0xFF040404),
            VHeaderHeight = 64,
            VIconsPartWidth = 264,
            VIsFirstTextVisible = true,
            VIsSecondTextVisible = true,
            VTextsFontSize = 32,
            VTextsFontWeight = FontWeight.Medium,
            VTextsForeground = Cor(0xFF5DE4FF),
            VTextsWidth = 767
        };
        // The header's icon is a resource looked up from the header's place in the tree, so it
        // resolves once the header is attached where that key is reachable.
        cabecalho.Bind(VHeader.VButtonIconTwoProperty, cabecalho.GetResourceObservable("nameSolribex"));
        grade.Children.Add(cabecalho);

        // Holds two columns side by side, 80 px apart, centred on the page.
        var colunas = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Spacing = 80,
            Margin = new Thickness(0)
        };
        // Spanning both rows centres the columns on the full 800 px height, not only on the body
        // row.
        Grid.SetRowSpan(colunas, 2);
        grade.Children.Add(colunas);

        var colunaEsquerda = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Top,
            Margin = new Thickness(0)
        };
        colunas.Children.Add(colunaEsquerda);

        // Its 85.5 px bottom margin matches the one on the pulses field below.
        colunaEsquerda.Children.Add(new VComboBox
        {
            FontSize = 26,
            HorizontalAlignment = HorizontalAlignment.Left,
            HorizontalContentAlignment = HorizontalAlignment.Stretch,
            IconSize = 14,
            Margin = new Thickness(0, 0, 0, 85.5),
            Padding = new Thickness(0),
            PlaceholderForeground = Cor(0xFFFFFFFF),
            VContentFontSize = 26,
            BorderBrush = Cor(0xFF43B6DB),
            CornerRadius = new CornerRadius(14),
            VDescriptionBackground = Cor(0xFF040404),
            VDescriptionFontSize = 26,
            VDescriptionFontWeight = FontWeight.Normal,
            VDescriptionForeground = Cor(0xFF43B6DB),
            VDropdownOpenBorderBackground = Cor(0x00FFFFFF),
            VHeight = 67,
            VIsDescriptionVisible = false,
            VWidth = 363,
            VerticalAlignment = VerticalAlignment.Center,
            VerticalContentAlignment = VerticalAlignment.Stretch
        });

        // This is the only integer field on the page; like the other full-width fields it is 363
        // px wide with a 14 px text indent.
        var pulsosPorLitro = CriarCampoNumerico<IntegerNumericNullTextBox>(
            StringsLiquido.PulsosPorLitro, StringsLiquido.ConfigControlFluxoIncrementalConstSensor2, 363, 14);
        pulsosPorLitro.Margin = new Thickness(0, 0, 0, 85.5);
        // Paths under Configuracao resolve against the page's data context, so every field takes
        // its value from the model's Configuracao.
        pulsosPorLitro.Bind(IntegerNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.PulsosPorLitro"));
        pulsosPorLitro.HorizontalAlignment = HorizontalAlignment.Left;
        pulsosPorLitro.VerticalAlignment = VerticalAlignment.Top;
        colunaEsquerda.Children.Add(pulsosPorLitro);

        // Headings use 28 px medium text in the same foreground as the power heading in the right
        // column.
        var tituloZonaMorta = new TextBlock
        {
            Margin = new Thickness(0, 0, 0, 24),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            FontSize = 28,
            FontWeight = FontWeight.Medium,
            Foreground = Cor(0xFF5DE4FF)
        };
        // The heading is built from runs, so the localised label and the fixed (%) suffix stay
        // separate pieces joined by a space.
        tituloZonaMorta.Inlines!.Add(new Run(StringsLiquido.ConfigControlFluxoIncrementalZonaMorta));
        tituloZonaMorta.Inlines.Add(" ");
        tituloZonaMorta.Inlines.Add(new Run("(%)"));
        colunaEsquerda.Children.Add(tituloZonaMorta);

        // The same string serves as both the description and the watermark.
        var zonaMorta = CriarCampoNumerico<FloatNumericNullTextBox>(
            StringsLiquido.ConfigControlFluxoIncrementalDeadZoneErrorTh, StringsLiquido.ConfigControlFluxoIncrementalDeadZoneErrorTh, 363, 14);
        zonaMorta.HorizontalAlignment = HorizontalAlignment.Left;
        zonaMorta.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.ZonaMorta"));
        colunaEsquerda.Children.Add(zonaMorta);

        var colunaDireita = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Top
        };
        colunas.Children.Add(colunaDireita);

        // The three gain fields are 95 px each with 33.5 px between them, so they take 352 px in
        // total.
        var ganhos = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 33.5,
            Margin = new Thickness(0, 0, 0, 40)
        };
        colunaDireita.Children.Add(ganhos);

        var proporcional = CriarCampoNumerico<FloatNumericNullTextBox>("P", "Prop", 95, 14);
        proporcional.HorizontalAlignment = HorizontalAlignment.Stretch;
        proporcional.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.P"));
        ganhos.Children.Add(proporcional);

        // Integral and derivative use a 5 px text indent, against 14 px for the proportional
        // field.
        var integral = CriarCampoNumerico<FloatNumericNullTextBox>("I", "Integ", 95, 5);
        integral.HorizontalAlignment = HorizontalAlignment.Stretch;
        integral.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.I"));
        ganhos.Children.Add(integral);

        var derivativo = CriarCampoNumerico<FloatNumericNullTextBox>("D", "Deriv", 95, 5);
        derivativo.HorizontalAlignment = HorizontalAlignment.Stretch;
        derivativo.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.D"));
        ganhos.Children.Add(derivativo);

        colunaDireita.Children.Add(new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Top,
            FontSize = 28,
            FontWeight = FontWeight.Medium,
            Margin = new Thickness(0, 0, 0, 24),
            Foreground = Cor(0xFF5DE4FF),
            Text = StringsLiquido.ConfigControlFluxoIncrementalPotencia
        });

        // Two 161.5 px fields with 40 px spacing make 363 px, the same width as the single fields
        // in this column.
        var limites = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(0, 0, 0, 32),
            Spacing = 40
        };
        colunaDireita.Children.Add(limites);

        // These pass the binding path into CriarCampoNumerico, instead of binding afterwards as
        // the other fields do.
        limites.Children.Add(CriarCampoNumerico<FloatNumericNullTextBox>(
            StringsLiquido.ConfigControlFluxoIncrementalMaximo, StringsLiquido.ConfigControlFluxoIncrementalMaximo, 161.5, 14, "Configuracao.PotenciaMaxima"));
        limites.Children.Add(CriarCampoNumerico<FloatNumericNullTextBox>(
            StringsLiquido.ConfigControlFluxoIncrementalMinimo, StringsLiquido.ConfigControlFluxoIncrementalMinimo, 161.5, 14, "Configuracao.PotenciaMinima"));

        // The next two fields are single 363 px fields, each with the same 32 px bottom margin as
        // the limits row.
        var minimoInicial = CriarCampoNumerico<FloatNumericNullTextBox>(
            StringsLiquido.ConfigControlFluxoIncrementalMinimoInicial, StringsLiquido.ConfigControlFluxoIncrementalMinimoInicial, 363, 14);
        minimoInicial.Margin = new Thickness(0, 0, 0, 32);
        minimoInicial.HorizontalAlignment = HorizontalAlignment.Left;
        minimoInicial.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.MinimoInicial"));
        colunaDireita.Children.Add(minimoInicial);

        var incrementoMaximo = CriarCampoNumerico<FloatNumericNullTextBox>(
            StringsLiquido.ConfigControlFluxoIncrementalIncrementoMaximo, StringsLiquido.ConfigControlFluxoIncrementalIncrementoMaximo, 363, 14);
        incrementoMaximo.Margin = new Thickness(0, 0, 0, 32);
        incrementoMaximo.HorizontalAlignment = HorizontalAlignment.Left;
        incrementoMaximo.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Configuracao.IncrementoMaximo"));
        colunaDireita.Children.Add(incrementoMaximo);

        // Voltar works through its Tapped event with the caller's handler, not through a command.
        var botaoVoltar = CriarBotaoContorno(StringsLiquido.ConfigControlFluxoIncrementalBtnVoltar);
        Grid.SetRow(botaoVoltar, 1);
        botaoVoltar.Width = 172;
        botaoVoltar.Height = 72;
        botaoVoltar.Margin = new Thickness(48, 0, 0, 48);
        botaoVoltar.HorizontalAlignment = HorizontalAlignment.Left;
        botaoVoltar.VerticalAlignment = VerticalAlignment.Bottom;
        botaoVoltar.VTextHorizontalAlignment = HorizontalAlignment.Center;
        botaoVoltar.VTextVerticalAlignment = VerticalAlignment.Center;
        botaoVoltar.Tapped += voltar;
        grade.Children.Add(botaoVoltar);

        // The action row sits at the bottom-right of the body row, 48 px in from the edges, with
        // its buttons in the order they are added.
        var acoes = new StackPanel
        {
            Margin = new Thickness(0, 0, 48, 48),
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Orientation = Orientation.Horizontal,
            Spacing = 32
        };
        Grid.SetRow(acoes, 1);
        grade.Children.Add(acoes);

        // These two must stay the first children, because the bindings below reach them by index 0
        // and 1.
        acoes.Children.Add(CriarBotaoComIcone(StringsLiquido.ConfigControlFluxoIncrementalBtnObterReal, 202, 72, 35));
        acoes.Children.Add(CriarBotaoComIcone(StringsLiquido.ConfigControlFluxoIncrementalBtnCalibrarReal, 220, 70, 30));
        // Obter Real reads the controller back; Calibrar Real is the same write as Calibrar.
        acoes.Children[0].Bind(Button.CommandProperty, new Binding("ComandoObter"));
        // Calibrar Real and BtnCalibrar both bind ComandoCalibrarFluxo, but only BtnCalibrar is
        // also gated by HabilitarCalibracao.
        acoes.Children[1].Bind(Button.CommandProperty, new Binding("ComandoCalibrarFluxo"));

        var botaoRestaurar = CriarBotaoContorno(StringsLiquido.ConfigControlFluxoIncrementalBtnRestaurar);
        botaoRestaurar.Width = 220;
        botaoRestaurar.Height = 70;
        botaoRestaurar.VFontWeight = FontWeight.SemiBold;
        botaoRestaurar.VTextMargin = new Thickness(0, -5, 0, 0);
        botaoRestaurar.VTextHorizontalAlignment = HorizontalAlignment.Center;
        botaoRestaurar.VTextVerticalAlignment = VerticalAlignment.Center;
        // Binds to the popup's OpenDialogCommand property as an observable, so the button picks up
        // the command whenever DialogHost sets or changes it.
        botaoRestaurar.Bind(Button.CommandProperty, PopUpRestaurar.GetObservable(DialogHost.OpenDialogCommandProperty));
        acoes.Children.Add(botaoRestaurar);

        // Kept as an out parameter and registered by name, so the page can reach it.
        BtnCalibrar = new VButton
        {
            Name = "BtnCalibrar",
            VTextMargin = new Thickness(0, -5, 0, 0),
            Width = 172,
            Height = 72,
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = Cor(0xFF5DE4FF),
            VNormalForeground = Cor(0xFF000000),
            VPressedBackground = Cor(0xFF43B6DB),
            VPressedForeground = Cor(0xFF000000),
            VText = StringsLiquido.ConfigControlFluxoIncrementalBtnCalibrar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center
        };
        BtnCalibrar.Bind(Button.CommandProperty, new Binding("ComandoCalibrarFluxo"));
        // Enabled only while the model's HabilitarCalibracao is true.
        BtnCalibrar.Bind(InputElement.IsEnabledProperty, new Binding("HabilitarCalibracao"));
        escopoNomes.Register("BtnCalibrar", BtnCalibrar);
        acoes.Children.Add(BtnCalibrar);

        // The popups are added last and carry ZIndex 1, so they draw over every other child of the
        // grid.
        grade.Children.Add(PopUpCalibracao);
        grade.Children.Add(PopUpRestaurar);
        grade.Children.Add(PopUpObter);
        grade.Children.Add(PopupPerguntarSeVoltarSemSalvar);

        // Attaching the scope to the page lets the templates from CriarModeloPopUp find their
        // popups by name when they are shown.
        NameScope.SetNameScope(pagina, escopoNomes);
        // Completes the scope only after every popup and BtnCalibrar has been registered.
        escopoNomes.Complete();
        return colunaEsquerda;
    }

    /// <summary>
    /// Creates one DialogHost, gives it the template registered under its name and registers it in
    /// the scope. The same string is therefore the element name, the resource key and the key its
    /// buttons use to find it.
    /// </summary>
    private static DialogHost CriarPopUp(UserControl pagina, string nome, NameScope escopoNomes, bool centralizado)
    {
        var popUp = new DialogHost
        {
            Name = nome,
            Background = Cor(0x00FFFFFF),
            ZIndex = 1
        };
        // Non-centred popups keep the default stretch alignment and fill the whole grid.
        if (centralizado)
        {
            // Centred popups size to their content instead of filling the grid.
            popUp.HorizontalAlignment = HorizontalAlignment.Center;
            popUp.VerticalAlignment = VerticalAlignment.Center;
        }
        // Spanning both rows lets the popup cover the header as well as the body, and ZIndex 1
        // keeps it above the page content.
        Grid.SetRow(popUp, 0);
        Grid.SetRowSpan(popUp, 2);
        // The dialog template is looked up by the same name as the popup, so each name must exist
        // as a resource reachable from this control when the page is built.
        popUp.SetValue(DialogHost.DialogContentTemplateProperty, pagina.FindResource(nome));
        // Registering here lets the name scope resolve the popup by name once the scope is
        // completed at the end of construction.
        escopoNomes.Register(nome, popUp);
        return popUp;
    }

    private static T CriarCampoNumerico<T>(string descricao, string marcaDagua, double largura, double recuoTexto, string? caminho = null)
        where T : TextBoxProperties, new()
    {
        // Every numeric field rejects negatives and holds at most four characters, so the gains
        // and limits entered here cannot exceed that width.
        var campo = new T
        {
            VAcceptNegative = false,
            VBorderThickness = new Thickness(2),
            VBorderThicknessFocus = new Thickness(4),
            VContentFontSize = 32,
            VContentFontWeight = FontWeight.Normal,
            VCornerRadius = new CornerRadius(8),
            VDescriptionText = descricao,
            VHeight = 67,
            VIsDescriptionVisible = true,
            VMaxLength = 4,
            VTextBoxPadding = new Thickness(recuoTexto, 0, 0, 0),
            VTextBoxTextAlignment = TextAlignment.Left,
            VTextForeground = Cor(0xFFFFFFFF),
            VTextWatermark = marcaDagua,
            VWidth = largura
        };
        // Asks the on-screen keyboard for a numeric layout on the touch screen.
        TextInputOptions.SetContentType(campo, TextInputContentType.Number);
        // Without a path, the caller binds the field itself after creation.
        if (caminho != null)
            campo.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding(caminho));
        return campo;
    }

    /// <summary>
    /// The outline style shared by Voltar, Restaurar and the icon buttons: a dark fill, light
    /// border and text, and fully rounded ends from the 100 px corner radius.
    /// </summary>
    private static VButton CriarBotaoContorno(string texto)
    {
        return new VButton
        {
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VNormalBackground = Cor(0xFF000000),
            VNormalBorderBrush = Cor(0xFF9DFDFF),
            VNormalForeground = Cor(0xFF9DFDFF),
            VPressedBackground = Cor(0xFF43B6DB),
            VPressedForeground = Cor(0xFF000000),
            VText = texto
        };
    }

    /// <summary>
    /// The same value in recuo indents the icon from the left and the right-aligned text from the
    /// right, keeping both inside the button.
    /// </summary>
    private static VButton CriarBotaoComIcone(string texto, double largura, double altura, double recuo)
    {
        // Starts from the outline style, then adds a 32x32 icon on the left and pushes the text to
        // the right.
        var botao = CriarBotaoContorno(texto);
        botao.HorizontalAlignment = HorizontalAlignment.Left;
        botao.VerticalAlignment = VerticalAlignment.Bottom;
        botao.Width = largura;
        botao.Height = altura;
        botao.VIconPressedForeground = Cor(0xFF000000);
        botao.VIconNormalForeground = Cor(0xFF9DFDFF);
        botao.VFontWeight = FontWeight.SemiBold;
        botao.VIconOneHeight = 32;
        botao.VIconOneWidth = 32;
        botao.VIconOneHorizontalAlignment = HorizontalAlignment.Left;
        botao.VIconOneVerticalAlignment = VerticalAlignment.Center;
        botao.VIconOneMargin = new Thickness(recuo, 0, 0, 0);
        // For Obter Real (202 px wide, recuo 35), the icon starts 35 px from the left edge and the
        // text ends 35 px from the right; the -5 top margin lifts the text slightly.
        botao.VTextMargin = new Thickness(0, -5, recuo, 0);
        botao.VTextHorizontalAlignment = HorizontalAlignment.Right;
        botao.VTextVerticalAlignment = VerticalAlignment.Center;
        // The normal and pressed states use the same icon resource, registered on the page in
        // RegistrarRecursos; only the icon's foreground changes on press.
        botao.Bind(VButton.VNormalIconOneProperty, botao.GetResourceObservable("IconEltronica"));
        botao.Bind(VButton.VPressedIconOneProperty, botao.GetResourceObservable("IconEltronica"));
        return botao;
    }

    /// <summary>
    /// The uint is read as ARGB, so 0x00FFFFFF is fully transparent white and 0xFF040404 is opaque
    /// near-black.
    /// </summary>
    private static IBrush Cor(uint argb) => new ImmutableSolidColorBrush(argb);

    /// <summary>
    /// Registers the popup templates and the icon the layout looks up by name; it must run before
    /// the popups are created, which read their template at once.
    /// </summary>
    private static void RegistrarRecursos(UserControl pagina, EventHandler<TappedEventArgs> restaurar,
        EventHandler<TappedEventArgs> sairSemSalvar, EventHandler<TappedEventArgs> salvarAntesDeVoltar)
    {
        // Relies on the page's Resources being a ResourceDictionary, which offers AddDeferred.
        var recursos = (ResourceDictionary)pagina.Resources;
        // AddDeferred runs each factory only on its first lookup, so the geometry and the
        // templates are built when first requested.
        recursos.AddDeferred("IconEltronica", _ => Geometry.Parse("M7,2V13H10V22L17,10H13L17,2Z"));
        // Single-button popups only close themselves; their button carries no extra action.
        recursos.AddDeferred("PopUpCalibracao", _ => CriarModeloPopUp(pagina, "PopUpCalibracao", StringsLiquido.CalibracaoRealizada,
            (StringsLiquido.ConfigControlFluxoIncrementalPopupFechar, null)));
        recursos.AddDeferred("PopUpObter", _ => CriarModeloPopUp(pagina, "PopUpObter", StringsLiquido.ValoresObtidosDoControlador,
            (StringsLiquido.ConfigControlFluxoIncrementalPopupFechar, null)));
        // In the restore confirmation, the PopupNao button only closes the popup, while the
        // Restaurar button also runs the caller's restore handler.
        recursos.AddDeferred("PopUpRestaurar", _ => CriarModeloPopUp(pagina, "PopUpRestaurar", StringsLiquido.RestaurarValoresPadrao,
            (StringsLiquido.ConfigControlFluxoIncrementalPopupNao, null), (StringsLiquido.ConfigControlFluxoIncrementalBtnRestaurar, restaurar)));
        // Both choices here carry a handler: one leaves without saving, the other saves before
        // going back.
        recursos.AddDeferred("PopupPerguntarSeVoltarSemSalvar", _ => CriarModeloPopUp(pagina, "PopupPerguntarSeVoltarSemSalvar", StringsLiquido.SairSemSalvarPergunta,
            (StringsLiquido.SairSemSalvar, sairSemSalvar), (StringsLiquido.Salvar, salvarAntesDeVoltar)));
    }

    /// <summary>
    /// A popup with a message and its buttons: each closes the popup, and the action given runs on
    /// the tap as well.
    /// </summary>
    private static IDataTemplate CriarModeloPopUp(UserControl pagina, string nome, string mensagem,
        params (string Texto, EventHandler<TappedEventArgs>? Acao)[] botoes) => new FuncDataTemplate<object>((_, _) =>
    {
        // Two 350 px buttons with 32 px spacing take 732 px, which fits inside the 860 px popup
        // box.
        var linha = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center, Spacing = 32 };
        foreach (var (texto, acao) in botoes)
        {
            var botao = new VButton
            {
                Width = 350,
                Height = 70,
                VCornerRadius = new CornerRadius(8),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(acao == null && botoes.Length > 1 ? 0xFFEFEFEF : 0xFF5DE4FF),
                VNormalForeground = Cor(0xFF000000),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = texto,
                Command = NameScope.GetNameScope(pagina)?.Find<DialogHost>(nome)?.CloseDialogCommand
            };
            // A null action adds no handler, so that button only closes the popup.
            if (acao != null)
                botao.Tapped += acao;
            linha.Children.Add(botao);
        }
        // Places the message above the row of buttons, inside the shared frame.
        return CriarQuadroPopUp(new StackPanel
        {
            Spacing = 36,
            Margin = new Thickness(0, 48, 0, 0),
            Children =
            {
                new TextBlock { Text = mensagem, FontSize = 32, Foreground = Cor(0xFFFFFFFF), HorizontalAlignment = HorizontalAlignment.Center },
                linha
            }
        });
    });

    /// <summary>
    /// The frame of a popup, shared with the settings pages: the backdrop over the whole screen and,
    /// centred on it, the dark rounded box with the content.
    /// </summary>
    internal static Grid CriarQuadroPopUp(Control conteudo) => new()
    {
        Width = 1280,
        Height = 800,
        Children =
        {
            new Border { Background = Cor(0xCC132E41) },
            new Border
            {
                Width = 860,
                Height = 257,
                Background = Cor(0xFF101010),
                CornerRadius = new CornerRadius(12),
                Child = conteudo
            }
        }
    };
}
