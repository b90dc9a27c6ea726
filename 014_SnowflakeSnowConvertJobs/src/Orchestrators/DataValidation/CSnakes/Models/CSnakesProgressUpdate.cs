using System;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

/// <summary>
/// Progress update payload sent by the Python validation layer.
/// </summary>
public class CSnakesProgressUpdate
{
    /// <summary>
    /// Name of the table currently being validated.
    /// Updated for each table processed by the Python layer.
    /// </summary>
    [JsonPropertyName("table")]
    public string Table { get; set; } = string.Empty;

    /// <summary>
    /// Array of column names being validated for the current table.
    /// May be empty if no specific columns are being processed.
    /// </summary>
    [JsonPropertyName("columns")]
    public string[] Columns { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Optional error message from the Python layer (for informational/warning messages).
    /// Null or empty when no error occurred during processing this table.
    /// </summary>
    [JsonPropertyName("errorMessage")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Unique identifier for this validation run.
    /// </summary>
    [JsonPropertyName("run_id")]
    public string? RunId { get; set; }

    /// <summary>
    /// ISO 8601 timestamp of when this validation run started.
    /// </summary>
    [JsonPropertyName("run_start_time")]
    public string? RunStartTime { get; set; }

    /// <summary>
    /// Cross-system correlation ID for this validation run.
    /// </summary>
    [JsonPropertyName("trace_id")]
    public string? TraceId { get; set; }
}
