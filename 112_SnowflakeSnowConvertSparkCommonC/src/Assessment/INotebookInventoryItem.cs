namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Defines the contract for an inventory item located in a notebook cell.
/// </summary>
public interface INotebookInventoryItem : IInventoryItem
{
    /// <summary>
    /// Gets the id of the cell.
    /// </summary>
    public int CellId { get; init; }

    /// <summary>
    /// Gets the id of the cell as text.
    /// </summary>
    /// <returns>The cell id.</returns>
    public string GetCellId();
}
