/*
 * Builds the example host's service provider and checks every screen the liquid library registers.
 * Entries whose service type is their own implementation are the screens, eleven of them, and each
 * must resolve to its own type with a new instance on every request. One screen is also resolved
 * through its generic UserControl base type.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Liquido.Exemplo;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.DependencyInversion;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Xunit;

namespace Solribex.Liquido.Testes;

public class RegistroTestes
{
    [AvaloniaFact]
    public void O_container_da_registracao_resolve_cada_tela_nova_a_cada_vez_e_pelos_tipos_que_implementa()
    {
        var servicos = new Hospedeiro().Servicos;
        var telas = new LiquidoControladorApresentacaoContainerRegistration().Registros
            .Where(r => r.Servico == r.Implementacao).Select(r => r.Implementacao).ToList();

        Assert.Equal(11, telas.Count);
        foreach (var tela in telas)
        {
            var primeira = servicos.GetRequiredService(tela);
            Assert.IsType(tela, primeira);
            // Two requests that return different instances show that a screen instance is never
            // shared.
            Assert.NotSame(primeira, servicos.GetRequiredService(tela));
        }
        Assert.IsType<ApresentacaoDoseTaxaFixa>(
            servicos.GetRequiredService<UserControl<ModeloApresentacaoDoseTaxaFixa, IdentidadeTipoControladorPulverizacao, Void>>());
    }
}
