/*
 * Builds the calibration test view's clear-confirmation and value warning pop-ups as data
 * templates, so each application of a template creates fresh controls from the shared helpers for
 * buttons, titles, messages and the enclosing grid. Messages are built from inline runs so that
 * parts can be styled differently.
 */
using Avalonia.Logging;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Avalonia.Input;
using Avalonia;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao
{
    public partial class ApresentacaoTesteCalibracao : UserControl
    {
        /// <summary>
        /// Asks before the collections are cleared: Cancelar only closes, Limpar clears
        /// (VButton_TappedLimpar).
        /// </summary>
        private IDataTemplate CriarPopupLimpar() => new FuncDataTemplate<object>((_, _) =>
        {
            var botaoCancelar = CriarBotaoPopUp(StringsLiquido.Cancelar, 0xFFEFEFEF);
            // The right margin of 32 keeps Cancelar apart from Limpar in the horizontal button row
            // below.
            botaoCancelar.Margin = new Thickness(0, 0, 32, 0);
            // Cancelar acts through a command binding for the pop-up named LimparPopUp, while
            // Limpar reacts through its Tapped handler instead.
            botaoCancelar.Bind(Button.CommandProperty, CriarBindingFecharPopUp("LimparPopUp"));
            var botaoLimpar = CriarBotaoPopUp(StringsLiquido.Limpar, 0xFF5DE4FF);
            botaoLimpar.Tapped += VButton_TappedLimpar;

            var conteudo = new StackPanel();
            conteudo.Children.Add(CriarTituloPopUp(StringsLiquido.Atencao, FontWeight.SemiBold));
            conteudo.Children.Add(CriarMensagemPopUp(new Run(StringsLiquido.MensagemLimpar)));
            conteudo.Children.Add(new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Orientation = Orientation.Horizontal,
                Children = { botaoCancelar, botaoLimpar }
            });
            return CriarGradePopUp(conteudo, 307, "600");
        });

        /// <summary>Tells that a collected value must be above zero; Fechar only closes.</summary>
        private IDataTemplate CriarPopUpValorNuloOuNegativo() => new FuncDataTemplate<object>((_, _) =>
        {
            var botaoFechar = CriarBotaoPopUp(StringsLiquido.ConfigControlFluxoIncrementalPopupFechar, 0xFF5DE4FF);
            botaoFechar.Bind(Button.CommandProperty, CriarBindingFecharPopUp("ValorNegativoOuNuloPopUp"));

            var conteudo = new StackPanel();
            conteudo.Children.Add(CriarTituloPopUp(StringsLiquido.Atencao, FontWeight.Bold));
            // The first run is tinted the same cyan as the Fechar button, and the line break puts
            // the second part on its own line in the block's white.
            conteudo.Children.Add(CriarMensagemPopUp(
                new Run(StringsLiquido.PopUpValorNegativoOuNulo) { Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF) },
                new LineBreak(),
                new Run(StringsLiquido.PopUpValorNegativoOuNuloPt2)));
            conteudo.Children.Add(botaoFechar);
            return CriarGradePopUp(conteudo, 347);
        });

        /// <summary>
        /// Wraps any number of inline parts in one centered, 32-point, white text block; with no
        /// parts the block stays empty.
        /// </summary>
        private static TextBlock CriarMensagemPopUp(params Inline[] partes)
        {
            var mensagem = new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Normal,
                Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 36.5),
                TextAlignment = TextAlignment.Center
            };
            // Parts are appended in the order given, so the caller's argument order is the reading
            // order.
            mensagem.Inlines!.AddRange(partes);
            return mensagem;
        }
    }
}
