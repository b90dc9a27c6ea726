/*
 * Rewrites Redshift DATEDIFF and DATE_DIFF calls into a Snowflake DATEDIFF. Its first argument is
 * the date part, and its start and end arguments are passed through RSLiteralExprDateUtils. Date
 * parts in UnsupportedDatePart (millennium, century and decade spellings) are counted in years
 * instead. That YEAR result is divided by the number PgFunctionUtils gives for the original part
 * and wrapped in TRUNC. NewNode reads the part once, and both ProcessArguments and NewNode test it
 * against the same set, so the YEAR substitution and the division always go together.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDatediffReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        /// <summary>
        /// Matching ignores case, so "Decade", "c" and "MIL" all count as unsupported parts.
        /// </summary>
        private HashSet<string> UnsupportedDatePart = new(StringComparer.OrdinalIgnoreCase)
        {
            "MILLENNIA", "MILLENNIUM", "MIL", "MILS",
            "CENTURY", "CENTURIES", "C", "CENT", "CENTS",
            "DECADE", "DECADES", "DEC", "DECS",
        };
        protected override object[] GetSelectionKeys()
            => ["DATEDIFF", "DATE_DIFF"];
        private bool IsUnsupportedDatePart(string datePart)
            => UnsupportedDatePart.Contains(datePart);
        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The date part is read as literal text from the first argument, and a supported
            // part's spelling is reused unchanged as the emitted unit.
            var datePart = FunctionArgumentUtils.ExtractLiteralArgument(node, 0);
            var datePartAsInt = ConvertChronologicalIntervalToNumber(datePart);
            SqlArgumentList arguments = ProcessArguments(datePart, node, ctx);
            SqlExpr dateDiff = CreateNewDateDiffFunction(arguments);

            if (IsUnsupportedDatePart(datePart))
            {
                // For DATEDIFF(DECADE, a, b) this yields TRUNC(DATEDIFF(YEAR, a, b) / n), where n
                // is datePartAsInt.
                dateDiff = PgFunctionUtils.CreateNewFunction("TRUNC", Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(CreateDiv(dateDiff, datePartAsInt)) }));
            }

            return dateDiff;
        }
        private int ConvertChronologicalIntervalToNumber(string datePart)
            => PgFunctionUtils.ConvertStringChronologicalIntervalToNumber(datePart);
        private SqlArgumentList ProcessArguments(string datePart, SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;

            // Positions 1 and 2 hold the start and end values, and any arguments after them are
            // not carried into the new call.
            var start = ProcessArgument(arguments[1], ctx);
            var end = ProcessArgument(arguments[2], ctx);
            SqlArgument dateEmitArgument;
            if (IsUnsupportedDatePart(datePart))
            {
                dateEmitArgument = Sql.Argument(Sql.SingleNameExpr("YEAR"));
            }
            else
            {
                dateEmitArgument = Sql.Argument(Sql.SingleNameExpr(datePart));
            }
            return Sql.ArgumentList(new List<SqlArgumentBase> { dateEmitArgument, start, end });
        }
        private SqlArgument ProcessArgument(SqlArgumentBase argument, RSToSnowContext ctx)
        {
            SqlExpr result = ConvertConvertArgumentToLiteral(argument, ctx);
            return Sql.Argument(result);
        }
        private SqlExpr ConvertConvertArgumentToLiteral(SqlArgumentBase argument, RSToSnowContext ctx)
            => RSLiteralExprDateUtils.GetArgumentToString(argument, ctx);
        private SqlFunctionExpr CreateNewDateDiffFunction(SqlArgumentList arguments)
            => PgFunctionUtils.CreateNewFunction("DATEDIFF", arguments);
        private SqlDiv CreateDiv(SqlExpr dateDiff, int datePartAsInt)
        {
            var divisor = Sql.SignedNumericLiteral(datePartAsInt, null);
            return Sql.Div(dateDiff, divisor);
        }
    }
}
