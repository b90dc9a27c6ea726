// Replaces Zenletia.Common.Tools.AstDelegateProvider<TDelegate,TContext> of the maker's framework (not in
// the first commit): finds, for a node type, the delegate registered for it (IWellKnownDelegate.Delegator)
// or for its nearest base class or interface.
using System.Collections.Concurrent;

namespace Zenletia.Common.Tools;

/// <summary>A lookup of delegates by the node type they handle.</summary>
public class AstDelegateProvider<TDelegate, TContext> where TDelegate : class, IWellKnownDelegate
{
    private readonly Dictionary<Type, TDelegate> byType = new();
    private readonly ConcurrentDictionary<Type, TDelegate> resolved = new();

    /// <param name="delegates">The delegates (null: none).</param>
    /// <param name="defaultDelegate">The delegate of nodes no other delegate handles.</param>
    public AstDelegateProvider(IEnumerable<TDelegate> delegates, TDelegate defaultDelegate)
    {
        DefaultDelegate = defaultDelegate;
        if (delegates != null)
            foreach (var d in delegates)
                if (d?.Delegator != null)
                    byType[d.Delegator] = d;
    }

    /// <summary>The delegate of nodes no other delegate handles.</summary>
    public TDelegate DefaultDelegate { get; }

    /// <summary>
    /// The delegate for <paramref name="nodeType"/>: the one registered for the type itself, else for the
    /// nearest base class, else for one of its interfaces; null when there is none.
    /// </summary>
    public TDelegate GetDelegate(Type nodeType)
    {
        if (nodeType == null)
            return null;
        return resolved.GetOrAdd(nodeType, Find);
    }

    private TDelegate Find(Type nodeType)
    {
        for (var t = nodeType; t != null; t = t.BaseType)
            if (byType.TryGetValue(t, out var d))
                return d;
        foreach (var i in nodeType.GetInterfaces())
            if (byType.TryGetValue(i, out var d))
                return d;
        return null;
    }
}
