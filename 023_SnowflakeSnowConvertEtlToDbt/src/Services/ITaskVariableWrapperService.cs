/*
 * Produces the variable-handling SQL around an orchestrator task. It wraps the task's statements
 * with variables, and it can also generate declarations, reassignments and updates for that task
 * on their own.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface ITaskVariableWrapperService
{
    IEnumerable<ISqlStatement> WrapWithVariables(
        IEnumerable<ISqlStatement> taskStatements,
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);

    IEnumerable<ISqlStatement> GetVariableReassignments(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);

    IEnumerable<ISqlStatement> GetVariableUpdates(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);

    IEnumerable<ISqlStatement> GetVariableDeclarations(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context);
}
