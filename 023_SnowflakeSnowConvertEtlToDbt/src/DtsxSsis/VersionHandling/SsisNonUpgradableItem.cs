namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Describes an SSIS package element that failed the 100% deterministic conversion
/// criteria and cannot be fully upgraded.
/// </summary>
public class SsisNonUpgradableItem
{
    /// <summary>
    /// The type of element (e.g., "Task", "Component", "Event Handler", "Connection Manager", "Package").
    /// </summary>
    public required string ItemType { get; set; }

    /// <summary>
    /// The name of the element.
    /// </summary>
    public required string ItemName { get; set; }

    /// <summary>
    /// Why the element could not be upgraded (e.g., missing attribute, unknown ClassID).
    /// </summary>
    public required string Reason { get; set; }

    /// <summary>
    /// What should be done to upgrade the element.
    /// </summary>
    public string? SuggestedAction { get; set; }

    /// <summary>
    /// The path where this element occurs, e.g. "Sample.dtsx > Control Flow > Flow: Load Dimension > Data Flow > OLE DB Destination".
    /// </summary>
    public string? Location { get; set; }
}
