using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Snow.Common.Utils.Graph;

[Export]
[Export(typeof(ILineageCheckpointState))]
public class FunctionDependenciesGraph : IDirectedGraph<ISymbolKey>, ILineageCheckpointState
{
    public const string CallsItemName = "Lineage/FunctionDependencies/Calls";
    public const string PatternsItemName = "Lineage/FunctionDependencies/Patterns";

    private readonly ConcurrentDictionary<ISymbolKey, IList<ISymbolKey>> adjacencyLists;
    private readonly ConcurrentDictionary<ISymbolKey, FunctionTargetTransformation> patterns;

    [ImportingConstructor]
    public FunctionDependenciesGraph()
    {
        adjacencyLists = new ConcurrentDictionary<ISymbolKey, IList<ISymbolKey>>();
        patterns = new ConcurrentDictionary<ISymbolKey, FunctionTargetTransformation>();
    }

    public IEnumerable<ISymbolKey> Nodes => adjacencyLists.Keys;

    public void AddNode(ISymbolKey node)
        => adjacencyLists.AddNode(node);

    public void AddEdge(ISymbolKey node, ISymbolKey child)
        => adjacencyLists.AddEdge(node, child);

    /// <summary>
    /// Determine if the function name should be a procedure or remain as a function, based on the calling path and its patterns
    /// </summary>
    /// <param name="functionName"></param>
    /// <returns></returns>
    public bool ShouldBeProcedure(ISymbolKey functionName)
    {
        // An explicit ToJsProcedure mark answers at once, without walking the callees.
        if (patterns.TryGetValue(functionName, out var pattern) && pattern == FunctionTargetTransformation.ToJsProcedure)
        {
            return true;
        }

        var functionQueue = new Queue<ISymbolKey>();
        var visitedNodes = new HashSet<ISymbolKey>();
        functionQueue.Enqueue(functionName);

        // The walk is breadth-first from functionName; visitedNodes keeps a cycle such as A calls
        // B calls A from looping.
        return ValidateDependencies(functionName, functionQueue, visitedNodes);
    }

    /// <summary>
    /// Add a pattern to a function, the keys of the functions have to already exist, otherwise, it won't be added.
    /// </summary>
    /// <param name="functionSymbolKey"></param>
    /// <param name="pattern"></param>
    public void AddPattern(ISymbolKey functionSymbolKey, FunctionTargetTransformation pattern)
    {
        // The indexer and TryAdd both overwrite or insert, so an existing pattern is always
        // replaced by the latest one.
        if (patterns.ContainsKey(functionSymbolKey))
        {
            patterns[functionSymbolKey] = pattern;
            return;
        }
        patterns.TryAdd(functionSymbolKey, pattern);
    }

    /// <summary>
    /// Get a collection of child nodes from a node in the graph
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public IEnumerable<ISymbolKey> GetChildsFrom(ISymbolKey node)
    {
        if (adjacencyLists.TryGetValue(node, out var neighbourhood))
        {
            return neighbourhood;
        }
        // A node with no recorded edges yields an empty sequence rather than null.
        return Enumerable.Empty<ISymbolKey>();
    }

    /// <summary>
    /// The level of a function in the call graph, as <see cref="DirectedGraph"/> computes it: 0 for a
    /// function that calls no registered function, else one more than its deepest callee; -1 for a
    /// null or unregistered node. (Added: the interface requires it and this class lacked it.)
    /// </summary>
    public int GetTopologicalLevel(ISymbolKey node)
    {
        if (node is null || !adjacencyLists.ContainsKey(node))
        {
            return -1;
        }

        return GetTopologicalLevelInternal(node, new HashSet<ISymbolKey>());
    }

    private int GetTopologicalLevelInternal(ISymbolKey node, ISet<ISymbolKey> visitedNodes)
    {
        if (!visitedNodes.Add(node))
        {
            throw new NotSupportedException("There is a cycle in the graph");
        }

        var childs = GetChildsFrom(node).Where(adjacencyLists.ContainsKey).ToList();
        var level = childs.Count > 0 ? childs.Max(c => GetTopologicalLevelInternal(c, visitedNodes)) + 1 : 0;
        visitedNodes.Remove(node);
        return level;
    }

    /// <summary>
    /// Store the state of the dependencies and patterns in the environment's repository
    /// </summary>
    /// <param name="repository"></param>
    public void Store(Repository repository)
    {
        // Each adjacency list is copied with ToList so the stored item is detached from the live
        // lists that later AddEdge calls change.
        repository.Store(
            CallsItemName,
            adjacencyLists.ToDictionary(
                node => node.Key,
                node => node.Value.ToList()));
        // Patterns are stored as their int values, and Restore casts them back, so reordering enum
        // members would change what a saved state means.
        repository.Store(
            PatternsItemName,
            patterns.ToDictionary(
                pattern => pattern.Key,
                pattern => (int)pattern.Value));
    }

    /// <summary>
    /// Load the last available state of the dependencies and patterns graph
    /// </summary>
    /// <param name="repository"></param>
    public void Restore(Repository repository)
    {
        // Restored entries are merged over the current state: a node in both keeps the saved list,
        // and nodes only in memory stay.
        if (LineageCheckpoint.TryRetrieve<Dictionary<ISymbolKey, List<ISymbolKey>>>(
            repository,
            CallsItemName,
            out var adjancencyListFromEnvironmentState))
        {
            foreach (var (node, nodeNeighbourhood) in adjancencyListFromEnvironmentState)
            {
                adjacencyLists[node] = nodeNeighbourhood;
            }
        }

        if (LineageCheckpoint.TryRetrieve<Dictionary<ISymbolKey, int>>(
            repository,
            PatternsItemName,
            out var patternsFromEnvironmentState))
        {
            foreach (var (functionName, pattern) in patternsFromEnvironmentState)
            {
                patterns[functionName] = (FunctionTargetTransformation)pattern;
            }
        }
    }

    /// <summary>
    /// Get the transformation applied to the function that matches the given functionName
    /// </summary>
    /// <param name="functionName"></param>
    /// <returns>The default transformation when none is registered</returns>
    public FunctionTargetTransformation GetPattern(ISymbolKey functionName)
    {
        // When no pattern is registered, the out value is the enum default, which is then
        // returned.
        patterns.TryGetValue(functionName, out var functionTransformation);
        return functionTransformation;
    }

    /// <summary>
    /// Validate the function dependenices and search if anyone is a JS function.
    /// If someone founds, the pattern changes from JS function to JS procedure on the path.
    /// </summary>
    /// <param name="functionName"></param>
    /// <param name="functionQueue"></param>
    /// <param name="visitedNodes"></param>
    /// <returns></returns>
    private bool ValidateDependencies(ISymbolKey functionName, Queue<ISymbolKey> functionQueue, HashSet<ISymbolKey> visitedNodes)
    {
        while (functionQueue.Count > 0)
        {
            var currentFunction = functionQueue.Dequeue();
            if (visitedNodes.Contains(currentFunction))
            {
                continue;
            }
            var childs = GetChildsFrom(currentFunction);
            foreach (var child in childs)
            {
                if (adjacencyLists.ContainsKey(child))
                {
                    functionQueue.Enqueue(child);
                    // Only children that are themselves graph nodes are checked here, and
                    // such a node that was never given a pattern is not treated as a procedure.
                    if (patterns.TryGetValue(child, out var childPattern) && childPattern == FunctionTargetTransformation.ToJsProcedure)
                    {
                        // Finding one procedure anywhere below also marks the starting function as
                        // a procedure, so the next call takes the fast path at line 45.
                        patterns[functionName] = FunctionTargetTransformation.ToJsProcedure;
                        return true;
                    }
                }
                // The node counts as visited only after a child is seen, so a node with no
                // children is never added and may be dequeued again.
                visitedNodes.Add(currentFunction);
            }
        }
        return false;
    }
}
