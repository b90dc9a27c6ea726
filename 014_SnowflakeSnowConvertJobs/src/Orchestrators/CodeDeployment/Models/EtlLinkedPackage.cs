using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// An ETL package together with the reason it cannot be deployed, if any.
/// </summary>
public record EtlLinkedPackage()
{
    /// <summary>
    /// The whole package is embedded rather than referenced by id, and it must be present.
    /// </summary>
    [JsonProperty(PropertyName = "package", Required = Required.Always)]
    public required EtlDeploymentObject Package { get; init; }

    /// <summary>Set when this package cannot be deployed; null otherwise.</summary>
    [JsonProperty(PropertyName = "notDeployableReason")]
    public string? NotDeployableReason { get; init; }
}
