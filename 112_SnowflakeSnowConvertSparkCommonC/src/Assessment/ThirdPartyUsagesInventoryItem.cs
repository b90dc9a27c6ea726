
/*
 * Holds one row of the ThirdPartyUsagesInventory. The base class supplies shared fields such as
 * Line, SessionId, ExecutionId and GetCellId. This type adds alias, kind, package, statement and
 * parameter text, and its two overrides return matching column names and values.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class ThirdPartyUsagesInventoryItem : NotebookInventoryItem, IUsagesInventoryItem
{
    public string ParametersInfo { get; init; } = string.Empty;

    public ThirdPartyUsagesInventoryItem()
    {
        // These properties have no initializer, so both constructors default them to empty
        // strings.
        Alias = string.Empty;
        Kind = string.Empty;
        PackageName = string.Empty;
        Statement = string.Empty;
    }

    public ThirdPartyUsagesInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId, string parametersInfo) : base(element, projectId, fileId, count, sessionId, line, executionId)
    {
        Alias = string.Empty;
        Kind = string.Empty;
        PackageName = string.Empty;
        Statement = string.Empty;
        // A null argument falls back to empty, matching what the parameterless constructor leaves.
        ParametersInfo = parametersInfo ?? string.Empty;
    }

    public static string InventoryName => "ThirdPartyUsagesInventory";

    public string Alias { get; init; }

    public string Kind { get; init; }

    public string PackageName { get; init; }

    public string Statement { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        // Order must match GetAdditionalColumnValues index for index, and ParametersInfo is the
        // ninth column.
        return new[] { "Alias", "Kind", "Line", "PackageName", "Statement", "SessionId", "CellId", "ExecutionId", "ParametersInfo" };
    }

    public override string[] GetAdditionalColumnValues()
    {
        return new[] { Alias, Kind, Line, PackageName, Statement, SessionId, GetCellId(), ExecutionId, ParametersInfo };
    }
}
