namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// A schedule of a SQL Server Agent job (sp_add_jobschedule / sp_add_schedule / sp_attach_schedule),
/// as read from the source SQL script. Values missing or non-numeric in the script stay null.
/// Written from its callers (TSqlAgentJobExecutePreprocessor, AgentJobCronExpressionBuilder).
/// </summary>
public sealed class AgentJobScheduleDefinition
{
    public string ScheduleName { get; set; } = string.Empty;
    public int? FrequencyType { get; set; }
    public int? FrequencyInterval { get; set; }
    public int? FreqSubdayType { get; set; }
    public int? FreqSubdayInterval { get; set; }
    public int? FreqRelativeInterval { get; set; }
    public int? FreqRecurrenceFactor { get; set; }
    public int? ActiveStartTime { get; set; }
    public int? ActiveEndTime { get; set; }
    public int? ActiveStartDate { get; set; }
    public int? ActiveEndDate { get; set; }
    /// <summary>Source SQL file that defines this schedule.</summary>
    public string? SourceFile { get; set; }
}
