/*
 * Produces the assessment reports for one run. GenerateReports brackets report writing with start
 * and finish notifications on the shared AssessmentManager. Between them it writes the detailed
 * JSON report and then the detailed Word report from the same code model reader and summary
 * information, and it reports success only when both succeed. The templates root, assessment
 * manager and summary arrive through the MEF importing constructor. The Word templates are looked
 * up under a Scala subfolder of the Docx template folder.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Writers;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Writers;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Reports;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class ReportManager : IReportManager
    {
        private readonly string templatesDirectoryPath;
        private readonly AssessmentManager assessmentManager;
        private readonly AssessmentReportSummaryInformation summaryInformation;

        /// <summary>
        /// MEF calls this constructor when composing the manager, and the summary it passes is the
        /// one object that every report writer below receives.
        /// </summary>
        [ImportingConstructor]
        public ReportManager(string templatesDirectoryPath, AssessmentManager assessmentManager, AssessmentReportSummaryInformation summaryInformation)
        {
            this.templatesDirectoryPath = templatesDirectoryPath;
            this.assessmentManager = assessmentManager;
            this.summaryInformation = summaryInformation;
        }

        public bool GenerateReports(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            return GenerateAssessmentModeReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }

        private bool GenerateAssessmentModeReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            assessmentManager.NotifyReportsGenerationStart();
            string directoryPath = GetAssessmentReportTemplatesDirectoryPath();
            // Both results are taken before they are combined, so the Word report is still written
            // when the JSON report fails; the && only decides the returned value.
            var detailedJson = GenerateDetailedJsonReport(codeModelReader, assessmentModeModel, logger, reportPath);
            var detailedDocx = GenerateDetailedDocxReport(codeModelReader, assessmentModeModel, logger, reportPath, directoryPath);
            assessmentManager.NotifyReportsGenerationFinish();
            return detailedDocx && detailedJson;
        }

        /// <summary>
        /// The Scala detailed manager wraps the same summary object, so the writer and the manager
        /// read one shared summary.
        /// </summary>
        private bool GenerateDetailedDocxReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath, string templateDirectoryPath)
        {
            var detailedDocxReportManager = new ScalaDetailedDocxReportManager(summaryInformation);

            var detailedDocxGenerator = new DetailedDocxReportWriter(templateDirectoryPath, this.assessmentManager, summaryInformation, detailedDocxReportManager, logger);
            return detailedDocxGenerator.GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }

        /// <summary>
        /// Writes the summary JSON through the File wrapper of a System.IO.Abstractions FileSystem,
        /// which goes to the real disk.
        /// </summary>
        private bool GenerateSummaryJsonReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath, string directoryPath)
        {
            var fileSystem = new FileSystem();

            var jsonGenerator = new SummaryJsonReportWriter(this.assessmentManager, this.summaryInformation, logger, fileSystem.File);
            return jsonGenerator.GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }

        /// <summary>
        /// Builds the writer and runs it in one expression, giving it the real file system's File
        /// wrapper.
        /// </summary>
        private bool GenerateDetailedJsonReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            var fileSystem = new FileSystem();

            return new DetailedJsonReportWriter(this.assessmentManager, this.summaryInformation, logger, fileSystem.File).GenerateReport(codeModelReader, assessmentModeModel, logger, reportPath);
        }

        /// <summary>
        /// For a root of "templates" this yields templates/Docx/Scala, joined with the platform's
        /// path separator.
        /// </summary>
        private string GetAssessmentReportTemplatesDirectoryPath()
        {
            return Path.Combine(this.templatesDirectoryPath, ScalaAssessmentConstants.DocTemplateDir, "Scala");
        }
    }
}
