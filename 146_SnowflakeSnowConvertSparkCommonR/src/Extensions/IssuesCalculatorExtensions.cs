/*
 * Moves issue statistics from an IssuesCalculator into the assessment summary: the three overall
 * totals, two breakdown rows, and a sorted table of unique issues. StoreCalculationResults sets
 * the totals first and then delegates the table work to StoreIssuesBreakdownTable.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions
{
    public static class IssuesCalculatorExtensions
    {
        public static void StoreCalculationResults(this IssuesCalculator calculator,
            ref AssessmentReportSummaryInformation summaryInfo)
        {
            summaryInfo.OverallSummaryInfo.TotalConversionErrors = calculator.IssuesStats.TotalConversionErrors;
            summaryInfo.OverallSummaryInfo.TotalParsingErrors = calculator.IssuesStats.TotalParsingErrors;
            summaryInfo.OverallSummaryInfo.TotalWarnings = calculator.IssuesStats.TotalWarnings;
            StoreIssuesBreakdownTable(calculator, summaryInfo);
        }

        private static void StoreIssuesBreakdownTable(IssuesCalculator calculator,
            AssessmentReportSummaryInformation summaryInfo)
        {
            // Both rows are appended to IssuesBreakdownTable rather than replacing it, so storing
            // results twice leaves four rows.
            var totalIssuesRow = new IssuesBreakdownTableRow("NumberOfIssues", calculator.IssuesStats.TotalWarnings,
                calculator.IssuesStats.TotalConversionErrors, calculator.IssuesStats.TotalParsingErrors);
            summaryInfo.IssuesBreakdownTable.Add(totalIssuesRow);
            var uniqueIssuesRow = new IssuesBreakdownTableRow("NumberOfUniqueIssues",
                calculator.IssuesStats.TotalUniqueWarnings,
                calculator.IssuesStats.TotalUniqueConversionErrors,
                calculator.IssuesStats.TotalUniqueParsingErrors);
            summaryInfo.IssuesBreakdownTable.Add(uniqueIssuesRow);

            // Most-referenced issues come first; ties are ordered by code and then description, so
            // two issues with 5 references each appear in code order.
            summaryInfo.UniqueIssuesTable = calculator.IssuesStats.UniqueIssues
                .OrderByDescending((row => row.ReferencesQuantity))
                .ThenBy(row => row.IssueInformation.Code)
                .ThenBy(row => row.IssueInformation.Description)
                .ToList();
        }
    }
}
