/*
 * Runs the incremental simulation screen against the simulated machine. xUnit creates a new class
 * instance for each test, so each test gets a fresh screen, model and controller through the _tela
 * field. Time moves only when Avancar steps the simulation by one second, so values that depend on
 * flow are read after a step. Ligar taps the single status button that turns the controller on.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Velocimetros;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;
using Solribex.Maquina.Embarcado.Simulacao;
using Xunit;

namespace Solribex.Liquido.Testes;

public class SimulacaoTestes
{
    private readonly Tela _tela = new("ApresentacaoSimulacaoIncremental");

    private ModeloApresentacaoSimulacao Modelo => (ModeloApresentacaoSimulacao)_tela.Modelo;

    private ControladorLiquidoSimulado Controlador => _tela.Hospedeiro.Maquina.Controladores[0];

    private void Ligar() => _tela.Tocar(_tela.Todos<VStatusButton>().Single());

    private void Avancar() => _tela.Hospedeiro.Maquina.Avancar(TimeSpan.FromSeconds(1));

    [AvaloniaFact]
    public void Liga_acelera_define_a_dose_e_mostra_a_dose_real_e_o_aviso_de_vazao()
    {
        var combo = _tela.Todos<ComboBox>().Single();
        combo.SelectedIndex = 0;
        Assert.Equal("Barra incremental", Modelo.ControladorSelecionado!.Nome);
        Ligar();
        Assert.True(Controlador.Ligado);
        // The controller choice is locked while the machine is on.
        Assert.False(combo.IsEffectivelyEnabled);
        for (var i = 0; i < 5; i++)
            _tela.Tocar("+");
        Assert.Equal(5f, Controlador.Velocidade);

        _tela.Digitar(_tela.Todos<IntegerNumericTextBox>().Single(), "120");
        // The first Definir sets the dose; the second, used below, sets the maximum flow.
        _tela.Tocar(_tela.Todos<VButton>().First(b => Tela.Textos(b).Contains("Definir")));
        // The flow is computed only on the next simulation step.
        Avancar();

        // 120 L/ha x 5 km/h x 24 m / 600 = 24 L/min; back to the dose over the same width and speed.
        Assert.Equal(24f, Controlador.Vazao, 3);
        Assert.Contains("120", _tela.TextosNaTela());
        Assert.Equal(CorStatus.Green, Modelo.ControladorSelecionado.Status);
        Assert.DoesNotContain("Max", _tela.TextosNaTela());

        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>()[0], "20");
        _tela.Tocar(_tela.Todos<VButton>().Where(b => Tela.Textos(b).Contains("Definir")).ElementAt(1));
        Avancar();
        Assert.Equal(20f, Controlador.VazaoMaxima);
        // A maximum of 20 L/min, below the 24 the dose needs, raises the flow warning, which the
        // screen shows as "Max".
        Assert.True(Modelo.ControladorSelecionado.AvisoVazao);
        Assert.Contains("Max", _tela.TextosNaTela());
    }

    [AvaloniaFact]
    public void Desligada_recusa_velocidade_secoes_e_modo()
    {
        // With the machine off these are all ignored: speed stays 0, the first section stays on
        // and manual mode stays off.
        Modelo.ComandoAumentarVelocidade.Execute(null);
        Modelo.ComandoSecao.Execute(0);
        Modelo.ModoManual = true;
        Modelo.Velocidade = 30;

        Assert.Equal(0f, Controlador.Velocidade);
        Assert.True(Controlador.Secoes[0]);
        Assert.False(Controlador.ModoManual);
        Assert.False(Modelo.PodeAumentarVelocidade);

        Ligar();
        // Once the machine is on, the "1" button switches section index 0 off.
        _tela.Tocar("1");
        Assert.False(Controlador.Secoes[0]);
    }

    [AvaloniaFact]
    public void Velocidade_e_potencia_ficam_entre_os_limites()
    {
        Ligar();
        Assert.False(Modelo.PodeDiminuirVelocidade);
        Modelo.ComandoDiminuirVelocidade.Execute(null);
        Assert.Equal(0f, Controlador.Velocidade);
        // Typed past the speedometer's top, the speed stops there and the popup's box shows it.
        _tela.Tocar(_tela.Todos<BarGraphicSpeedometer>().Single());
        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>().Last(), "150");
        Assert.Equal(100f, Controlador.Velocidade);
        Assert.Equal("100", _tela.TextoDe(_tela.Todos<FloatNumericNullTextBox>().Last()));
        _tela.Tocar("Fechar");
        Assert.False(Modelo.PodeAumentarVelocidade);

        Modelo.ModoManual = true;
        Assert.False(Modelo.PodeDiminuirPotencia);
        Button Potencia(string sinal) => _tela.Todos<Button>().Single(b => b.Classes.Contains("potencia") && Equals(b.Content, sinal));
        // Holding + across twelve one-second steps would pass 100, so the power stops there and
        // increasing is disabled.
        _tela.Segurar(Potencia("+"), () =>
        {
            for (var i = 0; i < 12; i++)
                Avancar();
        });
        Assert.Equal(100f, Controlador.PotenciaValvula);
        Assert.False(Modelo.PodeAumentarPotencia);
        // Holding - for one step takes 10 off, from 100 to 90.
        _tela.Segurar(Potencia("-"), Avancar);
        Assert.Equal(90f, Controlador.PotenciaValvula, 3);
        Avancar();
        // In manual mode the flow follows the valve power: 90 % of the 200 L/min electronic maximum.
        Assert.Equal(180f, Controlador.Vazao, 3);
        // Typed in its popup, the valve power is set at once.
        _tela.Todos<BarGraphicSpeedometer>().Single().FindNameScope()!.Find<DialogHost>("PopupAlterarPotencia")!.OpenDialogCommand.Execute(null);
        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>().Last(), "40");
        Assert.Equal(40f, Controlador.PotenciaValvula);
        _tela.Tocar("Fechar");

        // An empty flow limit writes nothing: its Definir, and the minimum's Salvar, wait for a value.
        List<VButton> Botoes(string texto) => _tela.Todos<VButton>().Where(b => Tela.Textos(b).Contains(texto)).ToList();
        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>()[0], "");
        // Neither Definir writes anything while the limit field is empty, so the limits stay at 5
        // and 150.
        _tela.Tocar(Botoes("Definir")[1]);
        _tela.Tocar(Botoes("Definir")[2]);
        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>()[1], "");
        _tela.Tocar(Botoes("Salvar").Single());
        Assert.False(Botoes("Salvar").Single().IsEffectivelyEnabled);
        Assert.Equal((5f, 150f), (Controlador.VazaoMinima, Controlador.VazaoMaxima));
    }
}
