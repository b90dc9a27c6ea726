namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Single output column descriptor for a Pivot transformation.
/// </summary>
public class PivotOutputColumn
{
    /// <summary>
    /// Role and PivotKeyValue together decide whether this column carries a pivoted value or passes
    /// through; PivotKeyValue may be null.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public string SourceColumnName { get; set; } = string.Empty;
    public string DataType { get; set; } = string.Empty;
    public PivotColumnRole Role { get; set; }
    public string? PivotKeyValue { get; set; }

    /// <summary>
    /// Declared length/precision of the source column; 0 = unknown.
    /// </summary>
    public int Precision { get; set; }

    /// <summary>
    /// Declared scale of the source column; 0 = unknown.
    /// </summary>
    public int Scale { get; set; }
}
