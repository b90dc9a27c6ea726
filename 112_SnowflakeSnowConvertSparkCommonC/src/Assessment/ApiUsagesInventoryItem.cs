/*
 * Builds one row of the SparkUsagesInventory. The header list and the value list are parallel
 * arrays: the header at position i labels the value at position i, and each array holds 17
 * entries.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class ApiUsagesInventoryItem : ApiInventoryItem, IApiUsagesInventoryItem
{
    public string SnowparkVersion { get; init; } = string.Empty;

    public ApiUsagesInventoryItem() : base()
    {
    }

    public ApiUsagesInventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line, string executionId
    ) : base(element, projectId,fileId,count,sessionId, line,executionId)
    {
    }

    public static string InventoryName => "SparkUsagesInventory";

    public string Supported { get; init; }
    public string IsScosSupported { get; init; }
    public string IsScosToolSupported { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        return ["Alias", "Kind", "Line", "PackageName", "Supported", "Automated", "Status", "Statement",
            "SessionId", "SnowConvertCoreVersion", "SnowparkVersion", "CellId", "ExecutionId", "ParametersInfo", "Technology", "IsSnowparkConnectSupported", "IsSnowparkConnectToolSupported"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Status is the MappingStatus enum name, and GetCellId gives an empty CellId when the cell
        // is 0. The last two headers, IsSnowparkConnectSupported and
        // IsSnowparkConnectToolSupported, carry IsScosSupported and IsScosToolSupported.
        // Reordering either array breaks this pairing.
        return [Alias, Kind, Line, PackageName, Supported, Automated, MappingStatus.ToString(), Statement,
            SessionId,
            SnowConvertCoreVersion, SnowparkVersion,  GetCellId(), ExecutionId, ParametersInfo,
            Technology, IsScosSupported, IsScosToolSupported];
    }
}
