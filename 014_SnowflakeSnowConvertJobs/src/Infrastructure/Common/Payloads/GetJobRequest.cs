using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Request payload for retrieving a job state.
/// </summary>
public class GetJobRequest
{
    /// <summary>
    /// Gets or sets the migration project ID.
    /// </summary>
    [JsonProperty("migrationProjectId")]
    public required string MigrationProjectId { get; set; }

    /// <summary>
    /// Gets or sets the job identifier.
    /// </summary>
    [JsonProperty("jobId")]
    public required string JobId { get; set; }
}
