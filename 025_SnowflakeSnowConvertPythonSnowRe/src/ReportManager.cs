/*
 * Generates the Python assessment reports: first a detailed JSON report, then a detailed Word
 * report built from a template folder. The assessment manager is told when generation starts and
 * when it finishes. The three constructor values are kept and shared by every writer this class
 * creates, and GenerateReports returns true only if both reports succeed.
 */
using System.ComponentModel.Composition;
using System.IO;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Writers;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Writers;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using FileSystem = System.IO.Abstractions.FileSystem;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    public class ReportManager : IReportManager
    {
        private readonly string templatesDirectoryPath;

        private readonly AssessmentManager assessmentManager;

        private readonly AssessmentReportSummaryInformation summaryInformation;
        
        /// <summary>
        /// MEF calls this constructor when it composes the part, supplying the templates root, the
        /// assessment manager and the summary information.
        /// </summary>
        [ImportingConstructor]
        public ReportManager(string templatesDirectoryPath, AssessmentManager assessmentManager, AssessmentReportSummaryInformation summaryInformation)
        {
            this.templatesDirectoryPath = templatesDirectoryPath;
            this.assessmentManager = assessmentManager;
            this.summaryInformation = summaryInformation;
        }
        
        /// <summary>
        /// Both reports are attempted even if the JSON one fails, because both results are computed
        /// before they are combined. If a writer throws, NotifyReportsGenerationFinish is not
        /// reached.
        /// </summary>
        public bool GenerateReports(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            assessmentManager.NotifyReportsGenerationStart();
            var detailedJsonReportResult = GenerateDetailedJsonReport(codeModelReader, assessmentModeModel, logger, reportPath);
            // Makes sure the report folder exists before the Word report writer is given
            // reportPath.
            DirectoriesHelper.CreateDirectory(reportPath);

            var templateDirectoryPath = GetAssessmentReportTemplatesDirectoryPath();
            var detailedDocxReportResult = GenerateDetailedDocxReport(codeModelReader, assessmentModeModel, logger, reportPath, templateDirectoryPath);
            
            assessmentManager.NotifyReportsGenerationFinish();
            
            return detailedDocxReportResult && detailedJsonReportResult;
        }
        
        private bool GenerateDetailedDocxReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath, string templateDirectoryPath)
        {
            // A new Python Word report manager is built on each call, over the same shared summary
            // information.
            var detailedDocxReportManager = new PythonDetailedDocxReportManager(summaryInformation);
            var reportWriter = new DetailedDocxReportWriter(templateDirectoryPath, assessmentManager, summaryInformation, detailedDocxReportManager, logger);
            return reportWriter.GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }
        
        private bool GenerateSummaryJsonReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath, string directoryPath)
        {
            var reportWriter = new SummaryJsonReportWriter(assessmentManager, summaryInformation, logger, new FileSystem().File);
            return reportWriter.GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }

        private bool GenerateDetailedJsonReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            var reportWriter = new DetailedJsonReportWriter(assessmentManager, summaryInformation, logger, new FileSystem().File);
            return reportWriter.GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }
        
        private string GetAssessmentReportTemplatesDirectoryPath()
        {
            // Gives the path templates root/Docx/Python, which becomes the template folder passed
            // to the Word report writer.
            return Path.Combine(templatesDirectoryPath, PythonAssessmentConstants.DocxTemplateDir, "Python");
        }
    }
}
