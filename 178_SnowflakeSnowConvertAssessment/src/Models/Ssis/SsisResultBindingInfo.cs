using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Contains information about an SSIS execute SQL task result binding.
/// </summary>
public sealed record SsisResultBindingInfo
{
    /// <summary>
    /// Gets the SSIS result name such as "0".
    /// </summary>
    [JsonPropertyName("result_name")]
    public string? ResultName { get; init; }

    /// <summary>
    /// Gets the bound variable namespace.variable.
    /// </summary>
    [JsonPropertyName("variable")]
    public string? Variable { get; init; }
}
