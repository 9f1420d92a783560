using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>
/// Edits the flow-controller configuration of the type's controllers: loaded from the first on
/// navigation, written to all by calibrating.
/// </summary>
public partial class ModeloApresentacaoConfiguracaoControladorFluxo : ModeloApresentacaoPorTipo
{
    public ModeloApresentacaoConfiguracaoControladorFluxo() : this(new ConfiguracaoControladorFluxo())
    {
    }

    protected ModeloApresentacaoConfiguracaoControladorFluxo(ConfiguracaoControladorFluxo configuracao)
    {
        Configuracao = configuracao;
        configuracao.PropertyChanged += (_, _) => OnPropertyChanged(nameof(HabilitarCalibracao));
        ComandoRestaurar = new RelayCommand(() => Configuracao.Carregar(Configuracao.PulsosPorLitro, ParametrosFluxo.Padrao));
    }

    public ConfiguracaoControladorFluxo Configuracao { get; }

    // Open commands of the page's popups, handed in by the page.
    public ICommand? ShowPopupRestaurar { get; set; }
    public ICommand? ShowPopupCalibrar { get; set; }
    public ICommand? ShowPopUpObter { get; set; }

    /// <summary>True while the restore command runs; the page uses it against a second tap.</summary>
    public bool RealizarRestauracao { get; set; }

    /// <summary>Puts the factory values in the fields; the pulses per litre are the meter's and stay.</summary>
    public ICommand ComandoRestaurar { get; }

    private ControladorLiquidoSimulado? Primeira => Unidades.FirstOrDefault();

    /// <summary>True once every field holds a value and one differs from what the controller holds.</summary>
    public bool HabilitarCalibracao => Servicos != null && Primeira is { } unidade && Configuracao.Completa
        && (Configuracao.PulsosPorLitro != unidade.PulsosPorLitro || Configuracao.Aplicar(unidade.ParametrosFluxo) != unidade.ParametrosFluxo);

    protected override void AoNavegar(IdentidadeTipoControladorPulverizacao parametro) => ObterReal();

    /// <summary>Writes the fields to the controllers and reports.</summary>
    [RelayCommand]
    private void CalibrarFluxo()
    {
        if (!Configuracao.Completa)
            return;
        foreach (var unidade in Unidades)
        {
            unidade.PulsosPorLitro = Configuracao.PulsosPorLitro!.Value;
            unidade.ParametrosFluxo = Configuracao.Aplicar(unidade.ParametrosFluxo);
        }
        OnPropertyChanged(nameof(HabilitarCalibracao));
        ShowPopupCalibrar?.Execute(null);
    }

    public ICommand ComandoCalibrarFluxo => CalibrarFluxoCommand;

    /// <summary>Reads back what the controller holds and reports.</summary>
    [RelayCommand]
    private void Obter()
    {
        ObterReal();
        ShowPopUpObter?.Execute(null);
    }

    public ICommand ComandoObter => ObterCommand;

    private void ObterReal()
    {
        if (Primeira is { } unidade)
            Configuracao.Carregar(unidade.PulsosPorLitro, unidade.ParametrosFluxo);
    }
}

public class ModeloApresentacaoConfiguracaoControladorFluxoIncremental : ModeloApresentacaoConfiguracaoControladorFluxo
{
    public ModeloApresentacaoConfiguracaoControladorFluxoIncremental() : base(new ConfiguracaoControladorFluxoIncremental())
    {
    }

    public ConfiguracaoControladorFluxoIncremental ConfiguracaoControladorFluxoIncremental => (ConfiguracaoControladorFluxoIncremental)Configuracao;
}
