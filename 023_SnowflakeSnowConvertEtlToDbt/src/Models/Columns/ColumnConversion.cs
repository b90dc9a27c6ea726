/*
 * Extends a column with source and target naming, typing and row-disposition settings. Target
 * length, precision and scale are strings that default to empty, unlike the inherited integer
 * Precision and Scale, which default to zero.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Columns;

public class ColumnConversion : Column
{
    public string SourceName { get; set; } = string.Empty;

    public string TargetName { get; set; } = string.Empty;

    public string TargetType { get; set; } = string.Empty;

    public string SourceType { get; set; }

    public string TargetLength { get; set; } = string.Empty;

    public string TargetPrecision { get; set; } = string.Empty;

    public string TargetScale { get; set; } = string.Empty;

    public string ErrorRowDisposition { get; set; } = string.Empty;

    public string TruncationRowDisposition { get; set; } = string.Empty;

    public string TargetCodePage { get; set; }
}
