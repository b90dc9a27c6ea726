using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// The shared <c>--exit-timeout</c> story for the two <c>--local</c> stop commands: one
/// default, one validation rule, and one effective-seconds resolution — each of which was
/// otherwise duplicated across <see cref="DataWorkerStopCommand"/> and
/// <see cref="DataRunnerStopCommand"/>.
/// </summary>
internal static class LocalStopExitTimeout
{
  /// <summary>Default seconds the <c>--local</c> stop commands wait for a self-stopping process to exit.</summary>
  public const int DefaultSeconds = 30;

  /// <summary>The effective exit timeout: the caller's value, else <see cref="DefaultSeconds"/>.</summary>
  public static int EffectiveSeconds(int? exitTimeoutSeconds) => exitTimeoutSeconds ?? DefaultSeconds;

  /// <summary>
  /// Rejects <c>--exit-timeout</c> without <c>--local</c>, and a non-positive value; otherwise
  /// <c>Success</c>.
  /// </summary>
  public static ValidationResult Validate(bool local, int? exitTimeoutSeconds)
  {
    // A value is rejected without --local even when it is positive.
    if (exitTimeoutSeconds.HasValue && !local)
    {
      return ValidationResult.Error("--exit-timeout only applies to a local process; add --local.");
    }

    // A null value passes because null <= 0 is false; EffectiveSeconds then substitutes the
    // 30-second default.
    return exitTimeoutSeconds <= 0
      ? ValidationResult.Error("--exit-timeout must be a positive number of seconds.")
      : ValidationResult.Success();
  }
}
