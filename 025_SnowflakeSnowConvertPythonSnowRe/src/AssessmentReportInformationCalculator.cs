/*
 * Collects run statistics for an assessment report as strings in one shared dictionary, reached
 * through a static instance that Reset swaps for an empty one between runs. The Compute methods
 * turn counts, sizes and times into strings and store each under a fixed key. The first value
 * stored for a key is kept and later ones are dropped. ComputeConversionSpeed reads back the
 * stored line count and time, so ComputeTotalLinesOfCode and ComputeConversionTime must run before
 * it. StoreCalcsResults then copies the stored strings, plus a summed count of code files, into a
 * summary object.
 */
using Snowflake.SnowConvert.SparkCommon.Reports;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    /// <summary>
    /// The only constructor is private, so every caller shares the object returned by Instance, and
    /// values from one run stay there until Reset is called.
    /// </summary>
    public class AssessmentReportInformationCalculator
    {
        /// <summary>
        /// The singleton to get and generate report information. Needs to be reset on each run
        /// </summary>
        private static AssessmentReportInformationCalculator assessmentReportInformationCalculatorInstance =
            new AssessmentReportInformationCalculator();

        private AssessmentReportInformationCalculator()
        {
            ExecutionInformation = new Dictionary<string, string>();
        }

        /// <summary>
        /// Keys are the fixed names used by the Compute methods. Values are strings, so numbers are
        /// parsed back with int.Parse or TimeSpan.Parse where a calculation needs them.
        /// </summary>
        internal Dictionary<string, string> ExecutionInformation { get; private set; }

        /// <summary>
        /// The singleton instance to get and generate report information.
        /// </summary>
        public static AssessmentReportInformationCalculator Instance =>
            assessmentReportInformationCalculatorInstance;

        /// <summary>
        /// Needs to be called after each migration to reset the singleton with the information of the report
        /// </summary>
        public static void Reset()
        {
            // Replaces the object rather than clearing it, so a caller still holding the old
            // Instance keeps seeing the previous run's values.
            assessmentReportInformationCalculatorInstance = new AssessmentReportInformationCalculator();
        }

        /// <summary>
        /// Returns false and leaves the stored value unchanged when the key already exists, so
        /// calling a Compute method twice in one run keeps the first value. A null key makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public bool AddValueExecutionInformation(string key, string value)
        {
            if (ExecutionInformation.ContainsKey(key)) return false;
            ExecutionInformation.Add(key, value);
            return true;
        }

        /// <summary>
        /// Stores the time elapsed between the two moments under ConversionTime, cut to whole
        /// seconds because the format has no fraction part, so 90.4 seconds are stored as 00:01:30.
        /// </summary>
        public void ComputeConversionTime(DateTime? initialTime, DateTime finalTime)
        {
            // A null initial time gives a null TimeSpan, which stores a null string under the key.
            // Runs of a day or more are stored with a leading day count, so 26 hours are stored as 1.02:00:00.
            var conversionTimeSpan = CalculateConversionTime(initialTime, finalTime);
            // The null-conditional operator stops before .Value is read, so a null span does not
            // throw here.
            var conversionTimeFormatted = conversionTimeSpan?.ToString(conversionTimeSpan.Value.Days > 0 ? @"d\.hh\:mm\:ss" : @"hh\:mm\:ss");
            AddValueExecutionInformation("ConversionTime", conversionTimeFormatted);
        }

        /// <summary>
        /// Returns null for an absent key instead of throwing, because TryGetValue leaves the out
        /// value at its default.
        /// </summary>
        public string GetValueExecutionInformation(string key)
        {
            ExecutionInformation.TryGetValue(key, out var value);
            return value;
        }

        /// <summary>
        /// ComputeConversionSpeed parses this value with int.Parse, so it must be stored before
        /// that call.
        /// </summary>
        public void ComputeTotalLinesOfCode(int totalLinesOfCode)
        {
            var stringTotalLinesOfCode = totalLinesOfCode.ToString();
            AddValueExecutionInformation("TotalLinesOfCode", stringTotalLinesOfCode);
        }

        public void ComputeTotalFiles(int totalFiles)
        {
            var stringTotalFiles = totalFiles.ToString();
            AddValueExecutionInformation("TotalFiles", stringTotalFiles);
        }

        public void ComputeTotalSize(long totalSize)
        {
            var stringTotalSize = totalSize.ToString();
            AddValueExecutionInformation("TotalSize", stringTotalSize);
        }

        /// <summary>
        /// Requires TotalLinesOfCode and ConversionTime to be stored already, because a missing
        /// value comes back null and makes int.Parse or TimeSpan.Parse throw. For example, 1200
        /// lines and 00:00:30 give 1200 / 30 = 40 lines per second.
        /// </summary>
        public void ComputeConversionSpeed()
        {
            var totalLinesOfCode = GetValueExecutionInformation("TotalLinesOfCode");
            var conversionTime = GetValueExecutionInformation("ConversionTime");
            var totalLinesOfCodeInt = int.Parse(totalLinesOfCode);
            // Because the time was stored to whole seconds, a run under one second parses to 0
            // seconds, so at least one second is used.
            var totalSeconds = Math.Max(1, TimeSpan.Parse(conversionTime).TotalSeconds);
            var totalConversionSpeed = CalculateConversionSpeed(totalLinesOfCodeInt, totalSeconds);
            // Stored as a whole number of lines per second, for example 40.
            AddValueExecutionInformation("ConversionSpeed", totalConversionSpeed.ToString());
        }

        public void ComputePythonFiles(int pythonFiles)
        {
            var pythonFilesString = pythonFiles.ToString();
            AddValueExecutionInformation("PythonFiles", pythonFilesString);
        }

        public void ComputePythonLinesOfCode(int pythonLinesOfCode)
        {
            var pythonLinesOfCodeString = pythonLinesOfCode.ToString();
            AddValueExecutionInformation("PythonLinesOfCode", pythonLinesOfCodeString);
        }

        public void ComputePythonSize(long pythonSize)
        {
            var pythonSizeString = pythonSize.ToString();
            AddValueExecutionInformation("PythonSize", pythonSizeString);
        }

        public void ComputeScalaFiles(int scalaFiles)
        {
            var scalaFilesString = scalaFiles.ToString();
            AddValueExecutionInformation("ScalaFiles", scalaFilesString);
        }

        public void ComputeScalaLinesOfCode(int scalaLinesOfCode)
        {
            var scalaLinesOfCodeString = scalaLinesOfCode.ToString();
            AddValueExecutionInformation("ScalaLinesOfCode", scalaLinesOfCodeString);
        }

        public void ComputeScalaSize(long scalaSize)
        {
            var scalaSizeString = scalaSize.ToString();
            AddValueExecutionInformation("ScalaSize", scalaSizeString);
        }

        public void ComputeJavaFiles(int javaFiles)
        {
            var javaFilesString = javaFiles.ToString();
            AddValueExecutionInformation("JavaFiles", javaFilesString);
        }

        public void ComputeJavaLinesOfCode(int javaLinesOfCode)
        {
            var javaLinesOfCodeString = javaLinesOfCode.ToString();
            AddValueExecutionInformation("JavaLinesOfCode", javaLinesOfCodeString);
        }

        public void ComputeJavaSize(long javaSize)
        {
            var javaSizeString = javaSize.ToString();
            AddValueExecutionInformation("JavaSize", javaSizeString);
        }

        public void ComputeIpynbFiles(int ipynbFiles)
        {
            var ipynbFilesString = ipynbFiles.ToString();
            AddValueExecutionInformation("IpynbFiles", ipynbFilesString);
        }

        public void ComputeIpynbLinesOfCode(int ipynbLinesOfCode)
        {
            var ipynbLinesOfCodeString = ipynbLinesOfCode.ToString();
            AddValueExecutionInformation("IpynbLinesOfCode", ipynbLinesOfCodeString);
        }

        public void ComputeIpynbSize(long ipynbSize)
        {
            var ipynbSizeString = ipynbSize.ToString();
            AddValueExecutionInformation("IpynbSize", ipynbSizeString);
        }
        
        /// <summary>
        /// The method names say Jupyter, but the stored keys say DatabricksNotebook, and
        /// GetCodeFiles reads the DatabricksNotebookFiles key.
        /// </summary>
        public void ComputeDatabricksJupyterFiles(int databricksJupyterFiles)
        {
            var databricksJupyterFilesString = databricksJupyterFiles.ToString();
            AddValueExecutionInformation("DatabricksNotebookFiles", databricksJupyterFilesString);
        }
        
        public void ComputeDatabricksJupyterLinesOfCode(int databricksJupyterLinesOfCode)
        {
            var databricksJupyterLinesOfCodeString = databricksJupyterLinesOfCode.ToString();
            AddValueExecutionInformation("DatabricksNotebookLinesOfCode", databricksJupyterLinesOfCodeString);
        }
        
        public void ComputeDatabricksJupyterSize(long databricksJupyterSize)
        {
            var databricksJupyterSizeString = databricksJupyterSize.ToString();
            AddValueExecutionInformation("DatabricksNotebookSize", databricksJupyterSizeString);
        }

        public void ComputeSqlFiles(int sqlFiles)
        {
            var sqlFilesString = sqlFiles.ToString();
            AddValueExecutionInformation("SqlFiles", sqlFilesString);
        }

        public void ComputeSqlLinesOfCode(int sqlLinesOfCode)
        {
            var sqlLinesOfCodeString = sqlLinesOfCode.ToString();
            AddValueExecutionInformation("SqlLinesOfCode", sqlLinesOfCodeString);
        }

        public void ComputeSqlSize(long sqlSize)
        {
            var sizeProcessed = sqlSize.ToString();
            AddValueExecutionInformation("SqlSize", sizeProcessed);
        }

        /// <summary>
        /// Project and other file counts are stored for the report but are not added in
        /// GetCodeFiles.
        /// </summary>
        public void ComputeProjectFiles(int projectFiles)
        {
            var projectFilesString = projectFiles.ToString();
            AddValueExecutionInformation("ProjectFiles", projectFilesString);
        }

        public void ComputeOtherFiles(int otherFiles)
        {
            var otherFilesString = otherFiles.ToString();
            AddValueExecutionInformation("OtherFiles", otherFilesString);
        }

        /// <summary>
        /// Fills the overall summary from stored values, then sets the Spark API file total.
        /// Overall keys never computed in this run reach the summary as null.
        /// </summary>
        public void StoreCalcsResults(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            StoreOverallSummaryInformation(ref assessmentReportSummaryInformation);
            StoreSparkApiIdentifiedUsages(ref assessmentReportSummaryInformation);
        }

        /// <summary>
        /// Sums the file counts of five kinds: Python, Scala, Java, notebook and Databricks
        /// notebook. SQL, project and other files are left out. An absent count parses as 0, so
        /// with only PythonFiles = 3 and JavaFiles = 2 stored the result is 5.
        /// </summary>
        public int GetCodeFiles()
        {
            ExecutionInformation.TryGetValue("PythonFiles", out var pythonFilesString);
            ExecutionInformation.TryGetValue("ScalaFiles", out var scalaFilesString);
            ExecutionInformation.TryGetValue("JavaFiles", out var javaFilesString);
            ExecutionInformation.TryGetValue("IpynbFiles", out var ipynbFilesString);
            ExecutionInformation.TryGetValue("DatabricksNotebookFiles", out var databricksFilesString);

            var pythonFiles = int.Parse(pythonFilesString ?? "0");
            var scalaFiles = int.Parse(scalaFilesString ?? "0");
            var javaFiles = int.Parse(javaFilesString ?? "0");
            var ipynbFiles = int.Parse(ipynbFilesString ?? "0");
            var databricksFiles = int.Parse(databricksFilesString ?? "0");

            return pythonFiles + scalaFiles + javaFiles + ipynbFiles + databricksFiles;
        }

        /// <summary>
        /// Divides as double, then floors through decimal, so 1000 lines in 7 seconds give 142.857…
        /// and 142 is returned. ComputeConversionSpeed passes at least 1 second, so the division is
        /// never by zero from there.
        /// </summary>
        private long CalculateConversionSpeed(int totalLinesOfCode, double totalSeconds)
        {
            return (long)Math.Floor((decimal)(totalLinesOfCode / totalSeconds));
        }

        /// <summary>
        /// Copies the stored strings unchanged. An absent key leaves the target property null.
        /// </summary>
        private void StoreOverallSummaryInformation(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            ExecutionInformation.TryGetValue("TotalFiles", out var totalFiles);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalFiles = totalFiles;

            ExecutionInformation.TryGetValue("TotalSize", out var totalSize);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalSize = totalSize;

            ExecutionInformation.TryGetValue("ConversionSpeed", out var conversionSpeed);
            assessmentReportSummaryInformation.OverallSummaryInfo.ConversionSpeed = conversionSpeed;

            ExecutionInformation.TryGetValue("ConversionTime", out var conversionTime);
            assessmentReportSummaryInformation.OverallSummaryInfo.ConversionTime = conversionTime;

            ExecutionInformation.TryGetValue("TotalLinesOfCode", out var totalLinesOfCode);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalLinesOfCode = totalLinesOfCode;

            ExecutionInformation.TryGetValue("TotalLinesOfCode", out var totalSqlFragmentAnalysis);
            assessmentReportSummaryInformation.OverallSummaryInfo.TotalSQLFragmentAnalysis = totalSqlFragmentAnalysis;
        }

        private void StoreSparkApiIdentifiedUsages(ref AssessmentReportSummaryInformation assessmentReportSummaryInformation)
        {
            // The total is recomputed from the per-language counts rather than read from
            // TotalFiles, so it excludes SQL, project and other files.
            var codeFiles = GetCodeFiles();
            assessmentReportSummaryInformation.SparkApiIdentifiedUsages.TotalFiles = codeFiles.ToString();
        }

        /// <summary>
        /// Lifted subtraction on a nullable DateTime gives null when initialTime is null.
        /// </summary>
        private TimeSpan? CalculateConversionTime(DateTime? initialTime, DateTime finalTime)
        {
            return finalTime - initialTime;
        }
    }
}
