/*
 * Builds the whole calibration-test screen in code. The layout is fixed at 1280 by 800 and scaled
 * by a Viewbox. A header sits on top, a left column holds nozzle choice, measured dose and
 * application data, and a right column holds flow and pulse monitors and the entry of collected
 * volumes. Action buttons and dialog hosts are laid over both. Live values, visibility and enabled
 * states come from bindings to DataContext properties by name. Resources are registered as
 * deferred factories before anything reads them, and named elements go into one NameScope that is
 * attached and completed only at the end.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Headers;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.MarkupExtensions;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl
{
    /// <summary>
    /// Creates every control here and sets the result as Content. The resource keys go in with
    /// AddDeferred, so calling this twice on one instance would try to add each key a second time.
    /// </summary>
    private void InicializarLayout()
    {
        // Holds the names that bindings and other lookups resolve through this control. Setting
        // Name on a control does not put it here; each one needs an explicit Register call before
        // the scope is completed at the end.
        var escopo = new NameScope();

        // Asks this control's resource lookup first and the application's resources second. With
        // no current Application the result is null. A missing key does not stop the layout from
        // being built; the property being set just receives whatever the lookup returned.
        object? Recurso(string chave) =>
            this.TryFindResource(chave, out var valor) ? valor : Application.Current?.FindResource(chave);

        // Returns a binding on the DataContext's EstadoCalibracao in Equal mode against the given
        // state. Below it goes straight into BindClass and IsEnabled, so it acts as a true or
        // false value that follows the current calibration state.
        Binding CondicaoEstado(EstadoCalibracao estado) =>
            new ConditionBindingExtension("EstadoCalibracao") { Mode = ConditionMode.Equal, Target = estado }.ProvideValue(null!);

        // The cast requires Resources to be the concrete ResourceDictionary, because AddDeferred
        // is called on it; any other implementation makes this line throw InvalidCastException.
        var recursos = (ResourceDictionary)Resources;
        // Each factory runs only when its key is first looked up. These entries must be in place
        // before the Recurso calls and resource observables below, which read ConvertFloatToColor,
        // IconPlus and the five popup template keys.
        recursos.AddDeferred("ConvertFloatToString", _ => CriarConvertFloatToString());
        recursos.AddDeferred("ConvertFloatToColor", _ => CriarConvertFloatToColor());
        recursos.AddDeferred("IconValvula", _ => CriarIconValvula());
        recursos.AddDeferred("IconPlus", _ => CriarIconPlus());
        recursos.AddDeferred("PopUpAtencaoTesteCarregado", _ => CriarPopUpAtencaoTesteCarregado());
        recursos.AddDeferred("PopupNaoSalvou", _ => CriarPopupNaoSalvou());
        recursos.AddDeferred("PopupValorDiferente", _ => CriarPopupValorDiferente());
        recursos.AddDeferred("PopupLimpar", _ => CriarPopupLimpar());
        recursos.AddDeferred("PopUpValorNuloOuNegativo", _ => CriarPopUpValorNuloOuNegativo());

        // The Viewbox scales the fixed grid to the space this control receives, so every size and
        // font size below is in a 1280 by 800 design space. In a 1920 by 1200 area everything is
        // drawn 1.5 times larger.
        var viewbox = new Viewbox();
        Content = viewbox;

        // Row 0 (64 px) holds the header and row 1 (736 px) holds the content, the back button and
        // the action buttons; the popups span both rows. 64 + 736 matches the 800 px height.
        var gridPrincipal = new Grid
        {
            Background = new ImmutableSolidColorBrush(0xFF040404),
            Height = 800,
            RowDefinitions = new RowDefinitions("64,736"),
            Width = 1280
        };
        viewbox.Child = gridPrincipal;

        // Cabeçalho
        var barraStatus = new VHeader
        {
            VButtonIconTwoForeground = new ImmutableSolidColorBrush(0xFFFC1D2F),
            VButtonNormalBackground = new ImmutableSolidColorBrush(0x00FFFFFF),
            VButtonPressedBackground = new ImmutableSolidColorBrush(0x00FFFFFF),
            VButtonSolribexHeight = 50,
            VFirstText = StringsLiquido.TesteDeCalibracao,
            VHeaderBackground = new ImmutableSolidColorBrush(0xFF000000),
            VHeaderHeight = 64,
            VIconsPartWidth = 264,
            VIsFirstTextVisible = true,
            VIsSecondTextVisible = true,
            VTextsFontSize = 32,
            VTextsFontWeight = FontWeight.Medium,
            VTextsForeground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VTextsWidth = 767,
            VerticalAlignment = VerticalAlignment.Top,
            Name = "BarraStatus"
        };
        gridPrincipal.Children.Add(barraStatus);
        Grid.SetRow(barraStatus, 0);
        // The header icon follows the "nameSolribex" resource observable, so it updates if that
        // resource changes. The resource is looked up from the header itself, not from this
        // control.
        barraStatus.Bind(VHeader.VButtonIconTwoProperty, barraStatus.GetResourceObservable("nameSolribex"));
        // Registering under the same string as Name is what makes the header findable once escopo
        // is attached to this control.
        escopo.Register("BarraStatus", barraStatus);

        // The two columns split the width in a 1 to 1.2 ratio after margins and spacing. 1280 − 35
        // − 35 − 60 leaves 1150 px, so the left column gets about 523 px and the right about 627
        // px.
        var gridConteudo = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,1.2*"),
            ColumnSpacing = 60,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            Margin = new Thickness(35, 20, 35, 0)
        };
        gridPrincipal.Children.Add(gridConteudo);
        Grid.SetRow(gridConteudo, 1);

        // Coluna esquerda: bico, dose real e dados da aplicação
        var colunaEsquerda = new StackPanel { Orientation = Orientation.Vertical, Spacing = 10 };
        gridConteudo.Children.Add(colunaEsquerda);
        Grid.SetColumn(colunaEsquerda, 0);

        // Stacks the nozzle selector, the real-dose caption and the bordered dose readout from top
        // to bottom at the top of the left column.
        var painelDose = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Bottom
        };
        colunaEsquerda.Children.Add(painelDose);

        var seletorBico = new VComboBox
        {
            HorizontalAlignment = HorizontalAlignment.Left,
            VContentFontSize = 32,
            FontSize = 32,
            VHeight = 57,
            Margin = new Thickness(0, 0, 0, 10),
            VWidth = 362,
            VIsDescriptionVisible = false
        };
        painelDose.Children.Add(seletorBico);
        seletorBico.Classes.Add("Selecao");
        seletorBico.Bind(InputElement.IsEnabledProperty, new Binding("PodeSelecionarBico"));
        seletorBico.Bind(ItemsControl.ItemsSourceProperty, new Binding("Bicos"));
        // Selection is bound both as the item and as its index. The view model should keep
        // BicoSelecionado and IndiceBicoSelecionado on the same entry of Bicos, or the two
        // bindings pull the selection toward different entries.
        seletorBico.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("BicoSelecionado"));
        seletorBico.Bind(SelectingItemsControl.SelectedIndexProperty, new Binding("IndiceBicoSelecionado"));

        painelDose.Children.Add(new TextBlock
        {
            FontSize = 28,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            Margin = new Thickness(0, 0, 0, 10),
            Text = StringsLiquido.DoseRealLHa
        });

        // One converter colors both the border and the digits from DesvioDose. If the resource is
        // missing or is not an IValueConverter, the as cast gives null, and both bindings pass
        // DesvioDose through unconverted.
        var conversorCor = Recurso("ConvertFloatToColor") as IValueConverter;

        // The explicit Width takes precedence over the Stretch alignment, so the readout stays 535
        // px wide whatever the column width.
        var bordaDose = new Border
        {
            Width = 535,
            Height = 112,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            Background = new ImmutableSolidColorBrush(0x00FFFFFF),
            BorderThickness = new Thickness(3),
            CornerRadius = new CornerRadius(8)
        };
        painelDose.Children.Add(bordaDose);
        bordaDose.Bind(Border.BorderBrushProperty, new Binding("DesvioDose") { Converter = conversorCor });

        var textoDoseReal = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            FontSize = 120,
            FontWeight = FontWeight.ExtraBold
        };
        bordaDose.Child = textoDoseReal;
        textoDoseReal.Bind(TextBlock.ForegroundProperty, new Binding("DesvioDose") { Converter = conversorCor });
        // F0 rounds to a whole number, so a DoseReal of 149.6 shows as 150. No FallbackValue is
        // set, so the readout stays empty while the binding cannot resolve.
        textoDoseReal.Bind(TextBlock.TextProperty, new Binding("DoseReal") { StringFormat = "{0:F0}" });

        // Five star rows hold, in order, application width, collection time, nozzle count,
        // theoretical dose and speed. Each caption spans both columns while its value sits
        // right-aligned in column 1, so the caption reads from the left edge and the value ends at
        // the right edge of the same row.
        var gridDados = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,*"),
            ColumnSpacing = 30,
            Margin = new Thickness(0, 10, 15, 16),
            RowDefinitions = new RowDefinitions("*,*,*,*,*"),
            RowSpacing = 0,
            ShowGridLines = false
        };
        colunaEsquerda.Children.Add(gridDados);

        var rotuloLargura = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFA7B0B3),
            Margin = new Thickness(0, 0, 0, 16),
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(rotuloLargura);
        Grid.SetColumnSpan(rotuloLargura, 2);
        Grid.SetRow(rotuloLargura, 0);
        rotuloLargura.Inlines!.Add(new Run(StringsLiquido.LarguraDaAplicacaoM));
        rotuloLargura.Inlines.Add(new Run(":"));

        var valorLargura = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Right
        };
        gridDados.Children.Add(valorLargura);
        Grid.SetColumn(valorLargura, 1);
        Grid.SetRow(valorLargura, 0);
        // The two-digit format pads small values: a LarguraAplicacao of 5 shows as 05 and 12 as
        // 12. The text 0 appears when the binding cannot resolve.
        valorLargura.Bind(TextBlock.TextProperty, new Binding("LarguraAplicacao") { FallbackValue = "0", StringFormat = "{0:00}" });

        var rotuloTempo = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFA7B0B3),
            Margin = new Thickness(0, 0, 0, 16),
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(rotuloTempo);
        Grid.SetColumnSpan(rotuloTempo, 2);
        Grid.SetRow(rotuloTempo, 1);
        rotuloTempo.Inlines!.Add(new Run(StringsLiquido.TempoColeta));
        rotuloTempo.Inlines.Add(" (s):");

        // The collection time is fixed text rather than a binding, so it does not follow any
        // view-model value.
        var valorTempo = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Right,
            Text = "60s"
        };
        gridDados.Children.Add(valorTempo);
        Grid.SetColumn(valorTempo, 1);
        Grid.SetRow(valorTempo, 1);

        var rotuloBicos = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFA7B0B3),
            Margin = new Thickness(0, 0, 0, 20),
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(rotuloBicos);
        Grid.SetColumnSpan(rotuloBicos, 2);
        Grid.SetRow(rotuloBicos, 2);
        rotuloBicos.Inlines!.Add(new Run(StringsLiquido.QuantidadeBicos));
        rotuloBicos.Inlines.Add(":");

        var valorBicos = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 0, 3.5, 0)
        };
        gridDados.Children.Add(valorBicos);
        Grid.SetColumn(valorBicos, 1);
        Grid.SetRow(valorBicos, 2);
        // Same two-digit padding as the width, so 8 nozzles read as 08.
        valorBicos.Bind(TextBlock.TextProperty, new Binding("QuantidadeBicos") { FallbackValue = "0", StringFormat = "{0:00}" });

        var rotuloDoseTeorica = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            Margin = new Thickness(3.5, 0, 0, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(rotuloDoseTeorica);
        Grid.SetColumnSpan(rotuloDoseTeorica, 2);
        Grid.SetRow(rotuloDoseTeorica, 3);
        rotuloDoseTeorica.Inlines!.Add(new Run(StringsLiquido.DoseTeoricaLHa));
        rotuloDoseTeorica.Inlines.Add(new Run(":"));

        var entradaDoseTeorica = new FloatNumericNullTextBox
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VAcceptNegative = false,
            VBorderThickness = new Thickness(2),
            VBorderThicknessFocus = new Thickness(4),
            VContentFontSize = 36,
            VMaxLength = 6,
            VContentFontWeight = FontWeight.Normal,
            VCornerRadius = new CornerRadius(8),
            VIsDescriptionVisible = false,
            VTextBoxPadding = new Thickness(0),
            VTextBoxTextAlignment = TextAlignment.Center,
            VTextForeground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VTextWatermark = StringsLiquido.InsiraOValor,
            VWidth = 180,
            VHeight = 77
        };
        gridDados.Children.Add(entradaDoseTeorica);
        Grid.SetColumn(entradaDoseTeorica, 1);
        Grid.SetRow(entradaDoseTeorica, 3);
        // The leading ! negates TesteEmAndamento, so theoretical dose and speed can be edited only
        // while no test is running. The back button follows the same rule.
        entradaDoseTeorica.Bind(InputElement.IsEnabledProperty, new Binding("!TesteEmAndamento"));
        // Hints to the platform input method, such as an on-screen keyboard, that numeric entry is
        // expected. The hint by itself does not restrict what is typed.
        TextInputOptions.SetContentType(entradaDoseTeorica, TextInputContentType.Number);
        entradaDoseTeorica.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("DoseTeorica") { StringFormat = "{0:F1}" });

        var rotuloVelocidade = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            Margin = new Thickness(3.5, 0, 0, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(rotuloVelocidade);
        Grid.SetColumnSpan(rotuloVelocidade, 2);
        Grid.SetRow(rotuloVelocidade, 4);
        rotuloVelocidade.Inlines!.Add(new Run(StringsLiquido.VelocidadeKmH));
        rotuloVelocidade.Inlines.Add(new Run(":"));

        var entradaVelocidade = new FloatNumericNullTextBox
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 20, 0, 20),
            VBorderThickness = new Thickness(2),
            VMaxLength = 6,
            VAcceptNegative = false,
            VBorderThicknessFocus = new Thickness(4),
            VContentFontSize = 32,
            VContentFontWeight = FontWeight.Normal,
            VCornerRadius = new CornerRadius(8),
            VDescriptionFontSize = 23,
            VIsDescriptionVisible = false,
            VTextBoxPadding = new Thickness(0),
            VTextBoxTextAlignment = TextAlignment.Center,
            VTextForeground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VTextWatermark = StringsLiquido.InsiraOValor,
            VWidth = 180,
            VHeight = 77,
            VerticalAlignment = VerticalAlignment.Center
        };
        gridDados.Children.Add(entradaVelocidade);
        Grid.SetColumn(entradaVelocidade, 1);
        Grid.SetRow(entradaVelocidade, 4);
        entradaVelocidade.Bind(InputElement.IsEnabledProperty, new Binding("!TesteEmAndamento"));
        TextInputOptions.SetContentType(entradaVelocidade, TextInputContentType.Number);
        entradaVelocidade.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("Velocidade") { StringFormat = "{0:F1}" });

        // Coluna direita: monitoramento e coletas
        var colunaDireita = new StackPanel
        {
            Margin = new Thickness(0),
            Orientation = Orientation.Vertical,
            Spacing = 0
        };
        gridConteudo.Children.Add(colunaDireita);
        Grid.SetColumn(colunaDireita, 1);

        // Inside the vertical StackPanel this grid has no height limit, so its star rows size to
        // content like the Auto rows. Rows hold: 0 current LPM and current pulses; 1 theoretical
        // LPM and calculated pulse; 2 average LPM; 3 status; 4 collected-value entry and add
        // button; 5 and 6 collection count and average.
        var gridMonitor = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,*"),
            ColumnSpacing = 30,
            RowDefinitions = new RowDefinitions("*,Auto,Auto,Auto,*,Auto,Auto"),
            RowSpacing = 11,
            ShowGridLines = false
        };
        colunaDireita.Children.Add(gridMonitor);

        var painelVazio = new Panel();
        gridMonitor.Children.Add(painelVazio);
        Grid.SetColumn(painelVazio, 0);
        Grid.SetRow(painelVazio, 2);

        // No row or column is set for this panel, so it sits in row 0, column 0 by default.
        var painelLpmAtual = new StackPanel();
        gridMonitor.Children.Add(painelLpmAtual);
        painelLpmAtual.Children.Add(new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(0, 0, 0, 10),
            Text = StringsLiquido.LPMAtual
        });

        var monitorLpmAtual = new Label { Padding = new Thickness(4) };
        painelLpmAtual.Children.Add(monitorLpmAtual);
        // Two-decimal format, so an LpmAtual of 3.456 shows as 3.46. The text 00.00 appears when
        // the binding cannot resolve.
        monitorLpmAtual.Bind(ContentControl.ContentProperty, new Binding("LpmAtual") { FallbackValue = "00.00", StringFormat = "{0:F2}" });
        // The theme value is read once here and set directly rather than bound, so later changes
        // to the MonitorTheme resource are not picked up. The pulses monitor below does the same.
        monitorLpmAtual.SetValue(ThemeProperty, Recurso("MonitorTheme"));

        var painelPulsosAtuais = new StackPanel { HorizontalAlignment = HorizontalAlignment.Stretch };
        gridMonitor.Children.Add(painelPulsosAtuais);
        Grid.SetColumn(painelPulsosAtuais, 1);
        painelPulsosAtuais.Children.Add(new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(0, 0, 0, 10),
            Text = StringsLiquido.PulsosAtuais
        });

        var monitorPulsosAtuais = new Label { Padding = new Thickness(4) };
        painelPulsosAtuais.Children.Add(monitorPulsosAtuais);
        monitorPulsosAtuais.SetValue(ThemeProperty, Recurso("MonitorTheme"));

        // Wrapping the pulse count in a TextBlock lets a long number be cut with an ellipsis
        // instead of widening the monitor.
        var textoPulsosAtuais = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis };
        monitorPulsosAtuais.Content = textoPulsosAtuais;
        textoPulsosAtuais.Bind(TextBlock.TextProperty, new Binding("PulsosAtuais") { FallbackValue = "0", StringFormat = "{0:F0}" });

        // A Panel draws all its children over the same area. The caption, which fills the width
        // with its text on the left, and the right-aligned value therefore end up on one line at
        // opposite edges. The other caption-and-value panels in rows 1 and 2 use the same
        // arrangement.
        var painelLpmTeorico = new Panel { Margin = new Thickness(3.5, 0, 0, 0) };
        gridMonitor.Children.Add(painelLpmTeorico);
        Grid.SetRow(painelLpmTeorico, 1);

        var rotuloLpmTeorico = new TextBlock
        {
            FontSize = 30,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VerticalAlignment = VerticalAlignment.Center
        };
        painelLpmTeorico.Children.Add(rotuloLpmTeorico);
        rotuloLpmTeorico.Inlines!.Add(new Run(StringsLiquido.LPMTeorico));
        rotuloLpmTeorico.Inlines.Add(new Run(":"));

        var valorLpmTeorico = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Right
        };
        painelLpmTeorico.Children.Add(valorLpmTeorico);
        // One decimal, so an LpmTeorico of 12.34 shows as 12.3. The text 0 appears when the
        // binding cannot resolve.
        valorLpmTeorico.Bind(TextBlock.TextProperty, new Binding("LpmTeorico") { FallbackValue = "0", StringFormat = "{0:F1}" });

        var painelLpmMedio = new Panel { Margin = new Thickness(3.5, 0, 0, 5) };
        gridMonitor.Children.Add(painelLpmMedio);
        Grid.SetColumnSpan(painelLpmMedio, 2);
        // Spanning both columns puts the average LPM value at the right edge of the whole monitor
        // grid rather than at the edge of column 0.
        Grid.SetRow(painelLpmMedio, 2);

        var rotuloLpmMedio = new TextBlock
        {
            FontSize = 30,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VerticalAlignment = VerticalAlignment.Center
        };
        painelLpmMedio.Children.Add(rotuloLpmMedio);
        rotuloLpmMedio.Inlines!.Add(new Run(StringsLiquido.LPMMedio));
        rotuloLpmMedio.Inlines.Add(new Run(":"));

        var valorLpmMedio = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            HorizontalAlignment = HorizontalAlignment.Right
        };
        painelLpmMedio.Children.Add(valorLpmMedio);
        Grid.SetColumn(valorLpmMedio, 1);
        Grid.SetRow(valorLpmMedio, 3);
        valorLpmMedio.Bind(TextBlock.TextProperty, new Binding("LpmMedio") { FallbackValue = "0", StringFormat = "{0:F1}" });

        // Sits in row 1, column 1, beside the theoretical LPM panel.
        var painelPulsoCalculado = new Panel { Margin = new Thickness(0, 0, 0, 5) };
        gridMonitor.Children.Add(painelPulsoCalculado);
        Grid.SetColumn(painelPulsoCalculado, 1);
        Grid.SetRow(painelPulsoCalculado, 1);

        var rotuloPulsoCalculado = new TextBlock
        {
            FontSize = 30,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VerticalAlignment = VerticalAlignment.Center
        };
        painelPulsoCalculado.Children.Add(rotuloPulsoCalculado);
        rotuloPulsoCalculado.Inlines!.Add(new Run(StringsLiquido.PulsoCalc));
        rotuloPulsoCalculado.Inlines.Add(new Run(":"));

        var valorPulsoCalculado = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            TextTrimming = TextTrimming.CharacterEllipsis,
            Width = 120,
            TextAlignment = TextAlignment.Right,
            HorizontalAlignment = HorizontalAlignment.Right
        };
        painelPulsoCalculado.Children.Add(valorPulsoCalculado);
        Grid.SetColumn(valorPulsoCalculado, 1);
        Grid.SetRow(valorPulsoCalculado, 3);
        // The value is limited to 120 px and right-aligned inside it, so a long PulsoCalculado is
        // cut with an ellipsis. F0 shows 1234.7 as 1235.
        valorPulsoCalculado.Bind(TextBlock.TextProperty, new Binding("PulsoCalculado") { FallbackValue = "0", StringFormat = "{0:F0}" });

        // Situação da coleta
        var rotuloStatus = new Label { Margin = new Thickness(10, 0, 10, 14) };
        gridMonitor.Children.Add(rotuloStatus);
        rotuloStatus.Classes.Add("empty");
        // Each class is on only while EstadoCalibracao equals its state, next to the static empty
        // class. When the state equals none of the four, no state style applies and the label
        // shows no text. A new state needs both a BindClass line and a matching style.
        rotuloStatus.BindClass("naoInicializado", CondicaoEstado(EstadoCalibracao.NaoInicializado), null);
        rotuloStatus.BindClass("estabilizando", CondicaoEstado(EstadoCalibracao.Estabilizando), null);
        rotuloStatus.BindClass("coletando", CondicaoEstado(EstadoCalibracao.Coletando), null);
        rotuloStatus.BindClass("finalizado", CondicaoEstado(EstadoCalibracao.Finalizado), null);
        Grid.SetColumnSpan(rotuloStatus, 2);
        Grid.SetRow(rotuloStatus, 3);
        // StatusTheme is read once here, just like MonitorTheme above.
        rotuloStatus.SetValue(ThemeProperty, Recurso("StatusTheme"));

        // These styles live in the label's own Styles collection. They apply to this label and not
        // to the rest of the screen.
        rotuloStatus.Styles.Add(new Style(x => x.OfType<Label>().Class("naoInicializado"))
        {
            Setters =
            {
                new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF)),
                new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF)),
                new Setter(ContentControl.ContentProperty, StringsLiquido.ColetaNaoIniciada)
            }
        });
        rotuloStatus.Styles.Add(new Style(x => x.OfType<Label>().Class("estabilizando"))
        {
            Setters =
            {
                new Setter(ContentControl.ContentProperty, StringsLiquido.Estabilizando),
                new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFFFFC140)),
                new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFF101010)),
                new Setter(TemplatedControl.FontWeightProperty, FontWeight.SemiBold)
            }
        });
        rotuloStatus.Styles.Add(new Style(x => x.OfType<Label>().Class("coletando"))
        {
            Setters =
            {
                new Setter(ContentControl.ContentProperty, StringsLiquido.ColetaAndamento),
                new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFF9DFDFF)),
                new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFF101010)),
                new Setter(TemplatedControl.FontWeightProperty, FontWeight.SemiBold)
            }
        });
        rotuloStatus.Styles.Add(new Style(x => x.OfType<Label>().Class("finalizado"))
        {
            Setters =
            {
                new Setter(ContentControl.ContentProperty, StringsLiquido.ColetaFinalizada),
                new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFF76FD9E)),
                new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFF101010)),
                new Setter(TemplatedControl.FontWeightProperty, FontWeight.SemiBold)
            }
        });

        // Entrada do valor coletado
        var entradaValorColetado = new FloatNumericNullTextBox
        {
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(0),
            VBorderThickness = new Thickness(2),
            VBorderThicknessFocus = new Thickness(4),
            VContentFontSize = 60,
            VContentFontWeight = FontWeight.SemiBold,
            VMaxLength = 4,
            VAcceptNegative = false,
            VCornerRadius = new CornerRadius(8),
            VDescriptionFontSize = 28,
            VDescriptionText = StringsLiquido.ValorColetadoDoBicoMl,
            VHeight = 95,
            VIsDescriptionVisible = true,
            VTextBoxPadding = new Thickness(0),
            VTextBoxTextAlignment = TextAlignment.Center,
            VTextForeground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VTextWatermark = StringsLiquido.InsiraOValor,
            VWidth = 474,
            VerticalAlignment = VerticalAlignment.Stretch
        };
        // The entry spans both columns at 474 px from the left, while the add button sits
        // right-aligned in column 1 of the same row. With the right column at about 627 px, the 95
        // px button starts near 532 px, leaving roughly 58 px between them.
        gridMonitor.Children.Add(entradaValorColetado);
        Grid.SetColumnSpan(entradaValorColetado, 2);
        Grid.SetRow(entradaValorColetado, 4);
        TextInputOptions.SetContentType(entradaValorColetado, TextInputContentType.Number);
        // Collected volumes can be typed only while PodeInserirColeta is true. This is separate
        // from the add button's own condition.
        entradaValorColetado.Bind(InputElement.IsEnabledProperty, new Binding("PodeInserirColeta"));
        entradaValorColetado.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("ValorColetado"));

        var botaoAdicionarColeta = new VButton
        {
            Height = 95,
            HorizontalAlignment = HorizontalAlignment.Right,
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(10),
            VFontSize = 60,
            VIconNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VIconOneHeight = 33,
            VIconOneHorizontalAlignment = HorizontalAlignment.Center,
            VIconOneMargin = new Thickness(0),
            VIconOneVerticalAlignment = VerticalAlignment.Center,
            VIconOneWidth = 33,
            VIconPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPadding = new Thickness(0),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextMargin = new Thickness(0, 0, 0, 8),
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Width = 95
        };
        gridMonitor.Children.Add(botaoAdicionarColeta);
        botaoAdicionarColeta.Bind(Button.CommandProperty, new Binding("AdicionarColetaCommand"));
        Grid.SetColumn(botaoAdicionarColeta, 1);
        Grid.SetRow(botaoAdicionarColeta, 4);
        // The button is usable only when PodeAdicionarColeta is true and the bound
        // AdicionarColetaCommand can execute, because an Avalonia Button also disables itself when
        // its command cannot run.
        botaoAdicionarColeta.Bind(InputElement.IsEnabledProperty, new Binding("PodeAdicionarColeta"));
        // The normal and pressed icons both follow the IconPlus resource observable from the
        // button itself. The deferred IconPlus factory runs when the button first resolves it, and
        // the icon updates if that resource changes.
        botaoAdicionarColeta.Bind(VButton.VNormalIconOneProperty, botaoAdicionarColeta.GetResourceObservable("IconPlus"));
        botaoAdicionarColeta.Bind(VButton.VPressedIconOneProperty, botaoAdicionarColeta.GetResourceObservable("IconPlus"));

        var rotuloQuantidadeColetas = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center
        };
        gridMonitor.Children.Add(rotuloQuantidadeColetas);
        Grid.SetColumnSpan(rotuloQuantidadeColetas, 2);
        Grid.SetRow(rotuloQuantidadeColetas, 5);
        rotuloQuantidadeColetas.Inlines!.Add(new Run(StringsLiquido.QuantidadeColetas));
        rotuloQuantidadeColetas.Inlines.Add(" ");
        rotuloQuantidadeColetas.Inlines.Add(new Run(":"));

        var valorQuantidadeColetas = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center
        };
        gridMonitor.Children.Add(valorQuantidadeColetas);
        Grid.SetColumn(valorQuantidadeColetas, 1);
        Grid.SetRow(valorQuantidadeColetas, 5);
        // Binds to Count on the QuantidadeColetas collection, so the number follows additions as
        // long as the collection reports changes to Count. The text 0 shows when QuantidadeColetas
        // is null and the path cannot resolve.
        valorQuantidadeColetas.Bind(TextBlock.TextProperty, new Binding("QuantidadeColetas.Count") { FallbackValue = "0", StringFormat = "{0:F0}" });

        var rotuloMediaColetas = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center
        };
        gridMonitor.Children.Add(rotuloMediaColetas);
        Grid.SetColumnSpan(rotuloMediaColetas, 2);
        Grid.SetRow(rotuloMediaColetas, 6);
        rotuloMediaColetas.Inlines!.Add(new Run(StringsLiquido.MediaColetas));
        rotuloMediaColetas.Inlines.Add(new Run(":"));

        var valorMediaColetas = new TextBlock
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center
        };
        gridMonitor.Children.Add(valorMediaColetas);
        Grid.SetColumn(valorMediaColetas, 1);
        Grid.SetRow(valorMediaColetas, 6);
        // No FallbackValue is set, so the average stays blank while the binding cannot resolve. F1
        // shows 152.46 as 152.5.
        valorMediaColetas.Bind(TextBlock.TextProperty, new Binding("MediaColetas") { StringFormat = "{0:F1}" });

        // Botão Voltar
        var botaoVoltar = new VButton
        {
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(48, 0, 0, 48),
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0x00FFFFFF),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            VText = StringsLiquido.Voltar,
            Width = 172
        };
        // The button goes into the main grid rather than the content grid. It floats at the
        // bottom-left of the 736 px content row, 48 px in from the edges, and draws over the
        // content added earlier.
        gridPrincipal.Children.Add(botaoVoltar);
        botaoVoltar.Bind(Button.CommandProperty, new Binding("VoltarCommand"));
        Grid.SetRow(botaoVoltar, 1);
        botaoVoltar.Bind(InputElement.IsEnabledProperty, new Binding("!TesteEmAndamento"));

        // Botões de ação
        var painelBotoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 0, 48, 48),
            Orientation = Orientation.Horizontal,
            Spacing = 32
        };
        // Bottom-right counterpart of the back button in the same row. Buttons appear left to
        // right in the order they are added: clear, start or stop, save.
        gridPrincipal.Children.Add(painelBotoes);
        Grid.SetRow(painelBotoes, 1);

        var botaoLimpar = new VButton
        {
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0x00FFFFFF),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Right,
            VText = StringsLiquido.Limpar,
            Width = 172
        };
        painelBotoes.Children.Add(botaoLimpar);
        // The command comes from the DialogHost named LimparPopUp, resolved through escopo instead
        // of the visual tree. That host is registered near the end of this method, so this string
        // must match the name passed to AdicionarPopup.
        botaoLimpar.Bind(Button.CommandProperty, new Binding("OpenDialogCommand")
        {
            ElementName = "LimparPopUp",
            NameScope = new WeakReference<INameScope?>(escopo)
        });
        // Clearing, like saving, is possible only in the Finalizado state.
        botaoLimpar.Bind(InputElement.IsEnabledProperty, CondicaoEstado(EstadoCalibracao.Finalizado));

        var botaoIniciar = new VButton
        {
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Right,
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsLiquido.Iniciar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Width = 172,
            Name = "BotaoIniciarTest"
        };
        painelBotoes.Children.Add(botaoIniciar);
        botaoIniciar.Bind(Button.CommandProperty, new Binding("IniciarCommand"));
        // Start and stop bind visibility to opposite values of TesteEmAndamento, so they share one
        // slot: start shows while idle and stop while a test runs. A hidden child takes no space
        // in a StackPanel.
        botaoIniciar.Bind(Visual.IsVisibleProperty, new Binding("!TesteEmAndamento"));
        escopo.Register("BotaoIniciarTest", botaoIniciar);

        var botaoParar = new VButton
        {
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Right,
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0xFFE20613),
            VNormalForeground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VPressedBackground = new ImmutableSolidColorBrush(0xFFFF575D),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsLiquido.Parar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Width = 172,
            Name = "BotaoPararTest"
        };
        painelBotoes.Children.Add(botaoParar);
        botaoParar.Bind(Button.CommandProperty, new Binding("PararCommand"));
        botaoParar.Bind(Visual.IsVisibleProperty, new Binding("TesteEmAndamento"));
        escopo.Register("BotaoPararTest", botaoParar);

        var botaoSalvar = new VButton
        {
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Right,
            IsVisible = true,
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsLiquido.Salvar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Width = 172,
            Name = "BotaoSalvarTest"
        };
        painelBotoes.Children.Add(botaoSalvar);
        botaoSalvar.Bind(Button.CommandProperty, new Binding("SalvarCommand"));
        botaoSalvar.Bind(InputElement.IsEnabledProperty, CondicaoEstado(EstadoCalibracao.Finalizado));
        escopo.Register("BotaoSalvarTest", botaoSalvar);

        // Popups
        void AdicionarPopup(string nome, string modelo)
        {
            var popup = new DialogHost
            {
                Background = new ImmutableSolidColorBrush(0x00FFFFFF),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                ZIndex = 1,
                Name = nome
            };
            gridPrincipal.Children.Add(popup);
            // The content template is read once from the deferred resource, which runs the
            // matching factory registered at the top. A missing key leaves the host with whatever
            // Recurso returned.
            popup.SetValue(DialogHost.DialogContentTemplateProperty, Recurso(modelo));
            Grid.SetRow(popup, 0);
            Grid.SetRowSpan(popup, 2);
            // Registration lets lookups through escopo find the host by name; the clear button's
            // ElementName binding depends on this.
            escopo.Register(nome, popup);
        }

        // Each call pairs a host name, used by name lookups, with one of the template keys added
        // at the top. The key must match an AddDeferred entry for the host to receive its template
        // from here.
        AdicionarPopup("IniciarTestePopup", "PopUpAtencaoTesteCarregado");
        AdicionarPopup("NaoSalvouPopUp", "PopupNaoSalvou");
        AdicionarPopup("ValorDiferentePopUp", "PopupValorDiferente");
        AdicionarPopup("LimparPopUp", "PopupLimpar");
        AdicionarPopup("ValorNegativoOuNuloPopUp", "PopUpValorNuloOuNegativo");

        // Attaching the scope makes the registered names resolvable from this control. Complete
        // then closes the scope, and Avalonia rejects any Register after that, so every
        // registration has to come before this line.
        NameScope.SetNameScope(this, escopo);
        escopo.Complete();
    }
}
