using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Cadastro.ModeloAplicacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

/// <summary>A screen's model whose parameter is the controller type: it works on the machine's units of that type.</summary>
public abstract class ModeloApresentacaoPorTipo : ModeloApresentacaoBase<IdentidadeTipoControladorPulverizacao>
{
    protected MaquinaSimulada Maquina => Servicos.GetRequiredService<MaquinaSimulada>();

    protected IReadOnlyList<ControladorLiquidoSimulado> Unidades => Maquina.DoTipo(Parametro).ToList();
}
