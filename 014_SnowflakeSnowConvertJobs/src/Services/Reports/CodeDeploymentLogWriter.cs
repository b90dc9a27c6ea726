/*
 * Renders a code deployment result as a timestamped text log by filling in the hooks of
 * LogReportWriterBase: result counts, the completion headline, a configuration block, per-item
 * lines and extra summary lines. Item lines come in a fixed order: failed schema or database
 * containers, object deployments, ETL packages with their parts, unfinished ETL supporting files,
 * then dynamic SQL checks. Dynamic SQL checks reuse the report names built for object deployments,
 * matched by object name and code unit ID.
 */
using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Generates a human-readable log report for a code deployment run.
/// </summary>
public class CodeDeploymentLogWriter : LogReportWriterBase<CodeDeploymentResult, CodeDeploymentOptions>, ICodeDeploymentLogWriter
{
    public const string ReportFilePrefix = "deployment";

    private const string NotAvailable = "N/A";

    public CodeDeploymentLogWriter(ILogger<CodeDeploymentLogWriter> logger, IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    protected override string CommandName => "Code Deployment";

    /// <summary>
    /// Skipped units count toward the total but toward neither successful nor failed; for example 5
    /// deployed, 2 failed and 3 skipped give (10, 5, 2).
    /// </summary>
    protected override (int total, int successful, int failed) CountResults(CodeDeploymentResult result)
    {
        var deployed = result.DeployedUnitCount;
        var failed = result.FailedUnitCount;
        return (deployed + failed + result.SkippedUnitCount, deployed, failed);
    }

    /// <summary>
    /// Uses the Nothing Deployed headline only when there were no failures and the result reports
    /// nothing deployed; every other case gets the headline from the base class.
    /// </summary>
    protected override string CompletionHeadline(CodeDeploymentResult result, int failed)
        => failed == 0 && result.NothingDeployed
            ? $"{CommandName} Completed: Nothing Deployed"
            : base.CompletionHeadline(result, failed);

    /// <summary>
    /// Writes the run settings: a null database shows as N/A, retry attempts appear only when set,
    /// the where filter only when it has non-whitespace text, and a separator line closes the
    /// block.
    /// </summary>
    protected override void WriteConfiguration(StringBuilder sb, DateTime timestamp, CodeDeploymentOptions options)
    {
        LogReportHelper.AppendInfo(sb, timestamp, $"Target Database: {options.SelectedDatabase ?? NotAvailable}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Connection ID: {options.CredentialsId}");
        if (options.RetryAttempts.HasValue)
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Retry Attempts: {options.RetryAttempts.Value}");
        }
        if (!string.IsNullOrWhiteSpace(options.WhereFilter))
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Where Filter: {options.WhereFilter}");
        }
        LogReportHelper.AppendInfo(sb, timestamp, $"Continue On Error: {options.ContinueOnError}");
        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    protected override void WriteObjectResults(StringBuilder sb, CodeDeploymentResult result)
    {
        // Every item line below is stamped with the run start time, not a per-item time.
        var timestamp = result.StartTime;

        // Container-level (schema/database) failures. These have no object result,
        // so they must be surfaced separately.
        foreach (var container in result.CreatedContainers.Where(c => !c.Created))
        {
            LogReportHelper.AppendWarn(sb, timestamp,
                $"Creating {container.ObjectType} {container.Name} - FAILED: {container.ErrorMessage ?? "Unknown error"}");
        }

        foreach (var deployment in result.ObjectDeploymentResult)
        {
            var name = DeploymentReportName.For(deployment);

            // Deployed is tested before Skipped, so an entry flagged as both is logged as
            // deployed, and an entry flagged as neither falls through to FAILED.
            if (deployment.Deployed)
            {
                LogReportHelper.AppendInfo(sb, timestamp, $"Deploying {deployment.ObjectType} {name} -> Deployed");
            }
            else if (deployment.Skipped)
            {
                LogReportHelper.AppendInfo(sb, timestamp, $"Deploying {deployment.ObjectType} {name} -> Skipped: {deployment.SkipReason}");
            }
            else
            {
                LogReportHelper.AppendWarn(sb, timestamp, $"Deploying {deployment.ObjectType} {name} - FAILED: {deployment.ErrorMessage ?? "Unknown error"}");
            }

            // Runs for every outcome, after the status line, so an unresolved-token warning can
            // follow a deployed, skipped or failed entry alike.
            if (DeploymentReportName.NeedsUnresolvedWarning(name, deployment.ErrorMessage))
            {
                LogReportHelper.AppendWarn(sb, timestamp, DeploymentReportName.UnresolvedTokenMessage(name));
            }
        }

        // ETL package results.
        foreach (var etl in result.EtlDeploymentResults)
        {
            // Counts only parts whose status is exactly "completed" (case-sensitive); for 3 parts
            // with 2 completed, the line reads (2/3 parts).
            var completedParts = etl.Parts.Count(p => p.Status == "completed");
            var totalParts = etl.Parts.Count;

            if (etl.Deployed)
            {
                LogReportHelper.AppendInfo(sb, timestamp,
                    $"Deploying ETL Package {etl.Name} -> Deployed ({completedParts}/{totalParts} parts)");
            }
            else
            {
                LogReportHelper.AppendWarn(sb, timestamp,
                    $"Deploying ETL Package {etl.Name} - FAILED ({completedParts}/{totalParts} parts deployed): {etl.ErrorMessage ?? "Unknown error"}");
            }

            // Per-part detail so the state of a multi-part deploy is obvious in the log.
            foreach (var part in etl.Parts)
            {
                // A null or empty format prints as ? and a null path as <no path>, so every part
                // still gets a readable line.
                var format = string.IsNullOrEmpty(part.Format) ? "?" : part.Format;
                var path = part.Path ?? "<no path>";
                if (part.Status == "completed")
                {
                    LogReportHelper.AppendInfo(sb, timestamp, $"  [{format}] {path} -> completed");
                }
                else if (part.Status == "skipped")
                {
                    LogReportHelper.AppendInfo(sb, timestamp, $"  [{format}] {path} -> skipped{(part.ErrorMessage != null ? $" ({part.ErrorMessage})" : "")}");
                }
                else
                {
                    // Any status other than completed or skipped is printed as it stands, with a
                    // warning marker.
                    LogReportHelper.AppendWarn(sb, timestamp,
                        $"  [{format}] {path} -> {part.Status}: {part.ErrorMessage ?? "Unknown error"}");
                }
            }
        }

        // Supporting artifacts the ETL transforms reference that did not complete,
        // so such a failure is never silent in the log.
        foreach (var artifact in result.EtlSupportingArtifactResults.Where(a => a.Status != "completed"))
        {
            LogReportHelper.AppendWarn(sb, timestamp,
                $"Deploying ETL supporting file {artifact.Path} - {artifact.Status}: {artifact.ErrorMessage ?? "Unknown error"}");
        }

        // Report per-statement compile status of dynamic SQL.
        WriteDynamicSqlChecks(sb, timestamp, result.DynamicSqlChecks, result.ObjectDeploymentResult);
    }

    /// <summary>
    /// Builds a lookup from (object name, code unit ID) to the report name used for object
    /// deployments; TryAdd keeps the first name when two deployments share a key. A check with no
    /// matching deployment falls back to its raw object name.
    /// </summary>
    private static void WriteDynamicSqlChecks(StringBuilder sb, DateTime ts,
        IReadOnlyList<DynamicSqlCheckResult> checks,
        IEnumerable<ObjectDeploymentResult> objects)
    {
        var nameByCodeUnit = new Dictionary<(string ObjectName, string CodeUnitId), string>();
        foreach (var deployment in objects)
        {
            nameByCodeUnit.TryAdd((deployment.ObjectName, deployment.CodeUnitId), DeploymentReportName.For(deployment));
        }

        foreach (var check in checks)
        {
            var name = nameByCodeUnit.GetValueOrDefault((check.ObjectName, check.CodeUnitId), check.ObjectName);
            var label = $"Dynamic SQL in Procedure {name}, statement {check.StatementIndex}";

            switch (check.Status)
            {
                // A failed check also prints the compiled statement on a second, indented line.
                case "failed":
                    LogReportHelper.AppendWarn(sb, ts, $"{label} - FAILED: {check.Message ?? "Unknown error"}");
                    LogReportHelper.AppendWarn(sb, ts, $"  Compiled: {check.Statement}");
                    break;
                case "passed":
                    LogReportHelper.AppendInfo(sb, ts, $"{label} -> Compiles");
                    break;
                // Any status other than failed or passed, including null, is reported as not
                // checked.
                default:
                    LogReportHelper.AppendInfo(sb, ts, $"{label} -> Not checked: {check.Message}");
                    break;
            }
        }
    }

    protected override void WriteAdditionalSummary(StringBuilder sb, DateTime timestamp, CodeDeploymentResult result)
    {
        // The average divides the run duration by object plus ETL package results; containers and
        // dynamic SQL checks are not counted. For example, 30 seconds over 12 results prints
        // 2.50s. The zero check keeps the division from printing NaN or infinity.
        var totalObjects = result.ObjectDeploymentResult.Count + result.EtlDeploymentResults.Count;
        if (totalObjects > 0)
        {
            var duration = result.EndTime - result.StartTime;
            var averageTime = duration.TotalSeconds / totalObjects;
            LogReportHelper.AppendInfo(sb, timestamp, $"Average Time per Object: {averageTime:F2}s");
        }

        // The dynamic SQL and ETL lines appear only when there is at least one check or package.
        if (result.DynamicSqlChecks.Count > 0)
        {
            var summary = result.DynamicSqlSummary;
            LogReportHelper.AppendInfo(sb, timestamp,
                $"Dynamic SQL Statements: {summary.Passed} compile, {summary.Failed} failed, {summary.NotChecked} not checked");
        }

        if (result.EtlDeploymentResults.Count > 0)
        {
            var deployedEtl = result.EtlDeploymentResults.Count(r => r.Deployed);
            LogReportHelper.AppendInfo(sb, timestamp, $"ETL Packages: {deployedEtl}/{result.EtlDeploymentResults.Count} deployed");
        }
    }
}
