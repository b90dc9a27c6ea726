/*
 * Builds a stage dependency graph from a DSX job's records and orders it. Records are indexed by
 * Identifier, or Name when Identifier is missing, and each becomes a node carrying its resolved
 * input and output pin records; stages with no links are dropped. Edges are then added per node,
 * either from each output pin's Partner property or, for compact stages, by matching the stage's
 * F10 link references against other stages' F9 references. GetExecutionOrderResult runs Kahn's
 * algorithm over the graph this produces.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

[Export(typeof(IDagBuilder<DsxJob, StageInfo>))]
public class DataStageDagBuilder : IDagBuilder<DsxJob, StageInfo>
{
    public DagPipeline<StageInfo> BuildDag(DsxJob source)
    {
        var pipeline = new DagPipeline<StageInfo>();
        // Later records with the same id overwrite earlier ones; records lacking both Identifier
        // and Name all share "NO_NAME", so only the last of them survives.
        var recordsById = new Dictionary<string, DsxRecord>();
        
        foreach (var record in source.Content.OfType<DsxRecord>())
        {
            var id = record.Property("Identifier") ?? record.Property("Name") ?? "NO_NAME";
            recordsById[id] = record;
        }

        foreach (var kvp in recordsById)
        {
            var candidate = kvp.Value;
            var inputPins = GetPinRecords(candidate, "InputPins", recordsById);
            var outputPins = DsxCompactLinkRefs.IsCompactStage(candidate)
                ? GetCompactOutputPins(candidate, recordsById)
                : GetPinRecords(candidate, "OutputPins", recordsById);
            var type = candidate.Property("OLEType") ?? "NO_TYPE";
            var node = new DagNode<StageInfo>(kvp.Key, type, new StageInfo(candidate, inputPins, outputPins));
            
            // Stages with no pins, or no F9/F10 values when compact, are excluded and so can never
            // become edge targets either.
            if (HasLinks(node))
            {
                pipeline.Nodes.Add(node);
            }
        }

        // Edges are added only after every node exists, so a target that appears later in the
        // record order can still be found.
        foreach (var sourceNode in pipeline.Nodes)
        {
            if (DsxCompactLinkRefs.IsCompactStage(sourceNode.Element.Definition))
            {
                AddCompactEdges(pipeline, sourceNode);
            }
            else
            {
                AddNamedEdges(pipeline, sourceNode);
            }
        }

        return pipeline;
    }

    private static void AddNamedEdges(DagPipeline<StageInfo> dag, DagNode<StageInfo> sourceNode)
    {
        foreach (var pin in sourceNode.Element.OutputPins)
        {
            var partner = pin.Property("Partner");
            // Partner is read as ids joined by '|'; a Partner without a bar yields no edge, and
            // only the part before the first bar is compared, ordinal and case-sensitive, with
            // each node's Identifier property.
            if (partner != null && partner.IndexOf('|') != -1)
            {
                var parts = partner.Split('|');
                var targetNode = dag.Nodes.FirstOrDefault(p => p.Element.Definition.Property("Identifier")?.Equals(parts[0]) ?? false);
                if (targetNode != null)
                {
                    dag.Edges.Add(new DagEdge<StageInfo>(
                        sourceNode,
                        targetNode,
                        $"{sourceNode.Id}->{targetNode.Id}",
                            SourceLinkMetadata(pin.Property("Name"))));
                }
            }
        }
    }

    private static void AddCompactEdges(DagPipeline<StageInfo> dag, DagNode<StageInfo> sourceNode)
    {
        // For each F10 reference the first node whose F9 list contains it becomes the target;
        // references matching no node are skipped.
        foreach (var linkRef in DsxCompactLinkRefs.ForProperty(sourceNode.Element.Definition, "F10"))
        {
            var targetNode = dag.Nodes.FirstOrDefault(node =>
                DsxCompactLinkRefs.ForProperty(node.Element.Definition, "F9").Contains(linkRef));
            if (targetNode != null)
            {
                    dag.Edges.Add(new DagEdge<StageInfo>(
                    sourceNode,
                    targetNode,
                        $"{sourceNode.Id}->{targetNode.Id}",
                        SourceLinkMetadata(DsxCompactLinkRefs.LinkNameOf(linkRef))));
            }
        }
    }

    /// <summary>
    /// Returning null rather than an empty map leaves edges without a link name carrying no
    /// SOURCELINK entry.
    /// </summary>
    private static IReadOnlyDictionary<string, string> SourceLinkMetadata(string linkName)
    {
        return string.IsNullOrEmpty(linkName)
            ? null
            : new Dictionary<string, string> { ["SOURCELINK"] = linkName };
    }

    private static bool HasLinks(DagNode<StageInfo> node)
    {
        if (DsxCompactLinkRefs.IsCompactStage(node.Element.Definition))
        {
            return !string.IsNullOrEmpty(node.Element.Definition.Property("F9")) ||
                   !string.IsNullOrEmpty(node.Element.Definition.Property("F10"));
        }

        return node.Element.InputPins.Count > 0 || node.Element.OutputPins.Count > 0;
    }

    private static IReadOnlyCollection<DsxRecord> GetPinRecords(
        DsxRecord candidate,
        string propertyName,
        Dictionary<string, DsxRecord> records)
    {
        // A missing property yields no pins, and ids that are not in the record index are dropped
        // silently.
        return (candidate.Property(propertyName)?.Split('|') ?? [])
            .Select(id => records.GetValueOrDefault(id))
            .Where(record => record != null)
            .ToArray();
    }

    private static IReadOnlyCollection<DsxRecord> GetCompactOutputPins(DsxRecord candidate, Dictionary<string, DsxRecord> records)
    {
        // Compact stages keep output pins in F10 link references, so each reference is mapped to a
        // pin id before lookup.
        return DsxCompactLinkRefs.ForProperty(candidate, "F10")
            .Select(DsxCompactLinkRefs.PinIdOf)
            .Select(pinId => records.GetValueOrDefault(pinId))
            .Where(record => record != null)
            .ToArray();
    }

    /// <summary>
    /// The graph is rebuilt from the job on every call.
    /// </summary>
    public ExecutionOrderResult<StageInfo> GetExecutionOrderResult(DsxJob source)
    {
        return DagUtils.ApplyKahnAlgorithm(BuildDag(source));
    }
}
