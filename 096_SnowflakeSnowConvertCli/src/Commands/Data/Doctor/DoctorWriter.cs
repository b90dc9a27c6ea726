/*
 * Renders Doctor check results to a Spectre.Console console as styled tables. Both views group
 * checks by section and file blank sections under "Other". The full view writes one table per
 * section, then prints an error, warning or success line. In that view, passing rows of the
 * "Partition key" section are collapsed into a single count row. The compact view writes one row
 * per section showing its worst status, expanding only failing and warning checks, and prints a
 * verdict only when something failed or warned.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

/// <summary>
/// Styled console writer for Doctor diagnostic results.
/// </summary>
public class DoctorWriter : IDoctorResultWriter
{
    private readonly IAnsiConsole _console;

    /// <summary>Section used when a check carries a blank <see cref="DoctorCheck.Section"/>.</summary>
    private const string FallbackSection = "Other";

    /// <summary>Header rendered above the compact check table.</summary>
    public const string DoctorChecksHeader = "Doctor Checks";

    /// <summary>Initializes a new instance of the <see cref="DoctorWriter"/> class.</summary>
    public DoctorWriter(IAnsiConsole console)
    {
        _console = console;
    }

    /// <inheritdoc />
    public void WriteResult(DoctorResult result)
    {
        WriteChecksPanel(result.Checks);

        _console.Spacing();
        // Failures take precedence over warnings, so a result with both prints only the error
        // line.
        if (result.HasFailures)
        {
            _console.Error("Doctor detected issues. Review the items above before starting your migration.");
        }
        else if (result.HasWarnings)
        {
            _console.Warning("Doctor completed with warnings. Review the recommendations before starting.");
        }
        else
        {
            // With no failures or warnings, the success text depends only on whether any check
            // carries the exact label "Local worker checks"; that check's status is not inspected
            // here.
            bool workerChecksSkipped = result.Checks.Any(c => c.Label == "Local worker checks");
            _console.Success(workerChecksSkipped
                ? "All Doctor checks that ran passed. The local worker checks were skipped — see above. You are ready to run your migration."
                : "All Doctor checks passed. You are ready to run your migration.");
        }
    }

    /// <inheritdoc />
    public void WriteCompactResult(DoctorResult result)
    {
        WriteCompactChecks(result.Checks);
    }

    /// <inheritdoc />
    public void WriteCompactChecks(IReadOnlyList<DoctorCheck> checks)
    {
        var table = ConsoleFormatters.CreateTable()
            .HideHeaders()
            .AddColumn(new TableColumn("").Width(3))
            .AddColumn(new TableColumn("Section"))
            .AddColumn(new TableColumn("Summary"));

        // Grouping is ordinal, so sections differing only by case become separate rows, and groups
        // keep the order in which their section first appears. Each group's Worst status comes
        // from Severity; for example, statuses Pass and Warning give Warning because 2 outranks 1.
        foreach (var group in checks
            .GroupBy(c => string.IsNullOrEmpty(c.Section) ? FallbackSection : c.Section, StringComparer.Ordinal)
            .Select(g => new
            {
                Section = g.Key,
                Checks = g.ToList(),
                Worst = g.Select(c => c.Status).OrderByDescending(Severity).First(),
            }))
        {
            var icon = StatusIcon(group.Worst);
            // Only a section whose worst status is Fail or Warning gets summary text, listing its
            // failing and warning checks separated by blank lines; a passing section shows just
            // its icon and name.
            var summary = group.Worst is DoctorCheckStatus.Fail or DoctorCheckStatus.Warning
                ? string.Join("\n\n", group.Checks.Where(c => c.Status is DoctorCheckStatus.Fail or DoctorCheckStatus.Warning).Select(FormatExpandedCheck))
                : string.Empty;

            table.AddRow(
                new Markup(icon),
                new Markup(group.Section.EscapeMarkup()),
                new Markup(summary));
        }

        _console.Spacing();
        _console.MarkupLine(ConsoleFormatters.Bold(DoctorChecksHeader));
        _console.Write(table);

        // The closing message is decided over all checks rather than per section, and any failure
        // outranks warnings.
        bool anyFail = checks.Any(c => c.Status == DoctorCheckStatus.Fail);
        bool anyWarn = checks.Any(c => c.Status == DoctorCheckStatus.Warning);
        if (anyFail || anyWarn)
        {
            _console.Spacing();
            if (anyFail)
            {
                _console.Error("Doctor detected issues. Review the items above before starting.");
            }
            else
            {
                _console.Warning("Doctor completed with warnings. Review before starting.");
            }
        }

        _console.Spacing();
    }

    /// <summary>
    /// Builds one multi-line markup cell from the icon and escaped label, then the escaped detail
    /// and dimmed suggestion, each only when non-blank. Escaping keeps brackets in check text from
    /// being parsed as markup.
    /// </summary>
    private static string FormatExpandedCheck(DoctorCheck check)
    {
        var detail = StatusIcon(check.Status) + " " + check.Label.EscapeMarkup();
        if (!string.IsNullOrWhiteSpace(check.Detail))
        {
            detail += "\n" + check.Detail.EscapeMarkup();
        }

        if (!string.IsNullOrWhiteSpace(check.Suggestion))
        {
            detail += "\n" + check.Suggestion.Dim();
        }

        return detail;
    }

    /// <summary>Renders checks grouped by section, with the issue count in the Partition key heading.</summary>
    private void WriteChecksPanel(IReadOnlyList<DoctorCheck> checks)
    {
        var groups = checks
            .GroupBy(c => string.IsNullOrEmpty(c.Section) ? FallbackSection : c.Section,
                StringComparer.Ordinal);

        // Spacing is written only between sections, never before the first one.
        bool first = true;
        foreach (var group in groups)
        {
            // The "Partition key" section is matched by exact ordinal name; every other section
            // shows all of its checks unchanged.
            bool isPartitionKey = string.Equals(
                group.Key, "Partition key", StringComparison.Ordinal);

            // For Partition key groups, roll the passing rows up into a single styled
            // row so the table stays readable. Warn/Fail rows stay expanded.
            int passCount = isPartitionKey
                ? group.Count(c => c.Status == DoctorCheckStatus.Pass)
                : 0;

            var visibleChecks = isPartitionKey
                ? group.Where(c => c.Status is DoctorCheckStatus.Fail or DoctorCheckStatus.Warning).ToList()
                : group.ToList();

            // A Partition key group whose checks are none of Pass, Warning or Fail would render
            // nothing, so it is skipped without a heading.
            if (isPartitionKey && visibleChecks.Count == 0 && passCount == 0)
            {
                continue;
            }

            if (!first)
            {
                _console.Spacing();
            }
            first = false;

            // Example: five Partition key checks, two warning and three passing, give "Partition
            // key — 2/5 with issues"; the denominator counts every check in the group.
            string heading = isPartitionKey
                ? $"{group.Key} — {visibleChecks.Count}/{group.Count()} with issues"
                : group.Key;
            _console.MarkupLine(ConsoleFormatters.Bold(heading));

            var table = ConsoleFormatters.CreateTable()
                .HideHeaders()
                .AddColumn(new TableColumn("").Width(3))
                .AddColumn(new TableColumn("Label"))
                .AddColumn(new TableColumn("Detail"));

            foreach (var check in visibleChecks)
            {
                var statusIcon = StatusIcon(check.Status);
                // A null detail becomes empty before escaping, and the dimmed suggestion is
                // appended only for non-passing checks.
                var detail = (check.Detail ?? string.Empty).EscapeMarkup();
                if (!string.IsNullOrWhiteSpace(check.Suggestion) && check.Status != DoctorCheckStatus.Pass)
                {
                    detail += "\n" + check.Suggestion.Dim();
                }

                table.AddRow(
                    new Markup(statusIcon),
                    new Markup(check.Label.EscapeMarkup()),
                    new Markup(detail));
            }

            // Rolled-up passes become one row after the expanded issues; for example, three passes
            // give "Partition key: 3 table(s)", and the N0 format adds group separators to large
            // counts.
            if (isPartitionKey && passCount > 0)
            {
                string passSummary = $"{passCount:N0} table(s) — no issues found in this check.";
                table.AddRow(
                    new Markup(StatusIcon(DoctorCheckStatus.Pass)),
                    new Markup($"Partition key: {passCount:N0} table(s)"),
                    new Markup(passSummary.Dim()));
            }

            _console.Write(table);
        }
    }

    /// <summary>
    /// Produces one entry per failing check, as "label: detail" or just the label when detail is
    /// empty, with a dimmed suggestion on the next line when non-blank.
    /// </summary>
    private static string BuildFailSummary(IReadOnlyList<DoctorCheck> checks)
    {
        var lines = new List<string>();
        foreach (var check in checks.Where(c => c.Status == DoctorCheckStatus.Fail))
        {
            var label = check.Label.EscapeMarkup();
            var detail = string.IsNullOrEmpty(check.Detail) ? label : $"{label}: {check.Detail.EscapeMarkup()}";
            if (!string.IsNullOrWhiteSpace(check.Suggestion))
            {
                detail += "\n" + check.Suggestion.Dim();
            }

            lines.Add(detail);
        }

        return string.Join("\n", lines);
    }

    /// <summary>
    /// Ranks statuses for picking a section's worst one: Fail 3, Warning 2, Pass 1, and any other
    /// value 0, so such a value never outranks a pass.
    /// </summary>
    private static int Severity(DoctorCheckStatus status)
    {
        return status switch
        {
            DoctorCheckStatus.Fail => 3,
            DoctorCheckStatus.Warning => 2,
            DoctorCheckStatus.Pass => 1,
            _ => 0
        };
    }

    private static string StatusIcon(DoctorCheckStatus status)
    {
        return ConsoleFormatters.CheckStatusIcon(status.ToString());
    }
}
