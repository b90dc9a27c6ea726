namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// Totals of the rows COPY INTO returned, one row per file it processed.
/// </summary>
public class CopyIntoSummary
{
    public long TotalFilesProcessed { get; init; }

    public long TotalRowsParsed { get; init; }

    public long TotalRowsLoaded { get; init; }

    public long TotalErrorsSeen { get; init; }

    /// <summary>
    /// Files that were not loaded, or only partly.
    /// </summary>
    public List<string> FailedFiles { get; init; } = [];

    public int TotalFailedFiles => FailedFiles.Count;
}
