using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>Simulation with the incremental-valve controllers.</summary>
public class ModeloApresentacaoSimulacaoIncremental : ModeloApresentacaoSimulacao
{
}

/// <summary>Simulation with the positional-valve controllers.</summary>
public class ModeloApresentacaoSimulacaoPosicional : ModeloApresentacaoSimulacao
{
}
