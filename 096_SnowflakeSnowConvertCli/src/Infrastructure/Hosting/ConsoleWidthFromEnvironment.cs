namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

using System;
using Spectre.Console;

/// <summary>
/// Honors the standard <c>COLUMNS</c> environment variable for the console width.
/// Spectre.Console's default touch-capability detection in the Linux terminfo path
/// reports 0 columns regardless of the terminal's actual size, which causes
/// Markup to render every word on its own line. Shells like bash already export
/// COLUMNS for interactive sessions; we fall back to Spectre's own detection when
/// the variable is absent (e.g. when scai is launched from a CI runner or a
/// piped subshell).
/// </summary>
internal static class ConsoleWidthFromEnvironment
{
    internal const string ColumnsEnvVar = "COLUMNS";

    internal static void ApplyIfSet(IAnsiConsole console)
    {
        // TryParse yields false for a missing (null), empty or non-numeric value, and zero or
        // negative widths are rejected, so in those cases the width Spectre detected on its own
        // stays in place.
        if (int.TryParse(Environment.GetEnvironmentVariable(ColumnsEnvVar), out var columns) && columns > 0)
        {
            // Setting the profile width makes Markup wrap at this column count.
            console.Profile.Width = columns;
        }
    }
}
