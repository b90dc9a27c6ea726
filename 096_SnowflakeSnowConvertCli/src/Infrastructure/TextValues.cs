namespace Snowflake.SnowConvert.Cli.Infrastructure;

/// <summary>
/// Small helpers for resolving text from several possible sources, such as a CLI argument
/// or a stdin result, narrowing the nullable + blank-string case to one expression.
/// </summary>
internal static class TextValues
{
    /// <summary>
    /// Returns the first non-blank candidate, trimmed, or <c>null</c> when there is
    /// none. Candidates are checked in the order given, so that order sets the precedence.
    /// </summary>
    internal static string? FirstNonBlank(params string?[] candidates) =>
        candidates
            .Select(candidate => candidate?.Trim())
            .FirstOrDefault(candidate => !string.IsNullOrEmpty(candidate));
}
