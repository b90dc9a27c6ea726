namespace Snowflake.SnowConvert.SparkCommon.Reports;

/// <summary>
/// Provides constant string tags used for assessment extra information in the DOCX report.
/// </summary>
public static class DocxReportTagsConstants
{
    
    // ------------------------------------ Single use tags -------------------------------------------

    #region Spark readiness report tags

    /// <summary>
    /// Represents the tag for the Snowpark Readiness Score.
    /// </summary>
    public const string SnowparkReadinesScore = "@SACS1";

    /// <summary>
    /// Represents the tag identifying usages.
    /// </summary>
    public const string IdentifiedUsages = "@SACS2";

    /// <summary>
    /// Represents the tag indicating fully converted usages.
    /// </summary>
    public const string FullyConvertedUsages = "@SACS3";

    /// <summary>
    /// Represents the tag indicating the Spark readiness conversion score.
    /// </summary>
    public const string ConversionScore = "@SACS4";

    /// <summary>
    /// Represents the tag indicating the converted usages.
    /// </summary>
    public const string ConvertedUsages = "@SACS5";

    /// <summary>
    /// Represents the tag indicating the margin error percentage.
    /// </summary>
    public const string MarginErrorPercentage = "@MEP";

    /// <summary>
    /// Represents the tag indicating the Third Party Lib Indicator Score.
    /// </summary>
    public const string ThirdPartyLibraryIndicatorScore = "@TPLIS";

    /// <summary>
    /// Represents the tag indicating the total number of Third Party Lib Imports.
    /// </summary>
    public const string TotalThirdPartyLibraryImports = "@TTPLI";

    /// <summary>
    /// Represents the tag indicating the total number of supported Third Party Lib Imports.
    /// </summary>
    public const string SupportedThirdPartyLibraryImports = "@STPLI";

    /// <summary>
    /// Represents the tag indicating the readiness and conversion score remarks.
    /// </summary>
    public const string ReadinessAndConversionScoreRemarks = "@RACSR";
    #endregion

    #region Embedded sql report tags

    /// <summary>
    /// Represents the tag indicating the SQL readiness score.
    /// </summary>
    public const string SqlReadinessScore = "@SQRS";

    /// <summary>
    /// Represents the tag indicating the SQL total converted lines of code.
    /// </summary>
    public const string SqlTotalConvertedLinesOfCode = "@SQTS";

    /// <summary>
    /// Represents the tag indicating the SQL total lines of code.
    /// </summary>
    public const string SqlTotalLinesOfCode = "@SQTE";

    /// <summary>
    /// Represents the tag indicating the import calls count.
    /// </summary>
    public const string ImportCallsCount = "@ICC";

    #endregion

    #region Executive summary report tags

    /// <summary>
    /// Represents the tag indicating the customer's name.
    /// </summary>
    public const string CustomerName = "@ES1";

    /// <summary>
    /// Represents the tag indicating the customer's company.
    /// </summary>
    public const string CustomerCompany = "@ES2";

    /// <summary>
    /// Represents the tag indicating the customer's email.
    /// </summary>
    public const string CustomerEmail = "@ES3";

    /// <summary>
    /// Represents the tag indicating the tool execution id.
    /// </summary>
    public const string ToolExecutionId = "@ES4";

    /// <summary>
    /// Represents the tag indicating the timestamp.
    /// </summary>
    public const string Timestamp = "@ES5";

    /// <summary>
    /// Represents the tag indicating the SnowConvert version.
    /// </summary>
    public const string SnowConvertVersion = "@ES6";

    /// <summary>
    /// Represents the tag indicating the Snowpark Python library version.
    /// </summary>
    public const string SnowparkPythonLibraryVersion = "@ES7";
    
    /// <summary>
    /// Represents the tag indicating the Snowpark Pandas library version.
    /// </summary>
    public const string SnowparkPandasLibraryVersion = "@ESP";

    /// <summary>
    /// Represents the tag indicating the session id.
    /// </summary>
    public const string SessionId = "@ES8";

    /// <summary>
    /// Represents the tag indicating the Snowpark Scala library version.
    /// </summary>
    public const string SnowparkScalaLibraryVersion = "@ES9";

    /// <summary>
    /// Represents the tag indicating the parsing statistics score.
    /// </summary>
    public const string ParsingScore = "@ES10";

    /// <summary>
    /// Represents the tag indicating the SQL language.
    /// </summary>
    public const string SqlLanguage = "@ES11";

    /// <summary>
    /// Represents the tag indicating the execution mode.
    /// </summary>
    public const string ExecutionMode = "@ESEM";

    /// <summary>
    /// Represents the tag indicating the count of Python files processed with Spark.
    /// </summary>
    public const string PythonFilesWithSpark = "@PFWS";

    /// <summary>
    /// Represents the tag indicating the count of Scala files processed with Spark.
    /// </summary>
    public const string ScalaFilesWithSpark = "@SFWS";

    /// <summary>
    /// Represents the tag indicating the count of Notebook files processed with Spark.
    /// </summary>
    public const string NotebookFilesWithSpark = "@NFWS";

    /// <summary>
    /// Represents the tag indicating the count of all files processed with Spark.
    /// </summary>
    public const string TotalFilesWithSpark = "@TFWS";

    /// <summary>
    /// Represents the tag indicating the count of all Python files.
    /// </summary>
    public const string PythonAllFiles = "@PAF";

    /// <summary>
    /// Represents the tag indicating the count of all Scala files.
    /// </summary>
    public const string ScalaAllFiles = "@SAF";

    /// <summary>
    /// Represents the tag indicating the count of all Notebook files.
    /// </summary>
    public const string NotebookAllFiles = "@NAF";
    
    /// <summary>
    /// Represents the tag indicating the count of all files.
    /// </summary>
    public const string TotalAllFiles = "@TAF";

    /// <summary>
    /// Represents the tag indicating the percentage of all Python files processed with Spark.
    /// </summary>
    public const string PythonPercentageFilesWithSpark = "@PPFWS";

    /// <summary>
    /// Represents the tag indicating the percentage of all Scala files processed with Spark.
    /// </summary>
    public const string ScalaPercentageFilesWithSpark = "@SPFWS";

    /// <summary>
    /// Represents the tag indicating the percentage of all Notebook files processed with Spark.
    /// </summary>
    public const string NotebookPercentageFilesWithSpark = "@NPFWS";

    /// <summary>
    /// Represents the tag indicating the percentage of all files processed with Spark.
    /// </summary>
    public const string TotalPercentageFilesWithSpark = "@TPFWS";

    /// <summary>
    /// Represents the tag indicating the count of Python files processed with supported usages.
    /// </summary>
    public const string PythonFilesWithSupportedUsages = "@PFSU";

    /// <summary>
    /// Represents the tag indicating the count of Scala files processed with supported usages.
    /// </summary>
    public const string ScalaFilesWithSupportedUsages = "@SFSU";

    /// <summary>
    /// Represents the tag indicating the count of Notebook files processed with supported usages.
    /// </summary>
    public const string NotebookFilesWithSupportedUsages = "@NFSU";

    /// <summary>
    /// Represents the tag indicating the count of all files processed with supported usages.
    /// </summary>
    public const string TotalFilesWithSupportedUsages = "@TFSU";

    /// <summary>
    /// Represents the tag indicating the count of Python files processed with unsupported usages.
    /// </summary>
    public const string PythonFilesWithUnsupportedUsages = "@PFWUU";

    /// <summary>
    /// Represents the tag indicating the count of Scala files processed with unsupported usages.
    /// </summary>
    public const string ScalaFilesWithUnsupportedUsages = "@SFWUU";

    /// <summary>
    /// Represents the tag indicating the count of Notebook files processed with unsupported usages.
    /// </summary>
    public const string NotebookFilesWithUnsupportedUsages = "@NFWUU";

    /// <summary>
    /// Represents the tag indicating the count of all files processed with unsupported usages.
    /// </summary>
    public const string TotalFilesWithUnsupportedUsages = "@TFWUU";

    /// <summary>
    /// Represents the tag indicating the percentage of Python files processed with supported usages.
    /// </summary>
    public const string PythonPercentageOfFilesWithSupportedUsages = "@PPFSU";

    /// <summary>
    /// Represents the tag indicating the percentage of Scala files processed with supported usages.
    /// </summary>
    public const string ScalaPercentageOfFilesWithSupportedUsages = "@SPFSU";

    /// <summary>
    /// Represents the tag indicating the percentage of Notebook files processed with supported usages.
    /// </summary>
    public const string NotebookPercentageOfFilesWithSupportedUsages = "@NPFSU";

    /// <summary>
    /// Represents the tag indicating the percentage of all files processed with supported usages.
    /// </summary>
    public const string TotalPercentageOfFilesWithSupportedUsages = "@TPFSU";

    /// <summary>
    /// Represents the tag indicating the percentage of Python files processed with unsupported usages.
    /// </summary>
    public const string PythonPercentageOfFilesWithUnsupportedUsages = "@PPFWUU";

    /// <summary>
    /// Represents the tag indicating the percentage of Scala files processed with unsupported usages.
    /// </summary>
    public const string ScalaPercentageOfFilesWithUnsupportedUsages = "@SPFWUU";

    /// <summary>
    /// Represents the tag indicating the percentage of Notebook files processed with unsupported usages.
    /// </summary>
    public const string NotebookPercentageOfFilesWithUnsupportedUsages = "@NPFWUU";

    /// <summary>
    /// Represents the tag indicating the percentage of all files processed with unsupported usages.
    /// </summary>
    public const string TotalPercentageOfFilesWithUnsupportedUsages = "@TPFWUU";
    
    #endregion

    #region SCOS report tags

    /// <summary>
    /// Represents the tag indicating the SCOS readiness score.
    /// </summary>
    public const string ScosReadinessScore = "@SCOSRS";
    
    /// <summary>
    /// Represents the tag indicating the SCOS Identified usages.
    /// </summary>
    public const string ScosIdentifiedUsages = "@SCOSIU";
    
    /// <summary>
    /// Represents the tag indicating the SCOS supported usages.
    /// </summary>
    public const string ScosSupportedUsages = "@SCOSSU";
    
    /// <summary>
    /// Represents the tag indicating the SCOS percentage of RDD Usages.
    /// </summary>
    public const string ScosPercentageRddUsages = "@SCOSRDDU";
    
    /// <summary>
    /// Represents the tag indicating the SCOS percentage of ML Usages.
    /// </summary>
    public const string ScosPercentageMlUsages = "@SCOSMLU";
    
    #endregion

    // ---------------------------------------- Reused tags ------------------------------------------

    /// <summary>
    /// Constants for supported usages.
    /// </summary>
    private const string SupportedUsages = "SU";

    /// <summary>
    /// Constants for unsupported usages.
    /// </summary>
    private const string UnsupportedUsages = "UU";

    /// <summary>
    /// Constants for Snowpark readiness score.
    /// </summary>
    private const string SnowparkReadinessScore = "RS";

    /// <summary>
    /// Constants for warnings.
    /// </summary>
    private const string Warnings = "W";

    /// <summary>
    /// Constants for conversion errors.
    /// </summary>
    private const string ConversionErrors = "CE";

    /// <summary>
    /// Constants for parsing errors.
    /// </summary>
    private const string ParsingErrors = "PE";

    /// <summary>
    /// Constants for usages count.
    /// </summary>
    private const string UsagesCount = "UC";

    /// <summary>
    /// Constants for file count.
    /// </summary>
    private const string FileCount = "FC";

    /// <summary>
    /// Constants for count percentage.
    /// </summary>
    private const string CountPercentage = "PC%";

    /// <summary>
    /// Constants for lines of code.
    /// </summary>
    private const string LinesOfCode = "LC";

    /// <summary>
    /// Constants for comment lines.
    /// </summary>
    private const string CommentLines = "CL";

    /// <summary>
    /// Constants for blank lines.
    /// </summary>
    private const string BlankLines = "BL";

    /// <summary>
    /// Constants for file type count.
    /// </summary>
    private const string FileTypeCount = "FTC";

    /// <summary>
    /// Constants for files percentage.
    /// </summary>
    private const string FilesPercentage = "FP%";

    /// <summary>
    /// Constants for calls count.
    /// </summary>
    private const string CallsCount = "CC";

    /// <summary>
    /// Constants for import calls percentage.
    /// </summary>
    private const string ImportCallsPercentage = "ICP%";

    /// <summary>
    /// Constants for support categories count.
    /// </summary>
    private const string SupportCategoriesCount = "SC";

    /// <summary>
    /// Constants for support categories percentage.
    /// </summary>
    private const string SupportCategoriesPercentage = "SP%";

    /// <summary>
    /// Constants for count of files.
    /// </summary>
    private const string CountOfFiles = "CF";

    /// <summary>
    /// Constants for percentage of files.
    /// </summary>
    private const string PercentageOfFiles = "PP%";

    /// <summary>
    /// Dictionary containing Spark API usages rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> SparkApiUsagesTableRowsTags =
        new Dictionary<string, string>
        {
            ["org.apache.spark.sql.DataFrame"] = "@DF",
            ["pyspark.sql.dataframe.DataFrame"] = "@DF",
            ["org.apache.spark.sql.Column"] = "@C",
            ["pyspark.sql.column.Column"] = "@C",
            ["org.apache.spark.sql.functions"] = "@F",
            ["pyspark.sql.functions"] = "@F",
            ["org.apache.spark.sql.rdd"] = "@R",
            ["pyspark.rdd.RDD"] = "@R",
            ["org.apache.spark.sql.SparkSession"] = "@SS",
            ["pyspark.sql.session.SparkSession"] = "@SS",
            ["Others"] = "@O",
            ["Total"] = "@T"
        };

    /// <summary>
    /// Dictionary containing issue breakdown tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> IssuesBreakdownTableRowsTags =
        new Dictionary<string, string>
        {
            ["NumberOfIssues"] = "@NI",
            ["NumberOfUniqueIssues"] = "@NUI"
        };

    /// <summary>
    /// Dictionary containing file other usages rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> FileContentTableRowsTags =
        new Dictionary<string, string>
        {
            ["SparkUsages"] = "@PU",
            ["PandasUsages"] = "@P",
            ["EmbeddedSql"] = "@ES"
        };

    /// <summary>
    /// Dictionary containing Spark usage summary rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> SparkUsageSummaryTableRowsTags =
        new Dictionary<string, string>
        {
            ["SupportedUsages"] = "@S",
            ["UnsupportedUsages"] = "@U",
            ["TotalUsages"] = "@T"
        };

    /// <summary>
    /// Dictionary containing support usages categories rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> SupportUsagesCategoryRowTags =
        new Dictionary<string, string>
        {
            ["Direct"] = "@D",
            ["Partial"] = "@P",
            ["Rename"] = "@R",
            ["Helper"] = "@H",
            ["Transformation"] = "@T",
            ["WorkAround"] = "@WA",
            ["NotSupported"] = "@NS",
            ["Pending"] = "@PE",
            ["NotDefined"] = "@ND",
            ["TotalCategories"] = "@TC"
        };


    /// <summary>
    /// Dictionary containing sizing rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> SizingRowTags =
        new Dictionary<string, string>
        {
            ["XS"] = "@XS",
            ["S"] = "@S",
            ["M"] = "@M",
            ["L"] = "@L",
            ["XL"] = "@XL",
            ["T"] = "@T"
        };

    /// <summary>
    /// Dictionary containing file types summary rows tags for the Assessment DOCX.
    /// </summary>
    private static readonly IDictionary<string, string> FileTypeRowTags =
        new Dictionary<string, string>
        {
            ["Python"] = "@PY",
            ["Scala"] = "@SC",
            ["SQL"] = "@SQ",
            ["HiveSql"] = "@HV",
            ["Notebook"] = "@NB",
            ["Other"] = "@OT",
            ["Total"] = "@TO"
        };

    /// <summary>
    /// Generates tags for Spark usage summary rows.
    /// </summary>
    public static Dictionary<string, string> GenerateSparkUsageSummaryRowTags(string rowName)
    {
        // An unknown row name leaves the abbreviation null, and concatenation treats null as
        // empty, so the tags lose their prefix instead of throwing. For example, "SupportedUsages"
        // gives "@SUC", "@SFC" and "@SPC%".
        SparkUsageSummaryTableRowsTags.TryGetValue(rowName, out var abbreviation);
        // The keys come from nameof, so they are the constant names such as "UsagesCount" rather
        // than their values. Percentage uses a literal key.
        return new Dictionary<string, string>
        {
            { nameof(UsagesCount), abbreviation + UsagesCount },
            { nameof(FileCount), abbreviation + FileCount },
            { "Percentage", abbreviation + CountPercentage }
        };
    }
    
    /// <summary>
    /// Generates tags for file content rows.
    /// </summary>
    public static Dictionary<string, string> GenerateFileContentRowTags(string rowName)
    {
        // An unknown row name yields tags without a prefix. For example, "SparkUsages" gives
        // "@PUCF" and "@PUPP%".
        FileContentTableRowsTags.TryGetValue(rowName, out var abbreviation);
        return new Dictionary<string, string>
        {
            { nameof(CountOfFiles), abbreviation + CountOfFiles },
            { nameof(PercentageOfFiles), abbreviation + PercentageOfFiles },
        };
    }

    /// <summary>
    /// Generates tags for support usages categories.
    /// </summary>
    public static Dictionary<string, string> GenerateSupportUsagesCategoryRowTags(string rowName)
    {
        // For example, "WorkAround" gives "@WASC" and "@WASP%". An unknown row name yields just
        // "SC" and "SP%".
        SupportUsagesCategoryRowTags.TryGetValue(rowName, out var abbreviation);
        return new Dictionary<string, string>
        {
            { nameof(SupportCategoriesCount), abbreviation + SupportCategoriesCount },
            { nameof(SupportCategoriesPercentage), abbreviation + SupportCategoriesPercentage }
        };
    }
    
    /// <summary>
    /// Generates tags for issues breakdown table rows.
    /// </summary>
    public static Dictionary<string, string> GenerateIssuesBreakdownRowTags(string rowName)
    {
        // For example, "NumberOfIssues" gives "@NIW", "@NICE" and "@NIPE". An unknown row name
        // yields tags without a prefix.
        IssuesBreakdownTableRowsTags.TryGetValue(rowName, out var abbreviation);
        return new Dictionary<string, string>
        {
            { nameof(Warnings), abbreviation + Warnings },
            { nameof(ConversionErrors), abbreviation + ConversionErrors },
            { nameof(ParsingErrors), abbreviation + ParsingErrors }
        };
    }

    /// <summary>
    /// Generates tags for sizing rows.
    /// </summary>
    public static Dictionary<string, string> GenerateSizingRowTags(string abbreviation)
    {
        // The parameter is a row key looked up in SizingRowTags. For example, "XL" gives
        // "@XL_Count" and "@XL_Percentage"; an unknown key gives "_Count" and "_Percentage".
        SizingRowTags.TryGetValue(abbreviation, out var tag);
        return new Dictionary<string, string>
        {
            { "Count", tag + "_Count" },
            { "Percentage", tag + "_Percentage" }
        };
    }

    /// <summary>
    /// Generates tags for file type summary rows.
    /// </summary>
    public static Dictionary<string, string> GenerateFileTypeSummaryRowTags(string abbreviation)
    {
        // Unlike the other generators, the FileCount key is the constant's value "FC", not its
        // name. For example, "Python" gives "@PYLOC", "@PYFC" and "@PYPTF".
        FileTypeRowTags.TryGetValue(abbreviation, out var tag);
        return new Dictionary<string, string>
        {
            {"LOC", tag + "LOC"},
            {FileCount, tag + FileCount},
            {"PTF", tag + "PTF"}
        };
    }
}
