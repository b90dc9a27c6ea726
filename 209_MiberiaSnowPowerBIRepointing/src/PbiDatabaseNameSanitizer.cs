/*
 * Turns a source database name into an uppercase identifier made of A–Z, digits and single
 * underscores, with UNKNOWN as the fallback.
 */
using System;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PowerBIRepointing;

public static class PbiDatabaseNameSanitizer
{
    private const string UnknownDbName = "UNKNOWN";
    private static readonly Regex NonAlphanumericUnderscoreRegex = new(@"[^A-Z0-9_]", RegexOptions.Compiled);
    private static readonly Regex ConsecutiveUnderscoresRegex = new(@"_{2,}", RegexOptions.Compiled);

    public static string Sanitize(string sourceDbName)
    {
        if (string.IsNullOrWhiteSpace(sourceDbName))
        {
            return UnknownDbName;
        }

        // Example: ' "my-db..name" ' trims and unquotes to my-db..name, then uppercases to
        // MY-DB..NAME. It becomes MY_DB__NAME and collapses to MY_DB_NAME. Non-ASCII letters are
        // replaced too, and input made only of symbols ends as UNKNOWN.
        var noQuotes = RemoveOuterQuotes(sourceDbName.Trim());
        if (string.IsNullOrWhiteSpace(noQuotes))
        {
            return UnknownDbName;
        }

        var sanitized = noQuotes.ToUpperInvariant();
        sanitized = NonAlphanumericUnderscoreRegex.Replace(sanitized, "_");
        sanitized = ConsecutiveUnderscoresRegex.Replace(sanitized, "_");
        sanitized = sanitized.Trim('_');

        return string.IsNullOrEmpty(sanitized) ? UnknownDbName : sanitized;
    }

    /// <summary>
    /// Removes one surrounding pair of double quotes. A lone " character is returned unchanged.
    /// </summary>
    public static string RemoveOuterQuotes(string input)
    {
        if (input.Length >= 2 && input.StartsWith("\"") && input.EndsWith("\""))
        {
            return input[1..^1];
        }
        return input;
    }
}
