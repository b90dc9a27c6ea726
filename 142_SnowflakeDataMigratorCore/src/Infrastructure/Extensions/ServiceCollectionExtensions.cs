/*
 * Registers the migration tool's services in a Microsoft dependency-injection collection, picking
 * a source-platform set by exact, case-sensitive match on the platform string in the settings.
 * Each platform method binds a connection string builder, connector, execution configuration and
 * executor under a service key equal to that platform string, so consumers must request keyed
 * services with the same key. SQL Server and Redshift also register pre-migration handlers,
 * extraction, COPY INTO and a migrator, while Teradata and Oracle register only a driver loader
 * and the connection and execution pieces. Logging setup resolves services from a temporary
 * provider, so the file system and configuration services must be registered before it is called.
 */
using Microsoft.Extensions.DependencyInjection;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Serilog;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Redshift;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Redshift.Checks.DataTypes;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.CopyIntoService;
using Snowflake.DataMigrator.Core.DataTypeMappers;
using Snowflake.DataMigrator.Core.DataWriters;
using Snowflake.DataMigrator.Core.FileTransferServices;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Extraction;
using Snowflake.DataMigrator.Core.Extraction.Redshift;
using Snowflake.DataMigrator.Core.Extraction.SqlServer;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;
using Snowflake.DataMigrator.Core.Migrators;
using Snowflake.DataMigrator.Core.PreMigration;
using Snowflake.DataMigrator.Core.PreMigration.Snowflake;
using Snowflake.DataMigrator.Core.PreMigration.SqlServer;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Serilog.Events;

namespace Snowflake.DataMigrator.Core.Infrastructure.Extensions;

/// <summary>
/// Extension methods for configuring dependency injection services for the Snowflake Data Migration tool.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds platform-specific services to the dependency injection container.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <param name="settings">The migration settings.</param>
    /// <returns>The service collection for chaining.</returns>
    public static IServiceCollection AddPlatformSpecificServices(
        this IServiceCollection services,
        MigrationSettings settings)
        => settings.Platform switch
        {
            "sqlserver" => services.AddSqlServerServices(settings),
            "redshift" => services.AddRedshiftServices(settings),
            "teradata" => services.AddTeradataServices(settings),
            "oracle" => services.AddOracleServices(settings),
            _ => throw new NotSupportedException(
                $"The platform '{settings.Platform}' is not supported."),
        };

    /// <summary>
    /// Adds logging configuration to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <returns>The service collection for chaining.</returns>
    public static IServiceCollection AddLoggingConfiguration(this IServiceCollection services)
    {
        // Builds a temporary provider from the registrations made so far, only to read the log
        // path and create its folder. The using declaration disposes it when the method returns,
        // and GetRequiredService throws if either service is not registered yet.
        using var serviceProvider = services.BuildServiceProvider();
        var fileSystemService = serviceProvider.GetRequiredService<IFileSystemService>();
        var configProvider = serviceProvider.GetRequiredService<IMigrationConfigurationProvider>();
        var logsDirectory = configProvider.GetLoggerPath();

        fileSystemService.CreateDirectory(logsDirectory);

        // The UTC time to the second is part of the file name, so each run writes a new file; two
        // runs started in the same second get the same name.
        var timestamp = DateTime.UtcNow.ToString("yyyyMMdd-HHmmss");
        var logFilePath = Path.Combine(logsDirectory, $"migration-{timestamp}.log");


        // Sets the process-wide static Serilog logger. The sink accepts Verbose, but the
        // Information minimum level drops Debug and Verbose events before they reach it.
        Serilog.Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Information()
            .Enrich.FromLogContext()
            .WriteTo.File(logFilePath,
                         LogEventLevel.Verbose, 
                         "[{Timestamp:yyyy-MM-dd HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
                         null, 1073741824, null, false, true, null, RollingInterval.Infinite, false, 31, null, null, null)
            .CreateLogger();

        // ClearProviders removes providers added earlier, so ILogger output goes only to Serilog.
        // With no logger passed, AddSerilog uses the static Log.Logger set above, and dispose:
        // true closes and flushes it when the container is disposed.
        services.AddLogging(loggingBuilder =>
        {
            loggingBuilder.ClearProviders();
            loggingBuilder.AddSerilog(dispose: true);
        });

        return services;
    }

    /// <summary>
    /// Adds SQL Server-specific services to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <returns>The service collection for chaining.</returns>
    private static IServiceCollection AddSqlServerServices(
        this IServiceCollection services,
        MigrationSettings settings)
    {
        // The builder is constructed once, here, from the raw source connection string and shared
        // as a singleton under the sqlserver key.
        services.AddKeyedSingleton<IConnectionStringBuilder>(
            "sqlserver",
            new SqlServerConnectionStringBuilder(
                settings.SourceConnectionString));

        services.AddKeyedSingleton<IDbConnector, SqlServerDbConnector>("sqlserver");

        // Every platform in this class registers these same execution configuration values, and
        // the executors read them by key.
        services.AddKeyedSingleton<IDbExecutionConfiguration>(
            "sqlserver",
            new DbExecutionConfiguration(
                60,
                false
            )
        );

        // The factory wires the executor to the sqlserver-keyed connector and configuration.
        // GetKeyedService returns null instead of throwing when a key is missing, so a mistyped
        // key reaches the constructor as null.
        services.AddKeyedSingleton<IDbExecutor, SqlServerDbExecutor>(
            "sqlserver",
            (provider, _) => new SqlServerDbExecutor(
                provider.GetKeyedService<IDbConnector>("sqlserver"),
                provider.GetRequiredService<ILogger<SqlServerDbExecutor>>(),
                provider.GetKeyedService<IDbExecutionConfiguration>("sqlserver")
            )
        );

        // This is a separate singleton registration with its own factory, so IDbStreamExecutor and
        // IDbExecutor resolve to two distinct SqlServerDbExecutor instances that share one
        // connector and configuration.
        services.AddKeyedSingleton<IDbStreamExecutor, SqlServerDbExecutor>(
            "sqlserver",
            (provider, _) => new SqlServerDbExecutor(
                provider.GetKeyedService<IDbConnector>("sqlserver"),
                provider.GetRequiredService<ILogger<SqlServerDbExecutor>>(),
                provider.GetKeyedService<IDbExecutionConfiguration>("sqlserver")
            )
        );

        services.AddTransient<IDataTypeMapper, SqlServerToParquetTypeMapper>();

        // The container does not inject keyed services into unkeyed constructor parameters, so
        // this unkeyed helper's factory passes the sqlserver-keyed executor explicitly.
        services.AddSingleton<ICompatibilityHelper, SqlServerCompatibilityHelper>(provider => new SqlServerCompatibilityHelper(
            provider.GetKeyedService<IDbExecutor>("sqlserver"),
            provider.GetRequiredService<ILogger<SqlServerCompatibilityHelper>>()));

        services.AddKeyedTransient<IQueryBuilder, SqlServerQueryBuilder>("sqlserver");
        services.AddSingleton<ITableAnalyzer, SqlServerTableAnalyzer>();

        services.AddTransient<IColumnCastingProvider, SqlServerColumnCastingProvider>();
        // Resolving IEnumerable<IPreMigrationHandler> yields the handlers added by this call in
        // their registration order.
        services.AddSqlServerPreMigrationHandlers();

        services.AddTransient<IPreMigrationService, PreMigrationService>();

        // File transfer (upload to Snowflake stage)
        services.AddTransient<IFileTransferService, SnowflakeStageFileTransferService>();

        services.AddSqlServerExtractionStrategies();
        // The writer, extraction service and migrator are singletons, while the strategies, type
        // mapper, file services and COPY INTO service are transient, so each resolution of the
        // latter builds a new instance.
        services.AddSingleton<IDataFileWriter, SqlServerParquetDataFileWriter>();

        // Infrastructure
        services.AddTransient<IParquetFileSystemService, ParquetFileSystemService>();

        services.AddSingleton<IExtractionService, SqlServerExtractionService>();
        services.AddTransient<ICopyIntoService, SqlServerCopyIntoService>();
        services.AddSingleton<ISourceMigrator, SqlServerMigrator>();

        return services;
    }

    /// <summary>
    /// Adds seven handlers in this order: environment setup, then Snowflake connectivity, tables
    /// and stage, then SQL Server permissions and tables, then table analysis.
    /// </summary>
    private static IServiceCollection AddSqlServerPreMigrationHandlers(this IServiceCollection services)
    {
        services.AddTransient<IPreMigrationHandler, EnvironmentSetupHandler>();
        services.AddTransient<IPreMigrationHandler, SnowflakeConnectivityValidator>();
        services.AddTransient<IPreMigrationHandler, SnowflakeTablesValidator>();
        services.AddTransient<IPreMigrationHandler, SnowflakeStageValidator>();
        services.AddTransient<IPreMigrationHandler, SqlServerPermissionsValidator>();
        services.AddTransient<IPreMigrationHandler, SqlServerTablesValidator>();
        services.AddTransient<IPreMigrationHandler, AnalyzeTablesHandler>();

        return services;
    }

    private static IServiceCollection AddSqlServerExtractionStrategies(this IServiceCollection services)
    {
        // A single streaming strategy is the only IExtractionStrategy registered for SQL Server.
        services.AddTransient<IExtractionStrategy, SqlServerStreamingExtraction>();

        return services;
    }

    /// <summary>
    /// Adds Teradata services.
    /// </summary>
    private static IServiceCollection AddTeradataServices(
        this IServiceCollection services,
        MigrationSettings settings)
    {
        // Driver loader
        var teradataDriverLoader = new TeradataDriverLoader(
            settings.SourceDriverPath
            ?? throw new ArgumentException("SourceDriverPath is required for Teradata. Provide the path to the Teradata.Client.Provider.dll or .nupkg file."));
        // The loader is built eagerly, so a null SourceDriverPath throws ArgumentException during
        // registration rather than at first use. The same instance is registered here and passed
        // to the connection string builder.
        services.AddKeyedSingleton<IExternalDriverLoader>("teradata", teradataDriverLoader);

        // Connection string builder
        services.AddKeyedSingleton<IConnectionStringBuilder>(
            "teradata",
            new TeradataConnectionStringBuilder(
                settings.SourceConnectionString,
                teradataDriverLoader));

        // Connection factory
        services.AddKeyedSingleton<IDbConnector, TeradataDbConnector>("teradata");

        // Execution configuration and executor
        services.AddKeyedSingleton<IDbExecutionConfiguration>(
            "teradata",
            new DbExecutionConfiguration(60, false));

        // The executor is registered by type, so the container picks and fills
        // TeradataDbExecutor's constructor itself; Teradata registration ends here with no
        // extraction, pre-migration or migrator services.
        services.AddKeyedSingleton<IDbExecutor, TeradataDbExecutor>("teradata");

        return services;
    }

    /// <summary>
    /// Adds Oracle services.
    /// </summary>
    private static IServiceCollection AddOracleServices(
        this IServiceCollection services,
        MigrationSettings settings)
    {
        // Driver loader
        var oracleDriverLoader = new OracleDriverLoader(
            settings.SourceDriverPath
            ?? throw new ArgumentException("SourceDriverPath is required for Oracle. Provide the path to the Oracle.ManagedDataAccess.dll file."));
        // As with Teradata, a missing SourceDriverPath fails during registration, and one loader
        // instance is shared with the connection string builder.
        services.AddKeyedSingleton<IExternalDriverLoader>("oracle", oracleDriverLoader);

        // Connection string builder
        services.AddKeyedSingleton<IConnectionStringBuilder>(
            "oracle",
            new OracleConnectionStringBuilder(
                settings.SourceConnectionString,
                oracleDriverLoader));

        // Connection factory
        services.AddKeyedSingleton<IDbConnector, OracleDbConnector>("oracle");

        // Execution configuration and executor
        services.AddKeyedSingleton<IDbExecutionConfiguration>(
            "oracle",
            new DbExecutionConfiguration(60, false));

        // Oracle registration stops at the executor, with no extraction, pre-migration or migrator
        // services.
        services.AddKeyedSingleton<IDbExecutor, OracleDbExecutor>("oracle");

        return services;
    }

    private static IServiceCollection AddRedshiftServices(
        this IServiceCollection services,
        MigrationSettings settings)
    {
        // Unlike Teradata and Oracle, this builder takes only the connection string and no
        // external driver loader.
        services.AddKeyedSingleton<IConnectionStringBuilder>(
            "redshift",
            new RedshiftConnectionStringBuilder(
                settings.SourceConnectionString));

        services.AddKeyedSingleton<IDbConnector, RedshiftDbConnector>("redshift");

        services.AddKeyedSingleton<IDbExecutionConfiguration>(
            "redshift",
            new DbExecutionConfiguration(
                60,
                false
            )
        );

        services.AddKeyedSingleton<IDbExecutor, RedshiftDbExecutor>("redshift");

        services.AddSingleton<ITableAnalyzer, RedshiftTableAnalyzer>();

        // Called with ordinary static syntax. It adds the compatibility checks, four handlers and
        // the pre-migration service.
        AddRedshiftPreMigration(services);

        // Redshift-specific casting strategies for LOAD and UNLOAD
        services.AddKeyedTransient<IColumnCastingProvider, RedshiftLoadColumnCastingProvider>("LOAD");
        // Both casting providers share one interface and differ only by the LOAD and UNLOAD keys,
        // so a consumer must request the key for the direction it needs.
        services.AddKeyedTransient<IColumnCastingProvider, RedshiftUnloadColumnCastingProvider>("UNLOAD");

        AddRedshiftTableExtraction(services);

        services.AddTransient<ICopyIntoService, RedshiftCopyIntoService>();
        services.AddSingleton<ISourceMigrator, RedshiftMigrator>();
        return services;
    }

    /// <summary>
    /// Registers all services required for the Redshift pre-migration pipeline
    /// (compatibility checks, Snowflake connectivity, and table validation).
    /// </summary>
    public static IServiceCollection AddRedshiftPreMigration(this IServiceCollection services)
    {
        // Compatibility checks are registered first. Unlike the SQL Server list, the handlers here
        // leave out environment setup and the SQL Server permission and table validators.
        services.AddRedshiftCompatibilityChecking();

        services.AddTransient<IPreMigrationHandler, SnowflakeConnectivityValidator>();
        services.AddTransient<IPreMigrationHandler, SnowflakeTablesValidator>();
        services.AddTransient<IPreMigrationHandler, SnowflakeStageValidator>();
        services.AddTransient<IPreMigrationHandler, AnalyzeTablesHandler>();
        services.AddTransient<IPreMigrationService, PreMigrationService>();

        return services;
    }

    /// <summary>
    /// Registers one keyed check, for geometry data types, under the redshift key, and an unkeyed
    /// checker that is resolved directly.
    /// </summary>
    public static IServiceCollection AddRedshiftCompatibilityChecking(this IServiceCollection services)
    {
        // Checks
        services.AddKeyedSingleton<ICheck, RsGeometryDataTypeCheck>(
            "redshift",
            (provider, _) => new RsGeometryDataTypeCheck(
                provider.GetKeyedService<IDbExecutor>("redshift"),
                provider.GetRequiredService<ILoggerFactory>().CreateLogger<RsGeometryDataTypeCheck>()));

        // Services
        services.AddSingleton<ICompatibilityChecker, RedshiftCompatibilityChecker>();

        return services;
    }

    private static IServiceCollection AddRedshiftTableExtraction(this IServiceCollection services)
    {
        // Redshift has one default extraction strategy, which is transient, next to a singleton
        // extraction service.
        services.AddTransient<IExtractionStrategy, RedshiftDefaultExtraction>();

        services.AddSingleton<IExtractionService, RedshiftExtractionService>();

        return services;
    }

    public static IServiceCollection AddTelemetryServices(this IServiceCollection services, ITelemetryService telemetryService)
    {
        // The caller's instance is registered as ITelemetryService, a type inferred from the
        // parameter, and the container does not dispose instances it did not create.
        services.AddSingleton(telemetryService);
        // MigrationTelemetryService wraps that same instance, resolved back out of the container.
        services.AddSingleton<IDataMigrationTelemetryService>(provider => new MigrationTelemetryService(
            provider.GetRequiredService<ITelemetryService>()));

        return services;
    }
}
