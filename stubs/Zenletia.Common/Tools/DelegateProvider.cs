// Replaces Zenletia.Common.Tools.DelegateProviderBase, DelegateProviderBase<TContext>, AstDelegate<TNode,
// TContext> and IAstDelegate<TContext> of the maker's framework (not in the first commit): visitor
// dispatch. A language's provider declares, per node kind, five virtual hook methods tagged
// [DelegateRequest(extent, kind, request)] and a CreateDelegate(extent, kind, request) factory of
// per-kind adapters (AstDelegate) that call those hooks. The name Zenletia.Common.Tools.DelegateProviderBase
// is a type, not a namespace: its attributes are nested (see README.md, "Decisions").
using System.Collections.Concurrent;
using System.Reflection;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools;

/// <summary>The per-kind adapter a provider hands out: calls the hooks of one node kind.</summary>
public interface IAstDelegate<in TContext>
{
    /// <summary>The hooks this adapter calls.</summary>
    VisitorRequest Request { get; }

    /// <summary>Calls hook <paramref name="hook"/> on <paramref name="node"/> when it is requested.</summary>
    void Invoke(VisitorRequest hook, IAst node, TContext ctx);
}

/// <summary>The adapter of node kind <typeparamref name="TNode"/>: overrides the hooks it forwards.</summary>
public abstract class AstDelegate<TNode, TContext> : IAstDelegate<TContext>
{
    protected AstDelegate(VisitorRequest request)
    {
        Request = request;
    }

    public VisitorRequest Request { get; }

    protected virtual void EnterNode(TNode node, TContext ctx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void Visit(TNode node, TContext ctx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx)
    {
    }

    public void Invoke(VisitorRequest hook, IAst node, TContext ctx)
    {
        if ((Request & hook) == 0)
            return;
        var n = (TNode)node;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, ctx); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, ctx); break;
            case VisitorRequest.Visit: Visit(n, ctx); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, ctx); break;
            case VisitorRequest.ExitNode: ExitNode(n, ctx); break;
        }
    }
}

/// <summary>Holds the attributes of delegate providers.</summary>
public abstract class DelegateProviderBase
{
    /// <summary>Tags a provider hook: the language extent, node kind and hook it handles.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class DelegateRequestAttribute : Attribute
    {
        public DelegateRequestAttribute(int languageExtent, int astType, VisitorRequest request)
        {
            LanguageExtent = languageExtent;
            AstType = astType;
            Request = request;
        }

        /// <summary>A hook of the provider's own language.</summary>
        public DelegateRequestAttribute(int astType, VisitorRequest request)
            : this(-1, astType, request)
        {
        }

        /// <summary>A hook of every node kind.</summary>
        public DelegateRequestAttribute(VisitorRequest request)
            : this(-1, -1, request)
        {
        }

        /// <summary>The language extent (-1: the provider's language).</summary>
        public int LanguageExtent { get; }

        /// <summary>The node kind (-1: every kind).</summary>
        public int AstType { get; }

        public VisitorRequest Request { get; }
    }

    /// <summary>Tags the provider class that declares the hooks of a language: its extent and its number of node kinds.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DelegateProviderRootAttribute : Attribute
    {
        public DelegateProviderRootAttribute()
            : this(-1, 0)
        {
        }

        public DelegateProviderRootAttribute(int languageExtent, int typeCount)
        {
            LanguageExtent = languageExtent;
            TypeCount = typeCount;
        }

        public int LanguageExtent { get; }

        public int TypeCount { get; }

        public bool generateAccept { get; set; }

        public bool generateDefaultImplementation { get; set; }

        public bool logMissingMethod { get; set; }
    }

    private protected DelegateProviderBase()
    {
    }
}

/// <summary>
/// Visits trees with the hooks of a provider. For every node the walk asks the provider for the
/// adapter of the node's (language extent, kind) and calls the hooks in the order EnterNode,
/// BeforeChildren, Visit, the children, AfterChildren, ExitNode. The hooks an adapter is created with
/// are those the [DelegateRequest] hooks the provider overrides declare for that kind (all five when the
/// provider overrides none).
/// </summary>
public abstract class DelegateProviderBase<TContext> : DelegateProviderBase
{
    private static readonly ConcurrentDictionary<Type, Dictionary<(int, int), VisitorRequest>> requestTables = new();

    private readonly Dictionary<(int, int), IAstDelegate<TContext>> delegates = new();
    private readonly Dictionary<(int, int), VisitorRequest> requests;
    private bool skipChildren;

    protected DelegateProviderBase(LanguageServices language)
    {
        Language = language;
        requests = requestTables.GetOrAdd(GetType(), BuildRequestTable);
    }

    /// <summary>The language of the provider.</summary>
    public LanguageServices Language { get; }

    /// <summary>The adapter calling the hooks of node kind <paramref name="astType"/> of language <paramref name="languageExtent"/>.</summary>
    protected abstract IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request);

    /// <summary>
    /// The hooks requested for a node kind: those of the [DelegateRequest] hooks the provider overrides (a
    /// category's request covers its kinds). A provider that requests nothing gets every hook called.
    /// </summary>
    public VisitorRequest GetRequests(int languageExtent, int astType)
        => requests.Count == 0 ? VisitorRequest.All
            : requests.TryGetValue((languageExtent, astType), out var r) ? r : VisitorRequest.None;

    /// <summary>The adapter of <paramref name="node"/>'s kind (cached), or null for nodes of no language.</summary>
    public IAstDelegate<TContext> GetDelegate(IAst node)
    {
        var language = node.Services;
        if (language == null || language.Extent < 0)
            return null;
        var key = (language.Extent, node.TypeId);
        if (!delegates.TryGetValue(key, out var d))
        {
            d = CreateDelegate(key.Item1, key.Item2, GetRequests(key.Item1, key.Item2));
            delegates[key] = d;
        }
        return d;
    }

    /// <summary>Within a hook before the children (EnterNode, BeforeChildren, Visit): do not visit the current node's children.</summary>
    public void SkipChildren() => skipChildren = true;

    /// <summary>Visits <paramref name="root"/> and everything below it.</summary>
    public void Walk(IAst root, TContext ctx)
    {
        if (root == null)
            return;
        var d = GetDelegate(root);
        skipChildren = false;
        d?.Invoke(VisitorRequest.EnterNode, root, ctx);
        d?.Invoke(VisitorRequest.BeforeChildren, root, ctx);
        d?.Invoke(VisitorRequest.Visit, root, ctx);
        bool skip = skipChildren;
        skipChildren = false;
        if (!skip && root is Compound c)
        {
            foreach (var child in c.ChildNodes().ToList())
                Walk(child, ctx);
        }
        d?.Invoke(VisitorRequest.AfterChildren, root, ctx);
        d?.Invoke(VisitorRequest.ExitNode, root, ctx);
    }

    private static Dictionary<(int, int), VisitorRequest> BuildRequestTable(Type providerType)
    {
        var table = new Dictionary<(int, int), VisitorRequest>();
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var t = providerType; t != null && t != typeof(object); t = t.BaseType)
        {
            var root = FindRoot(t);
            bool isRoot = t.IsDefined(typeof(DelegateProviderRootAttribute), false);
            foreach (var m in t.GetMethods(declared))
            {
                var attributes = m.GetCustomAttributes<DelegateRequestAttribute>(false).ToList();
                if (attributes.Count == 0)
                    continue;
                // The hooks a language's root provider declares all carry requests; only those the
                // concrete provider overrides are wanted. Hooks of other (hand-written) providers count.
                if (isRoot && !IsOverridden(providerType, m))
                    continue;
                foreach (var a in attributes)
                {
                    int extent = a.LanguageExtent >= 0 ? a.LanguageExtent : root?.LanguageExtent ?? -1;
                    if (extent < 0)
                        continue;
                    var language = LanguageServices.GetLanguageServices((uint)extent);
                    foreach (var kind in Expand(language, a.AstType, new HashSet<int>()))
                    {
                        var key = (extent, kind);
                        table[key] = (table.TryGetValue(key, out var r) ? r : VisitorRequest.None) | a.Request;
                    }
                }
            }
        }
        return table;
    }

    /// <summary>The root attribute of <paramref name="type"/> or of its nearest base class that has one.</summary>
    private static DelegateProviderRootAttribute FindRoot(Type type)
    {
        for (var t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            // A class may carry several (one per partial file); the one naming an extent wins.
            var roots = t.GetCustomAttributes<DelegateProviderRootAttribute>(false).ToList();
            if (roots.Count > 0)
                return roots.FirstOrDefault(r => r.LanguageExtent >= 0) ?? roots[0];
        }
        return null;
    }

    /// <summary>True when a class of <paramref name="providerType"/>'s hierarchy below <paramref name="hook"/>'s declaring class overrides it.</summary>
    private static bool IsOverridden(Type providerType, MethodInfo hook)
    {
        if (!hook.IsVirtual)
            return false;
        var definition = hook.GetBaseDefinition();
        for (var t = providerType; t != null && t != hook.DeclaringType; t = t.BaseType)
        {
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == hook.Name && m != hook && SameMethod(m.GetBaseDefinition(), definition))
                    return true;
            }
        }
        return false;
    }

    private static bool SameMethod(MethodInfo a, MethodInfo b)
        => a.MetadataToken == b.MetadataToken && a.Module == b.Module;

    /// <summary>
    /// The node kinds a request names: the kind itself, or for a category of the language (a code after
    /// its last node kind, e.g. Expr or Compound) every kind in the category; -1 names every kind.
    /// </summary>
    private static IEnumerable<int> Expand(LanguageServices language, int code, HashSet<int> seen)
    {
        if (!seen.Add(code))
            yield break;
        if (code < 0)
        {
            if (language == null)
                yield break;
            for (int kind = 0; kind <= language.LastNodeType; kind++)
                yield return kind;
            yield break;
        }
        if (language == null || code <= language.LastNodeType)
        {
            yield return code;
            yield break;
        }
        foreach (var member in language.GetCompoundSet(code))
        {
            foreach (var kind in Expand(language, member, seen))
                yield return kind;
        }
    }
}
