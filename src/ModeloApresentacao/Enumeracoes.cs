namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao
{
    /// <summary>How far the real dose is from the target: within 5 %, within 10 %, beyond.</summary>
    public enum CorStatus
    {
        Green,
        Yellow,
        Red
    }
}

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base
{
    public enum EstadoCalibracao
    {
        NaoInicializado,
        Estabilizando,
        Coletando,
        Finalizado
    }
}
