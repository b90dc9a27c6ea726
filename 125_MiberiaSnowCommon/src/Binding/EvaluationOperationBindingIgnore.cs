using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    /// <summary>
    /// A class that is used to avoid setting host variables and parameters as bindings in ON clauses and other SQL operations
    /// </summary>
    /// <typeparam name="TDelegator"></typeparam>
    /// <typeparam name="TContext"></typeparam>
    public abstract class EvaluationOperationBindingIgnore<TDelegator, TContext>: BaseSearchAstDelegate<TDelegator,TContext>
        where TDelegator : class, IAst
        where TContext : PreProcessContext
    {
        /// <summary>
        /// Implementations return true and fill columnsInTable with the names that must stay
        /// unbound for this node.
        /// </summary>
        protected abstract bool IsApplicable(TDelegator node, TContext ctx, out List<SqlSingleNameExpr> columnsInTable);

        protected override void EnterNodeLogic(TDelegator node, TContext ctx)
        {
            // Runs before the base call so the names are already ignored when the child
            // single-name visitors look at them.
            if (IsApplicable(node, ctx, out var columnsInTable))
            {
                foreach (var column in columnsInTable)
                {
                    ctx.BindingManager?.IgnoreSingleAccessBinding(column, ctx.ItemInstance);
                }
            }

            base.EnterNodeLogic(node, ctx);
        }
    }
}
