/*
 * Mutable data holder that pairs a short label with an integer limit for one language; it computes
 * nothing.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class NotebookSizingRange(string abbreviation, int limit, Language language)
{
    public string Abbreviation { get; set; } = abbreviation;
    public int Limit { get; set; } = limit;
    public Language Language { get; set; } = language;
}
