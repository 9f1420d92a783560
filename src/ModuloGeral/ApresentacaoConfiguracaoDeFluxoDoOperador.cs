using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.ModuloGeral;

/// <summary>The operator's flow limits (L/min).</summary>
public class ApresentacaoConfiguracaoDeFluxoDoOperador : ApresentacaoCamposLiquido<ModeloApresentacaoConfiguracaoDeFluxoDoOperador>
{
}

/// <summary>The electronic flow limits (L/min).</summary>
public class ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado : ApresentacaoCamposLiquido<ModeloApresentacaoConfiguracaoDeFluxoDoOperadorAvancado>
{
}
