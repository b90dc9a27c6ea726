/*
 * Specializes a generic workflow-creation command for data migration. It supplies the dialects,
 * messages, config path, error codes and metadata schema that the base class uses, and it hands
 * workflow naming, affinity lookup and report directory naming to the migration orchestrator. A
 * YAML config is parsed, checked against the Iceberg profile and validated against the project's
 * source dialect, and options are then built from it together with the command-line settings.
 * Static helpers read the remote state to decide terminal, pending, successful, no-table and
 * failure outcomes. Live progress and the final status are rendered only when the injected writer
 * is a CloudDataMigrationWriter, and CSV reports are written from the state by a separate report
 * writer.
 */
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using static Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration.DataMigrationWorkflow;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Command to configure and create a new data migration workflow
/// </summary>
public class CreateDataMigrationWorkflowCommand : CreateWorkflowCommandBase<
    CloudDataMigrationConfigDto,
    CloudDataMigrationOptions,
    CloudDataMigrationLoadingOptions,
    CloudDataMigrationState>
{
    /// <summary>
    /// Also passed to the base class, but kept here typed so migration-specific calls (workflow
    /// name, stored affinity, report directory name) can reach it.
    /// </summary>
    private readonly CloudDataMigrationOrchestrator orchestrator;
    /// <summary>
    /// Turns a migration state into CSV report files under the output directory chosen by the base
    /// class.
    /// </summary>
    private readonly CloudDataMigrationCsvReportWriter reportWriter;

    public CreateDataMigrationWorkflowCommand(
        CommandDependencies dependencies,
        CloudDataMigrationOrchestrator orchestrator,
        IResultWriter<CloudDataMigrationOptions, CloudDataMigrationState> writer,
        CloudDataMigrationCsvReportWriter reportWriter,
        IDewService workerManager,
        IOrchestratorService orchestratorService,
        IDirectModeService directModeService,
        IOrchestratorSnowflakeService orchestratorSnowflakeService,
        IWorkerSnowflakeService workerSnowflakeService,
        IDataEnvironmentSetupService environmentSetupService,
        IDatabaseOperationsFactory databaseOperationsFactory,
        ConfigDisplayContext configDisplayContext,
        IAutoUpdatePolicy autoUpdatePolicy,
        IDoctorResultWriter doctorWriter,
        ILocalProcessRegistry localProcessRegistry,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper)
        : base(dependencies, orchestrator, writer, workerManager, orchestratorService, directModeService, orchestratorSnowflakeService, workerSnowflakeService, environmentSetupService, databaseOperationsFactory, configDisplayContext, autoUpdatePolicy, doctorWriter, localProcessRegistry, devChannelSpcsSetupHelper)
    {
        this.orchestrator = orchestrator;
        this.reportWriter = reportWriter;
    }

    /// <summary>
    /// Points at the static MigrationErrors set at the end of the class, which is initialized
    /// before any instance exists.
    /// </summary>
    protected override WorkflowErrors Errors => MigrationErrors;
    protected override WorkflowConfigValidationFlow ValidationFlow => WorkflowConfigValidationFlow.Migration;
    protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.DataMigrationDialects;
    protected override string SupportedLanguagesDisplayString => DatabaseCapabilities.DataMigrationDialectsDisplayString;
    protected override string UnsupportedLanguageError => "DMG0034";
    protected override string DefaultConfigPath => CliConstants.DefaultDataMigrationConfigPath;
    protected override string ReportsSubdirectory => "data-migration";
    protected override string NoLiveCompletionMessage => "Data Migration job is finished.";
    protected override string DirectModeWaitMessage => "Running data migration...";
    protected override string DirectModeStartCommand => "scai data migrate start --direct";
    protected override string MetadataSchema => SnowConvertDesktop.Common.Constants.SnowConvertMetadata.MigrationSchema;
    protected override string GenerateWorkflowName() => orchestrator.GetWorkflowName();

    /// <summary>
    /// Reads the affinity stored for an existing workflow. The workflow name here is the remote job
    /// id that CreateLoadingOptions puts into the loading options.
    /// </summary>
    protected override Task<Result<string>> ReadStoredWorkflowAffinityAsync(CloudDataMigrationLoadingOptions loadingOptions)
        => orchestrator.GetWorkflowAffinityAsync(loadingOptions.CredentialsId, loadingOptions.WorkflowName);

    protected override void ApplyPreCreatedWorkflowName(CloudDataMigrationOptions options, string workflowName)
        => options.PreCreatedWorkflowName = workflowName;

    protected override string ResolveDirectModeSourcePlatform(CloudDataMigrationOptions options)
    => options.SourcePlatformId;

    /// <summary>
    /// Gates live rendering, and RunLiveUpdatesAsync throws if it is reached while this is false.
    /// </summary>
    protected override bool CanRenderLive => Writer is CloudDataMigrationWriter;

    /// <summary>
    /// The match is exact and case-sensitive, so ".YAML" is rejected.
    /// </summary>
    protected override bool IsValidConfigExtension(string extension) => extension is ".yaml" or ".yml";

    protected override Result<CloudDataMigrationConfigDto> ValidateConfigContent(string configContent)
    {
        // Parsing comes first so the Iceberg check can inspect a typed config, and a parse failure
        // is returned unchanged.
        var parsed = DataMigrationConfigValidations.Parse(configContent);
        if (!parsed.Ok) return parsed;

        // When no project metadata is loaded, a null dialect is passed on.
        var icebergCheck = IcebergOfficialProfile.ValidateWorkflowConfig(parsed.Data, ProjectMetadata?.SourceDialect);
        if (!icebergCheck.Ok) return Result<CloudDataMigrationConfigDto>.Failure(icebergCheck.Error);

        // The returned config comes from a second, full validation of the raw text rather than
        // from the object parsed above.
        return DataMigrationConfigValidations.ValidateConfigContent(
            configContent, ProjectMetadata?.SourceDialect);
    }

    protected override string? GetAffinity(CloudDataMigrationConfigDto config) => config.Affinity;

    protected override WorkerExportDataSettings GetWorkerExportData(CloudDataMigrationConfigDto config)
        => WorkerExportDataSettings.FromConfig(config);

    protected override string GetReportDirectoryName(string remoteJobId)
        => orchestrator.GetReportDirectoryName(remoteJobId);

    protected override string? GetRemoteWorkflowName(CloudDataMigrationState state) => state.WorkflowName;
    protected override bool IsWorkflowTerminal(CloudDataMigrationState state) => state.IsFinished;
    protected override bool IsWorkflowPending(CloudDataMigrationState state) => state.WorkflowStatus == WorkflowStatus.Pending;
    protected override bool IsWorkflowSuccessful(CloudDataMigrationState state) => IsMigrationSuccessful(state);
    protected override string? DescribeFinishedWithFailures(CloudDataMigrationState state) => DescribeMigrationFailures(state);
    protected override string? DescribeFinishedWithNoTables(CloudDataMigrationState state)
        => FinishedWithNoTables(state)
            ? "The migration finished without migrating any table: every configured table is already being migrated by another active workflow. Re-run once that workflow finishes."
            : null;

    /// <summary>
    /// True only for a finished run whose total table count is zero.
    /// </summary>
    internal static bool FinishedWithNoTables(CloudDataMigrationState state) => state.IsFinished && state.TotalTables == 0;

    /// <summary>
    /// A finished run with no errors counts as successful even when it migrated zero tables.
    /// </summary>
    internal static bool IsMigrationSuccessful(CloudDataMigrationState state) => state.IsFinished && !state.HasErrors;

    internal static string? DescribeMigrationFailures(CloudDataMigrationState state)
    {
        // Returns null for running or error-free runs, so a description exists only for finished
        // runs that have errors.
        if (!state.IsFinished || !state.HasErrors)
            return null;

        // For example, 10 total and 7 preprocessed gives 3, which is reported as "3 table(s) were
        // not preprocessed".
        var untriedTables = state.TotalTables - state.PreprocessedTables;
        var parts = new List<string>();
        // N0 formats with the current culture's group separators and no decimals, for example 1234
        // becomes "1,234" in en-US.
        if (state.AggregatedCounts.FailedPartitions > 0)
            parts.Add($"{state.AggregatedCounts.FailedPartitions:N0} partition(s) failed");
        // The TotalTables guard keeps a run with no tables from reporting untried tables.
        if (state.TotalTables > 0 && untriedTables > 0)
            parts.Add($"{untriedTables:N0} table(s) were not preprocessed");

        // With 2 failed partitions and 3 untried tables this gives "2 partition(s) failed, 3
        // table(s) were not preprocessed", followed by per-table errors for rows that were not
        // preprocessed or had failed partitions. If both counts are zero, the joined part is
        // empty.
        return string.Join(", ", parts) + FormatTableErrors(
            state.ProgressWithErrorRows
                .Where(t => !t.HasBeenPreprocessed || t.FailedPartitions > 0)
                .Select(t => (t.TableName, t.ExampleErrorMessage)));
    }

    protected override string DescribeWorkflowStatus(CloudDataMigrationState state) => state.WorkflowStatus.ToString();

    /// <summary>
    /// The remote job id becomes the workflow name used to reload state from the orchestrator.
    /// </summary>
    protected override CloudDataMigrationLoadingOptions CreateLoadingOptions(CloudDataMigrationOptions options, string remoteJobId)
    {
        return new CloudDataMigrationLoadingOptions
        {
            CredentialsId = options.CredentialsId,
            WorkflowName = remoteJobId,
        };
    }

    protected override Result<CloudDataMigrationOptions> BuildOptionsCore(
        CreateWorkflowCommandSettings<CloudDataMigrationConfigDto> settings,
        CloudDataMigrationConfigDto workflowConfig,
        string credentialsId,
        string warehouse)
    {
        // Options cannot be built without loaded project metadata, because the source platform
        // resolution depends on the project.
        if (ProjectMetadata == null)
        {
            return Result<CloudDataMigrationOptions>.Failure("PRJ0013");
        }

        // The CLI flags only switch these config values on and never clear values already set in
        // YAML. PreflightKeepSchema is honored only together with Preflight. This changes the
        // passed config object in place.
        if (settings.Preflight)
        {
            workflowConfig.Preflight = true;
            if (settings.PreflightKeepSchema) workflowConfig.PreflightKeepSchema = true;
        }

        // The source language flag and the YAML sourcePlatform are both handed to the
        // project-level resolver.
        var resolveSourcePlatformResult = ResolveSourcePlatformId(
            settings.SourceLanguage, workflowConfig.SourcePlatform);
        if (!resolveSourcePlatformResult.TryRead(out var sourcePlatformId, out var error))
            return Result<CloudDataMigrationOptions>.Failure(error!);

        // Watch is always false here.
        return Result<CloudDataMigrationOptions>.Success(new CloudDataMigrationOptions
        {
            CredentialsId = credentialsId,
            StartService = settings.StartService,
            StartOrchestrator = settings.StartOrchestrator,
            ComputePool = settings.ComputePool,
            CustomImage = settings.CustomImage,
            WorkflowConfiguration = workflowConfig,
            SourcePlatformId = sourcePlatformId,
            Warehouse = warehouse,
            Watch = false
        });
    }

    private Result<string> ResolveSourcePlatformId(string? sourceLanguageFlag, string? yamlSourcePlatform)
    {
        // A resolver error takes precedence. A non-blank resolved value succeeds. A null or blank
        // value with no error falls through to the DMG0078 failure, which carries the feature name
        // as a parameter.
        var resolved = ResolveProjectSourcePlatform(sourceLanguageFlag, yamlSourcePlatform, CredentialsManager);
        if (resolved.Error is { } projectError) return Result<string>.Failure(projectError);
        var projectValue = resolved.Data;
        if (!string.IsNullOrWhiteSpace(projectValue)) return Result<string>.Success(projectValue);
        return Result<string>.Failure("DMG0078", ("feature", "Creating a data migration workflow"));
    }

    protected override IRenderable BuildProgressDisplay(CloudDataMigrationState state)
        => CloudDataMigrationWriter.BuildPartitionProgressDisplay(state);

    /// <summary>
    /// Requires the writer check that CanRenderLive also uses, and throws instead of falling back
    /// when it fails.
    /// </summary>
    protected override Task RunLiveUpdatesAsync(Func<Spectre.Console.LiveDisplayContext, Task> action)
    {
        if (Writer is not CloudDataMigrationWriter dataMigrationWriter)
            throw new InvalidOperationException("RunLiveUpdatesAsync called when CanRenderLive was false. Verify the writer is a CloudDataMigrationWriter.");
        return dataMigrationWriter.WriteLiveUpdatesAsync(action);
    }

    /// <summary>
    /// Writers of other types get no header, and no error is raised.
    /// </summary>
    protected override void WriteWorkflowHeader(string workflowName)
    {
        if (Writer is CloudDataMigrationWriter cloudDataMigrationWriter)
        {
            cloudDataMigrationWriter.WriteStatusHeader(workflowName);
        }
    }

    /// <summary>
    /// As with the header, writers of other types write nothing here.
    /// </summary>
    protected override void WriteFinalState(CloudDataMigrationState data)
    {
        if (Writer is CloudDataMigrationWriter cloudDataMigrationWriter)
        {
            cloudDataMigrationWriter.WriteStatus(data);
        }
    }

    /// <summary>
    /// Lists every table whose partition columns are explicitly empty as one comma-separated
    /// warning.
    /// </summary>
    protected override void EmitConfigContentWarnings(CloudDataMigrationConfigDto config)
    {
        var tablesWithoutPartitioning = GetTablesWithoutPartitioning(config);
        if (tablesWithoutPartitioning.Count > 0)
        {
            var variablesList = string.Join(", ", tablesWithoutPartitioning);
            Console.Warning($"No partitioning will be done for: {variablesList}");
        }
    }

    protected override void WriteReportsForState(string outputDir, CloudDataMigrationState state)
        => reportWriter.WriteReports(outputDir, state);

    /// <summary>
    /// Only the "tables" array is scanned, and the label passed in is used for unnamed entries.
    /// </summary>
    internal static List<string> GetTablesWithoutPartitioning(CloudDataMigrationConfigDto config)
    {
        var tablesWithoutPartitioning = new List<string>();
        AppendEntriesWithoutPartitioning(tablesWithoutPartitioning, config.Tables, "tables");
        return tablesWithoutPartitioning;
    }

    private static void AppendEntriesWithoutPartitioning(List<string> destination, TableMigrationConfigDto[]? entries, string arrayName)
    {
        // A config with no tables array produces no entries and no warning.
        if (entries is null)
            return;

        for (int index = 0; index < entries.Length; index++)
        {
            var entry = entries[index];
            // Only an explicitly empty array matches, and a null ColumnNamesToPartitionBy is not
            // reported.
            if (entry.ColumnNamesToPartitionBy is { Length: 0 })
            {
                // An entry without a source table name is labeled by its position, for example the
                // third entry becomes "tables[2]".
                var tableName = entry.Source?.TableName ?? $"{arrayName}[{index}]";
                destination.Add(tableName);
            }
        }
    }

    /// <summary>
    /// The codes are passed by position to the WorkflowErrors constructor, so reordering them
    /// changes which code is reported for which case.
    /// </summary>
    private static readonly WorkflowErrors MigrationErrors = new(
       "DMG0001",
       "DMG0002",
       "DMG0003",
       "DMG0006",
       "DMG0004",
       "DMG0008");
}
