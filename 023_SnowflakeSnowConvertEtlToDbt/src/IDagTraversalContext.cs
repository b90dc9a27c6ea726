namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Provider-neutral contract for traversal context operations. Lets shared converter capabilities
/// (e.g. workflow-variable initialization) consume orchestrator topology without coupling to InfPc.
/// </summary>
public interface IDagTraversalContext
{
    /// <summary>
    /// Returns the names of the nodes that run before the given task in the orchestrator graph.
    /// </summary>
    IEnumerable<string> GetPredecessorNodeNames(IOrchestratorTask orchestratorTask);
}
