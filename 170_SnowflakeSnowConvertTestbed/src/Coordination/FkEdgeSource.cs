using System.Collections.Immutable;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Supplies the coordination spec's table edges from foreign keys and row-scoped join links.
/// For each child table, the edges name the parent tables it references, either through a
/// declared foreign key or through a row-scoped join that writes the child. The edges gate
/// materializing a table until the tables it references have been materialized, so provider
/// foreign keys order the seeds without a fixed sequence.
/// </summary>
internal sealed class FkEdgeSource : IEdgeSource
{
    /// <summary>
    /// Every table's edges are returned as one flat list, child first; a table with no references
    /// contributes nothing.
    /// </summary>
    public IReadOnlyList<(string, string)> Extract(CouplingInputs inputs)
    {
        var edges = new List<(string ChildName, string ParentName)>();
        foreach (var table in inputs.TablesByName.Values)
        {
            // Duplicates are kept: a parent reached through several keys or joins produces one
            // edge per reference.
            var parents = table.ForeignKeys.Select(foreignKey => foreignKey.ParentTable)
                        .Concat(table.ForeignKeyGroups.Select(group => group.ParentTable))
                        .Concat(table.RowScopedJoinParentNames());
            foreach (var parent in parents)
            {
                // An empty parent name yields no edge, and a table referencing itself is skipped
                // so it never waits on its own materialization.
                if (parent.Length > 0
                    && !string.Equals(parent, table.Object, StringComparison.OrdinalIgnoreCase))
                {
                    edges.Add((table.Object, parent));
                }
            }
        }
        return edges;
    }
}
