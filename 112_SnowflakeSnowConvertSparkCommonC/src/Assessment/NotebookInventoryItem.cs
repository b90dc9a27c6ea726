/*
 * Abstract base for rows tied to a notebook cell, adding the cell number and its text form for
 * output.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public abstract class NotebookInventoryItem : InventoryItem, INotebookInventoryItem
{
    protected NotebookInventoryItem() : base() {}
    
    protected NotebookInventoryItem(string element, 
        string projectId, 
        string fileId, 
        int count, 
        string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId)
    {
    }
    
    public int CellId { get; init; }

    public string GetCellId()
    {
        // A value of 0 marks "no cell" and gives an empty string. For example, CellId 4 gives "4".
        return CellId != 0 ? CellId.ToString() : string.Empty;
    }
}
