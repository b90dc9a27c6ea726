/*
 * Defines the string keys used by AssessmentReportInformationCalculator for its
 * ExecutionInformation map and report sections, plus the time format used for the conversion time.
 * Inside this namespace these constants take precedence over any same-named type imported by a
 * using directive, so the calculator's ReportConstants references resolve here. The calculator
 * also looks up several keys by literal string, so changing a value here breaks those lookups
 * unless the literals change too.
 */
namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public static class ReportConstants
    {
        /// <summary>
        /// The literals "TotalFiles", "TotalSize", "ConversionSpeed", "ConversionTime" and
        /// "TotalLinesOfCode" are read back in StoreOverallSummaryInformation, so these values must
        /// stay equal to those strings.
        /// </summary>
        public const string TotalFiles = "TotalFiles";
        public const string CodeFiles = "CodeFiles";
        public const string TotalFilesScala = "TotalFilesScala";
        public const string TotalFilesSpark = "TotalFilesSpark";
        public const string TotalSize = "TotalSize";
        public const string ConversionSpeed = "ConversionSpeed";
        public const string ConversionTime = "ConversionTime";
        public const string TotalConversionErrors = "TotalConversionErrors";
        public const string TotalParsingErrors = "TotalParsingErrors";
        public const string TotalWarnings = "TotalWarnings";
        public const string TotalLinesOfCode = "TotalLinesOfCode";
        /// <summary>
        /// The value's casing differs from the constant's name, so lookups should use the constant
        /// rather than a literal built from the name.
        /// </summary>
        public const string TotalSqlFragmentAnalysis = "TotalSQLFragmentAnalysis";
        /// <summary>
        /// "ScalaFiles", "JavaFiles", "IpynbFiles" and "DatabricksNotebookFiles" are read by
        /// literal in GetCodeFiles, so these values must not change on their own.
        /// </summary>
        public const string ScalaFiles = "ScalaFiles";
        public const string ScalaLinesOfCode = "ScalaLinesOfCode";
        public const string ScalaSize = "ScalaSize";
        public const string JavaFiles = "JavaFiles";
        public const string JavaLinesOfCode = "JavaLinesOfCode";
        public const string JavaSize = "JavaSize";
        public const string ProjectBuildFiles = "ProjectBuildFiles";
        public const string ScalaFilesWithEmbeddedSQL = "ScalaFilesWithEmbeddedSQL";
        public const string OtherFiles = "OtherFiles";
        public const string ProjectFiles = "ProjectFiles";
        public const string ScalaFilesWithSparkUsages = "ScalaFilesWithSparkUsages";
        public const string FilesWithSpark = "FilesWithSpark";
        public const string SparkUsages = "SparkUsages";
        public const string TotalFilesWithSparkUsages = "TotalFilesWithSparkUsages";
        public const string SupportedUsages = "SupportedUsages";
        public const string UnsupportedUsages = "UnsupportedUsages";
        public const string ReadinesScore = "ReadinesScore";
        /// <summary>
        /// This is a custom TimeSpan format with escaped colons. Here hh is only the hours part, 0
        /// to 23, which is why the calculator adds days separately, and TimeSpan.Parse reads both
        /// forms back.
        /// </summary>
        public const string TimeFormat = @"hh\:mm\:ss";
        public const int DecimalsQuantity = 2;
        public const string IdentifiedUsages = "IdentifiedUsages";
        public const string FullyConvertedUsages = "FullyConvertedUsages";
        public const string NumberOfIssues = "NumberOfIssues";
        public const string NumberOfUniqueIssues = "NumberOfUniqueIssues";
        public const string Warnings = "Warnings";
        public const string ConversionErrors = "ConversionErrors";
        public const string ParsingErrors = "ParsingErrors";

        public const string EndConversion = "EndConversion";
        public const string IpynbFiles = "IpynbFiles";
        public const string IpynbLinesOfCode = "IpynbLinesOfCode";
        public const string IpynbSize = "IpynbSize";
        public const string DatabricksNotebookFiles = "DatabricksNotebookFiles";
        public const string DatabricksNotebookLinesOfCode = "DatabricksNotebookLinesOfCode";
        public const string DatabricksNotebookSize = "DatabricksNotebookSize";
        public const string SqlFiles = "SqlFiles";
        public const string SqlLinesOfCode = "SqlLinesOfCode";
        public const string SqlSize = "SqlSize";

    }
}
