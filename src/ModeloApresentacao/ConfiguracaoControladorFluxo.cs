/*
 * Holds the flow-controller settings a page edits: Carregar fills every field from the pulses per
 * litre and a ParametrosFluxo, the page edits them, and Aplicar returns a copy of the unit's
 * current parameters with the fields written in, empty ones as 0. The incremental subclass extends
 * both calls with its three flags.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>The flow-controller fields as the page edits them; empty fields are null.</summary>
public partial class ConfiguracaoControladorFluxo : ObservableObject
{
    /// <summary>
    /// Not in ParametrosFluxo: Carregar takes it apart and Aplicar leaves it out.
    /// </summary>
    [ObservableProperty] private int? _pulsosPorLitro;
    [ObservableProperty] private float? _zonaMorta;
    [ObservableProperty] private float? _p;
    [ObservableProperty] private float? _i;
    [ObservableProperty] private float? _d;
    [ObservableProperty] private float? _potenciaMaxima;
    [ObservableProperty] private float? _potenciaMinima;
    [ObservableProperty] private float? _minimoInicial;
    [ObservableProperty] private float? _incrementoMaximo;

    /// <summary>
    /// True only when all nine fields hold a value; one cleared field makes it false.
    /// </summary>
    public bool Completa => PulsosPorLitro != null && ZonaMorta != null && P != null && I != null && D != null
                            && PotenciaMaxima != null && PotenciaMinima != null && MinimoInicial != null && IncrementoMaximo != null;

    /// <summary>
    /// Overwrites every field, so any edit in progress is lost.
    /// </summary>
    public virtual void Carregar(int? pulsosPorLitro, ParametrosFluxo parametros)
    {
        PulsosPorLitro = pulsosPorLitro;
        (ZonaMorta, P, I, D) = (parametros.ZonaMorta, parametros.P, parametros.I, parametros.D);
        (PotenciaMaxima, PotenciaMinima, MinimoInicial, IncrementoMaximo) =
            (parametros.PotenciaMaxima, parametros.PotenciaMinima, parametros.MinimoInicial, parametros.IncrementoMaximo);
    }

    /// <summary>The unit's parameters with the fields put in; what the page does not show is kept.</summary>
    public virtual ParametrosFluxo Aplicar(ParametrosFluxo atuais) => atuais with
    {
        ZonaMorta = ZonaMorta ?? 0, P = P ?? 0, I = I ?? 0, D = D ?? 0,
        PotenciaMaxima = PotenciaMaxima ?? 0, PotenciaMinima = PotenciaMinima ?? 0,
        MinimoInicial = MinimoInicial ?? 0, IncrementoMaximo = IncrementoMaximo ?? 0
    };
}

/// <summary>The incremental valve's fields add its two filters and the automatic incremental flow.</summary>
public partial class ConfiguracaoControladorFluxoIncremental : ConfiguracaoControladorFluxo
{
    /// <summary>
    /// The flags are plain bools, so they never count against Completa.
    /// </summary>
    [ObservableProperty] private bool _enableLpf1;
    [ObservableProperty] private bool _enableLpf2;
    [ObservableProperty] private bool _addaEnable;

    public override void Carregar(int? pulsosPorLitro, ParametrosFluxo parametros)
    {
        // Shared fields first, then the flags from the same parameters.
        base.Carregar(pulsosPorLitro, parametros);
        (EnableLpf1, EnableLpf2, AddaEnable) = (parametros.EnableLpf1, parametros.EnableLpf2, parametros.AddaEnable);
    }

    /// <summary>
    /// The base copy already holds the shared fields; the flags are set on top of it.
    /// </summary>
    public override ParametrosFluxo Aplicar(ParametrosFluxo atuais) =>
        base.Aplicar(atuais) with { EnableLpf1 = EnableLpf1, EnableLpf2 = EnableLpf2, AddaEnable = AddaEnable };
}
