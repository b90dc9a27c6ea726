/*
 * Recognized query shapes over procedure execution stats, or None.
 */
namespace Miberia.Snow.TSqlToSnow;

public enum TSqlDmExecProcedureStatsShape
{
    None,
    ExecutionElapsedAggregate,
    ProcedureNameAggregate,
    PlanHashJoin
}
