using System.Collections.Concurrent;

namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// Represents a parsed SQL Server Agent job definition from the source SQL script.
/// </summary>
public sealed class AgentJobDefinition
{
    /// <summary>
    /// Lineage caller names are built as JobName.StepName, so this defaults to empty rather than
    /// null.
    /// </summary>
    public string JobName { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string? CategoryName { get; set; }
    public string? OwnerLoginName { get; set; }
    public bool Enabled { get; set; } = true;
    public AgentJobNotifyLevel? NotifyLevelEmail { get; set; }
    public string? NotifyEmailOperatorName { get; set; }

    /// <summary>Source SQL file that defines this job.</summary>
    public string? SourceFile { get; set; }

    /// <summary>Job steps keyed by step_id.</summary>
    public ConcurrentDictionary<int, AgentJobStepDefinition> Steps { get; } = new();

    /// <summary>All schedules attached to this job.</summary>
    public ConcurrentBag<AgentJobScheduleDefinition> Schedules { get; } = new();

    /// <summary>True if any of the job's steps use the SSIS subsystem.</summary>
    public bool HasSsisStep => Steps.Values.Any(s => string.Equals(s.Subsystem, "SSIS", StringComparison.OrdinalIgnoreCase));
}
