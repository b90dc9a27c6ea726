/*
 * Describes one SQL string passed to a library call as a row of the SqlEmbeddedUsageInventory. It
 * records whether the string holds literals, variables, functions or interpolation, how parsing
 * went, and where the string sits. The optional-argument constructor sends a count of 1 and the
 * line number as text to the base, then sets the remaining fields, including the inherited CellId.
 */
using SparkEnums = Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class SqlEmbeddedUsageInventoryItem : NotebookInventoryItem
{
    public SqlEmbeddedUsageInventoryItem() : base() {}
    
    public SqlEmbeddedUsageInventoryItem(string element,
                                    string projectId = null,
                                    string fileId = null,
                                    string executionId = null,
                                    string libraryName = null,
                                    bool hasLiteral = false,
                                    bool hasVariable = false,
                                    bool hasFunction = false,
                                    SparkEnums.SqlParsingStatus parsingStatus = SparkEnums.SqlParsingStatus.Failed,
                                    bool hasInterpolation = false,
                                    int cellId = 0,
                                    int lineNumber = 0,
                                    int columnNumber = 0,
                                    string sessionId = null)
        : base(element, projectId,fileId, 1, sessionId, lineNumber.ToString(), executionId)
    {
        LibraryName = libraryName;
        HasLiteral = hasLiteral;
        HasVariable = hasVariable;
        HasFunction = hasFunction;
        ParsingStatus = parsingStatus;
        HasInterpolation = hasInterpolation;
        CellId = cellId;
        Column = columnNumber;
    }
    
    public static string InventoryName => "SqlEmbeddedUsageInventory";
    public string LibraryName { get; init; }
    public bool HasLiteral { get; init; }
    public bool HasVariable { get; init; }
    public bool HasFunction { get; init; }
    public SparkEnums.SqlParsingStatus ParsingStatus { get; init; }
    public bool HasInterpolation { get; init; }
    public int Column { get; init; }
    // An EL argument with a quoted literal and no interpolation (022 SqlEmbeddedCodeCollector).
    public bool IsSingleLiteralStatic { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        return ["ExecutionId", "LibraryName", "HasLiteral", "HasVariable", "HasFunction",
            "ParsingStatus", "HasInterpolation", "CellId", "Line", "Column"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Values start with ExecutionId and hold no SessionId, following the header list. Flags
        // print as True or False, and Column as decimal text.
        return [ExecutionId, LibraryName, HasLiteral.ToString(), HasVariable.ToString(),
             HasFunction.ToString(), ParsingStatus.ToString(), HasInterpolation.ToString(), GetCellId(), Line, Column.ToString()];
    }
}
