/*
 * Declares the emitter of Snowflake CREATE TASK statements. One method handles a single
 * orchestrator task and the other the orchestrator's root task, and each optionally takes SQL
 * statements for the task body.
 */
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Emits the Snowflake <c>CREATE TASK</c> statement for an ETL orchestrator task.
/// </summary>
public interface ISfCreateTaskEmitter
{
    ISqlStatement EmitCreateTaskStatement(
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext,
        IEnumerable<ISqlStatement>? sqlStatements = null,
        bool shouldEncapsulate = true);

    /// <summary>
    /// Unlike EmitCreateTaskStatement, shouldEncapsulate defaults to false here.
    /// </summary>
    ISqlStatement EmitRootCreateTaskStatement(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext,
        IEnumerable<ISqlStatement>? sqlStatements = null,
        bool shouldEncapsulate = false);
}
