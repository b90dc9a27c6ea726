namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Defines the contract for an item in the usages inventory.
/// </summary>
public interface IUsagesInventoryItem : INotebookInventoryItem
{
    /// <summary>
    /// Gets the alias of the usage.
    /// </summary>
    public string Alias { get; init; }

    /// <summary>
    /// Gets the kind of the usage.
    /// </summary>
    public string Kind { get; init; }

    /// <summary>
    /// Gets the package name of the usage.
    /// </summary>
    public string PackageName { get; init; }

    /// <summary>
    /// Gets the statement of the usage.
    /// </summary>
    public string Statement { get; init; }
}
