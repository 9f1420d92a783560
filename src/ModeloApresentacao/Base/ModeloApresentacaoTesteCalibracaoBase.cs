using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Cadastro.ModeloAplicacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

/// <summary>
/// The calibration test of one controller: the controller runs at the theoretical flow, the operator
/// collects each nozzle for the 60 s the page shows and types the mL; the mean gives the real dose
/// and the pulses per litre the flow meter really gives.
/// </summary>
public abstract partial class ModeloApresentacaoTesteCalibracaoBase : ModeloApresentacaoBase<ModeloControladorPulverizacao>
{
    private static readonly TimeSpan DuracaoColeta = TimeSpan.FromSeconds(60);

    private TimeSpan _tempoColeta;
    private double _pulsosInicioColeta;
    private double _pulsosColeta;
    private bool _salvo;

    protected ModeloApresentacaoTesteCalibracaoBase()
    {
        QuantidadeColetas.CollectionChanged += (_, _) =>
        {
            _salvo = false;
            AnunciarResultados();
        };
    }

    public ObservableCollection<float> QuantidadeColetas { get; } = [];

    public IReadOnlyList<int> Bicos { get; private set; } = [];

    [ObservableProperty] private int? _bicoSelecionado;
    [ObservableProperty] private int _indiceBicoSelecionado = -1;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LpmTeorico), nameof(DesvioDose))]
    private float? _doseTeorica;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LpmTeorico), nameof(DoseReal), nameof(DesvioDose))]
    private float? _velocidade;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(TesteEmAndamento), nameof(PodeInserirColeta), nameof(PodeAdicionarColeta), nameof(PodeSelecionarBico), nameof(PulsosAtuais))]
    private EstadoCalibracao _estadoCalibracao;

    [ObservableProperty] private float? _valorColetado;

    // Open commands of the page's popups, handed in by the page.
    public ICommand? ShowPopupIniciarTeste { get; set; }
    public ICommand? ShowPopupNaoSalvou { get; set; }
    public ICommand? ShowPopupValorDiferente { get; set; }
    public ICommand? ShowPopupValorNegativoOuNulo { get; set; }

    private ControladorLiquidoSimulado Unidade => Parametro.Unidade;

    public float LarguraAplicacao => Parametro?.LarguraAplicacao ?? 0;

    public int QuantidadeBicos => Parametro?.QuantidadeBicos ?? 0;

    private float Espacamento => QuantidadeBicos > 0 ? LarguraAplicacao / QuantidadeBicos : 0;

    /// <summary>L/min a nozzle should give for the typed dose and speed.</summary>
    public float LpmTeorico => (DoseTeorica ?? 0) * (Velocidade ?? 0) * Espacamento / 600f;

    /// <summary>L/min a nozzle gives now, from the controller's flow.</summary>
    public float LpmAtual => QuantidadeBicos > 0 && Parametro != null ? Parametro.Vazao / QuantidadeBicos : 0;

    public double PulsosAtuais => EstadoCalibracao switch
    {
        EstadoCalibracao.Coletando => Unidade.Pulsos - _pulsosInicioColeta,
        EstadoCalibracao.Finalizado => _pulsosColeta,
        _ => 0
    };

    public bool TesteEmAndamento => EstadoCalibracao is EstadoCalibracao.Estabilizando or EstadoCalibracao.Coletando;

    public bool PodeInserirColeta => EstadoCalibracao == EstadoCalibracao.Finalizado;

    public bool PodeAdicionarColeta => PodeInserirColeta;

    public bool PodeSelecionarBico => PodeInserirColeta;

    public float MediaColetas => QuantidadeColetas.Count > 0 ? QuantidadeColetas.Average() : 0;

    /// <summary>A collection lasts a minute, so the mean mL is the nozzle's mL/min.</summary>
    public float LpmMedio => MediaColetas / 1000f;

    public float DoseReal => Velocidade > 0 && Espacamento > 0 ? LpmMedio * 600f / (Velocidade.Value * Espacamento) : 0;

    public float DesvioDose => DoseTeorica > 0 ? (DoseReal - DoseTeorica.Value) / DoseTeorica.Value * 100f : 0;

    public float PulsoCalculado
    {
        get
        {
            var litros = LpmMedio * QuantidadeBicos * (float)_tempoColeta.TotalMinutes;
            return litros > 0 ? (float)(_pulsosColeta / litros) : 0;
        }
    }

    public ICommand VoltarCommand => VoltarOuPerguntarCommand;

    protected override void AoNavegar(ModeloControladorPulverizacao parametro)
    {
        Bicos = Enumerable.Range(1, parametro.QuantidadeBicos).ToList();
        OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
        IndiceBicoSelecionado = 0;
        Servicos.GetRequiredService<MaquinaSimulada>().Avancou += (_, passo) => AoAvancar(passo);
    }

    private void AoAvancar(TimeSpan passo)
    {
        if (EstadoCalibracao == EstadoCalibracao.Coletando)
        {
            _tempoColeta += passo;
            if (_tempoColeta >= DuracaoColeta)
                Finalizar();
        }
        OnPropertyChanged(nameof(LpmAtual));
        OnPropertyChanged(nameof(PulsosAtuais));
    }

    // The two selection bindings each follow the other, so the combo's item and index agree.
    partial void OnIndiceBicoSelecionadoChanged(int value) =>
        BicoSelecionado = value >= 0 && value < Bicos.Count ? Bicos[value] : null;

    partial void OnBicoSelecionadoChanged(int? value) =>
        IndiceBicoSelecionado = value is { } bico ? Bicos.ToList().IndexOf(bico) : -1;

    [RelayCommand]
    private void Iniciar()
    {
        QuantidadeColetas.Clear();
        _pulsosColeta = 0;
        _tempoColeta = TimeSpan.Zero;
        Unidade.VazaoTeste = LpmTeorico * QuantidadeBicos;
        EstadoCalibracao = EstadoCalibracao.Estabilizando;
        ShowPopupIniciarTeste?.Execute(null);
    }

    /// <summary>The operator confirms in the attention popup: the 60 s collection starts.</summary>
    public void IniciarColeta()
    {
        if (EstadoCalibracao != EstadoCalibracao.Estabilizando)
            return;
        _tempoColeta = TimeSpan.Zero;
        _pulsosInicioColeta = Unidade.Pulsos;
        EstadoCalibracao = EstadoCalibracao.Coletando;
    }

    public void CancelarColeta() => Parar();

    [RelayCommand]
    private void Parar()
    {
        Unidade.VazaoTeste = null;
        EstadoCalibracao = EstadoCalibracao.NaoInicializado;
    }

    private void Finalizar()
    {
        _pulsosColeta = Unidade.Pulsos - _pulsosInicioColeta;
        Unidade.VazaoTeste = null;
        EstadoCalibracao = EstadoCalibracao.Finalizado;
        AnunciarResultados();
    }

    [RelayCommand]
    private void AdicionarColeta()
    {
        if (ValorColetado is not > 0)
        {
            ShowPopupValorNegativoOuNulo?.Execute(null);
            return;
        }
        QuantidadeColetas.Add(ValorColetado.Value);
        ValorColetado = null;
    }

    /// <summary>
    /// Where the calculated pulses per litre differ from the controller's, asks before writing them;
    /// a test that counted no pulse has no result to write.
    /// </summary>
    [RelayCommand]
    private void Salvar()
    {
        if (EstadoCalibracao != EstadoCalibracao.Finalizado || QuantidadeColetas.Count == 0 || PulsoCalculado <= 0)
            return;
        if (PulsosCalculadosInteiros != Unidade.PulsosPorLitro)
            ShowPopupValorDiferente?.Execute(null);
        else
            _salvo = true;
    }

    private int PulsosCalculadosInteiros => (int)Math.Round(PulsoCalculado);

    /// <summary>The value-differs popup's Salvar: the controller takes the calculated pulses per litre.</summary>
    public void ConfirmarSalvar()
    {
        Unidade.PulsosPorLitro = PulsosCalculadosInteiros;
        _salvo = true;
    }

    public void LimparColetas()
    {
        QuantidadeColetas.Clear();
        ValorColetado = null;
    }

    /// <summary>A result not saved asks first; otherwise the host navigates back.</summary>
    [RelayCommand]
    private void VoltarOuPerguntar()
    {
        if (EstadoCalibracao == EstadoCalibracao.Finalizado && QuantidadeColetas.Count > 0 && !_salvo)
            ShowPopupNaoSalvou?.Execute(null);
        else
            ComandoVoltar.Execute(null);
    }

    private void AnunciarResultados()
    {
        foreach (var nome in new[] { nameof(MediaColetas), nameof(LpmMedio), nameof(DoseReal), nameof(DesvioDose), nameof(PulsoCalculado) })
            OnPropertyChanged(nome);
    }
}
