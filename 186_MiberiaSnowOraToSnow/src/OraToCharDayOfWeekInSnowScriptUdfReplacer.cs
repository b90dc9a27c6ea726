using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.AST;


namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    ///   Handles specific cases where TO_CHAR function is used to get day of the week
    ///   and converts it to DAYOFWEEKISO function.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToCharDayOfWeekInSnowScriptUdfReplacer : OraToCharDateReplacer
    {
        const string DayOfWeekFormat = "D";

        const int FormatArgumentIndex = 1;

        const int DaysInWeek = 7;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only applies inside a Snowflake script UDF, after the base TO_CHAR date checks, when
            // the format is 'D' and the first argument has an expression.
            return context.IsUdfUseInSnowScriptUDF &&
                   base.IsApplicable(node, context) &&
                   IsDayOfWeekFormat(node) &&
                   node.ArgumentList.Arguments.First.GetExpression() != null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The status is recorded on the node from before the rewrite, not on the rebuilt node.
            if (ctx.OriginalNode is SqlFunctionExpr originnalNode)
            {
                originnalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }
            // Currently we are using DAYOFWEEKISO function in order to avoid adaptations to match Oracle behaviour,
            // since DAYOFWEEK in Snowflake will return '0' for SUNDAY.

            var argumentExpr = node.ArgumentList.Arguments.First.GetExpression();
            var snowDayOfWeekFunctionExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"DAYOFWEEKISO"),
                Sql.ArgumentList(
                    Sql.Argument(argumentExpr)));

            // DAYOFWEEKISO gives 1 (Monday) to 7 (Sunday); MOD 7 then +1 shifts that to 2 to 7 for
            // Monday to Saturday and 1 for Sunday. Example: Sunday 7 becomes 0 + 1 = 1, Monday 1
            // becomes 1 + 1 = 2.
            var replacementExpr = Sql.ParenthesizedExpr(new List<SqlExpr> {
                            Sql.Plus(
                                Sql.Mod(
                                    snowDayOfWeekFunctionExpr,
                                    Sql.SignedNumericLiteral(DaysInWeek)),
                                Sql.SignedNumericLiteral(1)) });

            // The result is cast to a small integer type so the rewritten expression yields a
            // number.
            return Sql.ExplicitCast(
                replacementExpr,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Smallint)));
        }

        /// <summary>
        ///   According to the Oracle documentation, if the format parameter is D
        ///   then the result is a number between 1 and 7 representing the day of the week.
        ///   For more info see https://docs.oracle.com/cd/B28359_01/server.111/b28286/functions159.htm#SQLRF06154
        /// </summary>
        private static bool IsDayOfWeekFormat(SqlFunctionExpr node)
        {
            // A call with only one argument has no format, so it is never treated as day of week.
            if (node.ArgumentList.Arguments.Count > FormatArgumentIndex)
            {
                var argumentExpression = node.ArgumentList.Arguments[FormatArgumentIndex].GetExpression();

                // Only a plain string literal qualifies; a format held in a variable or built from
                // an expression returns false.
                if (argumentExpression is SqlLiteralExpr literalExpr && literalExpr.Literal?.Kind == LiteralKind.StringLiteral)
                {
                    // The surrounding single quotes are trimmed before the case-insensitive
                    // comparison, so 'd' and 'D' both match.
                    var formatLiteral = literalExpr.Literal.Text.Trim('\'');
                    return formatLiteral.Equals(DayOfWeekFormat, System.StringComparison.OrdinalIgnoreCase);
                }
            }

            return false;
        }
    }
}
