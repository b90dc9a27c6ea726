// Added: the inheritance dependency record and its ordering that the scope loaders use but the first commit
// does not hold; written from their callers. Each class, trait or type definition records the scope symbols
// it extends (SclBaseTemplateLoader, SclClassTypeLoader, SclDefTypeDefLoader); at the end of loading
// (SclScopeLoader.EndLoading) the records are joined to each other and visited parents first, so a class
// receives the members its parents inherited themselves.
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SymbolDependencyInfo
{
    private readonly ISclScopeSymbol[] extendTypes;
    private readonly List<SymbolDependencyInfo> dependencies = new();

    public SymbolDependencyInfo(ISclScopeSymbol symbol, ISclScopeSymbol[] extendTypes)
    {
        Symbol = symbol;
        this.extendTypes = extendTypes ?? Array.Empty<ISclScopeSymbol>();
    }

    /// <summary>The class, trait or type whose parents these are.</summary>
    public ISclScopeSymbol Symbol { get; }

    /// <summary>The records of the extended types (after <see cref="ResolveDependencies"/>).</summary>
    public IEnumerable<SymbolDependencyInfo> Dependencies => dependencies;

    /// <summary>
    /// Joins the extended types to their own records in <paramref name="infos"/> (by full name); a parent
    /// loaded from no source of this run gets a record of its own, without parents.
    /// </summary>
    public void ResolveDependencies(Dictionary<string, SymbolDependencyInfo> infos)
    {
        dependencies.Clear();
        foreach (var type in extendTypes)
        {
            dependencies.Add(infos.TryGetValue(type.FullName, out var info) ? info : new SymbolDependencyInfo(type, null));
        }
    }

    /// <summary>Two records are the same when they are of the same symbol (full name).</summary>
    public class InfoEqualityComparer : IEqualityComparer<SymbolDependencyInfo>
    {
        public bool Equals(SymbolDependencyInfo x, SymbolDependencyInfo y)
            => ReferenceEquals(x, y) || x != null && y != null && string.Equals(x.Symbol?.FullName, y.Symbol?.FullName);

        public int GetHashCode(SymbolDependencyInfo obj) => obj.Symbol?.FullName?.GetHashCode() ?? 0;
    }
}

public static class TopologicalSort
{
    /// <summary>
    /// <paramref name="items"/> ordered so that every item comes after the items it depends on (a
    /// depth-first walk; a cycle is cut where it closes, so each item is listed once).
    /// </summary>
    public static List<T> Sort<T>(IEnumerable<T> items, Func<T, IEnumerable<T>> dependencies, IEqualityComparer<T> comparer)
    {
        var sorted = new List<T>();
        var visited = new HashSet<T>(comparer);
        foreach (var item in items)
            Visit(item, dependencies, visited, sorted);
        return sorted;
    }

    private static void Visit<T>(T item, Func<T, IEnumerable<T>> dependencies, HashSet<T> visited, List<T> sorted)
    {
        if (!visited.Add(item))
            return;
        foreach (var dependency in dependencies(item) ?? Enumerable.Empty<T>())
            Visit(dependency, dependencies, visited, sorted);
        sorted.Add(item);
    }
}
