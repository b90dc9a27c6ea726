/*
 * SQL conversion summary; the score value defaults to null and its label to "N/A**".
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SqlConversionSummaryInformation
{
    public string ReadinessScoreLabel { get; set; } = "N/A**";
    public double? ReadinessScoreValue { get; set; }
    public string TotalConvertedLinesOfCode { get; set; } = "-";
    public string TotalLinesOfCode { get; set; } = "-";
}
