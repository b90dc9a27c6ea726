/*
 * Carries the report's issue totals as preformatted strings, together with the list of unique
 * issue rows; it has no logic of its own.
 */
using Snowflake.SnowConvert.SparkCommon.Reports;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class IssuesStats
    {
        public string TotalConversionErrors { get; set; }
        public string TotalParsingErrors { get; set; }
        public string TotalUniqueConversionErrors { get; set; }
        public string TotalUniqueParsingErrors { get; set; }
        public string TotalUniqueWarnings { get; set; }
        public string TotalWarnings { get; set; }

        public IList<UniqueIssueTableRow> UniqueIssues { get; set; }
    }
}
