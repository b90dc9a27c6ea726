using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Shared tail of the SPCS service-create commands: after <c>CREATE SERVICE</c> succeeds, gate on
/// <c>SYSTEM$GET_SERVICE_STATUS</c> so a helper that boots but crashes right after (a config the
/// resolver softens to a warning — a typo'd Snowflake connection, a missing credential) — or one
/// stuck <c>PENDING</c> because the compute pool is too small for it — can't leave the user with an
/// unstarted helper and a doubled recovery hint. The command fails with the service's message
/// instead (platform#13932).
/// </summary>
internal static class SpcsServiceRunningGate
{
  /// <summary>
  /// Literal placeholder text for use in user-facing hints.
  /// </summary>
  internal const string ComputePoolPlaceholder = "<compute-pool>";

  internal const string SourceConnectionPlaceholder = "<source-connection>";

  /// <summary>
  /// Upper bound on the startup wait — covers an initial <c>PENDING</c> on a tight compute pool
  /// without letting the command hang.
  /// </summary>
  internal static readonly TimeSpan Timeout = TimeSpan.FromMinutes(10);

  /// <summary>Delay between status reads.</summary>
  internal static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(10);

  /// <summary>
  /// Waits (with the shared CLI spinner) for the just-created service to report ready via
  /// <paramref name="waitForRunning"/>, whose readiness <c>Describe()</c> reason the spinner
  /// mirrors and the failure surfaces. Fails with <paramref name="notRunningError"/> and a message
  /// carrying the observed status when the service is still not running after the bounded wait.
  /// <paramref name="serviceDisplayName"/> is the human-friendly name used in the spinner line
  /// ("Waiting for &lt;name&gt; to start…"); <paramref name="recreateCommand"/> is the literal DDL
  /// the user should re-run after fixing the root cause.
  /// </summary>
  internal static async Task<Result> WaitAsync(
    IAnsiConsole console,
    ILogger logger,
    string serviceDisplayName,
    string notRunningError,
    string recreateCommand,
    Func<TimeSpan, TimeSpan, Action<SpcsServiceReadiness>?, Task<SpcsServiceReadiness>> waitForRunning)
  {
    var storedReadiness = await console.RunWithSpinnerAsync(
      $"Waiting for {serviceDisplayName} to start...",
      ctx => waitForRunning(Timeout, PollInterval, reading =>
        ctx.UpdateSpinnerMessage(
          StringExtensions.EscapeMarkup($"Waiting for {serviceDisplayName} to start ({reading.Describe()})..."))));

    if (storedReadiness.Ready)
    {
      return Result.Success();
    }

    // The last observed readiness is both logged and passed into the failure, so the user sees why
    // the service never started.
    var statusMessage = storedReadiness.Describe();
    logger.LogError(
      "{ServiceDisplayName} was created but is not running: {Readiness}",
      serviceDisplayName,
      statusMessage);

    // The failure carries the recreate command, so the message can tell the user what to re-run
    // after fixing the cause.
    return Result.Failure(
      notRunningError,
      ("message", statusMessage),
      (nameof(recreateCommand), recreateCommand));
  }
}
