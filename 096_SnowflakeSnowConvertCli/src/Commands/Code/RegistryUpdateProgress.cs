using System;
using System.Threading;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
///     Thread-safe <see cref="IProgress{T}"/> that bridges the engine's per-file
///     progress updates into a spinner-composed label string. The engine fires
///     its progress callback from concurrent tasks, so the latest payload is
///     stashed atomically and surfaced on demand by <see cref="Describe"/>.
/// </summary>
internal sealed class RegistryUpdateProgress : IProgress<EngineProgressUpdate>
{
    internal const string BaseMessage = "Updating code unit registry";

    private EngineProgressUpdate? _latest;

    public void Report(EngineProgressUpdate value)
    {
        // Report runs on concurrent engine tasks. Only the latest payload is kept, and earlier
        // ones are overwritten without being queued.
        Volatile.Write(ref _latest, value);
    }

    public string Describe(TimeSpan elapsed)
    {
        var elapsedLabel = $"({ConsoleFormatters.FormatElapsedTime(elapsed)} elapsed)";
        var observed = Volatile.Read(ref _latest);
        // Before the first report there is no percentage to show, so only the base message and the
        // elapsed time appear.
        if (observed is null)
        {
            return $"{BaseMessage}... {elapsedLabel}";
        }

        // Both fraction and whole-number percentages are accepted. A value of 1 or less is scaled,
        // so 0.42 shows as 42%, while 42 stays 42. The result is clamped to 0–100. An exact 1
        // reads as 100%.
        var pct = Math.Clamp(observed.Percentage <= 1 ? observed.Percentage * 100 : observed.Percentage, 0, 100);
        var actionSuffix = string.IsNullOrWhiteSpace(observed.CurrentAction)
            ? string.Empty
            : " · " + Spectre.Console.StringExtensions.EscapeMarkup(observed.CurrentAction);
        return $"{BaseMessage}... {pct:0}%{actionSuffix} {elapsedLabel}";
    }
}
