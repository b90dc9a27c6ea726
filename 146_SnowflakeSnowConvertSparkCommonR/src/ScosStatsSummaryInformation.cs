/*
 * Holds formatted summary values; every text field shows a dash until set, and the score starts at
 * 0.0.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ScosStatsSummaryInformation
{
    public string IdentifiedSparkUsages { get; set; } = "-";
    public string SupportedSparkUsages { get; set; } = "-";
    public string ReadinessScoreLabel { get; set; } = "-";
    public double? ReadinessScoreValue { get; set; } = 0.0;
    public string PercentageRddUsages { get; set; } = "-";
    public string PercentageMlUsages { get; set; } = "-";
}
