/*
 * Copies the import calculator's total call count, as text, and its per-import table rows into the
 * assessment summary.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions;

public static class ImportUsagesCalculatorExtensions
{
    public static void StoreCalculationResults(this ImportUsagesCalculator calculator, AssessmentReportSummaryInformation summaryInfo)
    {
        summaryInfo.CodeFilesSummaryInfo.ImportCallsCount = calculator.TotalImportCalls.ToString();
        summaryInfo.ImportCallSummaryTable = calculator.ImportCallsTableRowList;
    }
}
