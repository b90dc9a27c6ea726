namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks.Models;

/// <summary>
/// Represents the result of processing a single source file
/// </summary>
public sealed record ProjectFileResult
{
    /// <summary>
    /// Path to the processed file
    /// </summary>
    public required string FilePath { get; init; }

    /// <summary>
    /// Whether the file was successfully processed
    /// </summary>
    public required bool Success { get; init; }

    /// <summary>
    /// Error message if processing failed
    /// </summary>
    public string ErrorMessage { get; init; } = string.Empty;

    /// <summary>
    /// Updated project id after processing the file
    /// </summary>
    public string UpdatedProjectId { get; init; } = string.Empty;
}
