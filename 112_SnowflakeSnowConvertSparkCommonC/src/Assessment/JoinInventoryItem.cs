/*
 * Describes one join found in code as a JoinsInventory row, with self-join and alias flags and the
 * join kind.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class JoinInventoryItem : NotebookInventoryItem
{
    public JoinInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId) {}

    public JoinInventoryItem() : base() {}

    public static string InventoryName => "JoinsInventory";
    public bool IsSelfJoin { get; init; }
    public bool HasLeftAlias { get; init; }
    public bool HasRightAlias { get; init; }
    public JoinType Kind { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        return ["IsSelfJoin", "HasLeftAlias", "HasRightAlias", "Line", "Kind", "SessionId", "CellId", "ExecutionId"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Flags come out as True or False, Kind as its enum name, and CellId as empty when it is
        // 0. The order follows the header list above.
        return [IsSelfJoin.ToString(), HasLeftAlias.ToString(), HasRightAlias.ToString(), Line, Kind.ToString(), SessionId, GetCellId(), ExecutionId];
    }
}
