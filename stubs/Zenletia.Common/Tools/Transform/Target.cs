// Replaces Target<T> and the SetTarget extensions of the maker's framework Zenletia.Common.Tools.Transform
// (not in the first commit): the slot a top-down transformation writes its result to (032: new
// Target<JSProgram>(), ctx.Init(target), target.Builder.Build()), and the calls by which the delegate of a
// node hands a child to the transformer running (child.SetTarget(slot, ctx); child.SetTarget(slot,
// defaultValue, ctx) puts the default in the slot when no delegate transforms the child).
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Transform;

/// <summary>A slot holding one node, or the builder of one.</summary>
public class Target<T> : IBuilderSlot<T>
{
    private T value;
    private object builder;

    /// <summary>The node in the slot (built from its builder when it holds one).</summary>
    public T Value
    {
        get => builder is IBuilder<T> b ? b.Build() : value;
        set
        {
            this.value = value;
            builder = null;
        }
    }

    /// <summary>The builder in the slot (null when it holds a node or nothing).</summary>
    public IAstBuilder<T> Builder => builder as IAstBuilder<T>;

    public void SetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T
    {
        this.builder = builder;
        value = default;
    }

    public TBuilder GetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        if (builder is TBuilder existing)
            return existing;
        var created = factory.CreateBuilder(value is TNode node ? node : default);
        SetBuilder(created);
        return created;
    }
}

/// <summary>The calls by which a transform delegate hands a node to the transformer running with its context.</summary>
public static class TransformTargetExtensions
{
    /// <summary>Transforms <paramref name="node"/> into <paramref name="target"/> (a node no delegate handles passes its children on).</summary>
    public static void SetTarget(this IAst node, IBuilderSlot target, object ctx)
    {
        if (node == null)
            return;
        Walker(ctx).TransformInto(node, target, passThrough: true);
    }

    /// <summary>Transforms <paramref name="node"/> into <paramref name="target"/>; when no delegate transforms it, <paramref name="defaultValue"/> goes there (and NodeTransformMissed is raised).</summary>
    public static void SetTarget<T>(this IAst node, IBuilderSlot<T> target, T defaultValue, object ctx)
    {
        if (node != null && Walker(ctx).TransformInto(node, target, passThrough: false))
            return;
        Missed(node, ctx);
        target.Value = defaultValue;
    }

    /// <summary>Transforms <paramref name="node"/> into the list <paramref name="target"/>; when no delegate transforms it, <paramref name="defaultValue"/> is added (and NodeTransformMissed is raised).</summary>
    public static void SetTarget<T>(this IAst node, ISequenceBuilder<T> target, T defaultValue, object ctx)
    {
        if (node != null && Walker(ctx).TransformInto(node, target, passThrough: false))
            return;
        Missed(node, ctx);
        target.Add(defaultValue);
    }

    /// <summary>Transforms each node of <paramref name="nodes"/> into <paramref name="target"/>, in order.</summary>
    public static void SetTarget<TItem>(this Sequence<TItem> nodes, IBuilderSlot target, object ctx)
    {
        if (nodes == null)
            return;
        foreach (var item in nodes)
            if (item is IAst node)
                node.SetTarget(target, ctx);
    }

    /// <summary>Transforms each item of <paramref name="nodes"/> (not the separators) into <paramref name="target"/>, in order.</summary>
    public static void SetTarget<TItem, TSeparator>(this Sequence<TItem, TSeparator> nodes, IBuilderSlot target, object ctx)
    {
        if (nodes == null)
            return;
        for (int i = 0; i < nodes.Count; i++)
            if (nodes[i] is IAst node)
                node.SetTarget(target, ctx);
    }

    private static VisitorCore Walker(object ctx)
        => (ctx as SearchState)?.Walker
           ?? throw new InvalidOperationException("SetTarget is only valid while a transformer walks with the context.");

    private static void Missed(IAst node, object ctx)
    {
        if (node is ICompound compound)
            Walker(ctx).Missed(compound);
    }
}
