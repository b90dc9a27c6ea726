/*
 * Finds window specifications with both PARTITION BY and a TdWindowOrderBy carrying an extra
 * expression, and decorates the enclosing select body with that expression. The decoration is
 * keyed by the position, among the select's columns, of the window function expression; that
 * expression is taken to be the parent entry just before the select in the parent list.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof (IExtensibleAstDelegate))]
    public class TdWindowFunctionSpecPreprocess : BaseSearchAstDelegate<SqlWindowSpecification, T12PreProcessContext>
    {
        protected override void Visit(SqlWindowSpecification node, T12PreProcessContext ctx)
        {
            // Both a partition clause and an order-by expression must be present; any other window
            // specification is left undecorated.
            if (node.PartitionClause.HasValue
                && node.OrderByClause.Value is TdWindowOrderBy
                {
                    Expression.HasValue: true
                } orderBy)
            {
                var parents = ctx.GetParents();

                var parentSelect = parents
                    .FirstOrDefault(ctx, (_, item) => item is SqlSelectBody) as SqlSelectBody;

                if (parentSelect != null)
                {
                    var index = GetIndexFromParentList(parents, parentSelect);
                    // Uses the entry just before the select in the parent list as the window
                    // function expression.
                    var windowFunctionExpr = parents[index - 1] as SqlExpr;
                    // The index is looked up among the select's columns, so it points to the
                    // column that holds this window function.
                    var indexFunc = parentSelect.Columns.IndexOf(windowFunctionExpr);
                    Decorations.SetDecorationSelectHasResetWhenCondition(
                                    parentSelect,
                                    ctx.ItemInstance,
                                    indexFunc,
                                    orderBy.Expression.Value);
                }
            }
        }

        /// <summary>
        /// Linear search using Equals; returns the position of the first match, or -1 when none
        /// matches.
        /// </summary>
        private static int GetIndexFromParentList(ArrayList<Compound>.Array parents, SqlCompound node)
        {
            var i = 0;
            foreach (var parent in parents)
            {
                if (parent.Equals(node))
                {
                    return i;
                }
                i++;
            }

            return -1;
        }
    }
}
