using System.Linq;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// The outcome of submitting one object's DDL, serialized with camelCase names; properties marked
/// JsonIgnore are derived or in-memory only and never reach the output.
/// </summary>
public class ObjectDeploymentResult
{
    /// <summary>
    /// The name of the object whose DDL was submitted (potentially normalized).
    /// </summary>
    [JsonProperty(PropertyName = "objectName", Required = Required.Always)]
    public required string ObjectName { get; set; }

    /// <summary>
    /// Whether the deployment was successful for all times this was submitted.
    /// </summary>
    [JsonProperty(PropertyName = "deployed", Required = Required.Always)]
    public required bool Deployed { get; set; }

    /// <summary>
    /// The type of the object which will be sent
    /// </summary>
    [JsonProperty(PropertyName = "objectType", Required = Required.Always)]
    public required TopLevelObjectType ObjectType { get; set; }

    /// <summary>
    /// The error message associated with the deployment, if any.
    /// </summary>
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Why the object was not submitted; null when it was.
    /// </summary>
    [JsonProperty(PropertyName = "skipReason", NullValueHandling = NullValueHandling.Ignore)]
    public string? SkipReason { get; set; }

    /// <summary>
    /// An object counts as skipped whenever a skip reason is set, regardless of Deployed or
    /// ErrorMessage.
    /// </summary>
    [JsonIgnore]
    public bool Skipped => SkipReason is not null;

    /// <summary>
    /// A skipped object is never counted as failed; otherwise either an undeployed state or any
    /// error message marks it failed, so a deployed object that carries an error message still
    /// fails.
    /// </summary>
    [JsonIgnore]
    public bool Failed => !Skipped && (!Deployed || ErrorMessage is not null);

    /// <summary>
    /// The code-unit id for correlating this object with the conversion report, if any.
    /// </summary>
    [JsonProperty(PropertyName = "codeUnitId", NullValueHandling = NullValueHandling.Ignore)]
    public string? CodeUnitId { get; set; }

    /// <summary>
    /// The name the object was deployed as when it differs from ObjectName;
    /// null when deployed under ObjectName.
    /// </summary>
    [JsonProperty(PropertyName = "deployedName", NullValueHandling = NullValueHandling.Ignore)]
    public string? DeployedName { get; set; }

    /// <summary>
    /// Prefers the deployed name, falling back to ObjectName when the object kept its name.
    /// </summary>
    [JsonIgnore]
    public string DisplayName => DeployedName ?? ObjectName;

    /// <summary>
    /// The database the object was actually deployed to, if any.
    /// </summary>
    [JsonProperty(PropertyName = "deployedDatabase", NullValueHandling = NullValueHandling.Ignore)]
    public string? DeployedDatabase { get; set; }

    /// <summary>
    /// Where the object stood before it was deployed.
    /// </summary>
    [JsonIgnore]
    public Models.DeployedPlacement? SourcePlacement { get; set; }
}
