using System.Collections.Generic;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Represents an error from job operations in a structured format suitable for both CLI and programmatic consumption.
/// </summary>
public class JobError
{
    /// <summary>
    /// Classification of the error type.
    /// </summary>
    [JsonProperty("kind", Required = Required.Always)]
    public required JobErrorKind Kind { get; set; }

    /// <summary>
    /// Human-readable error description.
    /// </summary>
    [JsonProperty("internalMessage", Required = Required.Always)]
    public required string Message { get; set; }

    /// <summary>
    /// Optional contextual parameters for error handling and debugging.
    /// Can include paths, codes, or other structured information as needed.
    /// </summary>
    [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
    public Dictionary<string, object>? Details { get; set; }
}
