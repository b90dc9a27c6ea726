using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Maps a single per-step transformation to its source node context during CTE chain assembly.
/// Used to resolve the formatted model name and source element for each CTE in a multi-CTE chain.
/// </summary>
public sealed record CteTransformationContext
{
    /// <param name="cteName">The CTE name for this transformation step.</param>
    /// <param name="sourceNode">The DAG node that produced this transformation.</param>
    /// <param name="formattedModelName">The formatted model name from the source node.</param>
    public CteTransformationContext(
        string cteName,
        DagNode<DbtArtifactNode> sourceNode,
        string formattedModelName)
    {
        CteName = cteName;
        SourceNode = sourceNode;
        FormattedModelName = formattedModelName;
    }

    /// <summary>
    /// The CTE name for this transformation step.
    /// </summary>
    public string CteName { get; }

    /// <summary>
    /// The DAG node that produced this transformation.
    /// </summary>
    public DagNode<DbtArtifactNode> SourceNode { get; }

    /// <summary>
    /// The formatted model name from <see cref="SourceNode"/>.
    /// </summary>
    public string FormattedModelName { get; }

    /// <summary>
    /// Returns the transformation name from the source node's model name.
    /// </summary>
    public string TransformationName => SourceNode.Element.ModelName;

    /// <summary>
    /// Returns the source element output from the source node's element.
    /// </summary>
    public object SourceElementOutput => SourceNode.Element.SourceElementOutput;
}
