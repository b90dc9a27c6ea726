/*
 * Draws TestDoctorData to the console as a heading followed by a three-column table with one row
 * per finding, in list order. The area comes from TestDoctorDisplay, the status markup from
 * ProjectDoctorDisplay, and the details from the finding's message and detail.
 */
namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using Spectre.Console;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Cli.Console.Formatting;

/// <summary>
/// Spectre.Console renderer for the test environment check (scai test doctor).
/// </summary>
public sealed class TestDoctorWriter
{
    private readonly IAnsiConsole _console;

    public TestDoctorWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void Write(TestDoctorData data)
    {
        _console.WriteLine();
        _console.MarkupLine(ConsoleFormatters.Bold("Test doctor"));
        _console.MarkupLine("[dim]Command: scai test doctor — testing-infrastructure diagnostics and setup guidance.[/]");
        _console.WriteLine();

        var table = new Table();
        _ = table.AddColumn("Area");
        _ = table.AddColumn("Status");
        _ = table.AddColumn("Details");

        foreach (var f in data.Findings)
        {
            // Area, message and detail text are escaped because square brackets in them would
            // otherwise be parsed as Spectre markup. The status cell is passed as it is because it
            // already is markup.
            _ = table.AddRow(
                TestDoctorDisplay.GetArea(f.Id).EscapeMarkup(),
                ProjectDoctorDisplay.FormatStatusMarkup(f.Severity),
                BuildDetailsCell(f));
        }

        _console.Write(table);
        _console.WriteLine();
    }

    /// <summary>
    /// The message is always shown in bold. When Detail is null or empty, the cell holds only that
    /// bold line; otherwise the escaped Detail goes on a second line.
    /// </summary>
    private static string BuildDetailsCell(DoctorFinding f)
    {
        var bold = $"[bold]{f.Message.EscapeMarkup()}[/]";
        if (string.IsNullOrEmpty(f.Detail))
        {
            return bold;
        }

        return bold + "\n" + f.Detail.EscapeMarkup();
    }
}
