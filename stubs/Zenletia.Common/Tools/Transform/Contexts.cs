// Replaces SearchContext and ReplaceContext of the maker's framework Zenletia.Common.Tools.Transform (not in
// the first commit): the base classes of the contexts that collectors (search) and replacers (replace) walk
// trees with. A visitor calls SetupVisitor on its context before a walk and UnsetVisitor after it; contexts
// override them to subscribe to the visitor's events (196/038 ScopeAwareContext, ReplaceScopeAwareContext)
// and call the base, which records the visitor the context is working with. Only the members the parts
// brought in so far call are here; the transformation engine adds the rest beside them.
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Transform;

/// <summary>The context of a search (collecting) walk.</summary>
public abstract class SearchContext
{
    protected SearchContext(ExceptionHandler exceptionHandler)
    {
        ExceptionHandler = exceptionHandler;
    }

    /// <summary>The handler the walk gives exceptions to.</summary>
    public ExceptionHandler ExceptionHandler { get; }

    /// <summary>The visitor the context is set up on (null outside a walk).</summary>
    public IDelegatorVisitor<IAst> Visitor { get; private set; }

    /// <summary>Called by the visitor before it walks with this context.</summary>
    protected internal virtual void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        Visitor = visitor;
    }

    /// <summary>Called by the visitor after it walked with this context.</summary>
    protected internal virtual void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        if (ReferenceEquals(Visitor, visitor))
            Visitor = null;
    }
}

/// <summary>The context of a replace (transforming) walk.</summary>
public abstract class ReplaceContext
{
    protected ReplaceContext(ExceptionHandler exceptionHandler)
    {
        ExceptionHandler = exceptionHandler;
    }

    /// <summary>The handler the walk gives exceptions to.</summary>
    public ExceptionHandler ExceptionHandler { get; }

    /// <summary>The visitor the context is set up on (null outside a walk).</summary>
    public IDelegatorVisitor<IAst> Visitor { get; private set; }

    /// <summary>Called by the visitor before it walks with this context.</summary>
    protected internal virtual void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        Visitor = visitor;
    }

    /// <summary>Called by the visitor after it walked with this context.</summary>
    protected internal virtual void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        if (ReferenceEquals(Visitor, visitor))
            Visitor = null;
    }
}
