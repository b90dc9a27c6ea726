/*
 * Rewrites SQL Server bracket-quoted identifiers that sit outside single-quoted literals: the scan
 * tracks literal state, and each '[' goes to TryRewriteBracket, which unwraps plain names or
 * double-quotes the others through EtlIdentifierQuoting.Quote.
 */
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Informatica override path: emit <c>[bracket]</c> forms as <c>"double-quoted"</c> (or unwrap plain names), masking string literals.
/// </summary>
internal static class InfPcSqlServerIdentifierNormalizer
{
    /// <summary>
    /// Such names are emitted bare, with no quotes.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex PlainIdentifier =
        new("^[A-Za-z_][A-Za-z0-9_$#]*$", System.Text.RegularExpressions.RegexOptions.Compiled);

    internal static string NormalizeBracketQuoting(string sql)
    {
        // Null, empty or bracket-free input comes back unchanged.
        if (string.IsNullOrEmpty(sql) || !sql.Contains('['))
            return sql;

        var sb = new System.Text.StringBuilder(sql.Length);
        bool inString = false;

        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];

            if (c == '\'')
            {
                sb.Append(c);
                // Inside a literal a doubled quote is an escape, so both are copied and the state
                // stays in-string; 'it''s' stays one literal.
                if (inString && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    sb.Append(sql[++i]);
                    continue;
                }
                inString = !inString;
                continue;
            }

            if (!inString && c == '[' && TryRewriteBracket(sql, i, out int end, out var replacement))
            {
                sb.Append(replacement);
                // Jumps to the closing ']', which the loop increment then skips.
                i = end;
                continue;
            }

            sb.Append(c);
        }

        return sb.ToString();
    }

    private static bool TryRewriteBracket(string sql, int open, out int end, out string replacement)
    {
        end = open;
        replacement = string.Empty;
        int close = sql.IndexOf(']', open + 1);
        if (close < 0)
            return false;

        var inner = sql.Substring(open + 1, close - open - 1);
        // Nested brackets or quotes leave this '[' as plain text.
        if (inner.Contains('[') || inner.Contains('\''))
            return false;

        // Trailing spaces are dropped, so [Name ] becomes Name.
        inner = inner.TrimEnd(' ');

        if (PlainIdentifier.IsMatch(inner))
        {
            replacement = inner;
        }
        else
        {
            replacement = EtlIdentifierQuoting.Quote(inner);
        }

        end = close;
        return true;
    }
}
