/*
 * Describes a package used by code as a PackagesInventory row. It reuses the 15-column layout of
 * the usage inventories.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class PackagesInventoryItem : ApiInventoryItem
{
    public PackagesInventoryItem() : base()
    {
    }
    
    public PackagesInventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line, string executionId
    ) : base(element, projectId,fileId,count,sessionId, line,executionId)
    {
    }

    public static string InventoryName => "PackagesInventory";

    public override string[] GetAdditionalColumnsList()
    {
        return ["Alias", "Kind", "Line", "PackageName", "Supported", "Automated", "Status", "Statement",
            "SessionId", "SnowConvertCoreVersion", "SnowparkVersion", "CellId", "ExecutionId", "ParametersInfo", "Technology"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // This type has no Supported or SnowparkVersion property of its own. The Supported slot is
        // therefore filled with null and the SnowparkVersion slot with an empty string, which
        // keeps the 15 values aligned with the 15 headers.
        return [Alias, Kind, Line, PackageName, null, Automated, MappingStatus.ToString(), Statement,
            SessionId,
            SnowConvertCoreVersion, String.Empty,  GetCellId(), ExecutionId, ParametersInfo, Technology];
    }
}
