using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Transformer stage: input and output links, stage variables and loop settings.
/// </summary>
public class DsxTransformerTransformation : Models.Transformation
{
    /// <summary>The input link flagged as stream, or the first input link when none is.</summary>
    public DsxTransformerInputLink? StreamInputLink =>
        InputLinks.FirstOrDefault(link => link.IsStream) ?? InputLinks.FirstOrDefault();

    /// <summary>
    /// Returns an empty string when there are no input links, so callers never receive null.
    /// </summary>
    public string StreamInputLinkName => StreamInputLink?.LinkName ?? string.Empty;

    /// <summary>True when the stage writes to more than one output link.</summary>
    public bool RoutesToSeveralLinks => OutputLinks.Count > 1;

    /// <summary>
    /// An expression made only of whitespace is treated as having no loop condition.
    /// </summary>
    public bool HasLiveLoopCondition => !string.IsNullOrWhiteSpace(LoopConditionExpression);

    /// <summary>Model name for an output link; suffixed with the link name only when the stage routes to several links.</summary>
    public string ModelNameForOutputLink(string? linkName)
    {
        // With a single output link the name stays unsuffixed even when a link name is given. A
        // null or empty link name also falls back to the plain stage name.
        if (RoutesToSeveralLinks && !string.IsNullOrEmpty(linkName))
        {
            return Name + "_" + linkName;
        }

        return Name;
    }

    public override string ResolveReference(Dag.DagEdge<Models.Transformation> edge)
    {
        if (!RoutesToSeveralLinks)
        {
            return Name;
        }

        // An edge without SOURCELINK metadata is routed to the first output link's model.
        if (!edge.TryGetMetadata("SOURCELINK", out string sourceLink))
        {
            // When OutputLinks is empty FirstOrDefault gives null, which resolves to the plain
            // Name; this cannot happen here because RoutesToSeveralLinks is true.
            return ModelNameForOutputLink(OutputLinks.FirstOrDefault()?.LinkName);
        }

        return ModelNameForOutputLink(sourceLink);
    }

    public IReadOnlyList<DsxTransformerInputLink> InputLinks { get; set; } = System.Array.Empty<DsxTransformerInputLink>();

    public IReadOnlyList<DsxTransformerOutputLink> OutputLinks { get; set; } = System.Array.Empty<DsxTransformerOutputLink>();

    public IReadOnlyList<DsxTransformerStageVariable> StageVariables { get; set; } = System.Array.Empty<DsxTransformerStageVariable>();

    public IReadOnlyList<DsxTransformerLoopVariable> LoopVariables { get; set; } = System.Array.Empty<DsxTransformerLoopVariable>();

    public string LoopConditionExpression { get; set; } = string.Empty;

    public string MaxLoopIterations { get; set; } = string.Empty;
}
