/*
 * Walks the incremental calibration test screen through its states: not started, stabilizing after
 * the first Iniciar, collecting after the popup's Iniciar, and finished after sixty one-second
 * steps. Samples in millilitres are added through the collection command and averaged. The average
 * becomes a dose deviation and a computed pulses-per-litre value, which Salvar writes to
 * controller 0 after a confirmation. Each test gets a fresh screen because xUnit creates a new
 * class instance per test.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;
using Solribex.Maquina.Embarcado.Simulacao;
using Xunit;

namespace Solribex.Liquido.Testes;

public class TesteCalibracaoTestes
{
    private readonly Tela _tela = new("ApresentacaoTesteCalibracaoIncremental");

    private ModeloApresentacaoTesteCalibracaoBase Modelo => (ModeloApresentacaoTesteCalibracaoBase)_tela.Modelo;

    private ControladorLiquidoSimulado Controlador => _tela.Hospedeiro.Maquina.Controladores[0];

    private bool Aberto(string popUp) => _tela.Todos<DialogHost>().Any(d => d.Name == popUp);

    /// <summary>Dose 100 L/ha at 10 km/h over 24 m and 48 nozzles: 0.833 L/min a nozzle, 40 L/min the boom.</summary>
    private void ColetarSessentaSegundos()
    {
        var caixas = _tela.Todos<FloatNumericNullTextBox>();
        _tela.Digitar(caixas[0], "100");
        _tela.Digitar(caixas[1], "10");
        // The first Iniciar opens the stabilization popup; the popup's own Iniciar starts the
        // collection.
        _tela.Tocar("Iniciar");
        Assert.Equal(EstadoCalibracao.Estabilizando, Modelo.EstadoCalibracao);
        Assert.True(Aberto("IniciarTestePopup"));
        _tela.Tocar("Iniciar");
        Assert.Equal(EstadoCalibracao.Coletando, Modelo.EstadoCalibracao);
        for (var segundo = 0; segundo < 60; segundo++)
            _tela.Hospedeiro.Maquina.Avancar(TimeSpan.FromSeconds(1));
        Assert.Equal(EstadoCalibracao.Finalizado, Modelo.EstadoCalibracao);
    }

    private void Adicionar(string mililitros)
    {
        _tela.Digitar(_tela.Todos<FloatNumericNullTextBox>()[2], mililitros);
        // The add button is found by its command, not by its text.
        _tela.Tocar(_tela.Todos<Button>().Single(b => b.Command == Modelo.AdicionarColetaCommand));
    }

    [AvaloniaFact]
    public void Coleta_media_dose_real_e_o_pulso_calculado_salvo_no_controlador()
    {
        ColetarSessentaSegundos();
        Adicionar("800");
        Adicionar("900");

        var textos = _tela.TextosNaTela();
        // 800 and 900 mL average 850.0 mL, against 833.3 mL expected from each nozzle; that is 102
        // %, a deviation of 2.
        Assert.Contains("850.0", textos);
        Assert.Contains("102", textos);
        Assert.Equal(2f, Modelo.DesvioDose, 3);
        // 40 L/min x 600 pulses/L in one minute, over 0.85 L/min x 48 nozzles collected.
        Assert.Equal(588.235, Modelo.PulsoCalculado, 0.01);

        _tela.Tocar("Salvar");
        // Because 588 differs from the controller's 600, Salvar asks first; the second Salvar
        // confirms and stores 588.
        Assert.True(Aberto("ValorDiferentePopUp"));
        _tela.Tocar("Salvar");
        Assert.Equal(588, Controlador.PulsosPorLitro);
        Assert.False(Aberto("ValorDiferentePopUp"));
        _tela.Tocar("Voltar");
        Assert.True(_tela.Voltou);
    }

    [AvaloniaFact]
    public void Valor_vazio_nao_entra_e_abre_o_aviso()
    {
        ColetarSessentaSegundos();
        Adicionar("");
        // An empty sample is refused with a warning, and no sample is added.
        Assert.True(Aberto("ValorNegativoOuNuloPopUp"));
        Assert.Empty(Modelo.QuantidadeColetas);
    }

    [AvaloniaFact]
    public void Parar_volta_ao_inicio_e_sem_dose_nem_velocidade_nada_se_grava()
    {
        _tela.Tocar("Iniciar");
        _tela.Tocar("Iniciar");
        // Starting the test sets a test flow on the controller; Parar clears it and returns the
        // screen to its first state.
        Assert.NotNull(Controlador.VazaoTeste);
        _tela.Tocar("Parar");
        Assert.Equal(EstadoCalibracao.NaoInicializado, Modelo.EstadoCalibracao);
        Assert.Null(Controlador.VazaoTeste);
        Assert.False(Modelo.PodeInserirColeta);

        // Dose and speed empty: the test runs at no flow and counts no pulse, so Salvar has nothing to write.
        _tela.Tocar("Iniciar");
        _tela.Tocar("Iniciar");
        // A single 60-second step is enough here, since no flow runs and no pulse is counted.
        _tela.Hospedeiro.Maquina.Avancar(TimeSpan.FromSeconds(60));
        Adicionar("800");
        _tela.Tocar("Salvar");
        Assert.False(Aberto("ValorDiferentePopUp"));
        Assert.Equal(600, Controlador.PulsosPorLitro);
    }

    [AvaloniaFact]
    public void Voltar_sem_salvar_pergunta_e_Nao_sai_sem_gravar()
    {
        ColetarSessentaSegundos();
        Adicionar("800");
        _tela.Tocar("Voltar");
        Assert.True(Aberto("NaoSalvouPopUp"));
        Assert.False(_tela.Voltou);
        _tela.Tocar("Não");
        Assert.True(_tela.Voltou);
        // The controller keeps its 600 pulses.
        Assert.Equal(600, Controlador.PulsosPorLitro);
    }

    [AvaloniaFact]
    public void Limpar_pergunta_e_apaga_as_coletas()
    {
        ColetarSessentaSegundos();
        Adicionar("800");
        _tela.Tocar("Limpar");
        Assert.True(Aberto("LimparPopUp"));
        // The popup's own Limpar confirms the clearing.
        _tela.Tocar("Limpar");
        Assert.Empty(Modelo.QuantidadeColetas);
        Assert.False(Aberto("LimparPopUp"));
    }
}
