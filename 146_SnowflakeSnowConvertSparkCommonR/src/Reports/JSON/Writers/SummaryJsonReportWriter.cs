/*
 * Produces the summary assessment JSON report from a SummaryJsonReportGenerator, following the
 * same flow as the detailed writer: start notification, render, writing notification, write
 * through an injectable IFile, finish notification, then an existence check. It targets the same
 * AssessmentReport.json file name.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Generator;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Writers;

public class SummaryJsonReportWriter : ReportWriterBase
{
    private readonly IFile fileSystemFile;

    /// <summary>
    /// Callers may pass their own IFile; a null one falls back to the real file system.
    /// </summary>
    public SummaryJsonReportWriter(AssessmentManager assessmentManager,AssessmentReportSummaryInformation reportInformation, ILogger? logger, IFile? fileSystemFile = null) : base(string.Empty, logger, assessmentManager)
    {
        Generator = new SummaryJsonReportGenerator(logger, reportInformation);
        this.fileSystemFile = fileSystemFile ?? new FileSystem().File;
    }

    public override string ReportName => "AssessmentReport.json";

    public override bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger? logger, string reportPath)
    {
        try
        {
            AssessmentManager.NotifyAssessmentJsonReportGenerationStart();

            var jsonContent = Generator!.GenerateReportContent(TemplateDirectoryPath);
            // Empty content returns false without writing and without the writing or finish
            // notifications.
            if (string.IsNullOrEmpty(jsonContent))
            {
                return false;
            }

            AssessmentManager.NotifyAssessmentJsonReportGenerationWriting();

            var jsonPath = Path.Combine(reportPath, ReportName);
            // Writes and checks the result through the injectable IFile.
            fileSystemFile.WriteAllText(jsonPath, jsonContent);

            AssessmentManager.NotifyAssessmentJsonReportGenerationFinish();
            return fileSystemFile.Exists(jsonPath);
        }
        catch (Exception e)
        {
            // Any exception from the notifications, rendering or writing lands here, is logged
            // with its message and stack trace, and makes the method return false.
            Logger?.LogError($"The {ReportName} file could not be generated. Please see the details: {e.Message} with stacktrace: {e.StackTrace}");
            var fileInfo = Path.Combine(reportPath, ReportName);
            // Deletes whatever exists at the target path, so a failed run leaves no partial
            // report.
            DeleteReportIfExists(fileInfo);
            return false;
        }
    }
}
