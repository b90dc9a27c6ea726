using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Defines the methods that an inventory storage class should have.
/// </summary>
/// <typeparam name="TInventoryItem"></typeparam>
public interface IInventoryStorage<in TInventoryItem> where TInventoryItem : class, IInventoryItem
{
    /// <summary>
    /// Gets the number of inventory items stored.
    /// </summary>
    public int InventoryCount { get; }

    /// <summary>
    /// Gets the code model reader.
    /// </summary>
    public ICodeModelReader CodeModelReader { get; }

    /// <summary>
    /// Gets the code model writer.
    /// </summary>
    public ICodeModelWriter CodeModelWriter { get; }

    /// <summary>
    /// Gets the inventory name.
    /// </summary>
    public string InventoryName { get; }

    /// <summary>
    /// Adds an item to the inventory.
    /// </summary>
    /// <param name="item">The item to add.</param>
    public void AddItem(TInventoryItem item);

    /// <summary>
    /// Gets the inventory as an enumerable of entries.
    /// </summary>
    /// <returns>An enumerable of entries.</returns>
    public IEnumerable<InventoryEntry> GetInventory();
}
