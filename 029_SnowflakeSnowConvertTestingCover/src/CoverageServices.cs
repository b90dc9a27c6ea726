using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Report;
using Snowflake.SnowConvert.Testing.Coverage.Runtime;
using Snowflake.SnowConvert.Testing.Coverage.Services;

namespace Snowflake.SnowConvert.Testing.Coverage;

/// <summary>
/// Registration of the coverage services (inventory build and load, collector, report writer) and of the
/// per-dialect walker factories. Written from its caller (014 CoverageServiceCollectionExtensions); the host
/// registers IFileSystem and IScaiLogger.
/// </summary>
public static class CoverageServices
{
    public static IServiceCollection AddCoverageServices(this IServiceCollection services)
    {
        services.TryAddSingleton<System.IO.Abstractions.IFileSystem, System.IO.Abstractions.FileSystem>();
        services.AddSingleton<ICodeUnitCatalogFactory, CodeUnitCatalogFactory>();
        services.AddSingleton<IRegistryReader, ScaiRegistryReader>();
        services.AddSingleton<ArtifactResolver>();
        services.AddSingleton<ISourceNodeReader, SourceNodeReader>();
        services.AddSingleton<Alignment.AlignmentOrchestrator>();
        services.AddSingleton(sp => new DialectWalkerFactoryRegistry(sp, sp.GetServices<SourceDialect>()));
        services.AddSingleton<IInventoryBuilder, InventoryBuilder>();
        services.AddSingleton<IInventoryLoader, InventoryLoader>();
        services.AddSingleton<IFileChecksum, FileChecksum>();
        services.AddSingleton<CoverageCollector>();
        services.AddSingleton<ICoverageReportWriter, CoverageReportWriter>();
        return services;
    }

    /// <summary>Registers the walker factory of one dialect, keyed by the dialect.</summary>
    public static IServiceCollection AddDialect<TFactory>(this IServiceCollection services, SourceDialect dialect)
        where TFactory : class, IDialectWalkerFactory
    {
        services.AddKeyedSingleton<IDialectWalkerFactory, TFactory>(dialect);
        services.AddSingleton(typeof(SourceDialect), dialect);
        return services;
    }
}
