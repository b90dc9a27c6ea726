using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Runs an action inside a Spectre.Console <see cref="LiveDisplayContext"/> with the
/// panel-rendering contract that every cloud command relies on:
///
///   - Dimensions are validated/fixed first.
///   - The cursor is shown again if the terminal is interrupted mid-run, and always
///     once the run ends.
///   - Exactly one trailing line is written after the live region so the next block
///     starts on its own line.
/// </summary>
public static class LiveDisplayRunner
{
    // Raw ANSI sequence that shows the cursor; written directly when the process is interrupted.
    private const string ShowCursorAnsiEscape = "\u001b[?25h";

    /// <summary>
    /// Runs <paramref name="action"/> with the shared Live-display contract:
    /// dimensions fixed before Start (<see cref="ConsoleExtensions.EnsureUsableDimensions"/>),
    /// cursor restored if the terminal is interrupted mid-run, cursor shown when the run ends,
    /// and one trailing line written afterwards.
    /// </summary>
    /// <param name="autoClear">Clears the live region when the action completes.</param>
    /// <param name="swallowCancellation">Swallows an <see cref="OperationCanceledException"/> so
    /// a mid-run cancel still lets the caller print its confirmation.</param>
    public static async Task RunAsync(
        IAnsiConsole console,
        string initialText,
        bool autoClear,
        bool swallowCancellation,
        Func<LiveDisplayContext, Task> action)
    {
        // Dimensions are fixed before Start because the live region is laid out from them when it
        // opens.
        console.EnsureUsableDimensions();

        // Ctrl+C can end the process before the finally block runs, so the cursor escape is
        // written straight to the real console from the handler.
        ConsoleCancelEventHandler restoreCursor = (_, _) => System.Console.Write(ShowCursorAnsiEscape);
        System.Console.CancelKeyPress += restoreCursor;
        try
        {
            await console.Live(new Text(initialText))
                .AutoClear(autoClear)
                .StartAsync(action);
        }
        catch (OperationCanceledException) when (swallowCancellation)
        {
        }
        finally
        {
            // The handler is removed first so a later Ctrl+C outside this run does not write the
            // escape again.
            System.Console.CancelKeyPress -= restoreCursor;
            console.Cursor.Show();
        }

        // Runs after the finally block, so it is skipped when an exception escapes, including a
        // cancellation that is not swallowed.
        AnsiConsoleExtensions.WriteLine(console);
    }
}
