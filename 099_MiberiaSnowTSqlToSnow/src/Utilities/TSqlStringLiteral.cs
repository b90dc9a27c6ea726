/*
 * Turns Transact-SQL character literals into their enclosed text, working from either raw token
 * text or a parsed literal expression.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Decodes Transact-SQL character string literal tokens into their enclosed value.
    /// </summary>
    public static class TSqlStringLiteral
    {
        private const char UnicodeLiteralPrefix = 'N';

        /// <summary>
        /// Trims the text, drops an N prefix, strips one pair of outer quotes, then collapses
        /// doubled quotes, so N'it''s' becomes it's. Text without outer quotes is still trimmed and
        /// has its doubled quotes collapsed.
        /// </summary>
        public static string ReadValue(string literalText)
        {
            var value = literalText.Trim();

            // Remove the national character prefix before decoding a literal that SQL Server parsed as nvarchar.
            if (value.Length > 1 && char.ToUpperInvariant(value[0]) == UnicodeLiteralPrefix && value[1] == '\'')
            {
                value = value[1..];
            }

            if (value.Length >= 2 && value[0] == '\'' && value[^1] == '\'')
            {
                value = value[1..^1];
            }

            return value.Replace("''", "'");
        }

        public static bool TryGetValue(SqlExpr expression, out string value)
        {
            if (expression is SqlNLiteralExpr national)
            {
                value = national.GetLiteral(LiteralFormat.Unquoted);
                return true;
            }

            // Only character and escaped character literals count here; a literal of any other
            // kind falls through to false with an empty value.
            if (expression is SqlLiteralExpr { Literal: { Kind: LiteralKind.Char or LiteralKind.EscapedChar } } literal)
            {
                value = literal.GetLiteral(LiteralFormat.Unquoted);
                return true;
            }

            value = string.Empty;
            return false;
        }
    }
}
