using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Request payload for stopping a job watcher.
/// </summary>
public class StopWatchingRequest
{
    /// <summary>
    /// Gets or sets the migration project ID that owns the job.
    /// </summary>
    [JsonProperty("migrationProjectId", Required = Required.Always)]
    public required string MigrationProjectId { get; set; }

    /// <summary>
    /// Gets or sets the job identifier to stop watching.
    /// </summary>
    [JsonProperty("jobId", Required = Required.Always)]
    public required string JobId { get; set; }
}
