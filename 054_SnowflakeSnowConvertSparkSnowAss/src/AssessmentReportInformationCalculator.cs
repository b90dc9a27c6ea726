/*
 * Collects execution statistics for the assessment report in one process-wide instance. Its
 * string-to-string ExecutionInformation map is filled by the Compute methods, each of which turns
 * a number into text and stores it under a ReportConstants key. Writes are first-wins: a key that
 * is already present keeps its value and the new one is dropped. ComputeConversionSpeed reads back
 * the stored line count and conversion time, so ComputeTotalLinesOfCode and ComputeConversionTime
 * must run before it. StoreCalcsResults then copies the stored strings into the summary passed by
 * reference, and Reset swaps in a fresh instance so the next run starts with an empty map.
 */
using Snowflake.SnowConvert.SparkCommon.Reports;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class AssessmentReportInformationCalculator
    {
        /// <summary>
        /// Reset replaces this whole object, so code that took a reference from Instance before a
        /// Reset still sees the old map.
        /// </summary>
        private static AssessmentReportInformationCalculator assessmentReportInformationCalculatorInstance = new();

        public static AssessmentReportInformationCalculator Instance
        {
            get
            {
                return assessmentReportInformationCalculatorInstance;
            }
        }

        /// <summary>
        /// Values are kept as text, so GetCodeFiles and ComputeConversionSpeed parse them back; a
        /// key that was never computed is absent rather than zero.
        /// </summary>
        internal Dictionary<string, string> ExecutionInformation
        {
            get;
            private set;
        }

        private AssessmentReportInformationCalculator()
        {
            ExecutionInformation = new Dictionary<string, string>();
        }

        public static void Reset()
        {
            assessmentReportInformationCalculatorInstance = new();
        }

        /// <summary>
        /// Returns false and keeps the earlier value when the key exists. The Compute methods
        /// ignore this result, so a second ComputeTotalFiles call in the same run has no effect.
        /// </summary>
        public bool AddValueExecutionInformation(string key, string value)
        {
            if (ExecutionInformation.ContainsKey(key))
            {
                return false;
            }
            else
            {
                ExecutionInformation.Add(key, value);
                return true;
            }
        }

        /// <summary>
        /// Returns null both for a key never stored and for a key stored with a null value, such as
        /// the conversion time of a run with no start time.
        /// </summary>
        public string? GetValueExecutionInformation(string key)
        {
            ExecutionInformation.TryGetValue(key, out string? value);
            return value;
        }

        /// <summary>
        /// Each Compute method converts its count or byte size with ToString and stores it under
        /// its own key, keeping the first value stored for that key.
        /// </summary>
        public void ComputeTotalLinesOfCode(int totalLinesOfCode)
        {
            string totalLinesOfCodeString = totalLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.TotalLinesOfCode, totalLinesOfCodeString);
        }

        public void ComputeTotalFiles(int totalFiles)
        {
            string totalFilesString = totalFiles.ToString();
            AddValueExecutionInformation(ReportConstants.TotalFiles, totalFilesString);
        }

        public void ComputeTotalSize(long totalSize)
        {
            string totalSizeString = totalSize.ToString();
            AddValueExecutionInformation(ReportConstants.TotalSize, totalSizeString);
        }

        /// <summary>
        /// When initialTime is null the subtraction yields null, and the key is then stored with a
        /// null value rather than left out.
        /// </summary>
        public void ComputeConversionTime(DateTime? initialTime, DateTime finalTime)
        {
            string conversionTimeString;
            TimeSpan? conversionTime = CalculateConversionTime(initialTime, finalTime);
            // Runs of a day or more get a leading day count, so a run of 25 hours is stored as "1.01:00:00".
            conversionTimeString = conversionTime == null ? null : ((TimeSpan)conversionTime).ToString((conversionTime.Value.Days > 0 ? @"d\." : "") + ReportConstants.TimeFormat);
            AddValueExecutionInformation(ReportConstants.ConversionTime, conversionTimeString);
        }

        /// <summary>
        /// Throws if either value is missing, because int.Parse and TimeSpan.Parse reject null. For
        /// example, 1200 lines with a stored time of "00:00:40" give 1200 / 40 = 30 lines per
        /// second.
        /// </summary>
        public void ComputeConversionSpeed()
        {
            int TotalLinesOfCodeInt = int.Parse(GetValueExecutionInformation(ReportConstants.TotalLinesOfCode)!);
            // The time is stored to whole seconds, so a run under one second counts as one second.
            double TotalSeconds = Math.Max(1, TimeSpan.Parse(GetValueExecutionInformation(ReportConstants.ConversionTime)!).TotalSeconds);
            long conversionSpeed = CalculateConversionSpeed(TotalLinesOfCodeInt, TotalSeconds);
            AddValueExecutionInformation(ReportConstants.ConversionSpeed, conversionSpeed.ToString());
        }

        public void ComputeScalaFiles(int scalaFiles)
        {
            string scalaFilesString = scalaFiles.ToString();
            AddValueExecutionInformation(ReportConstants.ScalaFiles, scalaFilesString);
        }

        public void ComputeScalaLinesOfCode(int scalaLinesOfCode)
        {
            string scalaLinesOfCodeString = scalaLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.ScalaLinesOfCode, scalaLinesOfCodeString);
        }

        public void ComputeScalaSize(long scalaSize)
        {
            string scalaSizeString = scalaSize.ToString();
            AddValueExecutionInformation(ReportConstants.ScalaSize, scalaSizeString);
        }

        public void ComputeJavaFiles(int javaFiles)
        {
            string javaFilesString = javaFiles.ToString();
            AddValueExecutionInformation(ReportConstants.JavaFiles, javaFilesString);
        }

        public void ComputeJavaLinesOfCode(int javaLinesOfCode)
        {
            string javaLinesOfCodeString = javaLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.JavaLinesOfCode, javaLinesOfCodeString);
        }

        public void ComputeJavaSize(long javaSize)
        {
            string javaSizeString = javaSize.ToString();
            AddValueExecutionInformation(ReportConstants.JavaSize, javaSizeString);
        }

        public void ComputeIpynbFiles(int ipynbFiles)
        {
            string ipynbFilesString = ipynbFiles.ToString();
            AddValueExecutionInformation(ReportConstants.IpynbFiles, ipynbFilesString);
        }

        public void ComputeIpynbLinesOfCode(int ipynbLinesOfCode)
        {
            string ipynbLinesOfCodeString = ipynbLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.IpynbLinesOfCode, ipynbLinesOfCodeString);
        }

        public void ComputeIpynbSize(long ipynbSize)
        {
            string ipynbSizeString = ipynbSize.ToString();
            AddValueExecutionInformation(ReportConstants.IpynbSize, ipynbSizeString);
        }

        public void ComputeDatabricksNotebookFiles(int databricksNotebookFiles)
        {
            string databricksNotebookFilesString = databricksNotebookFiles.ToString();
            AddValueExecutionInformation(ReportConstants.DatabricksNotebookFiles, databricksNotebookFilesString);
        }

        public void ComputeProjectFiles(int projectFiles)
        {
            string projectFilesString = projectFiles.ToString();
            AddValueExecutionInformation(ReportConstants.ProjectFiles, projectFilesString);
        }

        public void ComputeOtherFiles(int otherFiles)
        {
            string otherFilesString = otherFiles.ToString();
            AddValueExecutionInformation(ReportConstants.OtherFiles, otherFilesString);
        }

        /// <summary>
        /// Needs ConversionSpeed and the four code-file counts stored beforehand. The overall
        /// fields take whatever strings are present, or null for absent keys, while the Spark API
        /// section goes through GetCodeFiles, which throws if a count is missing.
        /// </summary>
        public void StoreCalcsResults(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            StoreOverallSummaryInformation(ref assessmentReportSummaryInformation);
            StoreSparkApiIdentifiedUsages(ref assessmentReportSummaryInformation);
        }

        /// <summary>
        /// Sums only the Scala, Java, Ipynb and Databricks notebook counts, not the SQL, project or
        /// other file counts. The literal keys equal the ReportConstants values, and all four must
        /// be stored or int.Parse throws; for example, 3 + 2 + 1 + 0 = 6.
        /// </summary>
        public int GetCodeFiles()
        {
            ExecutionInformation.TryGetValue("ScalaFiles", out string? scalaFiles);
            ExecutionInformation.TryGetValue("JavaFiles", out string? javaFiles);
            ExecutionInformation.TryGetValue("IpynbFiles", out string? ipynbFiles);
            ExecutionInformation.TryGetValue("DatabricksNotebookFiles", out string? databricksNotebookFiles);
            return int.Parse(scalaFiles!) + int.Parse(javaFiles!) + int.Parse(ipynbFiles!) + int.Parse(databricksNotebookFiles!);
        }

        /// <summary>
        /// Dividing the int by the double gives a fraction that is floored, so 1000 lines over 3
        /// seconds gives 333.33 and then 333. The caller clamps totalSeconds to at least 1.
        /// </summary>
        private long CalculateConversionSpeed(int totalLinesOfCode, double totalSeconds)
        {
            return (long)Math.Floor((decimal)(totalLinesOfCode / totalSeconds));
        }

        /// <summary>
        /// A DateTime minus a nullable DateTime is lifted, so a null initialTime gives a null
        /// TimeSpan instead of throwing.
        /// </summary>
        private TimeSpan? CalculateConversionTime(DateTime? initialTime, DateTime finalTime)
        {
            return finalTime - initialTime!;
        }

        /// <summary>
        /// Looks keys up by string literals equal to the ReportConstants values; any key not
        /// computed leaves the matching summary field null.
        /// </summary>
        private void StoreOverallSummaryInformation(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            ExecutionInformation.TryGetValue("TotalFiles", out string? TotalFiles);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalFiles = TotalFiles;

            ExecutionInformation.TryGetValue("TotalSize", out string? TotalSize);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalSize = TotalSize;

            ExecutionInformation.TryGetValue("ConversionSpeed", out string? ConversionSpeed);
            assessmentReportSummaryInformation.OverallSummaryInfo.ConversionSpeed = ConversionSpeed;

            ExecutionInformation.TryGetValue("ConversionTime", out string? ConversionTime);
            assessmentReportSummaryInformation.OverallSummaryInfo.ConversionTime = ConversionTime;

            ExecutionInformation.TryGetValue("TotalLinesOfCode", out string? TotalLinesOfCode);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalLinesOfCode = TotalLinesOfCode;
        }

        /// <summary>
        /// Records the code-file total from GetCodeFiles, as text, in the Spark API usages section.
        /// </summary>
        private void StoreSparkApiIdentifiedUsages(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            int codeFiles = GetCodeFiles();

            assessmentReportSummaryInformation.SparkApiIdentifiedUsages.TotalFiles = codeFiles.ToString();
        }

        /// <summary>
        /// Stores under the DatabricksNotebook line-count key, the same key family as
        /// ComputeDatabricksNotebookFiles.
        /// </summary>
        public void ComputeDatabricksJupyterLinesOfCode(int databricksNotebookLinesOfCode)
        {
            string DatabricksNotebookLinesOfCodeString = databricksNotebookLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.DatabricksNotebookLinesOfCode, DatabricksNotebookLinesOfCodeString);
        }

        public void ComputeDatabricksJupyterSize(long databricksNotebookSize)
        {
            string DatabricksNotebookSizeString = databricksNotebookSize.ToString();
            AddValueExecutionInformation(ReportConstants.DatabricksNotebookSize, DatabricksNotebookSizeString);
        }

        /// <summary>
        /// SQL counts are stored here but are left out of the GetCodeFiles total.
        /// </summary>
        public void ComputeSqlFiles(int sqlFiles)
        {
            string sqlFilesString = sqlFiles.ToString();
            AddValueExecutionInformation(ReportConstants.SqlFiles, sqlFilesString);
        }

        public void ComputeSqlLinesOfCode(int sqlLinesOfCode)
        {
            string sqlLinesOfCodeString = sqlLinesOfCode.ToString();
            AddValueExecutionInformation(ReportConstants.SqlLinesOfCode, sqlLinesOfCodeString);
        }

        public void ComputeSqlSize(long sqlSize)
        {
            string sqlSizeString = sqlSize.ToString();
            AddValueExecutionInformation(ReportConstants.SqlSize, sqlSizeString);
        }
    }
}
