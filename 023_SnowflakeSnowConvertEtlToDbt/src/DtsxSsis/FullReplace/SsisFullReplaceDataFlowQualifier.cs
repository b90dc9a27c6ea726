/*
 * Decides whether a destination in a data-flow DAG may be promoted: it returns a short reject
 * code, or null when every check passes. It first builds a map from each node to its direct
 * predecessors. It then walks upstream from the destination, rejecting lookups or sources that
 * read the target table and sources whose SQL comes from variables or carries '?' markers. Finally
 * it requires every upstream node with no predecessors to be one of four relational source types.
 */
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Applies the v1.1 fail-closed upstream guards after the direct control-flow pairing has been
/// identified. These checks intentionally run whether or not a Reset Database Table task was
/// found, so a direct Truncate+load pair with a lookup/source read back into that table cannot
/// be promoted merely because the topology is direct.
/// </summary>
public static class SsisFullReplaceDataFlowQualifier
{
    public static string? RejectDetail(
        DagPipeline<Transformation> dag,
        Transformation target,
        SsisResolvedTableIdentity? table,
        IReadOnlyDictionary<string, IReadOnlyList<SsisResolvedTableIdentity>> componentReads)
    {
        ArgumentNullException.ThrowIfNull(dag);
        ArgumentNullException.ThrowIfNull(target);
        ArgumentNullException.ThrowIfNull(componentReads);

        if (target.IngestionLanding is not null)
        {
            return "IngestionLanding";
        }

        var destinationNode = dag.Nodes.FirstOrDefault(node =>
            string.Equals(node.Element.Id, target.Id, StringComparison.Ordinal));
        if (destinationNode is null)
        {
            return "DestinationMissingFromDag";
        }

        var predecessors = BuildPredecessors(dag);
        // The roots are the destination's direct predecessors, so a destination with no incoming
        // edge is rejected before any walk.
        if (!predecessors.TryGetValue(destinationNode.Id, out var roots) || roots.Count == 0)
        {
            return "NoUpstream";
        }

        var leaves = new List<DagNode<Transformation>>();
        var visited = new HashSet<string>(StringComparer.Ordinal);
        var stack = new Stack<DagNode<Transformation>>(roots);
        while (stack.Count > 0)
        {
            var node = stack.Pop();
            // Skipping nodes that were already seen keeps the walk finite on cycles and checks a
            // node reached by two paths only once.
            if (!visited.Add(node.Id))
            {
                continue;
            }

            if (node.Element is LookupTransformation lookup
                && ReadsTable(lookup, lookup.Source, lookup.SqlOverride, table, componentReads))
            {
                return "LookupReadsTarget";
            }

            if (node.Element is SsisSourceTransformation source)
            {
                // SQL or a table name taken from a variable cannot be matched against the target
                // table here, so it rejects outright.
                if (source.SqlCommandVariableReference is not null
                    || source.TableNameVariableReference is not null)
                {
                    return "VariableSourceSql";
                }

                // Any '?' in the query rejects it, including one inside a string literal.
                if (source.SqlQuery?.Contains('?', StringComparison.Ordinal) == true)
                {
                    return "ParameterMarker";
                }

                if (ReadsTable(source, source.TableName, source.SqlQuery, table, componentReads))
                {
                    return "SourceReadsTarget";
                }
            }

            // Nodes with no predecessors are collected and checked only after the walk, so reject
            // codes found during the walk take precedence.
            if (!predecessors.TryGetValue(node.Id, out var sources) || sources.Count == 0)
            {
                leaves.Add(node);
                continue;
            }

            foreach (var predecessor in sources)
            {
                stack.Push(predecessor);
            }
        }

        foreach (var leaf in leaves)
        {
            // One leaf outside these four types rejects the candidate, and null is returned only
            // when every leaf passes.
            if (leaf.Type is "Microsoft.OLEDBSource" or "Microsoft.SSISOracleSrc"
                or "Microsoft.DataReaderSourceAdapter" or "Microsoft.ADONETSource")
            {
                continue;
            }

            return "NonRelationalLeaf";
        }

        return null;
    }

    private static bool ReadsTable(
        Transformation component,
        string? tableName,
        string? sql,
        SsisResolvedTableIdentity? table,
        IReadOnlyDictionary<string, IReadOnlyList<SsisResolvedTableIdentity>> componentReads)
    {
        // With no resolved table, nothing counts as a read of it, so only the variable, marker and
        // leaf checks can reject.
        if (table is null)
        {
            return false;
        }

        // A resolved read list decides the result alone, and an empty list returns false without
        // falling back to name matching.
        if (component.Id is not null
            && componentReads.TryGetValue(component.Id, out var reads))
        {
            return reads.Any(read => read.CouldBeSameTable(table));
        }

        // This is a case-insensitive substring test: with table "Orders", the table name
        // "dbo.OrdersHistory" also matches.
        if (tableName?.Contains(table.Table, StringComparison.OrdinalIgnoreCase) == true)
        {
            return true;
        }

        return sql?.Contains(table.Table, StringComparison.OrdinalIgnoreCase) == true;
    }

    /// <summary>
    /// The map is keyed by target node Id with ordinal comparison; a duplicate edge adds the source
    /// twice, which the visited set then absorbs.
    /// </summary>
    private static Dictionary<string, List<DagNode<Transformation>>> BuildPredecessors(
        DagPipeline<Transformation> dag)
    {
        var predecessors = new Dictionary<string, List<DagNode<Transformation>>>(StringComparer.Ordinal);
        foreach (var edge in dag.Edges)
        {
            if (!predecessors.TryGetValue(edge.To.Id, out var sources))
            {
                sources = [];
                predecessors[edge.To.Id] = sources;
            }

            sources.Add(edge.From);
        }

        return predecessors;
    }
}
