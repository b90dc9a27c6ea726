/*
 * Holds the file counts and percentages for one bucket of files; every value, counts included, is
 * a string and can be set only during initialization.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public interface IFilesWithSparkUsagesStats
{
    public string AllFiles { get; init; }
    public string FilesWithSpark { get; init; }
    public string FilesWithSupportedUsages { get; init; }
    public string FilesWithUnsupportedUsages { get; init; }
    public string PercentageOfFilesWithSpark { get; init; }
    public string PercentageOfFilesWithSupportedUsages { get; init; }
    public string PercentageOfFilesWithUnsupportedUsages { get; init; }
}
