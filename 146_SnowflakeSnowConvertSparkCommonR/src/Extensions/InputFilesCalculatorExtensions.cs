/*
 * Fills the summary's file-extension table from the calculator's buckets, which LoadData must
 * already have filled or the table holds only a Total row.
 */
using Snowflake.SnowConvert.SparkCommon.Reports.InputFilesCalculator;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions;

public static class InputFilesCalculatorExtensions
{
    public static void StoreCalculationResults(this InputFilesCalculator.InputFilesCalculator calculator, AssessmentReportSummaryInformation summaryInfo)
    {
        summaryInfo.FileExtensionSummaryTable = calculator.GenerateFileExtensionSummaryTable();
    }
}
