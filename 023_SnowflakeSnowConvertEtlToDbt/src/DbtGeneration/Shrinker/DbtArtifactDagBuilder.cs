using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Service that creates a DBT artifact-based DAG pipeline from translation results and ETL IR DAG.
/// </summary>
[Export(typeof(IDbtArtifactDagBuilder))]
public sealed class DbtArtifactDagBuilder : IDbtArtifactDagBuilder
{
    private readonly ILogger logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="DbtArtifactDagBuilder"/> class.
    /// </summary>
    /// <param name="logger">Logger instance for creating DAG pipelines and debugging.</param>
    [ImportingConstructor]
    public DbtArtifactDagBuilder(ILogger logger)
    {
        this.logger = logger;
    }

    /// <inheritdoc />
    public DagPipeline<DbtArtifactNode> Build(
        IReadOnlyList<ITranslationResult> translatorOutputs,
        DagPipeline<Transformation> irDag,
        IEtlIrToDbtContext ctx)
    {
        ArgumentNullException.ThrowIfNull(translatorOutputs);
        ArgumentNullException.ThrowIfNull(irDag);
        ArgumentNullException.ThrowIfNull(ctx);

        var pipeline = new DagPipeline<DbtArtifactNode>();

        // Step 1: Create one node per translation result.
        // Multi-output transformations (e.g., Conditional Split) produce one node per
        // output, each carrying its own SQL/macro.
        foreach (var result in translatorOutputs)
        {
            // Results without a source transformation cannot be keyed by IR id or linked by edges,
            // so they are left out of the graph.
            if (result.Transformation == null)
            {
                continue;
            }

            // An override name only applies to intermediate queries; all other results keep the
            // transformation name.
            var modelName = result is IntermediateQueryForDbt intermediateQuery
                && intermediateQuery.OverrideName != null
                    ? intermediateQuery.OverrideName
                    : result.TransformationName;
            var modelKind = ctx.GetReferencedModelKind(result.Transformation);
            var artifactNode = new DbtArtifactNode(
                modelName: modelName,
                kind: modelKind,
                query: result,
                sourceIr: result.Transformation,
                sourceElementOutput: result.SourceElementOutput,
                metadata: result.Metadata ?? new DbtArtifactMetadata());
            // Node ids must be unique per output: a transformation with outputs "a" and "b" yields
            // ids "T1__a" and "T1__b", while a single-output one keeps "T1".
            var node = new DagNode<DbtArtifactNode>(
                id: MakeArtifactId(result.Transformation.Id, result.SourceElementOutput),
                type: "DbtArtifact",
                element: artifactNode);
            pipeline.Nodes.Add(node);
        }

        // Step 2: Create artifact-to-artifact edges by lifting IR edges.
        // All artifacts of a transformation share the IR node's ID, so we group by ID
        // and add edges from the matching artifacts of the source IR node to the
        // data-flow artifacts of the destination IR node.
        var artifactsByIrId = pipeline.Nodes
            .GroupBy(node => node.Element.SourceIr.Id)
            .ToDictionary(group => group.Key, group => group.ToList());

        // Mirror the IR DAG edges exactly. Using the IR edge as the union of all artifact×artifact
        // pairs and pruning afterwards would produce a complete graph.
        var edgesAdded = new HashSet<(DagNode<DbtArtifactNode> From, DagNode<DbtArtifactNode> To, string SourceGroup)>();

        foreach (var irEdge in irDag.Edges)
        {
            var fromId = irEdge.From.Element.Id;
            var toId = irEdge.To.Element.Id;
            var sourceGroup = TryGetEdgeSourceGroup(irEdge);

            // Either end may have produced no artifact, for example when its result had no
            // transformation; such IR edges are dropped rather than left dangling.
            if (!artifactsByIrId.TryGetValue(toId, out var toArtifacts)
                || !artifactsByIrId.TryGetValue(fromId, out var fromArtifacts))
            {
                continue;
            }

            // Only the upstream side is filtered by source group, because the label names an
            // output port of the source, not of the destination.
            var fromCandidates = MatchUpstreamArtifacts(fromArtifacts, sourceGroup);
            var toCandidates = PreferDataFlowArtifacts(toArtifacts);

            foreach (var fromArtifact in fromCandidates)
            {
                foreach (var toArtifact in toCandidates)
                {
                    // Create edge if it doesn't already exist
                    if (edgesAdded.Add((fromArtifact, toArtifact, sourceGroup)))
                    {
                        var edgeMeta = new DbtArtifactEdgeMetadata(SourceGroup: sourceGroup);
                        pipeline.Edges.Add(new DagEdge<DbtArtifactNode>(
                            from: fromArtifact,
                            to: toArtifact,
                            label: sourceGroup,
                            additionalMetadata: SerializeMetadata(edgeMeta)));
                    }
                }
            }
        }

        logger.LogInformation(
            "Built DBT-artifact DAG with {NodeCount} nodes and {EdgeCount} edges",
            pipeline.Nodes.Count,
            pipeline.Edges.Count);

        return pipeline;
    }

    /// <summary>
    /// Generates a stable artifact identifier from the underlying IR transformation id
    /// and the (optional) source-element output name.
    /// </summary>
    private static string MakeArtifactId(string irId, string? output)
        => string.IsNullOrEmpty(output) ? irId : $"{irId}__{output}";

    /// <summary>
    /// Returns the upstream artifacts that should produce a lifted edge for an IR edge:
    /// those whose SourceElementOutput equals the edge's SOURCEGROUP label, or, when the
    /// edge has no label, those without a SourceElementOutput. Data-flow artifacts are preferred.
    /// </summary>
    private static IReadOnlyList<DagNode<DbtArtifactNode>> MatchUpstreamArtifacts(
        IEnumerable<DagNode<DbtArtifactNode>> candidates,
        string? sourceGroup)
    {
        // A labelled edge matches only the output with that exact name, and an unlabelled edge
        // matches only artifacts with no output name; if nothing matches, the IR edge adds no
        // artifact edge.
        return PreferDataFlowArtifacts(candidates
            .Where(node => sourceGroup is not null
                ? node.Element.SourceElementOutput == sourceGroup
                : node.Element.SourceElementOutput == null)
            .ToList());
    }

    /// <summary>
    /// Prefers artifacts that can carry data into a downstream node.
    /// Staging SQL query nodes are terminal metadata and are not concrete upstream sources.
    /// </summary>
    private static IReadOnlyList<DagNode<DbtArtifactNode>> PreferDataFlowArtifacts(
        IReadOnlyList<DagNode<DbtArtifactNode>> candidates)
    {
        // Staging queries are dropped only when another candidate remains; if every candidate is
        // staging, all are kept so the edge is not lost.
        if (candidates.Any(node => node.Element.Query is not StagingQueryForDbt))
        {
            return candidates.Where(node => node.Element.Query is not StagingQueryForDbt).ToList();
        }

        return candidates;
    }

    /// <summary>
    /// Tries to extract the SOURCEGROUP metadata value from an IR edge.
    /// Returns null if the metadata is not present.
    /// </summary>
    private static string? TryGetEdgeSourceGroup(DagEdge<Transformation> irEdge)
    {
        return irEdge.TryGetMetadata("SOURCEGROUP", out var sourceGroup) ? sourceGroup : null;
    }

    /// <summary>
    /// Serializes edge metadata into a dictionary format for the DAG pipeline.
    /// </summary>
    private static IReadOnlyDictionary<string, string>? SerializeMetadata(DbtArtifactEdgeMetadata edgeMeta)
    {
        var dict = new Dictionary<string, string>();

        if (edgeMeta.SourceGroup is not null)
        {
            dict["SOURCEGROUP"] = edgeMeta.SourceGroup;
        }

        if (edgeMeta.ColumnsReferenced?.Count > 0)
        {
            dict["ColumnsReferenced"] = string.Join(",", edgeMeta.ColumnsReferenced);
        }

        // Returning null rather than an empty dictionary means edges without a label or columns
        // carry no metadata at all.
        return dict.Count > 0 ? dict : null;
    }
}
