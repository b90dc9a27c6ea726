/*
 * Wraps an expression in `COALESCE(ANY_VALUE(expr), fallback)` when it carries a coalesce
 * decoration. IsApplicable only checks that the decoration exists, and NewNode looks it up again
 * to use as the fallback argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.T12ToSnow.Interfaces;
using ReplacePriority = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ITdSqlExprHandler))]
    public class TdInsertIntoReplacer : ITdSqlExprHandler
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        public ReplacePriority SCPriority => ReplacePriority.Low;

        public bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context)
        {
            var decorationNode = TdDecorations.GetDecorationShouldAddCoalesceFunction(node, context.ItemInstance);
            return decorationNode != null;
        }

        public SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext ctx)
        {
            // The decoration is fetched again rather than kept from IsApplicable; it is non-null
            // only for nodes that IsApplicable accepted.
            var decorationNode = TdDecorations.GetDecorationShouldAddCoalesceFunction(node, ctx.ItemInstance);

            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(CreateAnyFunction(node)),
                Sql.Argument(decorationNode)
            };

            // For column c with decoration d, the result is `COALESCE(ANY_VALUE(c), d)`.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(args));
        }

        private static SqlFunctionExpr CreateAnyFunction(SqlExpr node)
        {
            var args = new List<SqlArgumentBase>()
            {
                Sql.Argument(node)
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("ANY_VALUE"),
                Sql.ArgumentList(args));
        }
    }
}
