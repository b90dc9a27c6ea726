/*
 * Copies third-party import figures from a calculator into the report summary's third-party
 * libraries section: the indicator score label and value, and the total and supported import
 * counts. GetThirdPartyImportsInformation is called once, and all four fields come from that
 * single result.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions
{
    public static class ThirdPartyImportUsagesCalculatorExtensions
    {
        public static void StoreCalculationResults(this IThirdPartyImportUsagesCalculator calculator, AssessmentReportSummaryInformation summaryInfo)
        {
            StoreThirdPartyImports(calculator, summaryInfo);
        }

        private static void StoreThirdPartyImports(IThirdPartyImportUsagesCalculator calculator,
            AssessmentReportSummaryInformation summaryInfo)
        {
            var importsInformation = calculator.GetThirdPartyImportsInformation();
            
            // The fields are set on the summary's existing section object, so a null
            // ThirdPartyLibrariesSummaryInformation throws here.
            summaryInfo.ThirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreLabel = importsInformation.ThirdPartyLibraryIndicatorScoreLabel;
            summaryInfo.ThirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreValue = importsInformation.ThirdPartyLibraryIndicatorScoreValue;
            summaryInfo.ThirdPartyLibrariesSummaryInformation.TotalThirdPartyLibraryImports = importsInformation.TotalThirdPartyLibraryImports;
            summaryInfo.ThirdPartyLibrariesSummaryInformation.SupportedThirdPartyLibraryImports = importsInformation.SupportedThirdPartyLibraryImports;
         }
    }
}
