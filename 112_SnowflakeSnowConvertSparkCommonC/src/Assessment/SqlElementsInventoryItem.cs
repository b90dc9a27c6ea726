/*
 * Describes one SQL element found inside a database API call as a row of the SqlElementsInventory.
 * The long constructor takes the element plus optional position, flavor, root and top-level
 * context, conversion status, category, warning and object-reference data; every argument except
 * the element has a default. It passes a count of 1 and the line number as text to the base and
 * stores the rest in init properties. GetAdditionalColumnValues then flattens these into 16
 * strings, paired by position with the headers.
 */
using SparkEnums = Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// SQL elements that are wrapped within a database API element 
/// </summary>
public class SqlElementsInventoryItem : InventoryItem
{
    public SqlElementsInventoryItem() : base() {}
    
    /// <summary>
    /// The defaults give zero positions, the Databricks flavor, None for status and category, and
    /// null for the text fields. With only the element given, Line becomes "0" and Count is 1.
    /// </summary>
    public SqlElementsInventoryItem(string element,
                                    string projectId = null,
                                    string fileId = null,
                                    int notebookCellId = 0,
                                    int lineNumber = 0,
                                    int columnNumber = 0,
                                    string sessionId = null,
                                    string executionId = null,
                                    SparkEnums.SqlFlavor sqlFlavor = SparkEnums.SqlFlavor.Databricks,
                                    string rootFullName = null,
                                    int rootLineNumber = 0,
                                    int rootColumnNumber = 0,
                                    string topLevelFullName = null,
                                    int topLevelLineNumber = 0,
                                    int topLevelColumnNumber = 0,
                                    SparkEnums.SqlConversionStatus conversionStatus = SparkEnums.SqlConversionStatus.None,
                                    SparkEnums.SqlCategory category = SparkEnums.SqlCategory.None,
                                    string ewi = null,
                                    string objectReference = null)
        : base(element, projectId,fileId, 1, sessionId, lineNumber.ToString(), executionId)
    {
        NotebookCellId = notebookCellId;
        Column = columnNumber;
        SqlFlavor = sqlFlavor;
        RootFullName = rootFullName;
        RootLine = rootLineNumber;
        RootColumn = rootColumnNumber;
        TopLevelFullName = topLevelFullName;
        TopLevelLine = topLevelLineNumber;
        TopLevelColumn = topLevelColumnNumber;
        ConversionStatus = conversionStatus;
        Category = category;
        Ewi = ewi;
        ObjectReference = objectReference;
    }
    
    public static string InventoryName => "SqlElementsInventory";
    public int NotebookCellId { get; init; }
    public int Column { get; init; }
    public SparkEnums.SqlFlavor SqlFlavor { get; init; }
    public string RootFullName { get; init; }
    public int RootLine { get; init; }
    public int RootColumn { get; init; }
    
    public string TopLevelFullName { get; init; }
    public int TopLevelLine { get; init; }
    public int TopLevelColumn { get; init; }
    public SparkEnums.SqlConversionStatus ConversionStatus { get; init; }
    public SparkEnums.SqlCategory Category { get; init; }
    /// <summary>
    /// Warning text, written under the EWI header.
    /// </summary>
    public string Ewi { get; init; }
    public string ObjectReference { get; init; }

    public override string[] GetAdditionalColumnsList()
    {
        return ["NotebookCellId", "Line", "Column", "SessionId", "ExecutionId", "SqlFlavor", "RootFullName",
            "RootLine", "RootColumn", "TopLevelFullName", "TopLevelLine", "TopLevelColumn", "ConversionStatus",
            "Category", "EWI", "ObjectReference"];
    }

    public override string[] GetAdditionalColumnValues()
    {
        // Numbers and enums become decimal text and member names. NotebookCellId 0 is written as
        // "0", not as empty the way GetCellId does it in the notebook rows. A null RootFullName,
        // TopLevelFullName, Ewi or ObjectReference stays null in the array.
        return [NotebookCellId.ToString(), Line, Column.ToString(), SessionId, ExecutionId, SqlFlavor.ToString(), RootFullName,
            RootLine.ToString(), RootColumn.ToString(), TopLevelFullName, TopLevelLine.ToString(), TopLevelColumn.ToString(), ConversionStatus.ToString(), Category.ToString(), Ewi, ObjectReference];
    }
}
