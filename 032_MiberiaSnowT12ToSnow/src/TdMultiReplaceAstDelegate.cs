/*
 * Provides T12 base classes for multi-replace delegates, in a plain form and a local-context form.
 * Both refuse to act on any node that is flagged as an error.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public abstract class TdMultiReplaceAstDelegate<TDelegator, TResult, TContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext>
      where TDelegator : class, IAst
      where TResult : class, IAst
      where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{
    protected override bool IsApplicable(TDelegator node, TContext context)
    {
        // The cast to ICompound throws if the node is not a compound, so delegates built on this
        // class must target compound nodes.
        return !((ICompound)node).IsError;
    }
}

public abstract class TdMultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
      where TDelegator : class, IAst
      where TResult : class, IAst
      where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext
      where TLocalContext : struct
{
    protected override bool IsApplicable(TDelegator node, TContext context, out TLocalContext localCtx)
    {
        // The out local context is reset to its default before the error check, whatever that
        // check returns.
        localCtx = default(TLocalContext);
        return !((ICompound)node).IsError;
    }
    protected static readonly TdEmit Td = TdEmit.Instance;
}
