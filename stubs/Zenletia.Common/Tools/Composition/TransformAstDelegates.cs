// Replaces PrefixTransformAstDelegate<TNode,TContext(,TLocalContext)>, PostfixTransformAstDelegate<TNode,
// TContext(,TLocalContext)> and PostfixResult of the maker's framework (not in the first commit): the plug-in
// delegates of the transformers, which build a tree of another language from the tree they walk.
// Top-down (TransformationVisitors.GetTopDownTransformer): the delegate of a node writes the node's
// translation into a builder slot (Transform(node, target, ctx)) and hands the children it needs to
// SetTarget. Bottom-up (GetBottomUpTransformer): the delegate of a node builds its translation from the
// translations of its children (Transform(node, ref PostfixResult, ctx, out result); out ICompound[] result for several).
using System.Collections;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Composition;

/// <summary>
/// A top-down transform delegate of nodes of type <typeparamref name="TNode"/>. Of the delegates of a node
/// the first applicable one (highest Priority) transforms it; its hooks run in the order EnterNode,
/// BeforeChildren, Transform (where the children it needs are transformed through SetTarget),
/// AfterChildren, ExitNode. The children are not walked again afterwards.
/// </summary>
public abstract class PrefixTransformAstDelegate<TNode, TContext> : ExtensibleAstDelegate<TNode, TContext>
{
    protected PrefixTransformAstDelegate()
    {
    }

    /// <summary>Whether the delegate transforms <paramref name="node"/> (true by default).</summary>
    protected virtual bool IsApplicable(TNode node, TContext ctx) => true;

    /// <summary>Writes the transformation of <paramref name="node"/> into <paramref name="target"/>.</summary>
    protected abstract void Transform(TNode node, IBuilderSlot target, TContext ctx);

    protected virtual void EnterNode(TNode node, TContext ctx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Prefix;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        local = null;
        return IsApplicable(Node(node), (TContext)ctx);
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c); break;
            case VisitorRequest.ExitNode: ExitNode(n, c); break;
        }
    }

    internal override void TransformInto(IAst node, IBuilderSlot target, object ctx, object local)
        => Transform(Node(node), target, (TContext)ctx);
}

/// <summary>A top-down transform delegate with a local context per node, made by <see cref="IsApplicable"/>.</summary>
public abstract class PrefixTransformAstDelegate<TNode, TContext, TLocalContext> : ExtensibleAstDelegate<TNode, TContext>
    where TLocalContext : struct
{
    protected PrefixTransformAstDelegate()
    {
    }

    protected virtual bool IsApplicable(TNode node, TContext ctx, out TLocalContext localCtx)
    {
        localCtx = default;
        return true;
    }

    protected abstract void Transform(TNode node, IBuilderSlot target, TContext ctx, ref TLocalContext localCtx);

    protected virtual void EnterNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Prefix;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        var applicable = IsApplicable(Node(node), (TContext)ctx, out var localCtx);
        local = new StrongBox<TLocalContext>(localCtx);
        return applicable;
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        var box = (StrongBox<TLocalContext>)local;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c, ref box.Value); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c, ref box.Value); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c, ref box.Value); break;
            case VisitorRequest.ExitNode: ExitNode(n, c, ref box.Value); break;
        }
    }

    internal override void TransformInto(IAst node, IBuilderSlot target, object ctx, object local)
        => Transform(Node(node), target, (TContext)ctx, ref ((StrongBox<TLocalContext>)local).Value);
}

/// <summary>The translations of the children of a node, in document order, as a bottom-up transformer hands them to the node's delegate.</summary>
public struct PostfixResult : IReadOnlyList<ICompound>
{
    private readonly ICompound[] items;

    public PostfixResult(IEnumerable<ICompound> items)
    {
        this.items = items?.ToArray() ?? Array.Empty<ICompound>();
    }

    /// <summary>The translation of the <paramref name="index"/>th translated child.</summary>
    public readonly ICompound this[int index] => (items ?? Array.Empty<ICompound>())[index];

    /// <summary>The number of translations.</summary>
    public readonly int Count => items?.Length ?? 0;

    public readonly IEnumerator<ICompound> GetEnumerator() => ((IEnumerable<ICompound>)(items ?? Array.Empty<ICompound>())).GetEnumerator();

    readonly IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// A bottom-up transform delegate of nodes of type <typeparamref name="TNode"/>. The children of a node are
/// transformed first; the first applicable delegate of the node (highest Priority) then builds its
/// translation from theirs. Hooks: EnterNode, BeforeChildren, the children, AfterChildren, Transform, ExitNode.
/// A node no delegate handles passes the translations of its children up.
/// </summary>
public abstract class PostfixTransformAstDelegate<TNode, TContext> : ExtensibleAstDelegate<TNode, TContext>
{
    protected PostfixTransformAstDelegate()
    {
    }

    /// <summary>The translation of a node whose transformation failed (null: none).</summary>
    protected virtual ICompound DefaultValue => null;

    protected virtual bool IsApplicable(TNode node, TContext ctx) => true;

    /// <summary>The translation of <paramref name="node"/> from those of its children: false when it failed (a null result adds none).</summary>
    protected virtual bool Transform(TNode node, ref PostfixResult children, TContext ctx, out ICompound result)
    {
        result = null;
        return false;
    }

    /// <summary>
    /// The translations of <paramref name="node"/>, spliced in its place among its parent's children: false when
    /// it failed. By default the single translation of <see cref="Transform(TNode, ref PostfixResult, TContext, out ICompound)"/>.
    /// </summary>
    protected virtual bool Transform(TNode node, ref PostfixResult children, TContext ctx, out ICompound[] result)
    {
        var ok = Transform(node, ref children, ctx, out ICompound single);
        result = single == null ? Array.Empty<ICompound>() : new[] { single };
        return ok;
    }

    protected virtual void EnterNode(TNode node, TContext ctx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Postfix;

    internal override ICompound Default => DefaultValue;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        local = null;
        return IsApplicable(Node(node), (TContext)ctx);
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c); break;
            case VisitorRequest.ExitNode: ExitNode(n, c); break;
        }
    }

    internal override bool TransformFrom(IAst node, ref PostfixResult children, object ctx, object local, out ICompound[] results)
        => Transform(Node(node), ref children, (TContext)ctx, out results);
}

/// <summary>A bottom-up transform delegate with a local context per node, made by <see cref="IsApplicable"/>.</summary>
public abstract class PostfixTransformAstDelegate<TNode, TContext, TLocalContext> : ExtensibleAstDelegate<TNode, TContext>
    where TLocalContext : struct
{
    protected PostfixTransformAstDelegate()
    {
    }

    protected virtual ICompound DefaultValue => null;

    protected virtual bool IsApplicable(TNode node, TContext ctx, out TLocalContext localCtx)
    {
        localCtx = default;
        return true;
    }

    protected abstract bool Transform(TNode node, ref PostfixResult children, TContext ctx, ref TLocalContext localCtx, out ICompound result);

    /// <summary>The translations of <paramref name="node"/>, spliced in its place among its parent's children; by default the single translation.</summary>
    protected virtual bool Transform(TNode node, ref PostfixResult children, TContext ctx, ref TLocalContext localCtx, out ICompound[] result)
    {
        var ok = Transform(node, ref children, ctx, ref localCtx, out ICompound single);
        result = single == null ? Array.Empty<ICompound>() : new[] { single };
        return ok;
    }

    protected virtual void EnterNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Postfix;

    internal override ICompound Default => DefaultValue;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        var applicable = IsApplicable(Node(node), (TContext)ctx, out var localCtx);
        local = new StrongBox<TLocalContext>(localCtx);
        return applicable;
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        var box = (StrongBox<TLocalContext>)local;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c, ref box.Value); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c, ref box.Value); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c, ref box.Value); break;
            case VisitorRequest.ExitNode: ExitNode(n, c, ref box.Value); break;
        }
    }

    internal override bool TransformFrom(IAst node, ref PostfixResult children, object ctx, object local, out ICompound[] results)
        => Transform(Node(node), ref children, (TContext)ctx, ref ((StrongBox<TLocalContext>)local).Value, out results);
}
