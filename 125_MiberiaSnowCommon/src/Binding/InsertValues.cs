/*
 * Two high-priority delegates handle INSERT with a VALUES list and INSERT with a subquery, passing
 * the explicit target column list to the binding manager so those columns are excluded from
 * binding detection. The sealed base entry also runs a callback that flags a column whose table
 * membership the symbol resolver cannot confirm.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class InsertValuesConstructor 
        : InsertIntoValuesBindingIgnore<SqlInsertValuesConstructor, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override IEnumerable<SqlExpr> GetIntoValues(SqlInsertValuesConstructor node)
        {
            // Without an explicit column list, the base yields no columns, so nothing is ignored
            // or flagged.
            return node.ColumnList.HasValue
                ? node.ColumnList.Value.ColumnList
                : base.GetIntoValues(node);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class InsertValuesSubQuery
        : InsertIntoValuesBindingIgnore<SqlInsertValuesSubQuery, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override IEnumerable<SqlExpr> GetIntoValues(SqlInsertValuesSubQuery node)
        {
            return node.ColumnList.HasValue
                ? node.ColumnList.Value.ColumnList
                : base.GetIntoValues(node);
        }
    }

    public abstract class InsertIntoValuesBindingIgnore<TValues, TContext>
        : BaseSearchAstDelegate<TValues, TContext>
        where TValues : SqlInsertIntoValues
        where TContext : PreProcessContext
    {
        protected sealed override void EnterNodeLogic(TValues node, TContext ctx)
        {
            ctx.BindingManager.IgnoreBindings(GetIntoValues(node), ctx, column =>
            {
                // A column the resolver cannot place as a single-access column of a table gets its
                // scope parent marked as not found.
                if (!ctx.BindingManager.IsSingleAccessAColumnInTable(column, ctx.SymbolResolver))
                {
                    ctx.BindingManager.MarkScopeParentNotFound(column, ctx.ItemInstance);
                }
            });

            base.EnterNodeLogic(node, ctx);
        }

        protected virtual IEnumerable<SqlExpr> GetIntoValues(TValues node)
        {
            return [];
        }
    }
}
