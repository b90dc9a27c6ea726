using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     Keeps one branch per undirected join edge. Once an edge is kept, the
///     edge with child and parent swapped (and the column pairs reversed) is
///     the same edge again and is dropped.
/// </summary>
internal sealed class ReversedLookupEdgeFilter
{
    /// <summary>
    /// The unit separator control character keeps table names and column pairs from running
    /// together into one ambiguous key.
    /// </summary>
    private const char Separator = '\x1F';

    private const string PairJoiner = "=";

    private readonly HashSet<string> _keptOrientations = new(StringComparer.Ordinal);

    /// <summary>
    ///     Reports whether the edge is the first of its undirected pair. An
    ///     edge whose mirror orientation was already kept is dropped.
    /// </summary>
    public bool Keep(EtlLookupEdge edge)
    {
        // The edge is looked up in its own orientation, but the set stores mirrored keys, so a hit
        // means the reverse edge came first.
        var orientation = OrientationKey(edge.ParentTable, edge.ParentColumns, edge.ChildTable, edge.ChildColumns);
        if (_keptOrientations.Contains(orientation))
        {
            return false;
        }

        // Storing the mirror key drops the later reverse edge; an identical repeat of this edge is
        // not dropped.
        _keptOrientations.Add(OrientationKey(edge.ChildTable, edge.ChildColumns, edge.ParentTable, edge.ParentColumns));
        return true;
    }

    private static string OrientationKey(
        string childTable,
        IReadOnlyList<string> childColumns,
        string parentTable,
        IReadOnlyList<string> parentColumns)
    {
        // Column pairs are sorted ordinally so a composite key matches regardless of the order its
        // columns are listed in.
        var components = new List<string> { Normalize(childTable) };
        // Zip stops at the shorter list, so extra columns on either side are left out of the key.
        components.AddRange(
            childColumns
                .Zip(parentColumns, (child, parent) => Normalize(child) + PairJoiner + Normalize(parent))
                .OrderBy(pair => pair, StringComparer.Ordinal));
        components.Add(Normalize(parentTable));
        return string.Join(Separator, components);
    }

    private static string Normalize(string identifier) =>
        IdentifierNormalizer.NormalizeForComparison(identifier);
}
