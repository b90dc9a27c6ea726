/*
 * Describes one row of the DbxElementsInventory. It is built only through the parameterless
 * constructor and its init or set properties, and its 12 headers and 12 values are paired by
 * position.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class DbxElementsInventoryItem : ApiInventoryItem
{
    public DbxElementsInventoryItem() : base()
    {

    }

    public static string InventoryName => "DbxElementsInventory";
    
    public string Supported { get; set; }
    public string Category {  get; set; }
    
    public override string[] GetAdditionalColumnsList()
    {
        return ["Category", "Kind", "Line", "PackageName", "Supported", "Automated", "Status",
            "SessionId", "SnowConvertCoreVersion", "CellId", "ExecutionId", "Technology"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Status is written as the MappingStatus enum name, and CellId is empty when the cell
        // number is 0.
        return [Category, Kind, Line, PackageName, Supported, Automated, MappingStatus.ToString(),
            SessionId, SnowConvertCoreVersion, GetCellId(), ExecutionId, Technology];
    }
}
