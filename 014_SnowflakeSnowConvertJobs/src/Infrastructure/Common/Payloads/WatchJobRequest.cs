using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Request payload for watching a job for state changes.
/// </summary>
/// <typeparam name="TLoadingOptions">The loading options type for results.</typeparam>
public class WatchJobRequest<TLoadingOptions>
{
    /// <summary>
    /// Gets or sets the migration project ID that owns the job.
    /// </summary>
    [JsonProperty("migrationProjectId", Required = Required.Always)]
    public required string MigrationProjectId { get; set; }

    /// <summary>
    /// Gets or sets the job identifier to watch.
    /// </summary>
    [JsonProperty("jobId", Required = Required.Always)]
    public required string JobId { get; set; }

    /// <summary>
    /// Gets or sets the loading options for fetching resulting artifacts.
    /// </summary>
    [JsonProperty("loadingOptions", Required = Required.Always)]
    public required TLoadingOptions LoadingOptions { get; set; }
}
