/*
 * Stacks a progress renderable with up to two activity sections below it, one for the worker and
 * one for the orchestrator. Both sections draw the same spinner frame, chosen from a
 * caller-supplied tick. A null list drops its section entirely. An empty list shows the spinner
 * beside a placeholder label. A non-empty list shows a heading and then one indented, dimmed row
 * per entry.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Renders worker and/or orchestrator activity sections below progress.
/// </summary>
internal static class ActivityRenderer
{
    internal const string WorkerActivityLabel = "Worker Activity:";
    internal const string WorkerRunningLabel = "Worker running";
    internal const string OrchestratorActivityLabel = "Orchestrator Activity:";
    internal const string OrchestratorStartingLabel = "Orchestrator starting...";

    /// <summary>
    /// Frames are picked by tick modulo the array length, so a tick of 12 selects index 2 and the
    /// animation wraps every ten ticks.
    /// </summary>
    private static readonly string[] SpinnerFrames =
    [
        "⠋", "⠙", "⠹", "⠸", "⠼",
        "⠴", "⠦", "⠧", "⠇", "⠏"
    ];

    /// <summary>
    /// Wraps a progress display with activity sections.
    /// When a section has no activity yet, shows a spinner with a "running" label.
    /// Omitted entirely when the corresponding list is null (component not enabled).
    /// </summary>
    internal static IRenderable WithActivity(
        IRenderable progressDisplay,
        IReadOnlyList<string>? workerActivity,
        IReadOnlyList<string>? orchestratorActivity,
        int spinnerTick = 0)
    {
        // One frame is computed per call and shared by both sections, so the two spinners always
        // animate in step.
        var frame = SpinnerFrames[spinnerTick % SpinnerFrames.Length];
        var items = new List<IRenderable>
        {
            progressDisplay,
            Text.Empty
        };

        if (workerActivity is not null)
        {
            items.Add(BuildSection(WorkerActivityLabel, WorkerRunningLabel, workerActivity, frame));
        }

        if (orchestratorActivity is not null)
        {
            // The blank spacer row is added only when both sections are shown, so a lone
            // orchestrator section sits directly under the progress display's trailing blank row.
            if (workerActivity is not null)
            {
                items.Add(Text.Empty);
            }

            items.Add(BuildSection(OrchestratorActivityLabel, OrchestratorStartingLabel, orchestratorActivity, frame));
        }

        return new Rows(items);
    }

    private static IRenderable BuildSection(string activityLabel, string runningLabel, IReadOnlyList<string> activity, string frame)
    {
        var grid = new Grid();
        grid.AddColumn();

        var spinner = frame.Colored(AnsiColor.Blue);

        // An empty list means the component is enabled but has reported nothing yet, so only the
        // spinner and the running label are shown, with no heading.
        if (activity.Count == 0)
        {
            grid.AddRow(new Markup($"{spinner} [dim]" + runningLabel.Bold() + "[/]"));
        }
        else
        {
            grid.AddRow(new Markup($"{spinner} [dim]" + activityLabel.Bold() + "[/]"));
            foreach (var entry in activity)
            {
                // The two leading spaces indent entries under the heading row; each entry takes
                // its own grid row.
                grid.AddRow(new Markup("  " + entry.Dim()));
            }
        }

        return grid;
    }
}
