using System;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Helper class for handling SQL Server identifier sanitization and comparison
/// </summary>
public static class SqlServerIdentifierHelper
{
    /// <summary>
    /// Sanitize SQL Server identifiers by wrapping them in square brackets
    /// </summary>
    /// <param name="identifier">The unsanitized identifier</param>
    /// <returns>A sanitized identifier surrounded by square brackets</returns>
    public static string SanitizeIdentifier(string identifier)
    {
        // A name already wrapped in brackets is returned unchanged, so calling this twice does not
        // double-wrap.
        if (identifier.StartsWith("[") && identifier.EndsWith("]"))
        {
            return identifier;
        }

        // A closing bracket is doubled so it stays inside the name: "a]b" becomes "[a]]b]".
        return $"[{identifier.Replace("]", "]]")}]";
    }

    /// <summary>
    /// Remove surrounding square brackets (if any)
    /// </summary>
    public static string RemoveSurroundingBrackets(string identifier)
    {
        if (identifier.StartsWith("[") && identifier.EndsWith("]"))
        {
            // Only the outer brackets are removed; doubled "]]" inside the name is left as it is.
            return identifier[1..^1];
        }

        return identifier;
    }
}
