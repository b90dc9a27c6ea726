/*
 * Writes a CSV report into the project's reports folder and a log into its logs folder through
 * caller-supplied delegates. It prints each resulting path dimmed under the given label and logs
 * any failure, including a thrown exception, as a warning so the command can continue.
 */
using System;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Results.Extensions;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Writes the CSV report and the main log for a project and prints where
/// they were written; failures are logged as warnings.
/// </summary>
internal static class CommandReportHelper
{
    internal static void WriteReports(
        string label,
        CurrentProjectPaths paths,
        Func<string, Result<string>> writeCsvReport,
        Func<string, Result<string>> writeLog,
        IAnsiConsole console,
        ILogger logger)
    {
        try
        {
            // Both writers run before anything is printed. If the CSV writer throws, the log
            // writer is skipped and nothing is printed.
            var csvReportResult   = writeCsvReport(paths.Reports);
            var mainLogResult     = writeLog(paths.Logs);

            // A null result fails both branches, so nothing is printed and no warning is logged
            // for it.
            if (csvReportResult?.TryRead(out var csvReport, out _) == true)
            {
                console.DimLine($"{label} report: \"{csvReport}\"");
            }
            else if (csvReportResult is { Ok: false })
            {
                logger.LogWarning("Failed to write {Label} CSV report: {Error}", label, csvReportResult.Error?.Message);
            }

            if (mainLogResult?.TryRead(out var logPath, out _) == true)
            {
                console.DimLine($"{label} log:    \"{logPath}\"");
            }
            else if (mainLogResult is { Ok: false })
            {
                logger.LogWarning("Failed to write {Label} log: {Error}", label, mainLogResult.Error?.Message);
            }

            // A blank line follows only when at least one write succeeded.
            if (csvReportResult?.Ok == true || mainLogResult?.Ok == true)
                console.Spacing(1);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Failed to write {Label} reports", label);
        }
    }
}
