/*
 * Writes the detailed Word report to disk and reports success as a boolean. The constructor pairs
 * a DetailedDocxReportGenerator built from the summary information with the manager later used for
 * table clean-up and dynamic content. GenerateReport fills the template text, copies the template
 * file to the output folder and writes the filled text to that path. It then reopens the file for
 * the manager's two passes; any exception is logged and the partial output is deleted.
 */
using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Writers
{
    public class DetailedDocxReportWriter : ReportWriterBase
    {
        /// <summary>
        /// Passed to both post-processing calls on the generator, in the order set by
        /// GenerateReport.
        /// </summary>
        private DetailedDocxReportManager detailedDocxReportManager;

        public DetailedDocxReportWriter(
            string templateDirectoryPath,
            AssessmentManager assessmentManager,
            AssessmentReportSummaryInformation reportInformation,
            DetailedDocxReportManager detailedDocxReportManager,
            ILogger logger)
            : base(templateDirectoryPath, logger, assessmentManager)
        {
            // Generator is typed by the base class, so GenerateReport casts it back to reach the
            // docx-only methods.
            Generator = new DetailedDocxReportGenerator(logger, reportInformation);
            this.detailedDocxReportManager = detailedDocxReportManager;
        }

        public override string ReportName => "DetailedReport.docx";

        public override bool GenerateReport(
            ICodeModelReader codeModelReader,
            IAssessmentModeModel assessmentModeModel,
            ILogger logger,
            string reportPath)
        {
            try
            {
                AssessmentManager.NotifyAssessmentDocxReportGenerationStart();
                var reportContent = Generator.GenerateReportContent(TemplateDirectoryPath);
                // Null or empty content stops here before anything is written, and the finish
                // notification is not sent.
                if (string.IsNullOrEmpty(reportContent))
                {
                    return false;
                }

                AssessmentManager.NotifyAssessmentDocxReportGenerationWriting();
                var documentReportPath = Path.Combine(reportPath, ReportName);
                // The template file is copied to the output path first, and WriteFile then writes
                // the filled text to that same path.
                DocxReportUtils.CopyTemplateFile(TemplateDirectoryPath, Generator.ReportTemplateFileName, documentReportPath);
                DocxReportUtils.WriteFile(documentReportPath, reportContent);

                // If Generator is of another type, the method returns false here and the file
                // already written stays on disk, since only the catch block deletes it.
                if (Generator is not DetailedDocxReportGenerator detailedGenerator)
                {
                    return false;
                }

                // Duplicate rows are removed before dynamic information is added, so that pass
                // only sees the document as filled from the template.
                detailedGenerator.RemoveDuplicatedTableRows(documentReportPath, detailedDocxReportManager);
                var generatedDynamicTables = detailedGenerator.AddDynamicInformationToDocx(documentReportPath, detailedDocxReportManager);
                AssessmentManager.NotifyAssessmentDocxReportGenerationFinish();
                // Success needs both the file to still exist and the manager to report that
                // dynamic information was added; either being false gives false even though the
                // file was written.
                return File.Exists(documentReportPath) && generatedDynamicTables;
            }
            catch (Exception ex)
            {
                // Message and stack trace go into one logged line, and the null-conditional skips
                // logging when Logger is null. The report is still deleted and false returned
                // either way.
                Logger?.LogError($"The {ReportName} file could not be generated. Please see the details: {ex.Message} with stacktrace: {ex.StackTrace}");
                var documentReportPath = Path.Combine(reportPath, ReportName);
                DeleteReportIfExists(documentReportPath);
                return false;
            }
        }
    }
}
