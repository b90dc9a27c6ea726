// Written for this build from its subclasses (the SSIS, PowerCenter, DataStage and orchestrator DAG
// projectors); the first commit does not hold this class. Only the members they use are here.
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Projects a DAG of platform elements onto a DAG of the same shape whose nodes the subclass makes
/// (<see cref="CreateNodeFromInput"/>): each node keeps its id, type and metadata, each edge its ends,
/// label and metadata.
/// </summary>
public abstract class DagProjectorService<TInputNode, TOutputNode, TProjectionContext>
    : IDagProjectorService<TInputNode, TOutputNode, TProjectionContext>
{
    protected DagProjectorService(ILogger logger)
    {
        Logger = logger;
    }

    protected ILogger Logger { get; }

    protected abstract TOutputNode CreateNodeFromInput(TInputNode inputNode, TProjectionContext context);

    public DagPipeline<TOutputNode> ProjectDag(DagPipeline<TInputNode> inputDag, TProjectionContext context)
    {
        var projected = new Dictionary<DagNode<TInputNode>, DagNode<TOutputNode>>(ReferenceEqualityComparer.Instance);
        var output = new DagPipeline<TOutputNode>();
        foreach (var node in inputDag.Nodes)
        {
            var outputNode = new DagNode<TOutputNode>(node.Id, node.Type, CreateNodeFromInput(node.Element, context));
            foreach (var (key, value) in node.GetMetadata() ?? new Dictionary<string, string>())
                outputNode.AddMetadata(key, value);
            projected[node] = outputNode;
            output.Nodes.Add(outputNode);
        }

        foreach (var edge in inputDag.Edges)
            output.Edges.Add(new DagEdge<TOutputNode>(projected[edge.From], projected[edge.To], edge.Label, edge.GetMetadata()));
        return output;
    }
}
