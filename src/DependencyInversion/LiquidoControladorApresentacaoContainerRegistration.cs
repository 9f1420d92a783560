/*
 * Builds an immutable dependency container that holds the liquid-controller presentation controls.
 * Each one is created by CreateTransient, and the sequence passes through WithAbstractions before
 * reaching the ImmutableContainerBuilder base. The registrations come from a lazily yielded
 * iterator, so a new screen only needs one more yield line.
 */
using System.Collections.Generic;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.ModuloGeral;
using ApresentacaoConfiguracaoDeFluxoDoOperador = Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.ModuloGeral.ApresentacaoConfiguracaoDeFluxoDoOperador;
using ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado = Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.ModuloGeral.ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.DependencyInversion;

public class LiquidoControladorApresentacaoContainerRegistration : ImmutableContainerBuilder
{
    /// <summary>
    /// GetRegistrations is static because it runs in the base-constructor argument, before the
    /// instance exists.
    /// </summary>
    public LiquidoControladorApresentacaoContainerRegistration() : base(
        GetRegistrations().WithAbstractions())
    {
    }

    private static IEnumerable<ContainerRegistration> GetRegistrations()
    {
        yield return CreateTransient<ApresentacaoConfiguracaoControladorFluxo>();
        yield return CreateTransient<ApresentacaoConfiguracaoControladorFluxoIncremental>();
        // These two names resolve through the using aliases to the ModuloGeral classes.
        yield return CreateTransient<ApresentacaoConfiguracaoDeFluxoDoOperador>();
        yield return CreateTransient<ApresentacaoConfiguracaoDeFluxoDoOperadorAvancado>();
        yield return CreateTransient<ApresentacaoConfiguracaoDoTanque>();
        // This line and the next register the two calibration test controls whose code-behind
        // comes earlier in this document.
        yield return CreateTransient<ApresentacaoTesteCalibracaoIncremental>();
        yield return CreateTransient<ApresentacaoTesteCalibracaoPosicional>();
        yield return CreateTransient<ApresentacaoSimulacaoIncremental>();
        yield return CreateTransient<ApresentacaoSimulacaoPosicional>();
        yield return CreateTransient<ApresentacaoAbastecerTanque>();
        yield return CreateTransient<ApresentacaoDoseTaxaFixa>();
    }
}
