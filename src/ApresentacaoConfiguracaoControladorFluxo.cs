/*
 * Code-behind for a flow controller configuration view. On load, it gives the view model the open
 * commands of three popups so the model can show them. Tap handlers pass restore, back and
 * calibrate actions to view model commands.
 */
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public partial class ApresentacaoConfiguracaoControladorFluxo : UserControl<ModeloApresentacaoConfiguracaoControladorFluxo, IdentidadeTipoControladorPulverizacao, Void>
{
    public ApresentacaoConfiguracaoControladorFluxo() : base()
    {
        InitializeComponent();
    }

    protected override void OnLoaded(Avalonia.Interactivity.RoutedEventArgs e)
    {
        base.OnLoaded(e);
        ModeloApresentacao.ShowPopupRestaurar = PopUpRestaurar.OpenDialogCommand;
        ModeloApresentacao.ShowPopupCalibrar = PopUpCalibracao.OpenDialogCommand;
        ModeloApresentacao.ShowPopUpObter = PopUpObter.OpenDialogCommand;
    }

    private void ComandoRestaurar_Tapped(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        // RealizarRestauracao is true while ComandoRestaurar runs and false again afterwards, so a
        // tap that arrives while it is set does nothing.
        if (!ModeloApresentacao.RealizarRestauracao)
        {
            ModeloApresentacao.RealizarRestauracao = true;
            ModeloApresentacao.ComandoRestaurar.Execute(null);
            ModeloApresentacao.RealizarRestauracao = false;
        }
    }

    private void BotaoVoltar_Tapped(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        // With calibration enabled, back opens a question popup instead of executing ComandoVoltar
        // directly.
        if (ModeloApresentacao.HabilitarCalibracao)
        {
            PopupPerguntarSeVoltarSemSalvar.OpenDialogCommand.Execute(null);
        }
        else
        {
            ModeloApresentacao.ComandoVoltar.Execute(null);
        }
    }

    private void PopUpSairSemSalvar(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        // Leaves through ComandoVoltar without running calibration.
        ModeloApresentacao.ComandoVoltar.Execute(null);
    }

    private void PopUpSalvarAntesDeVoltar(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        // Runs ComandoCalibrarFluxo only; this handler does not execute ComandoVoltar.
        ModeloApresentacao.ComandoCalibrarFluxo.Execute(null);
    }
}
