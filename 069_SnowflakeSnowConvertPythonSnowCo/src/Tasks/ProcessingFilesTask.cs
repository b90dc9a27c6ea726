/*
 * Analyzes the input directory as a task step, publishes the resulting summary through a singleton
 * for later steps, and copies its per-language counts into the assessment report calculator. The
 * work runs through one chain: ExecuteTask calls AnalyzeInputDirectory, which builds the summary
 * with PyInputAnalyzer, stores it, logs it, then hands it to ComputeInputFilesInformation. Each
 * language is reported as three figures: file count, lines of code and size.
 */
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.PythonSnow.Reports;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public class ProcessingFilesTask : CustomTaskBase
{
    /// <summary>
    /// Set by the task framework, which requires it, before ExecuteTask runs.
    /// </summary>
    [TaskParam(Required = true)]
    private string inputPath;

    public ProcessingFilesTask() : base("Processing input files")
    {
    }

    public override bool ExecuteTask()
    {
        // Returns true whenever the analysis finishes without throwing.
        AnalyzeInputDirectory();

        return true;
    }


    /// <summary>
    /// Reads the stats by extension key, so the summary must hold an entry for each of .py, .scala,
    /// .java, .ipynb, .python, .sql and .*. The .python entry feeds the Databricks Jupyter
    /// counters, .* only feeds the other-files count, and project files and all totals come from
    /// separate summary properties.
    /// </summary>
    private static void ComputeInputFilesInformation(InputSummary inputSummary)
    {
        AssessmentReportInformationCalculator.Instance.ComputePythonFiles(inputSummary.InputExtensionStats[".py"].Count);
        AssessmentReportInformationCalculator.Instance.ComputePythonLinesOfCode(inputSummary.InputExtensionStats[".py"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputePythonSize(inputSummary.InputExtensionStats[".py"].Size);
        AssessmentReportInformationCalculator.Instance.ComputeScalaFiles(inputSummary.InputExtensionStats[".scala"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeScalaLinesOfCode(inputSummary.InputExtensionStats[".scala"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputeScalaSize(inputSummary.InputExtensionStats[".scala"].Size);
        AssessmentReportInformationCalculator.Instance.ComputeJavaFiles(inputSummary.InputExtensionStats[".java"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeJavaLinesOfCode(inputSummary.InputExtensionStats[".java"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputeJavaSize(inputSummary.InputExtensionStats[".java"].Size);
        AssessmentReportInformationCalculator.Instance.ComputeIpynbFiles(inputSummary.InputExtensionStats[".ipynb"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeIpynbLinesOfCode(inputSummary.InputExtensionStats[".ipynb"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputeIpynbSize(inputSummary.InputExtensionStats[".ipynb"].Size);
        AssessmentReportInformationCalculator.Instance.ComputeDatabricksJupyterFiles(inputSummary.InputExtensionStats[".python"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeDatabricksJupyterLinesOfCode(inputSummary.InputExtensionStats[".python"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputeDatabricksJupyterSize(inputSummary.InputExtensionStats[".python"].Size);
        AssessmentReportInformationCalculator.Instance.ComputeSqlFiles(inputSummary.InputExtensionStats[".sql"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeSqlLinesOfCode(inputSummary.InputExtensionStats[".sql"].LinesOfCode);
        AssessmentReportInformationCalculator.Instance.ComputeSqlSize(inputSummary.InputExtensionStats[".sql"].Size);
        // Project configuration files are reported from their own summary value rather than from
        // an extension entry.
        AssessmentReportInformationCalculator.Instance.ComputeProjectFiles(inputSummary.ProjectConfigurationFiles);
        AssessmentReportInformationCalculator.Instance.ComputeOtherFiles(inputSummary.InputExtensionStats[".*"].Count);
        AssessmentReportInformationCalculator.Instance.ComputeTotalFiles(inputSummary.TotalFiles);
        AssessmentReportInformationCalculator.Instance.ComputeTotalSize(inputSummary.TotalSize);
        AssessmentReportInformationCalculator.Instance.ComputeTotalLinesOfCode(inputSummary.TotalLinesOfCode);
    }

    private void AnalyzeInputDirectory()
    {
        var inputProcessor = new PyInputAnalyzer(Logger, inputPath);
        var inputSummary = inputProcessor.Analyze();
        // The summary is stored before the report figures are computed, so later steps can read it
        // from the singleton even if the computation fails.
        InputSumarySingleton.GetInstance().inputSummary = inputSummary;
        InputAnalyzerLogHelper.LogAnalyzeResult(Logger, inputSummary);
        ComputeInputFilesInformation(inputSummary);
    }

}
