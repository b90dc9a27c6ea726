using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Testing.Coverage;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Coverage;

/// <summary>
/// Service registration for the coverage report orchestrator. The inventory builder, the report writer, and the
/// walker factories come from the coverage test infrastructure's service extension, which is registered alongside.
/// </summary>
public static class CoverageServiceCollectionExtensions
{
    /// <summary>
    /// Registers <see cref="ICoverageReportOrchestrator"/> for coverage post-processing of test seed runs.
    /// </summary>
    public static IServiceCollection AddTestCoverageServices(this IServiceCollection services)
    {
        // The base coverage services have to be registered first, since the orchestrator's
        // builder, loader, collector and writer come from there.
        services.AddCoverageServices();
        // The Snowflake walker factory is added separately under the Snowflake dialect.
        services.AddDialect<SnowflakeWalkerFactory>(SourceDialect.Snowflake);
        // Singleton lifetime means one orchestrator instance serves all runs, so it keeps no
        // per-run state in fields.
        services.AddSingleton<ICoverageReportOrchestrator, CoverageReportOrchestrator>();
        return services;
    }
}
