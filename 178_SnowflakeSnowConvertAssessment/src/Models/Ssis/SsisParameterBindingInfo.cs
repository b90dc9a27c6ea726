using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Contains information about an SSIS execute SQL task parameter and its variable binding.
/// </summary>
public sealed record SsisParameterBindingInfo
{
    /// <summary>
    /// Gets the parameter name.
    /// </summary>
    [JsonPropertyName("parameter_name")]
    public string? ParameterName { get; init; }

    /// <summary>
    /// Gets the bound variable namespace.variable.
    /// </summary>
    [JsonPropertyName("variable")]
    public string? Variable { get; init; }

    /// <summary>
    /// Gets the parameter direction such as Input, Output, or ReturnValue.
    /// </summary>
    [JsonPropertyName("direction")]
    public string? Direction { get; init; }

    /// <summary>
    /// Gets the bound variable data type when available.
    /// </summary>
    [JsonPropertyName("data_type")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? DataType { get; init; }

    /// <summary>
    /// Gets the declared parameter size when available.
    /// </summary>
    [JsonPropertyName("parameter_size")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public int? ParameterSize { get; init; }
}
