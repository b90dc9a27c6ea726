using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers;

/// <summary>
/// Declares which PC task types the wrapper handles.
/// Lets the translator pick the right strategy without type-switching on raw AST nodes.
/// </summary>
public interface IOrchestratorTaskVariableWrapper
{
    /// <summary>
    /// This is checked first so the translator picks a wrapper without type-switching on the task.
    /// </summary>
    bool IsApplicable(IOrchestratorTask task);

    /// <summary>
    /// This wraps the task's statements with variable handling. The three Get methods below each
    /// return one separate slice of that work: declarations, reassignments and updates.
    /// </summary>
    IEnumerable<ISqlStatement> WrapWithVariables(
        IEnumerable<ISqlStatement> taskStatements,
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context
    );

    /// <summary>Declarations-only portion produced during the plan (DECLARE for scoped backends; dotted <c>SET</c> for Postgres).</summary>
    IEnumerable<ISqlStatement> GetVariableDeclarations(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);

    /// <summary>Assignment-only portion (dotted <c>SET</c> produced during the plan).</summary>
    IEnumerable<ISqlStatement> GetVariableReassignments(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);

    /// <summary>Update propagation only (dotted <c>SET</c>); may be empty if unsupported.</summary>
    IEnumerable<ISqlStatement> GetVariableUpdates(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);
}
