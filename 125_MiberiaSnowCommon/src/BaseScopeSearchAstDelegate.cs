using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using System;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Common;

public abstract class BaseScopeSearchAstDelegate<TDelegator, TContext> : BaseSearchAstDelegate<TDelegator, TContext> 
    where TDelegator: class, IAst
    where TContext : PreProcessContext, ISearchContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// This method ALWAYS visits the inner nodes of the ast so if you need to implement custom logic see <see cref="BaseSearchAstDelegate{TDelegator, TContext}.EnterNodeLogic(TDelegator, TContext)"/> method
    /// </summary>
    protected override void AlwaysOnEnter(TDelegator node, TContext ctx)
    {
        // Opens a scope for every node, applicable or not, so it always pairs with the close in
        // Visit or HandleException.
        ctx.TryOpenScope((ICompound)node);
    }

    /// <summary>
    /// Closes the scope on failure so a thrown exception does not leave it open for sibling nodes.
    /// </summary>
    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        ctx.TryCloseScope((ICompound)node);
        return base.HandleException(node, ctx, methodName, exception);
    }

    /// <summary>
    /// Sealed so the scope is always closed after the children visit; subclasses customize
    /// VisitScope instead.
    /// </summary>
    protected sealed override void Visit(TDelegator node, TContext ctx)
    {
        VisitScope(node, ctx);
        ctx.TryCloseScope((ICompound)node);
    }

    /// <summary>
    /// Call this method to visit the childs of the node with the custom scope
    /// </summary>
    /// <param name="node">The target node</param>
    /// <param name="ctx">The context</param>
    protected virtual void VisitScope(TDelegator node, TContext ctx)
    {

    }
}
