/*
 * Describes one pandas API use as a PandasUsagesInventory row. It is built through the
 * parameterless constructor and settable properties, and its version defaults to empty.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class PandasUsagesInventoryItem : ApiInventoryItem
{
    public string PandasVersion { get; set; } = string.Empty;
    
    public PandasUsagesInventoryItem() : base()
    {
    }
    
    public static string InventoryName => "PandasUsagesInventory";
    
    public string Supported { get; set; }
    
    public override string[] GetAdditionalColumnsList()
    {
        return ["Alias", "Kind", "Line", "PackageName", "Supported", "Automated", "Status", "Statement",
            "SessionId", "SnowConvertCoreVersion", "PandasVersion", "CellId", "ExecutionId", "ParametersInfo", "Technology"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // PandasVersion sits in the slot where the Spark usage rows put the Snowpark version.
        // Status is the MappingStatus enum name, and CellId is empty when it is 0.
        return [Alias, Kind, Line, PackageName, Supported, Automated, MappingStatus.ToString(), Statement,
            SessionId,
            SnowConvertCoreVersion, PandasVersion,  GetCellId(), ExecutionId, ParametersInfo, Technology];
    }
}
