/*
 * File counts and percentages of Spark usage for one group, as init-only nullable strings. Unset
 * values stay null rather than '-'.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class FilesWithSparkUsagesStats : IFilesWithSparkUsagesStats
{
    public string? AllFiles { get; init; }
    public string? FilesWithSpark { get; init; }
    public string? FilesWithSupportedUsages { get; init; }
    public string? FilesWithUnsupportedUsages { get; init; }
    public string? PercentageOfFilesWithSpark { get; init; }
    public string? PercentageOfFilesWithSupportedUsages { get; init; }
    public string? PercentageOfFilesWithUnsupportedUsages { get; init; }
}
