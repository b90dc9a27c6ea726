using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// The result of the end-of-run task activation step (suspending or resuming deployed tasks).
/// </summary>
public class TaskActivationResult
{
    /// <summary>The direction attempted: "suspend" or "resume".</summary>
    [JsonProperty(PropertyName = "mode", Required = Required.Always)]
    public required string Mode { get; set; }

    /// <summary>
    /// Both counters are always written, as zero when the step did not act in that direction.
    /// </summary>
    [JsonProperty(PropertyName = "tasksResumed")]
    public int TasksResumed { get; set; }

    [JsonProperty(PropertyName = "tasksSuspended")]
    public int TasksSuspended { get; set; }

    /// <summary>Set when the step failed.</summary>
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }
}
