namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Applies Snowflake quoting rules so identifiers keep the intended case and characters.
/// </summary>
public static class SnowflakeIdentifierHelper
{
    public static string NormalizeIdentifier(string identifier)
    {
        // Throws on an empty string, because IsUnquotedIdentifier reads the first character.
        var isUnquotedIdentifier = IsUnquotedIdentifier(identifier);
        if (identifier.StartsWith('\"') && identifier.EndsWith('\"')) // identifier is quoted so return as is
        {
            return identifier;
        }

        if (!isUnquotedIdentifier)
        {
            return $"\"{identifier}\"";
        }

        // Example: my_table becomes MY_TABLE, while my-table becomes "my-table".
        return identifier.ToUpper(); // normalize unquoted identifiers to uppercase as per Snowflake DB naming rules
    }

    /// <summary>
    /// Names returned by queries are already stored in their resolved case, so only all-uppercase
    /// plain names stay unquoted; Orders becomes "Orders".
    /// </summary>
    public static string NormalizeIdentifierFromQueryResult(string identifier)
    {
        var isUnquotedIdentifier = IsUnquotedIdentifier(identifier);
        if (isUnquotedIdentifier && Equals(identifier, identifier.ToUpperInvariant()))
        {
            return identifier;
        }

        return $"\"{identifier}\"";
    }

    /// <summary>
    /// Like NormalizeIdentifier but leaves valid unquoted names in their given case, so orders
    /// stays orders.
    /// </summary>
    public static string NormalizeIdentifierPreservingCase(string identifier)
    {
        if (identifier.StartsWith('\"') && identifier.EndsWith('\"')) // identifier is quoted so return as is
        {
            return identifier;
        }

        if (!IsUnquotedIdentifier(identifier))
        {
            return $"\"{identifier}\"";
        }

        return identifier;
    }

    /// <summary>
    /// Requires a non-empty string; an empty one throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsUnquotedIdentifier(string identifier)
    {
        // Unquoted Snowflake identifiers adhere to the following rules:
        // 1. They must start with a letter (A-Z, a-z) or an underscore (_).
        // 2. They can only contain letters, digits (0-9), underscores (_), and dollar signs ($).
        // 3. Snowflake identifiers are case-insensitive and are typically converted to uppercase when unquoted.

        if (!char.IsAsciiLetter(identifier[0]) && identifier[0] != '_')
        {
            return false;
        }
        for (var i = 1; i < identifier.Length; i++)
        {
            var c = identifier[i];
            if (!(char.IsAsciiLetter(c) || char.IsAsciiDigit(c) || c == '_' || c == '$'))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Removes one pair of outer quotes, so a two-character input of two quotes yields an empty
    /// string.
    /// </summary>
    public static string TrimSurroundingQuotes(string input)
    {
        if (input.Length >= 2 && input.StartsWith('"') && input.EndsWith('"'))
        {
            return input[1..^1];
        }
        return input;
    }
}
