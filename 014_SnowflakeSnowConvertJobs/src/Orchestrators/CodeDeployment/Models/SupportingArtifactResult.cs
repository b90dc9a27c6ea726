using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// The per-file outcome of deploying one supporting artifact, with its placement and, on failure,
/// the server's error code and message.
/// </summary>
public class SupportingArtifactResult
{
    [JsonProperty(PropertyName = "path", Required = Required.Always)]
    public required string Path { get; set; }

    [JsonProperty(PropertyName = "category", Required = Required.Always)]
    public required string Category { get; set; }

    /// <summary>
    /// The database the artifact was deployed to, when it carries an explicit one.
    /// </summary>
    [JsonProperty(PropertyName = "database", NullValueHandling = NullValueHandling.Ignore)]
    public string? Database { get; set; }

    /// <summary>
    /// The schema the artifact was deployed to, when it carries an explicit one.
    /// </summary>
    [JsonProperty(PropertyName = "schema", NullValueHandling = NullValueHandling.Ignore)]
    public string? Schema { get; set; }

    /// <summary>
    /// Always serialized, unlike the error fields, which are omitted when null.
    /// </summary>
    [JsonProperty(PropertyName = "status", Required = Required.Always)]
    public required string Status { get; set; }

    [JsonProperty(PropertyName = "errorCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorCode { get; set; }

    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }
}
