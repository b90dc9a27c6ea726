using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Request payload for creating an async job.
/// </summary>
/// <typeparam name="TOptions">The execution options type for the job.</typeparam>
public class CreateJobRequest<TOptions>
{
    /// <summary>
    /// Gets or sets the migration project ID that owns the job.
    /// </summary>
    [JsonProperty("migrationProjectId", Required = Required.Always)]
    public required string MigrationProjectId { get; set; }

    /// <summary>
    /// Gets or sets the job execution options.
    /// </summary>
    [JsonProperty("options", Required = Required.Always)]
    public required TOptions Options { get; set; }
}
