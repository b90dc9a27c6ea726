/*
 * Converts the parsing statistics from a ParsingStatsCalculator into strings in the summary's
 * parsing section. GetParsingStats is called once and its counts and score are each written with
 * the invariant culture. A fractional score therefore keeps a period as its decimal separator
 * whatever the machine's locale.
 */
using System.Globalization;
using Snowflake.SnowConvert.SparkCommon.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions;

public static class ParsingStatsCalculatorExtensions
{
    public static void StoreCalculationResults(this ParsingStatsCalculator parsingStatsCalculator, AssessmentReportSummaryInformation assessmentReportSummaryInformation)
    {
        var parsingStats = parsingStatsCalculator.GetParsingStats();
        assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ProcessedCodeFiles = parsingStats.ProcessedCodeFiles.ToString(CultureInfo.InvariantCulture);
        assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ProcessedNotebookFiles = parsingStats.ProcessedNotebookFiles.ToString(CultureInfo.InvariantCulture);
        assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ProcessedCodeFilesWithParsingErrors = parsingStats.ProcessedCodeFilesWithParsingErrors.ToString(CultureInfo.InvariantCulture);
        assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ProcessedNotebookFilesWithParsingErrors = parsingStats.ProcessedNotebookFilesWithParsingErrors.ToString(CultureInfo.InvariantCulture);
        assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ParsingScore = parsingStats.ParsingScore.ToString(CultureInfo.InvariantCulture);
    }
}
