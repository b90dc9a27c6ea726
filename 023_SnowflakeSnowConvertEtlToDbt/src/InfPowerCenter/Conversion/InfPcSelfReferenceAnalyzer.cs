/*
 * Marks source qualifiers and targets in a transformation DAG where a pipeline reads a table that
 * one of its own targets writes. Targets with a table name are matched against each element
 * feeding a source qualifier, and a forward breadth-first search over the DAG edges decides
 * whether the matching target lies downstream of that qualifier. A downstream match flags the
 * qualifier as self-referencing; otherwise, unless the qualifier has its own SQL, the table read
 * is redirected to the matching target through RefOverrides.
 */
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

[Export(typeof(IInfPcSelfReferenceAnalyzer))]
public class InfPcSelfReferenceAnalyzer : IInfPcSelfReferenceAnalyzer
{
    /// <summary>
    /// Annotates SQs that read from a table written by a target of the same pipeline. A target
    /// reachable downstream of the SQ marks the SQ as self-referencing; otherwise a
    /// <c>RefOverride</c> is set only when the SQ has no user-authored query.
    /// </summary>
    public void AnnotateSelfReferences(
        DagPipeline<Transformation> transformationDag,
        ExecutionOrderResult<Transformation> dagTransformation)
    {
        // Targets without a table name can never match and are left out; keeping topological order
        // means the fallback below picks the earliest matching target.
        var targets = dagTransformation.TopologicalOrder
            .OfType<TargetTransformation>()
            .Where(t => !string.IsNullOrEmpty(t.TableName))
            .ToList();

        // Edges grouped by their start element; an element without outgoing edges has no key, and
        // the search treats it as a dead end.
        var adjacencyList = transformationDag.Edges
            .GroupBy(e => e.From.Element)
            .ToDictionary(g => g.Key, g => g.ToList());

        foreach (var sq in dagTransformation.TopologicalOrder.OfType<SourceQualifier>())
        {
            foreach (var incoming in transformationDag.Edges
                         .Where(e => e.To.Element == sq)
                         .Select(e => e.From.Element))
            {
                // A target matches when its table name equals the incoming element's name or its
                // Source table name, ignoring case, and the schemas agree or either one is empty.
                // For example, a Source with TableName "ORDERS" and no schema matches a target
                // with table "orders" and schema "STG".
                var matchingTargets = targets
                    .Where(t =>
                    {
                        // Incoming elements that are not a Source have a null schema, so for them
                        // only the name check counts.
                        var incomingSchema = (incoming as Source)?.Schema;
                        return (string.Equals(t.TableName, incoming.Name, StringComparison.InvariantCultureIgnoreCase)
                                || (string.Equals(t.TableName, (incoming as Source)?.TableName,
                                        StringComparison.InvariantCultureIgnoreCase)))
                               && (string.IsNullOrEmpty(incomingSchema)
                                   || string.IsNullOrEmpty(t.SchemaName)
                                   || string.Equals(incomingSchema, t.SchemaName,
                                       StringComparison.InvariantCultureIgnoreCase));
                    })
                    .ToList();

                var downstreamMatch = matchingTargets
                    .FirstOrDefault(t => IsReachableForward(adjacencyList, sq, t));
                var hasStrongMatch = downstreamMatch != null;

                // With no downstream match, the first matching target in topological order is used
                // as a weaker match.
                var chosenTarget = downstreamMatch ?? matchingTargets.FirstOrDefault();
                if (chosenTarget is null)
                    continue;

                // The chosen target is flagged on both the strong and the weak path.
                chosenTarget.IsSelfReferencingTarget = true;

                if (hasStrongMatch)
                {
                    sq.IsSelfReferencingSource = true;
                    sq.SelfReferencingTableNames.Add(incoming.Name);
                    continue;
                }

                // A user-authored query is left alone, because a ref override would have nothing
                // to rewrite in it.
                if (!string.IsNullOrEmpty(sq.SqlQuery))
                    continue;

                var chosen = chosenTarget;
                // The dictionary is created only on first use, with case-insensitive keys, and
                // entries already present are kept.
                sq.RefOverrides ??= new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                // The source's own table name is the key when it is non-empty; otherwise the
                // incoming element's name is used.
                var sqRelation = (incoming as Source)?.TableName is { Length: > 0 } tableName ? tableName : incoming.Name;
                sq.RefOverrides[sqRelation] = chosen.Name;
            }
        }
    }

    private static bool IsReachableForward(
        Dictionary<Transformation, List<DagEdge<Transformation>>> adjacencyList,
        Transformation source,
        Transformation target)
    {
        // Breadth-first search; elements already visited are skipped, so cycles in the edge list
        // cannot loop forever.
        var visited = new HashSet<Transformation>();
        var queue = new Queue<Transformation>();

        queue.Enqueue(source);

        while (queue.TryDequeue(out var current))
        {
            if (current == target)
                return true;

            if (!visited.Add(current))
                continue;

            if (!adjacencyList.TryGetValue(current, out var outgoing))
                continue;

            foreach (var edge in outgoing)
                queue.Enqueue(edge.To.Element);
        }

        return false;
    }
}
