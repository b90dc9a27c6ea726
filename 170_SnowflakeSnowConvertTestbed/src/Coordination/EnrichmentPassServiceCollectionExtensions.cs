/*
 * Registers seven table enrichment passes as keyed singletons, plus a registry that receives the
 * service provider and the PassOrder list. Each pass is keyed by a name string. Only
 * SemiAntiProbeResolver takes a dependency.
 */
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal static class EnrichmentPassServiceCollectionExtensions
{
    /// <summary>
    /// This array is handed to the registry. Each entry matches a key registered below, so adding a
    /// pass needs both an entry here and a registration.
    /// </summary>
    internal static readonly string[] PassOrder =
    [
        "PkSynthesizer",
        "MergeKeyCorrelationMiner",
        "LookupKeyCorrelationMiner",
        "SemiAntiProbeResolver",
        "ParameterExpressionConsolidator",
        "InsertTargetUniquenessProjector",
        "InsertTargetNotNullProjector",
    ];

    internal static IServiceCollection AddTestbedEnrichmentPasses(this IServiceCollection services)
    {
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "PkSynthesizer",
            (_, _) => new PkSynthesizer());
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "MergeKeyCorrelationMiner",
            (_, _) => new MergeKeyCorrelationMiner());
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "LookupKeyCorrelationMiner",
            (_, _) => new LookupKeyCorrelationMiner());
        // GetService returns null when no IScaiLogger is registered, so in that case the resolver
        // is built with a null logger.
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "SemiAntiProbeResolver",
            (sp, _) => new SemiAntiProbeResolver(sp.GetService<IScaiLogger>()));
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "ParameterExpressionConsolidator",
            (_, _) => new ParameterExpressionConsolidator());
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "InsertTargetUniquenessProjector",
            (_, _) => new InsertTargetUniquenessProjector());
        services.AddKeyedSingleton<ITableEnrichmentPass>(
            "InsertTargetNotNullProjector",
            (_, _) => new InsertTargetNotNullProjector());
        services.AddSingleton<ITableEnrichmentPassRegistry>(sp => new KeyedTableEnrichmentPassRegistry(sp, PassOrder));
        return services;
    }
}
