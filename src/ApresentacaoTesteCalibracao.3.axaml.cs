using Avalonia.Logging;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Avalonia.Input;
namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao
{
    public partial class ApresentacaoTesteCalibracao : UserControl
    {
        /// <summary>
        /// Builds the controls from the matching .axaml; without this call the overlay shows
        /// nothing.
        /// </summary>
        public ApresentacaoTesteCalibracao(){AvaloniaXamlLoader.Load(this);}
    }
}
