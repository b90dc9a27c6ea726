using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

/// <summary>
/// Target Snowflake connection configuration (serialized with the rest of the input for the
/// Python validation and testing runs).
/// </summary>
public class SnowflakeConnection
{
    /// <summary>
    /// Name of the saved connection these values come from, when there is one.
    /// </summary>
    [JsonPropertyName("connectionName")]
    public string? ConnectionName { get; set; }

    [JsonPropertyName("account")]
    public required string Account { get; set; }

    [JsonPropertyName("username")]
    public string? Username { get; set; }

    [JsonPropertyName("database")]
    public string? Database { get; set; }

    [JsonPropertyName("schema")]
    public string? Schema { get; set; }

    [JsonPropertyName("warehouse")]
    public string? Warehouse { get; set; }

    [JsonPropertyName("role")]
    public string? Role { get; set; }

    [JsonPropertyName("host")]
    public string? Host { get; set; }

    [JsonPropertyName("auth")]
    public required SnowflakeAuth Auth { get; set; }
}
