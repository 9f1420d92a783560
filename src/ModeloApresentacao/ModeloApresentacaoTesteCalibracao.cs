using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>Calibration test of an incremental-valve controller; the stand-in's valve needs nothing of its own.</summary>
public class ModeloApresentacaoTesteCalibracaoIncremental : ModeloApresentacaoTesteCalibracaoBase
{
}

/// <summary>Calibration test of a positional-valve controller.</summary>
public class ModeloApresentacaoTesteCalibracaoPosicional : ModeloApresentacaoTesteCalibracaoBase
{
}
