/*
 * Keeps a symbol resolver's scope stack in step with an AST walk. SetupVisitor hooks
 * OpenScopeEvent to the visitor's start event and CloseScopeEvent to its end event. On entry to a
 * compound node that ScopeMetadata marks as opening a scope, the node's scope key is opened, or
 * the next anonymous child scope if there is no key, and the number of successful opens is
 * recorded on the node. On exit, exactly that many scopes are closed, and subclasses can hook in
 * through SetupScopeInformation and the before and after callbacks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Miberia.Common.SymbolTable;

public class ScopeAwareContext : SearchContext
{
    private readonly Interfaces.ISymbolResolver symbolResolver;
    private readonly ScopeMetadata scopeMetadata;
    public ScopeAwareContext(AstSourceBuilder astInstance, Interfaces.ISymbolResolver symbolResolver, ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
        this.scopeMetadata = new ScopeMetadata(astInstance);
        this.symbolResolver = symbolResolver;
    }

    /// <summary>
    /// The visitor must implement the events interface for ScopeAwareContext, or the cast throws
    /// InvalidCastException; the handlers are attached before the base setup runs.
    /// </summary>
    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        ScopeAwareContext? context = this;
        ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).StartVisitEvent += new VisitHandler<IAst, ScopeAwareContext>(context.OpenScopeEvent);
        context = this;
        ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).EndVisitEvent += new VisitHandler<IAst, ScopeAwareContext>(context.CloseScopeEvent);
        base.SetupVisitor(visitor);
    }
    /// <summary>
    /// Removing freshly created delegates works because delegates compare equal when they share
    /// target and method, and this must mirror SetupVisitor so the handlers stop firing.
    /// </summary>
    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        ScopeAwareContext? context = this;
        ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).StartVisitEvent -= new VisitHandler<IAst, ScopeAwareContext>(context.OpenScopeEvent);
        context = this;
        ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).EndVisitEvent -= new VisitHandler<IAst, ScopeAwareContext>(context.CloseScopeEvent);
        base.UnsetVisitor(visitor);
    }

    protected virtual void SetupScopeInformation(Interfaces.ISymbolKey symbolKey)
    {

    }
    protected virtual void BeforeOpenOrCloseScope(ICompound node)
    {

    }
    protected virtual void AfterOpenOrCloseScope(ICompound node)
    {

    }

    private void OpenScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (node is not ICompound compound)
        {
            return;
        }
        if (!scopeMetadata.ShouldOpenScope(compound))
        {
            return;
        }
        var symbolKey = scopeMetadata.GetScopeKey(compound);
        this.SetupScopeInformation(symbolKey);
        this.BeforeOpenOrCloseScope(compound);
        int openTimes = symbolKey != null ? this.OpenScope(symbolKey) : this.OpenScope();
        scopeMetadata.MarkScopeStatus(compound, openTimes);
        this.AfterOpenOrCloseScope(compound);
    }

    private void CloseScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (node is not ICompound compound)
        {
            return;
        }
        // A node with no recorded count (default 0) was never opened here, so nothing is closed
        // and neither callback runs.
        if (!scopeMetadata.ShouldCloseScope(compound, out var closeTimes))
        {
            return;
        }
        this.BeforeOpenOrCloseScope(compound);
        for (int i = 0; i < closeTimes; i++)
        {
            symbolResolver.CloseScope();
        }
        this.AfterOpenOrCloseScope(compound);
    }

    /// <summary>
    /// Opens each parent of a qualified key, then the final unqualified key, counting only the
    /// opens the resolver reports as successful. For example, if two parent opens succeed and the
    /// last key does not resolve to a scope, the result is 2, and CloseScopeEvent later closes two
    /// scopes.
    /// </summary>
    private int OpenScope(Interfaces.ISymbolKey key)
    {
        int openTimes = 0;
        while (key is Interfaces.IQualifiedSymbolKey qualifiedKey)
        {
            if (symbolResolver.OpenScope(qualifiedKey.ParentKey))
            {
                openTimes += 1;
            }
            key = qualifiedKey.PruneParent();
        }
        if (symbolResolver.OpenScope(key))
        {
            openTimes += 1;
        }
        return openTimes;
    }
    private int OpenScope()
    {
        return this.symbolResolver.OpenScope() ? 1 : 0;
    }

}
