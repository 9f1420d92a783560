/*
 * Covers the fixed-rate dose screen and the settings screens that have float fields and a Salvar
 * button. DigitarESalvar fills the screen's nullable float boxes in order and taps Salvar, and the
 * assertions then read the simulated controllers, where index 0 is the incremental one. A saved
 * value opens a success popup. Values the screen refuses keep Salvar disabled, so they never reach
 * a controller.
 */
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Embarcado.Simulacao;
using Xunit;

namespace Solribex.Liquido.Testes;

/// <summary>The fixed-rate dose and the four settings pages: type, save, the controllers hold it.</summary>
public class TelasDeCamposTestes
{
    private static ControladorLiquidoSimulado Incremental(Tela tela) => tela.Hospedeiro.Maquina.Controladores[0];

    private static bool SalvarHabilitado(Tela tela) =>
        tela.Todos<Button>().Last(b => Tela.Textos(b).Contains("Salvar")).IsEffectivelyEnabled;

    private static void DigitarESalvar(Tela tela, params string[] valores)
    {
        var caixas = tela.Todos<FloatNumericNullTextBox>();
        for (var i = 0; i < valores.Length; i++)
            tela.Digitar(caixas[i], valores[i]);
        tela.Tocar("Salvar");
    }

    private static bool SucessoAberto(Tela tela) =>
        tela.Todos<DialogHost>().Any() && tela.TextosNaTela().Contains(StringsLiquido.Sucesso);

    [AvaloniaFact]
    public void Dose_por_taxa_fixa_grava_a_dose_nos_controladores_do_tipo()
    {
        var tela = new Tela("ApresentacaoDoseTaxaFixa");
        Assert.Equal("100", tela.TextoDe(tela.Todos<FloatNumericNullTextBox>()[0]));
        DigitarESalvar(tela, "150");
        Assert.Equal(150f, Incremental(tela).DoseAlvo);
        // Only the controllers of the screen's type get the dose; controller 1 keeps its 100.
        Assert.Equal(100f, tela.Hospedeiro.Maquina.Controladores[1].DoseAlvo);
        Assert.True(SucessoAberto(tela));
        tela.Tocar("Fechar");
        Assert.False(SucessoAberto(tela));

        // A refused "-" leaves "150" selected, so the next digits replace it.
        tela.Digitar(tela.Todos<FloatNumericNullTextBox>()[0], "-");
        // The text goes straight to the window, so it replaces whatever the box left selected.
        tela.Janela.KeyTextInput("80");
        Assert.Equal("80", tela.TextoDe(tela.Todos<FloatNumericNullTextBox>()[0]));

        tela.Digitar(tela.Todos<FloatNumericNullTextBox>()[0], "");
        Assert.False(SalvarHabilitado(tela));
        tela.Tocar("Voltar");
        // With the field empty, Voltar leaves without asking.
        Assert.True(tela.Voltou);
    }

    [AvaloniaFact]
    public void Fluxo_do_operador_grava_os_limites()
    {
        var tela = new Tela("ApresentacaoConfiguracaoDeFluxoDoOperador");
        DigitarESalvar(tela, "8", "90");
        Assert.Equal((8f, 90f), (Incremental(tela).VazaoMinima, Incremental(tela).VazaoMaxima));
        Assert.True(SucessoAberto(tela));
    }

    [AvaloniaFact]
    public void Fluxo_do_operador_avancado_grava_os_limites_eletronicos()
    {
        var tela = new Tela("ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado");
        DigitarESalvar(tela, "3", "180");
        Assert.Equal((3f, 180f), (Incremental(tela).VazaoMinimaEletronica, Incremental(tela).VazaoMaximaEletronica));
    }

    [AvaloniaFact]
    public void Configuracao_do_tanque_grava_capacidade_e_nivel_minimo()
    {
        var tela = new Tela("ApresentacaoConfiguracaoDoTanque");
        DigitarESalvar(tela, "1500", "200");
        Assert.Equal((1500f, 200f), (Incremental(tela).CapacidadeTanque, Incremental(tela).NivelMinimoTanque));
        // The tank held 2000 L; a smaller tank holds no more than it fits.
        Assert.Equal(1500f, Incremental(tela).ProdutoNoTanque);
    }

    [AvaloniaFact]
    public void Abastecer_soma_ao_tanque_sem_passar_da_capacidade()
    {
        var tela = new Tela("ApresentacaoAbastecerTanque");
        Incremental(tela).ProdutoNoTanque = 1000;
        DigitarESalvar(tela, "300");
        // 1000 plus 300 gives 1300.
        Assert.Equal(1300f, Incremental(tela).ProdutoNoTanque);
        tela.Tocar("Fechar");
        // A refill adds once: the field is empty again and Salvar waits for new litres.
        Assert.Equal("", tela.TextoDe(tela.Todos<FloatNumericNullTextBox>()[0]));
        Assert.False(SalvarHabilitado(tela));
        DigitarESalvar(tela, "900");
        // 1300 plus 900 would be 2200, so the tank stops at its 2000 L capacity.
        Assert.Equal(2000f, Incremental(tela).ProdutoNoTanque);
    }

    /// <summary>
    /// Each row is refused: a minimum above its maximum, a minimum equal to the maximum, a capacity
    /// below the minimum level, both at zero, a refill of 0 litres, and an empty minimum.
    /// </summary>
    [AvaloniaTheory]
    [InlineData("ApresentacaoConfiguracaoDeFluxoDoOperador", "90", "8")]
    [InlineData("ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado", "5", "5")]
    [InlineData("ApresentacaoConfiguracaoDoTanque", "100", "200")]
    [InlineData("ApresentacaoConfiguracaoDoTanque", "0", "0")]
    [InlineData("ApresentacaoAbastecerTanque", "0")]
    [InlineData("ApresentacaoConfiguracaoDeFluxoDoOperador", "", "90")]
    public void Valores_recusados_nao_habilitam_Salvar(string tela, params string[] valores)
    {
        var pagina = new Tela(tela);
        var caixas = pagina.Todos<FloatNumericNullTextBox>();
        for (var i = 0; i < valores.Length; i++)
            pagina.Digitar(caixas[i], valores[i]);
        Assert.False(SalvarHabilitado(pagina));
    }
}
