// Stand-in for the host's container library: registrations handed on to Microsoft.Extensions.DependencyInjection.
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Infraestrutura.Dependency;

/// <summary>One service type served by one implementation, a new instance each time.</summary>
public sealed record ContainerRegistration(Type Servico, Type Implementacao);

public static class ContainerRegistrationExtensions
{
    /// <summary>
    /// Adds, for each registration, one for every interface and base class its implementation has,
    /// so a screen can be resolved by the types it implements as well as by its class.
    /// </summary>
    public static IEnumerable<ContainerRegistration> WithAbstractions(this IEnumerable<ContainerRegistration> registros)
    {
        foreach (var registro in registros)
        {
            yield return registro;
            foreach (var abstracao in registro.Implementacao.GetInterfaces())
                yield return registro with { Servico = abstracao };
            for (var tipo = registro.Implementacao.BaseType; tipo != null && tipo != typeof(object); tipo = tipo.BaseType)
                yield return registro with { Servico = tipo };
        }
    }
}

public abstract class ImmutableContainerBuilder
{
    protected ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registros)
    {
        Registros = registros.ToList();
    }

    public IReadOnlyList<ContainerRegistration> Registros { get; }

    protected static ContainerRegistration CreateTransient<T>() where T : class => new(typeof(T), typeof(T));

    /// <summary>Adds every registration to the host's service collection.</summary>
    public IServiceCollection Registrar(IServiceCollection servicos)
    {
        foreach (var registro in Registros)
            servicos.AddTransient(registro.Servico, registro.Implementacao);
        return servicos;
    }
}
