/*
 * Sets up a dependency-injection container so that every database kind, keyed by a DbType value,
 * resolves its own query provider, executor provider and operation objects. Query and executor
 * providers are keyed singletons. The operation classes are keyed transients, built by factory
 * lambdas that pull the provider pair for the same key and a typed logger from the container.
 * Per-kind composites then gather those operations: ISourceDatabaseOperations is registered for
 * all eight kinds, and ITargetDatabaseOperations only for Snowflake. The factories run at resolve
 * time, not at registration, so dependencies can be registered in any order, but a key with no
 * matching registration fails only when it is first resolved.
 */
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.SqlServer.Operations;
using Snowflake.SnowConvert.Databases.SqlServer.Queries;
using Snowflake.SnowConvert.Databases.Postgresql.Operations;
using Snowflake.SnowConvert.Databases.Postgresql.Queries;
using Snowflake.SnowConvert.Databases.BigQuery.Operations;
using Snowflake.SnowConvert.Databases.BigQuery.Queries;
using Snowflake.SnowConvert.Databases.Redshift.Operations;
using Snowflake.SnowConvert.Databases.Redshift.Queries;
using Snowflake.SnowConvert.Databases.AzureSynapse.Operations;
using Snowflake.SnowConvert.Databases.AzureSynapse.Queries;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Queries;
using Snowflake.SnowConvert.Databases.Teradata.Operations;
using Snowflake.SnowConvert.Databases.Teradata.Queries;
using Snowflake.SnowConvert.Databases.Oracle.Operations;
using Snowflake.SnowConvert.Databases.Oracle.Queries;

namespace Snowflake.SnowConvert.Databases.Core;

/// <summary>
/// Static holder for the extension method below. It keeps no state of its own; all sharing comes
/// from the lifetimes chosen per registration.
/// </summary>
public static class ServiceRegistration
{
    /// <summary>
    /// Returns the same collection it was given, so calls can be chained. Factories below fetch
    /// ILoggerFactory and ILogger&lt;T&gt; with GetRequiredService, which throws
    /// InvalidOperationException on resolve unless logging is also registered in the container (for
    /// example through AddLogging). If this method is called twice, every key gets duplicate
    /// registrations, and single-service resolution then picks the last one added.
    /// </summary>
    public static IServiceCollection AddDatabaseOperations(this IServiceCollection serviceCollection)
    {
        // Driver loader cache
        serviceCollection.AddSingleton<IDriverLoaderCache, DriverLoaderCache>();

        // Query providers
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.SqlServer, (_, _) => new SqlServerQueryProvider());
        // Each query provider factory ignores both the service provider and the key arguments. The
        // instance is created on the first resolve of its key and reused for the container's
        // lifetime, so any state a provider holds is shared by every operation object of that
        // kind.
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.Redshift, (_, _) => new RedshiftQueryProvider());
        // Keys are DbType enum values and are matched by equality, so a lookup must pass a DbType
        // (not, say, its integer value) to find these registrations.
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.Snowflake, (_, _) => new SnowflakeQueryProvider());
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.Teradata, (_, _) => new TeradataQueryProvider());
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.Oracle, (_, _) => new OracleQueryProvider());
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.Postgresql, (_, _) => new PostgresqlQueryProvider());
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.BigQuery, (_, _) => new BigQueryQueryProvider());
        // Eight query providers are registered here, one class per kind. The same eight keys recur
        // in every per-kind group below, and each group has to cover a key whose composite
        // requests it.
        serviceCollection.AddKeyedSingleton<IQueryProvider>(DbType.AzureSynapse, (_, _) => new AzureSynapseQueryProvider());

        // Keyed executor registrations
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.SqlServer, (sp, _) => new ExecutorProvider(DbType.SqlServer, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));
        // Executor providers are keyed singletons that resolve the root ILoggerFactory once, on
        // first use. The third argument is null for every kind except Teradata and Oracle, which
        // get the shared driver loader cache.
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.Redshift, (sp, _) => new ExecutorProvider(DbType.Redshift, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.Snowflake, (sp, _) => new ExecutorProvider(DbType.Snowflake, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));
        // Teradata receives the IDriverLoaderCache singleton registered at the top of the method.
        // Oracle on the next line receives the very same instance, so both executor providers
        // share one cache.
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.Teradata, (sp, _) => new ExecutorProvider(DbType.Teradata, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), sp.GetRequiredService<IDriverLoaderCache>()));
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.Oracle, (sp, _) => new ExecutorProvider(DbType.Oracle, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), sp.GetRequiredService<IDriverLoaderCache>()));
        // Postgresql, like SqlServer, Redshift, Snowflake, BigQuery and AzureSynapse, passes null
        // for the cache argument.
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.Postgresql, (sp, _) => new ExecutorProvider(DbType.Postgresql, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.BigQuery, (sp, _) => new ExecutorProvider(DbType.BigQuery, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));
        // Each ExecutorProvider also receives its own DbType. It is the one executor class serving
        // all eight kinds, told apart only by that value.
        serviceCollection.AddKeyedSingleton<IExecutorProvider>(DbType.AzureSynapse, (sp, _) => new ExecutorProvider(DbType.AzureSynapse, sp.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>(), null));

        // Metadata Operations
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.SqlServer, (sp, _) =>
            new SqlServerMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.SqlServer),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SqlServerMetadataOperations>>()));

        // Metadata operations are transient: each resolve builds a new object, but it receives the
        // singleton query and executor providers of the same key. For example, resolving Redshift
        // metadata operations twice gives two RedshiftMetadataOperations objects that hold the
        // same RedshiftQueryProvider and ExecutorProvider. Every factory must use its own
        // registration key for both providers; mixing keys would pair one kind's queries with
        // another kind's executor.
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.Redshift, (sp, _) =>
            new RedshiftMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Redshift),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Redshift),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<RedshiftMetadataOperations>>()));
        // The logger category is the concrete class, so log output from each kind's metadata
        // operations can be filtered separately.
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeMetadataOperations>>()));
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.Teradata, (sp, _) =>
            new TeradataMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Teradata),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Teradata),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<TeradataMetadataOperations>>()));
        // Oracle metadata operations receive the Oracle executor provider, which carries the
        // shared driver loader cache.
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.Oracle, (sp, _) =>
            new OracleMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Oracle),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Oracle),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<OracleMetadataOperations>>()));
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.Postgresql, (sp, _) =>
            new PostgresqlMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Postgresql),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<PostgresqlMetadataOperations>>()));
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.BigQuery, (sp, _) =>
            new BigQueryMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.BigQuery),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<BigQueryMetadataOperations>>()));
        // AzureSynapse closes the metadata group; all eight kinds have a metadata registration, as
        // every source composite below requires one.
        serviceCollection.AddKeyedTransient<IMetadataOperations>(DbType.AzureSynapse, (sp, _) =>
            new AzureSynapseMetadataOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.AzureSynapse),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<AzureSynapseMetadataOperations>>()));

        // Data Migration Operations
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.SqlServer, (_, _) => new DefaultDataMigrationOperations());
        // Data migration objects take no dependencies, so each resolve is just a new instance.
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.Redshift, (_, _) => new DefaultDataMigrationOperations());
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.Snowflake, (_, _) => new DefaultDataMigrationOperations());
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.Teradata, (_, _) => new DefaultDataMigrationOperations());
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.Oracle, (_, _) => new DefaultDataMigrationOperations());
        // Postgresql is the only kind with its own data migration class. SqlServer, Redshift,
        // Snowflake, Teradata, Oracle, BigQuery and AzureSynapse all get
        // DefaultDataMigrationOperations.
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.Postgresql, (_, _) => new PostgresqlDataMigrationOperations());
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.BigQuery, (_, _) => new DefaultDataMigrationOperations());
        // Because the default class takes no key or provider, the instances for different kinds
        // are interchangeable in construction. Any kind-specific behaviour has to come through the
        // composite that receives it.
        serviceCollection.AddKeyedTransient<IDataMigrationOperations>(DbType.AzureSynapse, (_, _) => new DefaultDataMigrationOperations());

        // Object Definition Operations
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.SqlServer, (sp, _) =>
            new SqlServerObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.SqlServer),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SqlServerObjectDefinitionOperations>>()));

        // Object definition operations follow the same transient pattern as metadata: a new object
        // per resolve, wired to that key's singleton query and executor providers and to a logger
        // typed by the concrete class.
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.Redshift, (sp, _) =>
            new RedshiftObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Redshift),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Redshift),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<RedshiftObjectDefinitionOperations>>()));
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeObjectDefinitionOperations>>()));
        // The Teradata object definition operations share the Teradata executor provider, and
        // through it the driver loader cache, with the Teradata metadata and deployment
        // operations.
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.Teradata, (sp, _) =>
            new TeradataObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Teradata),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Teradata),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<TeradataObjectDefinitionOperations>>()));
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.Oracle, (sp, _) =>
            new OracleObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Oracle),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Oracle),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<OracleObjectDefinitionOperations>>()));
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.Postgresql, (sp, _) =>
            new PostgresqlObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Postgresql),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<PostgresqlObjectDefinitionOperations>>()));
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.BigQuery, (sp, _) =>
            new BigQueryObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.BigQuery),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<BigQueryObjectDefinitionOperations>>()));
        // AzureSynapse completes the object definition group for all eight kinds.
        serviceCollection.AddKeyedTransient<IObjectDefinitionOperations>(DbType.AzureSynapse, (sp, _) =>
            new AzureSynapseObjectDefinitionOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.AzureSynapse),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<AzureSynapseObjectDefinitionOperations>>()));

        // Deployment Operations
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<ISnowflakePrivilegeProber>(),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeDeploymentOperations>>()));
        // Unlike the Snowflake deployment registration just above, which also needs
        // ISnowflakePrivilegeProber, the SqlServer deployment operations take only providers and a
        // logger. The prober is registered further down as a singleton; that works because it is
        // looked up only when Snowflake deployment operations are resolved.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.SqlServer, (sp, _) =>
            new SqlServerDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.SqlServer),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SqlServerDeploymentOperations>>()));
        // Redshift has its own deployment class, built from its own keyed provider pair.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.Redshift, (sp, _) =>
            new RedshiftDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Redshift),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Redshift),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<RedshiftDeploymentOperations>>()));
        // Teradata deployment gets the cache-bearing Teradata executor provider.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.Teradata, (sp, _) =>
            new TeradataDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Teradata),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Teradata),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<TeradataDeploymentOperations>>()));
        // Oracle, Postgresql, BigQuery and AzureSynapse all use DefaultDeploymentOperations. Only
        // the query and executor providers passed in differ between them, and all four share the
        // logger category DefaultDeploymentOperations.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.Oracle, (sp, _) =>
            new DefaultDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Oracle),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Oracle),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DefaultDeploymentOperations>>()));
            
        // Same class as Oracle above, given the Postgresql providers, so its queries and execution
        // follow the Postgresql key.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.Postgresql, (sp, _) =>
            new DefaultDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Postgresql),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DefaultDeploymentOperations>>()));
            
        // BigQuery deployment reuses the default class with BigQuery providers.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.BigQuery, (sp, _) =>
            new DefaultDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.BigQuery),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DefaultDeploymentOperations>>()));
            
        // AzureSynapse deployment reuses the default class with AzureSynapse providers. All eight
        // kinds now have a deployment registration, as each source composite requires.
        serviceCollection.AddKeyedTransient<IDeploymentOperations>(DbType.AzureSynapse, (sp, _) =>
            new DefaultDeploymentOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.AzureSynapse),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DefaultDeploymentOperations>>()));

        // Orchestrator Operations
        serviceCollection.AddKeyedTransient<ISnowflakeOrchestratorService>(DbType.Snowflake, (sp, _) =>
            new SnowflakeOrchestratorService(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeOrchestratorService>>(),
                sp.GetService<IOrchestratorIngestWarehouseSource>()));
        // The orchestrator registration just above uses GetService for
        // IOrchestratorIngestWarehouseSource, so it receives null when none is registered; every
        // other dependency in this method is required. The worker resolves its own orchestrator,
        // and since both are transient, it gets a different orchestrator instance from the one the
        // Snowflake target composite resolves separately. The cloud migration, validation,
        // source-access and diagnostics registrations that follow exist only for the Snowflake
        // key. The privilege prober is a plain singleton, so Snowflake deployment and diagnostics
        // share one instance.
        serviceCollection.AddKeyedTransient<ISnowflakeWorkerService>(DbType.Snowflake, (sp, _) =>
            new SnowflakeWorkerService(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeWorkerService>>(),
                sp.GetRequiredKeyedService<ISnowflakeOrchestratorService>(DbType.Snowflake)));

        // Cloud Data Migration
        serviceCollection.AddKeyedTransient<ICloudDataMigrationOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeCloudDataMigrationOperations(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeCloudDataMigrationOperations>>()));

        // Cloud Data Validation
        serviceCollection.AddKeyedTransient<ICloudDataValidationOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeCloudDataValidationOperations(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeCloudDataValidationOperations>>()));

        // Source-access setup
        serviceCollection.AddKeyedTransient<ISourceAccessSetup>(DbType.Snowflake, (sp, _) =>
            new SnowflakeSourceAccessSetup(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeSourceAccessSetup>>()));

        // Privilege prober (singleton, shared by deployment + diagnostics).
        serviceCollection.AddSingleton<ISnowflakePrivilegeProber, SnowflakePrivilegeProber>();

        // Diagnostics Operations (keyed)
        serviceCollection.AddKeyedTransient<IDiagnosticsOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeDiagnosticsOperations(
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredService<ISnowflakePrivilegeProber>(),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeDiagnosticsOperations>>()));

        // Database Operations
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.SqlServer, (sp, _) =>
            new SqlServerDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.SqlServer),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.SqlServer)));
                
        // Each source composite takes the query provider, executor provider and the four per-kind
        // operation sets for one key. Resolving it builds a fresh metadata, data migration, object
        // definition and deployment object, and these share the key's singleton providers with
        // each other and with the composite itself.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.Redshift, (sp, _) =>
            new RedshiftDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Redshift),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Redshift),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.Redshift),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.Redshift),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.Redshift),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Redshift)));
                
        // Snowflake is also registered as a source kind, with its own
        // SnowflakeSourceDatabaseOperations class. It is the only source composite that also takes
        // a logger. Its deployment argument resolves SnowflakeDeploymentOperations, which in turn
        // pulls the shared privilege prober.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeSourceDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Snowflake),
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SnowflakeSourceDatabaseOperations>>()));
                
        // The Teradata composite's executor provider and all four of its operation objects use the
        // same cache-bearing Teradata executor provider.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.Teradata, (sp, _) =>
            new TeradataDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Teradata),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Teradata),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.Teradata),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.Teradata),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.Teradata),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Teradata)));
                
        // The Oracle composite gets DefaultDataMigrationOperations and
        // DefaultDeploymentOperations, alongside Oracle-specific metadata and object definition
        // classes.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.Oracle, (sp, _) =>
            new OracleDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Oracle),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Oracle),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.Oracle),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.Oracle),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.Oracle),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Oracle)));
                
        // The Postgresql composite is the only one whose data migration argument resolves to a
        // kind-specific class (PostgresqlDataMigrationOperations). Its deployment is the default
        // class.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.Postgresql, (sp, _) =>
            new PostgresqlDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.Postgresql),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Postgresql)));
                
        // The BigQuery composite combines BigQuery metadata and object definition classes with the
        // default data migration and deployment classes.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.BigQuery, (sp, _) =>
            new BigQueryDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.BigQuery),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.BigQuery)));
                
        // AzureSynapse is the last source composite. The target composite registered after it
        // exists only for the Snowflake key, so resolving ITargetDatabaseOperations for any other
        // DbType throws. It gathers nine keyed Snowflake services and builds a new transient graph
        // beneath it on each resolve.
        serviceCollection.AddKeyedTransient<ISourceDatabaseOperations>(DbType.AzureSynapse, (sp, _) =>
            new AzureSynapseDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IMetadataOperations>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IDataMigrationOperations>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IObjectDefinitionOperations>(DbType.AzureSynapse),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.AzureSynapse)));

        // Register composite per DB type
        serviceCollection.AddKeyedTransient<ITargetDatabaseOperations>(DbType.Snowflake, (sp, _) =>
            new SnowflakeDatabaseOperations(
                sp.GetRequiredKeyedService<IQueryProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IDeploymentOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<ICloudDataMigrationOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<ICloudDataValidationOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<ISnowflakeOrchestratorService>(DbType.Snowflake),
                sp.GetRequiredKeyedService<ISnowflakeWorkerService>(DbType.Snowflake),
                sp.GetRequiredKeyedService<IDiagnosticsOperations>(DbType.Snowflake),
                sp.GetRequiredKeyedService<ISourceAccessSetup>(DbType.Snowflake)));
        
        // Register Factory
        serviceCollection.AddSingleton<IDatabaseOperationsFactory, DatabaseOperationsFactory>();

        // The DatabaseOperationsFactory registered just before is a singleton, created once on
        // first resolve and kept for the container's lifetime. Returning the collection lets
        // callers chain further registrations.
        return serviceCollection;
    }
}
