using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Stateless transform from a cluster's members (with their typed constraint
/// states) to deduplicated <see cref="SharedKeyGroup"/>s. Carries no DI
/// dependency.
/// </summary>
internal sealed class ConstraintCoordinator : IConstraintCoordinator
{
    /// <summary>
    /// Groups single-column foreign keys by the parent key they reference, so every child column
    /// pointing at one parent key lands in one group.
    /// </summary>
    public IReadOnlyList<SharedKeyGroup> Coordinate(IReadOnlyList<TestbedTableState> clusterMembers)
    {
        // Case-insensitive so a parent table spelled differently from its cluster member still
        // counts as inside the cluster.
        var clusterNames = new HashSet<string>(clusterMembers.Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        // Sorted dictionary and sorted sets make the output order stable: groups by parent key,
        // child refs alphabetically, duplicates collapsed case-insensitively.
        var groups = new SortedDictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in clusterMembers)
        {
            foreach (var foreignKey in table.ForeignKeys)
            {
                // Foreign keys with an empty referenced key or empty column cannot be grouped and
                // are skipped.
                if (foreignKey.References.Length == 0 || foreignKey.Column.Length == 0) continue;
                // Edges to tables outside the cluster are dropped.
                if (!clusterNames.Contains(foreignKey.ParentTable)) continue;
                if (!groups.TryGetValue(foreignKey.References, out var childRefs))
                {
                    childRefs = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                    groups[foreignKey.References] = childRefs;
                }
                // Child refs take the form "Table.Column", e.g. "Orders.CustomerId".
                childRefs.Add($"{table.Object}.{foreignKey.Column}");
            }
        }
        var result = new List<SharedKeyGroup>();
        result.AddRange(groups.Select(g => new SharedKeyGroup
        {
            ParentKey = g.Key,
            ChildRefs = [.. g.Value]
        }));
        return result.AsReadOnly();
    }

    /// <summary>
    /// Builds cluster-scoped <see cref="CompositeSharedKeyGroup"/>s from each
    /// member's <see cref="TestbedTableState.ForeignKeyGroups"/>, the composite
    /// sibling of <see cref="Coordinate"/> (which dedup-groups single-column
    /// <see cref="ForeignKeyState"/>s). An edge reaching outside the cluster is
    /// dropped, exactly as in the single-column pass. Unlike the single-column
    /// pass this keeps one entry per <c>(ConstraintName, ChildTable)</c> — NOT
    /// deduped on the parent key — so two constraints onto the *same* parent
    /// composite stay distinct. The list is sorted by child table, then by child
    /// columns.
    /// </summary>
    public IReadOnlyList<CompositeSharedKeyGroup> CoordinateComposite(IReadOnlyList<TestbedTableState> clusterMembers)
    {
        var clusterNames = new HashSet<string>(clusterMembers.Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        var groups = new List<CompositeSharedKeyGroup>();
        foreach (var table in clusterMembers)
        {
            foreach (var fkGroup in table.ForeignKeyGroups)
            {
                if (fkGroup.ChildColumns.Count == 0 || fkGroup.ParentColumns.Count == 0) continue;
                // TryGetValue yields the cluster's own spelling of the parent table, so
                // ParentTable matches the member name rather than the casing on the constraint.
                if (!clusterNames.TryGetValue(fkGroup.ParentTable, out var parentTable)) continue;
                groups.Add(new CompositeSharedKeyGroup
                {
                    ConstraintName = fkGroup.ConstraintName,
                    ChildTable = table.Object,
                    ChildColumns = [.. fkGroup.ChildColumns],
                    ParentTable = parentTable,
                    ParentColumns = [.. fkGroup.ParentColumns]
                });
            }
        }
        var result = new List<CompositeSharedKeyGroup>();
        // The child-column tie-break joins with commas, so (A,B) sorts before (B); equal keys keep
        // insertion order because OrderBy is stable.
        result.AddRange(groups
            .OrderBy(g => g.ChildTable, StringComparer.OrdinalIgnoreCase)
            .ThenBy(g => string.Join(",", g.ChildColumns), StringComparer.OrdinalIgnoreCase));
        return result.AsReadOnly();
    }
}
