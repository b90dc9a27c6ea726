using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

/// <summary>
/// Validation run configuration.
/// </summary>
public class ValidationConfig
{
    /// <summary>
    /// Path to the YAML config file containing table definitions and validation settings.
    /// This file tells the CSnakes system which tables to validate and how.
    /// </summary>
    [JsonPropertyName("configFilePath")]
    public required string ConfigFilePath { get; set; }

    /// <summary>
    /// Logging level for validation operations.
    /// Common values: "ERROR", "WARN", "INFO", "DEBUG".
    /// </summary>
    [JsonPropertyName("logLevel")]
    public string LogLevel { get; set; } = "INFO";

    /// <summary>
    /// Optional output directory for validation reports and logs.
    /// </summary>
    [JsonPropertyName("outputDirectory")]
    public string? OutputDirectory { get; set; }

    /// <summary>
    /// The cross-system correlation ID for this data validation run.
    ///
    /// It flows as part of <c>ValidationConfig</c>, never on <c>SourceConnection</c>
    /// or <c>SnowflakeConnection</c>, because it identifies a single validation run
    /// rather than a long-lived connection.
    /// </summary>
    [JsonPropertyName("traceId")]
    public string? TraceId { get; set; }

    /// <summary>
    /// The data-validation job ID owning this run, passed on to the Python
    /// data-validation layer.
    /// </summary>
    [JsonPropertyName("jobId")]
    public string? JobId { get; set; }
}
