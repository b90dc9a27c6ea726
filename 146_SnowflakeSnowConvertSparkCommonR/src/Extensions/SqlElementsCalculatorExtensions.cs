/*
 * Puts the calculator's SQL usages-by-status rows and a newly generated SQL conversion summary
 * into the report summary.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions;

public static class SqlElementsCalculatorExtensions
{
    public static void StoreCalculationResults(this SqlElementsCalculator calculator, AssessmentReportSummaryInformation summaryInfo)
    {
        summaryInfo.SqlUsagesByStatusTable = calculator.UsagesByStatusTableRowList;
        summaryInfo.SqlConversionSummaryInformation = calculator.GenerateSqlConversionSummaryInformation();
    }
}
