// Replaces Spec, RSpec and RSpec<T> of the maker's framework Zenletia.Common.Tools (not in the first
// commit): the factories of the specs (SpecDef<T>) the lambda searchers walk with.
//   Spec.New<N>(visit[, enter, exit, beforeChildren, afterChildren])      a search spec of SearchState
//   Spec.New<N, S>((node, state) => ...[, enter, exit, ...])              a search spec of state type S
//   RSpec<T>.New<N, R>(node => replacement)                               a replace spec of T
//   RSpec<T>.New<N, S, R>((node, state) => replacement)                   a replace spec of S
//   RSpec<T>.New<N, S>((node, state) => ...[, enter, exit])               a search spec of S (for Searcher<S>)
//   RSpec<T>.New<N>(node => ...[, enter, exit])                           a search spec of T (combined with replace specs)
// RSpec (no type argument) is RSpec<ReplaceState>.
using Zenletia.Common.Tools.Search;

namespace Zenletia.Common.Tools;

/// <summary>Makes search specs (handlers that look at nodes).</summary>
public static class Spec
{
    /// <summary>Calls <paramref name="visit"/> on every node of type <typeparamref name="TNode"/> (the other handlers on entering, leaving, before and after the children).</summary>
    public static SpecDef<SearchState> New<TNode>(Action<TNode> visit, Action<TNode> enter = null, Action<TNode> exit = null,
        Action<TNode> beforeChildren = null, Action<TNode> afterChildren = null)
        => new(SpecSearchDelegate<TNode, SearchState>.Of(visit, enter, exit, beforeChildren, afterChildren));

    /// <summary>Calls <paramref name="visit"/> with the walk state on every node of type <typeparamref name="TNode"/>.</summary>
    public static SpecDef<TState> New<TNode, TState>(Action<TNode, TState> visit, Action<TNode, TState> enter = null,
        Action<TNode, TState> exit = null, Action<TNode, TState> beforeChildren = null, Action<TNode, TState> afterChildren = null)
        => new(new SpecSearchDelegate<TNode, TState>(visit, enter, exit, beforeChildren, afterChildren));
}

/// <summary>Makes replace specs (handlers whose results are put in place of nodes) and search specs for walk states of type <typeparamref name="T"/>.</summary>
public static class RSpec<T>
{
    /// <summary>Puts the result of <paramref name="replace"/> in place of every node of type <typeparamref name="TNode"/> (the node itself or null: left in place).</summary>
    public static SpecDef<T> New<TNode, TResult>(Func<TNode, TResult> replace)
        => new(new SpecReplaceDelegate<TNode, T, TResult>((n, _) => replace(n)));

    /// <summary>Puts the result of <paramref name="replace"/>, given the walk state, in place of every node of type <typeparamref name="TNode"/>.</summary>
    public static SpecDef<TState> New<TNode, TState, TResult>(Func<TNode, TState, TResult> replace)
        => new(new SpecReplaceDelegate<TNode, TState, TResult>(replace));

    /// <summary>Calls <paramref name="visit"/> with the walk state on every node of type <typeparamref name="TNode"/> (the others on entering and leaving it).</summary>
    public static SpecDef<TState> New<TNode, TState>(Action<TNode, TState> visit, Action<TNode, TState> enter = null, Action<TNode, TState> exit = null)
        => new(new SpecSearchDelegate<TNode, TState>(visit, enter, exit));

    /// <summary>Calls <paramref name="visit"/> on every node of type <typeparamref name="TNode"/> (the others on entering and leaving it).</summary>
    public static SpecDef<T> New<TNode>(Action<TNode> visit, Action<TNode> enter = null, Action<TNode> exit = null)
        => new(SpecSearchDelegate<TNode, T>.Of(visit, enter, exit));
}

/// <summary><see cref="RSpec{T}"/> of <see cref="ReplaceState"/>.</summary>
public static class RSpec
{
    /// <inheritdoc cref="RSpec{T}.New{TNode, TResult}(Func{TNode, TResult})"/>
    public static SpecDef<ReplaceState> New<TNode, TResult>(Func<TNode, TResult> replace) => RSpec<ReplaceState>.New(replace);

    /// <inheritdoc cref="RSpec{T}.New{TNode, TState, TResult}(Func{TNode, TState, TResult})"/>
    public static SpecDef<TState> New<TNode, TState, TResult>(Func<TNode, TState, TResult> replace) => RSpec<ReplaceState>.New(replace);

    /// <inheritdoc cref="RSpec{T}.New{TNode, TState}(Action{TNode, TState}, Action{TNode, TState}, Action{TNode, TState})"/>
    public static SpecDef<TState> New<TNode, TState>(Action<TNode, TState> visit, Action<TNode, TState> enter = null, Action<TNode, TState> exit = null)
        => RSpec<ReplaceState>.New(visit, enter, exit);

    /// <inheritdoc cref="RSpec{T}.New{TNode}(Action{TNode}, Action{TNode}, Action{TNode})"/>
    public static SpecDef<ReplaceState> New<TNode>(Action<TNode> visit, Action<TNode> enter = null, Action<TNode> exit = null)
        => RSpec<ReplaceState>.New(visit, enter, exit);
}
