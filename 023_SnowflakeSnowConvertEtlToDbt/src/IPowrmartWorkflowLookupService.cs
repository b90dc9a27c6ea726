using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Abstraction for resolving PowerCenter session and task definitions by name during
/// orchestration conversion. Implementations are scoped to a parsed workflow tree, so
/// <c>InfPcSession</c> and <c>InfPcTask</c> instances passed to consumers share identity
/// with the AST tree structure.
/// </summary>
public interface IPowrmartWorkflowLookupService
{
    /// <summary>
    /// Returned instances come from the scoped workflow tree, so they share identity with its
    /// nodes.
    /// </summary>
    InfPcSession GetSessionByName(string sessionName);

    /// <summary>
    /// Prefer TryGetTaskDefinitionByName when the name may be missing; it also searches inside
    /// worklets.
    /// </summary>
    InfPcTask GetTaskDefinitionByName(string taskName);

    /// <summary>
    /// Look up a task-level definition (session/command/event). When the task is a Worklet,
    /// searches the worklet's inner tree as well.
    /// </summary>
    bool TryGetTaskDefinitionByName(string taskName, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out InfPcTask? taskDefinition);
}
