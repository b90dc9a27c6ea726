using Miberia.Snow.Common.AgentJob;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// What the preprocess (TSqlAgentJobExecutePreprocessor) read from one SQL Server Agent procedure call
/// (sp_add_job, sp_add_jobstep, sp_add_jobschedule ...); decorates the EXEC node for the agent job replacers.
/// </summary>
public class AgentJobNodeContext
{
    public string ProcedureName { get; init; }
    public string JobName { get; set; }
    public int? StepId { get; init; }
    public string StepName { get; init; }
    public string Subsystem { get; init; }
    public string Command { get; init; }
    public bool IsDynamicJobName { get; set; }
    public AgentJobEnabledState? EnabledValue { get; init; }
    public string ScheduleName { get; init; }
}
