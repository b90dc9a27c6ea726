/*
 * Adapts the shared create-workflow base command to cloud data validation. It supplies the
 * validation error codes, YAML config parsing and the names, messages and metadata schema used. It
 * also turns a remote CloudDataValidationState into terminal, success, skipped and failure
 * verdicts. The orchestrator provides workflow names, stored affinity and report directory names.
 * Live progress, the header and the final results go through the result writer only when it is a
 * CloudDataValidationWriter, and reports go through the CSV report writer. Before a workflow is
 * created, warnings flag config entries that set a where clause on only one side or that set
 * chunkNumber.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;


using Console.Formatting;
using Console.Writers;
using Databases.Abstractions;
using Databases.Abstractions.Models.CloudDataValidation;
using static Databases.Abstractions.Models.CloudDataValidation.DataValidationWorkflow;
using Databases.Factory;
using Doctor;
using Infrastructure.Constants;
using Services.Updates;
using Jobs.Orchestrators.DataValidation.Cloud;
using Jobs.Orchestrators.DataValidation.Cloud.Models;
using Jobs.Services.Data;
using Jobs.Services.Data.DevChannel;
using Jobs.Services.Reports;
using Results;
using Spectre.Console;
using Spectre.Console.Rendering;
using SnowConvertDesktop.Common.Constants;

/// <summary>
/// The four type arguments fix the config DTO, the run options, the loading options used to fetch
/// remote state, and the state type that every verdict and writer method below receives.
/// </summary>
public class CreateDataValidationWorkflowCommand
    : CreateWorkflowCommandBase<
      CloudDataValidationConfigDto,
      CloudDataValidationOptions,
      CloudDataValidationLoadingOptions,
      CloudDataValidationState
    >
{
    /// <summary>
    /// Config key names, used only to build the warning text, so the messages name the exact YAML
    /// keys a user must set.
    /// </summary>
    internal const string SourceWhereClauseKey = "sourceWhereClause";
    internal const string TargetWhereClauseKey = "targetWhereClause";
    internal const string ChunkNumberKey = "chunkNumber";
    internal const string TargetPartitionSizeRowsKey = "targetPartitionSizeRows";
    internal const string TargetPartitionSizeMbKey = "targetPartitionSizeMb";
    /// <summary>
    /// Labels for the side whose where clause is present; they appear as the "provided" part of an
    /// unpaired-where-clause warning.
    /// </summary>
    internal const string SourceSide = "source";
    internal const string TargetSide = "target";

    /// <summary>
    /// Kept here as well as passed to the base because workflow names, affinity, report directory
    /// names and detail reports are asked of it directly.
    /// </summary>
    private readonly CloudDataValidationOrchestrator orchestrator;
    private readonly CloudDataValidationCsvReportWriter reportWriter;

    public CreateDataValidationWorkflowCommand(
        CommandDependencies dependencies,
        CloudDataValidationOrchestrator orchestrator,
        IResultWriter<CloudDataValidationOptions, CloudDataValidationState> writer,
        CloudDataValidationCsvReportWriter reportWriter,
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
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper
    )
        : base(
            dependencies,
            orchestrator,
            writer,
            workerManager,
            orchestratorService,
            directModeService,
            orchestratorSnowflakeService,
            workerSnowflakeService,
            environmentSetupService,
            databaseOperationsFactory,
            configDisplayContext,
            autoUpdatePolicy,
            doctorWriter,
            localProcessRegistry,
            devChannelSpcsSetupHelper
        )
    {
        this.orchestrator = orchestrator;
        this.reportWriter = reportWriter;
    }

    /// <summary>
    /// The six codes are handed to WorkflowErrors in this order, and the base reads them through
    /// the Errors override.
    /// </summary>
    private static readonly WorkflowErrors ValidationErrors = new(
        "CDV0001",
        "CDV0002",
        "CDV0003",
        "CDV0004",
        "CDV0006",
        "CDV0007"
    );

    protected override WorkflowErrors Errors => ValidationErrors;

    protected override WorkflowConfigValidationFlow ValidationFlow =>
        WorkflowConfigValidationFlow.Validation;

    protected override IReadOnlySet<SourceDialect> SupportedLanguages =>
        DatabaseCapabilities.DataValidationDialects;

    protected override string SupportedLanguagesDisplayString =>
        DatabaseCapabilities.DataValidationDialectsDisplayString;

    protected override string UnsupportedLanguageError => "CDV0010";

    protected override string DefaultConfigPath => CliConstants.DefaultDataValidationConfigPath;

    protected override string ReportsSubdirectory => "data-validation";

    /// <summary>
    /// pendingWorkflowName is a base-class member, so the message shows whatever name the base
    /// holds when it asks for this text.
    /// </summary>
    protected override string NoLiveCompletionMessage =>
        $"Validation workflow created: {pendingWorkflowName}";

    protected override string DirectModeWaitMessage => "Running data validation...";

    protected override string DirectModeStartCommand => "scai data validate start --direct";

    protected override string MetadataSchema => SnowConvertMetadata.ValidationSchema;

    protected override string GenerateWorkflowName() => orchestrator.GetWorkflowName();

    /// <summary>
    /// Stored affinity is looked up by the credentials id and workflow name carried in the loading
    /// options.
    /// </summary>
    protected override Task<Result<string>> ReadStoredWorkflowAffinityAsync(
        CloudDataValidationLoadingOptions loadingOptions
    ) => orchestrator.GetWorkflowAffinityAsync(loadingOptions.CredentialsId, loadingOptions.WorkflowName);

    protected override void ApplyPreCreatedWorkflowName(
        CloudDataValidationOptions options,
        string workflowName
    )
    {
        options.PreCreatedWorkflowName = workflowName;
    }

    /// <summary>
    /// Direct Mode takes its source platform from the project's source dialect, so it fails with an
    /// exception rather than guessing when no project metadata is loaded.
    /// </summary>
    protected override string ResolveDirectModeSourcePlatform(CloudDataValidationOptions options)
    {
        if (ProjectMetadata == null)
        {
            throw new InvalidOperationException(
                "Project metadata is required for Direct Mode source platform."
            );
        }

        return ProjectMetadata.SourceDialect.ToOrchestratorSourceType();
    }

    /// <summary>
    /// RunLiveUpdatesAsync relies on this check: it throws if it is called while this is false.
    /// </summary>
    protected override bool CanRenderLive => Writer is CloudDataValidationWriter;

    /// <summary>
    /// The comparison here is case-sensitive: ".yaml" and ".yml" pass, while ".YAML" passes only if
    /// the caller has already lowercased it.
    /// </summary>
    protected override bool IsValidConfigExtension(string extension) =>
        extension is ".yaml" or ".yml";

    protected override Result<CloudDataValidationConfigDto> ValidateConfigContent(
        string configContent
    )
    {
        return DataValidationConfigValidations.ValidateConfigContent(configContent);
    }

    protected override string GetAffinity(CloudDataValidationConfigDto config)
    {
        return config.Affinity;
    }

    protected override string GetReportDirectoryName(string remoteJobId) =>
        orchestrator.GetReportDirectoryName(remoteJobId);

    protected override string GetRemoteWorkflowName(CloudDataValidationState state) =>
        state.WorkflowName;

    protected override bool IsWorkflowTerminal(CloudDataValidationState state) =>
        state.IsFinished;

    protected override bool IsWorkflowSuccessful(CloudDataValidationState state) =>
        IsValidationSuccessful(state);

    protected override string? DescribeFinishedWithFailures(CloudDataValidationState state) =>
        DescribeValidationFailures(state);

    /// <summary>
    /// A null workflow name becomes an empty string, so the skipped error still carries a detail
    /// entry. A state that is not skipped yields the Error of a success result.
    /// </summary>
    protected override Error? DescribeFinishedSkipped(CloudDataValidationState state) =>
        SkippedVerdict(state, state.WorkflowName ?? string.Empty).Error;

    /// <summary>
    /// Validation never reports a separate no-tables outcome, so this case always returns null.
    /// </summary>
    protected override string? DescribeFinishedWithNoTables(CloudDataValidationState state) => null;

    /// <summary>
    /// A skipped run becomes failure CDV0021 with the workflow name attached under
    /// WorkflowNameDetailKey. Any other run succeeds here regardless of its table results.
    /// </summary>
    internal static Result SkippedVerdict(
        CloudDataValidationState state,
        string workflowName
    ) =>
        state.IsSkipped
            ? Result.Failure(
                "CDV0021",
                (WorkflowNameDetailKey, workflowName)
            )
            : Result.Success();

    /// <summary>
    /// A run counts as successful only when all three hold: status Finished, not skipped and no
    /// errors. A finished-but-skipped run is therefore not a success.
    /// </summary>
    internal static bool IsValidationSuccessful(CloudDataValidationState state) =>
        state.WorkflowStatus == WorkflowStatus.Finished
        && !state.IsSkipped
        && !state.HasErrors;

    /// <summary>
    /// Builds the failure text only for a finished run that has errors, and returns null in every
    /// other case.
    /// </summary>
    internal static string? DescribeValidationFailures(CloudDataValidationState state)
    {
        if (state.WorkflowStatus != WorkflowStatus.Finished || !state.HasErrors)
        {
            return null;
        }

        // Tables neither validated nor failed, e.g. Total 10, Validated 6, Failed 2 gives 2.
        var notValidated =
            state.TotalTables - state.ValidatedTables - state.FailedTables;

        var parts = new List<string>();

        // The count comes from FailedTables, while the names come from the table states whose
        // status is ExecutionError or Invalid.
        if (state.FailedTables > 0)
        {
            parts.Add(
                $"{state.FailedTables:N0} table(s) failed validation" +
                ListTables(state.TableStates.Where(t =>
                    t.Status is TableValidationStatus.ExecutionError or TableValidationStatus.Invalid))
            );
        }

        // Any status other than Valid, ExecutionError or Invalid is listed as not validated.
        if (notValidated > 0)
        {
            parts.Add(
                $"{notValidated:N0} table(s) were not validated" +
                ListTables(state.TableStates.Where(t =>
                    t.Status is not (TableValidationStatus.Valid or TableValidationStatus.ExecutionError or TableValidationStatus.Invalid)))
            );
        }

        // For example, "2 table(s) failed validation (a: timeout), 1 table(s) were not validated
        // (b)". If HasErrors is set but both counts are zero, the result is an empty string.
        return string.Join(", ", parts);
    }

    /// <summary>
    /// Returns the parenthesised name list appended to a count phrase. An empty sequence gives an
    /// empty string, so the phrase then stands alone.
    /// </summary>
    private static string ListTables(IEnumerable<TableValidationState> tables)
    {
        var affected = tables.ToList();
        if (affected.Count == 0)
        {
            return string.Empty;
        }

        // At most MaxTablesNamedInSummary tables are described. With 8 affected tables, 5 names
        // are shown followed by "and 3 more".
        var names = affected.Take(MaxTablesNamedInSummary).Select(DescribeTable).ToList();
        if (affected.Count > MaxTablesNamedInSummary)
        {
            names.Add($"and {affected.Count - MaxTablesNamedInSummary:N0} more");
        }

        // If any name carries a ": " detail, the separator becomes "; " because the details
        // themselves can contain commas, such as a list of failed checks.
        var wrapped = names.Any(n => n.Contains(": ", StringComparison.Ordinal));
        return " (" + string.Join(wrapped ? "; " : ", ", names) + ")";
    }

    // Each table's failed checks (or its ErrorMessage) as the detail, omitted when
    // there is nothing table-specific to say — in that case the caller's framing
    // (e.g. "table(s) failed validation") already carries the explanation.
    internal const int MaxTablesNamedInSummary = 5;

    private static string DescribeTable(TableValidationState table)
    {
        // Only the first line of the trimmed error message is kept, e.g. "timeout\nat ..." becomes
        // "timeout". A null message stays null and falls through to the failed checks.
        var summary = table.ErrorMessage
            ?.Trim()
            .Split('\n', 2)[0]
            .Trim();
        if (!string.IsNullOrEmpty(summary))
        {
            return $"{table.TableName}: {summary}";
        }

        // Failed checks are named only for a table whose status is Invalid. Any other table
        // without an error message is shown by its bare name.
        var failedChecks = CloudDataValidationWriter.GetFailedChecks(table);
        return table.Status == TableValidationStatus.Invalid && failedChecks.Count > 0
            ? $"{table.TableName}: failed checks: {string.Join(", ", failedChecks)}"
            : table.TableName;
    }

    protected override string DescribeWorkflowStatus(CloudDataValidationState state) =>
        state.WorkflowStatus.ToString();

    /// <summary>
    /// The remote job id is used as the workflow name to load. Result details are requested only
    /// when reports are not skipped, since the detail reports are what need them.
    /// </summary>
    protected override CloudDataValidationLoadingOptions CreateLoadingOptions(
        CloudDataValidationOptions options,
        string remoteJobId
    ) =>
        new()
        {
            CredentialsId = options.CredentialsId,
            WorkflowName = remoteJobId,
            IncludeResultDetails = !SkipReports,
        };

    /// <summary>
    /// Always succeeds. Watch is forced to false and the remaining values are copied from the
    /// settings, the parsed config and the resolved credentials and warehouse.
    /// </summary>
    protected override Result<CloudDataValidationOptions> BuildOptionsCore(
        CreateWorkflowCommandSettings<CloudDataValidationConfigDto> settings,
        CloudDataValidationConfigDto workflowConfig,
        string credentialsId,
        string warehouse
    ) =>
        Result<CloudDataValidationOptions>.Success(
            new CloudDataValidationOptions
            {
                CredentialsId = credentialsId,
                StartService = settings.StartService,
                StartOrchestrator = settings.StartOrchestrator,
                ComputePool = settings.ComputePool,
                CustomImage = settings.CustomImage,
                WorkflowConfiguration = workflowConfig,
                Warehouse = warehouse,
                Watch = false,
            }
        );

    protected override IRenderable BuildProgressDisplay(CloudDataValidationState state) =>
        CloudDataValidationWriter.BuildValidationProgressDisplay(state);

    /// <summary>
    /// Live rendering needs the validation writer's own live display, so any other writer is
    /// reported as a misuse instead of being silently ignored.
    /// </summary>
    protected override Task RunLiveUpdatesAsync(Func<LiveDisplayContext, Task> action)
    {
        if (Writer is not CloudDataValidationWriter validationWriter)
        {
            throw new InvalidOperationException(
                "RunLiveUpdatesAsync called when CanRenderLive was false. "
                    + "Verify the writer is a CloudDataValidationWriter."
            );
        }

        return validationWriter.WriteLiveUpdatesAsync(action);
    }

    /// <summary>
    /// With any other writer the header is skipped silently, unlike RunLiveUpdatesAsync, which
    /// throws.
    /// </summary>
    protected override void WriteWorkflowHeader(string workflowName)
    {
        if (Writer is CloudDataValidationWriter validationWriter)
        {
            validationWriter.WriteStatusHeader(workflowName);
        }
    }

    /// <summary>
    /// The final results are printed only by the validation writer; any other writer gets nothing
    /// from this method.
    /// </summary>
    protected override void WriteFinalState(CloudDataValidationState data)
    {
        if (Writer is CloudDataValidationWriter validationWriter)
        {
            validationWriter.WriteResults(data);
        }
    }

    /// <summary>
    /// Delegates to the CSV report writer, which writes its reports into outputDir.
    /// </summary>
    protected override void WriteReportsForState(
        string outputDir,
        CloudDataValidationState state
    ) => reportWriter.WriteReports(outputDir, state);

    /// <summary>
    /// Detail reports can query Snowflake through the resolved connection id. Warnings go to
    /// EmitWarning and the work honours the command's cancellation token.
    /// </summary>
    protected override Task WriteFinalReportsAsync(
        string outputDir,
        CloudDataValidationState state
    ) =>
        ValidationResultDetailReports.WriteAsync(
            reportWriter,
            orchestrator,
            ResolvedSnowflakeConnectionId,
            outputDir,
            state,
            EmitWarning,
            ExecutionCancellationToken
        );

    /// <summary>
    /// These are warnings only and never stop the workflow from being created.
    /// </summary>
    protected override void EmitConfigContentWarnings(CloudDataValidationConfigDto config)
    {
        foreach (
            var (entry, provided, missing) in GetEntriesWithUnpairedWhereClause(config)
        )
        {
            Console.Warning(
                $"{entry}: only {provided} where clause is set ({missing} is missing). "
                    + $"Validation filters source and target independently; set both {SourceWhereClauseKey} "
                    + $"and {TargetWhereClauseKey} so the same rows are compared on each side."
            );
        }

        foreach (var entry in GetEntriesWithChunkNumber(config))
        {
            Console.Warning(
                $"{entry}: {ChunkNumberKey} is ignored. Validation partitioning is driven by "
                    + $"{TargetPartitionSizeRowsKey} / {TargetPartitionSizeMbKey}; set one of those instead."
            );
        }
    }

    /// <summary>
    /// Lists the fully qualified name of every tables/views/objects entry that sets a chunkNumber,
    /// using the same naming convention as the unpaired-where-clause warning so the two warnings read consistently.
    /// </summary>
    internal static IReadOnlyList<string> GetEntriesWithChunkNumber(CloudDataValidationConfigDto config)
    {
        // Entries are collected in the order tables, views, objects, so warnings follow that
        // order.
        var named = new List<string>();
        CollectChunkNumber(config.Tables, "tables", named);
        CollectChunkNumber(config.Views, "views", named);
        CollectChunkNumber(config.Objects, "objects", named);
        return named;
    }

    private static void CollectChunkNumber(
        TableValidationConfigDto[]? entries,
        string arrayName,
        List<string> named
    )
    {
        // An absent array contributes nothing.
        if (entries is null)
        {
            return;
        }

        for (var index = 0; index < entries.Length; index++)
        {
            if (entries[index].ChunkNumber != null)
            {
                // An entry without a usable fully qualified name is identified by its array
                // position, e.g. "views[2]"; otherwise the trimmed name is used.
                named.Add(
                    string.IsNullOrWhiteSpace(entries[index].FullyQualifiedName)
                        ? $"{arrayName}[{index}]"
                        : entries[index].FullyQualifiedName.Trim()
                );
            }
        }
    }

    /// <summary>
    /// Returns the tables/views entries that set exactly one of where-clause/target-where-clause.
    /// For each offending entry the tuple is (entryName, providedSideLabel, missingKeyName), e.g.
    /// ("db.schema.tab", "source", "targetWhereClause").
    /// </summary>
    internal static IReadOnlyList<(
        string EntryName,
        string ProvidedSide,
        string MissingKey
    )> GetEntriesWithUnpairedWhereClause(CloudDataValidationConfigDto config)
    {
        // Only tables and views are checked for where clauses. Objects entries are not examined
        // here, unlike in the chunkNumber check.
        var unpaired = new List<(string, string, string)>();
        CollectUnpairedWhereClause(config.Tables, "tables", unpaired);
        CollectUnpairedWhereClause(config.Views, "views", unpaired);
        return unpaired;
    }

    private static void CollectUnpairedWhereClause(
        TableValidationConfigDto[]? entries,
        string arrayName,
        List<(string, string, string)> unpaired
    )
    {
        if (entries is null)
        {
            return;
        }

        for (var index = 0; index < entries.Length; index++)
        {
            var entry = entries[index];
            // A whitespace-only clause counts as unset.
            var hasSource = !string.IsNullOrWhiteSpace(entry.WhereClause);
            var hasTarget = !string.IsNullOrWhiteSpace(entry.TargetWhereClause);
            // Entries with both clauses set, or with neither, are consistent and produce no
            // warning.
            if (hasSource == hasTarget)
            {
                continue;
            }

            var entryName = string.IsNullOrWhiteSpace(entry.FullyQualifiedName)
                ? $"{arrayName}[{index}]"
                : entry.FullyQualifiedName.Trim();
            // A source-only entry yields ("source", "targetWhereClause"), and a target-only entry
            // yields ("target", "sourceWhereClause").
            var (provided, missing) = hasSource
                ? (SourceSide, TargetWhereClauseKey)
                : (TargetSide, SourceWhereClauseKey);
            unpaired.Add((entryName, provided, missing));
        }
    }
}
