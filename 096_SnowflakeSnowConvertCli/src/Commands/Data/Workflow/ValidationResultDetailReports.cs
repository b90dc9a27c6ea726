using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Writes the per-validation detail reports for a workflow, resolving the workflow id
/// from the persisted state. A no-op without a recorded workflow id.
/// </summary>
internal static class ValidationResultDetailReports
{
    internal static async Task WriteAsync(
        CloudDataValidationCsvReportWriter reportWriter,
        CloudDataValidationOrchestrator orchestrator,
        string credentialsId,
        string outputDir,
        CloudDataValidationState state,
        Action<string, string> emitWarning,
        CancellationToken cancellationToken)
    {
        // Without a recorded workflow id there is nothing to query, so no reports are written and
        // no warnings are raised.
        if (state.WorkflowId is not { } workflowId)
        {
            return;
        }

        var failures = await reportWriter.WriteResultDetailReportsAsync(
            outputDir,
            ct => orchestrator.OpenResultDetailStreamsAsync(credentialsId, workflowId, ct),
            cancellationToken);
        // Each failed export becomes one warning; the failures never fail the surrounding command.
        foreach (var failure in failures)
        {
            emitWarning("DATA_VALIDATION_REPORT_EXPORT_FAILED", failure.ToWarningMessage());
        }
    }
}
