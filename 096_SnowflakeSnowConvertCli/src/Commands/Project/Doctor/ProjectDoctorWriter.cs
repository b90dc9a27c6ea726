/*
 * Renders ProjectDoctorData to the console: a header, a three-column table with one row per
 * finding in the order they were aggregated, a summary line of severity counts, and then a closing
 * hint chosen from those counts. The area and status labels come from ProjectDoctorDisplay.
 */
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Presents project doctor results in a Spectre table.
/// </summary>
public sealed class ProjectDoctorWriter
{
    private readonly IAnsiConsole _console;

    public ProjectDoctorWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void Write(ProjectDoctorData data)
    {
        _console.WriteLine();
        _console.MarkupLine(ConsoleFormatters.Bold("Project check", false));
        _console.MarkupLine("[dim]Command: scai project doctor — verifies layout, code unit registry, and connection names (no database login).[/]");
        _console.WriteLine();

        var table = new Table();
        table.AddColumn("Area");
        table.AddColumn("Status");
        table.AddColumn("Details");

        foreach (var finding in data.Findings)
        {
            // Area, message and detail text are escaped, because square brackets would otherwise
            // be read as Spectre markup. The status cell is markup and is passed as it is.
            var area = ProjectDoctorDisplay.GetArea(finding.Id).EscapeMarkup();
            var statusMarkup = ProjectDoctorDisplay.FormatStatusMarkup(finding.Severity);
            var details = BuildDetailsCell(finding);
            table.AddRow(area, statusMarkup, details);
        }

        _console.Write(table);
        _console.WriteLine();

        var failCount = data.CountBySeverity(DoctorSeverity.Fail);
        var warnCount = data.CountBySeverity(DoctorSeverity.Warn);
        _console.MarkupLine($"[dim]Summary: {failCount} problem(s), {warnCount} warning(s), {data.CountBySeverity(DoctorSeverity.Info)} note(s), {data.CountBySeverity(DoctorSeverity.Pass)} OK[/]");

        // Because of the early return, the warning hint appears only when there are no failures.
        // With zero failures and zero warnings, neither hint is printed.
        if (failCount > 0)
        {
            _console.WriteLine();
            _console.MarkupLine("[yellow]Fix the items marked Problem, then run [bold]scai project doctor[/] again.[/]");
            return;
        }

        if (warnCount > 0)
        {
            _console.WriteLine();
            _console.MarkupLine("[dim]Warnings are OK for early-stage projects; fix them when you need those features.[/]");
        }
    }

    /// <summary>
    /// Puts the message on the first line and, when Detail is neither null nor empty, the dimmed
    /// detail on a second line.
    /// </summary>
    private static string BuildDetailsCell(DoctorFinding f)
    {
        var summary = f.Message.EscapeMarkup();
        if (string.IsNullOrEmpty(f.Detail))
        {
            return summary;
        }

        var detail = f.Detail!.EscapeMarkup();
        return $"{summary}\n[dim]{detail}[/]";
    }
}
