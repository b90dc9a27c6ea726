namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Describes a specific upgrade transformation applied to an SSIS file.
/// </summary>
public class SsisUpgradeModification
{
    /// <summary>
    /// Gets or sets the type of modification.
    /// </summary>
    public SsisUpgradeModificationType Type { get; set; }

    /// <summary>
    /// Gets or sets a human-readable description of the modification.
    /// </summary>
    public required string Description { get; set; }

    /// <summary>
    /// Gets or sets the original value (before upgrade).
    /// </summary>
    public string? OriginalValue { get; set; }

    /// <summary>
    /// Gets or sets the new value (after upgrade).
    /// </summary>
    public string? NewValue { get; set; }

    /// <summary>
    /// Gets or sets the location within the file where the modification was made.
    /// </summary>
    public string? Location { get; set; }
}
