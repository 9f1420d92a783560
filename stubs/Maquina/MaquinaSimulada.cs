// Stand-in for the machine: its liquid-controller units, none of which exists here. Readings follow
// from the state with plain arithmetic, advanced by an explicit time step (DESIGN.md, "The machine stand-in").
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;

namespace Solribex.Maquina.Embarcado.Simulacao;

public sealed class MaquinaSimulada
{
    public List<ControladorLiquidoSimulado> Controladores { get; } = [];

    /// <summary>Raised after every step with its length, once all units have advanced.</summary>
    public event EventHandler<TimeSpan>? Avancou;

    public IEnumerable<ControladorLiquidoSimulado> DoTipo(IdentidadeTipoControladorPulverizacao tipo) =>
        Controladores.Where(c => c.Tipo == tipo);

    public void Avancar(TimeSpan passo)
    {
        foreach (var controlador in Controladores)
            controlador.Avancar(passo);
        Avancou?.Invoke(this, passo);
    }
}

/// <summary>The flow controller's tuning, as the unit holds it.</summary>
public sealed record ParametrosFluxo(
    float ZonaMorta, float P, float I, float D, float PotenciaMaxima, float PotenciaMinima,
    float MinimoInicial, float IncrementoMaximo, bool EnableLpf1 = false, bool EnableLpf2 = false, bool AddaEnable = false)
{
    /// <summary>The values a unit leaves the factory with.</summary>
    public static readonly ParametrosFluxo Padrao = new(2, 10, 5, 1, 100, 10, 20, 5);
}

/// <summary>One liquid-controller unit: identity, boom, tank, configuration, simulation and readings.</summary>
public sealed partial class ControladorLiquidoSimulado : ObservableObject
{
    public ControladorLiquidoSimulado(IdentidadeTipoControladorPulverizacao tipo, string nome, float largura, int bicos, int secoes, float capacidadeTanque)
    {
        Tipo = tipo;
        Nome = nome;
        LarguraAplicacao = largura;
        QuantidadeBicos = bicos;
        Secoes = new ObservableCollection<bool>(Enumerable.Repeat(true, secoes));
        Secoes.CollectionChanged += (_, _) => OnPropertyChanged(nameof(Secoes));
        _capacidadeTanque = capacidadeTanque;
        _produtoNoTanque = capacidadeTanque;
    }

    public IdentidadeTipoControladorPulverizacao Tipo { get; }
    public string Nome { get; }
    public float LarguraAplicacao { get; }
    public int QuantidadeBicos { get; }

    /// <summary>Open (true) or closed boom sections.</summary>
    public ObservableCollection<bool> Secoes { get; }

    [ObservableProperty] private float _capacidadeTanque;
    [ObservableProperty] private float _nivelMinimoTanque;
    [ObservableProperty] private float _produtoNoTanque;

    [ObservableProperty] private int _pulsosPorLitro = 600;
    [ObservableProperty] private ParametrosFluxo _parametrosFluxo = ParametrosFluxo.Padrao;
    [ObservableProperty] private float _doseAlvo = 100;
    [ObservableProperty] private float _vazaoMinima = 5;
    [ObservableProperty] private float _vazaoMaxima = 150;
    [ObservableProperty] private float _vazaoMinimaEletronica = 2;
    [ObservableProperty] private float _vazaoMaximaEletronica = 200;

    [ObservableProperty] private bool _ligado;
    [ObservableProperty] private float _velocidade;
    [ObservableProperty] private bool _modoManual;
    [ObservableProperty] private float _potenciaValvula;

    /// <summary>The whole-boom flow (L/min) a calibration test runs at; null when no test runs.</summary>
    [ObservableProperty] private float? _vazaoTeste;

    /// <summary>Flow (L/min) of the last step.</summary>
    [ObservableProperty] private float _vazao;

    /// <summary>Flow-meter pulses counted since the unit started.</summary>
    [ObservableProperty] private double _pulsos;

    public float FracaoAberta => Secoes.Count == 0 ? 0 : (float)Secoes.Count(s => s) / Secoes.Count;

    public void Avancar(TimeSpan passo)
    {
        var vazao = 0f;
        if (VazaoTeste is { } teste)
            vazao = teste;
        else if (Ligado)
            vazao = (ModoManual ? PotenciaValvula / 100f * VazaoMaximaEletronica : DoseAlvo * Velocidade * LarguraAplicacao / 600f) * FracaoAberta;
        Vazao = vazao;
        var litros = vazao * (float)passo.TotalMinutes;
        Pulsos += litros * PulsosPorLitro;
        ProdutoNoTanque = Math.Max(0, ProdutoNoTanque - litros);
    }
}
