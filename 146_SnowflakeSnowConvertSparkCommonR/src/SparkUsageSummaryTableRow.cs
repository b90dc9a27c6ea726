/*
 * Read-only row of the Spark usage summary table; every column, counts included, is already text.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;


[ExcludeFromCodeCoverage]
public class SparkUsageSummaryTableRow(
    string name,
    string usagesCount,
    string fileCount,
    string percentage
)
{
    public string Name { get; } = name;
    public string UsagesCount { get; } = usagesCount;
    public string FileCount { get; } = fileCount;
    public string Percentage { get; } = percentage;
}
