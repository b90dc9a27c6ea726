/*
 * Shared console output for job writers. InitializeJob records a UTC start time and writes the
 * header, and the progress-line formatters read that start time to add the elapsed time, so
 * InitializeJob must run first or every line shows zero elapsed. The completion helpers choose a
 * warning or a success line from an error count. WriteTestGenerationStatsTable adds up the errors,
 * writes the matching completion line, then renders a metric/value table whose extra rows appear
 * only when their counts are nonzero.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Base class for all job writers (local console output writers AND remote orchestrator status writers).
/// </summary>
public abstract class JobWriterBase
{
    /// <summary>
    /// Pad width for the status text, so the "|" separator and the elapsed time line up from one
    /// frame to the next.
    /// </summary>
    protected const int DefaultStatusTextWidth = 50;
    protected const int DefaultMaxTextLength = 45;

    protected readonly IAnsiConsole Console;
    /// <summary>
    /// Stays null until InitializeJob runs; while it is null, GetElapsedTime returns TimeSpan.Zero.
    /// </summary>
    protected DateTime? JobStartTime;

    protected JobWriterBase(IAnsiConsole console)
    {
        Console = console;
    }

    /// <summary>
    /// Job title displayed in headers (Data Migration, Test Generation, etc.).
    /// </summary>
    public abstract string JobTitle { get; }

    /// <summary>
    /// Whether this job writer supports the full-console live display mode.
    /// </summary>
    public virtual bool SupportsProgressBar => true;

    protected void InitializeJob()
    {
        // The start is stamped before the header is written, so elapsed time counts from the
        // moment the job starts.
        JobStartTime = DateTime.UtcNow;
        WriteHeader();
    }

    /// <summary>
    /// Writes the standard CLI header for job execution.
    /// </summary>
    protected void WriteHeader()
    {
        Console.Spacing();
        Console.Header($"SnowConvert AI CLI - {JobTitle}");
    }

    /// <summary>
    /// Writes the completion header with success or warning status.
    /// </summary>
    /// <param name="errorCount">Number of errors encountered.</param>
    protected void WriteCompletionHeader(int errorCount)
    {
        if (errorCount > 0)
        {
            Console.Warning($"{JobTitle} completed with {errorCount} error(s).");
        }
        else
        {
            Console.Success($"{JobTitle} completed successfully!");
        }
        Console.Spacing();
    }

    /// <summary>
    /// Writes the same output as WriteCompletionHeader for the same error count.
    /// </summary>
    protected void WriteCompletionMessage(int errorCount)
    {
        if (errorCount > 0)
        {
            Console.Warning($"{JobTitle} completed with {errorCount} error(s).");
        }
        else
        {
            Console.Success($"{JobTitle} completed successfully!");
        }
        Console.Spacing();
    }

    protected TimeSpan GetElapsedTime()
    {
        if (!JobStartTime.HasValue)
        {
            return TimeSpan.Zero;
        }
        // Both sides are UTC, so a change in the local time zone does not shift the elapsed value.
        return DateTime.UtcNow - JobStartTime.Value;
    }

    protected string FormatProgressLine(string statusText, int statusWidth = DefaultStatusTextWidth)
    {
        var elapsed = ConsoleFormatters.FormatElapsedTime(GetElapsedTime());
        // PadRight only pads and never cuts: a 60-character status with width 50 stays 60
        // characters and pushes the separator right.
        return $"{ConsoleFormatters.SuccessColor(statusText.PadRight(statusWidth))} " +
               $"{ConsoleFormatters.Dim("|")} " +
               $"{ConsoleFormatters.WarningColor(elapsed)}";
    }

    protected string FormatProgressLineWithMetric(string statusText, string additionalMetric, int statusWidth = DefaultStatusTextWidth)
    {
        var elapsed = ConsoleFormatters.FormatElapsedTime(GetElapsedTime());
        return $"{ConsoleFormatters.SuccessColor(statusText.PadRight(statusWidth))} " +
               $"{ConsoleFormatters.Dim("|")} " +
               $"{ConsoleFormatters.Highlight(additionalMetric)} " +
               $"{ConsoleFormatters.Dim("|")} " +
               $"{ConsoleFormatters.WarningColor(elapsed)}";
    }

    /// <summary>
    /// Null or empty input falls back to defaultText; any other text goes through TruncateText with
    /// maxLength.
    /// </summary>
    protected static string FormatCurrentAction(string? currentAction, string defaultText, int maxLength = DefaultMaxTextLength)
    {
        if (string.IsNullOrEmpty(currentAction))
        {
            return defaultText;
        }
        return currentAction.TruncateText(maxLength);
    }

    protected void WriteTestGenerationStatsTable(TestGenerationResult result, string totalLabel, string noBaselineLabel = "No Baseline", bool includeErrorsRow = false, bool warnOnNoCases = false)
    {
        // Errors is read through JobExecutionResultBase and added to Failed; for example, 2 failed
        // plus 1 error gives 3, which selects the warning line.
        var errors = result.Failed + ((JobExecutionResultBase)result).Errors;
        // The "no test cases" warning replaces the completion line only when the caller opts in,
        // nothing failed or errored, and TotalCases is zero.
        if (warnOnNoCases && errors == 0 && result.TotalCases == 0)
        {
            Console.Warning($"{JobTitle} completed with no test cases.");
            Console.Spacing();
        }
        else
        {
            WriteCompletionHeader(errors);
        }

        var statsTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned());

        statsTable.AddRow(ConsoleFormatters.Highlight(totalLabel), result.TotalCases.ToString());
        statsTable.AddRow(ConsoleFormatters.Highlight("Passed"), ConsoleFormatters.BoldColored(result.Passed.ToString(), AnsiColor.Green));

        // When the source database rejected the generated SQL, cases are not run.
        // Surface that explicitly rather than showing a column of zeros that looks
        // like an empty result.
        if (result.NotRun > 0)
        {
            statsTable.AddRow(ConsoleFormatters.Highlight("Not Run (Source Rejected)"), ConsoleFormatters.BoldColored(result.NotRun.ToString(), AnsiColor.Yellow));
        }

        // The Failed row is always shown, but it is red only when the count is above zero.
        if (result.Failed > 0)
        {
            statsTable.AddRow(ConsoleFormatters.Highlight("Failed"), ConsoleFormatters.BoldColored(result.Failed.ToString(), AnsiColor.Red));
        }
        else
        {
            statsTable.AddRow(ConsoleFormatters.Highlight("Failed"), result.Failed.ToString());
        }

        // The Errors row needs both the caller's flag and a nonzero count; it reads result.Errors
        // directly, without the cast used in the total.
        if (includeErrorsRow && result.Errors > 0)
        {
            statsTable.AddRow(ConsoleFormatters.Highlight("Errors"), ConsoleFormatters.BoldColored(result.Errors.ToString(), AnsiColor.Red));
        }

        // The caller chooses this row's label, and the row is skipped when the count is zero.
        if (result.NoBaseline > 0)
        {
            statsTable.AddRow(ConsoleFormatters.Highlight(noBaselineLabel), ConsoleFormatters.BoldColored(result.NoBaseline.ToString(), AnsiColor.Yellow));
        }

        Console.Write(statsTable);
        Console.Spacing();
    }
}
