using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using ICompound = Zenletia.Common.AST.ICompound;

#nullable enable
namespace Miberia.Snow.Common.Delegates;

/// <summary>
/// Postfix counterpart of ScopeTransformAstDelegate: opens a scope before children render
/// and closes it after. Use for nodes that own a lexical scope in the source but not in
/// the target dialect, so that renames introduced by keyword slots inside the node do not
/// leak to the rest of the document.
/// </summary>
public abstract class PostfixScopeTransformAstDelegate<TDelegator, TContext>
    : BasePostfixTransformAstDelegate<TDelegator, TContext>
    where TDelegator : class, ICompound
    where TContext : IPostfixTransformContext,
                     Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext,
                     ITransformerSymbolResolverContext,
                     Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext
{
    /// <summary>
    /// The scope is opened before base.EnterNode runs, so anything the base or the children resolve
    /// sees the node's scope.
    /// </summary>
    protected override void EnterNode(TDelegator node, TContext ctx)
    {
        ctx.TryOpenScope(node);
        base.EnterNode(node, ctx);
    }

    protected override void ExitNode(TDelegator node, TContext ctx)
    {
        // Closing comes after base.ExitNode, so the rendering done at exit still resolves inside
        // the scope. This keeps open and close strictly nested.
        base.ExitNode(node, ctx);
        ctx.TryCloseScope(node);
    }
}

public abstract class PostfixScopeTransformAstDelegate<TDelegator, TContext, TLocalContext>
    : BasePostfixTransformAstDelegate<TDelegator, TContext, TLocalContext>
    where TDelegator : class, ICompound
    where TContext : IPostfixTransformContext,
                     Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext,
                     ITransformerSymbolResolverContext,
                     Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext
    where TLocalContext : struct
{
    /// <summary>
    /// Same order as the version without local context: open before entering, close after exiting.
    /// </summary>
    protected override void EnterNode(TDelegator node, TContext ctx, ref TLocalContext localCtx)
    {
        ctx.TryOpenScope(node);
        base.EnterNode(node, ctx, ref localCtx);
    }

    protected override void ExitNode(TDelegator node, TContext ctx, ref TLocalContext localCtx)
    {
        base.ExitNode(node, ctx, ref localCtx);
        ctx.TryCloseScope(node);
    }
}
