// Replaces SearchContext, ReplaceContext, PrefixTransformContext, PostfixTransformContext and the context
// interfaces (ISearchContext, IReplaceContext, IPrefixTransformContext, IPostfixTransformContext) of the
// maker's framework Zenletia.Common.Tools.Transform (not in the first commit): the bases of the contexts
// that the transformation visitors walk trees with. A visitor calls SetupVisitor on its context before a
// walk and UnsetVisitor after it; contexts override them to subscribe to the visitor's events (196/038
// ScopeAwareContext, ReplaceScopeAwareContext, 085 SqlSymbolLoaderContext) and call the base, which
// records the visitor. The state of the walk (Visitor, Parent, GetParents, CurrentItem, OriginalNode) comes
// from SearchState and ReplaceState (Zenletia.Common.Tools).
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Transform;

/// <summary>A context of a walk over the nodes of a source.</summary>
public interface ISearchContext : IContextItem
{
    /// <summary>The visitor walking with the context (null outside a walk).</summary>
    IDelegatorVisitor<IAst> Visitor { get; }
}

/// <summary>A context of a replace walk.</summary>
public interface IReplaceContext : ISearchContext
{
}

/// <summary>A context of a top-down transformation.</summary>
public interface IPrefixTransformContext : ISearchContext
{
}

/// <summary>A context of a bottom-up transformation.</summary>
public interface IPostfixTransformContext : ISearchContext
{
}

/// <summary>
/// Decides what becomes of a node a transformer could not transform (<paramref name="exception"/>: why, or
/// null when no delegate handled it): true when the failure is handled; <paramref name="targetMessage"/>
/// gives the messages the caller may put in the output.
/// </summary>
public delegate bool FailedTransformationHandler(
    ISearchContext context,
    ICompound node,
    ImmutableArray<string> decorationMessage,
    ImmutableArray<string> errorMessage,
    Exception exception,
    out ImmutableArray<string> targetMessage);

/// <summary>The context of a search (collecting) walk.</summary>
public abstract class SearchContext : SearchState, ISearchContext
{
    protected SearchContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }
}

/// <summary>The context of a replace walk.</summary>
public abstract class ReplaceContext : ReplaceState, IReplaceContext
{
    protected ReplaceContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    /// <summary>The source the replaced tree comes from (for walks of a tree that is not a source's root).</summary>
    public IAstSource ContextSource { get; set; }

    /// <summary>
    /// Runs the replacer walking with this context on <paramref name="node"/> (a tree not in the one being
    /// walked, e.g. a part of the node being replaced) and returns its replacement, or null when nothing in
    /// it was replaced.
    /// </summary>
    public T ContinueReplacing<T>(T node) where T : class, IAst
    {
        var walker = Walker ?? throw new InvalidOperationException("ContinueReplacing is only valid while a replacer walks with the context.");
        return walker.ContinueReplacing(node) as T;
    }

    /// <summary>Reports the node being replaced as transformed (the NodeTransformed event) without replacing it.</summary>
    public void MarkTransformed()
    {
        var walker = Walker ?? throw new InvalidOperationException("MarkTransformed is only valid while a replacer walks with the context.");
        walker.MarkTransformed(OriginalNode);
    }

    /// <summary>Within a hook: the children of the node being visited are not visited.</summary>
    public void SkipChildren()
        => (Visitor ?? throw new InvalidOperationException("SkipChildren is only valid while a visitor walks with the context.")).SkipChildren();
}

/// <summary>The context of a top-down transformation: holds the slot the translation of the root goes to.</summary>
public abstract class PrefixTransformContext : SearchState, IPrefixTransformContext
{
    protected PrefixTransformContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    /// <summary>Where the translation of the tree walked goes (set by <see cref="Init"/>).</summary>
    public IBuilderSlot Target { get; private set; }

    /// <summary>Called with the nodes the transformation failed on (a delegate's exception it handled, or no delegate for a node given to SetTarget with a default).</summary>
    public FailedTransformationHandler OnFailedTransformation { get; set; }

    /// <summary>Sets the slot the translation of the tree walked goes to.</summary>
    public void Init(IBuilderSlot target)
    {
        Target = target ?? throw new ArgumentNullException(nameof(target));
    }
}

/// <summary>The context of a bottom-up transformation: holds the translations of the root.</summary>
public abstract class PostfixTransformContext : SearchState, IPostfixTransformContext
{
    protected PostfixTransformContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    /// <summary>The translations of the tree walked (set when the transformer ends).</summary>
    public Composition.PostfixResult Result { get; internal set; }

    /// <summary>Called with the nodes the transformation failed on (a delegate's exception it handled, or a delegate that returned false).</summary>
    public FailedTransformationHandler OnFailedTransformation { get; set; }
}
