/*
 * Keeps one named inventory: entries are written through an ICodeModelWriter and read back through
 * an ICodeModelReader. The constructor registers the inventory with the writer and creates a .pam
 * file that holds the comma-joined column header. AddItem then adds entries, each with count 1,
 * and keeps a thread-safe running total. GetInventory returns nothing while the total is zero;
 * otherwise it disposes the writer before reading the entries.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

public class InventoryStorage<TInventoryItem> : IInventoryStorage<TInventoryItem> where TInventoryItem : class, IInventoryItem, new()
{
    public InventoryStorage(string inventoryName, ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader)
    {
        CodeModelWriter = codeModelWriter;
        CodeModelReader = codeModelReader;
        InventoryName = inventoryName;
        InitInventory();
    }

    /// <summary>
    /// Changed only through Interlocked.Increment, so concurrent AddItem calls do not lose counts.
    /// </summary>
    private int inventoryCount;

    public int InventoryCount => inventoryCount;
    public ICodeModelReader CodeModelReader { get; }
    public ICodeModelWriter CodeModelWriter { get; }
    public string InventoryName { get; }

    public void AddItem(TInventoryItem item)
    {
        var additionalColumns = item.GetAdditionalColumnValues();
        CodeModelWriter.AddInventoryEntry(InventoryName, item.Element, item.ProjectId, item.FileId, 1, additionalColumns);
        IncrementInventoryCount();
    }

    /// <summary>
    /// Records a file with the writer but leaves InventoryCount unchanged, so by itself it never
    /// makes GetInventory return entries.
    /// </summary>
    public void AddItemFile(UsagesInventoryFileItem item)
    {
        CodeModelWriter.AddFile(
            filePath: item.FilePath,
            technology: item.Technology,
            fileKind: item.FileKind,
            binaryKind: item.BinaryKind,
            bytes: item.Bytes);
    }

    public IEnumerable<Miberia.Common.Contracts.AssessmentModel.Models.InventoryEntry> GetInventory()
    {
        if (InventoryCount is 0)
            return Array.Empty<Miberia.Common.Contracts.AssessmentModel.Models.InventoryEntry>();
        // this is here because we need to flush the html file,
        // currently the dispose method is the only available method to do it,
        // so for performance, we only dispose until this method is called.
        CodeModelWriter.Dispose();
        return CodeModelReader.ReadInventory(InventoryName);
    }

    private void IncrementInventoryCount()
    {
        Interlocked.Increment(ref inventoryCount);
    }

    private void InitInventory()
    {
        try
        {
            var additionalColumns = new TInventoryItem().GetAdditionalColumnsList();
            var allColumns = new[] { "Element", "ProjectId", "FileId", "Count" }.Concat(additionalColumns).ToArray();
            CodeModelWriter.AddInventory(InventoryName, additionalColumns);
            // The Inventories folder under the writer's path is created when it does not exist
            // yet.
            var target = Path.Combine(CodeModelWriter.Path, "Inventories");
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }
            // The header lists the four fixed columns and then the item-specific ones; additional
            // columns Name and Kind give "Element,ProjectId,FileId,Count,Name,Kind".
            FilesHelper.CreateFile(Path.Combine(target, InventoryName + ".pam"), string.Join(",", allColumns));
        }
        catch
        {
            // Any failure while setting up the inventory is passed on to the caller, so the
            // constructor throws from this step.
            Console.WriteLine();
            throw;
        }
    }
}
