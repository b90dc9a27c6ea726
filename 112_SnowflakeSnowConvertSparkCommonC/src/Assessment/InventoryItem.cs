/*
 * Abstract root of every inventory row. It holds the element, project, file, count and line that
 * all rows share. Its two virtual methods return parallel header and value arrays, which
 * subclasses replace with their own columns.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public abstract class InventoryItem : IInventoryItem
{
    /// <summary>
    /// Empty by default, so the parameterless constructor leaves these as empty text. The other
    /// constructor overwrites them with whatever it is given, including null.
    /// </summary>
    public string SessionId { get; init; } = string.Empty;
    public string ExecutionId { get; init; } = string.Empty;

    protected InventoryItem()
    {
    }

    protected InventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line, string executionId
    )
    {
        Element = element;
        ProjectId = projectId;
        FileId = fileId;
        Count = count;
        SessionId = sessionId;
        Line = line;
        ExecutionId = executionId;
    }

    public string Element { get; init; }
    public string ProjectId { get; init; }
    public string FileId { get; init; }
    public int Count { get; init; }
    public string Line { get; init; }

    public virtual string[] GetAdditionalColumnsList()
    {
        // Default layout, used by subclasses that do not override it; it must stay in the same
        // order as the value array below.
        return ["SessionId", "Line", "ExecutionId"];
    }

    public virtual  string[] GetAdditionalColumnValues()
    {
        return [SessionId, Line, ExecutionId];
    }
}
