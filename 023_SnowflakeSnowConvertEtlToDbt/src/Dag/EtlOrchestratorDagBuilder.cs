/*
 * Turns an orchestrator's tasks and links into a DagPipeline, and through
 * DagUtils.ApplyKahnAlgorithm into an execution order. BuildDag first creates one node per task,
 * keyed by task name in a local map. It then resolves each link's endpoints through that map, so
 * nodes must exist before edges are built. Tasks with an empty name or type, and links naming an
 * unknown task, are logged and dropped. StampNodeMetadata and CreateDagEdge are virtual hooks that
 * platform subclasses override to attach metadata; the base versions add nothing and label each
 * edge "from->to".
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.Etl.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Dag;

[Export(typeof(IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask>))]
public class EtlOrchestratorDagBuilder : IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask>
{
    protected readonly ILogger Logger;

    [ImportingConstructor]
    public EtlOrchestratorDagBuilder(ILogger logger)
    {
        Logger = logger;
    }

    public virtual DagPipeline<IEtlOrchestratorTask> BuildDag(IEtlOrchestrator source)
    {
        var dag = new DagPipeline<IEtlOrchestratorTask>();
        var nodeMap = new Dictionary<string, DagNode<IEtlOrchestratorTask>>();

        CreateDagNodes(source, dag, nodeMap);
        CreateDagEdges(source, dag, nodeMap);

        Logger.LogInformation(
            "Built DAG with {NodeCount} nodes and {EdgeCount} edges for orchestrator: {OrchestratorName}",
            dag.Nodes.Count,
            dag.Edges.Count,
            source.GetName());

        return dag;
    }

    /// <summary>
    /// Rebuilds the DAG on every call instead of reusing a previous one, so overridden hooks always
    /// take part in the ordering.
    /// </summary>
    public ExecutionOrderResult<IEtlOrchestratorTask> GetExecutionOrderResult(IEtlOrchestrator source)
    {
        var dag = BuildDag(source);
        var result = DagUtils.ApplyKahnAlgorithm(dag);

        Logger.LogDebug(
            "Topological order has {NodeCount} nodes, {LevelCount} execution levels. Is acyclic: {IsAcyclic}",
            result.TopologicalOrder.Count,
            result.ExecutionLevels.Count,
            result.IsAcyclic);

        return result;
    }

    private void CreateDagNodes(
        IEtlOrchestrator orchestrator,
        DagPipeline<IEtlOrchestratorTask> dag,
        Dictionary<string, DagNode<IEtlOrchestratorTask>> nodeMap)
    {
        foreach (var task in orchestrator.GetInnerTasks())
        {
            var taskName = task.GetName();
            var taskType = task.GetPlatformTaskType();

            if (string.IsNullOrEmpty(taskName) || string.IsNullOrEmpty(taskType))
            {
                Logger.LogWarning(
                    "Orchestrator task {TaskInstance} has empty name or type, skipping",
                    task);
                continue;
            }

            var node = new DagNode<IEtlOrchestratorTask>(taskName, taskType, task);

            StampNodeMetadata(node, task);

            dag.Nodes.Add(node);
            // A duplicate task name overwrites the map entry. Links then resolve to the last such
            // node, while earlier nodes with that name stay in dag.Nodes but receive no edges.
            nodeMap[taskName] = node;
        }
    }

    private void CreateDagEdges(
        IEtlOrchestrator orchestrator,
        DagPipeline<IEtlOrchestratorTask> dag,
        Dictionary<string, DagNode<IEtlOrchestratorTask>> nodeMap)
    {
        foreach (var link in orchestrator.GetLinks())
        {
            var fromTaskName = link.GetInitialTaskName();
            var toTaskName = link.GetFinalTaskName();

            // TryGetValue leaves the node null when the name is absent, and the check below
            // catches that. A null task name would throw here instead, since Dictionary keys
            // cannot be null.
            nodeMap.TryGetValue(fromTaskName, out var fromNode);
            nodeMap.TryGetValue(toTaskName, out var toNode);

            if (fromNode == null || toNode == null)
            {
                Logger.LogWarning(
                    "Orchestrator link from {FromTask} to {ToTask} could not be resolved, skipping",
                    fromTaskName,
                    toTaskName);
                continue;
            }

            var dagEdge = CreateDagEdge(fromNode, toNode, link);
            dag.Edges.Add(dagEdge);
        }
    }

    /// <summary>
    /// Called once for each accepted task, before its node is added to the DAG; the base
    /// implementation attaches nothing.
    /// </summary>
    protected virtual void StampNodeMetadata(DagNode<IEtlOrchestratorTask> node, IEtlOrchestratorTask orchestratorTask)
    {
    }

    /// <summary>
    /// Reads both task names from the link again to build the label. For example, a link from Load
    /// to Merge gives "Load-&gt;Merge".
    /// </summary>
    protected virtual DagEdge<IEtlOrchestratorTask> CreateDagEdge(
        DagNode<IEtlOrchestratorTask> fromNode,
        DagNode<IEtlOrchestratorTask> toNode,
        IEtlOrchestratorTaskLink link)
    {
        var fromTaskName = link.GetInitialTaskName();
        var toTaskName = link.GetFinalTaskName();
        return new DagEdge<IEtlOrchestratorTask>(fromNode, toNode, $"{fromTaskName}->{toTaskName}");
    }
}
