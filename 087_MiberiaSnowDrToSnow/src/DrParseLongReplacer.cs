/*
 * Rewrites PARSE_LONG calls as Snowflake TRY_TO_NUMBER calls. NewNode looks at the argument count
 * and, through TryGetLiteralRadix, at a literal radix. A call with one argument or a literal radix
 * of 10 becomes a plain conversion tagged with a conversion EWI. A literal radix of 16 gets a
 * hexadecimal format model instead. BuildTryToNumber builds both forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Converts Druid PARSE_LONG() to Snowflake TRY_TO_NUMBER() for default and hex radixes.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrParseLongReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Sixteen X characters, one per hex digit, which covers a 64-bit value.
        /// </summary>
        private const string HexFormatModel = "XXXXXXXXXXXXXXXX";
        private const int DecimalRadix = 10;
        private const int HexadecimalRadix = 16;

        protected override object[] GetSelectionKeys()
        {
            return new object[] { "PARSE_LONG" };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;
            var valueExpr = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
            // With no usable first argument there is nothing to convert, so the node is returned
            // with no EWI.
            if (arguments.Count == 0 || valueExpr == null)
                return node;

            // PARSE_LONG(v)
            if (arguments.Count == 1)
                return BuildDecimalConversion(valueExpr, ctx);

            // PARSE_LONG(v, 10) and PARSE_LONG(v, 16), other arities are left untouched.
            if (arguments.Count == 2 &&
                TryGetLiteralRadix(node, out int radix))
            {
                if (radix == DecimalRadix)
                    return BuildDecimalConversion(valueExpr, ctx);

                if (radix == HexadecimalRadix)
                    return BuildTryToNumber(valueExpr, Sql.LiteralExpr(HexFormatModel));
            }

            // Reached for three or more arguments, a radix that is not an unsigned literal, or a
            // literal other than 10 or 16, such as PARSE_LONG(v, 2). The original node is kept and
            // only flagged.
            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.DR_PARSE_LONG_UNSUPPORTED_RADIX,
                CommentPos.Left);

            return node;
        }

        private static bool TryGetLiteralRadix(SqlFunctionExpr node, out int radix)
        {
            radix = 0;
            var radixExpr = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression();
            // Short-circuits on a non-literal or non-UInt radix, leaving radix at 0. TryParse also
            // yields 0 on failure, and 0 matches neither supported radix.
            return radixExpr is SqlLiteralExpr radixLiteral &&
                   radixLiteral.Literal.Kind == LiteralKind.UInt &&
                   int.TryParse(
                       radixLiteral.Literal.Text,
                       NumberStyles.Integer,
                       CultureInfo.InvariantCulture,
                       out radix);
        }

        private SqlExpr BuildDecimalConversion(SqlExpr value, DrToSnowContext ctx)
        {
            // Passing a null format makes BuildTryToNumber emit the single-argument form
            // TRY_TO_NUMBER(value).
            var converted = BuildTryToNumber(value, null);
            EwiProcessor.AddEwiDecoration(
                converted,
                ctx,
                IssueName.DR_PARSE_LONG_CONVERTED,
                CommentPos.Left);

            return converted;
        }

        private static SqlExpr BuildTryToNumber(SqlExpr value, SqlExpr format)
        {
            var args = new System.Collections.Generic.List<SqlArgumentBase>
            {
                Sql.Argument(value)
            };

            if (format != null)
                args.Add(Sql.Argument(format));

            return Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_NUMBER"), Sql.ArgumentList(args));
        }
    }
}
