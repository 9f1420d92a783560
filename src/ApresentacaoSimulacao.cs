/*
 * Assembles a fixed 1280 by 800 simulation page entirely in C#, binding every displayed value,
 * enable flag and action to DataContext properties and commands by path string. The constructor
 * runs InitializeComponent, which registers five deferred resources, adds page-level styles and
 * then builds a SolribexLayout. Its footer holds back, section and power controls; its body holds
 * a left readout column, a right input column and two overlaid dialog hosts. Named controls are
 * registered into one NameScope that is attached to the page and completed only after the whole
 * tree exists. Warning colours come from toggling style classes with boolean bindings rather than
 * from setting brushes directly.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Velocimetros;
using Solribex.Maquina.Apresentacao.Avalonia.Componentes.Navegacao;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao
{
    public partial class ApresentacaoSimulacao : UserControl
    {
        /// <summary>
        /// All construction happens in InitializeComponent; the bindings it creates resolve against
        /// whatever DataContext the page later receives or inherits.
        /// </summary>
        public ApresentacaoSimulacao()
        {
            InitializeComponent();

            
        }

        /// <summary>
        /// Builds the whole page in code rather than from markup. The five resources are deferred,
        /// so each factory runs only when the key is first looked up; the two dialogs and the
        /// warning icon look them up during construction below, so the resources must be registered
        /// before the content is built.
        /// </summary>
        private void InitializeComponent()
        {
            var escopo = new NameScope();

            var recursos = (ResourceDictionary)Resources;
            recursos.AddDeferred("IconVoltar", _ => CriarIconeVoltar());
            recursos.AddDeferred("IconPower", _ => CriarIconePower());
            recursos.AddDeferred("IconAviso", _ => CriarIconeAviso());
            recursos.AddDeferred("PopupAlterarPotencia", _ => CriarPopupAlterarValor("PopupAlterarPotencia", StringsLiquido.ConfigControlFluxoIncrementalPotencia, "PotenciaValvula"));
            recursos.AddDeferred("PopupAlterarVelocidade", _ => CriarPopupAlterarValor("PopupAlterarVelocidade", StringsLiquido.VelocidadeKmH, "Velocidade"));

            AdicionarEstilos();

            Content = new SolribexLayout
            {
                Title = StringsLiquido.Simular,
                FooterContent = CriarRodape(),
                Content = CriarConteudo(escopo)
            };

            NameScope.SetNameScope(this, escopo);
            escopo.Complete();
        }

        /// <summary>
        /// Wraps a packed ARGB value in an immutable brush. The top byte is alpha, so 0x00FFFFFF is
        /// fully transparent and 0x1A5DE4FF keeps colour 5DE4FF at about 10 percent opacity (0x1A
        /// is 26 of 255). Each call creates a new brush.
        /// </summary>
        private static IBrush Pincel(uint argb) => new ImmutableSolidColorBrush(argb);

        /// <summary>
        /// Avalonia invokes the lambda with a null starting selector, so x.OfType&lt;...&gt;()
        /// begins a fresh selector chain; the setters are added in the order given.
        /// </summary>
        private static Style CriarEstilo(Func<Selector?, Selector> seletor, params Setter[] setters)
        {
            var estilo = new Style(seletor);
            foreach (var setter in setters)
                estilo.Setters.Add(setter);
            return estilo;
        }

        /// <summary>
        /// Combines two boolean bindings through BoolConverters.Or, so the result is true when
        /// either source is true: AvisoVazao false with AvisoVazaoEletronica true yields true, and
        /// both false yields false.
        /// </summary>
        private static MultiBinding Ou(string primeiro, string segundo)
        {
            return new MultiBinding
            {
                Converter = BoolConverters.Or,
                Bindings = { new Binding(primeiro), new Binding(segundo) }
            };
        }

        /// <summary>
        /// The three Border classes colour the value boxes, which keep "normal" permanently and
        /// gain "aviso" or "avisoEletronica" from bindings. Among matching styles in one collection
        /// the later one wins, so "aviso" overrides "normal", and "avisoEletronica" overrides both
        /// when all three classes are present.
        /// </summary>
        private void AdicionarEstilos()
        {
            // TextElement.ForegroundProperty is inherited, so setting it on the border colours the
            // value TextBlock inside; this is why the tank and flow value TextBlocks leave
            // Foreground unset.
            Styles.Add(CriarEstilo(x => x.OfType<Border>().Class("normal"),
                new Setter(Border.BackgroundProperty, Pincel(0x1A5DE4FF)),
                new Setter(Border.BorderBrushProperty, Pincel(0xFF43B6DB)),
                new Setter(TextElement.ForegroundProperty, Pincel(0xFF9DFDFF))));

            Styles.Add(CriarEstilo(x => x.OfType<Border>().Class("aviso"),
                new Setter(Border.BackgroundProperty, Pincel(0x1AFCBB64)),
                new Setter(Border.BorderBrushProperty, Pincel(0xFFFCBB64)),
                new Setter(TextElement.ForegroundProperty, Pincel(0xFFFCBB64))));

            Styles.Add(CriarEstilo(x => x.OfType<Border>().Class("avisoEletronica"),
                new Setter(Border.BackgroundProperty, Pincel(0x1AFF575D)),
                new Setter(Border.BorderBrushProperty, Pincel(0xFFFF575D)),
                new Setter(TextElement.ForegroundProperty, Pincel(0xFFFF575D))));

            // Resting look of the "-" and "+" power buttons: a transparent fill with a coloured 2
            // pixel outline and a large bold glyph.
            Styles.Add(CriarEstilo(x => x.OfType<Button>().Class("potencia"),
                new Setter(Layoutable.WidthProperty, 92d),
                new Setter(Layoutable.HeightProperty, 60d),
                new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center),
                new Setter(TemplatedControl.FontSizeProperty, 40d),
                new Setter(TemplatedControl.FontWeightProperty, FontWeight.Bold),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(2)),
                new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(8)),
                new Setter(TemplatedControl.BackgroundProperty, Pincel(0x00FFFFFF)),
                new Setter(TemplatedControl.BorderBrushProperty, Pincel(0xFF9DFDFF)),
                new Setter(TemplatedControl.ForegroundProperty, Pincel(0xFF9DFDFF)),
                new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Center),
                new Setter(ContentControl.VerticalContentAlignmentProperty, VerticalAlignment.Center)));

            // The theme template restyles its PART_ContentPresenter on hover, press and disable,
            // so these selectors reach into the template to replace those brushes. Pointer-over
            // repeats the resting brushes, so hovering gives no visual change.
            Styles.Add(CriarEstilo(x => x.OfType<Button>().Class("potencia").Class(":pointerover").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                new Setter(ContentPresenter.BackgroundProperty, Pincel(0x00FFFFFF)),
                new Setter(ContentPresenter.BorderBrushProperty, Pincel(0xFF9DFDFF)),
                new Setter(TextBlock.ForegroundProperty, Pincel(0xFF9DFDFF))));

            // The pressed state fills the button and turns the glyph black. This is the only
            // visual feedback while the button is held and its IsPressed is being pushed to the
            // view model.
            Styles.Add(CriarEstilo(x => x.OfType<Button>().Class("potencia").Class(":pressed").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                new Setter(ContentPresenter.BackgroundProperty, Pincel(0xFF43B6DB)),
                new Setter(ContentPresenter.BorderBrushProperty, Pincel(0xFF9DFDFF)),
                new Setter(TextBlock.ForegroundProperty, Pincel(0xFF000000))));

            // When PodeDiminuirPotencia or PodeAumentarPotencia turns false, fill and border drop
            // to 0x33 alpha (about 20 percent) and the glyph goes grey.
            Styles.Add(CriarEstilo(x => x.OfType<Button>().Class("potencia").Class(":disabled").Template().OfType<ContentPresenter>().Name("PART_ContentPresenter"),
                new Setter(ContentPresenter.BackgroundProperty, Pincel(0x335DE4FF)),
                new Setter(ContentPresenter.BorderBrushProperty, Pincel(0x335DE4FF)),
                new Setter(TextBlock.ForegroundProperty, Pincel(0xFFA7B0B3))));
        }

        /// <summary>
        /// The three footer controls share one Panel, so they occupy the same area and are kept
        /// apart only by their Left, Center and Right horizontal alignments. All three sit at the
        /// bottom; the back and section controls keep a 16 pixel bottom margin.
        /// </summary>
        private Control CriarRodape()
        {
            var botaoVoltar = new VButton
            {
                Height = 120,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(48, 0, 0, 16),
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(16),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VIconNormalForeground = Pincel(0xFF9DFDFF),
                VIconOneHeight = 48,
                VIconOneWidth = 42,
                VIconPressedForeground = Pincel(0xFF000000),
                VNormalBackground = Pincel(0x00FFFFFF),
                VNormalBorderBrush = Pincel(0xFF9DFDFF),
                VNormalForeground = Pincel(0xFF9DFDFF),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 120
            };
            botaoVoltar.Bind(Button.CommandProperty, new Binding("ComandoVoltar"));
            // The icon comes from GetResourceObservable rather than a one-time lookup. The
            // deferred IconVoltar factory therefore runs on first subscription, and the button
            // follows the resource if it changes. Normal and pressed states use the same resource;
            // only the icon foreground differs.
            botaoVoltar.Bind(VButton.VNormalIconOneProperty, botaoVoltar.GetResourceObservable("IconVoltar"));
            botaoVoltar.Bind(VButton.VPressedIconOneProperty, botaoVoltar.GetResourceObservable("IconVoltar"));

            var controleSecoes = new ControleSecoes
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 0, 0, 16),
                CalcularEnable = false,
                Background = Pincel(0x00FFFFFF)
            };
            controleSecoes.Bind(ControleSecoes.CommandProperty, new Binding("ComandoSecao"));
            controleSecoes.Bind(ControleSecoes.SecoesProperty, new Binding("Secoes"));
            // This binding has a constant string as Source and no path, so the value is always
            // "7", converted by the binding system to the property type, and is never read from
            // the DataContext.
            controleSecoes.Bind(ControleSecoes.QuantidadeVisivelProperty, new Binding { Source = "7" });
            // The section control is enabled only while SimulacaoLigada is true.
            controleSecoes.Bind(InputElement.IsEnabledProperty, new Binding("SimulacaoLigada") { Mode = BindingMode.OneWay });

            var botaoLigar = new VStatusButton
            {
                Width = 120,
                HorizontalAlignment = HorizontalAlignment.Right,
                Height = 120,
                CornerRadius = new CornerRadius(16),
                DefaultIconType = default
            };
            botaoLigar.Bind(Button.CommandProperty, new Binding("ComandoLigarDesligar"));
            // The checked state follows SimulacaoLigada one way and the button never writes it
            // back. Its appearance therefore changes only after ComandoLigarDesligar updates the
            // view model and the property change arrives.
            botaoLigar.Bind(VStatusButton.VIsCheckedProperty, new Binding("SimulacaoLigada") { Mode = BindingMode.OneWay });

            return new Panel
            {
                Children = { botaoVoltar, controleSecoes, botaoLigar }
            };
        }

        /// <summary>
        /// The two dialog hosts are extra Grid children added after the main panel, so they overlay
        /// it in the same cell. Their ZIndex of 1 also keeps them above it.
        /// </summary>
        private Control CriarConteudo(NameScope escopo)
        {
            var painelPrincipal = new StackPanel
            {
                Margin = new Thickness(66, 125, 66, 50),
                Orientation = Orientation.Horizontal,
                Spacing = 88,
                Children = { CriarPainelEsquerdo(), CriarPainelDireito(escopo) }
            };

            return new Grid
            {
                Height = 800,
                Width = 1280,
                Children =
                {
                    painelPrincipal,
                    CriarDialogo("PopupAlterarPotencia", escopo),
                    CriarDialogo("PopupAlterarVelocidade", escopo)
                }
            };
        }

        /// <summary>
        /// Creates an overlay host whose content template is the resource stored under the same key
        /// as nome. The host is given that Name and is also registered in the page scope under it,
        /// so it can be found by name once the scope is completed.
        /// </summary>
        private DialogHost CriarDialogo(string nome, NameScope escopo)
        {
            var dialogo = new DialogHost
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Background = Pincel(0x00FFFFFF),
                ZIndex = 1,
                Name = nome
            };
            // this.FindResource searches from the page, which at this point already holds the
            // deferred entry. The lookup forces the popup factory to run here, which is why
            // InitializeComponent adds the resources before building content.
            dialogo.SetValue(DialogHost.DialogContentTemplateProperty, this.FindResource(nome));
            Grid.SetRowSpan(dialogo, 3);
            escopo.Register(nome, dialogo);
            return dialogo;
        }

        /// <summary>
        /// Every value binding below is a path through ControladorSelecionado, so choosing another
        /// item in the combo retargets all of them at once.
        /// </summary>
        private Control CriarPainelEsquerdo()
        {
            var combo = new VComboBox
            {
                FontSize = 26,
                HorizontalAlignment = HorizontalAlignment.Left,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                IconSize = 14,
                DisplayMemberBinding = new Binding("Nome"),
                Padding = new Thickness(0),
                PlaceholderForeground = Pincel(0xFFFFFFFF),
                VContentFontSize = 26,
                VDescriptionBackground = Pincel(0xFF040404),
                VDescriptionFontSize = 26,
                VDescriptionFontWeight = FontWeight.Normal,
                VDescriptionForeground = Pincel(0xFF43B6DB),
                VDropdownOpenBorderBackground = Pincel(0x00FFFFFF),
                VHeight = 57,
                VIsDescriptionVisible = false,
                VWidth = 356,
                VerticalAlignment = VerticalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Stretch
            };
            combo.Bind(ItemsControl.ItemsSourceProperty, new Binding("Controladores"));
            combo.Bind(InputElement.IsEnabledProperty, new Binding("PodeSelecionarControlador"));
            // TwoWay lets the combo write the user's choice to ControladorSelecionado and also
            // reflect changes the view model makes to it. The IsEnabled binding above can lock the
            // selection.
            combo.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("ControladorSelecionado") { Mode = BindingMode.TwoWay });

            var valorDoseReal = new TextBlock
            {
                FontSize = 120,
                FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            // Text colour and the frame's border brush both come from Status through the same
            // CorStatusBrush converter, so the readout and its frame always change colour
            // together.
            valorDoseReal.Bind(TextBlock.ForegroundProperty, new Binding("ControladorSelecionado.Status") { Converter = ConvertersLiquido.CorStatusBrush });
            // F0 rounds to a whole number, so a DoseReal of 12.6 shows as "13".
            valorDoseReal.Bind(TextBlock.TextProperty, new Binding("ControladorSelecionado.DoseReal") { StringFormat = "{0:F0}" });

            var bordaDoseReal = new Border
            {
                Background = Pincel(0x00FFFFFF),
                BorderThickness = new Thickness(4),
                CornerRadius = new CornerRadius(8),
                Height = 112,
                Width = 535,
                Child = valorDoseReal
            };
            bordaDoseReal.Bind(Border.BorderBrushProperty, new Binding("ControladorSelecionado.Status") { Converter = ConvertersLiquido.CorStatusBrush });

            var painelDoseReal = new StackPanel
            {
                Children =
                {
                    new TextBlock
                    {
                        FontSize = 32,
                        FontWeight = FontWeight.SemiBold,
                        Foreground = Pincel(0xFFFFFFFF),
                        Margin = new Thickness(4, 0, 0, 14),
                        Text = StringsLiquido.DoseRealLHa
                    },
                    bordaDoseReal
                }
            };

            // Rows appear in this order: tank contents, application width, then flow.
            var painelValores = new StackPanel
            {
                Spacing = 16,
                Children = { CriarLinhaTanque(), CriarLinhaLargura(), CriarLinhaVazao() }
            };

            return new StackPanel
            {
                Spacing = 43,
                Margin = new Thickness(0, 10, 0, 10),
                Children = { combo, painelDoseReal, painelValores }
            };
        }

        /// <summary>
        /// A 378-wide label and a 153-wide value box sit side by side in a 535-wide horizontal
        /// StackPanel.
        /// </summary>
        private static Control CriarLinhaTanque()
        {
            var rotulo = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Medium,
                Foreground = Pincel(0xFFFFFFFF),
                Width = 378,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = StringsLiquido.ProdutoNoTanqueL,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(rotulo, 0);
            Grid.SetRow(rotulo, 0);

            var valor = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            // F2 always shows two decimals, so 150 displays as "150.00".
            valor.Bind(TextBlock.TextProperty, new Binding("ControladorSelecionado.ProdutoNoTanque") { StringFormat = "{0:F2}" });

            var borda = new Border
            {
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(8),
                Height = 56,
                HorizontalAlignment = HorizontalAlignment.Right,
                Width = 153,
                Child = valor
            };
            Grid.SetColumn(borda, 0);
            Grid.SetRow(borda, 0);
            borda.Classes.Add("normal");
            // BindClass adds "aviso" while the binding yields true and removes it when false.
            // Because "normal" stays on, removing "aviso" returns the box to the normal colours.
            borda.BindClass("aviso", new Binding("ControladorSelecionado.AvisoProdutoNoTanque"), null);

            return new StackPanel
            {
                Height = 56,
                Width = 535,
                Orientation = Orientation.Horizontal,
                Children = { rotulo, borda }
            };
        }

        /// <summary>
        /// Uses the same layout as the tank row, but the value text is white and set directly
        /// rather than inherited from a border style.
        /// </summary>
        private static Control CriarLinhaLargura()
        {
            var rotulo = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Medium,
                Width = 378,
                Foreground = Pincel(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = StringsLiquido.LarguraDaAplicacaoM,
                VerticalAlignment = VerticalAlignment.Center
            };

            var valor = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Bold,
                Foreground = Pincel(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            valor.Bind(TextBlock.TextProperty, new Binding("ControladorSelecionado.LarguraAplicacao") { StringFormat = "{0:F2}" });

            // This box never changes to a warning state, so its colours are set directly instead
            // of through the border classes.
            var borda = new Border
            {
                Background = Pincel(0x1A5DE4FF),
                BorderBrush = Pincel(0xFF43B6DB),
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(8),
                Opacity = 0.8,
                Height = 56,
                HorizontalAlignment = HorizontalAlignment.Right,
                Width = 153,
                Child = valor
            };
            Grid.SetColumn(borda, 0);
            Grid.SetRow(borda, 2);

            return new StackPanel
            {
                Height = 56,
                Width = 535,
                Orientation = Orientation.Horizontal,
                Children = { rotulo, borda }
            };
        }

        /// <summary>
        /// An instance method because the warning icon is read from the page resources. This row
        /// uses a plain Panel, so the label and the right-aligned group of indicator plus value box
        /// overlap in one area and are kept apart by alignment.
        /// </summary>
        private Control CriarLinhaVazao()
        {
            var rotulo = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Medium,
                Foreground = Pincel(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = StringsLiquido.VazaoLitrosMinuto,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(rotulo, 0);
            Grid.SetRow(rotulo, 4);

            // The indicator is visible only while either flow warning flag is true. Its classes
            // mirror those of the value box, so the indicator and the box show the same colour.
            var avisos = new StackPanel
            {
                Height = 28,
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left,
                Spacing = 0,
                VerticalAlignment = VerticalAlignment.Center
            };
            avisos.BindClass("aviso", new Binding("ControladorSelecionado.AvisoVazao"), null);
            avisos.BindClass("avisoEletronica", new Binding("ControladorSelecionado.AvisoVazaoEletronica"), null);
            avisos.Bind(Visual.IsVisibleProperty, Ou("ControladorSelecionado.AvisoVazao", "ControladorSelecionado.AvisoVazaoEletronica"));

            // These local styles first size every child TextBlock and PathIcon, then colour them
            // by the panel's class. The avisoEletronica rules come last, so when both flags are
            // true the indicator takes the avisoEletronica colour.
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Child().OfType<TextBlock>(),
                new Setter(TextBlock.FontSizeProperty, 24d),
                new Setter(TextBlock.FontWeightProperty, FontWeight.SemiBold),
                new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center)));
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Child().OfType<PathIcon>(),
                new Setter(Layoutable.HeightProperty, 24d),
                new Setter(Layoutable.WidthProperty, 24d),
                new Setter(Layoutable.MarginProperty, new Thickness(2, 0, 10, 0))));
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Class("aviso").Child().OfType<TextBlock>(),
                new Setter(TextBlock.ForegroundProperty, Pincel(0xFFFCBB64))));
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Class("aviso").Child().OfType<PathIcon>(),
                new Setter(TemplatedControl.ForegroundProperty, Pincel(0xFFFCBB64))));
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Class("avisoEletronica").Child().OfType<TextBlock>(),
                new Setter(TextBlock.ForegroundProperty, Pincel(0xFFFF575D))));
            avisos.Styles.Add(CriarEstilo(x => x.OfType<StackPanel>().Class("avisoEletronica").Child().OfType<PathIcon>(),
                new Setter(TemplatedControl.ForegroundProperty, Pincel(0xFFFF575D))));

            var iconeAviso = new PathIcon();
            // The icon geometry is read once with FindResource, which runs the deferred IconAviso
            // factory. Unlike the back button's observable binding, a later change to that
            // resource is not picked up.
            iconeAviso.SetValue(PathIcon.DataProperty, this.FindResource("IconAviso"));

            var textoMinimo = new TextBlock { Text = "Min" };
            // "Min" shows when either below-minimum flag is true, and "Max" likewise for the
            // above-maximum flags. If both pairs are true, both words show side by side. If
            // neither is true, only the parentheses and icon remain, provided a warning flag still
            // keeps the panel visible.
            textoMinimo.Bind(Visual.IsVisibleProperty, Ou("ControladorSelecionado.VazaoAbaixoMinima", "ControladorSelecionado.VazaoAbaixoMinimaEletronica"));

            var textoMaximo = new TextBlock { Text = "Max" };
            textoMaximo.Bind(Visual.IsVisibleProperty, Ou("ControladorSelecionado.VazaoAcimaMaxima", "ControladorSelecionado.VazaoAcimaMaximaEletronica"));

            // Children are added in display order: "(", icon, Min, Max, ")".
            avisos.Children.Add(new TextBlock { Text = "(" });
            avisos.Children.Add(iconeAviso);
            avisos.Children.Add(textoMinimo);
            avisos.Children.Add(textoMaximo);
            avisos.Children.Add(new TextBlock { Text = ")" });

            var valor = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            valor.Bind(TextBlock.TextProperty, new Binding("ControladorSelecionado.Vazao") { StringFormat = "{0:F2}" });

            var borda = new Border
            {
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(8),
                Height = 56,
                HorizontalAlignment = HorizontalAlignment.Right,
                Width = 153,
                Child = valor
            };
            Grid.SetColumn(borda, 0);
            Grid.SetRow(borda, 4);
            borda.Classes.Add("normal");
            // The box binds the same class pair to the same flags as the indicator, so the two
            // switch colours together. With both flags true the box takes the avisoEletronica
            // colours, because that page style is registered after "aviso".
            borda.BindClass("aviso", new Binding("ControladorSelecionado.AvisoVazao"), null);
            borda.BindClass("avisoEletronica", new Binding("ControladorSelecionado.AvisoVazaoEletronica"), null);

            // Because the group is right-aligned, the box stays at the right edge and the
            // indicator grows leftward, 10 pixels away, as Min or Max appear.
            var painelValor = new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(3, 0, 3, 0),
                Spacing = 10,
                Children = { avisos, borda }
            };

            return new Panel
            {
                Height = 56,
                Children = { rotulo, painelValor }
            };
        }

        /// <summary>
        /// Each editable value is paired with a Definir button bound to its own command and enable
        /// flag. The minimum flow row also swaps that button for Salvar while EditandoVazaoMinima
        /// is true.
        /// </summary>
        private Control CriarPainelDireito(NameScope escopo)
        {
            var botaoManual = new VToggleButton
            {
                CommandParameter = "0",
                Height = 60,
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(8),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Pincel(0x00FFFFFF),
                VNormalBorderBrush = Pincel(0xFF9DFDFF),
                VNormalForeground = Pincel(0xFF9DFDFF),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VTextChecked = StringsLiquido.Manual,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextUnchecked = StringsLiquido.Manual,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 140
            };
            botaoManual.Bind(InputElement.IsEnabledProperty, new Binding("PodeAlterarModo"));
            // ToggleButton.IsChecked binds two-way by default, so pressing the toggle writes
            // ModoManual back as well as displaying it.
            botaoManual.Bind(ToggleButton.IsCheckedProperty, new Binding("ModoManual"));

            var botaoDiminuirPotencia = new Button { Content = "-" };
            botaoDiminuirPotencia.Classes.Add("potencia");
            botaoDiminuirPotencia.Bind(InputElement.IsEnabledProperty, new Binding("PodeDiminuirPotencia"));
            // The power buttons have no command. OneWayToSource pushes IsPressed into
            // DiminuindoPotencia, which is true while the button is held and false on release, so
            // the view model learns how long the press lasts rather than receiving a single click.
            botaoDiminuirPotencia.Bind(Button.IsPressedProperty, new Binding("DiminuindoPotencia") { Mode = BindingMode.OneWayToSource });

            var botaoAumentarPotencia = new Button { Content = "+" };
            botaoAumentarPotencia.Classes.Add("potencia");
            botaoAumentarPotencia.Bind(InputElement.IsEnabledProperty, new Binding("PodeAumentarPotencia"));
            // Same press-and-hold reporting as the minus button, written into AumentandoPotencia.
            botaoAumentarPotencia.Bind(Button.IsPressedProperty, new Binding("AumentandoPotencia") { Mode = BindingMode.OneWayToSource });

            var linhaPotencia = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 15,
                Children = { botaoManual, botaoDiminuirPotencia, botaoAumentarPotencia }
            };

            // MaxSpeed is read once from the static VelocidadeMaxima at construction, and
            // VDecimalPlaces 1 displays one decimal.
            var velocimetro = new BarGraphicSpeedometer
            {
                Name = "velocimetro",
                VDecimalPlaces = 1,
                Height = 106,
                MaxSpeed = ModeloApresentacaoSimulacao.VelocidadeMaxima,
                VerticalAlignment = VerticalAlignment.Center
            };
            // Like the dialog hosts, the speedometer is registered in the page scope so it can be
            // found by name after escopo.Complete runs at the end of InitializeComponent.
            escopo.Register("velocimetro", velocimetro);
            // Subscribing with Direct and Bubble lets BarGraphicSpeedometer_Tapped receive taps on
            // the speedometer itself and taps on its inner elements that bubble up.
            velocimetro.AddHandler(InputElement.TappedEvent, BarGraphicSpeedometer_Tapped, RoutingStrategies.Direct | RoutingStrategies.Bubble);
            velocimetro.Bind(BarGraphicSpeedometer.SpeedProperty, new Binding("Velocidade"));

            var linhaVelocidade = new StackPanel
            {
                Margin = new Thickness(0),
                Orientation = Orientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    CriarBotaoVelocidade("-", "ComandoDiminuirVelocidade", "PodeDiminuirVelocidade"),
                    velocimetro,
                    CriarBotaoVelocidade("+", "ComandoAumentarVelocidade", "PodeAumentarVelocidade")
                }
            };

            // This box accepts integers only and binds DoseTeorica directly; the Definir button
            // beside it invokes ComandoDefinirDose.
            var doseTeorica = new IntegerNumericTextBox();
            ConfigurarCaixaNumerica(doseTeorica, StringsLiquido.DoseTeoricaLHa);
            doseTeorica.Bind(IntegerNumericTextBox.ValorNumericoProperty, new Binding("DoseTeorica"));

            var linhaDose = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Orientation = Orientation.Horizontal,
                Spacing = 104,
                Children = { doseTeorica, CriarBotaoDefinir("ComandoDefinirDose", "PodeDefinirDose") }
            };

            // A nullable float box; F2 shows VazaoMaxima with two decimals, so 3.5 appears as
            // "3.50".
            var vazaoMaxima = new FloatNumericNullTextBox();
            ConfigurarCaixaNumerica(vazaoMaxima, StringsLiquido.VazaoMaxLmin);
            vazaoMaxima.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("VazaoMaxima") { StringFormat = "{0:F2}" });

            var linhaVazaoMaxima = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Orientation = Orientation.Horizontal,
                Spacing = 104,
                Children = { vazaoMaxima, CriarBotaoDefinir("ComandoDefinirVazaoMaxima", "PodeDefinirVazaoMaxima") }
            };

            var vazaoMinima = new FloatNumericNullTextBox();
            ConfigurarCaixaNumerica(vazaoMinima, StringsLiquido.VazaoMinLMin);
            vazaoMinima.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("VazaoMinima") { StringFormat = "{0:F2}" });

            var botaoDefinirVazaoMinima = CriarBotaoDefinir("ComandoDefinirVazaoMinima", "PodeDefinirVazaoMinima");
            // The "!" prefix negates the bound boolean, so Definir is visible exactly when Salvar,
            // bound to EditandoVazaoMinima below, is hidden, and the two take turns in the same
            // row.
            botaoDefinirVazaoMinima.Bind(Visual.IsVisibleProperty, new Binding("!EditandoVazaoMinima"));

            var botaoSalvarVazaoMinima = new VButton
            {
                Height = 83,
                HorizontalAlignment = HorizontalAlignment.Right,
                VFontSize = 28,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Pincel(0xFF5DE4FF),
                VNormalForeground = Pincel(0xFF000000),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VText = StringsLiquido.Salvar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 120
            };
            botaoSalvarVazaoMinima.Bind(Button.CommandProperty, new Binding("ComandoSalvarVazaoMinima"));
            botaoSalvarVazaoMinima.Bind(Visual.IsVisibleProperty, new Binding("EditandoVazaoMinima"));

            var linhaVazaoMinima = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Orientation = Orientation.Horizontal,
                Spacing = 104,
                Children = { vazaoMinima, botaoDefinirVazaoMinima, botaoSalvarVazaoMinima }
            };

            return new StackPanel
            {
                Margin = new Thickness(0, 10, 0, 0),
                VerticalAlignment = VerticalAlignment.Top,
                Width = 524,
                Height = 500,
                Spacing = 25,
                Children = { linhaPotencia, linhaVelocidade, linhaDose, linhaVazaoMaxima, linhaVazaoMinima }
            };
        }

        /// <summary>
        /// Shared builder for the minus and plus speed buttons; comando and habilitado are
        /// DataContext property paths bound to the command and the enabled state.
        /// </summary>
        private static VButton CriarBotaoVelocidade(string texto, string comando, string habilitado)
        {
            var botao = new VButton
            {
                Height = 70,
                VFontSize = 40,
                VFontWeight = FontWeight.Bold,
                VNormalBackground = Pincel(0xFF5DE4FF),
                VNormalForeground = Pincel(0xFF000000),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VText = texto,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 120
            };
            botao.Bind(Button.CommandProperty, new Binding(comando));
            botao.Bind(InputElement.IsEnabledProperty, new Binding(habilitado));
            return botao;
        }

        /// <summary>
        /// Builds the outlined Definir button used in the dose, maximum flow and minimum flow rows,
        /// with the same command and enable binding pattern as the speed buttons.
        /// </summary>
        private static VButton CriarBotaoDefinir(string comando, string habilitado)
        {
            var botao = new VButton
            {
                Height = 83,
                HorizontalAlignment = HorizontalAlignment.Right,
                VFontSize = 28,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Pincel(0xFF000000),
                VBorderThickness = new Thickness(2),
                VNormalBorderBrush = Pincel(0xFF9DFDFF),
                VNormalForeground = Pincel(0xFF9DFDFF),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VText = StringsLiquido.Definir,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 120
            };
            botao.Bind(Button.CommandProperty, new Binding(comando));
            botao.Bind(InputElement.IsEnabledProperty, new Binding(habilitado));
            return botao;
        }

        /// <summary>
        /// Gives the three numeric boxes one shared look. The parameter is typed as
        /// TextBoxProperties so both the integer and the nullable float boxes can pass through it.
        /// </summary>
        private static void ConfigurarCaixaNumerica(TextBoxProperties caixa, string descricao)
        {
            caixa.HorizontalAlignment = HorizontalAlignment.Left;
            // Marks the box as numeric through the text input options, which input methods such as
            // on-screen keyboards can use to offer a number layout.
            TextInputOptions.SetContentType(caixa, TextInputContentType.Number);
            caixa.VContentFontSize = 40;
            caixa.Margin = new Thickness(0);
            caixa.VContentFontWeight = FontWeight.SemiBold;
            caixa.VDescriptionCanvasLeft = 12;
            caixa.VDescriptionFontSize = 28;
            // Entry is limited to 6 characters, so "123.45" fits but "1234.56" does not; the same
            // limit applies to dose and flow boxes.
            caixa.VMaxLength = 6;
            caixa.VDescriptionFontWeight = FontWeight.Medium;
            caixa.VDescriptionText = descricao;
            caixa.VHeight = 70;
            caixa.VIsDescriptionVisible = true;
            caixa.VTextBoxPadding = new Thickness(0);
            caixa.VTextBoxTextAlignment = TextAlignment.Center;
            caixa.VWidth = 300;
        }
    }
}
