/*
 * Runs the context's collect delegate on each TDelegator node the search reaches, and the
 * delegate's boolean result can stop descent into that node's children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.QueryChildCompoundCollector;

public abstract class BaseQueryChildCompoundCollector<TDelegator>
    : BaseSearchAstDelegate<TDelegator, GenericQueryCompoundCollectorContext<TDelegator>>
    where TDelegator : class, IAst
{
    protected override void Visit(TDelegator node,
        GenericQueryCompoundCollectorContext<TDelegator> ctx)
    {
        if (ctx.CollectDelegate == null)
        {
            return;
        }

        // Children are skipped only when the delegate returns true and the context has
        // SkipCollectedCompoundChildren set.
        bool shouldSkip = ctx.CollectDelegate(node);
        if (ctx.SkipCollectedCompoundChildren && shouldSkip)
        {
            ctx.Visitor.SkipChildren(false);
        }
    }
}
