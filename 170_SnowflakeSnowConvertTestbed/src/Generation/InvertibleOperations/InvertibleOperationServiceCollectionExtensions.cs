/*
 * Offers two routes to the same seven inverters: a shared static resolver built over a fixed
 * ordinal dictionary, and dependency-injection registration of each inverter as a keyed singleton
 * plus a resolver that fetches them by key. Both tables use upper-case keys and map CAST and
 * CONVERT to the cast inverter, so an operation added to one must also be added to the other.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal static class InvertibleOperationServiceCollectionExtensions
{
    private static readonly IInvertibleOperationResolver DefaultResolver = new InvertibleOperationResolver(
        new Dictionary<string, IInvertibleOperation>(StringComparer.Ordinal)
        {
            ["*"] = new MultiplyInverse(),
            ["+"] = new AddInverse(),
            ["-"] = new SubtractInverse(),
            ["ABS"] = new AbsInverse(),
            ["CAST"] = new CastInverse(),
            ["CONVERT"] = new CastInverse(),
            ["DATEADD"] = new DateAddInverse()
        });

    public static IServiceCollection AddTestbedInvertibleOperations(this IServiceCollection services)
    {
        services.AddKeyedSingleton<IInvertibleOperation, MultiplyInverse>("*");
        services.AddKeyedSingleton<IInvertibleOperation, AddInverse>("+");
        services.AddKeyedSingleton<IInvertibleOperation, SubtractInverse>("-");
        services.AddKeyedSingleton<IInvertibleOperation, AbsInverse>("ABS");
        services.AddKeyedSingleton<IInvertibleOperation, CastInverse>("CAST");
        services.AddKeyedSingleton<IInvertibleOperation, CastInverse>("CONVERT");
        services.AddKeyedSingleton<IInvertibleOperation, DateAddInverse>("DATEADD");
        services.AddSingleton<IInvertibleOperationResolver>(sp => new KeyedInvertibleOperationResolver(sp));
        return services;
    }

    /// <summary>
    /// Every caller gets the same resolver and the same inverter instances, built once when the
    /// class is initialized.
    /// </summary>
    public static IInvertibleOperationResolver CreateDefaultResolver() => DefaultResolver;
}
