namespace Miberia.Snow.SSISInventory.Models;

/// <summary>
/// Describes the properties of an SSIS data flow column.
/// </summary>
public class DataFlowColumnDetail
{
    /// <summary>
    /// The name of the column.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// The refId of the column.
    /// </summary>
    public string RefId { get; set; }
    
    /// <summary>
    /// The id of the column.
    /// </summary>
    public string LineageId { get; set; }
    
    /// <summary>
    /// The data type of the column.
    /// </summary>
    public string DataType { get; set; }
    
    /// <summary>
    /// The length of the column.
    /// </summary>
    public int Length { get; set; }
    
    /// <summary>
    /// The precision of the column.
    /// </summary>
    public int Precision { get; set; }
    
    /// <summary>
    /// The scale of the column.
    /// </summary>
    public int Scale { get; set; }

    /// <summary>
    /// The id of the external metadata column.
    /// </summary>
    public string ExternalMetadataColumnId { get; set; }
    
    /// <summary>
    /// The components on the input and output side of the column.
    /// </summary>
    public DataFlowComponent InputComponent { get; set; }
    /// <summary>
    /// Both InputComponent and OutputComponent can be null when a side is unknown; this holds
    /// unless the code that builds them always sets them.
    /// </summary>
    public DataFlowComponent OutputComponent { get; set; }
    
    /// <summary>
    /// The transformation expression for this column. Expression is added for derived columns only.
    /// If expression uses other columns that are part of the same transform, such as A + B, for
    /// derived column C, expression will be constructed such as SourceTable.A + SourceTable.B.
    /// Table and column names can be replaced using SSIS to SQL syntax conversion.
    /// </summary>
    public string TransformationExpression { get; set; }
    
    /// <summary>
    /// The column name in case column is part of a transform. For example, in a transform <value type="int">B=A+100</value>,
    /// for derived column B the SourceInputColumnLineageId represents column A. We need to keep track of both A and A+100
    /// in this case. There could be cases where multiple input columns are present for complex expressions like B=ABS(A)+RAND(100)
    /// </summary>
    public string SourceInputColumnLineageId { get; set; }
}
