namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Represents a single column definition from an SSIS flat file connection manager.
/// </summary>
public class FlatFileColumnDefinition
{
    /// <summary>
    /// Every value is kept as text, exactly as the flat-file connection manager stores it, and
    /// numbers are not parsed here.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    public string DtsDataType { get; set; } = "129"; // Default to string type

    /// <summary>
    /// Defaults to "50" when the column has no width.
    /// </summary>
    public string MaximumWidth { get; set; } = "50";

    public string ColumnWidth { get; set; } = string.Empty;

    public string ColumnType { get; set; } = string.Empty;

    public string DataPrecision { get; set; } = string.Empty;

    public string DataScale { get; set; } = string.Empty;

    public string ColumnDelimiter { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to true, so a column is text-qualified unless the source states otherwise.
    /// </summary>
    public bool IsTextQualified { get; set; } = true;
}
