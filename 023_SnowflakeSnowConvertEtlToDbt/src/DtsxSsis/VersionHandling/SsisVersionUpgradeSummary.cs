namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Summary of all upgrade operations for a directory.
/// </summary>
public class SsisVersionUpgradeSummary
{
    /// <summary>
    /// Gets the list of results for each processed file.
    /// </summary>
    public List<SsisVersionUpgradeResult> Results { get; set; } = new();

    /// <summary>
    /// Gets the list of warnings.
    /// </summary>
    public List<string> Warnings { get; set; } = new();

    /// <summary>
    /// Gets or sets the total number of files processed.
    /// </summary>
    public int TotalFilesProcessed { get; set; }

    /// <summary>
    /// Gets or sets the number of files that were upgraded.
    /// </summary>
    public int FilesUpgraded { get; set; }

    /// <summary>
    /// Gets or sets the number of files that did not need upgrade.
    /// </summary>
    public int FilesNotNeedingUpgrade { get; set; }

    /// <summary>
    /// Gets or sets the number of files that failed processing.
    /// </summary>
    public int FilesFailed { get; set; }

    /// <summary>
    /// Gets or sets the number of files that were passed through as-is due to invalid XML.
    /// </summary>
    public int FilesPassedThroughInvalidXml { get; set; }

    /// <summary>
    /// Gets or sets the output directory where upgraded files were placed.
    /// </summary>
    public string? OutputDirectory { get; set; }

    /// <summary>
    /// Gets whether any files were upgraded.
    /// </summary>
    public bool AnyUpgradesPerformed => FilesUpgraded > 0;

    /// <summary>
    /// Gets whether all files were successfully processed.
    /// </summary>
    public bool AllSuccessful => FilesFailed == 0;

    /// <summary>
    /// Gets a summary string.
    /// </summary>
    public string GetSummary()
    {
        // Upgraded, compatible and failed counts together equal TotalFilesProcessed.
        // Passed-through files are a subset of the failed ones, not an extra category.
        var summary = $"SSIS Version Upgrade Summary: {TotalFilesProcessed} files processed, {FilesUpgraded} upgraded, {FilesNotNeedingUpgrade} already compatible, {FilesFailed} failed";

        if (FilesPassedThroughInvalidXml > 0)
        {
            summary += $", {FilesPassedThroughInvalidXml} passed through (invalid XML)";
        }

        return summary;
    }
}
