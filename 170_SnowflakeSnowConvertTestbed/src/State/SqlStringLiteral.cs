namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Provides helpers for decoding SQL single-quoted string literals that have
/// already been matched by the project's regex-based classification.
/// </summary>
internal static class SqlStringLiteral
{
    internal static string Dequote(string literal)
    {
        // Input that is not quote-wrapped, or shorter than two characters, comes back unchanged.
        if (literal.Length < 2 || literal[0] != '\'' || literal[^1] != '\'')
        {
            return literal;
        }

        // Strips the outer quotes and collapses doubled quotes, so 'it''s' becomes it's.
        return literal[1..^1].Replace("''", "'", StringComparison.Ordinal);
    }
}
