using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Handles the literal form <c>SET CONTEXT_INFO 0xHH[HH...]</c> as a single
    /// <c>SYSTEM$WRITE_CONTEXT_INFO(X'…')</c> call. Payloads above 128 bytes stay with the
    /// fallback.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlSetContextInfoLiteralReplacer : TSqlSetContextInfoReplacerBase
    {
        private const string HexLiteralPrefix = "0x";
        private const char HexPadDigit = '0';
        private const string NullLiteralText = "NULL";

        /// <inheritdoc/>
        protected override bool IsConvertibleValue(SqlExpr argument, TSqlToSnowContext context)
        {
            if (!(argument is SqlLiteralExpr expr) || !(expr.Literal is SqlLiteral literal))
            {
                return false;
            }

            string text = literal.Text;
            // Only literals whose text starts with 0x in any letter case are converted; any other
            // literal stays with the fallback.
            if (text == null || !text.StartsWith(HexLiteralPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            string digits = text.Substring(HexLiteralPrefix.Length);
            // An empty digit string passes this check, so a bare 0x is accepted and later becomes
            // NULL.
            if (!digits.All(Uri.IsHexDigit))
            {
                return false;
            }

            // The limit counts hex digits after padding, so 256 digits equal 128 bytes; 0xABC pads
            // to 4 digits, which is 2 bytes.
            return ToByteDigits(text).Length <= 256;
        }

        /// <inheritdoc/>
        protected override SqlStat NewNode(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
        {
            // The cast is sound because IsApplicable has already checked that the argument is a
            // hex literal.
            return TSqlContextRenmeVik.BuildWrite(
                BuildHexText(ToByteDigits(((SqlLiteralExpr)node.Argument).Literal.Text)));
        }

        /// <summary>
        /// Normalizes the tokenized hex text to an even-length, byte-aligned digit sequence.
        /// TSQL permits odd-length byte payloads by left-padding the final byte, so:
        /// <c>0xABC</c> → <c>0ABC</c> → <c>X'0ABC'</c>.
        /// </summary>
        private static string ToByteDigits(string text)
        {
            string digits = text.Substring(HexLiteralPrefix.Length);
            if (digits.Length % 2 != 0)
            {
                // Padding goes on the left so the leading nibble becomes its own byte, for example
                // ABC becomes 0ABC.
                digits = HexPadDigit + digits;
            }

            // Upper case keeps the output the same no matter which case the source digits used.
            return digits.ToUpperInvariant();
        }

        /// <summary>
        /// Builds a SQL hex literal. A degenerate <c>0x</c> without digits lowers to <c>NULL</c>.
        /// </summary>
        private static SqlExpr BuildHexText(string digits)
        {
            if (digits.Length == 0)
            {
                return Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.Null));
            }

            return Sql.LiteralExpr(digits);
        }
    }
}
