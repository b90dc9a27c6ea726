/*
 * Orchestration output form a mapper declares: task graph or stored procedure.
 */
namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;

public enum EtlOrchestrationTargetOutput
{
    TaskGraph,
    StoredProcedure,
}
