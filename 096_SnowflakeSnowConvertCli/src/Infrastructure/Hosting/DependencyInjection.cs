/*
 * Builds the CLI's dependency injection container in one pass. BuildServiceProvider registers the
 * objects the caller supplies, then telemetry and Serilog logging, then the core services, and
 * then commands, writers and assessment services through private extension helpers, and returns a
 * built ServiceProvider. The one mode switch is GlobalOptions.IsJsonMode, which picks the JSON or
 * the terminal version of the console and of each paired result writer under the same service
 * types. Order matters where the code uses RemoveAll or TryAdd, or relies on the last registration
 * of a type winning. Factory lambdas run only on first resolution, so they can reference services
 * registered further down. Telemetry tags and version data are computed once during registration.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http.Resilience;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.TelemetryMonitor;
using Miberia.Common.TelemetryMonitor.Auth;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Serilog;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Commands.Assessment.AntiPatterns;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ConversionIssues;
using Snowflake.SnowConvert.Cli.Commands.Assessment.DataLineage;
using Snowflake.SnowConvert.Cli.Commands.Assessment.EffortEstimate;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ObjectExclusion;
using Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Report;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;
using Snowflake.SnowConvert.Cli.Commands.Assessment.WorkloadInsights;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Commands.Code.Adopt;
using Snowflake.SnowConvert.Cli.Commands.Code.Find;
using Snowflake.SnowConvert.Cli.Commands.Connection;
using Snowflake.SnowConvert.Cli.Commands.Connection.List;
using Snowflake.SnowConvert.Cli.Commands.Connection.Remove;
using Snowflake.SnowConvert.Cli.Commands.Connection.SetDefault;
using Snowflake.SnowConvert.Cli.Commands.Connection.Test;
using Snowflake.SnowConvert.Cli.Commands.Data.Configuration;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Execution;
using Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;
using Snowflake.SnowConvert.Cli.Commands.Data.Schema;
using Snowflake.SnowConvert.Cli.Commands.Data.Worker;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Commands.DbtQuality;
using Snowflake.SnowConvert.Cli.Commands.Doctor;
using Snowflake.SnowConvert.Cli.Commands.License;
using Snowflake.SnowConvert.Cli.Commands.Logs;
using Snowflake.SnowConvert.Cli.Commands.Mcp;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Commands.Project;
using Snowflake.SnowConvert.Cli.Commands.Project.Defaults;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Query;
using Snowflake.SnowConvert.Cli.Commands.Sandbox;
using Snowflake.SnowConvert.Cli.Commands.Selector;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Snowflake.SnowConvert.Cli.Commands.Shared;
using Snowflake.SnowConvert.Cli.Commands.Terms;
using Snowflake.SnowConvert.Cli.Commands.Testbed;
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Lineage;
using Snowflake.SnowConvert.Cli.Commands.Update;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Console.Writers.Etl;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Infrastructure.Evolution;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Connectivity;
using Snowflake.SnowConvert.Cli.Services.DevChannel;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.FeatureFlags;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Cli.Services.Selectors;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Cli.Services.Settings.Descriptors;
using Snowflake.SnowConvert.Cli.Services.Telemetry;
using Snowflake.SnowConvert.Cli.Services.TermsConditions;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Spectre.Console;
using Spectre.Console.Cli;
using Miberia.Common.Contracts.Controller;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Core.FeatureGating;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage;
using Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor;
using Snowflake.SnowConvert.Jobs.Orchestrators.SyntheticTestbed;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Coverage;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd.Handlers;
using Snowflake.SnowConvert.Jobs.Services.CodeAdopt;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.GraphBuilding;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Jobs.Services.Readers;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Jobs.Services.Seldavex;
using Snowflake.SnowConvert.Jobs.Services.Testbed;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Hosting;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services;
using Snowflake.SnowConvert.Assessment.Services.AntiPatterns;
using Snowflake.SnowConvert.Assessment.Services.ConversionIssues;
using Snowflake.SnowConvert.Assessment.Services.DataLineage;
using Snowflake.SnowConvert.Assessment.Services.EffortEstimate;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.Assessment.Services.Report;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Provides centralized dependency injection service registration for the SnowConvert CLI application.
/// This static class configures all required services, logging, telemetry, and command handlers.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DependencyInjection
{
    /// <summary>
    /// Category name for the plain, non-generic Microsoft ILogger registered in AddSerilogLogging;
    /// a consumer asking for that ILogger gets a logger under this name.
    /// </summary>
    private const string DefaultLoggerCategory = "SnowConvertCli";
    /// <summary>
    /// Product name passed to TelemetryConfiguration when the telemetry client is first created.
    /// </summary>
    private const string ProductName = "SnowConvert-AI";
    /// <summary>
    /// Value stored under the literal "appType" key of the common telemetry tags built in
    /// AddTelemetryServices.
    /// </summary>
    private const string AppType = "cli";
    /// <summary>
    /// Tag keys for the common telemetry tags; the two version tags are filled from
    /// VersionInfoProvider at registration time and the caller tag from GlobalOptions.Caller.
    /// </summary>
    private const string AppVersionTag = "appVersion";
    private const string EngineVersionTag = "engineVersion";
    private const string AppCallerTag = "appCaller";
    /// <summary>
    /// Optional tag keys: these two entries are added to the tag dictionary only when the matching
    /// GlobalOptions value is not null.
    /// </summary>
    private const string CortexSessionIdTag = "cortexSessionId";
    private const string PluginVersionTag = "pluginVersion";

    /// <summary>
    /// Builds and configures the service provider with all necessary dependencies for the application.
    /// This method registers services for isolation control, logging, telemetry, configuration, and command handlers.
    /// </summary>
    /// <param name="controller">The isolation controller for managing conversion operations.</param>
    /// <param name="options">Startup options containing session ID, instrumentation key, and other startup configuration.</param>
    /// <param name="configuration">Licensing configuration containing API endpoints and license server settings.</param>
    /// <param name="appConfiguration">Application configuration for reading settings and connection strings.</param>
    /// <param name="globalOptions">Global CLI options like JSON mode and verbosity settings.</param>
    /// <param name="logger">The application logger instance.</param>
    /// <param name="snowflakeTelemetryConnection">Optional telemetry connection; when null, <see cref="SnowflakeTelemetryConnection"/> is registered.</param>
    /// <param name="telemetryUploader">Optional telemetry uploader handed to the telemetry client.</param>
    /// <returns>A configured service provider containing all registered services and dependencies.</returns>
    internal static ServiceProvider BuildServiceProvider(
        IIsolationController controller,
        StartupOptions options,
        LicensingConfiguration configuration,
        IConfiguration appConfiguration,
        GlobalOptions globalOptions,
        Serilog.ILogger logger,
        ISnowflakeTelemetryConnection? snowflakeTelemetryConnection = null,
        ITelemetryUploader? telemetryUploader = null)
    {
        // A fresh collection on each call, so each call yields an independent provider with its
        // own set of singleton instances.
        ServiceCollection services = new();
        // Objects the caller built are registered as ready instances, so the container returns
        // these same objects instead of constructing new ones, each under its compile-time type.
        services.AddSingleton(appConfiguration);
        services.AddSingleton(controller);
        services.AddSingleton(options);
        services.AddSingleton(globalOptions);
        // The engine choice is also registered on its own, apart from GlobalOptions, so services
        // can take it directly. AddSingleton with an instance needs a reference type, and the
        // service is keyed by the declared type of the EngineChoice property.
        services.AddSingleton(globalOptions.EngineChoice);
        // Telemetry is registered first. Its factories read IHomeDirectoryProvider, which is
        // registered further down, and this works because a factory lambda runs only on first
        // resolution, after the provider is built.
        services.AddTelemetryServices(options, configuration, globalOptions, snowflakeTelemetryConnection, telemetryUploader);
        // Called as a plain static method rather than with extension syntax. It adds the Serilog
        // bridge and the default-category ILogger.
        AddSerilogLogging(services, logger);

        // A registration added after this call beats a same-type registration made inside it when
        // a single instance is resolved, because Microsoft DI returns the last one. The RemoveAll
        // below goes further and drops the earlier entries, so IEnumerable resolution also sees
        // only the CLI policy.
        services.AddApplicationCoreServices();
        // Replace any pip feed policy registered by the core services with the CLI-side implementation.
        // RemoveAll makes the rebind independent of whether the inner registration ever adds a default.
        services.RemoveAll<IDevChannelPipFeedPolicy>();
        services.AddSingleton<IDevChannelPipFeedPolicy, DevChannelPipFeedPolicy>();
        services.AddSingleton<IDevChannelGate, DevChannelGate>();
        services.AddSingleton<DevChannelSpcsSetupHelper>();
        services.AddSingleton<ICSnakesTestingInputBuilder, CSnakesTestingInputBuilder>();
        // The test generation orchestrator contract is bound to the CSnakes implementation. The
        // testing input builder is registered just before it, and coverage services are added
        // through their own extension.
        services.AddSingleton<ITestGenerationOrchestrator, CSnakesTestingOrchestrator>();
        services.AddTestCoverageServices();
        // Transient registrations like this one give a new instance on every resolution. The
        // singletons around them live as long as the returned provider.
        services.AddTransient<IDewService, DewService>();
        // Registered by concrete type only, so consumers must request
        // DataMigrationOrchestratorEnvironmentManager itself, not an interface.
        services.AddSingleton<DataMigrationOrchestratorEnvironmentManager>();
        services.AddTransient<IOrchestratorService, OrchestratorService>();
        services.AddSingleton<IOrchestratorIngestWarehouseSource, ProjectIngestWarehouseSource>();
        services.AddTransient<IDirectModeService, DirectModeService>();
        services.AddSingleton<IOrchestratorSnowflakeService, OrchestratorSnowflakeService>();
        services.AddSingleton<IWorkerSnowflakeService, WorkerSnowflakeService>();
        services.AddSingleton<ILocalProcessRegistry, LocalProcessRegistry>();
        // The fully qualified name picks the Jobs.Infrastructure.Utils interface as the one bound
        // to ProcessSignaler.
        services.AddSingleton<Snowflake.SnowConvert.Jobs.Infrastructure.Utils.IProcessSignaler, ProcessSignaler>();
        services.AddTransient<IDataEnvironmentSetupService, DataEnvironmentSetupService>();
        services.AddTransient<IDataMigrationConfigGenerator, DataMigrationConfigGenerator>();
        services.AddTransient<Snowflake.SnowConvert.Jobs.Services.Data.IDataValidationConfigGenerator, DataValidationConfigGenerator>();
        services.AddTransient<ISourceObjectEnumerator, SourceObjectEnumerator>();
        // The version provider registered through this helper is a different instance from the
        // VersionInfoProvider that AddTelemetryServices creates directly to build its tags.
        services.AddVersionInfoProvider();
        services.AddPythonLibVersionProvider();
        // The JSON-mode flag is read once, here. The console, envelope writer and paired result
        // writer choices are fixed for the life of this provider, so switching mode needs a new
        // provider.
        services.AddCliCommands(globalOptions.IsJsonMode);
        services.AddSingleton<IHomeDirectoryProvider, HomeDirectoryProvider>();
        // InMemoryCredentialsManager is registered only by its concrete type, so it never answers
        // a request for ICredentialsManager.
        services.AddSingleton<InMemoryCredentialsManager>();
        services.AddSingleton<ITomlCredentialsManager, TomlCredentialsManager>();
        // Forwarding factory: ICredentialsManager resolves to the same TomlCredentialsManager
        // singleton as ITomlCredentialsManager, so both contracts share one instance and its state
        // instead of creating a second manager.
        services.AddSingleton<ICredentialsManager>(sp => sp.GetRequiredService<ITomlCredentialsManager>());
        services.AddSingleton<YamlWriterService>();
        services.AddSingleton<YamlReaderService>();
        services.AddSingleton<IPlatformUtils, PlatformUtils>();
        services.AddSingleton<IKerberosTicketChecker, KerberosTicketChecker>();
        services.AddSingleton<IKerberosPreflightService, KerberosPreflightService>();
        // The ETL connection probe contract is served by the CSnakes-based implementation.
        services.AddSingleton<IEtlConnectionProbe, CSnakesEtlConnectionProbe>();
        services.AddSingleton<IObjectSelectorReader, ObjectSelectorReader>();
        services.AddSingleton<ITableSelectorResolver, TableSelectorResolver>();
        services.AddSingleton<IDatabaseBindingsFileReader, DatabaseBindingsFileReader>();
        services.AddSingleton<INotGeneratedIssuesWriter, NotGeneratedIssuesWriter>();
        // General-purpose HTTP client factory; DI manages pooling and disposal for all registrations.
        services.AddHttpClient();
        // Named HTTP client for the connection connectivity probe.
        // Deliberately NOT resilience-handled: retries would amplify the delay for offline users.
        services.AddHttpClient("connection-connectivity-probe");
        // Shared resilience policy for outbound connectivity probes: a short bounded retry
        // turns a transient failure into silent recovery. Budget: 3 retries, 5s per attempt.
        services.AddHttpClient("connectivity-probe").AddStandardResilienceHandler(b =>
        {
            // Worked budget: one first attempt plus 3 retries gives at most 4 attempts. At up to 5
            // seconds each, plus three constant 3-second waits, a call that keeps failing can take
            // about 4 × 5 + 3 × 3 = 29 seconds before the retries run out.
            b.Retry.MaxRetryAttempts = 3;
            b.Retry.Delay = TimeSpan.FromSeconds(3);
            // Constant backoff keeps every wait at the configured 3 seconds instead of growing it
            // on each retry.
            b.Retry.BackoffType = Polly.DelayBackoffType.Constant;
            // Cuts off each single attempt after 5 seconds, which bounds the per-attempt share of
            // the retry budget above.
            b.AttemptTimeout.Timeout = TimeSpan.FromSeconds(5);
        });
        // Named client with a plain 10-second HttpClient.Timeout over the whole request and no
        // resilience handler attached, so a failed send is not retried at this level.
        services.AddHttpClient("legacy-sessionless-telemetry")
            .ConfigureHttpClient(client => client.Timeout = TimeSpan.FromSeconds(10));
        services.AddSingleton<ILegacySessionlessTelemetrySender, LegacySessionlessTelemetrySender>();
        // Update, settings and feature-gating groups. AddFeatureGating reads the IChannelResolver
        // registered inside AddUpdateServices, and it resolves that only when the gate is first
        // requested.
        services.AddUpdateServices();
        services.AddSettingsServices();
        services.AddFeatureGating();
        services.AddSingleton<ILicensingService, LicensingService>();

        // Default executor provider, resolved from its keyed registration.
        services.AddSingleton<IExecutorProvider>(sp =>
            sp.GetRequiredKeyedService<IExecutorProvider>(DbType.Snowflake));

        // Feature-flag service for CLI command gating.
        services.AddTransient<Cli.Services.FeatureFlags.ICliFeatureFlagService, Cli.Services.FeatureFlags.CliFeatureFlagService>();

        // Built with default options and handed to the caller, who owns it. Disposable services it
        // creates, including transients resolved from the root, are held until it is disposed.
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// Registers the console, output writers, report writers, command services and the command
    /// types. isJsonMode selects between two parallel sets bound to identical service types, and
    /// the same collection is returned for chaining.
    /// </summary>
    private static IServiceCollection AddCliCommands(this IServiceCollection services, bool isJsonMode)
    {
        if (isJsonMode)
        {
            // In JSON mode the console writes to TextWriter.Null, so anything a command renders
            // through the injected IAnsiConsole is discarded.
            services.AddSingleton(AnsiConsole.Create(new AnsiConsoleSettings
            {
                Out = new AnsiConsoleOutput(TextWriter.Null)
            }));

            // The real envelope writer is bound only in JSON mode. The terminal branch binds a
            // no-op writer to the same interface, so callers can use it without checking the mode.
            services.AddSingleton<IJsonEnvelopeWriter, JsonEnvelopeWriter>();
        }
        else
        {
            // This factory runs on first resolution, not here. It returns the static
            // AnsiConsole.Console, so the width and dimension changes apply to that process-wide
            // console too.
            services.AddSingleton(_ =>
            {
                var console = AnsiConsole.Console;
                // The environment width is applied before the dimension check, so the check runs
                // against the adjusted console.
                ConsoleWidthFromEnvironment.ApplyIfSet(console);
                console.EnsureUsableDimensions();
                return console;
            });

            services.AddSingleton<IJsonEnvelopeWriter, NoopJsonEnvelopeWriter>();
        }

        // Transient bundle, so each command that takes it receives a new CommandDependencies
        // instance.
        services.AddTransient<CommandDependencies>();
        services.AddTransient<Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry.ICodeUnitTelemetryEmitterFactory, Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry.CodeUnitTelemetryEmitterFactory>();

        services.AddSingleton<Services.Connectivity.ISnowflakeProbeEndpointProvider, Services.Connectivity.SnowflakeProbeEndpointProvider>();
        services.AddSingleton<Services.Connectivity.INetworkConnectivityChecker, Services.Connectivity.NetworkConnectivityChecker>();

        // Both branches bind the same fifteen service types, one JSON and one terminal
        // implementation each. For example, a command resolving
        // IResultWriter<CodeDeploymentOptions, CodeDeploymentResult> gets JsonCodeDeploymentWriter
        // in JSON mode and CodeDeploymentWriter otherwise, with no mode check of its own.
        if (isJsonMode)
        {
            services.AddTransient<IResultWriter<CodeConversionOptions, Miberia.Common.Contracts.Controller.ControllerExecutionResult>, Console.Writers.Json.JsonCodeConversionWriter>();
            services.AddTransient<IResultWriter<CodeDeploymentOptions, CodeDeploymentResult>, Console.Writers.Json.JsonCodeDeploymentWriter>();
            services.AddTransient<IResultWriter<CodeExtractionOptions, CodeExtractionResult>, Console.Writers.Json.JsonCodeExtractionWriter>();
            services.AddTransient<IQueryResultWriter, Console.Writers.Json.JsonQueryResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.AddCommandResult>, Console.Writers.Json.JsonAddResultWriter>();
            services.AddTransient<ISimpleResultWriter<ResyncResult>, Console.Writers.Json.JsonResyncResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.CodeSyncResult>, Console.Writers.Json.JsonCodeSyncResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.CodeSyncContinueResult>, Console.Writers.Json.JsonCodeSyncContinueResultWriter>();
            services.AddTransient<IResultWriter<CloudDataMigrationOptions, CloudDataMigrationState>, Console.Writers.Json.JsonCloudDataMigrationWriter>();
            services.AddTransient<IResultWriter<CloudDataValidationOptions, CloudDataValidationState>, Console.Writers.Json.JsonCloudDataValidationWriter>();
            // The data doctor writers live under the Commands namespace rather than
            // Console.Writers, but they follow the same JSON and terminal split.
            services.AddTransient<Commands.Data.Doctor.IDoctorResultWriter, Commands.Data.Doctor.JsonDoctorWriter>();
            services.AddTransient<IResultWriter<TestSeedJobOptions, TestSeedJobResult>, Console.Writers.Json.JsonTestSeedWriter>();
            services.AddTransient<IResultWriter<TestCaptureOptions, TestGenerationResult>, Console.Writers.Json.JsonTestCaptureWriter>();
            services.AddTransient<IResultWriter<TestValidateOptions, TestGenerationResult>, Console.Writers.Json.JsonTestValidateWriter>();
            services.AddTransient<IResultWriter<TestEtlValidateOptions, TestGenerationResult>, Console.Writers.Json.JsonTestEtlValidateWriter>();
        }
        else
        {
            // Terminal counterparts, in the same order as the JSON list. A writer contract
            // registered in only one branch cannot be resolved in the other mode.
            services.AddTransient<IResultWriter<CodeConversionOptions, Miberia.Common.Contracts.Controller.ControllerExecutionResult>, Console.Writers.CodeConversionWriter>();
            services.AddTransient<IResultWriter<CodeDeploymentOptions, CodeDeploymentResult>, Console.Writers.CodeDeploymentWriter>();
            services.AddTransient<IResultWriter<CodeExtractionOptions, CodeExtractionResult>, Console.Writers.CodeExtractionWriter>();
            services.AddTransient<IQueryResultWriter, Console.Writers.QueryResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.AddCommandResult>, TerminalAddResultWriter>();
            services.AddTransient<ISimpleResultWriter<ResyncResult>, TerminalResyncResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.CodeSyncResult>, TerminalCodeSyncResultWriter>();
            services.AddTransient<ISimpleResultWriter<Commands.Code.CodeSyncContinueResult>, TerminalCodeSyncContinueResultWriter>();
            services.AddTransient<IResultWriter<CloudDataMigrationOptions, CloudDataMigrationState>, Console.Writers.CloudDataMigrationWriter>();
            services.AddTransient<IResultWriter<CloudDataValidationOptions, CloudDataValidationState>, Console.Writers.CloudDataValidationWriter>();
            services.AddTransient<Commands.Data.Doctor.IDoctorResultWriter, Commands.Data.Doctor.DoctorWriter>();
            services.AddTransient<IResultWriter<TestSeedJobOptions, TestSeedJobResult>, Console.Writers.TestSeedWriter>();
            services.AddTransient<IResultWriter<TestCaptureOptions, TestGenerationResult>, Console.Writers.TestCaptureWriter>();
            services.AddTransient<IResultWriter<TestValidateOptions, TestGenerationResult>, Console.Writers.TestValidateWriter>();
            services.AddTransient<IResultWriter<TestEtlValidateOptions, TestGenerationResult>, Console.Writers.TestEtlValidateWriter>();
        }

        // One display context, shared by every consumer for the provider's lifetime.
        services.AddSingleton<ConfigDisplayContext>();

        // TryAdd keeps any IFileSystem registered earlier, including one added by the core
        // services. Otherwise it binds the System.IO.Abstractions FileSystem wrapper.
        services.TryAddSingleton<IFileSystem, FileSystem>();
        // These two CSV report writers are registered by concrete type only, unlike the
        // interface-bound report and log writers that follow.
        services.AddTransient<Jobs.Services.Reports.CloudDataMigrationCsvReportWriter>();
        services.AddTransient<Jobs.Services.Reports.CloudDataValidationCsvReportWriter>();
        services.AddTransient<ICodeExtractionCsvReportWriter, CodeExtractionCsvReportWriter>();
        services.AddTransient<ICodeExtractionLogWriter, CodeExtractionLogWriter>();
        services.AddTransient<ICodeDeploymentCsvReportWriter, CodeDeploymentCsvReportWriter>();
        services.AddTransient<ICodeDeploymentLogWriter, CodeDeploymentLogWriter>();
        services.AddTransient<ICodeAddCsvReportWriter, CodeAddCsvReportWriter>();
        services.AddTransient<ICodeAddLogWriter, CodeAddLogWriter>();
        services.AddTransient<ITestValidateCsvReportWriter, TestValidateCsvReportWriter>();
        services.AddTransient<ITestValidateLogWriter, TestValidateLogWriter>();
        // The services from here to the handler chain are singletons: each is created on first
        // request and then shared by every command that takes it.
        services.AddSingleton<IIssuesService, IssuesService>();
        services.AddSingleton<ICodeSyncService, CodeSyncService>();
        services.AddSingleton<ICodeAdoptService, CodeAdoptService>();
        services.AddSingleton<ITopLevelCodeUnitsReportReader, TopLevelCodeUnitsReportReader>();
        services.AddSingleton<IAssessmentReportReader, AssessmentReportReader>();
        services.AddSingleton<IDataValidationConfigFileReader, DataValidationConfigFileReader>();
        services.AddSingleton<IConnectionResolver, ConnectionResolver>();
        services.AddSingleton<IProfileService, ProfileService>();
        services.AddSingleton<ISandboxInstanceService, SandboxInstanceService>();
        services.AddSingleton<ISandboxImageProcess, SandboxImageProcess>();
        services.AddSingleton<ISandboxImageService, SandboxImageService>();
        services.AddSingleton<ISourceDriverResolver, SourceDriverResolver>();
        services.AddSingleton<IFileSystemService, FileSystemService>();
        services.AddSingleton<ICodeAcceptService, CodeAcceptService>();
        services.AddSingleton<Jobs.Services.Etl.IEtlFileClassifier, Jobs.Services.Etl.EtlFileClassifier>();
        services.AddSingleton<Jobs.Services.Etl.IEtlCodeAddService, Jobs.Services.Etl.EtlCodeAddService>();
        services.AddSingleton<Jobs.Services.Etl.IEtlOutputPromotionService, Jobs.Services.Etl.EtlOutputPromotionService>();
        services.AddSingleton<Jobs.Services.Seldavex.ISeldavexOutputPromotionService, Jobs.Services.Seldavex.SeldavexOutputPromotionService>();
        services.AddSingleton<Jobs.Services.Etl.IEtlSchemaAlignmentService, Jobs.Services.Etl.EtlSchemaAlignmentService>();
        // CodeAdd source-handler handler chain
        services.AddSingleton<EtlCodeAddSourceHandler>();
        services.AddSingleton<PowerBiCodeAddSourceHandler>();
        services.AddSingleton<SqlCodeAddSourceHandler>();
        // The three source handlers above are registered only by concrete type, so a consumer has
        // to name each handler class. The classifier, ETL orchestrator and CodeAddService are
        // bound to interfaces.
        services.AddSingleton<ICodeAddSourceClassifier, CodeAddSourceClassifier>();
        services.AddSingleton<IEtlSourceHandlerOrchestrator, EtlSourceHandlerOrchestrator>();
        services.AddSingleton<ICodeAddService, CodeAddService>();
        services.AddSingleton<IConversionEngineService, ConversionEngineService>();
        services.AddSingleton<ITermsConditionsService, TermsConditionsService>();

        // Command classes are transient. Each resolution builds a new command with new transient
        // dependencies, while singleton services are shared among commands.
        services.AddTransient<Commands.Code.CodeConversionCommand>();
        services.AddTransient<AddCommand>();
        services.AddTransient<CodeDeployCommand>();
        services.AddTransient<CodeDeployAndCallCommand>();
        services.AddTransient<CodeExtractionCommand>();
        services.AddTransient<FindCommand>();
        services.AddTransient<Commands.Code.CodeAcceptCommand>();
        services.AddTransient<ResyncCommand>();
        services.AddTransient<WhereReferenceCommand>();
        services.AddTransient<Commands.Code.CodeSyncCommand>();
        services.AddTransient<CodeAdoptInventoryCommand>();
        services.AddTransient<CodeAdoptParamsCommand>();
        services.AddTransient<CodeAdoptReferencesCommand>();
        services.AddTransient<CodeAdoptMappingsCommand>();
        services.AddTransient<CodeAdoptWorkflowCommand>();
        services.AddTransient<CodeAdoptNamesCommand>();
        services.AddTransient<CodeAdoptStatusCommand>();
        // Data migration, orchestrator, worker, pause, resume, cancel and validation commands
        // follow. Each is transient, so no command instance is reused between resolutions.
        services.AddTransient<CreateDataMigrationWorkflowCommand>();
        services.AddTransient<DataMigrateStartCommand>();
        services.AddTransient<DataOrchestratorSetupCommand>();
        services.AddTransient<DataOrchestratorUpdateCommand>();
        services.AddTransient<DataMigrationStatusCommand>();
        services.AddTransient<GenerateDataMigrationConfigCommand>();
        services.AddTransient<Commands.Data.Doctor.DataDoctorCommand>();
        services.AddTransient<DataMigrateSchemaCommand>();
        services.AddTransient<ListDataMigrationWorkflowsCommand>();
        services.AddTransient<DataOrchestratorStartCommand>();
        services.AddTransient<DataOrchestratorStopCommand>();
        services.AddTransient<DataOrchestratorStatusCommand>();
        services.AddTransient<WorkerSetupCommand>();
        services.AddTransient<DataWorkerUpdateCommand>();
        services.AddTransient<DataWorkerStartCommand>();
        services.AddTransient<DataWorkerStopCommand>();
        services.AddTransient<DataWorkerStatusCommand>();
        services.AddTransient<Commands.Data.Worker.DataWorkerListCommand>();
        services.AddTransient<Commands.Data.Worker.WorkerGenerateConfigCommand>();
        // A status writer registered among the worker commands, transient like them and registered
        // by concrete type.
        services.AddTransient<SpcsServiceStatusWriter>();
        services.AddTransient<PauseDataMigrateCommand>();
        services.AddTransient<ResumeDataMigrateCommand>();
        services.AddTransient<CancelDataMigrateCommand>();
        services.AddTransient<PauseDataValidateCommand>();
        services.AddTransient<ResumeDataValidateCommand>();
        services.AddTransient<CancelDataValidateCommand>();
        services.AddTransient<GenerateDataValidationConfigCommand>();
        services.AddTransient<CreateDataValidationWorkflowCommand>();
        services.AddTransient<DataValidateStartCommand>();
        services.AddTransient<DataValidationStatusCommand>();
        services.AddTransient<ListDataValidationWorkflowsCommand>();
        services.AddTransient<RevalidateDataValidationWorkflowCommand>();
        services.AddTransient<McpServerCommand>();
        services.AddTransient<Snowflake.SnowConvert.Cli.Commands.DbtQuality.DbtQualityPassthroughCommand>();
        // Open generic registration: any closed DeprecatedAliasCommand<,> requested from the
        // container is built as a transient, with no separate line needed per alias.
        services.AddTransient(typeof(DeprecatedAliasCommand<,>));
        services.AddTransient<ProjectInitCommand>();
        services.AddTransient<ProjectInfoCommand>();
        services.AddTransient<ProjectStatusCommand>();
        services.AddTransient<ProjectStatusWriter>();
        services.AddTransient<ProjectDefaultsUnsetCommand>();
        services.AddTransient<ProjectDefaultsSetCommand>();
        // Four IDoctorCheck implementations share one contract. Resolving
        // IEnumerable<IDoctorCheck> yields all four in this order, starting with
        // MetadataDoctorCheck, while resolving a single IDoctorCheck returns only the last,
        // ConnectionConfigurationDoctorCheck.
        services.AddTransient<IDoctorCheck, MetadataDoctorCheck>();
        services.AddTransient<IDoctorCheck, DirectoryLayoutDoctorCheck>();
        services.AddTransient<IDoctorCheck, CodeUnitRegistryDoctorCheck>();
        services.AddTransient<IDoctorCheck, ConnectionConfigurationDoctorCheck>();
        services.AddTransient<ProjectDoctorAggregator>();
        services.AddTransient<ProjectDoctorWriter>();
        services.AddTransient<ProjectDoctorCommand>();
        services.AddTransient<InstallDoctorWriter>();
        services.AddTransient<InstallDoctorLocations>();
        services.AddTransient<InstallDoctorCommand>();
        services.AddTransient<ProfileCreateCommand>();
        services.AddTransient<ProfileListCommand>();
        services.AddTransient<ProfileShowCommand>();
        services.AddTransient<ProfileRemoveCommand>();
        services.AddTransient<ProfileSetDefaultCommand>();
        services.AddTransient<SandboxInstanceCreateCommand>();
        services.AddTransient<SandboxInstanceStartCommand>();
        services.AddTransient<SandboxInstanceListCommand>();
        services.AddTransient<SandboxInstancePauseCommand>();
        services.AddTransient<SandboxInstanceDeleteCommand>();
        services.AddTransient<SandboxInstanceSnapshotCommand>();
        services.AddTransient<SandboxInstanceQueryCommand>();
        services.AddTransient<SandboxInstanceProbeCommand>();
        services.AddTransient<SandboxInstancePackageCommand>();
        services.AddTransient<SandboxCatalogCommand>();
        services.AddTransient<SandboxImagesBuildCommand>();
        services.AddTransient<SandboxImagesListCommand>();
        services.AddTransient<SandboxImagesUploadCommand>();
        // Ten add-connection commands, one per source kind including the generic ETL command. Each
        // is matched below by a transient handler registered by concrete type.
        services.AddTransient<AddRedshiftConnectionCommand>();
        services.AddTransient<AddSqlServerConnectionCommand>();
        services.AddTransient<AddAzureSynapseConnectionCommand>();
        services.AddTransient<AddTeradataConnectionCommand>();
        services.AddTransient<AddOracleConnectionCommand>();
        services.AddTransient<AddPostgresqlConnectionCommand>();
        services.AddTransient<AddBigQueryConnectionCommand>();
        services.AddTransient<AddDb2ConnectionCommand>();
        services.AddTransient<AddInformaticaPmcmdConnectionCommand>();
        services.AddTransient<AddEtlConnectionCommand>();
        services.AddTransient<SetDefaultConnectionCommand>();
        services.AddTransient<ListConnectionCommand>();
        services.AddTransient<TestConnectionCommand>();
        services.AddTransient<RemoveConnectionCommand>();
        // Handlers are registered only by concrete type, one per add-connection command above and
        // in the same order, so none can be looked up through a shared interface.
        services.AddTransient<RedshiftCredentialsHandler>();
        services.AddTransient<SqlServerCredentialsHandler>();
        services.AddTransient<AzureSynapseCredentialsHandler>();
        services.AddTransient<TeradataCredentialsHandler>();
        services.AddTransient<OracleCredentialsHandler>();
        services.AddTransient<PostgresqlCredentialsHandler>();
        services.AddTransient<BigQueryCredentialsHandler>();
        services.AddTransient<Db2CredentialsHandler>();
        services.AddTransient<InformaticaPmcmdCredentialsHandler>();
        services.AddTransient<EtlConnectionHandler>();
        services.AddTransient<InstallLicenseCommand>();
        services.AddTransient<ObjectSelectorCommand>();
        services.AddTransient<TermsShowCommand>();
        services.AddTransient<TermsAcceptCommand>();
        services.AddTransient<SourceQueryCommand>();
        services.AddTransient<TestSeedCommand>();
        services.AddTransient<TestCaptureCommand>();
        services.AddTransient<TestValidateCommand>();
        services.AddTransient<TestEtlValidateCommand>();
        services.AddTransient<TestDoctorCommand>();
        services.AddTransient<TestLineageCommand>();
        // Lineage for the test commands is bound to the CSnakes-based runner.
        services.AddTransient<ILineageRunner, CSnakesLineageRunner>();
        // The BTEQ binary probe itself is a singleton, while the test doctor checks after it are
        // transient.
        services.AddSingleton<IBteqBinaryProbe, BteqBinaryProbe>();
        // Three ITestDoctorCheck registrations: binary probe, BTEQ setup and isolation doctor. A
        // consumer of IEnumerable<ITestDoctorCheck> receives them in that order, and a single
        // resolution yields only IsolationDoctorCheck.
        services.AddTransient<ITestDoctorCheck, BteqBinaryProbeCheck>();
        services.AddTransient<ITestDoctorCheck, BteqSetupCheck>();
        services.AddTransient<IIsolationDoctorRunner, CSnakesIsolationDoctorRunner>();
        services.AddTransient<ITestDoctorCheck, IsolationDoctorCheck>();
        services.AddTransient<TestDoctorAggregator>();
        services.AddTransient<TestDoctorWriter>();

        // Testbed synthetic SQL generation: fixture values come from the Faker-backed
        // generator, with the deterministic generator as its fallback.
        services.AddSingleton<ITestbedArtifactReader, TestbedArtifactReader>();
        // The lock-wait environment variable is read once, at registration time, and passed on as
        // a raw string. It is null when the variable is unset, and later changes to the
        // environment do not reach this provider.
        services.AddTestbed(Environment.GetEnvironmentVariable("SCAI_TESTBED_LOCK_WAIT_MS"));
        // TryAdd keeps an IScaiLogger that AddTestbed or any earlier call registered. Only when
        // none exists is one created, lazily, with the TESTBED name.
        services.TryAddSingleton<IScaiLogger>(_ => ScaiLogger.Init("TESTBED", null));
        services.AddSingleton<FakerValueRunner>();
        services.AddSingleton<DeterministicValueGenerator>();
        // The Faker runner and the deterministic generator are required and throw if missing. The
        // logger is fetched with GetService, which returns null instead of throwing when no
        // registration exists.
        services.AddSingleton<IValueGenerator>(sp => new FakerValueGenerator(
            sp.GetRequiredService<FakerValueRunner>(),
            sp.GetRequiredService<DeterministicValueGenerator>(),
            sp.GetService<IScaiLogger>()));
        services.AddTransient<TestbedInitCommand>();
        services.AddTransient<TestbedInspectBranchesCommand>();
        services.AddTransient<TestbedListUnsolvedCommand>();
        services.AddTransient<TestbedProposeEnrichmentsCommand>();
        services.AddTransient<TestbedValidateCommand>();
        services.AddTransient<TestbedCompileCommand>();
        services.AddTransient<TestbedGenerateCommand>();
        services.AddSingleton<ITestbedLoadService, TestbedLoadService>();
        services.AddTransient<TestbedLoadCommand>();
        // Fully qualified to pick the ObjectExclusion pattern registry, kept as one shared
        // instance.
        services.AddSingleton<Assessment.Services.ObjectExclusion.PatternRegistry>();

        // Assessment command dependencies
        services.AddSingleton<IListReaderService, CsvReaderService>();
        services.AddSingleton<IReportsReader, ReportsReader>();
        services.AddSingleton<IProjectFormatResolver, ProjectFormatResolver>();
        services.AddSingleton<IDuplicateDetectionService, DuplicateDetectionService>();
        services.AddSingleton<IObjectClassificationService, ObjectClassificationService>();
        services.AddSingleton<IDependencyAnalysisService, DependencyAnalysisService>();
        services.AddSingleton<IObjectExclusionService, ObjectExclusionService>();
        services.AddSingleton<IDynamicSqlAnalysisService, DynamicSqlAnalysisService>();
        // The graph builder keeps the options of one build, so each consumer gets its own.
        services.AddTransient(typeof(IRegistryGraphBuilder<>), typeof(RegistryGraphBuilder<>));
        services.AddSingleton<IWavesAnalysisService, WavesAnalysisService>();
        services.AddSingleton<IWavesQueryService, WavesQueryService>();
        services.AddSingleton<IUseCaseCandidatesService, UseCaseCandidatesService>();
        services.AddSingleton<IUseCaseAnchorsService, UseCaseAnchorsService>();
        services.AddSingleton<IUseCaseCatalogService, UseCaseCatalogService>();
        services.AddSingleton<IUseCasesRatingService, UseCasesRatingService>();
        services.AddSingleton<IWavePlanningService, WavePlanningService>();
        services.AddSingleton<IWaveCoverageService, WaveCoverageService>();
        services.AddSingleton<IAntiPatternCatalogProvider, AntiPatternCatalogProvider>();
        services.AddSingleton<IAntiPatternsService, AntiPatternsService>();
        services.AddSingleton<IEffortEstimateService, EffortEstimateService>();
        services.AddSingleton<IWorkloadInsightsService, WorkloadInsightsService>();
        services.AddSingleton<IDataLineageService, DataLineageService>();
        services.AddSingleton<IPowerBiExtractionService, Assessment.Services.PowerBi.PowerBiExtractionService>();
        services.AddSingleton<IPowerBiEnrichmentService, Assessment.Services.PowerBi.PowerBiEnrichmentService>();
        // The report service's contracts are bound here: a Python invoker and a headless-browser
        // PDF exporter, each a singleton.
        services.AddSingleton<IAssessmentReportPythonInvoker, AssessmentReportPythonInvoker>();
        services.AddSingleton<IAssessmentReportPdfExporter, HeadlessBrowserPdfExporter>();
        services.AddSingleton<IAssessmentReportService, AssessmentReportService>();
        services.AddSingleton<IIssueResourcesPathProvider, IssueResourcesPathProvider>();
        services.AddSingleton<IIssueSeverityLookupService, IssueSeverityLookupService>();
        services.AddSingleton<Assessment.Services.ConversionIssues.IIssueCatalog, Assessment.Services.ConversionIssues.IssueCatalog>();
        services.AddSingleton<IConversionIssuesService, ConversionIssuesService>();
        // SSIS building blocks, each bound to its interface as a singleton, followed by the SSIS
        // and Informatica assessment services and the ETL generate and platform services.
        services.AddSingleton<ISsisElementsCsvLoader, SsisElementsCsvLoader>();
        services.AddSingleton<ISsisIssuesCsvLoader, SsisIssuesCsvLoader>();
        services.AddSingleton<ISsisIssueAttacher, SsisIssueAttacher>();
        services.AddSingleton<ISsisComponentOrganizer, SsisComponentOrganizer>();
        services.AddSingleton<ISsisMetricsBuilder, SsisMetricsBuilder>();
        services.AddSingleton<ISsisJsonAssembler, SsisJsonAssembler>();
        services.AddSingleton<IDtsxSqlEnricher, DtsxSqlEnricher>();
        services.AddSingleton<ISsisPackageTracker, SsisPackageTracker>();
        services.AddSingleton<ISsisDagModelBuilder, SsisDagModelBuilder>();
        services.AddSingleton<IEtlAnalysisValidator, EtlAnalysisValidator>();
        services.AddSingleton<ISsisAssessmentService, SsisAssessmentService>();
        services.AddSingleton<IInformaticaAssessmentService, InformaticaAssessmentService>();
        services.AddSingleton<IEtlGenerateService, EtlGenerateService>();
        services.AddSingleton<IEtlPlatformResolver, EtlPlatformResolver>();

        // Assessment writers
        services.AddTransient<ISimpleResultWriter<ObjectExclusionResult>, TerminalObjectExclusionResultWriter>();
        services.AddTransient<ISimpleResultWriter<DynamicSqlAnalysisResult>, TerminalSqlDynamicGenerateResultWriter>();
        services.AddTransient<ISimpleResultWriter<SqlDynamicOccurrenceView>, TerminalSqlDynamicOccurrenceResultWriter>();
        services.AddTransient<ISimpleResultWriter<SqlDynamicFileView>, TerminalSqlDynamicFileResultWriter>();
        services.AddTransient<ISimpleResultWriter<SqlDynamicCodeUnitView>, TerminalSqlDynamicCodeUnitResultWriter>();
        services.AddTransient<ISimpleResultWriter<DynamicSqlAnalysisStats>, TerminalSqlDynamicStatsResultWriter>();
        services.AddTransient<ISimpleResultWriter<EtlGenerateOutput>, TerminalEtlGenerateResultWriter>();
        services.AddTransient<ISimpleResultWriter<Assessment.Models.Ssis.SsisPackage>, TerminalEtlPendingResultWriter>();
        services.AddTransient<ISimpleResultWriter<EtlSectionedText>, TerminalEtlSummaryResultWriter>();
        services.AddTransient<ISimpleResultWriter<SsisStats>, TerminalEtlStatsResultWriter>();
        services.AddTransient<ISimpleResultWriter<Assessment.Models.Informatica.InformaticaWorkflow>, TerminalInformaticaPendingResultWriter>();
        services.AddTransient<ISimpleResultWriter<InformaticaStats>, TerminalInformaticaStatsResultWriter>();

        // Assessment command classes, transient like the other commands.
        services.AddTransient<ObjectExclusionCommand>();
        services.AddTransient<SqlDynamicGenerateCommand>();
        services.AddTransient<SqlDynamicUpdateCommand>();
        services.AddTransient<SqlDynamicShowCommand>();
        services.AddTransient<SqlDynamicShowFileCommand>();
        services.AddTransient<SqlDynamicShowCodeUnitCommand>();
        services.AddTransient<SqlDynamicStatsCommand>();
        services.AddTransient<WavesCommand>();
        services.AddTransient<WavesQueryCommand>();
        services.AddTransient<WavesCandidatesCommand>();
        services.AddTransient<WavesAnchorsCommand>();
        services.AddTransient<WavesCatalogCommand>();
        services.AddTransient<WavesUseCasesCommand>();
        services.AddTransient<WavesPlanCommand>();
        services.AddTransient<WavesCoverageCommand>();
        services.AddTransient<WavesClusterCommand>();
        services.AddTransient<AntiPatternsCommand>();
        services.AddTransient<EffortEstimateCommand>();
        services.AddTransient<ConversionIssuesCommand>();
        services.AddTransient<DataLineageCommand>();
        services.AddTransient<PowerBiExtractCommand>();
        services.AddTransient<PowerBiEnrichCommand>();
        services.AddTransient<WorkloadInsightsCommand>();
        services.AddTransient<AssessmentReportCommand>();
        services.AddTransient<EtlGenerateCommand>();
        services.AddTransient<EtlPendingCommand>();
        services.AddTransient<EtlUpdateCommand>();
        services.AddTransient<EtlScanPackageCommand>();
        services.AddTransient<EtlSummaryCommand>();
        services.AddTransient<EtlStatsCommand>();
        services.AddTransient<EtlAiSummaryCommand>();
        services.AddTransient<LogsCommand>();
        // update command and versions (version-inspection) commands
        services.AddTransient<UpdateCommand>();
        services.AddTransient<VersionsCommand>();
        services.AddTransient<VersionsRemoveCommand>();
        // SCAI local settings commands
        services.AddTransient<SettingsListCommand>();
        services.AddTransient<SettingsGetCommand>();
        services.AddTransient<SettingsSetCommand>();
        services.AddTransient<SettingsUnsetCommand>();

        // Project evolution steps and the command interceptor that applies them.
        services.AddTransient<IProjectEvolutionStep, DefaultsToLocalEvolutionStep>();
        // The interceptor is one shared singleton under ICommandInterceptor, while the evolution
        // step above is transient. DefaultsToLocalEvolutionStep is the only IProjectEvolutionStep
        // registered here.
        services.AddSingleton<ICommandInterceptor, ProjectEvolutionInterceptor>();

        // Returns the same collection so the caller can chain further registrations.
        return services;
    }

    /// <summary>
    /// Registers version info provider services.
    /// </summary>
    /// <param name="services">The service collection to configure.</param>
    /// <returns>The configured service collection.</returns>
    private static IServiceCollection AddVersionInfoProvider(this IServiceCollection services)
    {
        // Container-managed singleton. AddTelemetryServices creates its own VersionInfoProvider
        // directly, because the container is not built yet when the tags are computed.
        services.AddSingleton<IVersionInfoProvider, VersionInfoProvider>();
        return services;
    }

    /// <summary>
    /// Registers the Python library version provider service.
    /// </summary>
    /// <param name="services">The service collection to configure.</param>
    /// <returns>The configured service collection.</returns>
    private static IServiceCollection AddPythonLibVersionProvider(this IServiceCollection services)
    {
        // One Python library version provider, shared for the provider's lifetime.
        services.AddSingleton<IPythonLibVersionProvider, PythonLibVersionProvider>();
        return services;
    }

    /// <summary>
    /// Configures Serilog logging integration with the Microsoft.Extensions.Logging framework.
    /// </summary>
    /// <param name="services">The service collection to configure.</param>
    /// <param name="logger">The Serilog logger instance to use.</param>
    /// <returns>The configured service collection.</returns>
    private static IServiceCollection AddSerilogLogging(this IServiceCollection services, Serilog.ILogger logger)
    {
        // Routes Microsoft.Extensions.Logging output, including every ILogger<T> injected into
        // services, to the Serilog logger passed in.
        services.AddLogging(loggingBuilder =>
            loggingBuilder.AddSerilog(logger));
        // Adds a non-generic Microsoft ILogger with the DefaultLoggerCategory name. The logger
        // factory is asked for it only when this logger is first requested.
        services.AddSingleton(serviceProvider => serviceProvider.GetRequiredService<ILoggerFactory>().CreateLogger(DefaultLoggerCategory));
        return services;
    }

    /// <summary>
    /// Configures telemetry services including the Snowflake telemetry connection, telemetry client, and telemetry service.
    /// The telemetry client stores events locally in the user's config directory before upload.
    /// Telemetry service implements the ITelemetryService interface.
    /// </summary>
    /// <param name="services">The service collection to configure.</param>
    /// <param name="options">Startup options containing session ID and instrumentation key.</param>
    /// <param name="configuration">Licensing configuration containing telemetry API URL.</param>
    /// <param name="globalOptions">Global CLI options supplying caller and session tags.</param>
    /// <param name="snowflakeTelemetryConnection">When null, <see cref="Miberia.Common.TelemetryMonitor.Auth.SnowflakeTelemetryConnection"/> is registered.</param>
    /// <param name="telemetryUploader">Optional telemetry uploader handed to the telemetry client.</param>
    /// <returns>The configured service collection.</returns>
    private static IServiceCollection AddTelemetryServices(
        this IServiceCollection services,
        StartupOptions options,
        LicensingConfiguration configuration,
        GlobalOptions globalOptions,
        ISnowflakeTelemetryConnection? snowflakeTelemetryConnection = null,
        ITelemetryUploader? telemetryUploader = null)
    {
        // Use the injected connection when given, otherwise the standard telemetry connection.
        // This connection is required to report SCAI tool's internal telemetry (not for SnowConvert issue telemetry).
        if (snowflakeTelemetryConnection is not null)
        {
            // An injected connection is registered as a ready instance under
            // ISnowflakeTelemetryConnection, the declared type of the parameter.
            services.AddSingleton(snowflakeTelemetryConnection);
        }
        else
        {
            // Without an injected connection, the container builds SnowflakeTelemetryConnection
            // itself on first request.
            services.AddSingleton<ISnowflakeTelemetryConnection, SnowflakeTelemetryConnection>();
        }

        // Interactive browser login lock (file-based, cross-process).
        services.AddSingleton<IInteractiveLoginLock>(p => new FileInteractiveLoginLock(
            Path.Combine(Jobs.Infrastructure.Utils.EnvironmentUtils.GetScaiConfigDirectory(
                p.GetRequiredService<Jobs.Services.IHomeDirectoryProvider>()), "locks"),
            p.GetRequiredService<ILogger<FileInteractiveLoginLock>>()));

        // This client is required to report SCAI tool's internal telemetry (not for SnowConvert issue telemetry).
        services.AddSingleton<ITelemetryClient>(p =>
        {
            // Persist telemetry events only in the user's config directory.
            var localStoragePath = Path.Combine(
                EnvironmentUtils.GetScaiConfigDirectory(p.GetRequiredService<Jobs.Services.IHomeDirectoryProvider>()),
                "telemetry.db");
            // Called with the full telemetry.db file path, before the client is built with that
            // same path as its local storage.
            EnvironmentUtils.EnsureDirectoryExists(localStoragePath);

            // The configuration combines the product name, the startup instrumentation key and the
            // licensing telemetry URL. A null uploader is passed through as given when the caller
            // supplied none.
            var telemetryConfiguration = new TelemetryConfiguration(
                ProductName,
                options.InstrumentationKey,
                configuration.TelemetryApiUrl)
            {
                Uploader = telemetryUploader,
                PathForLocalStorage = localStoragePath
            };

            // The client gets the startup session ID, the same one the telemetry service receives
            // below.
            return new TelemetryClient(
                options.SessionId,
                telemetryConfiguration);
        });

        // The container is not built yet, so a separate VersionInfoProvider is created directly.
        // The versions are read once, here, and fixed in the tags.
        var versionInfo = new VersionInfoProvider().GetVersionInfo();
        // Four tags are always present. With CortexSessionId and PluginVersion both null, the
        // dictionary holds appType, appVersion, engineVersion and appCaller; setting both adds
        // cortexSessionId and pluginVersion for six entries.
        var commonTags = new Dictionary<string, string>
        {
            ["appType"] = AppType,
            [AppVersionTag] = versionInfo.AppVersion,
            [EngineVersionTag] = versionInfo.SqlConversionCoreVersion,
            [AppCallerTag] = globalOptions.Caller,
        };

        if (globalOptions.CortexSessionId is not null)
        {
            commonTags[CortexSessionIdTag] = globalOptions.CortexSessionId;
        }

        if (globalOptions.PluginVersion is not null)
        {
            commonTags[PluginVersionTag] = globalOptions.PluginVersion;
        }

        // The tag dictionary built above is captured by this lambda. It is passed to
        // TelemetryService on first request, together with the session ID and the registered
        // telemetry client.
        services.AddSingleton<ITelemetryService>(p => new TelemetryService(
            options.SessionId,
            p.GetRequiredService<ITelemetryClient>(),
            commonTags));

        return services;
    }

    /// <summary>
    /// Registers update-related services, including settings persistence, channel resolution,
    /// local and remote version discovery, and the <see cref="IUpdateNotificationWriter"/>.
    /// </summary>
    /// <param name="services">The service collection to register into.</param>
    /// <returns>The same service collection, for chaining.</returns>
    private static IServiceCollection AddUpdateServices(this IServiceCollection services)
    {
        // User settings persistence + defaults
        services.AddSingleton<IScaiSettingsService, ScaiSettingsService>();
        // Update policy and channel resolution.
        services.AddSingleton<IAutoUpdatePolicy, AutoUpdatePolicy>();
        // The channel resolver is also what AddFeatureGating reads the gate channel from.
        services.AddSingleton<IChannelResolver, ChannelResolver>();
        // ApplicationUpdateService is registered once by concrete type and then forwarded to two
        // interfaces, so both resolve to the same instance. Binding each interface to the class
        // directly would create two separate singletons.
        services.AddSingleton<ApplicationUpdateService>();
        services.AddSingleton<IApplicationUpdateService>(sp =>
            sp.GetRequiredService<ApplicationUpdateService>());
        services.AddSingleton<IUpdateChannelUrlProvider>(sp =>
            sp.GetRequiredService<ApplicationUpdateService>());
        services.AddSingleton<IMigrationPluginBranchSync, MigrationPluginBranchSync>();
        services.AddSingleton<IUpdateNotificationWriter, UpdateNotificationWriter>();

        // Local version discovery
        services.AddSingleton<IInstallLocationDetector, InstallLocationDetector>();
        services.AddSingleton<IScaiInstanceRegistry, ScaiInstanceRegistry>();
        services.AddSingleton<ILocalVersionService, LocalVersionService>();

        // Remote version retrieval
        services.AddSingleton<IRemoteVersionCatalog, RemoteVersionCatalog>();
        services.AddSingleton<IArtifactNameResolver, ArtifactNameResolver>();
        return services;
    }

    /// <summary>
    /// Registers the client-side feature gate. Its channel comes from
    /// <see cref="IChannelResolver"/> and defaults to <see cref="Channel.Stable"/> when none is resolved.
    /// </summary>
    /// <param name="services">The service collection to register into.</param>
    /// <returns>The same service collection, for chaining.</returns>
    private static IServiceCollection AddFeatureGating(this IServiceCollection services)
    {
        // The gate's channel is resolved once, when the gate is first requested. A null channel
        // falls back to Channel.Stable, and later channel changes do not affect the existing gate.
        services.AddSingleton<IFeatureGate>(sp =>
            new FeatureGate(sp.GetRequiredService<IChannelResolver>().ResolveGateChannel().Value ?? Channel.Stable));
        return services;
    }

    /// <summary>
    /// Registers the SCAI setting descriptors (one per tunable setting) and the settings registry
    /// through which they are read.
    /// </summary>
    internal static IServiceCollection AddSettingsServices(this IServiceCollection services)
    {
        // The setting catalog: one descriptor per tunable.
        services.AddSingleton<SettingDescriptor, AutoUpdateSetting>();
        // Each tunable is a separate SettingDescriptor registration. An
        // IEnumerable<SettingDescriptor> consumer sees AutoUpdateSetting then ChannelSetting, and
        // a single SettingDescriptor request yields only the last, ChannelSetting.
        services.AddSingleton<SettingDescriptor, ChannelSetting>();

        // The registry: the only thing handlers/docs/validation read the catalog through.
        services.AddSingleton<SettingsRegistry>();
        // This helper is internal, unlike the private helpers above, so code elsewhere in the
        // assembly can call it on another collection.
        return services;
    }
}
