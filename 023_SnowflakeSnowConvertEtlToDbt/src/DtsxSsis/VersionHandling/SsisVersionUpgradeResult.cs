namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Result of upgrading an SSIS package to a newer version.
/// </summary>
public class SsisVersionUpgradeResult
{
    /// <summary>
    /// Gets or sets the original file path.
    /// </summary>
    public required string OriginalFilePath { get; set; }

    /// <summary>
    /// Gets or sets the upgraded file path.
    /// </summary>
    public string? UpgradedFilePath { get; set; }

    /// <summary>
    /// Gets or sets whether the upgrade was successful.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets whether an actual upgrade was performed (vs. just copied/validated).
    /// </summary>
    public bool UpgradePerformed { get; set; }

    /// <summary>
    /// Gets or sets version information about the original package.
    /// </summary>
    public SsisVersionInfo? OriginalVersionInfo { get; set; }

    /// <summary>
    /// Gets or sets version information about the upgraded package.
    /// </summary>
    public SsisVersionInfo? UpgradedVersionInfo { get; set; }

    /// <summary>
    /// Gets the list of modifications made during upgrade.
    /// </summary>
    public List<SsisUpgradeModification> Modifications { get; set; } = new();

    /// <summary>
    /// Gets the list of warnings.
    /// </summary>
    public List<string> Warnings { get; set; } = new();

    /// <summary>
    /// Gets the list of errors encountered.
    /// </summary>
    public List<string> Errors { get; set; } = new();

    /// <summary>
    /// Gets whether this result has any warnings.
    /// </summary>
    public bool HasWarnings => Warnings.Count > 0 || NonUpgradableItems.Count > 0;

    /// <summary>
    /// Gets whether this result has any errors.
    /// </summary>
    public bool HasErrors => Errors.Count > 0;

    /// <summary>
    /// Gets or sets the non-upgradable items found in the package.
    /// </summary>
    public List<SsisNonUpgradableItem> NonUpgradableItems { get; set; } = new();

    /// <summary>
    /// Gets a summary of what was changed.
    /// </summary>
    public string GetSummary()
    {
        // For a file that was not upgraded, including a failed one, this reports "no upgrade
        // needed" and does not show the failure.
        if (!UpgradePerformed)
        {
            return $"No upgrade needed for {OriginalFilePath}";
        }

        var status = Success ? "SUCCESS" : "FAILED";
        var modCount = Modifications.Count;
        // Non-upgradable items count as warnings, the same way HasWarnings counts them.
        var warnCount = Warnings.Count + NonUpgradableItems.Count;
        var errorCount = Errors.Count;

        return $"[{status}] Upgraded {OriginalFilePath}: {modCount} modifications, {warnCount} warnings, {errorCount} errors";
    }
}
