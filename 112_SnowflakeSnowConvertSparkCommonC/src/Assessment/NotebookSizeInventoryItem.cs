/*
 * Describes a NotebookSizeInventory row that counts Python, Scala and SQL lines of code. It
 * derives directly from InventoryItem, so it has no cell number.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class NotebookSizeInventoryItem : InventoryItem
{
    public NotebookSizeInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId) {}

    public NotebookSizeInventoryItem() : base() {}
    
    public static string InventoryName => "NotebookSizeInventory";
    
    public int PythonLOC { get; init; }
    
    public int ScalaLOC { get; init; }
    
    public int SqlLOC { get; init; }
    
    public override string[] GetAdditionalColumnsList()
    {
        return ["PythonLOC", "ScalaLOC",  "SqlLOC", "Line",  "SessionId", "ExecutionId"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Counts are written as decimal text (for example, 120 becomes "120"), followed by the
        // base Line, SessionId and ExecutionId.
        return [PythonLOC.ToString(),ScalaLOC.ToString(),SqlLOC.ToString(),Line,  SessionId, ExecutionId];
    }
}
