using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Init;

public static class TestbedServiceCollectionExtensions
{
    /// <summary>
    /// Registers the Testbed's default <see cref="IObjectStateBuilder"/> set: one stateless singleton per object
    /// type (the table uses the table builder; procedure, view, package, mapping and function share the constraint
    /// source builder) plus the <see cref="ObjectStateBuilderRegistry"/> that picks a builder by object type name.
    /// </summary>
    /// <remarks>
    /// Stands on its own, without the graph traversal or code analysis registrations, so a caller can build the
    /// registry from this block alone.
    /// </remarks>
    /// <param name="services">The service collection to register into.</param>
    /// <returns>The same service collection, so registrations chain.</returns>
    public static IServiceCollection AddTestbedStateBuilders(this IServiceCollection services)
    {
        // The normalizer and boundary calculator are registered here too, so builders resolved
        // from this block alone find their dependencies.
        services.AddSingleton<IExprNormalizer, ExprNormalizer>();
        services.AddSingleton<IBranchBoundaryCalculator, BranchBoundaryCalculator>();
        // Tables go through the table builder.
        services.AddKeyedSingleton<IObjectStateBuilder, TableStateBuilder>("TABLE");
        // One shared constraint source builder serves every code-like object, keyed by its object type name.
        services.AddKeyedSingleton<IObjectStateBuilder, ConstraintSourceStateBuilder>("PROCEDURE");
        // Each key must match the object type name the registry looks up; an unregistered type has
        // no builder.
        services.AddKeyedSingleton<IObjectStateBuilder, ConstraintSourceStateBuilder>("VIEW");
        services.AddKeyedSingleton<IObjectStateBuilder, ConstraintSourceStateBuilder>("PACKAGE");
        services.AddKeyedSingleton<IObjectStateBuilder, ConstraintSourceStateBuilder>("MAPPING");
        services.AddKeyedSingleton<IObjectStateBuilder, ConstraintSourceStateBuilder>("FUNCTION");
        // Built by a factory because the registry consumes IServiceProvider.
        services.AddSingleton<IObjectStateBuilderRegistry>(sp => new ObjectStateBuilderRegistry(sp));
        // Returning the collection lets calls chain; registering twice adds duplicate descriptors
        // rather than replacing them.
        return services;
    }
}
