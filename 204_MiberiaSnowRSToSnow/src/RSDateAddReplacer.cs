/*
 * Rewrites DATEADD and DATE_ADD into Snowflake DATEADD. It first maps date parts from
 * UnsupportedDatePart onto year multiples or week. It then looks at the third argument of the
 * possibly rebuilt call. If RSAddAndToDateUtils reports that a leap-day adjustment is needed, the
 * whole call is wrapped in DATEADD(day, 1, ...). If the year quantity is not constant, a warning
 * is attached instead. IsApplicable is not overridden here, so no argument check guards the
 * indexed access to three arguments.
 */
#pragma warning disable RS2008

using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.Issues;
namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDateAddReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        protected override object[] GetSelectionKeys() => new object[] { "DATEADD", "DATE_ADD" };

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The date part is read as literal text so it can be looked up in the case-insensitive
            // set.
            var datePart = FunctionArgumentUtils.ExtractLiteralArgument(node, 0);
            var intervalToAdd = node.ArgumentList.Arguments[1];
            var timestamp = RSLiteralExprDateUtils.GetArgumentToString(node.ArgumentList.Arguments[2], ctx);
            var nuNode = node;
            // Recognised date parts keep the original call and only have the function name
            // normalised further down.
            if(UnsupportedDatePart.Contains(datePart))
            {
                // A zero result takes the week path. Any other value is used as the number of
                // years per unit.
                var chronological = PgFunctionUtils.ConvertStringChronologicalIntervalToNumber(datePart);
                if(chronological == 0)
                {
                    nuNode = ReplaceWeeksDatePart(intervalToAdd, Sql.Argument(timestamp));
                }
                else
                {
                    var yearsArgument = Sql.Argument(Sql.SingleNameExpr("YEAR"));
                    // The interval is multiplied by that factor. For example, a factor of 10 turns
                    // an interval of 2 into DATEADD(YEAR, 2 * 10, ts).
                    var intervalMultiply = Sql.Argument(Sql.Mult(intervalToAdd, Sql.SignedNumericLiteral(chronological)));
                    var argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { yearsArgument, intervalMultiply, Sql.Argument(timestamp) });
                    nuNode = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), argumentList);

                }
            }

            // This reads the third argument of nuNode, not the original node, because the unit
            // conversion may have rebuilt the call. It only has a value when a date can be
            // extracted.
            var dateArg = RSAddAndToDateUtils.GetDate(nuNode.ArgumentList.Arguments[2]);

            // All three checks must hold. If one fails, the unadjusted call below is used.
            if(dateArg.HasValue
                    && RSAddAndToDateUtils.IsLeapYearAdjustmentRequired(dateArg.Value, nuNode.ArgumentList.Arguments[0])
                    && RSAddAndToDateUtils.RequiresLeapDayAdjustment(dateArg.Value, nuNode.ArgumentList.Arguments[1]))
            {
                // The adjustment wraps the whole computed DATEADD as the third argument of
                // DATEADD(day, 1, ...).
                var argumentList = CreateDateAdjustmentArguments(nuNode);
                var returnedNode = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), argumentList);
                return returnedNode;
            }

            // The function name is always rewritten to DATEADD, so DATE_ADD input also comes out
            // as DATEADD.
            var functionCall = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), nuNode.ArgumentList);
            if (dateArg.HasValue 
                    && RSAddAndToDateUtils.IsLeapYearAdjustmentRequired(dateArg.Value, nuNode.ArgumentList.Arguments[0])
                    && RSAddAndToDateUtils.IsNonConstantYearQuantity(nuNode.ArgumentList.Arguments[1]))
            {
                // When the year quantity is not a constant, the leap-day case cannot be decided
                // here, so a warning is attached to the right of the call.
                EwiProcessor.AddEwiDecoration(functionCall, ctx, IssueName.DateTimeIntervalYearsMonthsFunctionsNotSupported, Zenletia.Common.AST.CommentPos.Right);
            }

            return functionCall;
        }

        private static SqlFunctionExpr ReplaceWeeksDatePart(SqlArgumentBase interval, SqlArgumentBase timestamp)
        {
            var weekArgument = Sql.Argument(Sql.SingleNameExpr("week"));
            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { weekArgument, interval, timestamp });
            return Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), argumentList);
        }

        private static SqlArgumentList CreateDateAdjustmentArguments(SqlFunctionExpr node)
        {
            return Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident("day"))),
                Sql.Argument(Sql.LiteralExpr(1)),
                Sql.Argument(node)
            });
        }

        /// <summary>
        /// Matching ignores case, so "weeks" and "Decade" are found as well.
        /// </summary>
        private HashSet<string> UnsupportedDatePart { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase){ "MILLENNIA", "MILLENNIUM", "MIL", 
            "MILS", "CENTURY", "CENTURIES", "C", "CENT", "CENTS", "DECADE", "DECADES", "DEC", "DECS", "WEEKS"};
    }
}
