/*
 * Describes one part's deployment outcome as JSON through Newtonsoft.Json. Deserialization throws
 * if PartId, Format or Status is missing or null, while the optional fields are dropped from the
 * output when null.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Per-part outcome nested under its owning <see cref="EtlDeploymentResult"/>.
/// </summary>
public class EtlPartDeploymentResult
{
    [JsonProperty(PropertyName = "partId", Required = Required.Always)]
    public required string PartId { get; set; }

    [JsonProperty(PropertyName = "format", Required = Required.Always)]
    public required string Format { get; set; }

    /// <summary>
    /// Status is a free string, and the type does not check it against any set of allowed values.
    /// </summary>
    [JsonProperty(PropertyName = "status", Required = Required.Always)]
    public required string Status { get; set; }

    [JsonProperty(PropertyName = "path", NullValueHandling = NullValueHandling.Ignore)]
    public string? Path { get; set; }

    [JsonProperty(PropertyName = "errorCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorCode { get; set; }

    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    [JsonProperty(PropertyName = "suggestion", NullValueHandling = NullValueHandling.Ignore)]
    public string? Suggestion { get; set; }

    /// <summary>
    /// Left unset and omitted from the JSON when no deployment time is recorded; when set, Json.NET
    /// writes it in ISO 8601 form by default.
    /// </summary>
    [JsonProperty(PropertyName = "deployedAt", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? DeployedAt { get; set; }
}
