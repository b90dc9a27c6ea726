/*
 * Search delegate base that asks the visitor to skip a node that is an error or has no current
 * top-level name. It still calls OverrideEnterNode afterwards, and subclasses override that
 * instead of the sealed EnterNode.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;

namespace Miberia.AnsiSql.SymbolTable.Loader;

public abstract class SearchAstValidatorDelegate<TDelegator, TContext> : SearchAstDelegate<TDelegator, TContext>
    where TDelegator : Zenletia.Common.AST.Compound
    where TContext : SqlSymbolLoaderContext
{
    protected sealed override void EnterNode(TDelegator node, TContext ctx)
    {
        if (node.IsError || string.IsNullOrEmpty(ctx.CurrentTopLevelName))
            ctx.Visitor.SkipCurrent();

        OverrideEnterNode(node, ctx);
    }

    protected virtual void OverrideEnterNode(TDelegator node, TContext ctx)
    {
        // Empty on purpose
    }
}
