/*
 * Routine-definition nodes get a symbol scope for their body. Entry opens it and stores the result
 * in the context's IsEmbedded flag, and exit closes the scope when that flag is set. Exceptions
 * raised while processing are logged and answered with true to the base walker.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Binding;
using Miberia.Snow.Common.BindableDatabase;

namespace Miberia.Snow.Common.Binding
{
    // This abstract class is used to create the scope of the statement, and
    // is used as base to create function and procedures bindings delegates
    public abstract class ParametrizableStatement<TQuery, TContext>
        : BaseSearchAstDelegate<TQuery, TContext>
        where TQuery : class, IAst, ICompound
        where TContext : PreProcessContext
    {
        protected abstract ISqlName GetSymbolKey(TQuery node);

        protected sealed override void EnterNodeLogic(TQuery node, TContext ctx)
        {
            // Without a resolver, or for an erroneous node, no scope opens and the name stack is
            // untouched.
            if (ctx.SymbolResolver == null || node.IsError) { return; }

            var parametrizableObjectName = GetSymbolKey(node).GetName(NameFormat.SimpleQualified);

            // Nodes with a signature definition open the scope from that signature and push the
            // simple-qualified name; other nodes open a scope keyed only by that name.
            if (node is ISqlNodeWithSignatureDefinition paramSigDef)
            {
                ctx.ParametrizableObjectName.Push(parametrizableObjectName);
                ctx.IsEmbedded = ctx.SymbolResolver.OpenScope(paramSigDef);
            }
            else
            {
                ctx.IsEmbedded = ctx.SymbolResolver.OpenScope(parametrizableObjectName);
            }
                
            base.EnterNodeLogic(node, ctx);
        }

        protected sealed override void ExitNode(TQuery node, TContext ctx)
        {
            if (ctx.IsEmbedded)
            {
                ctx.SymbolResolver.CloseScope();
                // After closing, IsEmbedded becomes false for signature nodes and stays true for
                // other nodes.
                ctx.IsEmbedded = !(node is ISqlNodeWithSignatureDefinition);
            }

            if (ctx.ParametrizableObjectName.Count > 0)
            {
                ctx.ParametrizableObjectName.Pop();
            }
            base.ExitNode(node, ctx);
        }

        protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
        {
            LogUtils.LogErrorAndDebug(ctx.Logger, exception, "Error when processing semantic information for binding variables");

            return true;
        }
    }
}
