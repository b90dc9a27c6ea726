using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks.Models;

/// <summary>
/// Represents the result of processing a project with multiple source files
/// </summary>
public sealed record ProjectGenerationResult
{
    /// <summary>
    /// Final state of the project id after processing all files
    /// </summary>
    public string FinalProjectId { get; init; } = string.Empty;

    /// <summary>
    /// Details of each processed file
    /// </summary>
    public IReadOnlyList<ProjectFileResult> ProcessedFiles { get; init; } = Array.Empty<ProjectFileResult>();

    /// <summary>
    /// Whether any file processing resulted in an error
    /// </summary>
    public bool HasErrors { get; init; }
}
