/*
 * Defines the string keys that name report metrics, such as file counts, lines of code and sizes
 * per language, and issue and usage tallies, plus one time format and one integer setting. Every
 * member is a compile-time constant, so its value is copied into each assembly that reads it at
 * build time, and changing a value means rebuilding those assemblies.
 */
using Snowflake.SnowConvert.SparkCommon.Reports;

namespace Snowflake.SnowConvert.PythonSnow.Reports;

public static class ReportConstants
{
    /// <summary>
    /// Each key's value matches its member name except where noted below, so any literal spelled
    /// elsewhere must match the value, not the name.
    /// </summary>
    public const string TotalFiles = "TotalFiles";
    public const string TotalFilesPython = "TotalFilesPython";
    public const string TotalFilesSpark = "TotalFilesSpark";
    public const string TotalSize = "TotalSize";
    public const string ConversionSpeed = "ConversionSpeed";
    public const string ConversionTime = "ConversionTime";
    public const string TotalConversionIssues = "TotalConversionIssues";
    public const string TotalParsingErrors = "TotalParsingErrors";
    public const string TotalWarnings = "TotalWarnings";
    public const string TotalLinesOfCode = "TotalLinesOfCode";
    /// <summary>
    /// The value writes SQL in upper case, unlike the member name, so a case-sensitive comparison
    /// must use this value.
    /// </summary>
    public const string TotalSqlFragmentAnalysis = "TotalSQLFragmentAnalysis";
    public const string PythonFiles = "PythonFiles";
    public const string PythonLinesOfCode = "PythonLinesOfCode";
    public const string PythonSize = "PythonSize";
    public const string ScalaFiles = "ScalaFiles";
    public const string ScalaLinesOfCode = "ScalaLinesOfCode";
    public const string ScalaSize = "ScalaSize";
    public const string JavaFiles = "JavaFiles";
    public const string JavaLinesOfCode = "JavaLinesOfCode";
    public const string JavaSize = "JavaSize";
    public const string IpynbFiles = "IpynbFiles";
    public const string IpynbLinesOfCode = "IpynbLinesOfCode";
    public const string IpynbSize = "IpynbSize";
    public const string DatabricksNotebookFiles = "DatabricksNotebookFiles";
    /// <summary>
    /// The value includes the word Notebook, which the member name leaves out.
    /// </summary>
    public const string DatabricksLinesOfCode = "DatabricksNotebookLinesOfCode";
    public const string DatabricksNotebookSize = "DatabricksNotebookSize";
    public const string SqlFiles = "SqlFiles";
    public const string SqlLinesOfCode = "SqlLinesOfCode";
    public const string SqlSize = "SqlSize";
    public const string ProjectBuildFiles = "ProjectBuildFiles";
    public const string PythonFilesWithEmbeddedSQL = "PythonFilesWithEmbeddedSQL";
    public const string OtherFiles = "OtherFiles";
    public const string ProjectFiles = "ProjectFiles";
    public const string PythonFilesWithSparkUsages = "PythonFilesWithSparkUsages";
    public const string FilesWithSpark = "FilesWithSpark";
    public const string SparkUsages = "SparkUsages";
    public const string TotalFilesWithSparkUsages = "TotalFilesWithSparkUsages";
    public const string SupportedUsages = "SupportedUsages";
    public const string UnsupportedUsages = "UnsupportedUsages";
    public const string ReadinesScore = "ReadinesScore";
    /// <summary>
    /// A verbatim custom TimeSpan format in which the backslashes make the colons literal, so 1
    /// hour 5 minutes 3 seconds renders as 01:05:03; hh is only the hours part, so whole days are
    /// not shown.
    /// </summary>
    public const string TimeFormat = @"hh\:mm\:ss";
    /// <summary>
    /// The only integer among the string keys; passed to Math.Round, 2 would turn 3.14159 into
    /// 3.14.
    /// </summary>
    public const int DecimalsQuantity = 2;
    public const string IdentifiedUsages = "IdentifiedUsages";
    public const string FullyConvertedUsages = "FullyConvertedUsages";
    public const string NumberOfIssues = "NumberOfIssues";
    public const string NumberOfUniqueIssues = "NumberOfUniqueIssues";
    /// <summary>
    /// Warnings and ParsingErrors are keys separate from TotalWarnings and TotalParsingErrors, so
    /// each pair names two different entries.
    /// </summary>
    public const string Warnings = "Warnings";
    public const string ConversionErrors = "ConversionErrors";
    public const string ParsingErrors = "ParsingErrors";
    public const string EndConversion = "EndConversion";
    public const string CodeFiles = "CodeFiles";
    /// <summary>
    /// The Scala counterpart of PythonFilesWithEmbeddedSQL, declared apart from it at the end of
    /// the list.
    /// </summary>
    public const string ScalaFilesWithEmbeddedSQL = "ScalaFilesWithEmbeddedSQL";
}
