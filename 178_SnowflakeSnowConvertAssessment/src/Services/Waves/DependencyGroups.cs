using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.GraphBuilding;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Organizes <see cref="DependencyCodeUnitsGraph{TNode}" /> into dependency groups: strongly connected components (SCCs) under "depends on"
/// relationships. Each group is one set whose members must be refactored together: a foreign key cycle, a mutually recursive UDF set, or a
/// package body plus the package spec it calls.
/// </summary>
internal static class DependencyGroups
{
    /// <summary>
    /// Walks an explicit call stack instead of recursing, so deep dependency chains cannot blow the process stack. Components are emitted by
    /// Tarjan's algorithm.
    /// </summary>
    private sealed class Walker
    {
        private readonly IReadOnlyDictionary<string, IReadOnlySet<string>> _forward;
        private int _counter;

        private readonly Dictionary<string, int> _index = new(StringComparer.Ordinal);
        private readonly Dictionary<string, int> _lowLink = new(StringComparer.Ordinal);
        private readonly HashSet<string> _onStack = new(StringComparer.Ordinal);
        private readonly Stack<string> _groupStack = new();
        private readonly Stack<(string Node, IEnumerator<string> Children)> _callStack = new();
        private readonly List<List<string>> _groups = new();

        public Walker(IReadOnlyDictionary<string, IReadOnlySet<string>> forward)
        {
            _forward = forward;
        }

        public IReadOnlyList<IReadOnlyList<string>> Run()
        {
            // Roots are visited in ordinal order so index numbering, and therefore group emission,
            // does not depend on dictionary order.
            foreach (var node in _forward.Keys.OrderBy(n => n, StringComparer.Ordinal))
            {
                // A node already reached from an earlier root belongs to a finished or in-progress
                // component and must not be restarted.
                if (!_index.ContainsKey(node))
                {
                    StrongConnect(node);
                }
            }

            // Deterministic output regardless of dictionary or hash-code order: members sorted within each group, groups sorted by their
            // first member.
            foreach (var group in _groups)
            {
                group.Sort(StringComparer.Ordinal);
            }

            // Sorting by a[0] needs every group to be non-empty. EmitGroup always adds at least
            // the root, so this holds.
            _groups.Sort((a, b) => StringComparer.Ordinal.Compare(a[0], b[0]));
            return _groups;
        }

        private void StrongConnect(string start)
        {
            Enter(start);
            while (_callStack.Count > 0)
            {
                // Peek rather than Pop, because the frame stays until all of its children are
                // exhausted. This mimics returning from a recursive call.
                var (node, children) = _callStack.Peek();
                if (children.MoveNext())
                {
                    var next = children.Current;
                    // An unvisited child is pushed as a new frame. Its low-link is folded into the
                    // parent only when that frame pops below.
                    if (!_index.TryGetValue(next, out var nextIndex))
                    {
                        Enter(next);
                    }
                    else if (_onStack.Contains(next))
                    {
                        // A child still on the group stack is in the current component, so its
                        // index can lower this node's low-link. Children outside the stack belong
                        // to groups already emitted and are ignored.
                        _lowLink[node] = Math.Min(_lowLink[node], nextIndex);
                    }
                }
                else
                {
                    _callStack.Pop();
                    children.Dispose();

                    // A node whose low-link equals its own index is the root of a component. Every
                    // node pushed after it that is still on the stack belongs to that group.
                    if (_lowLink[node] == _index[node])
                    {
                        EmitGroup(node);
                    }

                    if (_callStack.Count > 0)
                    {
                        var parent = _callStack.Peek().Node;
                        // This propagation happens after the child's frame is popped, which
                        // matches the post-recursion step of the recursive algorithm.
                        _lowLink[parent] = Math.Min(_lowLink[parent], _lowLink[node]);
                    }
                }
            }
        }

        private void Enter(string v)
        {
            _index[v] = _counter;
            _lowLink[v] = _counter;
            _counter++;
            _groupStack.Push(v);
            _onStack.Add(v);

            // Targets that have no key of their own in forward still get a frame and become
            // singleton groups. They are walked with an empty child list.
            var children = (
                _forward.TryGetValue(v, out var next) ? next : EmptySet
            )
                .OrderBy(n => n, StringComparer.Ordinal)
                .GetEnumerator();
            _callStack.Push((v, children));
        }

        private void EmitGroup(string root)
        {
            var group = new List<string>();
            string member;
            do
            {
                // Pops down to and including the root; the root was pushed first, so it is the
                // last one popped.
                member = _groupStack.Pop();
                _onStack.Remove(member);
                group.Add(member);
            } while (member != root);

            _groups.Add(group);
        }

        private static readonly IReadOnlySet<string> EmptySet = new HashSet<string>();
    }

    /// <summary>
    /// Strongly connected components of the graph's forward relationships.
    /// </summary>
    public static IReadOnlyList<IReadOnlyList<string>> FindAll<TNode>(
        DependencyCodeUnitsGraph<TNode> graph
    )
        where TNode : CodeUnit => FindAll(graph.Forward);

    /// <summary>
    /// Strongly connected components of the relationship graph, each sorted within, ordered by first member, and singletons included.
    /// </summary>
    public static IReadOnlyList<IReadOnlyList<string>> FindAll(
        IReadOnlyDictionary<string, IReadOnlySet<string>> forward
    ) => new Walker(forward).Run();

    /// <summary>
    /// The condensation DAG: one node per group (named by its positional index), and an edge per relationship that crosses groups.
    /// Also maps every member Id to its group index.
    /// </summary>
    public static (
        IReadOnlyDictionary<int, HashSet<int>> Dag,
        IReadOnlyDictionary<string, int> GroupOf
    ) BuildDag<TNode>(
        DependencyCodeUnitsGraph<TNode> graph,
        IReadOnlyList<IReadOnlyList<string>> groups
    )
        where TNode : CodeUnit => BuildDag(graph.Forward, groups);

    /// <summary>
    /// Test seam: <see cref="BuildDag{TNode}(DependencyCodeUnitsGraph{TNode}, IReadOnlyList{IReadOnlyList{string}})" />.
    /// </summary>
    public static (
        IReadOnlyDictionary<int, HashSet<int>> Dag,
        IReadOnlyDictionary<string, int> GroupOf
    ) BuildDag(
        IReadOnlyDictionary<string, IReadOnlySet<string>> forward,
        IReadOnlyList<IReadOnlyList<string>> groups
    )
    {
        // Group indexes come from list positions, so the DAG numbering is only stable when groups
        // arrive in the order that FindAll produces.
        var groupOf = new Dictionary<string, int>(StringComparer.Ordinal);
        for (var i = 0; i < groups.Count; i++)
        {
            foreach (var member in groups[i])
            {
                groupOf[member] = i;
            }
        }

        // Every group gets an entry even with no outbound edges, so callers can index any group
        // without a missing key.
        var dag = new Dictionary<int, HashSet<int>>();
        for (var i = 0; i < groups.Count; i++)
        {
            dag[i] = new();
        }

        foreach (var (from, tos) in forward)
        {
            // Ids that are not in any group are skipped on either end, and no edge is created for
            // them.
            if (!groupOf.TryGetValue(from, out var fromGroup))
            {
                continue;
            }

            foreach (var to in tos)
            {
                // Edges inside one group are dropped. This keeps the condensation acyclic,
                // provided the groups are true SCCs.
                if (groupOf.TryGetValue(to, out var toGroup) && fromGroup != toGroup)
                {
                    dag[fromGroup].Add(toGroup);
                }
            }
        }

        return (dag, groupOf);
    }
}
