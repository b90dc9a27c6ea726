/*
 * Describes one import found in code as a row of the ImportUsagesInventory, returning 17 headers
 * and 17 values that are paired by position.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class ImportUsagesInventoryItem : ApiInventoryItem
{
    public string SnowparkVersion { get; init; } = string.Empty;

    public ImportUsagesInventoryItem() : base()
    {
    }

    public ImportUsagesInventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line,string executionId
    ) : base(element, projectId, fileId, count, sessionId, line, executionId)
    {
    }

    public static string InventoryName => "ImportUsagesInventory";
    
    public string IsSnowparkAnacondaSupported { get; init; }
    public string ElementPackage { get; init; }
    public string Origin { get; init; }
    /// <summary>
    /// Parses the stored text on every read. bool.Parse accepts True or False in any case, with
    /// surrounding whitespace. It throws on null, on an empty string or on any other text.
    /// </summary>
    public bool IsAnacondaSupported => bool.Parse(IsSnowparkAnacondaSupported);

    /// <summary>
    /// Full name of the element
    /// </summary>
    public string FullName { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        return ["Alias", "Kind", "Line", "PackageName", "IsSnowparkAnacondaSupported", "Automated", "Status", "Statement",
            "SessionId", "SnowConvertCoreVersion", "SnowparkVersion", "ElementPackage",  "CellId", "ExecutionId",
            "Origin", "Technology", "FullName"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Status is the MappingStatus enum name, and CellId is empty when it is 0. The order must
        // follow the header list above.
        return [Alias, Kind, Line, PackageName, IsSnowparkAnacondaSupported, Automated, MappingStatus.ToString(),
            Statement,
            SessionId, SnowConvertCoreVersion, SnowparkVersion, ElementPackage, GetCellId(), ExecutionId, Origin, Technology, FullName];
    }
}
