/*
 * Drives a simulation page for one controller type. On navigation it wraps each of the machine's
 * units of that type, selects the first and listens to the machine's time steps. Selecting a
 * controller copies its target dose and flow limits into the editable fields and moves a change
 * subscription to it, so any change in the unit re-announces every computed member the page binds.
 * The commands and setters write straight to the selected unit, mostly only while its simulation
 * is on. Each time step ramps the manual valve power while a power button is held.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

/// <summary>
/// Simulates an application with one of the type's controllers: on and off, speed, sections, manual
/// valve power, and the dose and flow limits written to it.
/// </summary>
public abstract partial class ModeloApresentacaoSimulacao : ModeloApresentacaoPorTipo
{
    /// <summary>The speedometer's full scale (km/h) and one step of the speed buttons.</summary>
    public const float VelocidadeMaxima = 100f, PassoVelocidade = 1f;

    /// <summary>How fast the valve power moves while + or - is held (% a second).</summary>
    public const float TaxaPotencia = 10f;

    protected ModeloApresentacaoSimulacao()
    {
        // This is the only command with a can-execute test: on and off need a selected controller.
        ComandoLigarDesligar = new RelayCommand(() => Unidade!.Ligado = !Unidade.Ligado, () => Unidade != null);
        ComandoSecao = new RelayCommand<object?>(AlternarSecao);
        // The Pode check is read when the button runs, so a step at full scale or at zero does
        // nothing.
        ComandoAumentarVelocidade = new RelayCommand(() => AlterarVelocidade(PodeAumentarVelocidade, PassoVelocidade));
        ComandoDiminuirVelocidade = new RelayCommand(() => AlterarVelocidade(PodeDiminuirVelocidade, -PassoVelocidade));
        ComandoDefinirDose = new RelayCommand(() => Unidade!.DoseAlvo = DoseTeorica);
        ComandoDefinirVazaoMaxima = new RelayCommand(() => Unidade!.VazaoMaxima = VazaoMaxima!.Value);
        // The minimum flow is written in two steps: this opens editing, and
        // ComandoSalvarVazaoMinima writes the field and closes it, staying disabled while the
        // field is empty.
        ComandoDefinirVazaoMinima = new RelayCommand(() => EditandoVazaoMinima = true);
        ComandoSalvarVazaoMinima = new RelayCommand(() =>
        {
            Unidade!.VazaoMinima = VazaoMinima!.Value;
            EditandoVazaoMinima = false;
        }, () => VazaoMinima != null);
    }

    /// <summary>
    /// Replaced on each navigation rather than changed in place, so it is announced by hand.
    /// </summary>
    public IReadOnlyList<ModeloControladorPulverizacao> Controladores { get; private set; } = [];

    [ObservableProperty] private ModeloControladorPulverizacao? _controladorSelecionado;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PodeDefinirDose))]
    private int _doseTeorica;

    // An empty limit field writes nothing: its button waits for a value.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PodeDefinirVazaoMaxima))]
    private float? _vazaoMaxima;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ComandoSalvarVazaoMinima))]
    private float? _vazaoMinima;

    [ObservableProperty] private bool _editandoVazaoMinima;

    // Set by the + and - power buttons while the finger holds them.
    [ObservableProperty] private bool _aumentandoPotencia;
    [ObservableProperty] private bool _diminuindoPotencia;

    public ICommand ComandoLigarDesligar { get; }
    public ICommand ComandoSecao { get; }
    public ICommand ComandoAumentarVelocidade { get; }
    public ICommand ComandoDiminuirVelocidade { get; }
    public ICommand ComandoDefinirDose { get; }
    public ICommand ComandoDefinirVazaoMaxima { get; }
    public ICommand ComandoDefinirVazaoMinima { get; }
    public IRelayCommand ComandoSalvarVazaoMinima { get; }

    /// <summary>
    /// Null while nothing is selected, as when the machine has no controller of the type.
    /// </summary>
    private ControladorLiquidoSimulado? Unidade => ControladorSelecionado?.Unidade;

    public bool SimulacaoLigada => Unidade?.Ligado == true;

    /// <summary>
    /// A running simulation locks the choice of controller.
    /// </summary>
    public bool PodeSelecionarControlador => !SimulacaoLigada;

    public ObservableCollection<bool>? Secoes => Unidade?.Secoes;

    /// <summary>The simulated speed (km/h), within 0 and the speedometer's full scale; refused while off.</summary>
    public float Velocidade
    {
        get => Unidade?.Velocidade ?? 0;
        set
        {
            // While off the value is dropped, yet the change is still announced so the binding
            // reads back the unit's unchanged speed; while on, 120 becomes 100 and -5 becomes 0.
            if (SimulacaoLigada)
                Unidade!.Velocidade = Math.Clamp(value, 0, VelocidadeMaxima);
            OnPropertyChanged();
        }
    }

    public bool PodeAumentarVelocidade => SimulacaoLigada && Velocidade < VelocidadeMaxima;

    public bool PodeDiminuirVelocidade => SimulacaoLigada && Velocidade > 0;

    public bool ModoManual
    {
        get => Unidade?.ModoManual == true;
        set
        {
            // Manual or automatic can only be switched while the simulation runs.
            if (Unidade != null && PodeAlterarModo)
                Unidade.ModoManual = value;
            OnPropertyChanged();
        }
    }

    public bool PodeAlterarModo => SimulacaoLigada;

    /// <summary>The valve power (%) in manual mode, within 0 and 100; refused while off or automatic.</summary>
    public float PotenciaValvula
    {
        get => Unidade?.PotenciaValvula ?? 0;
        set
        {
            // Held to 0..100, and only in manual mode while on: 130 becomes 100.
            if (SimulacaoLigada && ModoManual)
                Unidade!.PotenciaValvula = Math.Clamp(value, 0, 100);
            OnPropertyChanged();
        }
    }

    public bool PodeAumentarPotencia => SimulacaoLigada && ModoManual && PotenciaValvula < 100;

    public bool PodeDiminuirPotencia => SimulacaoLigada && ModoManual && PotenciaValvula > 0;

    public bool PodeDefinirDose => Unidade != null && DoseTeorica > 0;

    public bool PodeDefinirVazaoMaxima => Unidade != null && VazaoMaxima != null;

    public bool PodeDefinirVazaoMinima => Unidade != null;

    protected override void AoNavegar(IdentidadeTipoControladorPulverizacao parametro)
    {
        Controladores = Unidades.Select(u => new ModeloControladorPulverizacao(u)).ToList();
        OnPropertyChanged(nameof(Controladores));
        // Null when the type has no unit.
        ControladorSelecionado = Controladores.FirstOrDefault();
        // The power ramp follows the machine's time through this event.
        Maquina.Avancou += (_, passo) => AoAvancar(passo);
    }

    partial void OnControladorSelecionadoChanged(ModeloControladorPulverizacao? oldValue, ModeloControladorPulverizacao? newValue)
    {
        // Unhooked so the previous controller's changes stop refreshing this page.
        if (oldValue != null)
            oldValue.PropertyChanged -= ControladorAlterado;
        if (newValue != null)
        {
            newValue.PropertyChanged += ControladorAlterado;
            // The dose field is whole: a target of 12.7 shows as 12.
            DoseTeorica = (int)newValue.Unidade.DoseAlvo;
            VazaoMaxima = newValue.Unidade.VazaoMaxima;
            VazaoMinima = newValue.Unidade.VazaoMinima;
        }
        // An unsaved minimum-flow edit does not carry over to the new controller.
        EditandoVazaoMinima = false;
        // Announces everything once for the new unit, also when the selection becomes null.
        ControladorAlterado(null, EventArgs.Empty);
    }

    // The unit's state moves under every computed member, so all of them are announced again.
    private void ControladorAlterado(object? sender, EventArgs e)
    {
        foreach (var nome in new[]
                 {
                     nameof(SimulacaoLigada), nameof(PodeSelecionarControlador), nameof(Secoes), nameof(Velocidade),
                     nameof(PodeAumentarVelocidade), nameof(PodeDiminuirVelocidade), nameof(ModoManual), nameof(PodeAlterarModo),
                     nameof(PotenciaValvula), nameof(PodeAumentarPotencia), nameof(PodeDiminuirPotencia), nameof(PodeDefinirDose),
                     nameof(PodeDefinirVazaoMaxima), nameof(PodeDefinirVazaoMinima)
                 })
            OnPropertyChanged(nome);
    }

    private void AlterarVelocidade(bool pode, float passo)
    {
        if (pode)
            Velocidade += passo;
    }

    private void AlternarSecao(object? parametro)
    {
        // Acts only while on; the parameter is converted to an index, so "3" toggles the fourth
        // section and an index outside the list is ignored.
        if (!SimulacaoLigada || Convert.ToInt32(parametro) is var indice && (indice < 0 || indice >= Secoes!.Count))
            return;
        Secoes[indice] = !Secoes[indice];
    }

    /// <summary>While + or - is held, the valve power moves with the machine's time, within 0 and 100 %.</summary>
    private void AoAvancar(TimeSpan passo)
    {
        // Example: 10 %/s over a 0.1 s step moves 1 %; from 99.5 the increase stops at 100. With
        // both buttons held, the increase wins.
        var delta = TaxaPotencia * (float)passo.TotalSeconds;
        if (AumentandoPotencia && PodeAumentarPotencia)
            Unidade!.PotenciaValvula = Math.Min(100, PotenciaValvula + delta);
        else if (DiminuindoPotencia && PodeDiminuirPotencia)
            Unidade!.PotenciaValvula = Math.Max(0, PotenciaValvula - delta);
    }
}
