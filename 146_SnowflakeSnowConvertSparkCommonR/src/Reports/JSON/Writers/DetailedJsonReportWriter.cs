/*
 * Produces the detailed assessment JSON report. A DetailedJsonReportGenerator built in the
 * constructor renders the content, and GenerateReport writes it to the report folder. Along the
 * way it reports progress to the AssessmentManager in start, writing and finish order, and the
 * file goes through an injectable IFile that defaults to the real file system.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Generator;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Writers;

public class DetailedJsonReportWriter : ReportWriterBase
{
    private readonly IFile fileSystemFile;
    /// <summary>
    /// An empty template directory is passed to the base, so the generator receives string.Empty as
    /// its template path.
    /// </summary>
    public DetailedJsonReportWriter(AssessmentManager assessmentManager,AssessmentReportSummaryInformation reportInformation, ILogger? logger, IFile? fileSystemFile = null) : base(string.Empty, logger, assessmentManager)
    {
        Generator = new DetailedJsonReportGenerator(logger, reportInformation);
        this.fileSystemFile = fileSystemFile ?? new FileSystem().File;
    }

    public override string ReportName => "AssessmentReport.json";

    public override bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger? logger, string reportPath)
    {
        try
        {
            AssessmentManager.NotifyAssessmentJsonReportGenerationStart();

            var jsonContent = Generator!.GenerateReportContent(TemplateDirectoryPath);
            // Null or empty content stops here, before the writing notification and before any
            // file is created.
            if (string.IsNullOrEmpty(jsonContent))
            {
                return false;
            }

            AssessmentManager.NotifyAssessmentJsonReportGenerationWriting();

            var jsonPath = Path.Combine(reportPath, ReportName);
            // Writes through the injectable IFile, and the result check below uses the same
            // IFile.
            fileSystemFile.WriteAllText(jsonPath, jsonContent);

            AssessmentManager.NotifyAssessmentJsonReportGenerationFinish();
            // The finish notification is sent before this check, so it fires even when the file
            // turns out to be missing.
            return fileSystemFile.Exists(jsonPath);
        }
        catch (Exception e)
        {
            Logger?.LogError($"The {ReportName} file could not be generated. Please see the details: {e.Message} with stacktrace: {e.StackTrace}");
            var fileInfo = Path.Combine(reportPath, ReportName);
            // Removes any file left at the report path so a failed run leaves no report behind.
            DeleteReportIfExists(fileInfo);
            return false;
        }
    }
}
