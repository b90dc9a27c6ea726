// The node handlers of the lambda searchers (see SpecDef.cs): a spec made of lambdas is turned into plug-in
// delegates of the transformation engine, so a searcher walks exactly like a collector or a replacer.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Zenletia.Common.Tools.Search;

/// <summary>Calls lambdas on the nodes of type <typeparamref name="TNode"/>: entering, visiting (before or after the children, as the walk says) and leaving them.</summary>
internal sealed class SpecSearchDelegate<TNode, TState> : SearchAstDelegate<TNode, TState>
{
    private readonly Action<TNode, TState> visit;
    private readonly Action<TNode, TState> enter;
    private readonly Action<TNode, TState> exit;
    private readonly Action<TNode, TState> beforeChildren;
    private readonly Action<TNode, TState> afterChildren;

    public SpecSearchDelegate(Action<TNode, TState> visit, Action<TNode, TState> enter, Action<TNode, TState> exit,
        Action<TNode, TState> beforeChildren = null, Action<TNode, TState> afterChildren = null)
    {
        this.visit = visit;
        this.enter = enter;
        this.exit = exit;
        this.beforeChildren = beforeChildren;
        this.afterChildren = afterChildren;
    }

    public static SpecSearchDelegate<TNode, TState> Of(Action<TNode> visit, Action<TNode> enter, Action<TNode> exit,
        Action<TNode> beforeChildren = null, Action<TNode> afterChildren = null)
        => new(Wrap(visit), Wrap(enter), Wrap(exit), Wrap(beforeChildren), Wrap(afterChildren));

    private static Action<TNode, TState> Wrap(Action<TNode> a) => a == null ? null : (n, _) => a(n);

    protected override void EnterNode(TNode node, TState ctx) => enter?.Invoke(node, ctx);

    protected override void BeforeChildren(TNode node, TState ctx) => beforeChildren?.Invoke(node, ctx);

    protected override void Visit(TNode node, TState ctx) => visit?.Invoke(node, ctx);

    protected override void AfterChildren(TNode node, TState ctx) => afterChildren?.Invoke(node, ctx);

    protected override void ExitNode(TNode node, TState ctx) => exit?.Invoke(node, ctx);
}

/// <summary>
/// Puts the result of a lambda in place of the nodes of type <typeparamref name="TNode"/>. A lambda that
/// returns the node itself (or null) leaves it in place.
/// </summary>
internal sealed class SpecReplaceDelegate<TNode, TState, TResult> : ReplaceAstDelegate<TNode, TResult, TState>
{
    private readonly Func<TNode, TState, TResult> replace;

    public SpecReplaceDelegate(Func<TNode, TState, TResult> replace)
    {
        this.replace = replace ?? throw new ArgumentNullException(nameof(replace));
    }

    protected override bool Replace(TNode node, TState ctx, out TResult result)
    {
        result = replace(node, ctx);
        return result != null && !ReferenceEquals(result, node);
    }
}
