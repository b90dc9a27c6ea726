using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// Deploy-result-JSON result for one ETL code unit, with a nested per-part outcome.
/// </summary>
public class EtlDeploymentResult
{
    [JsonProperty(PropertyName = "codeUnitId", Required = Required.Always)]
    public required string CodeUnitId { get; set; }

    [JsonProperty(PropertyName = "name", Required = Required.Always)]
    public required string Name { get; set; }

    /// <summary>
    /// Required, so a result without an explicit deployed flag fails to deserialize rather than
    /// defaulting to false.
    /// </summary>
    [JsonProperty(PropertyName = "deployed", Required = Required.Always)]
    public required bool Deployed { get; set; }

    /// <summary>
    /// The error fields are omitted from the JSON when null and are expected to be empty for a
    /// deployed unit.
    /// </summary>
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    [JsonProperty(PropertyName = "errorCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorCode { get; set; }

    [JsonProperty(PropertyName = "suggestion", NullValueHandling = NullValueHandling.Ignore)]
    public string? Suggestion { get; set; }

    /// <summary>
    /// Target database for this unit (omitted when none was resolved).
    /// </summary>
    [JsonProperty(PropertyName = "database", NullValueHandling = NullValueHandling.Ignore)]
    public string? Database { get; set; }

    /// <summary>
    /// Starts as an empty list; unlike the other optional fields it is serialized even when empty,
    /// and a JSON null will set it to null.
    /// </summary>
    [JsonProperty(PropertyName = "parts")]
    public List<EtlPartDeploymentResult> Parts { get; set; } = [];
}
