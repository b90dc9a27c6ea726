/*
 * Writes a two-line CSV named ExecutionInfo.pam into the directory given to the constructor.
 * GenerateExecutionInfoFile pulls readiness, conversion, parsing, SQL, third-party and SCOS scores
 * and execution details out of the report summary. It formats them into an ExecutionInfo and hands
 * that to GenerateFile. GenerateFile emits the header from ExecutionInfoColumnNames, then one
 * value line in a fixed order.
 */
using System;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Text;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ExecutionInfoFile(string path)
{
    public void GenerateExecutionInfoFile(AssessmentReportSummaryInformation assessmentReportSummaryInformation, string toolVersion, string mappingVersion)
    {
        // The overall, Python and Scala readiness scores fall back to 0, so they are written as
        // "0" rather than "N/A" when absent.
        var readinessScore = assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.SnowparkReadinessScoreValue ?? 0;
        var pythonReadinessScore = assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.PythonReadinessScoreValue ?? 0;
        var scalaReadinessScore = assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.ScalaReadinessScoreValue ?? 0;
        // SQL, third-party and SCOS scores get no fallback here, so a null value reaches
        // FormatScore and is written as "N/A".
        var sqlReadinessScore = assessmentReportSummaryInformation.SqlConversionSummaryInformation.ReadinessScoreValue;
        var conversionScore = assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.ConversionScoreValue ?? 0;
        var marginOfError = assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.ReadinessScoreMarginErrorValue;
        var parsingScore = assessmentReportSummaryInformation.ParsingStatsSummaryInformation.ParsingScore;
        var thirdPartyReadinessScore = assessmentReportSummaryInformation.ThirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreValue;
        var scosReadinessScore = assessmentReportSummaryInformation.ScosStatsSummaryInformation.ReadinessScoreValue;
        // Rounded to two decimals with '.' as separator, e.g. 1.456 becomes "1.46"; a null margin
        // becomes "N/A".
        var marginErrorValue = marginOfError != null ? Math.Round((double)marginOfError, 2).ToString(CultureInfo.InvariantCulture) : "N/A";
        var conversionScoreValue = conversionScore != null ? Math.Round((double)conversionScore, 2).ToString(CultureInfo.InvariantCulture) : "N/A";

        // Scores go through FormatScore, so the decimal point stays '.' whatever the machine
        // culture is.
        var info = new ExecutionInfo()
        {
            ExecutionID = assessmentReportSummaryInformation.ExecutionSummary.ExecutionId,
            ExecutionTimestamp = assessmentReportSummaryInformation.ExecutionSummary.TimeStamp.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture),
            CustomerLicense = assessmentReportSummaryInformation.ExecutionSummary.Customer.License,
            ToolVersion = toolVersion,
            ToolName = "PythonSnowConvert",
            ReadinessScore = FormatScore(readinessScore),
            ScalaReadinessScore = FormatScore(scalaReadinessScore),
            PythonReadinessScore = FormatScore(pythonReadinessScore),
            ThirdPartyReadinessScore = FormatScore(thirdPartyReadinessScore),
            MarginError = marginErrorValue,
            ClientEmail = assessmentReportSummaryInformation.ExecutionSummary.Customer.Email,
            MappingVersion = mappingVersion,
            ConversionScore = conversionScoreValue,
            SessionId = assessmentReportSummaryInformation.ExecutionSummary.SessionId,
            Company = assessmentReportSummaryInformation.ExecutionSummary.Customer.CompanyName,
            ProjectName = assessmentReportSummaryInformation.ExecutionSummary.ProjectName,
            ParsingScore = parsingScore,
            SqlReadinessScore = FormatScore(sqlReadinessScore),
            ScosReadinessScore = FormatScore(scosReadinessScore),
        };

        // The file name is fixed, so each run replaces any earlier ExecutionInfo.pam in that
        // directory.
        var filePath = Path.Combine(path, GetFileName());

        GenerateFile(info, filePath);
    }

    private static void GenerateFile(ExecutionInfo info, string filePath)
    {
        var stringBuilder = new StringBuilder();
        // Values are joined without quoting or escaping, except that company and project name
        // are quoted when they contain a comma, quote or line break.
        stringBuilder.AppendLine(string.Join(",", info.ExecutionInfoColumnNames));
        // This order must match ExecutionInfoColumnNames column for column; adding or moving a
        // field means changing both, or values land under the wrong header.
        object[] valueArray = [info.ExecutionID,
                            info.ExecutionTimestamp,
                            info.CustomerLicense,
                            info.ToolVersion,
                            info.ToolName,
                            info.ReadinessScore,
                            info.PythonReadinessScore,
                            info.ScalaReadinessScore,
                            info.SqlReadinessScore,
                            info.ThirdPartyReadinessScore,
                            info.MarginError,
                            info.ClientEmail,
                            info.MappingVersion,
                            info.ConversionScore,
                            info.SessionId,
                            Assessment.ExecutionInfo.QuoteCsvValue(info.Company),
                            Assessment.ExecutionInfo.QuoteCsvValue(info.ProjectName),
                            info.ParsingScore,
                            info.ScosReadinessScore,];

        // Each element is written through its string form, and a null element becomes an empty
        // field.
        stringBuilder.AppendLine(string.Join(",", valueArray));

        File.WriteAllText(filePath, stringBuilder.ToString());
    }

    /// <summary>
    /// Invariant formatting keeps '.' as the decimal point, e.g. 87.5 becomes "87.5"; null becomes
    /// "N/A".
    /// </summary>
    private static string FormatScore(double? score) => score?.ToString(CultureInfo.InvariantCulture) ?? "N/A";

    private static string GetFileName()
    {
        return "ExecutionInfo.pam";
    }
}
