using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Resolves incoming DAG references for a destination transformation.
/// For Copy Map (Merge Join) lineage paths the renderer builds LEFT JOIN SQL separately;
/// for direct-to-destination paths (Destination Template and similar) we need the source
/// model directly based on the incoming DAG edge.
/// </summary>
public static class DbtSourceModelResolver
{
    /// <summary>
    /// Resolves the source model/table reference for a destination transformation.
    /// Prefers the DAG edge's source element (e.g. Structured File Source  "FieldWork")
    /// over the DAG parent node (e.g. a Script Task in the same Data Flow)
    /// The source element match is critical for File Source elements: multiple File Sources
    /// may exist in the same package and the parent transformation's name alone cannot
    /// disambiguate which CSV is being read
    /// </summary>
    /// <param name="dag">The DAG pipeline containing all transformations and edges.</param>
    /// <param name="target">The destination transformation to resolve the source for.</param>
    /// <param name="fallback">Fallback model name if no incoming edge is found.</param>
    public static string ResolveFirstIncomingReference(
        DagPipeline<Transformation> dag,
        Transformation target,
        string fallback)
    {
        // Only the first edge in dag.Edges order that points at the target is used. When a
        // destination has several inputs, the edge order decides which source wins.
        var firstIncomingEdge = dag.Edges.FirstOrDefault(candidate => candidate.To.Id == target.Id);
        if (firstIncomingEdge is null)
            return fallback;
        // The referenced element gets the edge itself, so it can pick the right output when one
        // source feeds several edges. A null reference falls back the same way a missing edge
        // does.
        return firstIncomingEdge.From.Element.ResolveReference(firstIncomingEdge) ?? fallback;
    }
}
