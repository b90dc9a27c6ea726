using System;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
///     Utility for matching object names against SQL Server-style patterns.
///     Supports exact matching (case-insensitive) and wildcard patterns with '*'.
/// </summary>
public static class ObjectNameMatcher
{
    private static readonly char[] WildcardChars = ['*'];

    /// <summary>
    ///     Determines whether a pattern string contains wildcard characters.
    /// </summary>
    /// <param name="pattern">The pattern to check.</param>
    /// <returns>True if the pattern contains '*' characters.</returns>
    public static bool HasWildcard(string pattern)
    {
        return pattern.IndexOfAny(WildcardChars) >= 0;
    }

    /// <summary>
    ///     Tests whether an object name matches a given pattern.
    ///     If no wildcard is present, performs a case-insensitive exact match.
    ///     If wildcard is present, converts to regex and tests for a match.
    /// </summary>
    /// <param name="objectName">The database object name to test.</param>
    /// <param name="pattern">The pattern to match against. Supports '*' wildcards.</param>
    /// <returns>True if the name matches the pattern.</returns>
    public static bool IsMatch(string objectName, string pattern)
    {
        // An empty pattern matches every name, so a blank filter keeps all objects.
        if (string.IsNullOrEmpty(pattern))
        {
            return true;
        }

        if (pattern.IndexOfAny(WildcardChars) >= 0)
        {
            return IsWildcardMatch(objectName, pattern);
        }

        // Without '*', matching is exact apart from case, so "Emp" does not match "Employee".
        return string.Equals(objectName, pattern, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsWildcardMatch(string objectName, string pattern)
    {
        // Escaping first turns every other regex metacharacter into a literal. '*' becomes "\*",
        // which is then widened to ".*". The anchors force a match on the whole name, so "Emp*"
        // gives "^Emp.*$" and matches "Employee" but not "OldEmployee".
        var regexPattern = "^" + Regex.Escape(pattern)
                                      .Replace("\\*", ".*")
                           + "$";

        return Regex.IsMatch(objectName, regexPattern, RegexOptions.IgnoreCase);
    }
}
