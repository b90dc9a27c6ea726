using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

/// <summary>
/// The "result" message of the validation run (dvf_dotnet_api.run_validation).
/// </summary>
public class CSnakesValidationResult
{
    [JsonPropertyName("success")]
    public bool Success { get; set; }

    [JsonPropertyName("errorMessage")]
    public string? ErrorMessage { get; set; }

    [JsonPropertyName("tablesProcessed")]
    public int TablesProcessed { get; set; }

    [JsonPropertyName("errors")]
    public List<string>? Errors { get; set; }

    [JsonPropertyName("outputPath")]
    public string? OutputPath { get; set; }

    [JsonPropertyName("trace_id")]
    public string? TraceId { get; set; }
}

/// <summary>
/// The "error" message of the validation run: a classified failure (its code is one of
/// <c>DvErrorCodes</c>) with its diagnostic details.
/// </summary>
public class CSnakesErrorSentinel
{
    [JsonPropertyName("code")]
    public string? Code { get; set; }

    [JsonPropertyName("message")]
    public string? Message { get; set; }

    [JsonPropertyName("trace_id")]
    public string? TraceId { get; set; }

    [JsonPropertyName("details")]
    public Dictionary<string, object?>? Details { get; set; }
}
