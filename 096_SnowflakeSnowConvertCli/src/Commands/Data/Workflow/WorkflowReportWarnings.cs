namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Warning emission for workflow commands where downloaded reports are supplementary:
/// when local report generation fails, the command reports a
/// `WORKFLOW_REPORTS_FAILED` warning.
/// </summary>
internal static class WorkflowReportWarnings
{
    /// <summary>
    /// Callers emit this as a warning, not a failure, because the reports are supplementary.
    /// </summary>
    internal const string ReportsFailedCode = "WORKFLOW_REPORTS_FAILED";

    internal static string ReportsFailedMessage(string outputDir, Exception exception)
        => $"Could not write the reports to {outputDir}: {exception.Message}";
}
