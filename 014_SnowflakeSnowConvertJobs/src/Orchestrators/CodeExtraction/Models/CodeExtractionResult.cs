using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

/// <summary>
/// Per-source summary entry for multi-source metadata extraction.
/// </summary>
public class DatabaseExtractionSummary
{
    /// <summary>
    /// The database name this summary entry describes.
    /// </summary>
    [JsonProperty(PropertyName = "database", Required = Required.Always)]
    public required string Database { get; set; }

    /// <summary>
    /// Total objects discovered in this database (sum of the per-type extractedCount entries).
    /// </summary>
    [JsonProperty(PropertyName = "discovered", Required = Required.Always)]
    public int Discovered { get; set; }

    /// <summary>
    /// Objects whose metadata was successfully extracted for this database.
    /// </summary>
    [JsonProperty(PropertyName = "extracted", Required = Required.Always)]
    public int Extracted { get; set; }

    /// <summary>
    /// Objects skipped for this database.
    /// </summary>
    [JsonProperty(PropertyName = "skipped", Required = Required.Always)]
    public int Skipped { get; set; }

    /// <summary>
    /// Per-type extraction failures within this database.
    /// </summary>
    [JsonProperty(PropertyName = "failed", Required = Required.Always)]
    public int Failed { get; set; }

    /// <summary>
    /// Non-null when this database's extraction step failed as a whole.
    /// </summary>
    [JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
    public string? Error { get; set; }
}

/// <summary>
/// Result of a code extraction job.
/// </summary>
public class CodeExtractionResult : JobExecutionResultBase
{
    /// <summary>
    /// List of extracted object files with their metadata.
    /// For code extraction (file-based), this contains the output file paths.
    /// </summary>
    [JsonProperty(PropertyName = "extractedObjectFiles", Required = Required.Always)]
    public List<ObjectFileResult> ExtractedObjectFiles { get; set; } = [];

    /// <summary>
    /// Per-database summaries for multi-source metadata extraction. Not used by the code-extraction
    /// (file-based) path, so it remains null there.
    /// </summary>
    [JsonProperty(PropertyName = "databaseSummaries", NullValueHandling = NullValueHandling.Ignore)]
    public List<DatabaseExtractionSummary>? DatabaseSummaries { get; set; }

    /// <summary>
    /// This is a finished zero-unit result. It carries no execution time and, unlike the
    /// orchestrator's empty path, emits no telemetry.
    /// </summary>
    public static CodeExtractionResult Empty() => new()
    {
        ExtractedObjectFiles = [],
        Status = JobStatus.Finished,
        StartTime = DateTime.UtcNow,
        EndTime = DateTime.UtcNow,
        Units = 0,
        Errors = 0
    };
}

/// <summary>
/// One entry per processed selector, whether it was written, failed or skipped.
/// </summary>
public class ObjectFileResult
{
    [JsonProperty(PropertyName = "objectName", Required = Required.Always)]
    public required string ObjectName { get; set; }

    [JsonProperty(PropertyName = "objectType", Required = Required.Always)]
    public required TopLevelObjectType ObjectType { get; set; }

    [JsonProperty(PropertyName = "filePath", Required = Required.Always)]
    public required string FilePath { get; set; }

    [JsonProperty(PropertyName = "success", Required = Required.Always)]
    public bool Success { get; set; }

    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// NullValueHandling has no effect on a non-nullable bool, so "skipped": false is still
    /// serialized.
    /// </summary>
    [JsonProperty(PropertyName = "skipped", NullValueHandling = NullValueHandling.Ignore)]
    public bool Skipped { get; set; }

    [JsonProperty(PropertyName = "selector", NullValueHandling = NullValueHandling.Ignore)]
    public ObjectSelector? Selector { get; set; }
}
