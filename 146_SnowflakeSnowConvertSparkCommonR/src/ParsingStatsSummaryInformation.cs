/*
 * Holds parsing statistics as display strings. Each value defaults to "-", so any value that is
 * never set shows as a dash.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class ParsingStatsSummaryInformation
    {
        public string ProcessedCodeFiles { get; set; } = "-";

        public string ProcessedNotebookFiles { get; set; } = "-";

        public string ProcessedCodeFilesWithParsingErrors { get; set; } = "-";

        public string ProcessedNotebookFilesWithParsingErrors { get; set; } = "-";

        public string ParsingScore { get; set; } = "-";
    }
}
