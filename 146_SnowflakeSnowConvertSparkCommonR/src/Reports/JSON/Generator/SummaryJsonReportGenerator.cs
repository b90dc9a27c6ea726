/*
 * Produces the summary report as JSON text instead of filling a template. GenerateReportContent
 * ignores the directory path and serializes a flat object built from the summary information
 * passed to the constructor, with one property per key constant. The constants hold the JSON key
 * names, which differ from their C# identifiers in places, so consumers must match the string
 * values.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Generator
{
    public class SummaryJsonReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// The JSON output uses each constant's value, not its identifier: SnowparkReadinessScore
        /// writes the key ReadinesScore, and SparkApiUsages writes SparkUsages.
        /// </summary>
        private const string IsDetailedReport = "IsDetailedReport";
        private const string TotalFiles = "TotalFiles";
        private const string ConversionTime = "ConversionTime";
        private const string TotalLinesOfCode = "TotalLinesOfCode";
        private const string TotalTypes = "TotalTypes";
        private const string SparkApiUsages = "SparkUsages";
        private const string FilesWithSpark = "FilesWithSpark";
        private const string SnowparkReadinessScore = "ReadinesScore";
        private const string PythonReadinessScore = "PythonReadinessScore";
        private const string ScalaReadinessScore = "ScalaReadinessScore";
        private const string SnowConvertVersion = "SnowConvertVersion";
        private const string SnowparkPythonLibraryVersion = "SnowparkPythonLibraryVersion";
        private const string SnowparkPandasLibraryVersion = "SnowparkPandasLibraryVersion";
        private const string SnowparkScalaLibraryVersion = "SnowparkScalaLibraryVersion";
        /// <summary>
        /// The only data source; every property value below is read from it at serialization time.
        /// </summary>
        private readonly AssessmentReportSummaryInformation reportInformation;

        public SummaryJsonReportGenerator(ILogger logger, AssessmentReportSummaryInformation reportInformation)
            : base(logger)
        {
            this.reportInformation = reportInformation;
        }

        /// <summary>
        /// Get-only auto property with no initializer, so it stays null; this generator reads no
        /// template file.
        /// </summary>
        public override string ReportTemplateFileName { get; }

        public override string GenerateReportContent(string templateDirectoryPath)
        {
            // Json.NET's JObject.ToString() with no arguments produces indented JSON.
            return GenerateJsonObject().ToString();
        }

        private JObject GenerateJsonObject()
        {
            // Starts from an empty object. JObject.Add throws if a key is already present, so the
            // constants must stay distinct.
            var jsonResult = JObject.Parse("{}");
            // The flag is added as the string "false", so the JSON holds a quoted string rather
            // than a boolean.
            jsonResult.Add(IsDetailedReport, "false");
            jsonResult.Add(TotalFiles, reportInformation.OverallSummaryInfo.TotalFiles);
            jsonResult.Add(ConversionTime, reportInformation.OverallSummaryInfo.ConversionTime);
            jsonResult.Add(TotalLinesOfCode, reportInformation.OverallSummaryInfo.TotalLinesOfCode);
            // TotalTypes is filled from the count of code files.
            jsonResult.Add(TotalTypes, reportInformation.CodeFilesSummaryInfo.CodeFiles);
            jsonResult.Add(SparkApiUsages, reportInformation.SparkApiIdentifiedUsages.SparkUsages);
            jsonResult.Add(FilesWithSpark, reportInformation.SparkApiIdentifiedUsages.FilesWithSpark);
            // The three readiness entries use the score labels from the conversion summary, not
            // numeric score values.
            jsonResult.Add(SnowparkReadinessScore, reportInformation.SparkAppConversionSummaryInfo.SnowparkReadinessScoreLabel);
            jsonResult.Add(PythonReadinessScore, reportInformation.SparkAppConversionSummaryInfo.PythonReadinessScoreLabel);
            jsonResult.Add(ScalaReadinessScore, reportInformation.SparkAppConversionSummaryInfo.ScalaReadinessScoreLabel);
            jsonResult.Add(SnowConvertVersion, reportInformation.ExecutionSummary.SnowConvertVersion);
            jsonResult.Add(SnowparkPythonLibraryVersion, reportInformation.ExecutionSummary.SnowparkPythonLibraryVersion);
            jsonResult.Add(SnowparkPandasLibraryVersion, reportInformation.ExecutionSummary.SnowparkPandasLibraryVersion);
            jsonResult.Add(SnowparkScalaLibraryVersion, reportInformation.ExecutionSummary.SnowparkScalaLibraryVersion);
            return jsonResult;
        }
    }
}
