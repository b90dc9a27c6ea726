namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Configuration data extracted from a data validation config file.
/// </summary>
public class DataValidationConfigData
{
    /// <summary>
    /// The output directory path where validation results will be generated.
    /// This is the path where the data validation orchestrator writes reports (metadata.json, Data.Validation.*.json, summary.json).
    /// </summary>
    public required string OutputDirectoryPath { get; init; }

    /// <summary>
    /// The source database platform being validated.
    /// </summary>
    public required string SourcePlatform { get; init; }

    /// <summary>
    /// The target platform being validated against (usually Snowflake).
    /// </summary>
    public required string TargetPlatform { get; init; }

    /// <summary>
    /// The maximum number of parallel threads used during validation.
    /// </summary>
    public int MaxThreads { get; init; }

    /// <summary>
    /// Source-to-target database name mappings.
    /// </summary>
    public IReadOnlyDictionary<string, string> DatabaseMappings { get; init; } = new Dictionary<string, string>();

    /// <summary>
    /// Source-to-target schema name mappings.
    /// </summary>
    public IReadOnlyDictionary<string, string> SchemaMappings { get; init; } = new Dictionary<string, string>();

    /// <summary>
    /// The total number of tables configured for validation.
    /// </summary>
    public int TableCount { get; init; }
}
