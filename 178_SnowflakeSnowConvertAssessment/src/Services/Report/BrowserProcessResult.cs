namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Outcome of one browser run.
/// </summary>
/// <param name="ExitCode">The process exit code; null when it never started or was killed on timeout.</param>
/// <param name="Error">What the browser wrote to its error output.</param>
/// <param name="TimedOut">True when the run was killed because it exceeded the timeout.</param>
internal sealed record BrowserProcessResult(int? ExitCode, string Error, bool TimedOut);
