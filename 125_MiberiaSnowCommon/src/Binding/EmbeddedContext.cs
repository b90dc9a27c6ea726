/*
 * Base for preprocessing delegates that open a symbol scope on entering a statement node and close
 * one on leaving it. Entry is sealed and runs VisitEmbeddedContext, which subclasses extend. Exit
 * closes the resolver's scope only when ShouldCloseScope agrees for the current item instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Binding;

namespace Miberia.Snow.Common.Binding
{
    public abstract class EmbeddedContext<TQuery, TContext> 
        : BaseSearchAstDelegate<TQuery, TContext>
        where TQuery : SqlCompound
        where TContext : PreProcessContext
    {
        protected sealed override void EnterNodeLogic(TQuery node, TContext ctx)
            => VisitEmbeddedContext(node, ctx);

        protected override void ExitNode(TQuery node, TContext ctx)
        {
            if (node.ShouldCloseScope(ctx.ItemInstance))
            {
                ctx.SymbolResolver.CloseScope();
            }

            base.ExitNode(node, ctx);
        }

        protected virtual void VisitEmbeddedContext(TQuery node, TContext ctx)
        {
            if (node.IsScope(ctx.ItemInstance))
            {
                ISymbolKey? key = node.GetScopeKey(ctx.ItemInstance);

                var open = key != null ? ctx.SymbolResolver.OpenScope(key) : ctx.SymbolResolver.OpenScope();
                // The open result, or false when the node is not a scope, is recorded against the
                // item instance for the exit side.
                node.MarkScopeStatus(ctx.ItemInstance, open);
            }
            else
            {
                node.MarkScopeStatus(ctx.ItemInstance, false);
            }
        }
    }
}
