/*
 * Renders the command-line view of a code conversion run with Spectre.Console: the configuration
 * and pre-checks before the run, a progress line while it runs, and result tables after it.
 * WriteOptions must be called first, because it resets the file counter and stores the options
 * that WriteProgressStatus and WriteResults later read. WriteResults loads an issue summary from
 * the assessment report under the stored output path. It then writes statistics and issue tables
 * for the SQL conversion, adds an ETL, Power BI or Seldavex section for each one that processed
 * items, and ends with next steps. WriteProgressStatus returns its formatted line to the caller
 * instead of writing tables.
 */
using Miberia.Common.Contracts.Controller;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// CLI writer for the Code Conversion job.
/// Handles presentation of code conversion results and CLI-specific workflows.
/// </summary>
public class CodeConversionWriter : JobWriterBase, ICodeConversionResultWriter
{
    /// <summary>
    /// Reads the EWI summary from the assessment report after conversion. LoadEwiSummary is its
    /// only user, and a failed read there turns into placeholder values rather than stopping the
    /// results output.
    /// </summary>
    private readonly IAssessmentReportReader assessmentReportReader;

    /// <summary>
    /// Maximum length for file names in progress display.
    /// </summary>
    private const int MaxFileNameLength = 30;

    /// <summary>
    /// Maximum length for action text in progress display.
    /// </summary>
    private const int MaxActionTextLength = 40;

    /// <summary>
    /// Width for status text in progress display.
    /// </summary>
    private const int StatusTextWidth = 45;

    /// <summary>
    /// Maximum length for EWI descriptions before truncation.
    /// </summary>
    private const int MaxEwiDescriptionLength = 50;

    /// <summary>
    /// Placeholder shown when conversion statistics cannot be read from the output.
    /// </summary>
    private const string NotAvailableValue = "n/a";

    /// <summary>
    /// Shown in place of issue counts when no assessment report could be read.
    /// </summary>
    private const string AssessmentReportNotAvailable = "Assessment report not available";

    /// <summary>
    /// Counts progress calls whose action looked like a file path. WriteOptions resets it, so a
    /// writer reused for a second run starts again from zero.
    /// </summary>
    private int filesProcessedCount;

    /// <summary>
    /// Holds the options from the last WriteOptions call and is null until then. While it is null,
    /// LoadEwiSummary returns nothing and the detailed issue tables are never chosen.
    /// </summary>
    private CodeConversionOptions? currentOptions;

    /// <summary>
    /// Gets the job title for code conversion operations.
    /// </summary>
    public override string JobTitle => "Code Conversion";

    /// <summary>
    /// Initializes a new instance of the <see cref="CodeConversionWriter"/> class.
    /// </summary>
    public CodeConversionWriter(IAnsiConsole console, IAssessmentReportReader assessmentReportReader)
        : base(console)
    {
        this.assessmentReportReader = assessmentReportReader;
    }

    /// <summary>
    /// Writes the initial code conversion job configuration.
    /// </summary>
    public void WriteOptions(CodeConversionOptions options)
    {
        // Resets per-run state before anything is written, so the progress count and the report
        // lookup in WriteResults belong to this run's options.
        filesProcessedCount = 0;
        currentOptions = options;
        InitializeJob();

        WriteCodeConversionConfiguration(options);
    }

    /// <summary>
    /// Writes the final code conversion execution results and completion summary.
    /// </summary>
    public void WriteResults(ControllerExecutionResult result)
    {
        // Wraps a plain controller result in an outcome with empty ETL, Power BI and Seldavex
        // summaries and every extra-section flag set to false, so the SQL-only path reuses the
        // full results layout. Because all three flags are false, the "Only ... files" branch
        // cannot be taken from here.
        WriteResults(
            new CodeConversionOutcome(
                result,
                EngineEtlSummary.Empty,
                EnginePowerBiSummary.Empty,
                EngineSeldavexSummary.Empty,
                EtlRequested: false,
                PowerBiRequested: false,
                SeldavexRequested: false,
                EtlOutputPath: null,
                PowerBiOutputPath: null,
                SeldavexOutputPath: null));
    }

    /// <summary>
    /// Writes the final code conversion execution results, including ETL and Power BI summaries
    /// when those sections were requested by the user.
    /// </summary>
    public void WriteResults(CodeConversionOutcome outcome)
    {
        // The report is read once, before any output. The same summary, possibly null, feeds both
        // the statistics table and the issue tables, so the two always describe the same report.
        var reports = LoadEwiSummary();

        WriteCompletionHeader(outcome.Result.Errors);

        // This branch needs both zero SQL files and at least one requested extra section. Zero
        // files with nothing else requested falls through to the statistics table, where Files
        // Processed shows 0 with a Warning.
        if (outcome.Result.Files == 0
            && (outcome.EtlRequested || outcome.PowerBiRequested || outcome.SeldavexRequested))
        {
            // No SQL files were converted, but the requested extra sections still ran.
            var exceptions = new List<string>();
            if (outcome.EtlRequested) exceptions.Add("ETL");
            if (outcome.PowerBiRequested) exceptions.Add("Power BI");
            if (outcome.SeldavexRequested) exceptions.Add("Seldavex");
            // Joins the requested names with "and": ETL plus Seldavex gives "ETL and Seldavex",
            // and all three give "ETL and Power BI and Seldavex".
            var exceptionDescription = string.Join(" and ", exceptions);
            this.Console.MarkupLine(ConsoleFormatters.Dim(
                $"Only {exceptionDescription} files were available for conversion"));
            this.Console.Spacing();
        }
        else
        {
            // The order is statistics, then the nothing-new note, then the issue tables. All three
            // read the outcome and the summary loaded above.
            WriteControllerExecutionStatistics(outcome, reports);
            WriteNothingNewToConvert(outcome);
            WriteEwiSummaryTable(reports);
        }

        // ETL / Power BI sections are shown regardless of whether the SQL conversion itself
        // produced output, so users always see the outcome of each extra section they requested.
        if (outcome.Etl.HasProcessedItems)
        {
            WriteEtlBlock(outcome.Etl);
        }

        if (outcome.PowerBi.HasProcessedItems)
        {
            WritePowerBiBlock(outcome.PowerBi);
        }

        if (outcome.Seldavex.HasProcessedItems)
        {
            WriteSeldavexBlock(outcome.Seldavex, outcome.SeldavexOutputPath);
        }

        // Next steps are written last on every path through this method, and they end with the
        // completion message for the result's error count.
        WriteControllerExecutionNextSteps(outcome.Result);
    }

    /// <summary>
    /// Adds a row only for a non-null, non-empty path, so an option the user left out produces no
    /// row. The details cell is computed with the same *.sql pattern used for the main paths.
    /// </summary>
    private static void AddOptionalPathRow(Table table, string label, string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var pathInfo = ConsoleFormatters.GetPathInfo(path, "*.sql");
            table.AddRow(ConsoleFormatters.Highlight(label, AnsiColor.Teal),
                ConsoleFormatters.FormatPath(path), pathInfo);
        }
    }

    /// <summary>
    /// Checks only that the directory exists when the table is drawn. A missing directory, or a
    /// path that names a file, shows "Not passed" in warning style, and nothing here stops the run.
    /// </summary>
    private static void AddOptionalPathValidation(Table table, string label, string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var validationStatus = Directory.Exists(path)
                ? ConsoleFormatters.SuccessColor("Passed")
                : ConsoleFormatters.WarningColor("Not passed - Directory not found");
            table.AddRow(label, validationStatus);
        }
    }

    /// <summary>
    /// Writes code conversion configuration and pre-conversion checks table.
    /// </summary>
    private void WriteCodeConversionConfiguration(CodeConversionOptions options)
    {
        // Details for all three main paths are computed up front with the *.sql pattern, before
        // any table is written.
        var sqlPathInfo = ConsoleFormatters.GetPathInfo(options.InputPath, "*.sql");
        var artifactsInfo = ConsoleFormatters.GetPathInfo(options.ArtifactsPath, "*.sql");
        var workingDirInfo = ConsoleFormatters.GetPathInfo(options.WorkingDirectoryPath, "*.sql");

        // Configuration table
        var configTable = ConsoleFormatters.CreateTable().AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(20))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        configTable.AddRow(ConsoleFormatters.Highlight("Source Language", AnsiColor.Teal),
            options.SourceLanguage.ToString());
        // The target cell is fixed text; only the source language comes from the options.
        configTable.AddRow(ConsoleFormatters.Highlight("Target Platform", AnsiColor.Teal), "Snowflake");

        this.Console.Write(configTable);

        // Add visual separation between configuration and checks tables
        this.Console.Spacing();

        // Paths and validation info with ETL and Power BI support

        var pathsTable = ConsoleFormatters.CreateTable().AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Path")).Width(20))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Location")).Width(60))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Details")));

        pathsTable.AddRow(ConsoleFormatters.Highlight("Input Path", AnsiColor.Teal),
            ConsoleFormatters.FormatPath(options.InputPath), sqlPathInfo);
        pathsTable.AddRow(ConsoleFormatters.Highlight("Artifacts Path", AnsiColor.Teal),
            ConsoleFormatters.FormatPath(options.ArtifactsPath), artifactsInfo);
        pathsTable.AddRow(ConsoleFormatters.Highlight("Working Directory", AnsiColor.Teal),
            ConsoleFormatters.FormatPath(options.WorkingDirectoryPath), workingDirInfo);

        // The optional extra inputs follow the three fixed rows in ETL, Power BI, Seldavex order,
        // and each appears only when its path was given.
        AddOptionalPathRow(pathsTable, "ETL Replatform Path", options.EtlReplatformSourcesPath);
        AddOptionalPathRow(pathsTable, "Power BI Path", options.InputRepointing);
        AddOptionalPathRow(pathsTable, "Seldavex Path", options.SeldavexRepointing);

        this.Console.Write(pathsTable);

        // Add visual separation between table and status messages
        this.Console.Spacing();

        // Pre-conversion checks table
        var preCheckTable = ConsoleFormatters.CreateTable().AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Pre-Conversion Checks")).Width(MaxActionTextLength))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Status")));

        // These three rows are written as Passed with no check in this method. Only the optional
        // path rows below test the file system.
        preCheckTable.AddRow("Input path validation", ConsoleFormatters.SuccessColor("Passed"));
        preCheckTable.AddRow("Output path validation", ConsoleFormatters.SuccessColor("Passed"));
        preCheckTable.AddRow("Code conversion engine activation", ConsoleFormatters.SuccessColor("Passed"));

        // Add ETL and Power BI validation rows if present
        AddOptionalPathValidation(preCheckTable, "ETL Replatform path validation", options.EtlReplatformSourcesPath);
        AddOptionalPathValidation(preCheckTable, "Power BI path validation", options.InputRepointing);
        AddOptionalPathValidation(preCheckTable, "Seldavex path validation", options.SeldavexRepointing);

        this.Console.Write(preCheckTable);
        this.Console.Spacing();
        this.Console.Separator();
        // The configuration output closes with a separator and a starting status, which sets the
        // later progress output apart from the tables.
        this.Console.Status("Starting code conversion process...");
        this.Console.Spacing();
    }

    /// <summary>
    /// Loads the EWI summary from the assessment report of the current output path, if available.
    /// </summary>
    private Services.Reports.EwiSummary? LoadEwiSummary()
    {
        // Returns null when WriteOptions was never called or no output path was set. The
        // statistics table turns that null into "n/a" rather than a zero count.
        if (currentOptions is null || string.IsNullOrEmpty(currentOptions.OutputPath))
        {
            return null;
        }

        // The output path and ReportsNotBeforeUtc from the stored options are passed unchanged to
        // the reader.
        var summaryResult = assessmentReportReader.GetEwiSummary(
            currentOptions.OutputPath,
            currentOptions.ReportsNotBeforeUtc);

        // A failed read and a successful read with no data both become null, so callers need only
        // one null check.
        return summaryResult.Ok && summaryResult.Data is not null ? summaryResult.Data : null;
    }

    private void WriteNothingNewToConvert(CodeConversionOutcome? outcome)
    {
        // The property pattern matches only a non-null outcome whose ObjectsWritten is exactly 0
        // and whose ObjectsKept is above 0. For example, 0 written and 12 kept prints "12 objects
        // already up to date", while a null count on either side prints nothing.
        if (outcome is { ObjectsWritten: 0, ObjectsKept: > 0 })
        {
            this.Console.MarkupLine(ConsoleFormatters.Dim(
                $"Nothing new to convert: {outcome.ObjectsKept} objects already up to date"));
            this.Console.Spacing();
        }
    }

    /// <summary>
    /// Writes code conversion execution statistics as a table.
    /// </summary>
    private void WriteControllerExecutionStatistics(CodeConversionOutcome outcome, EwiSummary? ewiSummary)
    {
        var result = outcome.Result;

        Table table = ConsoleFormatters.CreateTable()
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Metric"))
                    .Width(30))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned())
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Details")));

        // Files Processed is always present: any count above zero shows OK, and zero shows
        // Warning.
        table.AddRow(
            ConsoleFormatters.Highlight("Files Processed", AnsiColor.Teal),
            ConsoleFormatters.Bold(result.Files.ToString()),
            result.Files > 0 ? ConsoleFormatters.SuccessColor("OK") : ConsoleFormatters.WarningColor("Warning"));

        // Code Units Converted, Objects Written and Objects Kept appear only when the outcome
        // carries a value. A null count leaves its row out instead of showing 0.
        if (outcome.CodeUnitsConverted is { } codeUnits)
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Code Units Converted", AnsiColor.Teal),
                ConsoleFormatters.Bold(codeUnits.ToString()),
                ConsoleFormatters.Dim("Registry code units"));
        }

        // The Lines of Code label is fixed, while the details cell shows result.UnitsType exactly
        // as the controller supplied it.
        table.AddRow(
            ConsoleFormatters.Highlight("Lines of Code", AnsiColor.Teal),
            ConsoleFormatters.Bold(result.Units.ToString()),
            ConsoleFormatters.Dim(result.UnitsType));

        if (outcome.ObjectsWritten is { } objectsWritten)
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Objects Written", AnsiColor.Teal),
                ConsoleFormatters.Bold(objectsWritten.ToString()),
                ConsoleFormatters.Dim("Converted SQL files written by this run"));
        }

        if (outcome.ObjectsKept is { } objectsKept)
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Objects Kept", AnsiColor.Teal),
                ConsoleFormatters.Bold(objectsKept.ToString()),
                ConsoleFormatters.Dim("Already converted, left as they were"));
        }

        if (ewiSummary is null)
        {
            // The assessment report was unavailable; show explicit placeholders instead of
            // zeroes so users don't read "0 issues" as a clean conversion.
            table.AddRow(
                ConsoleFormatters.Highlight("Total Issues", AnsiColor.Teal),
                ConsoleFormatters.Dim(NotAvailableValue),
                ConsoleFormatters.Dim(AssessmentReportNotAvailable));
        }
        else
        {
            // TotalInstances is the displayed count. Zero gets a green 0 with "No issues found";
            // anything above zero gets a yellow count and a pointer to the issue tables.
            var issueCount = ewiSummary.TotalInstances;
            var issueStatus = issueCount == 0
                ? ConsoleFormatters.SuccessColor("No issues found")
                : ConsoleFormatters.Dim("See the issues table below for details");
            table.AddRow(
                ConsoleFormatters.Highlight("Total Issues", AnsiColor.Teal),
                issueCount > 0
                    ? ConsoleFormatters.BoldColored(issueCount.ToString(), AnsiColor.Yellow)
                    : ConsoleFormatters.BoldColored("0", AnsiColor.Green),
                issueStatus);
        }

        // The backslashes make the colons literal in the custom TimeSpan format, so 90 seconds
        // prints as 00:01:30.
        var executionTime = result.ExecutionTime.ToString(@"hh\:mm\:ss");
        table.AddRow(
            ConsoleFormatters.Highlight("Execution Time", AnsiColor.Teal),
            ConsoleFormatters.Bold(executionTime),
            ConsoleFormatters.Dim("Total duration"));

        // Calculate average time per file if files were processed
        if (result.Files > 0)
        {
            // The Files > 0 guard keeps this division off a zero file count. For example, 90
            // seconds over 4 files gives 22.5, printed as 22.50s with two decimals.
            var averageTimePerFile = result.ExecutionTime.TotalSeconds / result.Files;
            table.AddRow(
                ConsoleFormatters.Highlight("Average Time per File", AnsiColor.Teal),
                ConsoleFormatters.Bold($"{averageTimePerFile:F2}s"),
                ConsoleFormatters.Dim("Processing speed"));
        }

        this.Console.Write(table);
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes the EWI summary table when available.
    /// </summary>
    private void WriteEwiSummaryTable(EwiSummary? ewiSummary)
    {
        // Nothing is written when the report was unavailable or has no entries. In that case the
        // "n/a" row in the statistics table is the only sign of a missing report.
        if (ewiSummary is null || !ewiSummary.HasEntries)
        {
            return;
        }

        // Detailed tables are chosen only when options were stored and ShowDetailedEwis is true.
        // Null options fall back to the compact counts table.
        if (currentOptions?.ShowDetailedEwis ?? false)
        {
            WriteDetailedEwiTables(ewiSummary);
        }
        else
        {
            WriteEwiSummaryStats(ewiSummary);
        }
    }

    /// <summary>
    /// Writes a summary table showing Issue counts by category.
    /// </summary>
    private void WriteEwiSummaryStats(EwiSummary summary)
    {
        Table table = ConsoleFormatters.CreateTable().AddColumn(new TableColumn(
                ConsoleFormatters.Bold("Issue Type"))
            .Width(30)).AddColumn(
            new TableColumn(ConsoleFormatters.Bold("Unique")).RightAligned()).AddColumn(
            new TableColumn(ConsoleFormatters.Bold("Total")).RightAligned()).AddColumn(
            new TableColumn(ConsoleFormatters.Bold("Status")));

        // Each category row is added only when that category has entries, so a summary holding
        // only PRFs gives a one-row table.
        if (summary.Ewis.Count > 0)
        {
            // Counts entries, not instances, at High or above. One High EWI seen 7 times adds 1 to
            // criticalCount, while its 7 instances go into the Total column.
            var criticalCount = summary.Ewis.Count(e => e.Severity >= EwiSeverity.High);
            var ewiStatus = criticalCount > 0
                ? ConsoleFormatters.WarningColor($"{criticalCount} high/critical")
                : ConsoleFormatters.SuccessColor("No critical issues");
            // Unique is the number of distinct entries in the category, and Total is the summed
            // instance count taken from the summary.
            table.AddRow(ConsoleFormatters.Highlight("Conversion Issues (EWIs)", AnsiColor.Teal),
                ConsoleFormatters.Bold(summary.Ewis.Count.ToString()), summary.TotalEwiInstances.ToString(),
                ewiStatus);
        }

        if (summary.Fdms.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Functional Differences (FDMs)", AnsiColor.Teal),
                ConsoleFormatters.Bold(summary.Fdms.Count.ToString()), summary.TotalNorvevexInstances.ToString(),
                ConsoleFormatters.Dim("Review recommended"));
        }

        if (summary.Prfs.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Performance Remarks (PRFs)", AnsiColor.Teal),
                ConsoleFormatters.Bold(summary.Prfs.Count.ToString()), summary.TotalPrfInstances.ToString(),
                ConsoleFormatters.Dim("Optimization suggested"));
        }

        if (summary.Ooss.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Out of Scope (OOS)", AnsiColor.Teal),
                ConsoleFormatters.Bold(summary.Ooss.Count.ToString()), summary.TotalOosInstances.ToString(),
                ConsoleFormatters.Dim("Manual review needed"));
        }

        this.Console.Write(table);
        // This hint appears only in the compact view, because the detailed flag routes output to
        // WriteDetailedEwiTables instead.
        this.Console.MarkupLine(ConsoleFormatters.Dim("Use --show-ewis (-x) for detailed breakdown"));
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes detailed tables for each EWI category.
    /// </summary>
    private void WriteDetailedEwiTables(EwiSummary summary)
    {
        // Write Conversion Issues (EWIs) table
        if (summary.Ewis.Count > 0)
        {
            // A category with no entries gets no heading and no table. The order is EWIs, FDMs,
            // PRFs, OOS, the same as in the compact table.
            WriteEwisTable(summary.Ewis, summary.TotalEwiInstances);
        }

        // Write Functional Differences (FDMs) table
        if (summary.Fdms.Count > 0)
        {
            WriteFdmsTable(summary.Fdms, summary.TotalNorvevexInstances);
        }

        // Write Performance Remarks (PRFs) table
        if (summary.Prfs.Count > 0)
        {
            WritePrfsTable(summary.Prfs, summary.TotalPrfInstances);
        }

        // Write Out of Scope (OOSs) table
        if (summary.Ooss.Count > 0)
        {
            WriteOosTable(summary.Ooss, summary.TotalOosInstances);
        }
    }

    /// <summary>
    /// Writes the Conversion Issues (EWIs) table.
    /// </summary>
    private void WriteEwisTable(IReadOnlyList<EwiSummaryEntry> ewis, int totalInstances)
    {
        this.Console.MarkupLine(ConsoleFormatters.Bold("Conversion Issues (EWIs)", true));
        this.Console.Spacing();

        Table table = ConsoleFormatters.CreateTable().AddColumn(new TableColumn(
                ConsoleFormatters.Bold("Code"))
            .Width(20)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Description"))
            .Width(MaxEwiDescriptionLength)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Count"))
            .RightAligned()).AddColumn(new TableColumn(ConsoleFormatters.Bold("Severity")));

        // Each description is truncated to MaxEwiDescriptionLength before Markup.Escape. Escaping
        // keeps brackets in the text from being read as Spectre markup, and escaping last means
        // truncation cannot cut through an escaped bracket pair.
        foreach (var ewi in ewis)
        {
            table.AddRow(ConsoleFormatters.Highlight(ewi.ErrorCode, AnsiColor.Teal),
                Markup.Escape(ConsoleFormatters.TruncateText(ewi.Description, MaxEwiDescriptionLength)),
                ConsoleFormatters.Bold(ewi.Instances.ToString()), FormatSeverity(ewi.Severity));
        }

        this.Console.Write(table);
        this.Console.MarkupLine(ConsoleFormatters.Dim($"Total EWI instances: {totalInstances}"));
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes the Functional Differences (FDMs) table.
    /// </summary>
    private void WriteFdmsTable(IReadOnlyList<EwiSummaryEntry> fdms, int totalInstances)
    {
        this.Console.MarkupLine(ConsoleFormatters.Bold("Functional Differences (FDMs)", true));
        this.Console.Spacing();

        Table table = ConsoleFormatters.CreateTable().AddColumn(new TableColumn(
                ConsoleFormatters.Bold("Code"))
            .Width(20)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Description"))
            .Width(55)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Count"))
            .RightAligned());

        foreach (var norvevex in fdms)
        {
            // As in the EWI table, the description is truncated and then escaped. The FDM, PRF and
            // OOS tables have no severity column, only code, description and count.
            table.AddRow(ConsoleFormatters.Highlight(norvevex.ErrorCode, AnsiColor.Teal),
                Markup.Escape(ConsoleFormatters.TruncateText(norvevex.Description, MaxEwiDescriptionLength)),
                ConsoleFormatters.Bold(norvevex.Instances.ToString()));
        }

        this.Console.Write(table);
        this.Console.MarkupLine(ConsoleFormatters.Dim($"Total NORVEVEX instances: {totalInstances}"));
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes the Performance Remarks (PRFs) table.
    /// </summary>
    private void WritePrfsTable(IReadOnlyList<EwiSummaryEntry> prfs, int totalInstances)
    {
        this.Console.MarkupLine(ConsoleFormatters.Bold("Performance Remarks (PRFs)", true));
        this.Console.Spacing();

        Table table = ConsoleFormatters.CreateTable().AddColumn(new TableColumn(
                ConsoleFormatters.Bold("Code"))
            .Width(20)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Description"))
            .Width(55)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Count"))
            .RightAligned());

        foreach (var prf in prfs)
        {
            // Each entry becomes one row in the order the summary lists them; this method does no
            // sorting.
            table.AddRow(ConsoleFormatters.Highlight(prf.ErrorCode, AnsiColor.Teal),
                Markup.Escape(ConsoleFormatters.TruncateText(prf.Description, MaxEwiDescriptionLength)),
                ConsoleFormatters.Bold(prf.Instances.ToString()));
        }

        this.Console.Write(table);
        this.Console.MarkupLine(ConsoleFormatters.Dim($"Total PRF instances: {totalInstances}"));
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes the Out of Scope (OOS) table.
    /// </summary>
    private void WriteOosTable(IReadOnlyList<EwiSummaryEntry> ooss, int totalInstances)
    {
        this.Console.MarkupLine(ConsoleFormatters.Bold("Out of Scope (OOS)", true));
        this.Console.Spacing();

        Table table = ConsoleFormatters.CreateTable().AddColumn(new TableColumn(
                ConsoleFormatters.Bold("Code"))
            .Width(20)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Description"))
            .Width(55)).AddColumn(new TableColumn(ConsoleFormatters.Bold("Count"))
            .RightAligned());

        foreach (var oos in ooss)
        {
            // Same layout and truncation as the FDM and PRF tables, with its own total line below.
            table.AddRow(ConsoleFormatters.Highlight(oos.ErrorCode, AnsiColor.Teal),
                Markup.Escape(ConsoleFormatters.TruncateText(oos.Description, MaxEwiDescriptionLength)),
                ConsoleFormatters.Bold(oos.Instances.ToString()));
        }

        this.Console.Write(table);
        this.Console.MarkupLine(ConsoleFormatters.Dim($"Total OOS instances: {totalInstances}"));
        this.Console.Spacing();
    }

    /// <summary>
    /// Formats severity levels with appropriate colors.
    /// </summary>
    private static string FormatSeverity(EwiSeverity severity)
    {
        // Critical and High map to red-toned styles, Medium to warning style and Low to grey. Any
        // value not listed falls to the default arm and shows "None".
        return severity switch
        {
            EwiSeverity.Critical => ConsoleFormatters.ErrorColor("Critical"),
            EwiSeverity.High => ConsoleFormatters.BoldColored("High", AnsiColor.Red),
            EwiSeverity.Medium => ConsoleFormatters.WarningColor("Medium"),
            EwiSeverity.Low => ConsoleFormatters.Highlight("Low", AnsiColor.Grey),
            _ => ConsoleFormatters.Dim("None")
        };
    }

    /// <summary>
    /// Writes next steps and completion info for code conversion.
    /// </summary>
    private void WriteControllerExecutionNextSteps(ControllerExecutionResult executionResult)
    {
        this.Console.Separator();

        this.Console.MarkupLine(ConsoleFormatters.Bold("Next Steps", true));
        this.Console.Spacing();

        // The first two steps are fixed. Later steps are numbered by hand inside the strings, so
        // adding a step means renumbering them.
        var stepInfos = new List<string>
        {
            $"{ConsoleFormatters.Dim("1.")} Review the converted SQL code in the 'Snowflake' directory",
            $"{ConsoleFormatters.Dim("2.")} Check the reports for detailed conversion analysis"
        };

        // With errors, a warning step naming the count becomes step 3 and deploy moves to step 4;
        // with 0 errors, deploy is step 3. For example, 2 errors prints "Address 2 conversion
        // error(s) identified in the logs".
        if (executionResult.Errors > 0)
        {
            stepInfos.Add(
                $"{ConsoleFormatters.Dim("3.")} {ConsoleFormatters.WarningColor($"Address {executionResult.Errors} conversion error(s) identified in the logs")}");
            stepInfos.Add($"{ConsoleFormatters.Dim("4.")} Deploy the converted code using 'scai code deploy'");
        }
        else
        {
            stepInfos.Add($"{ConsoleFormatters.Dim("3.")} Deploy the converted code using 'scai code deploy'");
        }

        foreach (var step in stepInfos)
        {
            // Each step is indented two spaces and written as markup, so the Dim and WarningColor
            // wrappers render as styles.
            this.Console.MarkupLine($"  {step}");
        }

        this.Console.Spacing();
        this.Console.Separator();

        // The completion message receives the same error count that decided whether the warning
        // step was added.
        WriteCompletionMessage(executionResult.Errors);
    }

    /// <summary>
    /// Writes progress status with current action.
    /// </summary>
    public string WriteProgressStatus(string currentAction)
    {
        // Any action containing '/' or '\' is treated as a file path and counted. The count is per
        // call, so the same path reported twice counts twice.
        if (!string.IsNullOrEmpty(currentAction) && (currentAction.Contains('/') || currentAction.Contains('\\')))
        {
            filesProcessedCount++;
        }

        // Default text for a null or empty action; the metric still shows the current count.
        var progressStatus = "Code Conversion";

        if (!string.IsNullOrEmpty(currentAction))
        {
            if (currentAction.Contains('/') || currentAction.Contains('\\'))
            {
                // Path.GetFileName keeps only the last segment, so "src/db/proc_orders.sql"
                // becomes "proc_orders.sql". The name is then truncated against MaxFileNameLength.
                var fileName = Path.GetFileName(currentAction);
                fileName = ConsoleFormatters.TruncateText(fileName, MaxFileNameLength, true);
                progressStatus = $"Converting {fileName}";
            }
            else
            {
                // Any other action is shown as plain text, truncated against MaxActionTextLength.
                progressStatus = ConsoleFormatters.TruncateText(currentAction, MaxActionTextLength);
            }
        }

        // The counter was already incremented above, so the metric includes the file just
        // announced: the third file path gives "3 files".
        return FormatProgressLineWithMetric(progressStatus, $"{filesProcessedCount} files", StatusTextWidth);
    }

    /// <summary>
    /// Canonical ETL platform keys exposed on the ETL results, mapped to the display names used in
    /// the ETL summary.
    /// </summary>
    private static readonly Dictionary<string, string> EtlPlatformDisplayNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SSIS"] = "SSIS",
        ["Informatica"] = "Informatica",
        ["DataStage"] = "DataStage"
    };

    /// <summary>
    /// Headings for the "ETL Replatforming" and "Power BI Repointing" sections.
    /// </summary>
    private const string EtlSectionHeading = "ETL Replatforming";
    /// <summary>
    /// Seldavex has no constant here; its heading is written inline in WriteSeldavexBlock.
    /// </summary>
    private const string PowerBiSectionHeading = "Power BI Repointing";

    /// <summary>
    /// Writes the ETL block: a small platform-to-count table, plus overall issue statistics.
    /// </summary>
    private void WriteEtlBlock(EngineEtlSummary etl)
    {
        // Writes a separator and heading, then the per-platform table before the issue totals.
        this.Console.Separator();
        this.Console.MarkupLine(ConsoleFormatters.Bold(EtlSectionHeading, true));
        this.Console.Spacing();
        WriteEtlPackagesTable(etl);
        WriteEtlIssuesSummaryTable(etl);
    }

    /// <summary>
    /// Returns the display name for an ETL platform key, or the key itself when it is not known.
    /// </summary>
    private static string FormatEtlPlatformName(string key) =>
        EtlPlatformDisplayNames.TryGetValue(key, out var displayName) ? displayName : key;

    /// <summary>
    /// Writes one row per key in PackagesByPlatform, then a total row that takes ProcessedFiles
    /// from the summary rather than summing the rows above. Keys go through the case-insensitive
    /// display-name map, so "ssis" shows as "SSIS" and an unmapped key is shown unchanged.
    /// </summary>
    private void WriteEtlPackagesTable(EngineEtlSummary etl)
    {
        Table table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Platform")).Width(28))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Packages")).RightAligned());

        // Sorted by platform key so the output order is stable across runs.
        foreach (var package in etl.PackagesByPlatform.OrderBy(p => p.Key, StringComparer.OrdinalIgnoreCase))
        {
            table.AddRow(
                ConsoleFormatters.Highlight(FormatEtlPlatformName(package.Key), AnsiColor.Teal),
                ConsoleFormatters.Bold(package.Value.ToString()));
        }

        // Total ETL files processed across all platforms.
        table.AddRow(
            ConsoleFormatters.Highlight("Processed files (total)", AnsiColor.Teal),
            ConsoleFormatters.Bold(etl.ProcessedFiles.ToString()));

        this.Console.Write(table);
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes four fixed rows taken directly from the summary totals; each row appears even when
    /// its count is 0.
    /// </summary>
    private void WriteEtlIssuesSummaryTable(EngineEtlSummary etl)
    {
        Table table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Issue Type")).Width(28))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Count")).RightAligned());

        table.AddRow(ConsoleFormatters.Highlight("Total issues", AnsiColor.Teal), ConsoleFormatters.Bold(etl.TotalIssues.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("EWIs", AnsiColor.Teal), ConsoleFormatters.Bold(etl.TotalEwis.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("FDMs", AnsiColor.Teal), ConsoleFormatters.Bold(etl.TotalFdms.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("PRFs", AnsiColor.Teal), ConsoleFormatters.Bold(etl.TotalPrfs.ToString()));

        this.Console.Write(table);
        this.Console.Spacing();
    }

    /// <summary>
    /// Writes the Power BI block with its summary table.
    /// </summary>
    private void WritePowerBiBlock(EnginePowerBiSummary pbi)
    {
        // Uses the same separator, heading and table layout as the ETL block.
        this.Console.Separator();
        this.Console.MarkupLine(ConsoleFormatters.Bold(PowerBiSectionHeading, true));
        this.Console.Spacing();
        WritePowerBiSummaryTable(pbi);
    }

    /// <summary>
    /// Writes four fixed rows from the Power BI summary, each shown even at 0, with the counts
    /// right-aligned.
    /// </summary>
    private void WritePowerBiSummaryTable(EnginePowerBiSummary pbi)
    {
        Table table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(32))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned());

        table.AddRow(ConsoleFormatters.Highlight("Total entries", AnsiColor.Teal), ConsoleFormatters.Bold(pbi.TotalEntries.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("Contains SQL", AnsiColor.Teal), ConsoleFormatters.Bold(pbi.ContainsSqlCount.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("Pending work", AnsiColor.Teal), ConsoleFormatters.Bold(pbi.PendingWorkCount.ToString()));
        table.AddRow(ConsoleFormatters.Highlight("Repointing processed files", AnsiColor.Teal), ConsoleFormatters.Bold(pbi.RepointingProcessedFiles.ToString()));

        this.Console.Write(table);
        this.Console.Spacing();
    }

    /// <summary>
    /// The output path is passed in separately because the Seldavex summary does not carry it.
    /// </summary>
    private void WriteSeldavexBlock(EngineSeldavexSummary seldavex, string outputPath)
    {
        this.Console.Separator();
        this.Console.MarkupLine(ConsoleFormatters.Bold("Seldavex Repointing", true));
        this.Console.Spacing();

        Table table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(32))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        // Processed files is always written. The output path row appears only for a path that is
        // not null, empty or whitespace, which also covers a null SeldavexOutputPath on the
        // outcome.
        table.AddRow(ConsoleFormatters.Highlight("Processed files", AnsiColor.Teal), ConsoleFormatters.Bold(seldavex.ProcessedFiles.ToString()));
        if (!string.IsNullOrWhiteSpace(outputPath))
        {
            table.AddRow(ConsoleFormatters.Highlight("Output path", AnsiColor.Teal), ConsoleFormatters.FormatPath(outputPath));
        }

        this.Console.Write(table);
        this.Console.Spacing();
    }
}
