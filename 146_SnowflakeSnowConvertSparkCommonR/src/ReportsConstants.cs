/*
 * Holds the string keys, labels and formats used to build reports, grouped by report section:
 * totals, detailed columns, readiness scores, issue and usage summaries, file types, sizing,
 * import calls, support status, size categories, colors and abbreviations. Several constants in
 * different sections share one value, such as the four that equal "Total", so they cannot be told
 * apart once resolved. Because these are const fields, their values are copied into the code that
 * references them, and changing one requires rebuilding those callers.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public static class ReportsConstants
{
    public const string TotalFiles = "TotalFiles";

    public const string TotalCodeFiles = "TotalCodeFiles";

    /// <summary>
    /// The value reverses the word order of the name, so the stored key is "TotalFilesSpark", not
    /// the constant's name.
    /// </summary>
    public const string TotalSparkFiles = "TotalFilesSpark";

    public const string TotalSize = "TotalSize";

    public const string ConversionSpeed = "ConversionSpeed";

    public const string ConversionTime = "ConversionTime";

    public const string TotalConversionErrors = "TotalConversionErrors";

    public const string TotalParsingErrors = "TotalParsingErrors";

    public const string TotalWarnings = "TotalWarnings";

    public const string TotalLinesOfCode = "TotalLinesOfCode";

    public const string EndConversion = "EndConversion";

    /// <summary>
    /// The value spells SQL in upper case, unlike the constant's name, which matters wherever keys
    /// are compared case-sensitively.
    /// </summary>
    public const string TotalSqlFragmentAnalysis = "TotalSQLFragmentAnalysis";

    /*----------CONSTANTS FOR DETAILED COLUMNS-------------*/

    // Code Files
    public const string CodeFiles = "CodeFiles";
    public const string ProjectBuildFiles = "ProjectBuildFiles";
    public const string CodeFilesWithEmbeddedSQL = "CodeFilesWithEmbeddedSQL";
    public const string OtherFiles = "OtherFiles";
    public const string ProjectFiles = "ProjectFiles";

    // Spark Usages
    public const string CodeFilesWithSparkUsages = "CodeFilesWithSparkUsages";
    public const string FilesWithSpark = "FilesWithSpark";

    //Usages

    public const string TotalFilesWithSparkUsages = "TotalFilesWithSparkUsages";
    public const string SupportedUsages = "SupportedUsages";
    public const string UnsupportedUsages = "UnsupportedUsages";
    public const string TotalUsages = "TotalUsages";
    /// <summary>
    /// The value drops the Snowpark prefix and keeps the name's spelling, so the key is
    /// "ReadinesScore".
    /// </summary>
    public const string SnowparkReadinesScore = "ReadinesScore";
    /// <summary>
    /// The colons are escaped because custom TimeSpan formats reject unescaped separators. Applied
    /// to a TimeSpan of 1 h 2 min 3 s this gives "01:02:03", and a span of 26 hours gives
    /// "02:00:00" because hh omits whole days.
    /// </summary>
    public const string TimeFormat = @"hh\:mm\:ss";

    // Python Readiness score section

    public const string IdentifiedUsages = "IdentifiedUsages";
    public const string FullyConvertedUsages = "FullyConvertedUsages";
    public const string PythonReadinessScore = "PythonReadinessScore";

    // Scala Readiness score section

    public const string ScalaReadinessScore = "ScalaReadinessScore";

    // SQL Readiness score section

    public const string SqlReadinessScore = "SqlReadinessScore";
    public const string SqlTotalLinesOfCode = "SqlTotalLinesOfCode";
    public const string SqlTotalConvertedLinesOfCode = "SqlTotalConvertedLinesOfCode";

    //Issue summary
    public const string NumberOfIssues = "NumberOfIssues";
    public const string NumberOfUniqueIssues = "NumberOfUniqueIssues";
    public const string Warnings = "Warnings";
    public const string ConversionErrors = "ConversionErrors";
    public const string ParsingErrors = "ParsingErrors";

    // Usages Calls Summary

    public const string SummarySupportedUsages = "SupportedUsages";
    public const string SummaryUnsupportedUsages = "UnsupportedUsages";
    public const string SummaryTotalUsages = "TotalUsages";
    public const string UsagesCount = "UsagesCount";

    // FileType summary

    public const string FileCount = "FileCount";
    public const string Count = "Count";
    public const string Percentage = "Percentage";
    public const string CodeType = "CodeType";
    // File types
    public const string ScalaType = "scala";
    public const string JavaType = "java";
    public const string PythonType = "py";
    public const string IpynbType = "ipynb";
    /// <summary>
    /// This file type is "python", distinct from PythonType "py", so the two never match each other
    /// as keys.
    /// </summary>
    public const string DatabrickNotebookType = "python";
    public const string SqlType = "sql";
    public const string HiveQlType = "hql";
    public const string JsonType = "JsonType";
    /// <summary>
    /// The asterisk is part of the stored value, as are the two in NaWithAsterisks below.
    /// </summary>
    public const string OtherType = "Other*";
    public const string TotalTypes = "Total";

    // Sizing table
    public const string LinesOfCode = "LinesOfCode";
    public const string CommentLines = "CommentLines";
    public const string BlankLines = "BlankLines";
    /// <summary>
    /// The name and value differ: the key is "TotalTypes", and FilesPercentage below stores
    /// "FilePercentage" in the singular.
    /// </summary>
    public const string FileTypeCount = "TotalTypes";
    public const string FilesPercentage = "FilePercentage";

    // Import Call table

    public const string Spark = "spark";
    public const string Numpy = "numpy";
    public const string Pandas = "pandas";
    public const string OtherCalls = "Others";
    public const string TotalCalls = "Total";
    public const string CallsCount = "CallsCount";
    public const string ImportCallsPercentage = "ImportCallsPercentage";

    // Status table
    public const string Direct = "Direct";
    public const string Partial = "Partial";
    public const string Rename = "Rename";
    public const string Helper = "Helper";
    public const string Transformation = "Transformation";
    public const string WorkAround = "WorkAround";
    public const string NotSupported = "NotSupported";
    public const string Pending = "Pending";
    public const string NotDefined = "NotDefined";
    public const string TotalCategories = "TotalCategories";
    public const string SupportCategoriesCount = "SupportCategoriesCount";
    public const string SupportCategoriesPercentage = "SupportCategoriesPercentage";

    public const string SparkUsages = "SparkUsages";
    public const string PandasUsages = "PandasUsages";
    public const string EmbeddedSql = "EmbeddedSql";
    public const string CountOfFiles = "CountOfFiles";
    public const string PercentageOfFiles = "PercentageOfFiles";

    // NA usages

    public const string NaWithAsterisks = "N/A**";

    // Filling STAT symbols

    public const string PlusMinusSymbol = "±";
    public const string PercentageSymbol = "%";


    // DecimalsQuantity
    public const int DecimalsQuantity = 2;
    public const string NumberFormat = "{0:0.00}";
    // SizingCategories

    public const string SizingCategoryXS = "Extra Small";
    public const string SizingCategoryS = "Small";
    public const string SizingCategoryM = "Medium";
    public const string SizingCategoryL = "Large";
    public const string SizingCategoryXL = "Extra Large";
    public const string AbbreviationXS = "XS";
    public const string AbbreviationS = "S";
    public const string AbbreviationM = "M";
    public const string AbbreviationL = "L";
    public const string AbbreviationXL = "XL";
    public const string AbbreviationT = "T";

    // FileExtensionPercentageTable

    public const string SqlFiles = "SqlFiles";
    public const string PythonFiles = "PythonFiles";
    public const string PythonLinesOfCode = "PythonLinesOfCode";
    public const string IpynbFiles = "IpynbFiles";
    public const string IpynbLinesOfCode = "IpynbLinesOfCode";
    public const string DatabricksNotebookFiles = "DatabricksNotebookFiles";
    public const string DatabricksNotebookLinesOfCode = "DatabricksNotebookLinesOfCode";
    public const string ScalaFiles = "ScalaFiles";
    public const string ScalaLinesOfCode = "ScalaLinesOfCode";
    public const string JavaFiles = "JavaFiles";
    public const string JavaLinesOfCode = "JavaLinesOfCode";
    public const string TotalRowValue = "Total";

    /// <summary>
    /// Each color is six hex digits with no leading #.
    /// </summary>
    public const string GreenColorHex = "53950f";
    public const string YellowColorHex = "fcc000";
    public const string RedColorHex = "ff4c4b";

    // Document abbreviations
    public const string AbbreviationPY = "Python";
    public const string AbbreviationSC = "Scala";
    public const string AbbreviationSQ = "SQL";
    public const string AbbreviationHQ = "HiveSql";
    public const string AbbreviationNB = "Notebook";
    public const string AbbreviationOT = "Other";
    public const string AbbreviationTO = "Total";
    public const string AbbreviationLOC = "LOC";
    public const string AbbreviationFC = "FC";
    public const string AbbreviationPTF = "PTF";
}
