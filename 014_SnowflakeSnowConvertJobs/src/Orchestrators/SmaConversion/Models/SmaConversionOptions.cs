using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;

/// <summary>
/// Options for SMA code processing
/// </summary>
[ExcludeFromCodeCoverage]
public class SmaConversionOptions
{
    /// <summary>
    /// Path to the input SQL file or directory
    /// </summary>
    public required string InputPath { get; set; }

    /// <summary>
    /// Path to the output directory
    /// </summary>
    public required string OutputPath { get; set; }

    /// <summary>
    /// Execution mode: Assessment or Conversion
    /// </summary>
    public required string ExecutionMode { get; set; }

    /// <summary>
    /// Additional parameters for the code processor
    /// </summary>

    public Dictionary<string, string>? AdditionalParameters { get; set; }
}
