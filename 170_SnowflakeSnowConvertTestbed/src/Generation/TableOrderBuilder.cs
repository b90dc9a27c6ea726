using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A key correlation the load order could not honour: its target depends on the child through the order's
/// other edges, so the target's rows cannot be generated before the child's.
/// </summary>
/// <param name="Child">The table holding the correlation.</param>
/// <param name="Correlation">The correlation left out of the order.</param>
/// <param name="Warning">The warning reported on the child.</param>
internal sealed record SkippedCorrelation(string Child, MergeKeyCorrelationState Correlation, string Warning);

/// <summary>
/// A row-scoped join the load order could not honour: its parent depends on the child through the order's other
/// edges, so the parent's rows cannot be generated before the child's.
/// </summary>
/// <param name="Child">The table holding the join.</param>
/// <param name="Join">The join left out of the order.</param>
/// <param name="Warning">The warning reported on the child.</param>
internal sealed record SkippedRowScopedJoin(string Child, RowScopedJoinState Join, string Warning);

/// <summary>
/// Builds the load order of the generated tables: a parent before each table that takes values from its rows.
/// Declared foreign keys, ETL lookups, anti-join probes and key-universe derivations always order; a key
/// correlation or a row-scoped join orders only where it closes no cycle, and is otherwise reported as skipped.
/// </summary>
internal sealed class TableOrderBuilder(
    IReadOnlyDictionary<string, TestbedTableState> tablesByName,
    IEnumerable<EtlLookupEdge>? etlEdges = null,
    KeyUniverseIndex? keyUniverses = null)
{
    public TopologicalOrderResult Build()
    {
        var graph = new FkDependencyGraph();
        var tables = tablesByName.Values
            .DistinctBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .OrderBy(table => table.Object, StringComparer.Ordinal)
            .ToList();
        foreach (var table in tables)
        {
            graph.AddNode(table.Object);
        }

        var resolver = new EtlEdgeTableResolver<string>(tables.Select(table => table.Object), name => name);
        void Edge(string? parent, string child)
        {
            // Unknown parents and self-references put no constraint on the order.
            if (parent is not null
                && resolver.Resolve(parent) is { } resolved
                && !string.Equals(resolved, child, StringComparison.OrdinalIgnoreCase))
            {
                graph.AddEdge(resolved, child);
            }
        }

        foreach (var table in tables)
        {
            foreach (var parent in table.ForeignKeyParentNames())
            {
                Edge(parent, table.Object);
            }

            foreach (var probe in table.ProbeAntiJoins ?? [])
            {
                Edge(probe.ParentTable, table.Object);
            }
        }

        foreach (var edge in etlEdges ?? [])
        {
            if (resolver.Resolve(edge.ChildTable) is { } child)
            {
                Edge(edge.ParentTable, child);
            }
        }

        foreach (var (producer, consumer) in keyUniverses?.DerivedOrderingEdges() ?? [])
        {
            if (resolver.Resolve(consumer) is { } child)
            {
                Edge(producer, child);
            }
        }

        // The edges read from the parent's generated rows come last, each kept only when it closes no
        // cycle with the edges already in: those rows must exist before the child is generated.
        var skippedCorrelations = new List<SkippedCorrelation>();
        var skippedJoins = new List<SkippedRowScopedJoin>();
        foreach (var table in tables)
        {
            foreach (var correlation in table.MergeKeyCorrelations)
            {
                if (SoftEdge(graph, resolver, correlation.TargetTable, table.Object) is { } cycleParent)
                {
                    skippedCorrelations.Add(new SkippedCorrelation(
                        table.Object,
                        correlation,
                        $"Key correlation {table.Object}({string.Join(", ", correlation.ChildColumns)}) -> "
                        + $"{correlation.TargetTable}({string.Join(", ", correlation.ParentColumns)}) is not ordered: "
                        + $"'{cycleParent}' takes values from '{table.Object}' through other keys, so it cannot be "
                        + "generated first; the correlated columns draw from the target's planned keys instead."));
                }
            }

            foreach (var join in table.RowScopedJoins ?? [])
            {
                if (SoftEdge(graph, resolver, join.ParentTable, table.Object) is { } cycleParent)
                {
                    skippedJoins.Add(new SkippedRowScopedJoin(
                        table.Object,
                        join,
                        $"{table.Object}.{join.Column}: join_rows for '{join.User}' to {join.ParentTable}.{join.ParentColumn} "
                        + $"skipped because '{cycleParent}' takes values from '{table.Object}' through other keys, so it "
                        + $"cannot be generated first; its {join.Rows} row(s) keep their generated values."));
                }
            }
        }

        return graph.GetTopologicalOrder() with
        {
            SkippedCorrelations = skippedCorrelations,
            SkippedRowScopedJoins = skippedJoins,
        };
    }

    /// <summary>
    /// Adds the edge from <paramref name="parent"/> to <paramref name="child"/> unless it would close a cycle; returns
    /// the resolved parent when it was skipped, null when added or when it orders nothing.
    /// </summary>
    private static string? SoftEdge(FkDependencyGraph graph, EtlEdgeTableResolver<string> resolver, string parent, string child)
    {
        if (string.IsNullOrEmpty(parent)
            || resolver.Resolve(parent) is not { } resolved
            || string.Equals(resolved, child, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        if (graph.CanReach(child, resolved))
        {
            return resolved;
        }

        graph.AddEdge(resolved, child);
        return null;
    }
}
