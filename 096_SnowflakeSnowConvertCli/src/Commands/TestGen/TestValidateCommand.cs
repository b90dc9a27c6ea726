/*
 * Turns validate settings into TestValidateOptions and runs them through the shared
 * test-generation base, then shows the per-case results and writes reports. BuildOptions runs its
 * checks in a fixed order and returns on the first failure: schema-only conflicts, the bindings
 * path, --only-cases, the recovery value, then recovery against strategy. It stores the built
 * options in _currentOptions, and WriteTestValidateReports hands them to the log writer after the
 * job. If BuildOptions never succeeded, no reports are written. HandleJobResult turns failed or
 * errored cases, or a user-facing error, into exit code 1.
 */
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Command for validating procedures in the validation environment.
/// </summary>
public class TestValidateCommand : TestGenerationCommandBase<TestValidateOptions, TestValidateSettings>
{
    /// <summary>
    /// Writes the CSV report under the project's reports directory.
    /// </summary>
    private readonly ITestValidateCsvReportWriter _csvReportWriter;
    /// <summary>
    /// Writes the run log under the logs directory. It is given both the result and the options
    /// that produced it.
    /// </summary>
    private readonly ITestValidateLogWriter _logWriter;
    /// <summary>
    /// Null until BuildOptions succeeds. It is read only when the reports are written after the job
    /// finishes.
    /// </summary>
    private TestValidateOptions? _currentOptions;

    protected override bool RequiresSourceBindings => false;
    protected override string ProgressLabel => "Validating procedures";
    protected override string ProgressVerb => "validated";

    public TestValidateCommand(
        ITestGenerationOrchestrator orchestrator,
        IResultWriter<TestValidateOptions, TestGenerationResult> writer,
        ICodeUnitRegistryProvider registryProvider,
        ITestValidateCsvReportWriter csvReportWriter,
        ITestValidateLogWriter logWriter,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        IPlatformUtils platformUtils,
        CommandDependencies dependencies)
        : base(orchestrator, writer, registryProvider, driverResolver, driverLoaderCache, databaseBindingsFileReader, platformUtils, dependencies)
    {
        _csvReportWriter = csvReportWriter;
        _logWriter = logWriter;
    }

    protected override Result<TestValidateOptions> BuildOptions(TestValidateSettings settings)
    {
        // Conflicts are checked only under --schema-only. With --where and --workers given,
        // TST0019 carries "--where, --workers".
        if (settings.SchemaOnly &&
            SchemaOnlyConflicts(settings) is { Count: > 0 } conflictingFlags)
        {
            return Result<TestValidateOptions>.Failure(Result.CreateError(
                "TST0019",
                ("Flags", string.Join(", ", conflictingFlags))));
        }

        // Same shape as `scai code deploy --database-bindings`: the path goes through as given,
        // the orchestrator resolves it against the project root. Skipped under --schema-only,
        // which exits before BuildOrchestratorJob.
        var bindingsPath = DatabaseBindingsPreflight.ResolvePath(
            DatabaseBindingsFileReader, settings.SchemaOnly ? null : settings.DatabaseBindings, DeployTarget.Source, ProjectRoot);
        // A bindings error is returned unchanged, so the caller sees the resolver's own code.
        if (!bindingsPath.Ok)
        {
            return Result<TestValidateOptions>.Failure(bindingsPath.Error);
        }

        // On failure the raw text is put into TST0017, so a value like "1,x" is reported as typed.
        if (!TestValidateSettings.TryParseOnlyCases(settings.OnlyCases, out var onlyCases))
        {
            return Result<TestValidateOptions>.Failure(
                TestValidateSettings.InvalidOnlyCasesError(settings.OnlyCases));
        }

        // Only empty, "restore" or "keep" pass. "Restore" fails because the comparison is
        // case-sensitive.
        if (!TestValidateSettings.IsValidIsolationRecovery(settings.IsolationRecovery))
        {
            return Result<TestValidateOptions>.Failure(
                TestValidateSettings.InvalidIsolationRecoveryError(settings.IsolationRecovery));
        }

        // This fires only when both options are given. For example, --isolation-recovery keep with
        // --isolation-strategy clone gives TST0021, while the same pair with auto passes. An unset
        // strategy also passes, because the project's own strategy is not known here.
        if (!string.IsNullOrEmpty(settings.IsolationRecovery) &&
            !string.IsNullOrEmpty(settings.IsolationStrategy) &&
            !TestValidateSettings.RecoveryStrategies.Contains(settings.IsolationStrategy))
        {
            return Result<TestValidateOptions>.Failure(
                TestValidateSettings.IsolationRecoveryNeedsTimeTravelError(settings.IsolationStrategy));
        }

        // CreateSchema is forced on under --schema-only, since creating the schema is all that
        // mode does.
        var options = new TestValidateOptions
        {
            Mode = TestGenerationMode.Validate,
            ProjectRoot = ProjectRoot,
            SourceDialect = ProjectMetadata.SourceDialect,
            TargetCredentialsId = new QualifiedCredentialsId(DbType.Snowflake, ResolvedSnowflakeConnectionId),
            BaselineStage = settings.BaselineStage,
            CreateSchema = settings.CreateSchema || settings.SchemaOnly,
            SchemaOnly = settings.SchemaOnly,
            Where = settings.Where,
            IncludeDependencies = settings.IncludeDependencies,
            Workers = settings.Workers,
            OutputDir = settings.OutputDir,
            SourceBindingWrappers = settings.SourceBindingWrappers,
            DatabaseBindingsPath = bindingsPath.Data,
            // Forwarded straight through: the orchestrator joins the pair on canonical keys.
            RestoreFromBindingsPath = settings.RestoreFromBindings,
            IsolationStrategy = settings.IsolationStrategy,
            IsolationRecovery = settings.IsolationRecovery,
            OnlyCases = onlyCases,
            // A unit --where names by id is measured by --coverage even when out of scope.
            PinnedUnitIds = Code.WhereClauseIdPins.PinnedIds(settings.Where ?? string.Empty),
            // --coverage-debug implies --coverage.
            Coverage = settings.Coverage || settings.CoverageDebug,
            CoverageDebug = settings.CoverageDebug
        };

        // The options are kept so the log writer can record them once the job returns.
        _currentOptions = options;
        return Result<TestValidateOptions>.Success(options);
    }

    /// <summary>
    /// The options --schema-only would otherwise drop silently, less the connection flags
    /// that profiles inject.
    /// </summary>
    private static IReadOnlyList<string>? SchemaOnlyConflicts(TestValidateSettings settings)
        => settings.OptionsIgnoredBySchemaOnly()
            .Except(ProfileArgsExpander.InjectedConnectionFlags, StringComparer.OrdinalIgnoreCase)
            .ToList();

    protected override int HandleJobResult(JobResult<TestGenerationResult> result)
    {
        // Validate displays its per-case grid here instead of leaving display to BaseCommand,
        // which renders the error and the counts but not the cases. --schema-only and an
        // infrastructure failure leave no case outcome while still carrying an error to show,
        // hence the guard.
        if (result is { Ok: true, Data: { } data } &&
            (HasCaseOutcome(data) || string.IsNullOrWhiteSpace(data.UserFriendlyError)))
        {
            // The results are written first, then the reports, then any error, so the error line
            // appears below the case grid.
            Writer.WriteResults(data);
            WriteTestValidateReports(data);
            DisplayErrorWithoutCapture(data.UserFriendlyError, Writer.JobTitle);

            // For example, Failed=0 and Errors=0 with a blank error gives 0. A single failed or
            // errored case, or any non-blank error, gives 1.
            return this.HasFailures(data) || !string.IsNullOrWhiteSpace(data.UserFriendlyError) ? 1 : 0;
        }

        // Deployed coverage still needs to surface when the run ends here; display it and
        // let BaseCommand handle the rest.
        if (result.Data?.Coverage is not null)
        {
            // Only the coverage part is shown here. The error and the exit code are left to the
            // base handler.
            Writer.WriteResults(result.Data);
        }

        return base.HandleJobResult(result);
    }

    /// <summary>
    /// Errored cases count as failures, so a run with errors but no failed comparisons still exits
    /// 1.
    /// </summary>
    protected override bool HasFailures(TestGenerationResult result)
        => result.Failed > 0 || result.Errors > 0;

    private void WriteTestValidateReports(TestGenerationResult validationResult)
    {
        // With no stored options, or without a project root to place reports in, the method
        // returns and writes nothing.
        if (_currentOptions is null || ProjectRoot is null)
        {
            return;
        }

        var paths = ProjectService.GetPaths(ProjectRoot);
        // The CSV writer gets the reports directory and the log writer gets the logs directory.
        // The helper is given the console and the logger to report the outcome.
        CommandReportHelper.WriteReports(
            "Test Validate",
            paths,
            reportsDir => _csvReportWriter.WriteReport(reportsDir, validationResult),
            logsDir => _logWriter.WriteLog(logsDir, validationResult, _currentOptions),
            Console,
            Logger);
    }
}
