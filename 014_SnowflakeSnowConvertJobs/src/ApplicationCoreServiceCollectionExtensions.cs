using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine.Arrange;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Jobs.Services.PathValidation;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Session;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;
using Snowflake.SnowConvert.Jobs.Services.Telemetry;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Arrange;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen;
using Snowflake.SnowConvert.Testing.Seed;

namespace Snowflake.SnowConvert.Jobs;

/// <summary>
/// Registers the jobs layer's own services: the job orchestrators with their job managers, the
/// services they stand on (credentials, projects, files, licensing, session, conversion settings,
/// code registry, doctor, source queries), the database operations and the shared Python
/// environment, and the request servers the desktop front end talks to.
/// The caller registers what belongs to its host before or after this call: the isolation
/// controller, the startup options and licensing configuration, logging (a plain ILogger as well),
/// and the telemetry client, service and connection. A later registration of the same service
/// replaces the one made here for single resolution (the CLI replaces the pip feed policy).
/// </summary>
[ExcludeFromCodeCoverage]
public static class ApplicationCoreServiceCollectionExtensions
{
    public static IServiceCollection AddApplicationCoreServices(this IServiceCollection services)
    {
        services.AddSingleton<IFileSystem, FileSystem>();
        services.AddHttpClient();
        services.AddDatabaseOperations();
        // Registered only when the bundled Python sources are present; the CSnakes orchestrators
        // resolve IPythonEnvironment when a job starts.
        services.AddSharedPythonEnvironment();

        // Infrastructure: home directory, files, YAML and TOML readers and writers.
        services.AddSingleton<IHomeDirectoryProvider, HomeDirectoryProvider>();
        services.AddSingleton<IFileSystemService, FileSystemService>();
        services.AddSingleton<IObjectDefinitionFileManager, ObjectDefinitionFileManager>();
        services.AddSingleton<YamlWriterService>();
        services.AddSingleton<YamlReaderService>();
        services.AddSingleton<TomlReaderService>();
        services.AddSingleton<TomlWriterService>();
        services.AddSingleton<AppConfigurationService>();
        services.AddSingleton<ConversionSettingsService>();
        services.AddSingleton<IProjectService, ProjectService>();

        // Credentials: connections are kept in the TOML files; both interfaces share one instance.
        services.AddSingleton<SnowflakeConnectionsTomlManager>();
        services.AddSingleton<SnowflakeConfigTomlManager>();
        services.AddSingleton<SnowflakeConnectionsProvider>();
        services.AddSingleton<SourceConnectionsProvider>();
        services.AddSingleton<InMemoryCredentialsManager>();
        services.AddSingleton<ITomlCredentialsManager, TomlCredentialsManager>();
        services.AddSingleton<ICredentialsManager>(sp => sp.GetRequiredService<ITomlCredentialsManager>());
        services.AddSingleton<IEtlPlatformCatalog, EtlPlatformCatalog>();
        services.AddSingleton<IEtlConnectionStore, EtlConnectionStore>();

        // Licensing and session.
        services.AddSingleton<ILicensingService, LicensingService>();
        services.AddSingleton<ISessionManagerService, SessionManagerService>();

        // Dev channel.
        services.AddSingleton<IDevChannelPipFeedPolicy, NullDevChannelPipFeedPolicy>();
        services.AddSingleton<IDevChannelImageCatalog, DevChannelImageCatalog>();
        services.AddSingleton<ISnowCliInvoker, SnowCliInvoker>();
        services.AddSingleton<IDevChannelImageStore, DevChannelImageStore>();
        services.AddSingleton<IDockerImageLoader, DockerImageLoader>();
        services.AddSingleton<IDevChannelSnowflakeImageRepository, DevChannelSnowflakeImageRepository>();
        services.AddSingleton<IDevChannelPushStateStore, DevChannelPushStateStore>();
        // Its IDevChannelRegistryPusher has no implementation in the tree yet: a Dev channel push
        // fails when it resolves the sync service.
        services.AddSingleton<IDevChannelImageSyncService, DevChannelImageSyncService>();

        // Code registry, conversion engine and arrangers.
        services.AddSingleton<ICodeUnitRegistryProvider, CodeUnitRegistryProvider>();
        services.AddSingleton<IWriteEdgeRealUnitBindingService, WriteEdgeRealUnitBindingService>();
        services.AddSingleton<ISsisPartDependencyRebindService, SsisPartDependencyRebindService>();
        services.AddSingleton<ITSqlCodeArranger, TSqlCodeArranger>();
        services.AddSingleton<IDialectArranger, TSqlDialectArranger>();
        services.AddSingleton<IDialectArrangerSelector, DialectArrangerSelector>();
        services.AddSingleton<IConversionReportsArchive, ConversionReportsArchive>();
        services.AddSingleton<IConversionSummaryWriter, ConversionSummaryWriter>();
        services.AddSingleton<ICoverageArtifactCoordinator, CoverageArtifactCoordinator>();
        services.AddSingleton<ICodeWorkflowService, CodeWorkflowService>();

        // Doctor and source queries.
        services.AddSingleton<ISourceQueryService, SourceQueryService>();
        services.AddSingleton<IPartitionColumnSuggester, PartitionColumnSuggester>();
        services.AddSingleton<IDoctorService, DoctorService>();
        services.AddSingleton<DataExchangeAgentEnvironmentManager>();
        services.AddSingleton<ValidationDatabasePatcher>();

        // Job orchestrators: singletons, so a job started by one request is found by the next.
        services.AddSingleton(typeof(IJobManager<,>), typeof(JobManager<,>));
        services.AddSingleton<IEtlDeploymentExecutor, SnowCliEtlDeploymentExecutor>();
        services.AddSingleton<DataValidationConfigWriter>();
        services.AddSingleton<CSnakesDataValidationInputBuilder>();
        services.AddSingleton<ICodeConversionOrchestrator, CodeConversionOrchestrator>();
        services.AddSingleton<ICodeExtractionOrchestrator, CodeExtractionOrchestrator>();
        services.AddSingleton<IMetadataExtractionOrchestrator, MetadataExtractionOrchestrator>();
        services.AddSingleton<ICodeDeploymentOrchestrator, CodeDeploymentOrchestrator>();
        services.AddSingleton<IDataMigrationOrchestrator, DataMigrationOrchestrator>();
        services.AddSingleton<IDataValidationOrchestrator, CSnakesDataValidationOrchestrator>();
        services.AddSingleton<ISmaConversionOrchestrator, SmaConversionOrchestrator>();
        // Test seeding (090): the seeder's services, and the job that runs it.
        services.AddSeedServices();
        services.AddSingleton<ITestSeedOrchestrator, TestSeedOrchestrator>();
        services.AddSingleton<CloudDataMigrationOrchestrator>();
        services.AddSingleton<CloudDataValidationOrchestrator>();

        // Request servers of the desktop front end.
        services.AddSingleton<CredentialsServer>();
        services.AddSingleton<ConversionSettingsServer>();
        services.AddSingleton<CodeExtractionServer>();
        services.AddSingleton<MetadataExtractionServer>();
        services.AddSingleton<CodeConversionServer>();
        services.AddSingleton<CodeDeploymentServer>();
        services.AddSingleton<DataMigrationServer>();
        services.AddSingleton<DataValidationServer>();
        services.AddSingleton<TelemetryServer>();
        services.AddSingleton<PathValidationServer>();
        services.AddSingleton<FileOperationsServer>();
        services.AddSingleton<SmaConversionServer>();
        services.AddSingleton<SessionManagerServer>();

        return services;
    }
}
