using SparkEnums= Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Class used to hold information used to fill the InputFilesInventory 
/// </summary>
public class FileInventoryItem : InventoryItem
{
    /// <summary>
    /// A file row always has count 1 and an empty line.
    /// </summary>
    public FileInventoryItem(string element,
        string projectId,
        string fileId,
        string sessionId, string executionId) : base(element, projectId, fileId, 1, sessionId, String.Empty, executionId)
    {
    }

    /// <summary>
    /// A file row read back from the assessment model, which keeps no session or execution.
    /// </summary>
    public FileInventoryItem(string element, string projectId, string fileId, string originFilePath)
        : base(element, projectId, fileId, 1, String.Empty, String.Empty, String.Empty)
    {
        OriginFilePath = originFilePath;
    }

    public FileInventoryItem() : base()
    {
    }

    public static string InventoryName => "InputFilesInventory";
    
    /// <summary>
    /// File extension
    /// </summary>
    public string Extension { get; init; }

    /// <summary>
    /// Source technology
    /// </summary>
    public SparkEnums.Technology Technology { get; init; }

    /// <summary>
    /// File size
    /// </summary>
    public string Bytes { get; init; }

    /// <summary>
    /// Character count
    /// </summary>
    public string CharacterLenght { get; init; }

    /// <summary>
    /// Lines of code of file
    /// </summary>
    public string LinesOfCode { get; init; }

    /// <summary>
    /// File parsing results
    /// </summary>
    public SparkEnums.ParseResult ParseResult { get; init; }

    /// <summary>
    /// Whether the file is ignored
    /// </summary>
    public bool Ignored { get; init; }
    
    /// <summary>
    /// Origin file path for files not coming from dbc
    /// </summary>
    public string OriginFilePath { get; init; }

    /// <summary>
    /// The header is spelled "CharacterLength" while the property is CharacterLenght. Renaming
    /// either changes only one side.
    /// </summary>
    public override string[] GetAdditionalColumnsList()
    {
        return ["SessionId","Extension", "Technology", "Bytes", "CharacterLength",
            "LinesOfCode", "ParseResult", "Ignored", "OriginFilePath"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Enums and the boolean are written through ToString, such as "True" or "False".
        return [SessionId,Extension, Technology.ToString(), Bytes, CharacterLenght,
            LinesOfCode, ParseResult.ToString(), Ignored.ToString(), this.OriginFilePath];
    }
}
