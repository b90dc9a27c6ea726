using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;

/// <summary>
/// Result of SMA Conversion execution
/// </summary>
public class SmaConversionResult : JobExecutionResultBase
{
    /// <summary>
    /// Number of files processed
    /// </summary>
    [JsonProperty(PropertyName = "filesProcessed")]
    public int FilesProcessed { get; set; }

    /// <summary>
    /// Output path where files were generated
    /// </summary>
    [JsonProperty(PropertyName = "outputPath")]
    public required string OutputPath { get; set; }

    /// <summary>
    /// Error message if execution failed
    /// </summary>
    [JsonProperty(PropertyName = "errorMessage")]
    public string? ErrorMessage { get; set; }
}
