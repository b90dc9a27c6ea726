/*
 * Runs a test seed job by filling in the hooks of the base job orchestrator: it derives
 * start-state flags from the options and turns the same options into SeedOptions for the seed
 * service. StartJobAsync first requires a project root. It may open a SQL Server source connection
 * for the seeder, then runs the seeder, and only after a successful seed calls
 * ValidationDatabasePatcher for the validation database. The seeder's counts are copied into
 * TestSeedJobResult, and failures go through SetLastErrorAndThrow with an error code. Telemetry
 * gets option-derived flags at start and the seeder's flat counts on completion.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.TestGen;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGen;

/// <summary>
/// Orchestrates the execution of Test Seed generation jobs.
/// This class extracts TestSeed-specific logic from the Frontend operation layer.
/// </summary>
public class TestSeedOrchestrator : JobOrchestratorBase<TestSeedJobOptions, TestSeedJobResult, TestSeedJobStateData>, ITestSeedOrchestrator
{
    private readonly IProjectService projectService;
    private readonly ITestSeedService seedService;
    private readonly ValidationDatabasePatcher validationDatabasePatcher;
    private readonly IDatabaseOperationsFactory dbOperationsFactory;
    /// <summary>
    /// The same nullable logger handed to the base, kept here so the source runner and its warning
    /// can use it.
    /// </summary>
    private readonly ILogger? seedLogger;

    /// <summary>
    /// Creates a <see cref="TestSeedOrchestrator"/> with the given dependencies.
    /// </summary>
    public TestSeedOrchestrator(
        IJobManager<TestSeedJobResult, TestSeedJobStateData> jobManager,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        IProjectService projectService,
        ITestSeedService testSeedService,
        ValidationDatabasePatcher validationDatabasePatcher,
        IDatabaseOperationsFactory dbOperationsFactory,
        ILogger<TestSeedOrchestrator>? logger = null)
        : base(jobManager, credentialsManager, telemetryService, logger)
    {
        this.projectService = projectService;
        seedService = testSeedService;
        this.validationDatabasePatcher = validationDatabasePatcher;
        this.dbOperationsFactory = dbOperationsFactory;
        seedLogger = logger;
    }

    /// <summary>
    /// Ledger-mode source connections only: opens the source connection so the seeder's deployment lookups
    /// can run against it. Every other source, or a missing connection, returns null. An open failure logs a
    /// warning and degrades to seeding without the fields those lookups supply rather than failing seeding.
    /// </summary>
    private async Task<ISourceQueryRunner?> CreateSourceQueryRunnerAsync(TestSeedJobOptions options, CancellationToken cancellationToken)
    {
        // Both conditions must hold to get a runner; a non-SQL Server type or a blank connection
        // id means seeding runs with no source lookups.
        if (options.DatabaseType != DbType.SqlServer || string.IsNullOrWhiteSpace(options.SourceConnectionId))
        {
            return null;
        }

        try
        {
            // The stored credentials are looked up by connection id together with the database
            // type.
            var cs = await CredentialsManager.LoadConnectionStringAsync(
                new Jobs.Services.Credentials.Models.QualifiedCredentialsId
                {
                    Id = options.SourceConnectionId,
                    DbType = options.DatabaseType,
                });
            // A blank connection string is treated like a missing connection: null, not an error.
            if (string.IsNullOrWhiteSpace(cs))
            {
                return null;
            }

            // NullLogger stands in when no logger was injected, so the runner always receives a
            // logger.
            return new SeedSourceQueryRunner(
                dbOperationsFactory.CreateSourceOperations(options.DatabaseType, cs, cancellationToken),
                seedLogger ?? NullLogger.Instance);
        }
        catch (Exception ex) // intentional: a connection failure must never fail seeding
        {
            seedLogger?.LogWarning(
                ex,
                "Could not open the source connection for the seeder's deployment lookups; seeding without the " +
                "fields they supply (e.g. folder/project/package_store)");
            return null;
        }
    }
    /// <summary>
    /// Job kind name handed to the base orchestrator for this job type.
    /// </summary>
    public override string JobType => "TestSeed";

    public override TestSeedJobStateData CreateInitialState(TestSeedJobOptions options)
    {
        // Only flags and counts are kept, not the option values; for example, a Where of "  "
        // gives HasWhereFilter false.
        return new TestSeedJobStateData
        {
            MaxCases = options.MaxCases,
            HasExecutionLog = !string.IsNullOrWhiteSpace(options.ExecutionLogFilePath),
            Append = options.Append,
            HasWhereFilter = !string.IsNullOrWhiteSpace(options.Where),
            BindingsSourceCount = options.BindingsSources.Length,
            HasBindingWrappers = options.SourceBindingWrappers.Length > 0,
            HasDatabaseBindings = !string.IsNullOrWhiteSpace(options.DatabaseBindingsPath)
        };
    }

    protected override void OnInitializeTelemetryServiceTags(
        string migrationProjectId,
        JobContext<TestSeedJobStateData> jobContext,
        TestSeedJobOptions options)
    {
        // Indexer assignment, so a databaseType tag already in CommonTags is overwritten rather
        // than duplicated.
        TelemetryService.CommonTags["databaseType"] = options.DatabaseType.ToString();
    }

    protected override async Task<TestSeedJobResult> StartJobAsync(
        TestSeedJobOptions options,
        JobContext<TestSeedJobStateData> jobContext)
    {
        // The project root anchors both the seed output and the later validation-database patch.
        var maybeProjectRoot = projectService.FindProjectRoot();
        if (maybeProjectRoot == null)
        {
            // Error PRJ0013 is recorded on the job context when no project root can be found.
            SetLastErrorAndThrow(jobContext, Result.CreateError("PRJ0013"));
        }

        // Guard above throws; explicit null-check silences the compiler warning.
        var projectRoot = maybeProjectRoot ?? throw new InvalidOperationException(
            "Expected non-null project root; SetLastErrorAndThrow above throws if null");

        // The language string is the enum name in lower case, e.g. SqlServer becomes "sqlserver";
        // a null execution log path becomes an empty string and a null EtlTarget becomes
        // "dbt_cloud".
        var config = new SeedOptions
        {
            Language = options.DatabaseType.ToString().ToLower(),
            ExecutionLogFilePath = options.ExecutionLogFilePath ?? string.Empty,
            ProjectRoot = projectRoot,
            MaxCases = options.MaxCases,
            Append = options.Append,
            CsvQueryColumnName = options.LogColumnName,
            Where = options.Where,
            BindingsSources = options.BindingsSources,
            BindingsArgs = options.BindingsArgs,
            SourceBindingWrappers = options.SourceBindingWrappers,
            SourceQueryRunner = await CreateSourceQueryRunnerAsync(options, jobContext.CancellationToken),
            TargetDatabase = options.ValidationDatabase,
            EtlTarget = options.EtlTarget ?? "dbt_cloud",
        };

        // A failed seed is signalled by Success being false, handled in the else branch, rather
        // than by an exception.
        var seedResult = await seedService.ExecuteAsync(config);

        if (seedResult.Success)
        {
            // The patch runs only after a successful seed; if it fails, the job fails even though
            // the seed files have already been written.
            var patchResult = validationDatabasePatcher.PatchIfMissing(projectRoot, options.ValidationDatabase);
            if (!patchResult.Ok)
            {
                SetLastErrorAndThrow(jobContext, patchResult.Error!);
            }

            // Most fields copy the seeder result one to one; not-testable units are mapped to
            // TestSeedNotTestableUnit, and TelemetryCounts feeds the completion payload.
            return new TestSeedJobResult
            {
                Success = true,
                TotalExecutionsFound = seedResult.TotalExecutionsFound,
                TestFilesCreated = seedResult.TestFilesCreated,
                StubFilesCreated = seedResult.StubFilesCreated,
                NotTestableCount = seedResult.NotTestableFilesCreated,
                NotTestableUnits = seedResult.NotTestableUnits
                    .Select(unit => new TestSeedNotTestableUnit { Name = unit.Name, Reason = unit.Reason })
                    .ToList(),
                TotalTestCases = seedResult.TotalTestCases,
                SeedErrors = seedResult.Errors,
                UnmatchedProcedures = seedResult.UnmatchedCodeUnits,
                UnparsedStatementCount = seedResult.UnparsedStatementCount,
                SkippedCodeUnits = seedResult.SkippedCodeUnits,
                EtlTestFilesCreated = seedResult.EtlStubFilesCreated,
                EtlSkippedCount = seedResult.EtlSkippedCount,
                EtlSkipReasons = seedResult.EtlSkipReasons,
                UnresolvedBindings = seedResult.UnresolvedBindings,
                MissingBindingArgs = seedResult.MissingBindingArgs,
                MissingFixtures = seedResult.MissingFixtures,
                UnreadableScripts = seedResult.UnreadableScripts,
                HoistedBindingCount = seedResult.HoistedBindingCount,
                TelemetryCounts = SeedCounts.From(seedResult),
            };
        }
        else
        {
            // All seeder errors are joined into one details value, e.g. errors "a" and "b" give
            // "a; b", under code TST0002.
            SetLastErrorAndThrow(jobContext, Result.CreateError("TST0002", ("details", string.Join("; ", seedResult.Errors))));
        }

        // This gives the compiler a return on the path that ends in SetLastErrorAndThrow in the
        // else branch.
        return null;
    }

    protected override object? GetTelemetryJobInitialStatePayload(JobContext<TestSeedJobStateData> jobContext)
    {
        var data = jobContext.State.Data;
        // Six of the state fields are sent; HasDatabaseBindings is kept in state but not included
        // in this payload.
        return new
        {
            MaxCases = data.MaxCases,
            HasExecutionLog = data.HasExecutionLog,
            Append = data.Append,
            HasWhereFilter = data.HasWhereFilter,
            BindingsSourceCount = data.BindingsSourceCount,
            HasBindingWrappers = data.HasBindingWrappers
        };
    }

    protected override object? GetTelemetryJobCompletedStatePayload(TestSeedJobResult result)
    {
        // Only the seeder counts built by SeedCounts.From are reported on completion, not the
        // lists of errors or names.
        return new
        {
            // Flat seeder counts, the same numbers the seeder reports for the run.
            Counts = result.TelemetryCounts,
        };
    }
}
