/*
 * Code-behind of the positional simulation page: the base class types it by its model and its
 * controller-type parameter, and the constructor loads the XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

/// <summary>Positional-valve counterpart of the incremental simulation page.</summary>
public class ApresentacaoSimulacaoPosicional
    : UserControl<ModeloApresentacaoSimulacaoPosicional, IdentidadeTipoControladorPulverizacao, Void>
{
    public ApresentacaoSimulacaoPosicional()
    {
        InitializeComponent();
    }

    /// <summary>
    /// With false nothing is loaded and the page stays empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
