/*
 * One sizing table line: bucket abbreviation or "T", file count and formatted percentage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class SizingTableRow(string abbreviation, int count, string percentage)
{
    public string Abbreviation { get; set; } = abbreviation;
    public int Count { get; set; } = count;
    public string Percentage { get; set; } = percentage;
}
