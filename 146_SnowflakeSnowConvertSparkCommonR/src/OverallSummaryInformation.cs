/*
 * Summary figures kept as display strings; each starts as "-", so a figure never assigned shows a
 * dash rather than empty or null.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class OverallSummaryInformation
{
    public string TotalFiles { get; set; } = "-";
    public string TotalSize { get; set; } = "-";
    public string ConversionSpeed { get; set; } = "-";
    public string ConversionTime { get; set; } = "-";
    public string TotalConversionErrors { get; set; } = "-";
    public string TotalParsingErrors { get; set; } = "-";
    public string TotalWarnings { get; set; } = "-";
    public string TotalLinesOfCode { get; set; } = "-";
    public string TotalSQLFragmentAnalysis { get; set; } = "-";
}
