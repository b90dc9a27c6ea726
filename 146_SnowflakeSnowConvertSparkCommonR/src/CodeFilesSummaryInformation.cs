/*
 * Code-file counts and percentages for the report, kept as preformatted strings that each start as
 * the '-' placeholder until a value is assigned.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class CodeFilesSummaryInformation
{
    public string TotalFiles { get; set; } = "-";
    public string ImportCallsCount { get; set; } = "-";
    public string CodeFiles { get; set; } = "-";
    public string CodeFilesPercentage { get; set; } = "-";
    public string OtherFiles { get; set; } = "-";
    public string OtherFilesPercentage { get; set; } = "-";
    public string ProjectFiles { get; set; } = "-";
    public string CodeFilesWithSparkUsages { get; set; } = "-";
    public string CodeFilesWithEmbeddedSQL { get; set; } = "-";
}
