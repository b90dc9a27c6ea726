using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;

/// <summary>
/// Tracks the user defined function call relationships discovered during the
/// TSQL to Snowflake conversion. Each caller records the functions it calls.
/// From those edges the instance computes the functions reachable from each
/// function and the strongly connected components, that is, the functions
/// that are part of a cycle. The call graph is stored and restored as a
/// lineage checkpoint state.
/// </summary>
[Export(typeof(ITSqlFunctionCallCycles))]
[Export(typeof(ILineageCheckpointState))]
public class TSqlFunctionCallCycles : ITSqlFunctionCallCycles, ILineageCheckpointState
{
    /// <summary>
    /// The name given to the call graph lineage checkpoint item.
    /// </summary>
    public const string CallsItemName = "Lineage/TSqlFunctionCalls";

    /// <summary>
    /// Component number of each function that appears as a caller, or null when an added call has
    /// invalidated it; rebuilt lazily under the component lock.
    /// </summary>
    private Dictionary<ISymbolKey, int>? components;

    /// <summary>
    /// Callees of each caller, kept as a concurrent set; the byte value is ignored and only the
    /// keys count.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, ConcurrentDictionary<ISymbolKey, byte>> calls = new();

    /// <summary>
    /// Reachable function sets per root function, cleared whenever a new call is recorded.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, IReadOnlyCollection<ISymbolKey>> reachableFunctions = new();

    private readonly object componentLock = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlFunctionCallCycles" /> class.
    /// </summary>
    [ImportingConstructor]
    public TSqlFunctionCallCycles()
    {
    }

    /// <summary>
    /// Records that the function named by the caller can call the function
    /// named by the callee. The cached reachability and the strongly
    /// connected components are discarded only when the edge is new.
    /// </summary>
    /// <param name="caller">The calling function identity.</param>
    /// <param name="callee">The called function identity.</param>
    public void AddCall(ISymbolKey caller, ISymbolKey callee)
    {
        // Concurrent callers for the same function share one callee set because GetOrAdd returns
        // the existing entry.
        var calleesOfCaller = calls.GetOrAdd(caller, _ => new ConcurrentDictionary<ISymbolKey, byte>());

        // A duplicate call adds nothing, so the caches survive; only a new edge can change
        // reachability or cycles.
        if (calleesOfCaller.TryAdd(callee, 0))
        {
            // The lock keeps this reset from interleaving with a component or reachability
            // computation that is about to publish its result.
            lock (componentLock)
            {
                reachableFunctions.Clear();
                components = null;
            }
        }
    }

    /// <summary>
    /// Stores the call graph under the lineage checkpoint item name.
    /// </summary>
    /// <param name="repository">The repository holding the lineage checkpoint.</param>
    public void Store(Repository repository)
    {
        // The callee sets are copied into plain lists so the stored form does not depend on the
        // concurrent collections.
        repository.Store(
            CallsItemName,
            calls.ToDictionary(caller => caller.Key, caller => caller.Value.Keys.ToList()));
    }

    /// <summary>
    /// Restores the call graph stored under the lineage checkpoint item
    /// name by adding each stored call.
    /// </summary>
    /// <param name="repository">The repository holding the lineage checkpoint.</param>
    public void Restore(Repository repository)
    {
        // A checkpoint without a stored call graph leaves the current calls unchanged.
        if (!LineageCheckpoint.TryRetrieve(repository, CallsItemName, out Dictionary<ISymbolKey, List<ISymbolKey>>? storedCalls))
        {
            return;
        }

        foreach (var (caller, callees) in storedCalls)
        {
            foreach (var callee in callees)
            {
                // Going through AddCall merges with any calls already recorded and invalidates the
                // caches as needed.
                AddCall(caller, callee);
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether the two functions are part of the same
    /// cycle, that is, each function is reachable from the other. A function
    /// is considered part of its own cycle.
    /// </summary>
    /// <param name="caller">The calling function identity.</param>
    /// <param name="callee">The called function identity.</param>
    /// <returns>True when the two functions are on the same cycle, otherwise false.</returns>
    public bool IsOnCycle(ISymbolKey caller, ISymbolKey callee)
    {
        // Checked before the components so a function counts as its own cycle even when it calls
        // nothing and has no component.
        if (caller.Equals(callee))
        {
            return true;
        }

        var components = GetComponents();

        // A function that never appears as a caller has no component, so it is never on a cycle
        // with another function.
        return components.TryGetValue(caller, out var callerComponent)
            && components.TryGetValue(callee, out var calleeComponent)
            && callerComponent == calleeComponent;
    }

    /// <summary>
    /// Gets the functions reachable from the function by following the
    /// directed call relationships, including the function itself.
    /// </summary>
    /// <param name="function">The function identity at the root of the reachability.</param>
    /// <returns>The functions reachable from the function.</returns>
    public IReadOnlyCollection<ISymbolKey> GetReachableFunctions(ISymbolKey function)
    {
        lock (componentLock)
        {
            return reachableFunctions.GetOrAdd(function, FindReachableFunctions);
        }
    }

    /// <summary>
    /// Breadth first walk over the call edges; the root is in the result even when it calls
    /// nothing.
    /// </summary>
    private IReadOnlyCollection<ISymbolKey> FindReachableFunctions(ISymbolKey function)
    {
        var reachable = new HashSet<ISymbolKey> { function };
        var pending = new Queue<ISymbolKey>();
        pending.Enqueue(function);

        while (pending.Count > 0)
        {
            if (!calls.TryGetValue(pending.Dequeue(), out var callees))
            {
                continue;
            }

            foreach (var callee in callees.Keys)
            {
                // Add returns false for functions already seen, which stops the walk from looping
                // around cycles.
                if (reachable.Add(callee))
                {
                    pending.Enqueue(callee);
                }
            }
        }

        return reachable;
    }

    private Dictionary<ISymbolKey, int> GetComponents()
    {
        lock (componentLock)
        {
            if (this.components != null)
            {
                return this.components;
            }

            // Snapshot of the edges so calls added by other threads during the computation do not
            // change the graph mid walk.
            var graph = calls.ToDictionary(entry => entry.Key, entry => entry.Value.Keys.ToList());

            var visitOrder = new Dictionary<ISymbolKey, int>();
            var nextOrder = 0;
            var lowestReachable = new Dictionary<ISymbolKey, int>();
            var components = new Dictionary<ISymbolKey, int>();

            var open = new Stack<ISymbolKey>();
            var onOpen = new HashSet<ISymbolKey>();
            // Explicit stack of functions with their remaining callees, replacing recursion so
            // deep call chains cannot overflow the call stack.
            var work = new Stack<(ISymbolKey Function, IEnumerator<ISymbolKey> Neighbors)>();
            var nextComponent = 0;

            // Only callers are roots, but callees reached from them are visited and also receive a
            // component.
            foreach (var function in graph.Keys)
            {
                if (visitOrder.ContainsKey(function))
                {
                    continue;
                }

                Visit(function);

                while (work.Count > 0)
                {
                    var (current, neighbors) = work.Peek();
                    if (neighbors.MoveNext())
                    {
                        var callee = neighbors.Current;
                        // An unvisited callee is entered next; its own lowest reachable number
                        // flows back to the current function when it finishes.
                        if (!visitOrder.ContainsKey(callee))
                        {
                            Visit(callee);
                        }
                        else if (onOpen.Contains(callee))
                        {
                            // A callee still on the open stack belongs to the component being
                            // built, so the current function can reach back to its visit number.
                            lowestReachable[current] = Math.Min(lowestReachable[current], visitOrder[callee]);
                        }
                    }
                    else
                    {
                        work.Pop();

                        // Propagates the finished function's lowest reachable number to the
                        // function that called it.
                        if (work.Count > 0)
                        {
                            var (caller, _) = work.Peek();
                            lowestReachable[caller] = Math.Min(lowestReachable[caller], lowestReachable[current]);
                        }

                        // A function whose lowest reachable number is its own visit number roots a
                        // component; everything above it on the open stack joins it. For a call
                        // pair A to B and B to A both end with lowest reachable 0 and share one
                        // component.
                        if (lowestReachable[current] == visitOrder[current])
                        {
                            ISymbolKey member;
                            do
                            {
                                member = open.Pop();
                                onOpen.Remove(member);
                                components[member] = nextComponent;
                            }
                            while (!member.Equals(current));
                            nextComponent++;
                        }
                    }
                }
            }

            this.components = components;
            return components;

            void Visit(ISymbolKey function)
            {
                visitOrder[function] = nextOrder;
                lowestReachable[function] = nextOrder;
                nextOrder++;
                open.Push(function);
                onOpen.Add(function);
                // A callee that is not itself a caller has no entry in the graph and gets an empty
                // callee list.
                work.Push((function, (graph.GetValueOrDefault(function) ?? []).GetEnumerator()));
            }
        }
    }
}
