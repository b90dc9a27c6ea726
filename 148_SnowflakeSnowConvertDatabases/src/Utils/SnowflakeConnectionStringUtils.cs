using System;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Utils;

public static class SnowflakeConnectionStringUtils
{
    /// <summary>
    /// Replaces the <c>database=</c> key in a connection string with <c>db=</c> so it is
    /// compatible with the .NET Snowflake driver, which expects <c>db=</c> for the database name.
    /// </summary>
    public static string NormalizeForNativeDriver(string connectionString)
    {
        // Pattern explanation:
        // (?<=^|;)  - A positive lookbehind (zero-width assertion) that ensures the match position
        //             is either at the start of the string (^) or immediately after a semicolon (;) character.
        //             This makes "database=" respect the boundary between connection string parameters.
        // \s*       - Matches any number of leading whitespace characters (0 or more occurrences).
        //             Allows for connection strings that have spaces after delimiters,
        //             e.g., "server=x; database=y" (with a space after the semicolon).
        // database  - Matches the literal text "database" (case-insensitive, see RegexOptions.IgnoreCase).
        // \s*       - Matches any optional whitespace between "database" and "=".
        //             Allows formats like "database =" where a space appears before the equals sign.
        // =         - Matches the equals sign literally.

        var pattern = @"(?<=^|;)\s*database\s*=";

        return Regex.Replace(
            connectionString,
            pattern,
            "db=",
            RegexOptions.IgnoreCase);
    }

    public static string? GetAuthenticator(string? connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            return null;
        }

        try
        {
            var parsed = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return parsed.TryGetValue("authenticator", out var value)
                ? value?.ToString()?.Trim()
                : null;
        }
        catch (ArgumentException)
        {
            return null;
        }
    }
}
