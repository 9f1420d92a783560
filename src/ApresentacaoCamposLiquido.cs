/*
 * Builds in code a full-screen settings page for any model derived from
 * ModeloApresentacaoCamposLiquido. The page has a header with the model's title, one numeric box
 * for each entry of the model's Campos, Voltar and Salvar buttons bound to the model's commands,
 * and a success popup. The popup's open command is handed to the model through ShowPopupSalvar, so
 * the model decides when the popup shows. Everything sits on a fixed 1280x800 grid inside a
 * Viewbox, and the two concrete pages only choose the model type.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input.TextInput;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Headers;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

/// <summary>
/// A settings page in the style of ApresentacaoDoseTaxaFixa, built in code: header, one numeric
/// field for each of the model's fields, Voltar, Salvar and the success popup.
/// </summary>
public abstract class ApresentacaoCamposLiquido<TModelo> : UserControl<TModelo, IdentidadeTipoControladorPulverizacao, Void>
    where TModelo : ModeloApresentacaoCamposLiquido, new()
{
    /// <summary>
    /// Campos and Titulo are read only once here, so fields added to the model afterwards get no
    /// box, and a later title change never reaches the header.
    /// </summary>
    protected ApresentacaoCamposLiquido()
    {
        // The transparent background and ZIndex 1 keep the popup above the other children of the
        // grid.
        var popUpSalvar = new DialogHost { Background = Cor(0x00FFFFFF), ZIndex = 1 };
        // The template captures popUpSalvar, so the close button built inside it targets this same
        // popup.
        popUpSalvar.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoSalvarPopUp(popUpSalvar));
        Grid.SetRowSpan(popUpSalvar, 2);
        // Gives the model the command that opens the success popup; nothing in this class opens it
        // by itself.
        ModeloApresentacao.ShowPopupSalvar = popUpSalvar.OpenDialogCommand;

        var campos = new StackPanel { Width = 392, Spacing = 32 };
        foreach (var campo in ModeloApresentacao.Campos)
        {
            // Each box refuses negative values, takes at most six characters and shows the field's
            // own description.
            var caixa = new FloatNumericNullTextBox
            {
                VAcceptNegative = false,
                VBorderThickness = new Thickness(4),
                VContentFontSize = 34,
                VContentFontWeight = FontWeight.SemiBold,
                VDescriptionFontSize = 26,
                VDescriptionText = campo.Descricao,
                VHeight = 67,
                VIsDescriptionVisible = true,
                VMaxLength = 6,
                VTextBoxTextAlignment = TextAlignment.Center,
                VTextWatermark = StringsLiquido.Valor
            };
            TextInputOptions.SetContentType(caixa, TextInputContentType.Number);
            // The binding's Source is the field itself rather than the data context, so each box
            // follows its own CampoNumerico.Valor.
            caixa.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding(nameof(CampoNumerico.Valor)) { Source = campo });
            campos.Children.Add(caixa);
        }

        // Voltar gets a transparent fill and sits bottom-left; Salvar gets an opaque fill and sits
        // bottom-right.
        var voltar = CriarBotao(StringsLiquido.Voltar, 0x00FFFFFF, 0xFF9DFDFF, HorizontalAlignment.Left);
        voltar.Bind(Button.CommandProperty, new Binding(nameof(ModeloApresentacaoCamposLiquido.VoltarCommand)));
        var salvar = CriarBotao(StringsLiquido.Salvar, 0xFF5DE4FF, 0xFF000000, HorizontalAlignment.Right);
        salvar.Bind(Button.CommandProperty, new Binding(nameof(ModeloApresentacaoCamposLiquido.SalvarCommand)));
        // These bindings have no Source, so they resolve against the page's data context; Salvar
        // stays disabled while PodeSalvar is false.
        salvar.Bind(IsEnabledProperty, new Binding(nameof(ModeloApresentacaoCamposLiquido.PodeSalvar)));

        var grade = new Grid
        {
            Width = 1280,
            Height = 800,
            Background = Cor(0xFF040404),
            RowDefinitions = new RowDefinitions("64,736"),
            Children =
            {
                new VHeader
                {
                    VFirstText = ModeloApresentacao.Titulo,
                    VHeaderBackground = Cor(0xFF040404),
                    VHeaderHeight = 64,
                    VTextsFontSize = 32,
                    VTextsFontWeight = FontWeight.Medium,
                    VTextsForeground = Cor(0xFF5DE4FF)
                },
                new Border
                {
                    [Grid.RowProperty] = 1,
                    Margin = new Thickness(0, 121, 0, 0),
                    Padding = new Thickness(48),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Top,
                    BorderBrush = Cor(0xFF5DE4FF),
                    BorderThickness = new Thickness(2),
                    CornerRadius = new CornerRadius(16),
                    Child = campos
                },
                voltar,
                salvar,
                popUpSalvar
            }
        };
        // The Viewbox scales the fixed 1280x800 grid to whatever size the page is given and keeps
        // its proportions.
        Content = new Viewbox { Child = grade };
    }

    /// <summary>
    /// Both buttons sit at the bottom of the body row, 48 px in from its edges; lado picks the
    /// corner.
    /// </summary>
    private static VButton CriarBotao(string texto, uint fundo, uint frente, HorizontalAlignment lado) => new()
    {
        [Grid.RowProperty] = 1,
        Width = 172,
        Height = 70,
        Margin = new Thickness(48),
        HorizontalAlignment = lado,
        VerticalAlignment = VerticalAlignment.Bottom,
        VBorderThickness = new Thickness(2),
        VCornerRadius = new CornerRadius(100),
        VFontSize = 32,
        VFontWeight = FontWeight.SemiBold,
        VNormalBackground = Cor(fundo),
        VNormalBorderBrush = Cor(0xFF9DFDFF),
        VNormalForeground = Cor(frente),
        VPressedBackground = Cor(0xFF43B6DB),
        VPressedForeground = Cor(0xFF000000),
        VText = texto
    };

    /// <summary>
    /// Reuses the popup frame of the flow-controller page; the Fechar button closes the same
    /// DialogHost that was passed in.
    /// </summary>
    private static Control CriarConteudoSalvarPopUp(DialogHost popUp) => ApresentacaoConfiguracaoControladorFluxo.CriarQuadroPopUp(new StackPanel
    {
        Children =
        {
            new TextBlock { Margin = new Thickness(0, 24), HorizontalAlignment = HorizontalAlignment.Center, FontSize = 38, FontWeight = FontWeight.SemiBold, Foreground = Cor(0xFFFFFFFF), Text = StringsLiquido.Sucesso },
            new TextBlock { Margin = new Thickness(0, 0, 0, 24), HorizontalAlignment = HorizontalAlignment.Center, FontSize = 24, Foreground = Cor(0xFFFFFFFF), Text = StringsLiquido.AsConfiguracoesDaAplicacaoForamSalvas },
            new VButton
            {
                Width = 350,
                Height = 70,
                Command = popUp.CloseDialogCommand,
                VCornerRadius = new CornerRadius(8),
                VNormalBackground = Cor(0xFF5DE4FF),
                VNormalForeground = Cor(0xFF000000),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = StringsLiquido.Fechar
            }
        }
    });

    /// <summary>
    /// Creates a new immutable brush on every call, so no brush is shared between controls.
    /// </summary>
    private static IBrush Cor(uint argb) => new ImmutableSolidColorBrush(argb);
}

/// <summary>Tank capacity and the minimum level behind the simulation's tank warning.</summary>
public class ApresentacaoConfiguracaoDoTanque : ApresentacaoCamposLiquido<ModeloApresentacaoConfiguracaoDoTanque>
{
}

/// <summary>Litres put into the tank.</summary>
public class ApresentacaoAbastecerTanque : ApresentacaoCamposLiquido<ModeloApresentacaoAbastecerTanque>
{
}
