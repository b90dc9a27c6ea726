/*
 * Names a size bucket and its exclusive upper line limit; -1 means unbounded.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class SizingRange(string abbreviation, int limit)
{
    public string Abbreviation { get; set; } = abbreviation;
    public int Limit { get; set; } = limit;
}
