/*
 * Keeps a stack of enclosing WITH clauses on the context while a clause's children are visited.
 * Afterwards, each CTE's counted references are moved from the shared count table onto the CTE as
 * a decoration.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Tracks the scope of each TSQL WITH clause and records how often each of its
    /// common table expressions is referenced.
    /// </summary>
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWithCtePreprocess : BaseSearchAstDelegate<SqlWithCte, TSqlPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.TSQL_CTE_SCOPE;

        protected override void BeforeChildren(SqlWithCte node, TSqlPreProcessContext ctx)
        {
            ctx.CommonTableExpressionScopes.Push(node);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlWithCte node, TSqlPreProcessContext ctx)
        {
            // The guard stops Pop from throwing on an empty stack; otherwise each WITH clause
            // pushes once before its children and pops once after them.
            if (ctx.CommonTableExpressionScopes.Count > 0)
            {
                ctx.CommonTableExpressionScopes.Pop();
            }

            foreach (var cte in node.CTEs.OfType<SqlCommonTableExpression>())
            {
                // Each CTE's entry is taken out of the shared count table as its count is stored,
                // so the table keeps no entries for the CTEs of a finished clause.
                ctx.CommonTableExpressionReferenceCounts.Remove(cte, out var referenceCount);
                TSqlCommonTableExpressionDecorations.SetReferenceCount(
                    cte,
                    ctx.ItemInstance,
                    referenceCount);
            }

            base.AfterChildren(node, ctx);
        }
    }
}
