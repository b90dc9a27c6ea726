namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// One step of a SQL Server Agent job (msdb.dbo.sp_add_jobstep), as read from the source SQL script.
/// Written from its callers (TSqlAgentJobExecutePreprocessor, AgentJobLineageEmitter, the ETL orchestration).
/// </summary>
public sealed class AgentJobStepDefinition
{
    public int StepId { get; set; }
    public string StepName { get; set; } = string.Empty;
    public string Subsystem { get; set; } = string.Empty;
    /// <summary>The step's command; null when it was neither a literal nor a resolvable variable.</summary>
    public string? Command { get; set; }
    /// <summary>Source SQL file that defines this step.</summary>
    public string? SourceFile { get; set; }
    public AgentJobStepAction OnSuccessAction { get; set; }
    public int OnSuccessStepId { get; set; }
    public AgentJobStepAction OnFailAction { get; set; }
    public int OnFailStepId { get; set; }
    public int RetryAttempts { get; set; }
    public int RetryInterval { get; set; }
    /// <summary>Package file name of an SSIS-subsystem step.</summary>
    public string? SsisPackageName { get; set; }
}
