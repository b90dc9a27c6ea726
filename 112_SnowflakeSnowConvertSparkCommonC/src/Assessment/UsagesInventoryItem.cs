
/*
 * Has the same row shape as ThirdPartyUsagesInventoryItem under the UsagesInventory name. Its
 * constructors leave Alias, Kind, PackageName and Statement unset, so they stay null unless an
 * initializer sets them.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class UsagesInventoryItem : NotebookInventoryItem, IUsagesInventoryItem
{
    /// <summary>
    /// Defaults to empty but is not among this type's exported columns.
    /// </summary>
    public string ParametersInfo { get; init; } = string.Empty;

    public UsagesInventoryItem()
    {
    }

    public UsagesInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId)
    {
    }

    public static string InventoryName => "UsagesInventory";

    public string Alias { get; init; }

    public string Kind { get; init; }

    public string PackageName { get; init; }

    public string Statement { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        // Eight columns, matched by position with GetAdditionalColumnValues.
        return new[] { "Alias", "Kind", "Line", "PackageName", "Statement", "SessionId", "CellId", "ExecutionId"};
    }

    public override string[] GetAdditionalColumnValues()
    {
        return new[] { Alias, Kind, Line, PackageName, Statement, SessionId, GetCellId(), ExecutionId };
    }
}
