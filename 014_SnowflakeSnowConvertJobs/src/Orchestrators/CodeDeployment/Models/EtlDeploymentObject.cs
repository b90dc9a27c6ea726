using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// One code unit emitted by an ETL converter.
/// A code unit may carry several converted parts; <see cref="Parts"/> enumerates them.
/// </summary>
public record EtlDeploymentObject()
{
    /// <summary>
    /// The required properties cause deserialization to throw when missing or null, unlike the
    /// optional properties that follow.
    /// </summary>
    [JsonProperty(PropertyName = "codeUnitId", Required = Required.Always)]
    public required string CodeUnitId { get; init; }

    [JsonProperty(PropertyName = "name", Required = Required.Always)]
    public required string Name { get; init; }

    [JsonProperty(PropertyName = "platform")]
    public string? Platform { get; init; }

    [JsonProperty(PropertyName = "convertedRoot", Required = Required.Always)]
    public required string ConvertedRoot { get; init; }

    /// <summary>
    /// A null order means none was given; only its nullability is decided here, not how unordered
    /// units are sorted.
    /// </summary>
    [JsonProperty(PropertyName = "deploymentOrder")]
    public int? DeploymentOrder { get; init; }

    [JsonProperty(PropertyName = "schema")]
    public string? Schema { get; init; }

    /// <summary>
    /// Defaults to false when the property is absent from the JSON.
    /// </summary>
    [JsonProperty(PropertyName = "compileCheck")]
    public bool CompileCheck { get; init; }

    /// <summary>
    /// Target database for this unit; null when none was given.
    /// </summary>
    [JsonProperty(PropertyName = "database")]
    public string? Database { get; init; }

    /// <summary>
    /// Candidate target catalogs for this unit; empty by default.
    /// </summary>
    [JsonProperty(PropertyName = "databaseCandidates")]
    public IReadOnlyList<EtlPackageCatalog> DatabaseCandidates { get; init; } = [];

    /// <summary>
    /// Parts must be present, but an empty list still passes the Required.Always check.
    /// </summary>
    [JsonProperty(PropertyName = "parts", Required = Required.Always)]
    public required IReadOnlyList<EtlDeploymentPart> Parts { get; init; }
}

/// <summary>
/// One converted artifact of an ETL code unit.
/// </summary>
public record EtlDeploymentPart()
{
    /// <summary>
    /// PartId is the key that ties a part to its entry in the part results.
    /// </summary>
    [JsonProperty(PropertyName = "partId", Required = Required.Always)]
    public required string PartId { get; init; }

    [JsonProperty(PropertyName = "name")]
    public string? Name { get; init; }

    [JsonProperty(PropertyName = "modelName")]
    public string? ModelName { get; init; }

    [JsonProperty(PropertyName = "format", Required = Required.Always)]
    public required string Format { get; init; }

    [JsonProperty(PropertyName = "path", Required = Required.Always)]
    public required string Path { get; init; }
}
