/*
 * Builds a data-flow DAG from an InfPc pipeline container, with one node per instance and one edge
 * per connector whose endpoints are found. GetExecutionOrderResult then applies Kahn ordering to
 * that DAG. Nodes are stored under UniqueKey, while connectors are looked up by a key composed
 * from instance and type names, so the two key forms must agree for any edge to form. Each edge is
 * labelled "fromField->toField" and carries SOURCEFIELD and TARGETFIELD metadata. Edges leaving a
 * Router instance may also get SOURCEGROUP. Unresolved connectors are logged as errors and skipped
 * rather than thrown.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.InfPc.AST;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Dag;

[Export(typeof(IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement>))]
public class InfPcPipelineContainerDagBuilder : IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement>
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcPipelineContainerDagBuilder(ILogger logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public DagPipeline<InfPcInstanceElement> BuildDag(IInfPcPipelineContainer container)
    {
        // The name is read with null propagation before the null check. A null container therefore
        // still logs as "Unknown" and then yields an empty DAG.
        logger.LogInformation("Starting to build DAG for pipeline container: {ContainerName}", container?.GetName() ?? "Unknown");

        var dag = new DagPipeline<InfPcInstanceElement>();
        var nodeMap = new Dictionary<string, DagNode<InfPcInstanceElement>>();

        if (container is null)
        {
            logger.LogWarning("Pipeline container is null, returning empty DAG");
            return dag;
        }

        foreach (var instance in container.GetInstances())
        {
            // An instance whose type name is null gets an empty type string instead of failing
            // here.
            var type = instance.TransformationType.Value.GetName() ?? "";
            var node = new DagNode<InfPcInstanceElement>(instance.Name!.GetName()!, type, instance);
            dag.Nodes.Add(node);
            // Instances sharing a UniqueKey overwrite each other in the map, so connectors resolve
            // to the last one added.
            nodeMap[node.UniqueKey] = node;
        }

        foreach (var connector in container.GetConnectors())
        {
            // Use UniqueKey format (InstanceName_TypeName) to match how the nodeMap is keyed
            var fromKey = $"{connector.FromInstance.GetName()}_{connector.FromInstanceType.GetName()}";
            var toKey = $"{connector.ToInstance.GetName()}_{connector.ToInstanceType.GetName()}";
            
            if (nodeMap.TryGetValue(fromKey, out var fromNode) &&
                nodeMap.TryGetValue(toKey, out var toNode))
            {
                var fromField = connector.FromField.Value.AsString();
                var toField = connector.ToField.Value.AsString();
                // Several connectors between the same two instances produce separate edges, one
                // per field pair. For example, fields ID and NAME mapped from A to B give edges
                // labelled ID->ID and NAME->NAME.
                var edge = new DagEdge<InfPcInstanceElement>(fromNode, toNode, $"{fromField}->{toField}");
                
                dag.Edges.Add(edge);

                // Add field metadata to the edge
                edge.AddMetadata("SOURCEFIELD", fromField);
                edge.AddMetadata("TARGETFIELD", toField);
                
                // Add Router group metadata if source is a Router transformation
                AddRouterGroupMetadataIfApplicable(edge, fromNode, fromField, toNode, container);
            }
            else
            {
                // The message logs the raw instance values, not the composed lookup keys, so the
                // type part of the failed key is not shown.
                logger.LogError("Connector references unknown instance: {FromInstance} -> {ToInstance}", 
                    connector.FromInstance.Value.AsString(), 
                    connector.ToInstance.Value.AsString());
            }
        }

        logger.LogInformation("DAG building completed for pipeline container: {ContainerName}. Nodes: {NodeCount}, Edges: {EdgeCount}", 
            container.GetName(), dag.Nodes.Count, dag.Edges.Count);

        return dag;
    }

    public ExecutionOrderResult<InfPcInstanceElement> GetExecutionOrderResult(IInfPcPipelineContainer container)
    {
        // Unlike BuildDag, which returns an empty DAG for null, this entry point rejects null with
        // ArgumentNullException.
        ArgumentNullException.ThrowIfNull(container);

        logger.LogInformation("Building DAG with Kahn's algorithm for pipeline container: {ContainerName}", container.GetName());

        var dag = BuildDag(container);
        var result = DagUtils.ApplyKahnAlgorithm(dag);

        logger.LogDebug("Pipeline container {ContainerName} has {NodeCount} nodes, {LevelCount} execution levels. Is acyclic: {IsAcyclic}", 
            container.GetName(), result.TopologicalOrder.Count, result.ExecutionLevels.Count, result.IsAcyclic);
        return result;
    }

    /// <summary>
    /// Walks from the Router instance to its transformation by TransformationName, then to the
    /// transform field whose name equals the connector's source field, and copies that field's
    /// Group as SOURCEGROUP. Any missing step in that chain leaves the edge without it. For
    /// example, a connector from field OUT_HIGH of a Router whose transform field OUT_HIGH has
    /// group HIGH gets SOURCEGROUP=HIGH.
    /// </summary>
    private void AddRouterGroupMetadataIfApplicable(DagEdge<InfPcInstanceElement> dagEdge, 
        DagNode<InfPcInstanceElement> fromNode, string fromFieldLabel, 
        DagNode<InfPcInstanceElement> toNode, IInfPcPipelineContainer container)
    {
        // Check if source is a Router transformation
        if (!fromNode.Element.TransformationType.HasValue
            || fromNode.Element.TransformationType.Value.Value.AsString() != "Router")
        {
            // The type comparison is exact and case-sensitive, so only "Router" qualifies.
            return;
        }

        if (!fromNode.Element.TransformationName.HasValue)
        {
            return;
        }

        var fromTransformationName = fromNode.Element.TransformationName.Value.Value.AsString();

        // Find the corresponding InfPcTransformation
        var transformation = container.GetTransformations()
            .FirstOrDefault(t => t.Name!.Value.AsString() == fromTransformationName);

        if (transformation is null)
        {
            // Only the first transformation with a matching name is considered.
            return;
        }

        // Look for the group in transform fields
        var transformField = transformation.TransformFields
            .FirstOrDefault(f => f.Name.Value.AsString() == fromFieldLabel);

        if (transformField is null || !transformField.Group.HasValue)
        {
            return;
        }

        var groupName = transformField.Group.Value.Value.AsString();
        dagEdge.AddMetadata("SOURCEGROUP", groupName);

        logger.LogDebug("Added Router group metadata to edge: {FromInstance}.{FromField} -> {ToInstance} (Group: {GroupName})", 
            fromNode.Element.GetName(), fromFieldLabel, toNode.Element.GetName(), groupName);
    }
}
