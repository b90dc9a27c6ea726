/*
 * Supplies the data-validation pieces that WorkflowStatusCommandBase needs to report a cloud
 * validation workflow: names, error code, report subdirectory, metadata schema, loading options
 * and rendering hooks. It differs from the migration status command in two ways. The final result
 * is judged by CreateDataValidationWorkflowCommand.SkippedVerdict. The CSV step also writes
 * per-table detail reports, using the orchestrator and the resolved Snowflake connection.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;

using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class DataValidationStatusCommand
    : WorkflowStatusCommandBase<
        CloudDataValidationOptions,
        CloudDataValidationLoadingOptions,
        CloudDataValidationState,
        ICloudDataValidationOperations>
{
    private readonly CloudDataValidationCsvReportWriter _reportWriter;
    private readonly CloudDataValidationOrchestrator _validationOrchestrator;

    public DataValidationStatusCommand(
        CommandDependencies commandDependencies,
        CloudDataValidationOrchestrator orchestrator,
        IResultWriter<CloudDataValidationOptions, CloudDataValidationState> writer,
        CloudDataValidationCsvReportWriter reportWriter,
        ConfigDisplayContext configDisplayContext)
        : base(commandDependencies, orchestrator, writer, configDisplayContext)
    {
        _reportWriter = reportWriter;
        // The same orchestrator is also kept here with its concrete validation type, so
        // WriteCsvReportsAsync can hand it to ValidationResultDetailReports.
        _validationOrchestrator = orchestrator;
    }

    protected override string CommandName => "CloudDataValidationStatus";
    protected override string WorkflowNotFoundErrorCode => "CDV0005";
    protected override string ReportsSubdirectory => "data-validation";

    protected override CloudDataValidationLoadingOptions BuildLoadingOptions(
        string credentialsId,
        string workflowName) => new()
    {
        CredentialsId = credentialsId,
        WorkflowName = workflowName
    };

    protected override string MetadataSchema => SnowConvertMetadata.ValidationSchema;

    protected override void DoWriteStatusHeader(string workflowName)
    {
        if (Writer is CloudDataValidationWriter dataValidationWriter)
        {
            dataValidationWriter.WriteStatusHeader(workflowName);
        }
    }

    protected override IRenderable BuildLiveDisplay(CloudDataValidationState state)
        => CloudDataValidationWriter.BuildValidationProgressDisplay(state);

    protected override async Task RunLiveDisplayAsync(
        System.Func<Spectre.Console.LiveDisplayContext, System.Threading.Tasks.Task> action)
    {
        if (Writer is CloudDataValidationWriter dataValidationWriter)
        {
            await dataValidationWriter.WriteLiveUpdatesAsync(action);
        }
    }

    protected override void WriteFinalStatus(CloudDataValidationState state)
    {
        if (Writer is CloudDataValidationWriter dataValidationWriter)
        {
            dataValidationWriter.WriteStatus(state);
        }
        else
        {
            // Without the dedicated writer, a one-line summary is built from the state counters.
            // For example, a finished state with 8 of 10 tables validated and 2 failed prints
            // "Validation workflow finished. Tables: 8/10 validated, 2 failed."
            Writer.WriteProgressStatus(
                $"Validation workflow {(state.IsFinished ? "finished" : "in progress")}. " +
                $"Tables: {state.ValidatedTables}/{state.TotalTables} validated, {state.FailedTables} failed.");
        }
    }

    protected override bool IsStateFinished(CloudDataValidationState state) => state.IsFinished;

    /// <summary>
    /// The result for a finished state is taken from the create command's SkippedVerdict, so the
    /// status and create commands reach the same verdict for the same state.
    /// </summary>
    protected override Snowflake.SnowConvert.Results.Result EvaluateFinalState(
        CloudDataValidationState state,
        string workflowName)
        => CreateDataValidationWorkflowCommand.SkippedVerdict(state, workflowName);

    protected override async Task WriteCsvReportsAsync(string outputDir, CloudDataValidationState state)
    {
        // The summary CSVs are written first, then the detail reports. Warnings raised by the
        // detail step go through EmitWarning, and CancellationToken.None means this step is not
        // cancelled from here.
        _reportWriter.WriteReports(outputDir, state);
        await ValidationResultDetailReports.WriteAsync(
            _reportWriter,
            _validationOrchestrator,
            ResolvedSnowflakeConnectionId,
            outputDir,
            state,
            EmitWarning,
            CancellationToken.None);
    }
}
