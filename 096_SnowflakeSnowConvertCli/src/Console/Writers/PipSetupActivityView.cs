using System.Collections.Concurrent;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Renders the spinner body while pip installs run. The message line carries a
/// manually rotated glyph, and the bounded snapshot of recent <c>pip install</c>
/// output keeps users oriented across a long install.
/// </summary>
internal sealed class PipSetupActivityView
{
    internal const int MaxLines = 7;
    private static readonly string[] SpinnerFrames = ["|", "/", "-", "\\"];
    private readonly ConcurrentQueue<string> lines = new();

    internal void Append(string line)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return;
        }

        lines.Enqueue(line.TrimEnd());
        // The count check and dequeue are separate steps, so with writers on several threads the
        // queue can briefly hold more than MaxLines; the view always renders at most MaxLines.
        while (lines.Count > MaxLines)
        {
            lines.TryDequeue(out _);
        }
    }

    internal IReadOnlyList<string> RecentLines => lines.ToArray();

    internal IRenderable Render(string message, int spinnerTick, int maxWidth)
    {
        var grid = new Grid();
        grid.AddColumn();
        // The tick can grow without bound, and modulo 4 picks the frame; a negative tick would
        // give a negative index.
        grid.AddRow(new Markup($"{SpinnerFrames[spinnerTick % SpinnerFrames.Length].Colored(AnsiColor.Blue)} {message.Bold()}"));

        var snapshot = lines.ToArray();
        for (var i = 0; i < MaxLines; i++)
        {
            // Empty slots are padded with blank rows so the panel keeps a constant height of
            // MaxLines plus one and does not jump as output arrives.
            grid.AddRow(i < snapshot.Length
                ? new Markup("  " + Truncate(snapshot[i], maxWidth).Dim())
                : new Markup(" "));
        }

        return grid;
    }

    private static string Truncate(string line, int maxWidth)
    {
        // The width is floored at 20 so a very narrow terminal still shows something. For example
        // maxWidth 80 gives cap 78, so a longer line keeps 77 characters plus the ellipsis.
        var cap = Math.Max(20, maxWidth - 2);
        return line.Length <= cap ? line : line[..(cap - 1)] + "…";
    }
}
