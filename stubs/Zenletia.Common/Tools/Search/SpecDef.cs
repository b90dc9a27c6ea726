// Replaces SpecDef<T> of the maker's framework Zenletia.Common.Tools.Search (not in the first commit): what the
// lambda searchers (Searcher, Searcher<T>, ReplaceSearcher) look for, made by Spec.New / RSpec<T>.New and
// combined with | or +. Each part of a spec is a delegate on the nodes of one type; a searcher walks a tree
// with them through the walk of the transformation visitors (Transform/VisitorCore.cs).
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Zenletia.Common.Tools.Search;

/// <summary>
/// The node handlers a searcher walks with, for walk states of type <typeparamref name="T"/>. On a node,
/// the handlers of its type run in the order they were combined.
/// </summary>
public sealed class SpecDef<T>
{
    private readonly ExtensibleAstDelegate[] delegates;
    private DelegateTable table;

    internal SpecDef(params ExtensibleAstDelegate[] delegates)
    {
        this.delegates = delegates;
    }

    /// <summary>The number of node handlers.</summary>
    public int Count => delegates.Length;

    /// <summary>The handlers of both specs, those of <paramref name="first"/> first.</summary>
    public static SpecDef<T> operator |(SpecDef<T> first, SpecDef<T> second) => Combine(first, second);

    /// <summary>The handlers of both specs, those of <paramref name="first"/> first (same as |).</summary>
    public static SpecDef<T> operator +(SpecDef<T> first, SpecDef<T> second) => Combine(first, second);

    private static SpecDef<T> Combine(SpecDef<T> first, SpecDef<T> second)
    {
        if (first == null)
            return second;
        if (second == null)
            return first;
        return new SpecDef<T>(first.delegates.Concat(second.delegates).ToArray());
    }

    /// <summary>The handlers as the walk looks them up (all of priority 0, so they keep their order).</summary>
    internal DelegateTable Table => table ??= new DelegateTable("Spec", delegates);
}
