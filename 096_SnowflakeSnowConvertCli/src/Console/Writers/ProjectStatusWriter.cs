/*
 * Renders a project status report to a Spectre.Console console as headed tables and dim notes, all
 * built from one ProjectStatusData snapshot. WriteStatus is the only public entry point. It stores
 * the extended flag in a field and writes project context, any environments, and the registry
 * overview and summary. When the flag is set, it adds the inventory and two ranked issue tables,
 * and it always ends with a fixed dim footer. Create*Table helpers fix column layouts, while
 * static Format* and Build* helpers turn counts into markup strings, using singular/plural wording
 * and "N/A" or dash placeholders.
 */
using System.Globalization;
using Snowflake.SnowConvert.Cli.Commands.Project;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Writes project status in a structured, VS Code-like layout.
/// Sections: Header → Project context → Registry overview → Registry summary → mode-only data sections.
/// Project context includes <see cref="ProjectStatusData.DefaultConnection"/> when the row is populated.
/// </summary>
public class ProjectStatusWriter
{
    /// <summary>
    /// Longest project description shown as is. A longer one keeps its first 119 characters plus
    /// "…", so the cell is exactly 120 characters.
    /// </summary>
    private const int DescriptionConsoleMaxLength = 120;
    /// <summary>
    /// Narrower limit for the environments table, applied through FormatOptionalTruncated. For
    /// example, a 70-character description becomes 55 characters plus "…".
    /// </summary>
    private const int EnvironmentDescriptionConsoleMaxLength = 56;

    private readonly IAnsiConsole _console;
    /// <summary>
    /// Set at the start of every WriteStatus call and read later by WriteStatus and
    /// WriteExtendedDriftDetails, so it carries the current call's choice. Sharing one instance
    /// between concurrent calls would let one call's flag affect another's output.
    /// </summary>
    private bool _showExtendedSections;

    public ProjectStatusWriter(IAnsiConsole console)
    {
        _console = console;
    }

    /// <summary>
    /// Writes every section in a fixed order. showExtendedSections adds the inventory, ranked
    /// objects and common codes, and also enables the drift detail line inside the registry
    /// overview.
    /// </summary>
    public void WriteStatus(ProjectStatusData data, bool showExtendedSections = false)
    {
        // Must be assigned before WriteRegistryOverview runs, because WriteExtendedDriftDetails
        // reads this field instead of taking a parameter.
        _showExtendedSections = showExtendedSections;
        _console.Header($"Project status: {data.ProjectName}");

        // Section 1: Project context
        WriteProjectContext(data);
        // The environments table and the blank line before it are both skipped when no
        // environments are listed.
        if (data.EnvironmentDetails.Count > 0)
        {
            _console.Spacing(1);
            WriteEnvironmentsTable(data);
        }

        // Section 2: Registry overview, registry summary
        WriteMajorBreak();
        // This is only a warning: the overview and summary still render, and the category line
        // falls back to a fixed all-zero string.
        if (!data.RegistryInitialized)
        {
            _console.MarkupLine(ConsoleFormatters.WarningColor("Registry not initialized."));
            _console.Spacing(1);
        }
        WriteRegistryOverview(data);
        WriteMajorBreak();
        WriteRegistrySummary(data);

        // Progressive disclosure: Section 3 (Inventory, ranked lists) and Section 4 when requested
        if (_showExtendedSections)
        {
            // A single blank line comes before the extended block, and only if inventory, ranked
            // objects or common codes will print. WriteMostCommonIssues uses the same
            // TotalInstances test, so the spacing matches its output.
            var hasInventory = data.ObjectTypeCounts.Count > 0 || data.SourceLocationCounts.Count > 0;
            if (hasInventory || data.ObjectsRankedByIssueLoad.Count > 0 || data.IssueCategories.TotalInstances > 0)
            {
                _console.Spacing(1);
            }

            if (hasInventory)
            {
                WriteInventory(data);
            }
            WriteObjectsWithMostIssues(data);
            WriteMostCommonIssues(data);
        }

        // Written on every call, after the extended sections when they are shown, so it always
        // closes the report.
        _console.MarkupLine(ConsoleFormatters.Dim("Conversion and issue metrics below are from the code unit registry."));
    }

    /// <summary>
    /// Max data rows for the ranked issue tables.
    /// </summary>
    private static int IssueRankingTableCap => 10;

    /// <summary>Blank line between major sections for readability.</summary>
    private void WriteMajorBreak()
    {
        _console.Spacing(1);
    }

    /// <summary>
    /// Two-column label/value layout shared by project context and the registry overview. The
    /// 26-wide label column matches the Metric column of the summary table.
    /// </summary>
    private static Table CreatePropertyValueTable()
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Property")).Width(26))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));
    }

    private static Table CreateEnvironmentTable()
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Name")).Width(14))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Snowflake database")).Width(22))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Snowflake schema")).Width(22))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Description")));
    }

    private static Table CreateMetricCountDetailTable()
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(26))
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Count")).RightAligned()
            )
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Detail")));
    }

    /// <summary>
    /// labelWidth lets Inventory (26) and Source locations (36) share one layout with different
    /// label widths.
    /// </summary>
    private static Table CreateLabelCountTable(string labelHeader, int labelWidth)
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold(labelHeader)).Width(labelWidth))
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Code units")).RightAligned()
            );
    }

    private static Table CreateIssueLoadTable()
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")).Width(14))
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Instances")).RightAligned()
            )
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Unique codes")).RightAligned()
            );
    }

    private static Table CreateCodeInstancesTable()
    {
        return ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Code")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Instances")).RightAligned());
    }

    /// <summary>Bold subsection header.</summary>
    private void WriteSubSectionTitle(string title)
    {
        _console.MarkupLine($"[bold]{title}[/]");
    }

    /// <summary>
    /// Section 1: All information read from project.yml and local metadata.
    /// </summary>
    private void WriteProjectContext(ProjectStatusData data)
    {
        WriteSubSectionTitle("Project context");
        // The mandatory rows come first. The optional rows further down are added only when their
        // value is non-empty, so the row count varies between projects.
        var table = CreatePropertyValueTable();
        table.AddRow(
            ConsoleFormatters.Highlight("Project root", AnsiColor.Teal),
            data.ProjectRootPath.EscapeMarkup());
        table.AddRow(
            ConsoleFormatters.Highlight("Project id", AnsiColor.Teal),
            data.ProjectId.EscapeMarkup());
        table.AddRow(
            ConsoleFormatters.Highlight("Project name", AnsiColor.Teal),
            data.ProjectName.EscapeMarkup());
        table.AddRow(
            ConsoleFormatters.Highlight("Project type", AnsiColor.Teal),
            data.ProjectTypeDisplay.EscapeMarkup());
        // The source language is written raw next to a fixed "→ Snowflake" target, unlike the
        // escaped cells around it.
        table.AddRow(ConsoleFormatters.Highlight("Source language", AnsiColor.Teal), $"{data.SourceLanguage} → Snowflake");
        // InvariantCulture keeps the timestamp format independent of the machine's locale.
        table.AddRow(
            ConsoleFormatters.Highlight("Created at", AnsiColor.Teal),
            data.CreatedAt.ToString(CultureInfo.InvariantCulture));
        if (!string.IsNullOrEmpty(data.CreatedBy))
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Created by", AnsiColor.Teal),
                data.CreatedBy.EscapeMarkup());
        }
        if (!string.IsNullOrEmpty(data.Description))
        {
            // Truncation runs before EscapeMarkup, so the cut can never split an escaped bracket
            // pair. For example, a 130-character description becomes its first 119 characters plus
            // "…".
            var descText = data.Description.Length <= DescriptionConsoleMaxLength
                ? data.Description
                : data.Description.Substring(0, DescriptionConsoleMaxLength - 1) + "…";
            table.AddRow(
                ConsoleFormatters.Highlight("Description", AnsiColor.Teal),
                descText.EscapeMarkup());
        }
        if (!string.IsNullOrEmpty(data.CloudProjectId))
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Cloud project id", AnsiColor.Teal),
                data.CloudProjectId.EscapeMarkup());
        }
        if (!string.IsNullOrEmpty(data.DefaultConnection))
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Snowflake connection", AnsiColor.Teal),
                data.DefaultConnection.EscapeMarkup());
        }
        _console.Write(table);
    }

    private void WriteEnvironmentsTable(ProjectStatusData data)
    {
        WriteSubSectionTitle("Environments (project.yml)");
        var table = CreateEnvironmentTable();
        foreach (var env in data.EnvironmentDetails)
        {
            // An empty database or schema shows a dim dash instead of a blank cell.
            var dbCell = string.IsNullOrEmpty(env.SnowflakeDatabase)
                ? ConsoleFormatters.Dim("—")
                : env.SnowflakeDatabase.EscapeMarkup();
            var schemaCell = string.IsNullOrEmpty(env.SnowflakeSchema)
                ? ConsoleFormatters.Dim("—")
                : env.SnowflakeSchema.EscapeMarkup();
            var descCell = FormatOptionalTruncated(env.Description, EnvironmentDescriptionConsoleMaxLength);
            table.AddRow(
                env.Name.EscapeMarkup(),
                dbCell,
                schemaCell,
                descCell);
        }
        _console.Write(table);
    }

    /// <summary>
    /// Returns a dim dash for null or empty text. Otherwise it cuts the text to maxLen characters
    /// (maxLen - 1 kept plus "…") and escapes it. maxLen must be at least 1 for non-empty text, or
    /// Substring receives a negative length.
    /// </summary>
    private static string FormatOptionalTruncated(string? text, int maxLen)
    {
        if (string.IsNullOrEmpty(text))
        {
            return ConsoleFormatters.Dim("—");
        }

        var line = text.Length <= maxLen ? text : text.Substring(0, maxLen - 1) + "…";
        return line.EscapeMarkup();
    }

    /// <summary>
    /// Section 2: Overview table; category line from <see cref="ProjectStatusData.IssueCategories"/>; optional extended drift detail.
    /// </summary>
    private void WriteRegistryOverview(ProjectStatusData data)
    {
        // Writes the table, the category line, a warning when the drift query failed, and then the
        // extended drift note. The last two print nothing in the common case.
        WriteSubSectionTitle("Registry overview");
        WriteRegistryOverviewTable(data);
        _console.MarkupLine(BuildCategoryInstancesMarkup(data));
        WriteSqlDriftWarning(data);
        WriteExtendedDriftDetails(data);
    }

    private void WriteRegistryOverviewTable(ProjectStatusData data)
    {
        var overview = CreatePropertyValueTable();
        // Shows, for example, "3 of 40", with the count bold and the total dim.
        overview.AddRow(
            ConsoleFormatters.Highlight("Code units with issues", AnsiColor.Teal),
            $"{ConsoleFormatters.Bold(data.CodeUnitsWithIssuesCount.ToString())} {ConsoleFormatters.Dim($"of {data.TotalCodeUnits}")}");
        // A non-zero count switches to warning color so missing references stand out; zero stays
        // bold.
        overview.AddRow(
            ConsoleFormatters.Highlight("Code units (missing references)", AnsiColor.Teal),
            data.CodeUnitsMissingReferencesCount > 0
                ? ConsoleFormatters.WarningColor(data.CodeUnitsMissingReferencesCount.ToString())
                : ConsoleFormatters.Bold(data.CodeUnitsMissingReferencesCount.ToString()));
        overview.AddRow(
            ConsoleFormatters.Highlight("Total issue instances", AnsiColor.Teal),
            ConsoleFormatters.Bold(data.IssueCategories.TotalInstances.ToString()));
        overview.AddRow(
            ConsoleFormatters.Highlight("Unique issue codes", AnsiColor.Teal),
            ConsoleFormatters.Bold(data.IssueCategories.UniqueCodesCount.ToString()));
        overview.AddRow(ConsoleFormatters.Highlight("SQL drift (registry)", AnsiColor.Teal), FormatSqlDriftSummaryCell(data));

        _console.Write(overview);
    }

    private void WriteSqlDriftWarning(ProjectStatusData data)
    {
        // Nothing is written on success. On failure, the overview cell already reads "Unknown
        // (query failed)", and this line adds the error text.
        if (data.SqlDrift.QuerySucceeded)
        {
            return;
        }

        // The error text is escaped before being wrapped in dim markup, since it can contain
        // brackets. A blank error leaves just the warning sentence.
        var detail = string.IsNullOrWhiteSpace(data.SqlDrift.QueryError)
            ? string.Empty
            : " " + ConsoleFormatters.Dim("(" + data.SqlDrift.QueryError.EscapeMarkup() + ")");
        _console.MarkupLine(
            ConsoleFormatters.WarningColor("Could not query SQL drift from the registry.") + detail);
    }

    /// <summary>
    /// Extended-only detail, written when the registry reports unsynced SQL changes.
    /// </summary>
    private void WriteExtendedDriftDetails(ProjectStatusData data)
    {
        if (!_showExtendedSections || !data.SqlDrift.HasUnsyncedChanges)
        {
            return;
        }

        // Modified tracked files take precedence, matching the "Yes —" branch of
        // FormatSqlDriftSummaryCell. Otherwise the drift comes only from path differences.
        if (data.SqlDrift.ModifiedCodeUnitsCount > 0)
        {
            _console.MarkupLine(
                ConsoleFormatters.Dim(
                    "Tracked SQL files differ from the registry (modified file changes)."));
            return;
        }

        _console.MarkupLine(
            ConsoleFormatters.Dim(
                "Registry reports path differences; no tracked files are marked as modified-only drift."));
    }

    private static string BuildCategoryInstancesMarkup(ProjectStatusData data)
    {
        // Without an initialized registry, the line is a fixed all-zero string that ignores
        // whatever counts IssueCategories holds.
        if (!data.RegistryInitialized)
        {
            return "[grey]Issue instances by category: EWI=0 NORVEVEX=0 PRF=0 OOS=0[/]";
        }

        var c = data.IssueCategories;
        var raw =
            $"{"Issue instances by category:"} EWI={c.EwiCount} NORVEVEX={c.NorvevexCount} PRF={c.PrfCount} OOS={c.OosCount}";
        // Doubling "[" keeps any literal opening bracket in the text from being read as a markup
        // tag once the grey wrapper is added.
        var escaped = raw.Replace("[", "[[", StringComparison.Ordinal);
        return $"[grey]{escaped}[/]";
    }

    /// <summary>
    /// Registry summary: Metric | Count | Detail.
    /// Headline SQL file drift lives in <see cref="WriteRegistryOverviewTable"/>; per-category issue counts are marked up in <see cref="BuildCategoryInstancesMarkup"/>.
    /// </summary>
    private void WriteRegistrySummary(ProjectStatusData data)
    {
        WriteSubSectionTitle("Code unit registry");
        var table = CreateMetricCountDetailTable();
        // The three detail cells use different bases: Registered depends on reference counts,
        // Converted is compared with the total, and Deployable is compared with the converted
        // count.
        table.AddRow(
            ConsoleFormatters.Highlight("Registered", AnsiColor.Teal),
            ConsoleFormatters.Bold(data.TotalCodeUnits.ToString()),
            FormatRegisteredDetail(data));
        table.AddRow(
            ConsoleFormatters.Highlight("Converted", AnsiColor.Teal),
            ConsoleFormatters.Bold(data.ConvertedCount.ToString()),
            FormatOfTotalPhrase(data.ConvertedCount, data.TotalCodeUnits, "code units"));
        table.AddRow(
            ConsoleFormatters.Highlight("Deployable", AnsiColor.Teal),
            ConsoleFormatters.Bold(data.DeployableCount.ToString()),
            FormatDeployableDetail(data));
        _console.Write(table);
    }

    /// <summary>
    /// Section 3 (extended only): object type counts and source locations.
    /// </summary>
    private void WriteInventory(ProjectStatusData data)
    {
        WriteSubSectionTitle("Inventory");
        if (data.ObjectTypeCounts.Count > 0)
        {
            var objectTypeTable = CreateLabelCountTable("Object type", 26);
            // Rows stop after the first 12 in the collection's existing order; no sorting happens
            // here.
            var shown = 0;
            foreach (var row in data.ObjectTypeCounts)
            {
                if (shown >= 12)
                {
                    break;
                }
                objectTypeTable.AddRow(
                    ConsoleFormatters.Highlight(row.ObjectTypeLabel.EscapeMarkup(), AnsiColor.Teal),
                    ConsoleFormatters.Bold(row.Count.ToString()));
                shown++;
            }

            _console.Write(objectTypeTable);
            // Overflow note. For example, 15 object types give "… and 3 more (showing first 12 of
            // 15)."
            if (data.ObjectTypeCounts.Count > 12)
            {
                var restObjectTypes = data.ObjectTypeCounts.Count - 12;
                _console.MarkupLine(
                    ConsoleFormatters.Dim(
                        $"… and {restObjectTypes} more (showing first {12} of {data.ObjectTypeCounts.Count})." +
                        " More rows exist; run with --full to see extended tables."));
            }

            // A blank line separates the two inventory tables, but only when the second one will
            // be written.
            if (data.SourceLocationCounts.Count > 0)
            {
                _console.Spacing(1);
            }
        }

        // Called even when there are no object types, so the Inventory title can be followed
        // directly by source locations. The method returns early when that list is empty too.
        WriteSourceLocations(data);
        _console.Spacing(1);
    }

    /// <summary>
    /// Code unit counts by source location, first rows only.
    /// </summary>
    private void WriteSourceLocations(ProjectStatusData data)
    {
        if (data.SourceLocationCounts.Count == 0)
        {
            return;
        }

        WriteSubSectionTitle("Source locations (registry)");
        // Wider label column for location text, with the same 12-row cap and overflow note as
        // object types.
        var sourceTable = CreateLabelCountTable("Source location", 36);
        var shown = 0;
        foreach (var row in data.SourceLocationCounts)
        {
            if (shown >= 12)
            {
                break;
            }
            sourceTable.AddRow(
                ConsoleFormatters.Highlight(row.LocationLabel.EscapeMarkup(), AnsiColor.Teal),
                ConsoleFormatters.Bold(row.Count.ToString()));
            shown++;
        }

        _console.Write(sourceTable);
        if (data.SourceLocationCounts.Count > 12)
        {
            var rest = data.SourceLocationCounts.Count - 12;
            _console.MarkupLine(
                ConsoleFormatters.Dim(
                    $"… and {rest} more (showing first {12} of {data.SourceLocationCounts.Count})." +
                    " More rows exist; run with --full to see extended tables."));
        }
    }

    /// <summary>
    /// Short table: Object | Type | Instances | Unique codes.
    /// </summary>
    private void WriteObjectsWithMostIssues(ProjectStatusData data)
    {
        if (data.ObjectsRankedByIssueLoad.Count == 0)
        {
            return;
        }

        WriteSubSectionTitle("Objects with the most issues");
        var table = CreateIssueLoadTable();
        // The cap is shared with WriteMostCommonIssues, so both ranked tables show at most 10
        // rows.
        var cap = IssueRankingTableCap;
        var shown = 0;
        foreach (var row in data.ObjectsRankedByIssueLoad)
        {
            if (shown >= cap)
            {
                break;
            }
            var obj = row.DisplayName.EscapeMarkup();
            // A missing object type shows a dim dash.
            var typeCell = string.IsNullOrEmpty(row.ObjectType)
                ? ConsoleFormatters.Dim("—")
                : row.ObjectType.EscapeMarkup();
            table.AddRow(
                obj,
                typeCell,
                ConsoleFormatters.Bold(row.TotalIssueInstances.ToString()),
                ConsoleFormatters.Bold(row.UniqueIssueCodesCount.ToString()));

            shown++;
        }

        _console.Write(table);
        if (data.ObjectsRankedByIssueLoad.Count > cap)
        {
            var rest = data.ObjectsRankedByIssueLoad.Count - cap;
            _console.MarkupLine(
                ConsoleFormatters.Dim(
                    $"… and {rest} more (showing first {cap} of {data.ObjectsRankedByIssueLoad.Count})." +
                    " More rows exist; run with --full to see extended tables."));
        }
        // The trailing blank line separates this table from the most common codes section.
        _console.Spacing(1);
    }

    /// <summary>
    /// Issue codes by count with full codes (no short aliases), after <see cref="WriteObjectsWithMostIssues"/> (extended only).
    /// </summary>
    private void WriteMostCommonIssues(ProjectStatusData data)
    {
        // The guard uses the category total instead of MostCommonIssues.Count. If the total is
        // non-zero but the list is empty, the title and an empty table still appear.
        if (data.IssueCategories.TotalInstances == 0)
        {
            return;
        }

        WriteSubSectionTitle("Most common issue codes");

        var table = CreateCodeInstancesTable();
        var cap = IssueRankingTableCap;
        // Take is lazy and is enumerated twice, by the loop and by the footer builder. Both see
        // the same first 10 entries as long as MostCommonIssues does not change in between.
        var displayed = data.MostCommonIssues.Take(cap);
        foreach (var issue in displayed)
        {
            table.AddRow(ConsoleFormatters.Highlight(issue.Code, AnsiColor.Teal), ConsoleFormatters.Bold(issue.Instances.ToString()));
        }

        _console.Write(table);
        // The legend reflects only the issue types of displayed rows, not those cut off by the
        // cap.
        var legend = BuildMostCommonIssueTypesFooter(displayed);
        if (!string.IsNullOrEmpty(legend))
        {
            _console.MarkupLine(ConsoleFormatters.Dim(legend));
        }

        if (data.MostCommonIssues.Count > cap)
        {
            var rest = data.MostCommonIssues.Count - cap;
            _console.MarkupLine(
                ConsoleFormatters.Dim(
                    $"… and {rest} more (showing first {cap} of {data.MostCommonIssues.Count})." +
                    " More rows exist; run with --full to see extended tables."));
        }
    }

    /// <summary>
    /// Short expansions are shown only when that issue type appears in the distinct codes above (e.g. not "PRF = …" if no performance remarks).
    /// </summary>
    private static string BuildMostCommonIssueTypesFooter(IEnumerable<IssueCodeCount> issues)
    {
        // Ordinal comparison means IssueType must match the labels below exactly, including case.
        var present = new HashSet<string>(StringComparer.Ordinal);
        foreach (var issue in issues)
        {
            present.Add(issue.IssueType);
        }

        // Empty input gives no legend. Input whose types match none of the four labels also ends
        // up as an empty string from the Join below, which the caller checks.
        if (present.Count == 0)
        {
            return string.Empty;
        }

        var parts = new List<string>();
        void AddIf(string typeLabel, string abbrevEqualsPhrase)
        {
            if (present.Contains(typeLabel))
            {
                parts.Add(abbrevEqualsPhrase);
            }
        }

        // The order of these calls fixes the legend order (EWI, NORVEVEX, PRF, OOS), whatever order the
        // codes appear in the table. Example output: "EWI = Conversion issues · PRF = Performance
        // remarks".
        AddIf("Conversion issues", "EWI = Conversion issues");
        AddIf("Functional differences", "NORVEVEX = Functional differences");
        AddIf("Performance remarks", "PRF = Performance remarks");
        AddIf("Out of scope", "OOS = Out of scope");
        return string.Join(" · ", parts);
    }

    private static string FormatRegisteredDetail(ProjectStatusData data)
    {
        // A zero total returns early, before any reference wording.
        var total = data.TotalCodeUnits;
        if (total == 0)
        {
            return ConsoleFormatters.Dim("No code units in registry");
        }

        var missing = data.CodeUnitsMissingReferencesCount;
        var resolved = data.CodeUnitsWithReferencesResolvedCount;
        // With no missing references, the detail is plain text, for example "40 of 40 with
        // references resolved".
        if (missing == 0)
        {
            return FormatOfTotalPhrase(resolved, total, "with references resolved");
        }

        // Singular only for exactly one. For example: "38 of 40 with references resolved, 1
        // missing reference", with the resolved count in green and the missing part in warning
        // color.
        var refWord = missing == 1 ? "reference" : "references";
        return
            $"{ConsoleFormatters.BoldColored(resolved.ToString(), AnsiColor.Green)} of {total} {"with references resolved, "}{ConsoleFormatters.WarningColor($"{missing} missing {refWord}")}";
    }

    private static string FormatOfTotalPhrase(int count, int total, string tail)
    {
        // A zero total gives "N/A" instead of "0 of 0". The count is not checked against the
        // total.
        if (total == 0)
        {
            return ConsoleFormatters.Dim("N/A");
        }

        return $"{count} of {total} {tail}";
    }

    private static string FormatSqlDriftSummaryCell(ProjectStatusData data)
    {
        var drift = data.SqlDrift;
        // The checks run in order: failed query, then no changes, then modified files, then the
        // softer non-modified or untracked case.
        if (!drift.QuerySucceeded)
        {
            return ConsoleFormatters.WarningColor("Unknown (query failed)");
        }

        if (!drift.HasUnsyncedChanges)
        {
            return ConsoleFormatters.Dim("No");
        }

        // For example, 3 modified and 2 untracked give "Yes — 3 code unit(s) with modified SQL, 2
        // untracked paths" in warning color.
        if (drift.ModifiedCodeUnitsCount > 0)
        {
            var parts = new List<string>();
            parts.Add(
                $"{drift.ModifiedCodeUnitsCount} code unit(s) with modified SQL");
            if (drift.UntrackedPathCount > 0)
            {
                var pathWord = drift.UntrackedPathCount == 1 ? "path" : "paths";
                parts.Add($"{drift.UntrackedPathCount} untracked {pathWord}");
            }

            return ConsoleFormatters.WarningColor("Yes — " + string.Join(", ", parts));
        }

        // Without modified files, drift is shown dim instead of as a warning. For example, 1
        // non-modified and 1 untracked give "No modified SQL on tracked files — 1 code unit(s)
        // (non-modified file changes only); 1 untracked path".
        var extra = new List<string>();
        if (drift.NonModifiedCodeUnitsCount > 0)
        {
            extra.Add($"{drift.NonModifiedCodeUnitsCount} code unit(s) (non-modified file changes only)");
        }

        if (drift.UntrackedPathCount > 0)
        {
            var pathWord = drift.UntrackedPathCount == 1 ? "path" : "paths";
            extra.Add($"{drift.UntrackedPathCount} untracked {pathWord}");
        }

        if (extra.Count > 0)
        {
            return ConsoleFormatters.Dim("No modified SQL on tracked files — " + string.Join(
                       "; ",
                       extra));
        }

        // Fallback used when unsynced changes are reported but the non-modified and untracked
        // counts are both zero.
        return ConsoleFormatters.Dim("Registry reports SQL path differences");
    }

    private static string FormatDeployableDetail(ProjectStatusData data)
    {
        // The zero total is checked first, so an empty registry reads "N/A" instead of "No
        // converted paths yet".
        if (data.TotalCodeUnits == 0)
        {
            return ConsoleFormatters.Dim("N/A");
        }

        if (data.ConvertedCount == 0)
        {
            return ConsoleFormatters.Dim("No converted paths yet");
        }
        // The denominator is ConvertedCount. For example, 4 deployable of 6 converted reads "4 of
        // 6 converted meeting registry deploy criteria".
        return FormatOfTotalPhrase(
            data.DeployableCount,
            data.ConvertedCount,
            "converted meeting registry deploy criteria");
    }
}
