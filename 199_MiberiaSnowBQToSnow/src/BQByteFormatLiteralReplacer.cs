/*
 * NewNode checks the literal text once for a \x escape and uses the result for two things: the
 * format argument and how ParseByteLiteral shapes the text. In UTF8 mode the text is only stripped
 * of its prefix and quotes. In HEX mode ToHexBytes rewrites every character as hex digits, so the
 * whole string is valid hex for TRY_TO_BINARY.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replacer that will parse all b'hello' sintax expressions and will transform them into
    /// TRY_TO_BINARY(text, 'HEX') when the literal has \x escapes, or TRY_TO_BINARY(text, 'UTF8') otherwise
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQByteFormatLiteralReplacer : SingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, BQToSnowContext>
    {
        private const string HexFormat = "HEX";
        private const string Utf8Format = "UTF8";
        private const string HexEscapePrefix = "\\x";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlLiteralExpr node, BQToSnowContext context)
        {
            return node.Literal.Text.StartsWith("b'", StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlExpr NewNode(SqlLiteralExpr node, BQToSnowContext ctx)
        {
            // The search ignores case, so \X also selects HEX. ToHexBytes accepts both x and X in
            // the same way.
            var hasHexEscape = node.Literal.Text.IndexOf(HexEscapePrefix, StringComparison.OrdinalIgnoreCase) >= 0;
            var format = hasHexEscape ? HexFormat : Utf8Format;

            var literalText = ParseByteLiteral(node.Literal.Text, hasHexEscape);

            var parameters = Sql.ArgumentList(new List<SqlArgumentBase>()
            {
                Sql.Argument(Sql.LiteralExpr(literalText)),
                Sql.Argument(Sql.LiteralExpr(format))
            });

            return Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_BINARY"), parameters);
        }

        private static string ParseByteLiteral(string literal, bool hasHexEscape)
        {
            // Every single quote is removed, not just the delimiters, so b'it''s' becomes "it''s'"
            // after Substring(2) and then "its".
            var trimmedNodeValueText = (literal.StartsWith("b'", StringComparison.OrdinalIgnoreCase)
                                            ? literal.Substring(2)
                                            : literal).Replace("'", string.Empty);
            if (!hasHexEscape) return trimmedNodeValueText;

            return ToHexBytes(trimmedNodeValueText);
        }

        private static string ToHexBytes(string content)
        {
            var sb = new StringBuilder(content.Length * 2);
            var i = 0;
            while (i < content.Length)
            {
                // An escape is decoded only when a backslash, x or X and two hex digits are all
                // present. The i + 3 < Length test keeps content[i + 3] in range. For example,
                // \x41 appends 41 and moves four characters ahead.
                if (i + 3 < content.Length && content[i] == '\\' && (content[i + 1] == 'x' || content[i + 1] == 'X')
                    && Uri.IsHexDigit(content[i + 2]) && Uri.IsHexDigit(content[i + 3]))
                {
                    sb.Append(content[i + 2]).Append(content[i + 3]);
                    i += 4;
                    continue;
                }

                // Any other character, a lone backslash included, is written as its UTF-8 bytes
                // with two lowercase hex digits per byte. For example, A gives 41 and é gives
                // c3a9.
                foreach (var b in Encoding.UTF8.GetBytes(content[i].ToString()))
                {
                    sb.Append(b.ToString("x2"));
                }

                i++;
            }

            return sb.ToString();
        }
    }
}
