/*
 * Builds a dependency graph of data flow components from an SSIS pipeline and derives an execution
 * order from it. A first pass turns each component of the pipeline into a node keyed by its RefId,
 * and records which component owns each input and output RefId. A second pass resolves each path's
 * start output and end input to their owning nodes and adds an edge between them, tagged with both
 * path ends and, where one applies, a source group naming the branch the edge carries. The
 * ownership maps must be complete before any path is resolved, so the two passes cannot be merged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

[Export(typeof(IDagBuilder<DtsxControlFlowExecutable, DtsxComponent>))]
public class SsisDagBuilder : IDagBuilder<DtsxControlFlowExecutable, DtsxComponent>
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public SsisDagBuilder(ILogger logger)
    {
        // The logger is required because skipped paths are reported only through warnings, so a
        // null logger is rejected at construction.
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    ///   It builds the dtsx components dag from the pipeline paths, mapping the input and output references (RefIds) of each path to their components.
    /// </summary>
    public DagPipeline<DtsxComponent> BuildDag(DtsxControlFlowExecutable source)
    {
        var nodesDependencyDag = new DagPipeline<DtsxComponent>();
        // Looks up nodes by component id when paths are resolved; a repeated id overwrites the
        // entry, but both nodes stay in the node list.
        var nodesDependencyDagMap = new Dictionary<string, DagNode<DtsxComponent>>();
        // Keys are input RefIds and values are the owning component ids; the outputs map below
        // works the same way, so a path end can be traced back to its component.
        var componentVsInputs = new Dictionary<string, string>();
        var componentVsOutputs = new Dictionary<string, string>();

        // Only the first object-data entry is read, and only when it is a pipeline; in every other
        // case the method returns an empty graph.
        if (source.ObjectData.Count >= 1 &&
            source.ObjectData[0] is DtsxPipeline bulkSqlPipelineObject)
        {
            foreach (var component in bulkSqlPipelineObject.Components.Components)
            {
                var typeName = component.ComponentClassID?.Value.AsString();
                var node = new DagNode<DtsxComponent>(component.RefId.Value?.Value.AsString() ?? "UNKNOWN_NAME", typeName, component);
                nodesDependencyDag.Nodes.Add(node);
                nodesDependencyDagMap[node.Id] = node;

                // Input and output ownership is recorded for every component before any path is
                // read, because an edge needs both maps to find its ends.
                FillInputs(component, componentVsInputs);
                FillOutputs(component, componentVsOutputs);
                logger.LogDebug("Added instance node: {NodeName} of type {NodeType}", component.Name.Value?.Value.AsString(), typeName);
            }
            // A null path collection makes this comparison false, so the path loop is skipped
            // rather than iterating null.
            if (bulkSqlPipelineObject.Paths.Value?.Paths.Count > 0)
            {
                foreach (var path in bulkSqlPipelineObject.Paths.Value?.Paths)
                {
                    var startId = path.StartId.Value?.Value.AsString();
                    var endId = path.EndId.Value?.Value.AsString();
                    if (startId == null || endId == null)
                    {
                        logger.LogWarning("Path '{PathName}' has a null StartId/EndId and will be skipped.", path.Name.Value?.AsString());
                        continue;
                    }
                    // A path's StartId is an output RefId and its EndId is an input RefId; each is
                    // mapped back to the component that declares it.
                    if (!componentVsOutputs.TryGetValue(startId, out var componentOutputId))
                    {
                        logger.LogWarning("Path startId '{StartId}' not found in component outputs. Path '{PathName}' will be skipped.", startId, path.Name.Value?.AsString());
                        continue;
                    }
                    if (!componentVsInputs.TryGetValue(endId, out var componentInputId))
                    {
                        logger.LogWarning("Path endId '{EndId}' not found in component inputs. Path '{PathName}' will be skipped.", endId, path.Name.Value?.AsString());
                        continue;
                    }
                    // A component whose RefId was null is keyed as "UNKNOWN_NAME" here and in
                    // the input and output maps, so paths touching it resolve to that node.
                    if (nodesDependencyDagMap.TryGetValue(componentOutputId, out var startNode) && nodesDependencyDagMap.TryGetValue(componentInputId, out var endNode))
                    {
                        // The edge keeps the raw output and input RefIds of the path, because its
                        // label names only the two components.
                        var edgeInfo = new Dictionary<string, string>
                        {
                            { "SSIS_PATH_START", startId },
                            { "SSIS_PATH_END", endId },
                        };
                        var sourceGroup = TryGetSourceGroupForPath(startNode, startId);
                        if (sourceGroup is not null)
                        {
                            edgeInfo["SOURCEGROUP"] = sourceGroup;
                        }

                        // The label joins the two component ids; for example, owning components
                        // "A" and "B" give the label "A->B".
                        var edge = new DagEdge<DtsxComponent>(startNode, endNode, $"{componentOutputId}->{componentInputId}", edgeInfo);
                        nodesDependencyDag.Edges.Add(edge);
                    }
                }
            }
        }

        return nodesDependencyDag;
    }

    /// <summary>
    /// Maps every input RefId of the component to the component id, using the same "UNKNOWN_NAME"
    /// fallback as the node id, so that lookups and nodes agree.
    /// </summary>
    private void FillInputs(DtsxComponent component, Dictionary<string, string> componentVsInputs)
    {
        var componentId = component.RefId.Value?.Value.AsString() ?? "UNKNOWN_NAME";
        if (component.Inputs.Count > 0)
        {
            foreach (var input in component.Inputs)
            {
                componentVsInputs[input.RefId.Value.AsString()] = componentId;
            }
        }
    }

    /// <summary>
    /// Returns a branch label for the output a path starts from, or null. Error outputs are tested
    /// first against per-component split rules; among non-error outputs, only Conditional Split and
    /// Lookup outputs can be labelled.
    /// </summary>
    private static string? TryGetSourceGroupForPath(DagNode<DtsxComponent> fromNode, string startOutputRefId)
    {
        var output = fromNode.Element.Outputs.FirstOrDefault(candidate => candidate.RefId.Value.AsString() == startOutputRefId);
        if (output is null)
        {
            return null;
        }

        var componentClassId = fromNode.Element.ComponentClassID?.Value.AsString();
        // The flag counts only when its text equals "true" ignoring case, so "True" qualifies; a
        // missing flag counts as a normal output.
        var isErrorOut = output.IsErrorOut.HasValue &&
            string.Equals(output.IsErrorOut.Value.Value.AsString(), "true", StringComparison.OrdinalIgnoreCase);

        // A Data Conversion error output gets its own group only when the column conversions built
        // from the component satisfy the split rule.
        if (isErrorOut && componentClassId == "Microsoft.DataConvert" &&
            Utils.DataConvertDispositionRules.ShouldSplit(
                Transformations.SsisToEtlEr.SsisDataConvertTransformationConfigurator.BuildColumnConversions(fromNode.Element)))
        {
            return "Data Conversion Error Output";
        }

        if (isErrorOut && (componentClassId == "Microsoft.OLEDBDestination" ||
            componentClassId == "Microsoft.SSISOracleDst" || fromNode.Element.IsAdoNetDestination()))
        {
            return "Destination Error Output";
        }

        if (isErrorOut && componentClassId == "Microsoft.DerivedColumn" &&
            Utils.DerivedColumnDispositionRules.ShouldSplit(Utils.DerivedColumnDispositionRules.BuildRedirects(fromNode.Element)))
        {
            return "Derived Column Error Output";
        }

        if (isErrorOut && componentClassId == "Microsoft.Lookup" &&
            Transformations.SsisToEtlEr.LookupConfigurator.IsErrorOutputTranslated(fromNode.Element))
        {
            return "Lookup Error Output";
        }

        if (isErrorOut && componentClassId == "Microsoft.FlatFileSource" &&
            Utils.DataConvertDispositionRules.ShouldSplit(
                Transformations.SsisToEtlEr.SsisFlatFileSourceConfigurator.BuildColumnConversions(fromNode.Element)))
        {
            return "Flat File Source Error Output";
        }

        // Any error output that none of the rules above claims gets no group.
        if (isErrorOut)
        {
            return null;
        }

        if (componentClassId == "Microsoft.ConditionalSplit")
        {
            // A missing IsDefaultOut property reads as "false"; Convert.ToBoolean throws a
            // FormatException for text other than true or false.
            var isDefaultOut = Convert.ToBoolean(output.Properties.Value?.Properties.FirstOrDefault(prop => prop.Name.Value.AsString() == "IsDefaultOut")?.TextContents.Value.AsString() ?? "false");
            if (isDefaultOut)
            {
                return "DEFAULT";
            }

            // A non-default Conditional Split output is labelled with its own output name, which
            // may be null.
            return output.Name.Value?.Value.AsString();
        }

        if (componentClassId == "Microsoft.Lookup")
        {
            var outputName = output.Name.Value?.Value.AsString();
            // Only the no-match output of a Lookup is labelled; the match output falls through and
            // returns null.
            if (outputName == "Lookup No Match Output")
            {
                return outputName;
            }
        }

        return null;
    }

    /// <summary>
    /// Mirrors FillInputs for output RefIds; the path start lookup depends on this map.
    /// </summary>
    private void FillOutputs(DtsxComponent component, Dictionary<string, string> componentVsOutputs)
    {
        var componentId = component.RefId.Value?.Value.AsString() ?? "UNKNOWN_NAME";
        if (component.Outputs.Count > 0)
        {
            foreach (var output in component.Outputs)
            {
                componentVsOutputs[output.RefId.Value.AsString()] = componentId;
            }
        }
    }

    /// <summary>
    /// Builds the graph and passes it to Kahn's algorithm; the result exposes the topological
    /// order, the execution levels and whether the graph is acyclic.
    /// </summary>
    public ExecutionOrderResult<DtsxComponent> GetExecutionOrderResult(DtsxControlFlowExecutable source)
    {
        var dag = BuildDag(source);
        var result = DagUtils.ApplyKahnAlgorithm(dag);
        logger.LogDebug(
            "Topological order has {NodeCount} nodes, {LevelCount} execution levels. Is acyclic: {IsAcyclic}",
            result.TopologicalOrder.Count,
            result.ExecutionLevels.Count,
            result.IsAcyclic);
        return result;
    }
}
