/*
 * Supplies the simulation page's icon geometries, the tap that opens the speed popup, and a
 * template for popups that edit one numeric value of the simulation. Both the speedometer tap and
 * the popup's Fechar button find their DialogHost by name through the page's name scope. Those
 * popups must therefore be registered under the names used here.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao
{
    public partial class ApresentacaoSimulacao
    {
        /// <summary>
        /// Each call parses the path again and returns a new Geometry.
        /// </summary>
        private static Geometry CriarIconeVoltar() => Geometry.Parse("M20,11V13H8L13.5,18.5L12.08,19.92L4.16,12L12.08,4.08L13.5,5.5L8,11H20Z");

        private static Geometry CriarIconePower() => Geometry.Parse("M11,2H13V12H11Z M7,5.5L8.4,6.9A6,6 0 1 0 15.6,6.9L17,5.5A8,8 0 1 1 7,5.5Z");

        private static Geometry CriarIconeAviso() => Geometry.Parse("M12,2L1,21H23Z M11,9V15H13V9Z M11,17V19H13V17Z");

        /// <summary>A tap on the speedometer opens the popup where the speed is typed.</summary>
        private void BarGraphicSpeedometer_Tapped(object? sender, TappedEventArgs e) =>
            NameScope.GetNameScope(this)?.Find<DialogHost>("PopupAlterarVelocidade")?.OpenDialogCommand.Execute(null);

        /// <summary>
        /// The operator types a value of the simulation, the speed (km/h) or the manual valve power (%),
        /// and closes the popup named <paramref name="nome"/>.
        /// </summary>
        private IDataTemplate CriarPopupAlterarValor(string nome, string descricao, string propriedade) => new FuncDataTemplate<object>((_, _) =>
        {
            var caixa = new FloatNumericNullTextBox();
            ConfigurarCaixaNumerica(caixa, descricao);
            // These are set after ConfigurarCaixaNumerica, so they win over whatever it assigns.
            caixa.VAcceptNegative = false;
            caixa.HorizontalAlignment = HorizontalAlignment.Center;
            // The path in propriedade is resolved against the popup content's data context, so the
            // same template can edit different values by path.
            caixa.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding(propriedade));

            var fechar = new VButton
            {
                Width = 350,
                Height = 70,
                VCornerRadius = new CornerRadius(8),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Pincel(0xFF5DE4FF),
                VNormalForeground = Pincel(0xFF000000),
                VPressedBackground = Pincel(0xFF43B6DB),
                VPressedForeground = Pincel(0xFF000000),
                VText = StringsLiquido.Fechar,
                Command = NameScope.GetNameScope(this)?.Find<DialogHost>(nome)?.CloseDialogCommand
            };

            // Unlike CriarQuadroPopUp, this returns only the bordered 860x300 box, with no
            // full-screen backdrop.
            return new Border
            {
                Width = 860,
                Height = 300,
                Background = Pincel(0xFF101010),
                BorderBrush = Pincel(0xFF43B6DB),
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(12),
                Child = new StackPanel
                {
                    Spacing = 32,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Children = { caixa, fechar }
                }
            };
        });
    }
}
