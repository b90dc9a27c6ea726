using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Per-cluster seam dependency digraph over the typed <see cref="TestbedTableState"/>
/// deliverables, seeded from each table's declared parents
/// (<see cref="TestbedTableState.ForeignKeyGroups"/>, <see cref="TestbedTableState.ForeignKeys"/>)
/// and correlations (<see cref="TestbedTableState.MergeKeyCorrelations"/>); plus any
/// edge added later through <see cref="Order"/>. Each table gets exactly one node, so
/// one table with N parents contributes N edges but still counts once.
///
/// Owns cycle-detection and child-before-parent ordering. Two single-purpose queries
/// keep cycle detection separate from ordering:
/// <list type="bullet">
///   <item><description>
///   <see cref="ClosesCycle"/> — pure query: would committing the edge close a cycle?
///   Does not mutate.
///   </description></item>
///   <item><description>
///   <see cref="Order"/> — commit-on-success: commits the edge only if it closes no
///   cycle, else no-op.
///   </description></item>
/// </list>
/// </summary>
internal sealed class CorrelationOrderGraph
{
    /// <summary>
    /// Nodes are table names; an edge runs parent to child.
    /// </summary>
    private readonly FkDependencyGraph _graph = new();

    /// <summary>
    /// Seeds one node per table; then for each table adds an edge from each of its
    /// declared parents (<see cref="ForeignKeyState.ParentTable"/>,
    /// <see cref="ForeignKeyGroupState.ParentTable"/>, and every
    /// <see cref="MergeKeyCorrelationState.TargetTable"/>) to it.
    /// </summary>
    public CorrelationOrderGraph(IReadOnlyList<TestbedTableState> tables)
    {
        // All nodes are added before any edge so that an edge between two members never depends on
        // table order.
        foreach (var table in tables)
        {
            _graph.AddNode(table.Object);
        }
        foreach (var table in tables)
        {
            // A parent outside the given tables is passed to AddEdge as well; how that is handled
            // depends on FkDependencyGraph.
            foreach (var parent in ParentsOf(table))
            {
                _graph.AddEdge(parent, table.Object);
            }
        }
    }

    /// <summary>
    /// Pure query: would <c>Order(child, parent)</c>'s edge (parent → child) close a
    /// cycle, i.e. is <paramref name="parent"/> already reachable from
    /// <paramref name="child"/> along existing edges? Does not mutate.
    /// </summary>
    public bool ClosesCycle(TestbedTableState child, TestbedTableState parent)
        => _graph.CanReach(child.Object, parent.Object);

    /// <summary>
    /// Commit-on-success: commits the edge parent → child only if it closes no
    /// cycle, else no-op.
    /// </summary>
    public void Order(TestbedTableState child, TestbedTableState parent)
    {
        // Rejected edges are dropped silently; callers that need to know should call ClosesCycle
        // first.
        if (ClosesCycle(child, parent)) return;
        _graph.AddEdge(parent.Object, child.Object);
    }

    private static IEnumerable<string> ParentsOf(TestbedTableState table)
        => table.ForeignKeys.Select(foreignKey => foreignKey.ParentTable)
            .Concat(table.ForeignKeyGroups.Select(group => group.ParentTable))
            .Concat(table.MergeKeyCorrelations.Select(correlation => correlation.TargetTable));
}
