using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Cross-option validation shared by the two resident-process start commands
/// (<see cref="DataWorkerStartCommand"/>, <see cref="DataRunnerStartCommand"/>) — the combinations
/// are settings-class rules, so they live here once instead of being duplicated on both Settings.
/// </summary>
internal static class LocalStartSettingsValidation
{
  /// <summary>
  /// Rejects <c>--skip-doctor</c> / <c>--detach</c> without <c>--local</c>, <c>--ready-timeout</c>
  /// without <c>--detach</c>, and a non-positive <c>--ready-timeout</c>; otherwise <c>Success</c>.
  /// </summary>
  public static ValidationResult Validate(bool local, bool detach, int? readyTimeoutSeconds, bool skipDoctor = false)
  {
    // The checks run in order and the first failing rule wins, so a single call reports at most
    // one error.
    if (skipDoctor && !local)
    {
      return ValidationResult.Error("--skip-doctor only applies to a local process; add --local.");
    }

    if (detach && !local)
    {
      return ValidationResult.Error("--detach only applies to a local process; add --local.");
    }

    // This applies whenever --ready-timeout is given, even with a valid value, if --detach is
    // missing.
    if (readyTimeoutSeconds.HasValue && !detach)
    {
      return ValidationResult.Error(
        "--ready-timeout only applies with --detach; add --detach or drop it.");
    }

    // A null timeout compares false with <= 0 and so succeeds; zero or a negative number is
    // rejected.
    return readyTimeoutSeconds <= 0
      ? ValidationResult.Error("--ready-timeout must be a positive number of seconds.")
      : ValidationResult.Success();
  }
}
