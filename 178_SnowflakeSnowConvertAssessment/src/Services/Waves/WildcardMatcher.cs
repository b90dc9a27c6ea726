namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Case-insensitive wildcard matching: ``*`` crosses any run of characters
/// and ``?`` stands for exactly one.
/// </summary>
internal static class WildcardMatcher
{
    /// <summary>Whether the pattern matches the candidate, ignoring case.</summary>
    public static bool IsMatch(string pattern, string candidate) =>
        !string.IsNullOrEmpty(pattern)
            && System.IO.Enumeration.FileSystemName.MatchesSimpleExpression(pattern, candidate);

    /// <summary>Whether any of the patterns matches the candidate.</summary>
    public static bool AnyMatch(IEnumerable<string> patterns, string candidate) =>
        patterns.Any(pattern => IsMatch(pattern, candidate));
}
