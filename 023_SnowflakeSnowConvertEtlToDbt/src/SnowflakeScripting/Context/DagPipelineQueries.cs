using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Graph-walk + name-resolution helpers against the evaluated <see cref="DagPipeline{T}"/>,
/// used by <see cref="SsisSnowflakeScriptContext"/>.
/// </summary>
public static class DagPipelineQueries
{
    /// <summary>
    /// Returns the first pipeline node that has an outgoing edge to
    /// <paramref name="transformation"/>; multi-input fan-in collapses to whichever edge
    /// comes first. Returns null when <paramref name="transformation"/> is unknown to
    /// the pipeline or has no incoming edges (e.g. source nodes).
    /// </summary>
    public static DagNode<Transformation>? GetIncomingEntity(
        DagPipeline<Transformation> pipeline,
        Transformation transformation)
    {
        // A transformation is matched to its node by Id, not by reference.
        var currentNode = pipeline.Nodes.FirstOrDefault(n => n.Element?.Id == transformation.Id);
        if (currentNode is null)
        {
            return null;
        }

        // With several incoming edges only the first in edge order is used; any other inputs are
        // ignored here.
        var incomingEdge = pipeline.Edges.FirstOrDefault(e => e.To?.Id == currentNode.Id);
        return incomingEdge?.From;
    }

    /// <summary>
    /// Resolves the table name for a given transformation. Targets return their
    /// <c>TableName</c> when set; everything else falls back to the transformation name.
    /// </summary>
    public static string? GetTargetTableName(Transformation transformation)
        => transformation switch
        {
            TargetTransformation target => string.IsNullOrEmpty(target.TableName) ? transformation.Name : target.TableName,
            _ => transformation.Name
        };
}
