using Avalonia.Controls;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Cadastro.ModeloAplicacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.DependencyInversion;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Liquido.Exemplo;

/// <summary>
/// What the display application does for this module: builds its container from the module's
/// registration beside the machine, resolves a screen by its class name and hands the screen's
/// model its parameter and the services.
/// </summary>
public sealed class Hospedeiro
{
    public Hospedeiro()
    {
        var servicos = new ServiceCollection().AddSingleton(Maquina);
        new LiquidoControladorApresentacaoContainerRegistration().Registrar(servicos);
        Servicos = servicos.BuildServiceProvider();
    }

    /// <summary>The machine stand-in: one incremental and one positional controller.</summary>
    public MaquinaSimulada Maquina { get; } = new()
    {
        Controladores =
        {
            new ControladorLiquidoSimulado(IdentidadeTipoControladorPulverizacao.Incremental, "Barra incremental", 24, 48, 7, 2000),
            new ControladorLiquidoSimulado(IdentidadeTipoControladorPulverizacao.Posicional, "Barra posicional", 18, 36, 5, 1500)
        }
    };

    public IServiceProvider Servicos { get; }

    /// <summary>
    /// The screen of that class with its parameter: the controller type its name tells (positional
    /// for the "...Posicional" screens and the positional flow configuration, incremental for the
    /// rest), or that type's controller for the calibration test. aoVoltar runs when it asks to go back.
    /// </summary>
    public Control Abrir(string nomeTela, Action aoVoltar)
    {
        var tipoTela = typeof(LiquidoControladorApresentacaoContainerRegistration).Assembly.GetTypes().Single(t => t.Name == nomeTela);
        var tela = (Control)Servicos.GetRequiredService(tipoTela);
        var tipo = nomeTela.EndsWith("Posicional") || nomeTela == "ApresentacaoConfiguracaoControladorFluxo"
            ? IdentidadeTipoControladorPulverizacao.Posicional
            : IdentidadeTipoControladorPulverizacao.Incremental;
        if (tela.DataContext is ModeloApresentacaoBase<ModeloControladorPulverizacao>)
            Navegar(tela.DataContext, new ModeloControladorPulverizacao(Maquina.DoTipo(tipo).First()), aoVoltar);
        else
            Navegar(tela.DataContext, tipo, aoVoltar);
        return tela;
    }

    private void Navegar<T>(object? modelo, T parametro, Action aoVoltar)
    {
        var modeloTela = (ModeloApresentacaoBase<T>)modelo!;
        modeloTela.VoltarSolicitado += (_, _) => aoVoltar();
        modeloTela.Navegar(parametro, Servicos);
    }
}
