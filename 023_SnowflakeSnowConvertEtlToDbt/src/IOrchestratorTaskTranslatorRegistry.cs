using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Maps each task to the translator whose OrchestratorTaskType matches, translating them in the
/// order given.
/// </summary>
public interface IOrchestratorTaskTranslatorRegistry
{
    /// <summary>
    /// Translates ETL tasks into Snowflake Scripting statements. While the orchestrator-tasks
    /// can be arbitrary (in most cases set by the orchestrator itself), this method is supposed to be able to
    /// selects an implementation of <see cref="IOrchestratorTaskTranslator"/> that matches the specific logic to translate each orchestrator-task to snowflake sql statement
    /// </summary>
    IEnumerable<ISqlStatement> TranslateTasksToSnowflakeSql(IEnumerable<IOrchestratorTask> tasks,
        IOrchestrationConversionContext context,
        OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider);
}
