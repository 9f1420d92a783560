// Stand-ins for the machine's domain types that the liquid screens name.
namespace Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador
{
    /// <summary>Identity of a spray controller type: the valve it drives.</summary>
    public sealed record IdentidadeTipoControladorPulverizacao(string Nome)
    {
        public static readonly IdentidadeTipoControladorPulverizacao Incremental = new("Incremental");
        public static readonly IdentidadeTipoControladorPulverizacao Posicional = new("Posicional");

        public override string ToString() => Nome;
    }
}

namespace Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.Sensores
{
    /// <summary>A sensor reading shown in the host's panels; the module only passes them on.</summary>
    public sealed class SensoresPulverizacao
    {
    }
}

namespace Solribex.Maquina.Embarcado.Componentes.Mensagens.Componentes.ComponenteAD
{
    /// <summary>Alarm codes of the analog/digital component.</summary>
    public enum AlarmesComponenteAD : byte
    {
        FeedbackDiscrepanceAutoMode = 1,
        LockOffAutoMode = 2
    }
}
