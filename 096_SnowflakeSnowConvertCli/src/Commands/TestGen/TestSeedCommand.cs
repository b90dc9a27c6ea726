/*
 * Turns the test-seed command's settings into TestSeedJobOptions and shows the job's progress.
 * PrepareExecutionAsync only runs the source-binding preflight check on the project. BuildOptions
 * validates the settings, returning the first failure it finds. It resolves the bindings file
 * path, a canonical ETL target, an execution log path and a database type. ProcessStateChanged
 * sends each state's percentage and escaped message to the progress display.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Testing;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testing.Seed.Etl.Targets;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

public class TestSeedCommand : JobCommandBase<TestSeedJobOptions, TestSeedJobStateData, TestSeedJobResult, TestSeedSettings>
{
    private readonly IDatabaseBindingsFileReader databaseBindingsFileReader;
    private readonly IFileSystemService fileSystem;

    protected override IReadOnlySet<SourceDialect> SupportedLanguages =>
        DatabaseCapabilities.TestGenerationDialects;

    protected override string UnsupportedLanguageError => "TST0003";

    /// <summary>
    /// Source authentication is needed when a source connection is given explicitly, or when
    /// ExternalSourceOptIn.ReplacesSource reports false for the project root.
    /// </summary>
    protected override bool RequiresSourceAuthentication(TestSeedSettings settings) =>
        !string.IsNullOrEmpty(settings.SourceConnection) || !ExternalSourceOptIn.ReplacesSource(ProjectRoot);

    protected override Task<Result> PrepareExecutionAsync(TestSeedSettings settings)
    {
        // Like restore/test-data/compare, the source database comes only from a source: binding in
        // database-bindings.json.
        return Task.FromResult(SourceBindingsPreflight.Check(ProjectService, ProjectRoot));
    }

    public TestSeedCommand(
        ITestSeedOrchestrator orchestrator,
        IResultWriter<TestSeedJobOptions, TestSeedJobResult> writer,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        IFileSystemService fileSystem,
        CommandDependencies dependencies
    ) : base(orchestrator, writer, dependencies)
    {
        DriverResolver = driverResolver;
        DriverLoaderCache = driverLoaderCache;
        this.databaseBindingsFileReader = databaseBindingsFileReader;
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure returns immediately: TST0005, then
    /// the bindings path error, TST0013, TST0018 and finally TST0003.
    /// </summary>
    protected override Result<TestSeedJobOptions> BuildOptions(TestSeedSettings settings)
    {
        // Bindings arguments require at least one bindings source.
        if (settings.BindingsArgs.Length > 0 && settings.BindingsSources.Length == 0)
        {
            // For example, two bindings arguments with an empty BindingsSources array fail here
            // before the bindings file is looked at.
            return Result<TestSeedJobOptions>.Failure("TST0005");
        }

        var bindingsFileResult = DatabaseBindingsPreflight.ResolvePath(
            databaseBindingsFileReader,
            settings.DatabaseBindings,
            DeployTarget.Source,
            ProjectRoot);
        if (!bindingsFileResult.Ok)
        {
            return Result<TestSeedJobOptions>.Failure(bindingsFileResult.Error!);
        }

        // No ETL target given means the default ("dbt_cloud"); a given one must be a known target.
        var rawEtlTarget = settings.EtlTarget?.Trim();
        // Trimming turns a whitespace-only or missing value into the default. Canonicalize yields
        // null for an unknown name, which leads to TST0013.
        var etlTarget = string.IsNullOrEmpty(rawEtlTarget)
            ? "dbt_cloud"
            : EtlSeedTargets.Canonicalize(rawEtlTarget);
        if (etlTarget is null)
        {
            // The error carries the rejected raw value, the comma-joined list of known target
            // names and the default, so the message can show all three.
            return Result<TestSeedJobOptions>.Failure(
                "TST0013",
                ("EtlTarget", rawEtlTarget!),
                ("EtlTargets", string.Join(", ", EtlSeedTargets.Names)),
                ("DefaultEtlTarget", "dbt_cloud"));
        }

        // A non-blank --execution-log cannot be combined with --no-execution-log.
        var executionLogFilePath = string.IsNullOrWhiteSpace(settings.ExecutionLog)
            ? null
            : settings.ExecutionLog;
        // A whitespace-only --execution-log was already turned into null above, so only a real
        // path conflicts with --no-execution-log.
        if (executionLogFilePath is not null && settings.NoExecutionLog)
        {
            return Result<TestSeedJobOptions>.Failure("TST0018");
        }

        // No explicit --execution-log and no --no-execution-log: seed from the synthetic execution log
        // the testbed phase left in the project, if one is found.
        if (executionLogFilePath is null && !settings.NoExecutionLog)
        {
            // Discover may find nothing, in which case ExecutionLogFilePath stays null in the
            // options. The information message is logged only when a log is found.
            executionLogFilePath = new TestbedExecutionLogResolver(fileSystem)
                .Discover(ProjectRoot);
            if (executionLogFilePath is not null)
            {
                Logger.LogInformation(
                    "No --execution-log provided; seeding from the synthetic execution log at {ExecutionLogPath}.",
                    executionLogFilePath);
            }
        }

        // DB type comes from the resolved source connection, else the project's sourceDialect;
        // TST0003 if none resolve.
        var dbType = HasResolvedSourceConnection
            ? ResolvedSourceDbType
            : ProjectMetadata?.SourceDialect.ToDbType();
        // This is reached when no source connection was resolved and the project's dialect has no
        // database type mapping.
        if (dbType is null)
        {
            return Result<TestSeedJobOptions>.Failure("TST0003");
        }

        // ValidationDatabase is null when no Snowflake credentials were resolved.
        // SourceConnectionId is set only alongside a resolved source connection, the same
        // condition that chose dbType.
        var options = new TestSeedJobOptions
        {
            DatabaseType = dbType.Value,
            ExecutionLogFilePath = executionLogFilePath,
            MaxCases = settings.MaxCases,
            Append = settings.Append,
            LogColumnName = settings.LogColumnName,
            Where = settings.Where,
            BindingsSources = settings.BindingsSources,
            BindingsArgs = settings.BindingsArgs,
            SourceBindingWrappers = settings.SourceBindingWrappers,
            DatabaseBindingsPath = bindingsFileResult.Data,
            ValidationDatabase = ResolvedSnowflakeCredentials?.Database,
            SourceConnectionId = HasResolvedSourceConnection ? ResolvedSourceConnectionId : null,
            EtlTarget = etlTarget
        };

        return Result<TestSeedJobOptions>.Success(options);
    }

    protected override void ProcessStateChanged(JobState<TestSeedJobStateData> state)
    {
        var percentage = state.Percentage;
        // The message is escaped so that square brackets in job messages are not read as Spectre
        // markup; a null message passes through as null.
        var message = state.Message is { } msg ? Markup.Escape(msg) : null;
        UpdateProgress(percentage, message);
    }
}
