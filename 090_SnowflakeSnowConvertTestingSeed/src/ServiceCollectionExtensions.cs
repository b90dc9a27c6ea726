/*
 * Registers the test-seed generator's services on a dependency-injection container and returns the
 * same collection so calls can be chained. AddSeedServices adds default telemetry, a shared
 * logger, one keyed language-service factory per source dialect, the Snowflake target factory,
 * file-system access, parsers and the test-generation pipeline. ETL platforms are found by
 * scanning an assembly with reflection, while ETL targets come from a fixed type list. Both kinds
 * are added with TryAddEnumerable, so each implementation type is registered at most once per
 * interface. Registries, factories and readers are singletons; emitters, generators and the seed
 * service are transient.
 */
using System.IO.Abstractions;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Etl;
using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;
using Snowflake.SnowConvert.Testing.Seed.Etl.Targets;
using Snowflake.SnowConvert.Testing.Seed.Languages;
using Snowflake.SnowConvert.Testing.Seed.Parsers;
using Snowflake.SnowConvert.Testing.Seed.Services;
using Snowflake.SnowConvert.Testing.Seed.Telemetry;

namespace Snowflake.SnowConvert.Testing.Seed;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddSeedServices(this IServiceCollection services)
    {
        // Provide a NullSeedTelemetryService by default; embedders override by registering
        // their own ITelemetryService.
        services.TryAddSingleton<ITelemetryService, NullSeedTelemetryService>();

        // The logger is built through ScaiLogger.Init only when it is first resolved, and the same
        // instance is shared afterwards.
        services.AddSingleton<IScaiLogger>(_ => ScaiLogger.Init("TEST_SEED"));

        // Each AddDialect call registers a keyed factory and also the dialect value itself. After
        // these four calls, resolving IEnumerable<SourceDialect> yields all four dialects.
        services
            .AddDialect<SqlServerLanguageServiceFactory>(SourceDialect.SqlServer)
            .AddDialect<RedshiftLanguageServiceFactory>(SourceDialect.Redshift)
            .AddDialect<TeradataLanguageServiceFactory>(SourceDialect.Teradata)
            .AddDialect<OracleLanguageServiceFactory>(SourceDialect.Oracle)
            .AddSingleton<LanguageServiceFactoryRegistry>()
            .AddSingleton<ITargetLanguageServiceFactory, SnowflakeLanguageServiceFactory>()
            .AddSingleton<IFileSystem, System.IO.Abstractions.FileSystem>()
            .AddSingleton<ICodeUnitCatalogFactory, CodeUnitCatalogFactory>()
            .AddSingleton<IQueryLogParser, QueryLogParser>()
            .AddSingleton<ICodeUnitRegistryService, CodeUnitRegistryService>()
            .AddSingleton<IExecutionMatcher, ExecutionMatcher>();

        services.AddEtlSeedPlatforms();
        services.AddEtlSeedTargets();
        services.AddSingleton<IUntestableProcedureClassifier, ExternalDataSourceLoaderDetector>();
        services.AddTransient<EtlTestSeedEmitter>();
        services.AddTransient<ScriptBindingsConfigWriter>();
        services
            .AddTransient<ITestFileGenerator, TestFileGenerator>()
            .AddTransient<IShellBindingsReader, ShellBindingsReader>()
            .AddSingleton<IExecLogCoverageReader, ExecLogCoverageReader>()
            .AddTransient<ITestSeedService, TestSeedService>();

        return services;
    }

    internal static IServiceCollection AddEtlSeedPlatforms(
        this IServiceCollection services
    )
    {
        // Only concrete classes in the assembly that declares IEtlSeedPlatform are picked up;
        // implementations in any other assembly are not scanned.
        var implementations = typeof(IEtlSeedPlatform)
            .Assembly
            .GetTypes()
            .Where(type => type is
            { IsClass: true, IsAbstract: false }
            && typeof(IEtlSeedPlatform).IsAssignableFrom(type));

        foreach (var implementation in implementations)
        {
            // TryAddEnumerable skips a descriptor whose service and implementation pair is already
            // present. Calling this method twice therefore adds no duplicate platforms.
            services.TryAddEnumerable(
                ServiceDescriptor.Transient(
                    typeof(IEtlSeedPlatform),
                    implementation
                )
            );
        }

        return services;
    }

    internal static IServiceCollection AddEtlSeedTargets(
        this IServiceCollection services
    )
    {
        // Targets come from EtlSeedTargets.Types rather than from a scan, so a new target must
        // appear in that list to be registered.
        foreach (var implementation in EtlSeedTargets.Types)
        {
            services.TryAddEnumerable(
                ServiceDescriptor.Transient(
                    typeof(IEtlSeedTarget),
                    implementation
                )
            );
        }

        return services;
    }

    /// <summary>
    /// Registers TFactory under the dialect as its key, so consumers resolve the factory for a
    /// dialect by that enum value. The dialect is also added as a plain SourceDialect singleton.
    /// </summary>
    private static IServiceCollection AddDialect<TFactory>(
        this IServiceCollection services,
        SourceDialect dialect
        ) where TFactory : class, ILanguageServiceFactory =>
        services
            .AddKeyedSingleton<ILanguageServiceFactory, TFactory>(dialect)
            .AddSingleton(typeof(SourceDialect), dialect);

}
