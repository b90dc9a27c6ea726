/*
 * Marks a SELECT block when a non-windowed aggregate call appears in its select list or its ORDER
 * BY clause. Visit walks the call's ancestors, keeping the last one passed as child. It stops at
 * the first SELECT body, at a statement node, or at an enclosing windowed call, and only the
 * SELECT body case can set the mark.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectAggregateCallPreProcess : BaseSearchAstDelegate<SqlExpr, TSqlPreProcessContext>
    {
        protected override void Visit(SqlExpr node, TSqlPreProcessContext ctx)
        {
            if (!IsAggregateCall(node) || IsWindowedCall(node))
            {
                return;
            }

            Compound child = node;
            foreach (var parent in ctx.GetParents())
            {
                // The ancestor list can include the visited node itself; skipping it keeps child
                // on the node rather than on a copy of it.
                if (ReferenceEquals(parent, child))
                {
                    continue;
                }

                // An aggregate inside an OVER call, or one reached only through a statement node,
                // leaves every block unmarked.
                if (parent is TSqlsStat || IsWindowedCall(parent))
                {
                    return;
                }

                // Only the nearest SELECT body is judged. An aggregate reached through any other
                // part of it, such as WHERE or GROUP BY, returns without a mark, and outer blocks
                // are never checked.
                if (parent is SqlSelectBody selectBody)
                {
                    if (IsProjectedColumn(selectBody, child) || IsOrderByClause(selectBody, child))
                    {
                        TSqlDecorations.MarkHoldsAggregateCall(selectBody, ctx.ItemInstance);
                    }
                    return;
                }

                child = parent;
            }
        }

        private static bool IsAggregateCall(SqlExpr node)
        {
            switch (node)
            {
                case SqlGeneralSetFunction:
                    return true;
                case SqlFunctionExpr functionExpr:
                    // A plain function call counts only when TryGetDirectAsciiName yields a name
                    // that is listed in TSqlAggregateFunctionNames.All.
                    return TSqlFunctionIdentity.TryGetDirectAsciiName(functionExpr, out var functionName) && TSqlAggregateFunctionNames.All.Contains(functionName);
                default:
                    return false;
            }
        }

        private static bool IsWindowedCall(Compound node)
        {
            // A call is windowed only when it is a composite function and one of its post
            // functions is an OVER expression.
            return node is SqlCompositeFunction compositeFunction && compositeFunction.PostFunctions.OfType<SqlOverExpression>().Any();
        }

        private static bool IsProjectedColumn(SqlSelectBody selectBody, Compound child)
        {
            foreach (var column in selectBody.Columns)
            {
                if (ReferenceEquals(column, child))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsOrderByClause(SqlSelectBody selectBody, Compound child)
        {
            // The path must have passed through this block's own ORDER BY node, which is compared
            // by reference.
            return child is SqlOrderBy && ReferenceEquals(selectBody.OrderByClause, child);
        }
    }
}
