using System.Diagnostics.CodeAnalysis;
using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

/// <summary>
/// Simulation page of the incremental-valve controllers; the XAML hosts the shared simulation view,
/// which works on this page's model through its data context.
/// </summary>
public class ApresentacaoSimulacaoIncremental
    : UserControl<ModeloApresentacaoSimulacaoIncremental, IdentidadeTipoControladorPulverizacao, Void>
{
    public ApresentacaoSimulacaoIncremental()
    {
        InitializeComponent();
    }

    [ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
