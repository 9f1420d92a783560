/*
 * Drives the flow controller settings screens in the headless UI for controller 1 and for the
 * incremental controller 0, and checks what reaches the simulated controllers. Edits stay in the
 * screen's model until a calibrate command writes them. Restaurar and Voltar first open a
 * confirmation popup whose button has the same text as the one that opened it, which is why some
 * taps are repeated.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Embarcado.Simulacao;
using Xunit;

namespace Solribex.Liquido.Testes;

public class ConfiguracaoFluxoTestes
{
    /// <summary>
    /// A popup counts as open when a DialogHost with its name is in the tree; the false assertions
    /// rely on it being gone once the popup closes.
    /// </summary>
    private static bool Aberto(Tela tela, string popUp) => tela.Todos<DialogHost>().Any(d => d.Name == popUp);

    // Field order of the layout: pulses per litre, dead zone, P, I, D, maximum, minimum, initial minimum, maximum increment.
    private static Control Campo(Tela tela, int indice) => tela.Todos<TextBoxProperties>()[indice];

    [AvaloniaFact]
    public void Posicional_calibra_restaura_e_pergunta_antes_de_sair()
    {
        var tela = new Tela("ApresentacaoConfiguracaoControladorFluxo");
        var controlador = tela.Hospedeiro.Maquina.Controladores[1];
        // The screen loads the controller's 600 pulses per litre, and BtnCalibrar stays disabled
        // until a field changes.
        Assert.Equal("600", tela.TextoDe(Campo(tela, 0)));
        Assert.False(tela.Todos<Button>().Single(b => b.Name == "BtnCalibrar").IsEffectivelyEnabled);

        // Typed values stay on the screen until BtnCalibrar is tapped; the tap writes both P and
        // the pulses to the controller.
        tela.Digitar(Campo(tela, 2), "12");
        tela.Digitar(Campo(tela, 0), "550");
        tela.Tocar(tela.Todos<Button>().Single(b => b.Name == "BtnCalibrar"));
        Assert.Equal(12f, controlador.ParametrosFluxo.P);
        Assert.Equal(550, controlador.PulsosPorLitro);
        Assert.True(Aberto(tela, "PopUpCalibracao"));
        tela.Tocar("Fechar");

        tela.Tocar("Restaurar");
        Assert.True(Aberto(tela, "PopUpRestaurar"));
        // This second tap is the confirm button inside the popup.
        tela.Tocar("Restaurar");
        Assert.Equal(ParametrosFluxo.Padrao.P.ToString(), tela.TextoDe(Campo(tela, 2)));
        Assert.False(Aberto(tela, "PopUpRestaurar"));

        tela.Tocar("Voltar");
        Assert.True(Aberto(tela, "PopupPerguntarSeVoltarSemSalvar"));
        Assert.False(tela.Voltou);
        tela.Tocar("Sair sem salvar");
        Assert.True(tela.Voltou);
        // Leaving without saving drops only the edits made after calibrating; the P written by the
        // calibration stays.
        Assert.Equal(12f, controlador.ParametrosFluxo.P);
    }

    [AvaloniaFact]
    public void Incremental_alterna_os_filtros_e_grava_ao_calibrar()
    {
        var tela = new Tela("ApresentacaoConfiguracaoControladorFluxoIncremental");
        var modelo = (ModeloApresentacaoConfiguracaoControladorFluxoIncremental)tela.Modelo;
        var controlador = tela.Hospedeiro.Maquina.Controladores[0];

        // Checkbox 0 is the first low-pass filter and checkbox 2 is the ADDA option; toggling
        // either one enables calibration.
        tela.Tocar(tela.Todos<CheckBox>()[0]);
        Assert.True(modelo.ConfiguracaoControladorFluxoIncremental.EnableLpf1);
        Assert.True(tela.Todos<CheckBox>()[0].IsChecked);
        Assert.True(modelo.HabilitarCalibracao);
        tela.Tocar(tela.Todos<CheckBox>()[2]);
        tela.Tocar(tela.Todos<CheckBox>()[0]);
        Assert.False(modelo.ConfiguracaoControladorFluxoIncremental.EnableLpf1);
        Assert.True(modelo.ConfiguracaoControladorFluxoIncremental.AddaEnable);

        tela.Tocar("Calibrar real");
        // Calibrating writes both flags as the screen holds them, and calibration is disabled
        // again until the next change.
        Assert.True(controlador.ParametrosFluxo.AddaEnable);
        Assert.False(controlador.ParametrosFluxo.EnableLpf1);
        Assert.False(modelo.HabilitarCalibracao);
    }

    [AvaloniaFact]
    public void Campo_vazio_nao_habilita_calibracao_Restaurar_o_mantem_e_Obter_traz_o_que_o_controlador_tem()
    {
        var tela = new Tela("ApresentacaoConfiguracaoControladorFluxo");
        var modelo = (ModeloApresentacaoConfiguracaoControladorFluxo)tela.Modelo;
        // An emptied field becomes null in the model and keeps calibration disabled; running the
        // command anyway leaves the controller on the defaults.
        tela.Digitar(Campo(tela, 3), "");
        Assert.Null(modelo.Configuracao.I);
        Assert.False(modelo.HabilitarCalibracao);
        modelo.ComandoCalibrarFluxo.Execute(null);
        Assert.Equal(ParametrosFluxo.Padrao, tela.Hospedeiro.Maquina.Controladores[1].ParametrosFluxo);

        // Restaurar leaves the meter's pulses per litre as they are, an emptied field included.
        tela.Digitar(Campo(tela, 0), "");
        tela.Tocar("Restaurar");
        tela.Tocar("Restaurar");
        Assert.Equal(ParametrosFluxo.Padrao.I.ToString(), tela.TextoDe(Campo(tela, 3)));
        Assert.Equal("", tela.TextoDe(Campo(tela, 0)));
        // Calibration stays disabled because the pulses field is still empty.
        Assert.False(modelo.HabilitarCalibracao);

        // Obter reads the controller's values back, refilling the empty field with 600, and
        // confirms with its own popup.
        tela.Tocar("Obter real");
        Assert.Equal("600", tela.TextoDe(Campo(tela, 0)));
        Assert.True(Aberto(tela, "PopUpObter"));
    }
}
