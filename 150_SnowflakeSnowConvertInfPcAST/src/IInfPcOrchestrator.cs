/*
 * Extends the ETL orchestrator contract with enumerations of its sessions, tasks and workflow
 * variables.
 */
using System.Collections.Generic;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

public interface IInfPcOrchestrator : IEtlOrchestrator
{
    IEnumerable<InfPcSession> GetSessions();
    IEnumerable<InfPcTask> GetTasks();
    IEnumerable<InfPcWorkflowVariable> GetVariables();
}
