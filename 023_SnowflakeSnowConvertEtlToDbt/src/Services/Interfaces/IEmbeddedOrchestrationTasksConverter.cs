using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service responsible for converting embedded SSIS orchestration tasks to Snowflake SQL.
/// Handles all task types: Execute SQL, Data Flow, Data Streams, and File System tasks.
/// </summary>
public interface IEmbeddedOrchestrationTasksConverter
{
    /// <summary>
    /// Translates embedded orchestration tasks within a package to Snowflake SQL statements.
    /// </summary>
    /// <param name="orchestrator">The orchestrator containing tasks to translate.</param>
    /// <param name="translationContext">The setup context containing variables, scopes, and task registry.</param>
    /// <param name="excludeDisabledTasks">If true, disabled tasks will be skipped entirely. Default is false.</param>
    /// <returns>A collection of Snowflake SQL statements representing the converted tasks.</returns>
    IEnumerable<ISqlStatement> TranslateTasksToSnowflakeSql(
        IEtlOrchestrator orchestrator,
        IOrchestratorTaskTranslationContext translationContext,
        bool excludeDisabledTasks = false);
}
