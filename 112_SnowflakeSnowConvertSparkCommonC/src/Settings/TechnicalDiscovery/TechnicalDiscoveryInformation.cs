/*
 * Holds free-text answers about the source environment, read from camelCase JSON keys. Every field
 * defaults to an empty string, so a key missing from the JSON leaves an empty value instead of
 * null.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.TechnicalDiscovery;

public class TechnicalDiscoveryInformation : ITechnicalDiscoveryInformation
{
    [JsonPropertyName("dataSource")]
    public string DataSource  { get; set; } = string.Empty;

    [JsonPropertyName("moveData")]
    public string MoveData { get; set; } = string.Empty;

    [JsonPropertyName("cloudPlatform")]
    public string CloudPlatform { get; set; } = string.Empty;

    [JsonPropertyName("cloudRegion")]
    public string CloudRegion { get; set; } = string.Empty;

    [JsonPropertyName("sparkVersion")]
    public string SparkVersion { get; set; } = string.Empty;

    [JsonPropertyName("pythonVersion")]
    public string PythonVersion { get; set; } = string.Empty;

    [JsonPropertyName("scalaVersion")]
    public string ScalaVersion { get; set; } = string.Empty;

    [JsonPropertyName("governanceTool")]
    public string GovernanceTool { get; set; } = string.Empty;

    [JsonPropertyName("unitTests")]
    public string UnitTests { get; set; } = string.Empty;
}
