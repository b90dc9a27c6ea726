/*
 * Holds the totals and unique-issue rows filled in by IssuesCalculator.ComputeIssuesStats, with
 * the counts stored as display strings.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class IssuesStats
    {
        public string? TotalConversionErrors { get; set; }
        public string? TotalParsingErrors { get; set; }
        public string? TotalUniqueConversionErrors { get; set; }
        public string? TotalUniqueParsingErrors { get; set; }
        public string? TotalUniqueWarnings { get; set; }
        public string? TotalWarnings { get; set; }
        public IList<UniqueIssueTableRow>? UniqueIssues { get; set; }
    }
}
