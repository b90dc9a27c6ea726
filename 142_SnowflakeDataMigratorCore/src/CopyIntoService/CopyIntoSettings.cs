using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// What one COPY INTO loads: the staged files of one table and the options of the statement.
/// </summary>
public class CopyIntoSettings
{
    /// <summary>
    /// The table whose target (TargetSchema.TargetName) is loaded.
    /// </summary>
    public required TableMetadata TableMetadata { get; init; }

    /// <summary>
    /// Where the extraction left the files.
    /// </summary>
    public required string StagePath { get; init; }

    /// <summary>
    /// Removes the staged files once they are loaded.
    /// </summary>
    public bool Purge { get; init; }

    /// <summary>
    /// MATCH_BY_COLUMN_NAME value (CASE_SENSITIVE, CASE_INSENSITIVE or NONE); null leaves it out.
    /// </summary>
    public string? MatchByColumnName { get; init; }

    /// <summary>
    /// FILE_FORMAT options, for example TYPE = PARQUET.
    /// </summary>
    public Dictionary<string, object> FileFormatOptions { get; init; } = new();
}
