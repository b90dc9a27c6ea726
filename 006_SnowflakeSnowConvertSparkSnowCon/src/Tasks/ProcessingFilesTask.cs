/*
 * Scans the input folder and records what it holds for the assessment report. ExecuteTask runs
 * SclInputAnalyzer over inputPath and stores the resulting summary in InputSumarySingleton. It
 * then logs the summary and copies per-extension file counts, lines of code and sizes, plus
 * overall totals, into the AssessmentReportInformationCalculator singleton. Both objects are
 * shared state; the summary singleton is overwritten on each run.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    public class ProcessingFilesTask : CustomTaskBase
    {
        [TaskParam(Required = true)] private string inputPath;

        public ProcessingFilesTask() : base("Processing input files")
        {
        }

        public override bool ExecuteTask()
        {
            // Always returns true; this task never reports failure through its return value.
            AnalyzeInputDirectory();
            return true;
        }

        /// <summary>
        /// Each extension bucket feeds three figures: file count, lines of code and size. Project
        /// configuration files come from their own summary field rather than an extension bucket.
        /// </summary>
        private static void ComputeInputFilesInformation(InputSummary inputSummary)
        {
            AssessmentReportInformationCalculator.Instance.ComputeScalaFiles(
                inputSummary.InputExtensionStats[".scala"].Count
            );
            AssessmentReportInformationCalculator.Instance.ComputeScalaLinesOfCode(
                inputSummary.InputExtensionStats[".scala"].LinesOfCode
            );
            AssessmentReportInformationCalculator.Instance.ComputeScalaSize(
                inputSummary.InputExtensionStats[".scala"].Size
            );
            AssessmentReportInformationCalculator.Instance.ComputeJavaFiles(
                inputSummary.InputExtensionStats[".java"].Count
            );
            AssessmentReportInformationCalculator.Instance.ComputeJavaLinesOfCode(
                inputSummary.InputExtensionStats[".java"].LinesOfCode
            );
            AssessmentReportInformationCalculator.Instance.ComputeJavaSize(
                inputSummary.InputExtensionStats[".java"].Size
            );
            AssessmentReportInformationCalculator.Instance.ComputeIpynbFiles(
                inputSummary.InputExtensionStats[".ipynb"].Count
            );
            AssessmentReportInformationCalculator.Instance.ComputeIpynbLinesOfCode(
                inputSummary.InputExtensionStats[".ipynb"].LinesOfCode
            );
            AssessmentReportInformationCalculator.Instance.ComputeIpynbSize(
                inputSummary.InputExtensionStats[".ipynb"].Size
            );
            // The ".python" bucket supplies the Databricks notebook figures.
            AssessmentReportInformationCalculator.Instance.ComputeDatabricksNotebookFiles(
                inputSummary.InputExtensionStats[".python"].Count
            );
            AssessmentReportInformationCalculator.Instance.ComputeDatabricksJupyterLinesOfCode(
                inputSummary.InputExtensionStats[".python"].LinesOfCode
            );
            AssessmentReportInformationCalculator.Instance.ComputeDatabricksJupyterSize(
                inputSummary.InputExtensionStats[".python"].Size
            );
            AssessmentReportInformationCalculator.Instance.ComputeSqlFiles(
                inputSummary.InputExtensionStats[".sql"].Count
            );
            AssessmentReportInformationCalculator.Instance.ComputeSqlLinesOfCode(
                inputSummary.InputExtensionStats[".sql"].LinesOfCode
            );
            AssessmentReportInformationCalculator.Instance.ComputeSqlSize(
                inputSummary.InputExtensionStats[".sql"].Size
            );
            AssessmentReportInformationCalculator.Instance.ComputeProjectFiles(
                inputSummary.ProjectConfigurationFiles
            );
            // The ".*" bucket supplies the count of other files; only its count is used, not its
            // lines or size.
            AssessmentReportInformationCalculator.Instance.ComputeOtherFiles(
                inputSummary.InputExtensionStats[".*"].Count
            );
            // Totals come from the summary's own fields rather than from summing the buckets
            // above.
            AssessmentReportInformationCalculator.Instance.ComputeTotalFiles(
                inputSummary.TotalFiles
            );
            AssessmentReportInformationCalculator.Instance.ComputeTotalSize(
                inputSummary.TotalSize
            );
            AssessmentReportInformationCalculator.Instance.ComputeTotalLinesOfCode(
                inputSummary.TotalLinesOfCode
            );
        }

        private void AnalyzeInputDirectory()
        {
            var inputSummary =
                new SclInputAnalyzer(Logger, inputPath).Analyze();
            // The summary is stored before logging and computing, so it is already available in
            // the singleton when those steps run.
            InputSumarySingleton.GetInstance().inputSummary = inputSummary;
            InputAnalyzerLogHelper.LogAnalyzeResult(Logger, inputSummary);
            ComputeInputFilesInformation(inputSummary);
        }
    }
}
