using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl
{
    public ApresentacaoTesteCalibracao()
    {
        // Builds the Grid and its resources from the matching axaml file.
        AvaloniaXamlLoader.Load(this);
    }
}
