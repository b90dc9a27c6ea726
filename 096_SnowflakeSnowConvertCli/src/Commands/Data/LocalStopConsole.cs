using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Rendering for the two resident-process stop commands (<see cref="DataWorkerStopCommand"/>,
/// <see cref="DataRunnerStopCommand"/>): the outcome report (success marker or advisory note) and
/// the bounded-wait-expired failure. Extracted so both stop actions stay free of duplicated
/// CPD tokens and their SonarQube cognitive complexity within budget.
/// </summary>
internal static class LocalStopConsole
{
  /// <summary>
  /// Reports the stop outcome: a success marker by default, or an advisory warning when
  /// <paramref name="advisory"/> (e.g. "nothing to stop"). Under <c>--json</c> fills the
  /// <c>{ ok, stopped, pidFileFound }</c> envelope instead. Always returns
  /// <c>Result.Success()</c> so callers can <c>return</c> it directly.
  /// </summary>
  public static Result Report(
    IAnsiConsole console,
    IJsonEnvelopeWriter jsonEnvelope,
    string message,
    bool stopped,
    bool pidFileFound,
    bool advisory = false)
  {
    // JSON mode writes only the envelope and prints no console text; the message is not included
    // in it.
    if (jsonEnvelope.IsActive)
    {
      jsonEnvelope.SetResult(new { ok = true, stopped, pidFileFound });
      return Result.Success();
    }

    if (advisory)
    {
      console.Warning(message);
    }
    else
    {
      console.Success(message);
    }

    // Both branches end with a blank line before the caller returns.
    console.Spacing();
    return Result.Success();
  }

  /// <summary>
  /// Logs and reports the bounded wait expiring with the process still alive (regression
  /// platform#14402: a non-removing stop used to exit 0 over a live process). The pid-file
  /// removal is the authoritative "gone"; <paramref name="seconds"/> is the budget actually
  /// waited. Returns the error result for the caller to return.
  /// </summary>
  public static Result StillRunning(
    ILogger logger,
    string processName,
    int pid,
    int seconds,
    string stopCommand)
  {
    logger.LogError(
      "The local {Process} (pid {Pid}) was still running {Seconds}s after the stop signal.",
      processName, pid, seconds);
    // The parameter names pid, seconds and stopCommand become the error's template keys, so
    // renaming them changes the message arguments.
    return Result.Failure("DMG0075", ("process", processName),
      (nameof(pid), pid), (nameof(seconds), seconds), (nameof(stopCommand), stopCommand));
  }
}
