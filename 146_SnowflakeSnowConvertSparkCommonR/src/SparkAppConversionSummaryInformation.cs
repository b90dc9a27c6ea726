/*
 * Collects readiness and conversion results for the report, each score as a text label next to a
 * nullable number. Labels and usage fields start as a dash and numbers at 0.0, so an unfilled
 * summary still renders.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SparkAppConversionSummaryInformation
{
    public string SnowparkReadinessScoreLabel { get; set; } = "-";
    public double? SnowparkReadinessScoreValue { get; set; } = 0.0;
    public string PythonReadinessScoreLabel { get; set; } = "-";
    public double? PythonReadinessScoreValue { get; set; } = 0.0;
    public string ScalaReadinessScoreLabel { get; set; } = "-";
    public double? ScalaReadinessScoreValue { get; set; } = 0.0;
    public string ConversionScoreLabel { get; set; } = "-";
    public double? ConversionScoreValue { get; set; } = 0.0;
    public string ReadinessScoreMarginErrorLabel { get; set; } = "-";
    public double? ReadinessScoreMarginErrorValue { get; set; } = 0.0;
    public string IdentifiedUsages { get; set; } = "-";
    public string ConvertedUsages { get; set; } = "-";
    public string FullyConvertedUsages { get; set; } = "-";
    public string SuccessConvertedPercentage { get; set; } = "-";
    public string PartiallyConvertedPercentage { get; set; } = "-";
    /// <summary>
    /// Unlike the other text fields, the remarks default to an empty string rather than a dash.
    /// </summary>
    public string ReadinessAndConversionScoreRemarks { get; set; } = string.Empty;
}
