/*
 * Rewrites DATE_SUB(date, days) as DATEADD(day, -days, date). The day count is wrapped in
 * parentheses when needed so that the negation covers all of it. The date argument goes through
 * the virtual TransformDateArgument, which here keeps it unchanged and which subclasses override
 * to adapt it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDateSubBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "DATE_SUB";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var funcName = Sql.SingleNameExpr("DATEADD");

            SqlArgument firstArg = Sql.Argument(Sql.SingleNameExpr("day"));

            // Positions 1 and 0 are read directly, so the call is expected to have at least two
            // arguments.
            SqlExpr originalNumDays = node.GetArgumentAt(1).GetExpression();
            SqlExpr numDaysExpr = NeedsParentheses(originalNumDays)
                ? Sql.ParenthesizedExpr(new[] { originalNumDays })
                : originalNumDays;
            // The count is wrapped before it is negated, so DATE_SUB(d, n + 1) gives DATEADD(day,
            // -(n + 1), d) and not a negation of n alone.
            SqlArgument secondArg = Sql.Argument(Sql.Negate(numDaysExpr));
            SqlArgument thirdArg = TransformDateArgument(node.GetArgumentAt(0).GetExpression());

            List<SqlArgumentBase> newArguments = [firstArg, secondArg, thirdArg];
            return node.Copy(funcName, Sql.ArgumentList(newArguments), ctx);
        }

        // Only simple/atomic expressions are safe without wrapping in parentheses.
        // Everything else (binary ops, etc.) gets wrapped.
        private bool NeedsParentheses(SqlExpr expr)
            => expr is not (
                SqlParenthesizedExpr or
                SqlSingleNameExpr or
                SqlLiteralExpr or
                SqlFunctionExpr or
                SqlQualifiedNameExpr);

        protected virtual SqlArgument TransformDateArgument(SqlExpr dateExpr)
            => Sql.Argument(dateExpr);
    }
}
