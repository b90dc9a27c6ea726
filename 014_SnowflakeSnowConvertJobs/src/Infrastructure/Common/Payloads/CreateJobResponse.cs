using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;

/// <summary>
/// Response payload from creating an async job.
/// </summary>
public class CreateJobResponse
{
    /// <summary>
    /// Gets or sets the generated job identifier.
    /// </summary>
    [JsonProperty("jobId", Required = Required.Always)]
    public string JobId { get; set; } = default!;
}
