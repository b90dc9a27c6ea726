using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Request payload for canceling an async job.
/// </summary>
public class CancelAsyncJobRequest
{
    /// <summary>
    /// Gets or sets the migration project ID that owns the job.
    /// </summary>
    [JsonProperty("migrationProjectId", Required = Required.Always)]
    public required string MigrationProjectId { get; set; }

    /// <summary>
    /// Gets or sets the job identifier to cancel.
    /// </summary>
    [JsonProperty("jobId", Required = Required.Always)]
    public required string JobId { get; set; }

    /// <summary>
    /// Credentials identifier for authentication.
    /// </summary>
    [JsonProperty("credentialsId", Required = Required.Always)]
    public required string CredentialsId { get; set; }
}
