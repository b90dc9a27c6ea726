// Replaces IExtensibleAstDelegate, IExtensibleAstDelegateContext, ExtensibleAstDelegateExportAttribute,
// NamedDelegateClassification and KeySelector of the maker's framework Zenletia.Common.Tools.Composition
// (not in the first commit), with the common base of the plug-in delegates. A plug-in delegate is a class
// exported to MEF under a contract name (`[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]`); the
// transformation visitors of a contract (TransformationVisitors.GetReplacer/GetCollector ...) call, on every
// node of the tree they walk, the delegates whose node type the node is and whose context type the walk's
// context is, highest Priority first.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Composition;

/// <summary>A plug-in delegate of the transformation visitors (the MEF export type of every delegate).</summary>
public interface IExtensibleAstDelegate
{
    /// <summary>The order among the delegates of a node: higher first.</summary>
    int Priority { get; }
}

/// <summary>A context the plug-in delegates are given.</summary>
public interface IExtensibleAstDelegateContext : IContextItem
{
    /// <summary>The state of the walk in progress (the context itself when it is one).</summary>
    SearchState SearchContext => this as SearchState;
}

/// <summary>Exports a plug-in delegate under a contract name (same as <c>[Export(contract, typeof(IExtensibleAstDelegate))]</c>).</summary>
public class ExtensibleAstDelegateExportAttribute : ExportAttribute
{
    public ExtensibleAstDelegateExportAttribute(string contractName)
        : base(contractName, typeof(IExtensibleAstDelegate))
    {
    }
}

/// <summary>Contract names of delegate groups shared by several parts.</summary>
public static class NamedDelegateClassification
{
    /// <summary>The symbol loaders of the first semantic pass (tables and other declarations).</summary>
    public const string PartialSemanticAnalysis = "PartialSemanticAnalysis";

    /// <summary>The symbol loaders of the full semantic pass.</summary>
    public const string FullSemanticAnalysis = "FullSemanticAnalysis";
}

/// <summary>
/// Gives nodes the keys keyed delegates are selected by (e.g. the name of a called function): a first key,
/// then further keys while the key context the selector passes along is not null. A delegate with selection
/// keys is only called on nodes one of whose keys is among them.
/// </summary>
public abstract class KeySelector
{
    /// <summary>The first key of <paramref name="node"/> (null: none); <paramref name="nextKeyContext"/> is handed to <see cref="GetNextKey"/>.</summary>
    protected abstract object GetFirstKey(ICompound node, out object nextKeyContext);

    /// <summary>The next key of <paramref name="node"/> (null: none); asked once after the first key, then again while <paramref name="nextKeyContext"/> is not null.</summary>
    protected abstract object GetNextKey(ICompound node, ref object nextKeyContext);

    /// <summary>The keys of <paramref name="node"/>, in the order the selector gives them, without repeats.</summary>
    public IReadOnlyList<object> GetKeys(ICompound node)
    {
        var keys = new List<object>();
        if (node == null)
            return keys;
        var first = GetFirstKey(node, out var keyContext);
        if (first != null)
            keys.Add(first);
        const int MaxKeys = 64;
        do
        {
            var next = GetNextKey(node, ref keyContext);
            if (next != null && !keys.Contains(next))
                keys.Add(next);
        }
        while (keyContext != null && keys.Count < MaxKeys);
        return keys;
    }
}

/// <summary>
/// The base of the plug-in delegates: what the transformation visitors need to know of any of them.
/// Derive from <see cref="SearchAstDelegate{TNode,TContext}"/>, <see cref="ReplaceAstDelegate{TNode,TResult,TContext}"/>,
/// <see cref="PrefixTransformAstDelegate{TNode,TContext}"/> or <see cref="PostfixTransformAstDelegate{TNode,TContext}"/>.
/// </summary>
public abstract class ExtensibleAstDelegate : IExtensibleAstDelegate
{
    private protected ExtensibleAstDelegate()
    {
    }

    /// <summary>The order among the delegates of a node: higher first (0 by default).</summary>
    public virtual int Priority => 0;

    /// <summary>The node type the delegate handles (nodes of that type or a subtype).</summary>
    internal abstract Type NodeType { get; }

    /// <summary>The context type the delegate needs (walks whose context is one).</summary>
    internal abstract Type ContextType { get; }

    /// <summary>What the delegate does besides its hooks.</summary>
    internal abstract DelegateKind Kind { get; }

    /// <summary>The selection keys (null: every node of the type).</summary>
    internal abstract object[] GetKeys();

    /// <summary>Whether the delegate takes part on <paramref name="node"/> (IsApplicable); <paramref name="local"/> holds its local context.</summary>
    internal abstract bool Begin(IAst node, object ctx, out object local);

    /// <summary>Calls hook <paramref name="hook"/> on <paramref name="node"/>.</summary>
    internal abstract void Hook(VisitorRequest hook, IAst node, object ctx, object local);

    /// <summary>Gives an exception raised by one of the delegate's methods to its HandleException: true when handled.</summary>
    internal abstract bool OnException(IAst node, object ctx, string methodName, Exception exception);

    /// <summary>Replace delegates: the replacement of <paramref name="node"/> (<paramref name="results"/>: none to remove it, several to expand it).</summary>
    internal virtual bool TryReplace(IAst node, object ctx, object local, out IAst[] results)
    {
        results = null;
        return false;
    }

    /// <summary>Top-down transform delegates: writes the transformation of <paramref name="node"/> into <paramref name="target"/>.</summary>
    internal virtual void TransformInto(IAst node, IBuilderSlot target, object ctx, object local)
    {
    }

    /// <summary>Bottom-up transform delegates: the transformations of <paramref name="node"/> given its children's.</summary>
    internal virtual bool TransformFrom(IAst node, ref PostfixResult children, object ctx, object local, out ICompound[] results)
    {
        results = null;
        return false;
    }

    /// <summary>Bottom-up transform delegates: the result when the transformation fails.</summary>
    internal virtual ICompound Default => null;
}

/// <summary>The kinds of plug-in delegates.</summary>
internal enum DelegateKind
{
    Search,
    Replace,
    Prefix,
    Postfix,
}

/// <summary>The members every plug-in delegate of node type <typeparamref name="TNode"/> and context type <typeparamref name="TContext"/> has.</summary>
public abstract class ExtensibleAstDelegate<TNode, TContext> : ExtensibleAstDelegate
{
    private protected ExtensibleAstDelegate()
    {
    }

    /// <summary>The key (e.g. a function name) of the nodes the delegate handles (null: every node of its type). See <see cref="KeySelector"/>.</summary>
    protected virtual object SelectionKey => null;

    /// <summary>The <see cref="SelectionKey"/> of a delegate that takes every node of its type whatever its key.</summary>
    public const object AnyKey = null;

    /// <summary>The keys of the nodes the delegate handles (null: every node of its type); by default <see cref="SelectionKey"/>.</summary>
    protected virtual object[] GetSelectionKeys()
    {
        var key = SelectionKey;
        return key == null ? null : new[] { key };
    }

    /// <summary>
    /// Called with an exception one of the delegate's methods (<paramref name="methodName"/>) raised on
    /// <paramref name="node"/>: true when handled (the walk goes on), false to let it propagate. By default
    /// the exception goes to the context's <see cref="SearchState.ExceptionHandler"/>, if any.
    /// </summary>
    protected virtual bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
        => ctx is SearchState state && state.ExceptionHandler != null && state.ExceptionHandler(this, exception);

    internal override Type NodeType => typeof(TNode);

    internal override Type ContextType => typeof(TContext);

    internal override object[] GetKeys() => GetSelectionKeys();

    internal override bool OnException(IAst node, object ctx, string methodName, Exception exception)
        => HandleException(node, (TContext)ctx, methodName, exception);

    /// <summary>The node as the delegate's node type.</summary>
    private protected static TNode Node(IAst node) => (TNode)(object)node;
}
