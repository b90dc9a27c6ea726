/*
 * Describes one read or write call found in code as a row of the IOFilesInventory. It records
 * whether the path is literal, the format and format type, the access mode, support and option
 * text, flattened into ten parallel header and value strings.
 */
using SparkEnums = Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using SparkReplacer= Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class IOFilesInventoryItem : NotebookInventoryItem
{
    /// <summary>
    /// Matches the ten entries that both column methods return, so it must change together with
    /// them.
    /// </summary>
    public const int TotalAttributesCount = 10;

    public IOFilesInventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId) {}

    public IOFilesInventoryItem() : base() {}

    public static string InventoryName => "IOFilesInventory";
    public bool IsLiteral { get; init; }
    public SparkReplacer.ReaderWriterFormat Format { get; init; }
    public ReaderWriterFormatType FormatType { get; init; }
    public AccessMode Mode { get; init; }
    public bool Supported  { get; init; }
    /// <summary>
    /// Option and settings for Reading and Writing operations
    /// Sample:
    /// for reading operations: "options({"inferSchema": "true"}) with value: { "inferSchema": "true" }
    /// for writing operations: "option("path","/tmp/data/nyctaxi.parquet" with value: { "path": "/tmp/data/nyctaxi.parquet" }
    /// </summary>
    public string OptionSettings { get; init; }
    public override string[] GetAdditionalColumnsList()
    {
        return ["IsLiteral", "Format", "FormatType", "Mode", "Supported", "Line", "SessionId", "OptionSettings", "CellId", "ExecutionId"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Booleans and enums become their ToString text, such as True or the enum member name. A
        // null OptionSettings is written as an empty string, and a CellId of 0 comes out empty.
        return [IsLiteral.ToString(), Format.ToString(), FormatType.ToString(), Mode.ToString(), Supported.ToString(), Line, SessionId, OptionSettings??string.Empty, GetCellId(), ExecutionId];
    }
}
