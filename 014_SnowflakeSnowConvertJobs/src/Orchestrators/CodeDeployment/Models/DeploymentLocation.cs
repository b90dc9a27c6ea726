using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Snowflake coordinates reported when a deployment succeeds so clients can build a
/// Snowsight deep link to the deployed objects without re-resolving the connection.
/// </summary>
public class DeploymentLocation
{
    /// <summary>
    /// Each location field is dropped from the JSON when null, so clients must treat any of them as
    /// possibly absent.
    /// </summary>
    [JsonProperty(PropertyName = "account", NullValueHandling = NullValueHandling.Ignore)]
    public string? Account { get; set; }

    [JsonProperty(PropertyName = "host", NullValueHandling = NullValueHandling.Ignore)]
    public string? Host { get; set; }

    [JsonProperty(PropertyName = "database", NullValueHandling = NullValueHandling.Ignore)]
    public string? Database { get; set; }

    [JsonProperty(PropertyName = "schema", NullValueHandling = NullValueHandling.Ignore)]
    public string? Schema { get; set; }

    /// <summary>
    /// Omitted when null like the other fields, so a client cannot assume a ready link is always
    /// present.
    /// </summary>
    [JsonProperty(PropertyName = "snowsightUrl", NullValueHandling = NullValueHandling.Ignore)]
    public string? SnowsightUrl { get; set; }
}
