/*
 * Text values for the Spark usage summary; every field shows a dash until it is assigned.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SparkApiIdentifiedUsages
{
    public string TotalFiles { get; set; } = "-";
    public string FilesWithSpark { get; set; } = "-";
    public string FilesWithSparkPercentage { get; set; } = "-";
    public string SparkUsages { get; set; } = "-";
    public string TotalFilesWIthSparkUsages { get; set; } = "-";
}
