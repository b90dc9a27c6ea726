using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

/// <summary>
/// Reads inventory artifacts already written to disk, the counterpart of the inventory builder.
/// </summary>
public interface IInventoryLoader
{
    /// <summary>
    /// Loads every <c>&lt;procedureId&gt;.inventory.json</c> file under
    /// <paramref name="inventoryDir"/> into a procedure-id-keyed map.
    /// </summary>
    /// <param name="inventoryDir">
    /// Directory containing per-procedure inventory artifacts (output of <c>scai coverage inventory</c>).
    /// </param>
    /// <returns>Map of procedure id → inventory.</returns>
    IReadOnlyDictionary<string, ProcedureInventory> LoadIndex(string inventoryDir);
}
