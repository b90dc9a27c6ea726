/*
 * Describes one notebook cell as a NotebookCellsInventory row: its arguments, lines of code, size,
 * support flag and parsing result.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class NotebookCellsInventoryItem : NotebookInventoryItem
{
    public NotebookCellsInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId)
    {
    }
    
    public NotebookCellsInventoryItem() : base()
    {
    }
    
    public static string InventoryName => "NotebookCellsInventory";
    
    public string Arguments { get; init; }

    public int LOC { get; init; }

    public int Size { get; init; }

    public bool SupportedStatus { get; init; }

    public string ParsingResult { get; init; }
    
    public override string[] GetAdditionalColumnsList()
    {
        // These six columns replace the base set, so SessionId, Line and ExecutionId are not
        // written for this inventory. The first header is spelled CellID.
        return ["CellID", "Arguments", "LOC", "Size", "SupportedStatus", "ParsingResult"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        return [GetCellId(), Arguments, LOC.ToString(), Size.ToString(), SupportedStatus.ToString(), ParsingResult];
    }
}
