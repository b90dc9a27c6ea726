/*
 * Turns an assessment summary into one flat JSON object whose values are all strings, and returns
 * its text. GenerateReportContent calls LoadJsonObject, which runs one section method per part of
 * the summary in a fixed order. Each section reads its slice of reportInfo and adds keys to the
 * shared jsonReport object, passing every value through the FormatValue overloads. Tables are
 * mapped in one of three ways: rows by fixed position, rows looked up by name through four-entry
 * key arrays, or the first few rows plus a merged Other row. Keys are added rather than
 * overwritten, so each instance builds its report only once.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.JSON.Generator
{
    /// <summary>
    /// A report generator whose output is JSON text rather than a filled template. Its only state
    /// is the summary passed to the constructor and the JObject it fills from that summary.
    /// </summary>
    public class DetailedJsonReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Written for counts when a value is null, empty or a lone dash. With the percentage flag
        /// set, FormatValue turns it into 0%.
        /// </summary>
        private const string ZeroValue = "0";
        /// <summary>
        /// Suffix that FormatValue appends to percentage strings lacking it. Its presence anywhere
        /// in a value suppresses the append, so 12% is left as is.
        /// </summary>
        private const string PercentageSymbol = "%";

        //JSON Keys
        private const string IsDetailedReport = nameof(IsDetailedReport);
        /// <summary>
        /// Keys declared with nameof make the JSON property name equal to the constant's
        /// identifier. Renaming one of these constants therefore renames the key that consumers of
        /// the report read.
        /// </summary>
        private const string TotalFiles = nameof(TotalFiles);
        private const string ConversionTime = nameof(ConversionTime);
        private const string TotalLinesOfCode = nameof(TotalLinesOfCode);
        private const string TotalTypes = nameof(TotalTypes);
        /// <summary>
        /// This key is a quoted literal, so the output property is SparkUsages whatever the
        /// constant is called. The same holds for every other constant here that is given a quoted
        /// value.
        /// </summary>
        private const string SparkApiUsages = "SparkUsages";
        private const string FilesWithSpark = nameof(FilesWithSpark);
        private const string SparkIdentifiedUsages = nameof(SparkIdentifiedUsages);
        /// <summary>
        /// Literal key: the readiness score label is written under the exact string shown, not
        /// under the constant's name.
        /// </summary>
        private const string SnowparkReadinessScore = "ReadinesScore";
        private const string SnowparkReadinessScoreColor = nameof(SnowparkReadinessScoreColor);
        private const string SnowparkReadinessScoreMarginError = nameof(SnowparkReadinessScoreMarginError);
        private const string PythonReadinessScore = nameof(PythonReadinessScore);
        private const string ScalaReadinessScore = nameof(ScalaReadinessScore);
        private const string SqlReadinessScore = nameof(SqlReadinessScore);
        private const string SqlReadinessScoreColor = nameof(SqlReadinessScoreColor);
        private const string SqlTotalLinesOfCode = nameof(SqlTotalLinesOfCode);
        private const string SqlTotalConvertedLinesOfCode = nameof(SqlTotalConvertedLinesOfCode);
        private const string ProcessedCodeFiles = nameof(ProcessedCodeFiles);
        private const string ProcessedNotebookFiles = nameof(ProcessedNotebookFiles);
        private const string ProcessedCodeFilesWithParsingErrors = nameof(ProcessedCodeFilesWithParsingErrors);
        private const string ProcessedNotebookFilesWithParsingErrors = nameof(ProcessedNotebookFilesWithParsingErrors);
        private const string ParsingScore = nameof(ParsingScore);
        private const string ThirdPartyLibrariesReadinessScore = nameof(ThirdPartyLibrariesReadinessScore);
        private const string ThirdPartyLibrariesReadinessScoreColor = nameof(ThirdPartyLibrariesReadinessScoreColor);
        private const string ThirdPartyLibrariesIdentifiedCalls = nameof(ThirdPartyLibrariesIdentifiedCalls);
        private const string ThirdPartyLibrariesSupportedCalls = nameof(ThirdPartyLibrariesSupportedCalls);
        private const string UsagesReadyForConversion = nameof(UsagesReadyForConversion);
        private const string CustomerName = nameof(CustomerName);
        private const string CustomerCompany = nameof(CustomerCompany);
        private const string CustomerEmail = nameof(CustomerEmail);
        private const string ExecutionId = nameof(ExecutionId);
        private const string SessionId = nameof(SessionId);
        private const string Timestamp = nameof(Timestamp);
        private const string SnowConvertVersion = nameof(SnowConvertVersion);
        private const string SnowparkPythonLibraryVersion = nameof(SnowparkPythonLibraryVersion);
        private const string SnowparkPandasLibraryVersion = nameof(SnowparkPandasLibraryVersion);
        private const string SnowparkScalaLibraryVersion = nameof(SnowparkScalaLibraryVersion);
        /// <summary>
        /// The constants ending in Name are not JSON keys. FileExtensionSummaryRow compares them,
        /// ignoring case, with each row's Name to find the row, so py also matches a row named PY.
        /// The other three constants in each group are the keys that row fills.
        /// </summary>
        private const string FileTypeSummaryPyName = "py"; //Text: Python: File type summary table keys
        private const string FileTypeSummaryPyLinesOfCode = nameof(FileTypeSummaryPyLinesOfCode);
        private const string FileTypeSummaryPyFileCount = nameof(FileTypeSummaryPyFileCount);
        private const string FileTypeSummaryPyPercentage = nameof(FileTypeSummaryPyPercentage);

        /// <summary>
        /// Keys filled by ScosStatsSummary. Its two percentage keys receive the stats values
        /// without the percentage flag.
        /// </summary>
        private const string ScosIdentifiedUsages = nameof(ScosIdentifiedUsages);
        private const string ScosSupportedUsages = nameof(ScosSupportedUsages);
        private const string ScosReadinessScore = nameof(ScosReadinessScore);
        private const string ScosReadinessScoreColor = nameof(ScosReadinessScoreColor);
        private const string ScosPercentageRddUsages = nameof(ScosPercentageRddUsages);
        private const string ScosPercentageMlUsages = nameof(ScosPercentageMlUsages);

        private const string FileTypeSummaryScalaName = "scala"; //Text: Scala: File type summary table keys
        private const string FileTypeSummaryScalaLinesOfCode = nameof(FileTypeSummaryScalaLinesOfCode);
        private const string FileTypeSummaryScalaFileCount = nameof(FileTypeSummaryScalaFileCount);
        private const string FileTypeSummaryScalaPercentage = nameof(FileTypeSummaryScalaPercentage);

        private const string FileTypeSummaryIpynbName = "ipynb"; //Text: Ipynb: File type summary table keys
        private const string FileTypeSummaryIpynbLinesOfCode = nameof(FileTypeSummaryIpynbLinesOfCode);
        private const string FileTypeSummaryIpynbFileCount = nameof(FileTypeSummaryIpynbFileCount);
        private const string FileTypeSummaryIpynbPercentage = nameof(FileTypeSummaryIpynbPercentage);

        private const string FileTypeSummaryPythonName = "python"; //Text: Python: File type summary table keys
        private const string FileTypeSummaryPythonLinesOfCode = nameof(FileTypeSummaryPythonLinesOfCode);
        private const string FileTypeSummaryPythonFileCount = nameof(FileTypeSummaryPythonFileCount);
        private const string FileTypeSummaryPythonPercentage = nameof(FileTypeSummaryPythonPercentage);

        private const string FileTypeSummarySqlName = "sql"; //Text: Sql: File type summary table keys
        private const string FileTypeSummarySqlLinesOfCode = nameof(FileTypeSummarySqlLinesOfCode);
        private const string FileTypeSummarySqlFileCount = nameof(FileTypeSummarySqlFileCount);
        private const string FileTypeSummarySqlPercentage = nameof(FileTypeSummarySqlPercentage);

        private const string FileTypeSummaryHiveSqlName = "hql"; //Text: Hive SQL: File type summary table keys
        private const string FileTypeSummaryHiveSqlLinesOfCode = nameof(FileTypeSummaryHiveSqlLinesOfCode);
        private const string FileTypeSummaryHiveSqlFileCount = nameof(FileTypeSummaryHiveSqlFileCount);
        private const string FileTypeSummaryHiveSqlPercentage = nameof(FileTypeSummaryHiveSqlPercentage);

        /// <summary>
        /// The asterisks are part of the matched name. Only a row named Ignored** (in any letter
        /// case) fills these keys; when there is none they get 0, 0 and 0%.
        /// </summary>
        private const string FileTypeSummaryIgnoredName = "Ignored**"; //Text: Ignored: File type summary table keys
        private const string FileTypeSummaryIgnoredLinesOfCode = nameof(FileTypeSummaryIgnoredLinesOfCode);
        private const string FileTypeSummaryIgnoredFileCount = nameof(FileTypeSummaryIgnoredFileCount);
        private const string FileTypeSummaryIgnoredPercentage = nameof(FileTypeSummaryIgnoredPercentage);

        private const string FileTypeSummaryOtherName = "other*"; //Text: Other: File type summary table keys
        private const string FileTypeSummaryOtherLinesOfCode = nameof(FileTypeSummaryOtherLinesOfCode);
        private const string FileTypeSummaryOtherFileCount = nameof(FileTypeSummaryOtherFileCount);
        private const string FileTypeSummaryOtherPercentage = nameof(FileTypeSummaryOtherPercentage);

        /// <summary>
        /// The total row is matched by name like the others and is not computed from the rows above
        /// it. If the table has no row named total, its keys are written as 0, 0 and 0%.
        /// </summary>
        private const string FileTypeSummaryTotalName = "total"; //Text: Total: File type summary table keys
        private const string FileTypeSummaryTotalLinesOfCode = nameof(FileTypeSummaryTotalLinesOfCode);
        private const string FileTypeSummaryTotalFileCount = nameof(FileTypeSummaryTotalFileCount);
        private const string FileTypeSummaryTotalPercentage = nameof(FileTypeSummaryTotalPercentage);

        /// <summary>
        /// Keys for a grid of six rows by three languages: five size buckets plus a total, each
        /// holding a Python, a Scala and a SQL notebook count. NotebookSizingByLanguage fills them
        /// by row position.
        /// </summary>
        private const string NotebookSizingByLanguageXsPythonNotebooksCount = nameof(NotebookSizingByLanguageXsPythonNotebooksCount);
        private const string NotebookSizingByLanguageSPythonNotebooksCount = nameof(NotebookSizingByLanguageSPythonNotebooksCount);
        private const string NotebookSizingByLanguageMPythonNotebooksCount = nameof(NotebookSizingByLanguageMPythonNotebooksCount);
        private const string NotebookSizingByLanguageLPythonNotebooksCount = nameof(NotebookSizingByLanguageLPythonNotebooksCount);
        private const string NotebookSizingByLanguageXlPythonNotebooksCount = nameof(NotebookSizingByLanguageXlPythonNotebooksCount);
        private const string NotebookSizingByLanguageTotalPythonNotebooksCount = nameof(NotebookSizingByLanguageTotalPythonNotebooksCount);
        private const string NotebookSizingByLanguageXsScalaNotebooksCount = nameof(NotebookSizingByLanguageXsScalaNotebooksCount);
        private const string NotebookSizingByLanguageSScalaNotebooksCount = nameof(NotebookSizingByLanguageSScalaNotebooksCount);
        private const string NotebookSizingByLanguageMScalaNotebooksCount = nameof(NotebookSizingByLanguageMScalaNotebooksCount);
        private const string NotebookSizingByLanguageLScalaNotebooksCount = nameof(NotebookSizingByLanguageLScalaNotebooksCount);
        private const string NotebookSizingByLanguageXlScalaNotebooksCount = nameof(NotebookSizingByLanguageXlScalaNotebooksCount);
        private const string NotebookSizingByLanguageTotalScalaNotebooksCount = nameof(NotebookSizingByLanguageTotalScalaNotebooksCount);
        private const string NotebookSizingByLanguageXsSqlNotebooksCount = nameof(NotebookSizingByLanguageXsSqlNotebooksCount);
        private const string NotebookSizingByLanguageSSqlNotebooksCount = nameof(NotebookSizingByLanguageSSqlNotebooksCount);
        private const string NotebookSizingByLanguageMSqlNotebooksCount = nameof(NotebookSizingByLanguageMSqlNotebooksCount);
        private const string NotebookSizingByLanguageLSqlNotebooksCount = nameof(NotebookSizingByLanguageLSqlNotebooksCount);
        private const string NotebookSizingByLanguageXlSqlNotebooksCount = nameof(NotebookSizingByLanguageXlSqlNotebooksCount);
        private const string NotebookSizingByLanguageTotalSqlNotebooksCount = nameof(NotebookSizingByLanguageTotalSqlNotebooksCount);

        /// <summary>
        /// Lines of code and cell counts per notebook language. NotebookStatByLanguage fills them
        /// from rows 0 to 3 in the order Python, Scala, SQL, total.
        /// </summary>
        private const string NotebookStatsByLanguageLocPython = nameof(NotebookStatsByLanguageLocPython);
        private const string NotebookStatsByLanguageCellsPython = nameof(NotebookStatsByLanguageCellsPython);
        private const string NotebookStatsByLanguageLocScala = nameof(NotebookStatsByLanguageLocScala);
        private const string NotebookStatsByLanguageCellsScala = nameof(NotebookStatsByLanguageCellsScala);
        private const string NotebookStatsByLanguageLocSql = nameof(NotebookStatsByLanguageLocSql);
        private const string NotebookStatsByLanguageCellsSql = nameof(NotebookStatsByLanguageCellsSql);
        private const string NotebookStatsByLanguageLocTotal = nameof(NotebookStatsByLanguageLocTotal);
        private const string NotebookStatsByLanguageCellsTotal = nameof(NotebookStatsByLanguageCellsTotal);

        /// <summary>
        /// Row 0 of the file content table supplies the Spark usage keys and row 1 supplies the
        /// embedded SQL keys.
        /// </summary>
        private const string SourceFileContentSparkUsagesFileCount = nameof(SourceFileContentSparkUsagesFileCount);
        private const string SourceFileContentEmbeddedSqlFileCount = nameof(SourceFileContentEmbeddedSqlFileCount);
        private const string SourceFileContentSparkUsagesPercentage = nameof(SourceFileContentSparkUsagesPercentage);
        private const string SourceFileContentEmbeddedSqlPercentage = nameof(SourceFileContentEmbeddedSqlPercentage);

        /// <summary>
        /// File sizing keys hold one abbreviation, count and percentage per bucket from extra small
        /// to extra large, plus a total count and percentage. SourceFileSizing reads them from rows
        /// 0 to 5 by position.
        /// </summary>
        private const string FileSizingExtraSmallAbrreviation = nameof(FileSizingExtraSmallAbrreviation);
        private const string FileSizingSmallAbrreviation = nameof(FileSizingSmallAbrreviation);
        private const string FileSizingMediumAbrreviation = nameof(FileSizingMediumAbrreviation);
        private const string FileSizingLargeAbrreviation = nameof(FileSizingLargeAbrreviation);
        private const string FileSizingExtraLargeAbrreviation = nameof(FileSizingExtraLargeAbrreviation);
        private const string FileSizingExtraSmallFileCount = nameof(FileSizingExtraSmallFileCount);
        private const string FileSizingSmallFileCount = nameof(FileSizingSmallFileCount);
        private const string FileSizingMediumFileCount = nameof(FileSizingMediumFileCount);
        private const string FileSizingLargeFileCount = nameof(FileSizingLargeFileCount);
        private const string FileSizingTotalFileCount = nameof(FileSizingTotalFileCount);
        private const string FileSizingExtraSmallPercentage = nameof(FileSizingExtraSmallPercentage);
        private const string FileSizingSmallPercentage = nameof(FileSizingSmallPercentage);
        private const string FileSizingMediumPercentage = nameof(FileSizingMediumPercentage);
        private const string FileSizingLargePercentage = nameof(FileSizingLargePercentage);
        private const string FileSizingExtraLargePercentage = nameof(FileSizingExtraLargePercentage);
        private const string FileSizingExtraLargeFileCount = nameof(FileSizingExtraLargeFileCount);
        private const string FileSizingTotalPercentage = nameof(FileSizingTotalPercentage);

        /// <summary>
        /// Supported, unsupported and total usage keys, taken from rows 0, 1 and 2 of the Spark
        /// usage summary table.
        /// </summary>
        private const string OverallUsageClassificationSupportedUsagesUsagesCount = nameof(OverallUsageClassificationSupportedUsagesUsagesCount);
        private const string OverallUsageClassificationSupportedUsagesFilesCount = nameof(OverallUsageClassificationSupportedUsagesFilesCount);
        private const string OverallUsageClassificationSupportedUsagesPercentage = nameof(OverallUsageClassificationSupportedUsagesPercentage);
        private const string OverallUsageClassificationUnsupportedUsagesUsagesCount = nameof(OverallUsageClassificationUnsupportedUsagesUsagesCount);
        private const string OverallUsageClassificationUnsupportedUsagesFilesCount = nameof(OverallUsageClassificationUnsupportedUsagesFilesCount);
        private const string OverallUsageClassificationUnsupportedUsagesPercentage = nameof(OverallUsageClassificationUnsupportedUsagesPercentage);
        private const string OverallUsageClassificationTotalUsagesCount = nameof(OverallUsageClassificationTotalUsagesCount);
        private const string OverallUsageClassificationTotalFilesCount = nameof(OverallUsageClassificationTotalFilesCount);
        private const string OverallUsageClassificationTotalPercentage = nameof(OverallUsageClassificationTotalPercentage);

        /// <summary>
        /// Each categorization group pairs a Name with three keys: supported usages, unsupported
        /// usages and readiness percentage. The Name is matched against ApiUsagesTableRow.Category,
        /// ignoring case.
        /// </summary>
        private const string SparkApiUsageByCategorizationDataFrameName = "DataFrame";
        private const string SparkApiUsageByCategorizationDataFrameSupportedUsages = nameof(SparkApiUsageByCategorizationDataFrameSupportedUsages);
        private const string SparkApiUsageByCategorizationDataFrameUnsupportedUsages = nameof(SparkApiUsageByCategorizationDataFrameUnsupportedUsages);
        private const string SparkApiUsageByCategorizationDataFramePercentage = nameof(SparkApiUsageByCategorizationDataFramePercentage);
        private const string SparkApiUsageByCategorizationColumnName = "Column";
        private const string SparkApiUsageByCategorizationColumnSupportedUsages = nameof(SparkApiUsageByCategorizationColumnSupportedUsages);
        private const string SparkApiUsageByCategorizationColumnUnsupportedUsages = nameof(SparkApiUsageByCategorizationColumnUnsupportedUsages);
        private const string SparkApiUsageByCategorizationColumnPercentage = nameof(SparkApiUsageByCategorizationColumnPercentage);
        private const string SparkApiUsageByCategorizationFunctionsName = "functions";
        private const string SparkApiUsageByCategorizationFunctionsSupportedUsages = nameof(SparkApiUsageByCategorizationFunctionsSupportedUsages);
        private const string SparkApiUsageByCategorizationFunctionsUnsupportedUsages = nameof(SparkApiUsageByCategorizationFunctionsUnsupportedUsages);
        private const string SparkApiUsageByCategorizationFunctionsPercentage = nameof(SparkApiUsageByCategorizationFunctionsPercentage);
        private const string SparkApiUsageByCategorizationRddName = "Rdd";
        private const string SparkApiUsageByCategorizationRddSupportedUsages = nameof(SparkApiUsageByCategorizationRddSupportedUsages);
        private const string SparkApiUsageByCategorizationRddUnsupportedUsages = nameof(SparkApiUsageByCategorizationRddUnsupportedUsages);
        private const string SparkApiUsageByCategorizationRddPercentage = nameof(SparkApiUsageByCategorizationRddPercentage);
        private const string SparkApiUsageByCategorizationSparkSessionName = "SparkSession";
        private const string SparkApiUsageByCategorizationSparkSessionSupportedUsages = nameof(SparkApiUsageByCategorizationSparkSessionSupportedUsages);
        private const string SparkApiUsageByCategorizationSparkSessionUnsupportedUsages = nameof(SparkApiUsageByCategorizationSparkSessionUnsupportedUsages);
        private const string SparkApiUsageByCategorizationSparkSessionPercentage = nameof(SparkApiUsageByCategorizationSparkSessionPercentage);
        /// <summary>
        /// Others is never looked up by name. SparkApiUsageCategorizationOtherRow builds this row
        /// from every category outside the five named ones and Total, so a table row literally
        /// called Others is summed into it.
        /// </summary>
        private const string SparkApiUsageByCategorizationOtherName = "Others";
        private const string SparkApiUsageByCategorizationOthersSupportedUsages = nameof(SparkApiUsageByCategorizationOthersSupportedUsages);
        private const string SparkApiUsageByCategorizationOthersUnsupportedUsages = nameof(SparkApiUsageByCategorizationOthersUnsupportedUsages);
        private const string SparkApiUsageByCategorizationOthersPercentage = nameof(SparkApiUsageByCategorizationOthersPercentage);
        private const string SparkApiUsageByCategorizationTotalName = "Total";
        private const string SparkApiUsageByCategorizationTotalSupportedUsages = nameof(SparkApiUsageByCategorizationTotalSupportedUsages);
        private const string SparkApiUsageByCategorizationTotalUnsupportedUsages = nameof(SparkApiUsageByCategorizationTotalUnsupportedUsages);
        private const string SparkApiUsageByCategorizationTotalPercentage = nameof(SparkApiUsageByCategorizationTotalPercentage);

        /// <summary>
        /// Ten count-and-percentage pairs. SparkApiUsagesByStats fills them from rows 0 to 9 of the
        /// support category table in this declaration order, ending with the total.
        /// </summary>
        private const string SparkApiUsageByStatusDirectCount = nameof(SparkApiUsageByStatusDirectCount);
        private const string SparkApiUsageByStatusDirectPercentage = nameof(SparkApiUsageByStatusDirectPercentage);
        private const string SparkApiUsageByStatusPartialCount = nameof(SparkApiUsageByStatusPartialCount);
        private const string SparkApiUsageByStatusPartialPercentage = nameof(SparkApiUsageByStatusPartialPercentage);
        private const string SparkApiUsageByStatusRenameCount = nameof(SparkApiUsageByStatusRenameCount);
        private const string SparkApiUsageByStatusRenamePercentage = nameof(SparkApiUsageByStatusRenamePercentage);
        private const string SparkApiUsageByStatusHelperCount = nameof(SparkApiUsageByStatusHelperCount);
        private const string SparkApiUsageByStatusHelperPercentage = nameof(SparkApiUsageByStatusHelperPercentage);
        private const string SparkApiUsageByStatusTransformationCount = nameof(SparkApiUsageByStatusTransformationCount);
        private const string SparkApiUsageByStatusTransformationPercentage = nameof(SparkApiUsageByStatusTransformationPercentage);
        private const string SparkApiUsageByStatusWorkAroundCount = nameof(SparkApiUsageByStatusWorkAroundCount);
        private const string SparkApiUsageByStatusWorkAroundPercentage = nameof(SparkApiUsageByStatusWorkAroundPercentage);
        private const string SparkApiUsageByStatusNotSupportedCount = nameof(SparkApiUsageByStatusNotSupportedCount);
        private const string SparkApiUsageByStatusNotSupportedPercentage = nameof(SparkApiUsageByStatusNotSupportedPercentage);
        private const string SparkApiUsageByStatusPendingCount = nameof(SparkApiUsageByStatusPendingCount);
        private const string SparkApiUsageByStatusPendingPercentage = nameof(SparkApiUsageByStatusPendingPercentage);
        private const string SparkApiUsageByStatusNotDefinedCount = nameof(SparkApiUsageByStatusNotDefinedCount);
        private const string SparkApiUsageByStatusNotDefinedPercentage = nameof(SparkApiUsageByStatusNotDefinedPercentage);
        private const string SparkApiUsageByStatusTotalCount = nameof(SparkApiUsageByStatusTotalCount);
        private const string SparkApiUsageByStatusTotalPercentage = nameof(SparkApiUsageByStatusTotalPercentage);

        /// <summary>
        /// Rows 1 to 3 hold the first three import rows, Row4 holds the merged Other row and Row5
        /// holds the total. ImportCallTotal repeats the total row's count.
        /// </summary>
        private const string ImportCallTotal = nameof(ImportCallTotal);
        private const string ImportCallRow1Name = nameof(ImportCallRow1Name);
        private const string ImportCallRow1SupportedInSnowpark = nameof(ImportCallRow1SupportedInSnowpark);
        private const string ImportCallRow1CountsOfAllImports = nameof(ImportCallRow1CountsOfAllImports);
        private const string ImportCallRow1Percentage = nameof(ImportCallRow1Percentage);
        private const string ImportCallRow2Name = nameof(ImportCallRow2Name);
        private const string ImportCallRow2SupportedInSnowpark = nameof(ImportCallRow2SupportedInSnowpark);
        private const string ImportCallRow2CountsOfAllImports = nameof(ImportCallRow2CountsOfAllImports);
        private const string ImportCallRow2Percentage = nameof(ImportCallRow2Percentage);
        private const string ImportCallRow3Name = nameof(ImportCallRow3Name);
        private const string ImportCallRow3SupportedInSnowpark = nameof(ImportCallRow3SupportedInSnowpark);
        private const string ImportCallRow3CountsOfAllImports = nameof(ImportCallRow3CountsOfAllImports);
        private const string ImportCallRow3Percentage = nameof(ImportCallRow3Percentage);
        private const string ImportCallRow4Name = nameof(ImportCallRow4Name);
        private const string ImportCallRow4SupportedInSnowpark = nameof(ImportCallRow4SupportedInSnowpark);
        private const string ImportCallRow4CountsOfAllImports = nameof(ImportCallRow4CountsOfAllImports);
        private const string ImportCallRow4Percentage = nameof(ImportCallRow4Percentage);
        private const string ImportCallRow5Name = nameof(ImportCallRow5Name);
        private const string ImportCallRow5SupportedInSnowpark = nameof(ImportCallRow5SupportedInSnowpark);
        private const string ImportCallRow5CountsOfAllImports = nameof(ImportCallRow5CountsOfAllImports);
        private const string ImportCallRow5Percentage = nameof(ImportCallRow5Percentage);

        /// <summary>
        /// Prefix for the generated pandas keys. GetPandasApiUsagesRowNames appends a 1-based slot
        /// number and a suffix, giving for example PandasApiUsagesRow2Usages.
        /// </summary>
        private const string PandasApiUsagesRow = nameof(PandasApiUsagesRow);

        /// <summary>
        /// The Number keys come from row 0 of the issues breakdown table and the NumberUnique keys
        /// from row 1. Each is split into warnings, conversion errors and parsing errors.
        /// </summary>
        private const string IssuesSummaryNumberIssuesWarnings = nameof(IssuesSummaryNumberIssuesWarnings);
        private const string IssuesSummaryNumberIssuesConversionIssues = nameof(IssuesSummaryNumberIssuesConversionIssues);
        private const string IssuesSummaryNumberIssuesParsingIssues = nameof(IssuesSummaryNumberIssuesParsingIssues);
        private const string IssuesSummaryNumberUniqueIssuesWarnings = nameof(IssuesSummaryNumberUniqueIssuesWarnings);
        private const string IssuesSummaryNumberUniqueIssuesConversionIssues = nameof(IssuesSummaryNumberUniqueIssuesConversionIssues);
        private const string IssuesSummaryNumberUniqueIssuesParsingIssues = nameof(IssuesSummaryNumberUniqueIssuesParsingIssues);
        /// <summary>
        /// IssuesList holds an array. Each element uses the four keys below plus ewiUri.
        /// </summary>
        private const string IssuesList = nameof(IssuesList);
        private const string IssueCode = "ErrorCode";
        private const string IssueDescription = "Description";
        private const string IssueInstances = "Instances";
        private const string IssueLevel = "Level";
        private const string IssueEwiUri = "ewiUri";

        /// <summary>
        /// Source of every value in the report. This class only reads it and never assigns to it.
        /// </summary>
        private readonly AssessmentReportSummaryInformation reportInfo;
        /// <summary>
        /// The single object that every section method adds to. It starts empty in the constructor
        /// and is serialized once all sections have run.
        /// </summary>
        private readonly JObject jsonReport;

        /// <summary>
        /// Each row array puts the match string at index 0, followed by the three JSON keys that
        /// row fills. FileExtensionSummaryRow indexes into exactly this layout.
        /// </summary>
        private readonly string[] FileTypeSummaryPyRow = { FileTypeSummaryPyName, FileTypeSummaryPyLinesOfCode, FileTypeSummaryPyFileCount, FileTypeSummaryPyPercentage };
        private readonly string[] FileTypeSummaryScalaRow = { FileTypeSummaryScalaName, FileTypeSummaryScalaLinesOfCode, FileTypeSummaryScalaFileCount, FileTypeSummaryScalaPercentage };
        private readonly string[] FileTypeSummaryIpynbRow = { FileTypeSummaryIpynbName, FileTypeSummaryIpynbLinesOfCode, FileTypeSummaryIpynbFileCount, FileTypeSummaryIpynbPercentage };
        private readonly string[] FileTypeSummaryPythonRow = { FileTypeSummaryPythonName, FileTypeSummaryPythonLinesOfCode, FileTypeSummaryPythonFileCount, FileTypeSummaryPythonPercentage };
        private readonly string[] FileTypeSummarySqlRow = { FileTypeSummarySqlName, FileTypeSummarySqlLinesOfCode, FileTypeSummarySqlFileCount, FileTypeSummarySqlPercentage };
        private readonly string[] FileTypeSummaryHiveSqlRow = { FileTypeSummaryHiveSqlName, FileTypeSummaryHiveSqlLinesOfCode, FileTypeSummaryHiveSqlFileCount, FileTypeSummaryHiveSqlPercentage };
        private readonly string[] FileTypeSummaryIgnoredRow = { FileTypeSummaryIgnoredName, FileTypeSummaryIgnoredLinesOfCode, FileTypeSummaryIgnoredFileCount, FileTypeSummaryIgnoredPercentage };
        private readonly string[] FileTypeSummaryOtherRow = { FileTypeSummaryOtherName, FileTypeSummaryOtherLinesOfCode, FileTypeSummaryOtherFileCount, FileTypeSummaryOtherPercentage };
        private readonly string[] FileTypeSummaryTotalRow = { FileTypeSummaryTotalName, FileTypeSummaryTotalLinesOfCode, FileTypeSummaryTotalFileCount, FileTypeSummaryTotalPercentage };

        /// <summary>
        /// Same four-entry layout for API categorization. Index 0 is compared with Category and is
        /// not itself written to the output.
        /// </summary>
        private readonly string[] SparkApiUsageByCategorizationDataFrameRow = { SparkApiUsageByCategorizationDataFrameName, SparkApiUsageByCategorizationDataFrameSupportedUsages, SparkApiUsageByCategorizationDataFrameUnsupportedUsages, SparkApiUsageByCategorizationDataFramePercentage };
        private readonly string[] SparkApiUsageByCategorizationColumnRow = { SparkApiUsageByCategorizationColumnName, SparkApiUsageByCategorizationColumnSupportedUsages, SparkApiUsageByCategorizationColumnUnsupportedUsages, SparkApiUsageByCategorizationColumnPercentage };
        private readonly string[] SparkApiUsageByCategorizationFunctionsRow = { SparkApiUsageByCategorizationFunctionsName, SparkApiUsageByCategorizationFunctionsSupportedUsages, SparkApiUsageByCategorizationFunctionsUnsupportedUsages, SparkApiUsageByCategorizationFunctionsPercentage };
        private readonly string[] SparkApiUsageByCategorizationRddRow = { SparkApiUsageByCategorizationRddName, SparkApiUsageByCategorizationRddSupportedUsages, SparkApiUsageByCategorizationRddUnsupportedUsages, SparkApiUsageByCategorizationRddPercentage };
        private readonly string[] SparkApiUsageByCategorizationSparkSessionRow = { SparkApiUsageByCategorizationSparkSessionName, SparkApiUsageByCategorizationSparkSessionSupportedUsages, SparkApiUsageByCategorizationSparkSessionUnsupportedUsages, SparkApiUsageByCategorizationSparkSessionPercentage };
        private readonly string[] SparkApiUsageByCategorizationOtherRow = { SparkApiUsageByCategorizationOtherName, SparkApiUsageByCategorizationOthersSupportedUsages, SparkApiUsageByCategorizationOthersUnsupportedUsages, SparkApiUsageByCategorizationOthersPercentage };

        /// <summary>
        /// Categories whose rows are excluded from the Others sum. Total is listed so that the
        /// total row is not counted a second time inside Others.
        /// </summary>
        private readonly string[] SparkApiUsageByCategorizationNoOtherRowName = { SparkApiUsageByCategorizationColumnName, SparkApiUsageByCategorizationDataFrameName, SparkApiUsageByCategorizationRddName, SparkApiUsageByCategorizationFunctionsName, SparkApiUsageByCategorizationSparkSessionName, SparkApiUsageByCategorizationTotalName };
        /// <summary>
        /// The total row is looked up by name through SparkApiUsageCategorizationRow, just like the
        /// five categories. It is written after the Others row.
        /// </summary>
        private readonly string[] SparkApiUsageByCategorizationTotalRow = { SparkApiUsageByCategorizationTotalName, SparkApiUsageByCategorizationTotalSupportedUsages, SparkApiUsageByCategorizationTotalUnsupportedUsages, SparkApiUsageByCategorizationTotalPercentage };

        /// <summary>
        /// For import calls, every entry including index 0 is a JSON key. ImportCallsRow writes the
        /// row's Name under index 0.
        /// </summary>
        private readonly string[] ImportCallRow1 = { ImportCallRow1Name, ImportCallRow1SupportedInSnowpark, ImportCallRow1CountsOfAllImports, ImportCallRow1Percentage };
        private readonly string[] ImportCallRow2 = { ImportCallRow2Name, ImportCallRow2SupportedInSnowpark, ImportCallRow2CountsOfAllImports, ImportCallRow2Percentage };
        private readonly string[] ImportCallRow3 = { ImportCallRow3Name, ImportCallRow3SupportedInSnowpark, ImportCallRow3CountsOfAllImports, ImportCallRow3Percentage };

        /// <summary>
        /// Takes the summary to report on; the logger is handed to the base class.
        /// </summary>
        public DetailedJsonReportGenerator(ILogger logger, AssessmentReportSummaryInformation reportInfo) : base(logger)
        {
            this.reportInfo = reportInfo;
            // Parsing {} gives an empty object. Properties are then added in the order the section
            // methods run, and that is their order in the output text.
            jsonReport = JObject.Parse("{}");
        }

        public override string ReportTemplateFileName { get; }

        /// <summary>
        /// Fills jsonReport, then serializes it; JToken.ToString with no arguments produces
        /// indented JSON. LoadJsonObject uses JObject.Add, which throws when a property already
        /// exists, so a second call on the same instance fails. Each instance therefore yields one
        /// report.
        /// </summary>
        public override string GenerateReportContent(string templateDirectoryPath)
        {
            LoadJsonObject();
            return jsonReport.ToString();
        }

        /// <summary>
        /// Runs each section once, in a fixed order. Every branch of a section adds its keys, using
        /// 0 or empty strings for missing rows, so the key set does not vary with table sizes. The
        /// fixed-position sections still need tables that hold the rows they index.
        /// </summary>
        private void LoadJsonObject()
        {
            // The flag is the string true rather than a JSON boolean, in line with the all-string
            // values everywhere else.
            jsonReport.Add(IsDetailedReport, "true");
            OldValues();
            SparkApiSummary(this.reportInfo.SparkAppConversionSummaryInfo);
            SqlSummary(this.reportInfo.SqlConversionSummaryInformation);
            ParsingStatsSummary(this.reportInfo.ParsingStatsSummaryInformation);
            ThirdPartyLibrariesSummary(this.reportInfo.ThirdPartyLibrariesSummaryInformation);
            ScosStatsSummary(this.reportInfo.ScosStatsSummaryInformation);
            ExecutionSummary(this.reportInfo.ExecutionSummary);
            FileExtensionSummary(this.reportInfo.FileExtensionSummaryTable);
            NotebookSizingByLanguage(this.reportInfo.NotebookSizingByLanguageTable);
            NotebookStatByLanguage(this.reportInfo.NotebookStatsByLanguageTable);
            SourceFileContent(this.reportInfo.FileContentTable);
            SourceFileSizing(this.reportInfo.SizingTable);
            OverallUsageClassification(this.reportInfo.SparkUsageSummaryTable);
            SparkApiUsageCategorization(this.reportInfo.SparkApiUsagesTable);
            SparkApiUsagesByStats(this.reportInfo.SupportCategoryUsagesTable);
            PandasApiUsages(this.reportInfo.PandasApiUsagesTable);
            ImportCalls(this.reportInfo.ImportCallSummaryTable);
            IssuesSummary(this.reportInfo.IssuesBreakdownTable);
            Issues(this.reportInfo.UniqueIssuesTable);
        }

        /// <summary>
        /// Top-level totals from the overall, code file and Spark usage summaries. TotalTypes
        /// carries the code file count.
        /// </summary>
        private void OldValues()
        {
            jsonReport.Add(TotalFiles, FormatValue(reportInfo.OverallSummaryInfo.TotalFiles));
            jsonReport.Add(ConversionTime, FormatValue(reportInfo.OverallSummaryInfo.ConversionTime));
            jsonReport.Add(TotalLinesOfCode, FormatValue(reportInfo.OverallSummaryInfo.TotalLinesOfCode));
            jsonReport.Add(TotalTypes, FormatValue(this.reportInfo.CodeFilesSummaryInfo.CodeFiles));
            jsonReport.Add(SparkApiUsages, FormatValue(this.reportInfo.SparkApiIdentifiedUsages.SparkUsages));
            jsonReport.Add(FilesWithSpark, FormatValue(this.reportInfo.SparkApiIdentifiedUsages.FilesWithSpark));
        }

        /// <summary>
        /// Writes one JSON object per unique issue into an array under IssuesList. An empty input
        /// still produces the key, holding an empty array.
        /// </summary>
        private void Issues(IList<UniqueIssueTableRow> uniqueIssueTableRows)
        {
            JArray issueList = new();
            JObject currentIssue = JObject.Parse("{}");

            foreach (UniqueIssueTableRow uniqueIssue in uniqueIssueTableRows)
            {
                // Code and Description go through FormatValue, so a null or empty value is written
                // as 0.
                currentIssue.Add(IssueCode, FormatValue(uniqueIssue.IssueInformation.Code));
                currentIssue.Add(IssueDescription, FormatValue(uniqueIssue.IssueInformation.Description));
                // ReferencesQuantity is the instance count, written under Instances.
                currentIssue.Add(IssueInstances, FormatValue(uniqueIssue.ReferencesQuantity));
                // The level is the text returned by Category.ToString.
                currentIssue.Add(IssueLevel, FormatValue(uniqueIssue.IssueInformation.Category.ToString()));
                // Added directly rather than through FormatValue, so the value stays a dash
                // instead of becoming 0.
                currentIssue.Add(IssueEwiUri, "-");

                issueList.Add(currentIssue);
                // A fresh object is needed for each issue. Reusing the filled one would make the
                // next Add of ErrorCode throw, because that key would already exist.
                currentIssue = JObject.Parse("{}");
            }

            jsonReport.Add(IssuesList, issueList);
        }

        /// <summary>
        /// Row 0 gives total issue counts and row 1 gives unique issue counts. The table needs at
        /// least two rows, in that order.
        /// </summary>
        private void IssuesSummary(IList<IssuesBreakdownTableRow> rowList)
        {
            jsonReport.Add(IssuesSummaryNumberIssuesWarnings, FormatValue(rowList[0].Warnings));
            jsonReport.Add(IssuesSummaryNumberIssuesConversionIssues, FormatValue(rowList[0].ConversionErrors));
            jsonReport.Add(IssuesSummaryNumberIssuesParsingIssues, FormatValue(rowList[0].ParsingErrors));
            jsonReport.Add(IssuesSummaryNumberUniqueIssuesWarnings, FormatValue(rowList[1].Warnings));
            jsonReport.Add(IssuesSummaryNumberUniqueIssuesConversionIssues, FormatValue(rowList[1].ConversionErrors));
            jsonReport.Add(IssuesSummaryNumberUniqueIssuesParsingIssues, FormatValue(rowList[1].ParsingErrors));
        }

        /// <summary>
        /// Spreads the import call table over five fixed slots, with the table's last row treated
        /// as the total. The rows before it fill slots 1 to 3 in order; any beyond three are merged
        /// into slot 4 as Other; slot 5 repeats the total. A table of N rows has N - 1 imports, so
        /// N from 1 to 4 leaves slot 4 and any unused earlier slots blank.
        /// </summary>
        private void ImportCalls(IList<ImportCallSummaryTableRow> importCallTableRows)
        {
            // Last() throws on an empty list, so the table must hold at least the total row.
            ImportCallSummaryTableRow totalImportCallsRow = importCallTableRows.Last();
            // The total's CallsCount must be integer text, or int.Parse throws.
            int totalCallCount = int.Parse(totalImportCallsRow.CallsCount);

            if (importCallTableRows.Count == 1)
            {
                //When there is only the total record leave every row empty
                ImportCallsRow(null, ImportCallRow1);
                ImportCallsRow(null, ImportCallRow2);
                ImportCallsRow(null, ImportCallRow3);
                // Passing null takes the blank branch of ImportCallsOtherRow, so the Other slot
                // gets empty strings rather than a zero count.
                ImportCallsOtherRow(null, totalCallCount);
            }
            else if (importCallTableRows.Count == 2)
            {
                //When there are only 2 records set skip the last and the other row
                List<ImportCallSummaryTableRow> nonTotalRows = importCallTableRows.Take(1).ToList();
                // Take(1) on a two-row table yields the only import row and leaves the total for
                // slot 5.
                ImportCallsRow(nonTotalRows[0], ImportCallRow1);
                ImportCallsRow(null, ImportCallRow2);
                ImportCallsRow(null, ImportCallRow3);
                ImportCallsOtherRow(null, totalCallCount);
            }
            else if (importCallTableRows.Count == 3)
            {
                //When there are only 3 records set skip the last two and the other row
                List<ImportCallSummaryTableRow> nonTotalRows = importCallTableRows.Take(2).ToList();
                // Both import rows go to slots 1 and 2, and slot 3 stays blank.
                ImportCallsRow(nonTotalRows[0], ImportCallRow1);
                ImportCallsRow(nonTotalRows[1], ImportCallRow2);
                ImportCallsRow(null, ImportCallRow3);
                ImportCallsOtherRow(null, totalCallCount);
            }
            else if (importCallTableRows.Count == 4)
            {
                //When there are only 4 records set skip the last three and the other row
                List<ImportCallSummaryTableRow> nonTotalRows = importCallTableRows.Take(3).ToList();
                // Exactly three imports fill slots 1 to 3, so nothing is left over for Other.
                ImportCallsRow(nonTotalRows[0], ImportCallRow1);
                ImportCallsRow(nonTotalRows[1], ImportCallRow2);
                ImportCallsRow(nonTotalRows[2], ImportCallRow3);
                ImportCallsOtherRow(null, totalCallCount);
            }
            else if (importCallTableRows.Count > 4)
            {
                //When there are more than 4 rows calculate other row
                List<ImportCallSummaryTableRow> nonTotalRows = importCallTableRows.Take(3).ToList();
                // The first three imports get their own slots, just as in the four-row case.
                ImportCallsRow(nonTotalRows[0], ImportCallRow1);
                ImportCallsRow(nonTotalRows[1], ImportCallRow2);
                ImportCallsRow(nonTotalRows[2], ImportCallRow3);

                // Except drops the three rows already shown, which leaves the fourth import onward
                // plus the total. RemoveAt then drops the total so it is not summed into Other.
                // Example: six rows (five imports and a total) leave imports 4 and 5 in otherRows.
                List<ImportCallSummaryTableRow> otherRows = importCallTableRows.Except(nonTotalRows).ToList();
                otherRows.RemoveAt(otherRows.Count - 1);
                // The total count is passed in so that Other's percentage is taken against all
                // import calls, not only the remaining ones.
                ImportCallsOtherRow(otherRows, totalCallCount);
            }

            //Total
            jsonReport.Add(ImportCallRow5Name, FormatValue(totalImportCallsRow.Name));
            // The total row has no support status, so the literal N/A is written; FormatValue
            // returns it unchanged.
            jsonReport.Add(ImportCallRow5SupportedInSnowpark, FormatValue("N/A"));
            jsonReport.Add(ImportCallRow5CountsOfAllImports, FormatValue(totalImportCallsRow.CallsCount));
            // Reuses the total row's own percentage text, with % appended if it is missing.
            jsonReport.Add(ImportCallRow5Percentage, FormatValue(totalImportCallsRow.ImportCallsPercentage, true));

            // A separate key that carries the same total call count as the Row5 slot.
            jsonReport.Add(ImportCallTotal, FormatValue(totalImportCallsRow.CallsCount));
        }

        /// <summary>
        /// Builds the four keys of one pandas slot. For index 3 these are PandasApiUsagesRow3Name,
        /// PandasApiUsagesRow3Usages, PandasApiUsagesRow3FileCount and
        /// PandasApiUsagesRow3PercentageAllPythonFiles.
        /// </summary>
        private string[] GetPandasApiUsagesRowNames(string index)
        {
            return new[]
            {
                PandasApiUsagesRow + index + "Name",
                PandasApiUsagesRow + index + "Usages",
                PandasApiUsagesRow + index + "FileCount",
                PandasApiUsagesRow + index + "PercentageAllPythonFiles"
            };
        }

        /// <summary>
        /// Fills five pandas slots; unlike the import table, this table has no total row. Slots 1
        /// to 4 take rows 0 to 3 when present. Slot 5 takes row 4 when the table has exactly five
        /// rows, an Other row built from row 4 onward when it has more, and blanks otherwise.
        /// Example: seven rows put rows 0 to 3 in slots 1 to 4 and merge rows 4, 5 and 6 into slot
        /// 5. Three rows leave slots 4 and 5 blank.
        /// </summary>
        private void PandasApiUsages(IList<PandasApiUsagesTableRow> pandasApiUsagesTableRows)
        {
            for (var index = 0; index < 5; index++)
            {
                var currentIndex = index + 1;
                var pandasApiRowName = GetPandasApiUsagesRowNames(currentIndex.ToString());
                // The currentIndex != 5 test keeps slot 5 out of this branch, because with more
                // than five rows that slot must become Other rather than row 4.
                if (pandasApiUsagesTableRows.Count >= currentIndex && currentIndex != 5)
                {
                    AddPandasApiRow(pandasApiUsagesTableRows[index], pandasApiRowName);
                    continue;
                }

                // Exactly five rows: the fifth row has its own slot and nothing needs merging.
                if (currentIndex == 5 && pandasApiUsagesTableRows.Count == 5)
                {
                    AddPandasApiRow(pandasApiUsagesTableRows[index], pandasApiRowName);
                    continue;
                }

                if (currentIndex == 5 && pandasApiUsagesTableRows.Count > 5)
                {
                    PandasApiUsagesOtherRow(pandasApiUsagesTableRows, pandasApiRowName);
                    continue;
                }
                // Reached when the table has fewer rows than the slot number, so that slot's keys
                // get empty strings.
                AddPandasApiRow(null, pandasApiRowName);
            }
        }

        /// <summary>
        /// Merges row 4 onward into one Other slot. Usages are summed, while file counts and
        /// percentages are averaged over the merged rows. Example: merged rows with file counts 2,
        /// 3 and 4 and percentages 10%, 20% and 30% give a file count of 3 and a percentage of 20.
        /// Text that fails to parse adds 0 through TryParse rather than throwing.
        /// </summary>
        private void PandasApiUsagesOtherRow(IList<PandasApiUsagesTableRow>? pandasApiUsagesTableRows, string[] pandasApiRowNames)
        {
            // Null or empty input gives blank keys. PandasApiUsages only calls this method when
            // there are more than five rows.
            if (pandasApiUsagesTableRows == null || pandasApiUsagesTableRows.Count == 0)
            {
                jsonReport.Add(pandasApiRowNames[0], string.Empty);
                jsonReport.Add(pandasApiRowNames[1], string.Empty);
                jsonReport.Add(pandasApiRowNames[2], string.Empty);
                jsonReport.Add(pandasApiRowNames[3], string.Empty);
                return;
            }

            var usages = 0;
            double countFile = 0;
            double percentageAllPythonFile = 0;
            // Skip(4) starts at the fifth row, which is the first one without a slot of its own.
            foreach (var table in pandasApiUsagesTableRows.Skip(4))
            {
                // int.TryParse without a culture argument uses the current culture's number
                // format.
                int.TryParse(table.Usages, out var usagesInt);
                usages += usagesInt;

                int.TryParse(table.CountFile, out var countFileInt);
                countFile += countFileInt;

                // The percent sign is stripped and the number is parsed with the invariant
                // culture, so 12.5% reads as 12.5 on any machine.
                double.TryParse(table.PercentageAllPythonFiles.Replace("%", string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out var percentageAllPythonFileDouble);
                percentageAllPythonFile += percentageAllPythonFileDouble;
            }

            // Count - 4 equals the number of rows the loop visited, so both divisions give
            // averages. Because this runs only with more than five rows, the divisor is at least
            // 2.
            var pandasUsagesCountsCont = pandasApiUsagesTableRows.Count - 4;
            var usagesCountAverage = countFile / pandasUsagesCountsCont;
            var percentageAllPythonFileAverage = percentageAllPythonFile / pandasUsagesCountsCont;

            jsonReport.Add(pandasApiRowNames[0], FormatValue("Other"));
            jsonReport.Add(pandasApiRowNames[1], FormatValue(usages));
            jsonReport.Add(pandasApiRowNames[2], FormatValue(usagesCountAverage));
            // The averaged percentage is a double, so its text comes from
            // DefaultSummaryInformation.SetPercentageFormat through the double overload of
            // FormatValue.
            jsonReport.Add(pandasApiRowNames[3], FormatValue(percentageAllPythonFileAverage, true));
        }

        /// <summary>
        /// Null means there are no import rows beyond the first three, so the Other slot is left
        /// blank. Otherwise the CallsCount values are summed and turned into a share of the total
        /// by CalculatorUtils.CalculatePercentage, called with 2 as its last argument.
        /// </summary>
        private void ImportCallsOtherRow(IList<ImportCallSummaryTableRow>? otherImportCallTableRows, int totalCallCount)
        {
            if (otherImportCallTableRows == null)
            {
                jsonReport.Add(ImportCallRow4Name, string.Empty);
                jsonReport.Add(ImportCallRow4SupportedInSnowpark, string.Empty);
                jsonReport.Add(ImportCallRow4CountsOfAllImports, string.Empty);
                jsonReport.Add(ImportCallRow4Percentage, string.Empty);
                return;
            }

            // Every merged CallsCount must be integer text, or int.Parse throws. Example: rows
            // with counts 5 and 7 give 12, which is then compared with the total.
            int otherImportCallsCount = otherImportCallTableRows.Sum(row => int.Parse(row.CallsCount));
            double otherImportCallsPercentage = CalculatorUtils.CalculatePercentage(otherImportCallsCount, totalCallCount, 2);

            jsonReport.Add(ImportCallRow4Name, FormatValue("Other"));
            jsonReport.Add(ImportCallRow4SupportedInSnowpark, FormatValue("N/A"));
            jsonReport.Add(ImportCallRow4CountsOfAllImports, FormatValue(otherImportCallsCount));
            jsonReport.Add(ImportCallRow4Percentage, FormatValue(otherImportCallsPercentage, isPercentage: true));
        }

        /// <summary>
        /// Writes one import slot. Null gives four empty strings; otherwise it writes the name,
        /// support value, count and percentage, appending % to the percentage when missing. Null or
        /// empty fields in a present row become 0 through FormatValue.
        /// </summary>
        private void ImportCallsRow(ImportCallSummaryTableRow row, string[] rowConstants)
        {
            if (row == null)
            {
                jsonReport.Add(rowConstants[0], string.Empty);
                jsonReport.Add(rowConstants[1], string.Empty);
                jsonReport.Add(rowConstants[2], string.Empty);
                jsonReport.Add(rowConstants[3], string.Empty);
            }
            else
            {
                jsonReport.Add(rowConstants[0], FormatValue(row.Name));
                jsonReport.Add(rowConstants[1], FormatValue(row.IsSupported));
                jsonReport.Add(rowConstants[2], FormatValue(row.CallsCount));
                jsonReport.Add(rowConstants[3], FormatValue(row.ImportCallsPercentage, isPercentage: true));
            }
        }

        /// <summary>
        /// Pandas counterpart of ImportCallsRow, with the same rule for null. Usages and CountFile
        /// are written as their text, unchanged unless empty or a lone dash.
        /// </summary>
        private void AddPandasApiRow(PandasApiUsagesTableRow row, string[] rowConstants)
        {
            if (row == null)
            {
                jsonReport.Add(rowConstants[0], string.Empty);
                jsonReport.Add(rowConstants[1], string.Empty);
                jsonReport.Add(rowConstants[2], string.Empty);
                jsonReport.Add(rowConstants[3], string.Empty);
            }
            else
            {
                jsonReport.Add(rowConstants[0], FormatValue(row.Name));
                jsonReport.Add(rowConstants[1], FormatValue(row.Usages));
                jsonReport.Add(rowConstants[2], FormatValue(row.CountFile));
                jsonReport.Add(rowConstants[3], FormatValue(row.PercentageAllPythonFiles, isPercentage: true));
            }
        }

        /// <summary>
        /// Maps the support category table by position. Rows 0 to 9 must be, in order: direct,
        /// partial, rename, helper, transformation, workaround, not supported, pending, not defined
        /// and total. Row names are not checked, so the table's order decides which key each value
        /// lands under. Fewer than ten rows makes the indexer throw.
        /// </summary>
        private void SparkApiUsagesByStats(IList<SupportCategoryUsagesTableRow> rowList)
        {
            jsonReport.Add(SparkApiUsageByStatusDirectCount, FormatValue(rowList[0].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusDirectPercentage, FormatValue(rowList[0].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusPartialCount, FormatValue(rowList[1].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusPartialPercentage, FormatValue(rowList[1].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusRenameCount, FormatValue(rowList[2].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusRenamePercentage, FormatValue(rowList[2].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusHelperCount, FormatValue(rowList[3].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusHelperPercentage, FormatValue(rowList[3].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusTransformationCount, FormatValue(rowList[4].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusTransformationPercentage, FormatValue(rowList[4].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusWorkAroundCount, FormatValue(rowList[5].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusWorkAroundPercentage, FormatValue(rowList[5].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusNotSupportedCount, FormatValue(rowList[6].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusNotSupportedPercentage, FormatValue(rowList[6].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusPendingCount, FormatValue(rowList[7].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusPendingPercentage, FormatValue(rowList[7].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusNotDefinedCount, FormatValue(rowList[8].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusNotDefinedPercentage, FormatValue(rowList[8].SupportCategoriesPercentage, true));
            jsonReport.Add(SparkApiUsageByStatusTotalCount, FormatValue(rowList[9].SupportCategoriesCount));
            jsonReport.Add(SparkApiUsageByStatusTotalPercentage, FormatValue(rowList[9].SupportCategoriesPercentage, true));
        }

        /// <summary>
        /// Writes the five named categories by lookup, then the computed Others row, then the Total
        /// row by lookup. This call order is also the key order in the output.
        /// </summary>
        private void SparkApiUsageCategorization(IList<ApiUsagesTableRow> table)
        {
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationDataFrameRow);
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationColumnRow);
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationFunctionsRow);
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationRddRow);
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationSparkSessionRow);
            SparkApiUsageCategorizationOtherRow(table);
            SparkApiUsageCategorizationRow(table, SparkApiUsageByCategorizationTotalRow);
        }

        /// <summary>
        /// Finds the first row whose Category equals the name at index 0, ignoring case, and writes
        /// its supported, unsupported and readiness values. A missing row gives 0, 0 and 0%, since
        /// FormatValue appends % to 0 when the percentage flag is set. Category must be non-null,
        /// because Equals is called on it.
        /// </summary>
        private void SparkApiUsageCategorizationRow(IList<ApiUsagesTableRow> table, string[] rowConstants)
        {
            var rowName = rowConstants[0];
            var row = table.FirstOrDefault(row => row.Category.Equals(rowName, StringComparison.OrdinalIgnoreCase));
            jsonReport.Add(rowConstants[1], row == null ? FormatValue(ZeroValue) : FormatValue(row.PythonSupportedUsages));
            jsonReport.Add(rowConstants[2], row == null ? FormatValue(ZeroValue) : FormatValue(row.PythonUnsupportedUsages));
            jsonReport.Add(rowConstants[3], row == null ? FormatValue(ZeroValue, true) : FormatValue(row.ReadinessScore, true));
        }

        /// <summary>
        /// Builds the Others row from every table row whose Category matches none of the names in
        /// SparkApiUsageByCategorizationNoOtherRowName, compared without case.
        /// </summary>
        private void SparkApiUsageCategorizationOtherRow(IList<ApiUsagesTableRow> table)
        {
            var otherRows = new List<ApiUsagesTableRow>();
            var isOtherRow = false;
            foreach (var row in table)
            {
                foreach (var element in SparkApiUsageByCategorizationNoOtherRowName)
                {
                    // isOtherRow is reassigned on each comparison and the loop breaks on the first
                    // match. After the inner loop it is therefore true only when the row's
                    // category is one of the excluded names.
                    isOtherRow = element.Equals(row.Category, StringComparison.OrdinalIgnoreCase);
                    if (isOtherRow)
                    {
                        break;
                    }
                }
                if (!isOtherRow)
                {
                    otherRows.Add(row);
                }
            }

            // With no remaining rows, all three keys get the string 0, the readiness key included,
            // because FormatValue is called here without the percentage flag.
            if (otherRows.Count == 0)
            {
                jsonReport.Add(SparkApiUsageByCategorizationOtherRow[1], FormatValue(ZeroValue));
                jsonReport.Add(SparkApiUsageByCategorizationOtherRow[2], FormatValue(ZeroValue));
                jsonReport.Add(SparkApiUsageByCategorizationOtherRow[3], FormatValue(ZeroValue));
                return;
            }

            var supportedUsages = 0;
            var unsupportedUsages = 0;
            foreach (var row in otherRows)
            {
                // Counts are parsed with int.TryParse, so text that does not parse adds 0 instead
                // of failing.
                int.TryParse(row.PythonSupportedUsages, out var supportedUsagesValue);
                int.TryParse(row.PythonUnsupportedUsages, out var unsupportedUsagesValue);
                supportedUsages += supportedUsagesValue;
                unsupportedUsages += unsupportedUsagesValue;
            }

            var totalUsages = supportedUsages + unsupportedUsages;
            // Readiness is the supported share of all usages, in percent, computed in double.
            // Example: 30 supported and 10 unsupported give 30 / 40 * 100 = 75.
            var readinessScore = (double)supportedUsages / totalUsages * 100;

            jsonReport.Add(SparkApiUsageByCategorizationOtherRow[1], FormatValue(supportedUsages));
            jsonReport.Add(SparkApiUsageByCategorizationOtherRow[2], FormatValue(unsupportedUsages));
            jsonReport.Add(SparkApiUsageByCategorizationOtherRow[3], FormatValue(readinessScore, true));
        }

        /// <summary>
        /// Rows 0, 1 and 2 must be supported, unsupported and total, in that order. Each gives a
        /// usage count, a file count and a percentage.
        /// </summary>
        private void OverallUsageClassification(IList<SparkUsageSummaryTableRow> sparkUsageSummaryTableRows)
        {
            jsonReport.Add(OverallUsageClassificationSupportedUsagesUsagesCount, FormatValue(sparkUsageSummaryTableRows[0].UsagesCount));
            jsonReport.Add(OverallUsageClassificationSupportedUsagesFilesCount, FormatValue(sparkUsageSummaryTableRows[0].FileCount));
            jsonReport.Add(OverallUsageClassificationSupportedUsagesPercentage, FormatValue(sparkUsageSummaryTableRows[0].Percentage, true));
            jsonReport.Add(OverallUsageClassificationUnsupportedUsagesUsagesCount, FormatValue(sparkUsageSummaryTableRows[1].UsagesCount));
            jsonReport.Add(OverallUsageClassificationUnsupportedUsagesFilesCount, FormatValue(sparkUsageSummaryTableRows[1].FileCount));
            jsonReport.Add(OverallUsageClassificationUnsupportedUsagesPercentage, FormatValue(sparkUsageSummaryTableRows[1].Percentage, true));
            jsonReport.Add(OverallUsageClassificationTotalUsagesCount, FormatValue(sparkUsageSummaryTableRows[2].UsagesCount));
            jsonReport.Add(OverallUsageClassificationTotalFilesCount, FormatValue(sparkUsageSummaryTableRows[2].FileCount));
            jsonReport.Add(OverallUsageClassificationTotalPercentage, FormatValue(sparkUsageSummaryTableRows[2].Percentage, true));
        }

        /// <summary>
        /// Rows 0 to 5 must be the extra small, small, medium, large and extra large buckets,
        /// followed by the total. The large and extra large keys are added interleaved, which
        /// changes only their order in the output text, not their values.
        /// </summary>
        private void SourceFileSizing(IList<SizingTableRow> sizingTableRowList)
        {
            jsonReport.Add(FileSizingExtraSmallAbrreviation, FormatValue(sizingTableRowList[0].Abbreviation));
            jsonReport.Add(FileSizingExtraSmallFileCount, FormatValue(sizingTableRowList[0].Count));
            jsonReport.Add(FileSizingExtraSmallPercentage, FormatValue(sizingTableRowList[0].Percentage, true));

            jsonReport.Add(FileSizingSmallAbrreviation, FormatValue(sizingTableRowList[1].Abbreviation));
            jsonReport.Add(FileSizingSmallFileCount, FormatValue(sizingTableRowList[1].Count));
            jsonReport.Add(FileSizingSmallPercentage, FormatValue(sizingTableRowList[1].Percentage, true));

            jsonReport.Add(FileSizingMediumAbrreviation, FormatValue(sizingTableRowList[2].Abbreviation));
            jsonReport.Add(FileSizingMediumFileCount, FormatValue(sizingTableRowList[2].Count));
            jsonReport.Add(FileSizingMediumPercentage, FormatValue(sizingTableRowList[2].Percentage, true));

            jsonReport.Add(FileSizingLargeAbrreviation, FormatValue(sizingTableRowList[3].Abbreviation));
            jsonReport.Add(FileSizingExtraLargeAbrreviation, FormatValue(sizingTableRowList[4].Abbreviation));
            jsonReport.Add(FileSizingLargeFileCount, FormatValue(sizingTableRowList[3].Count));
            jsonReport.Add(FileSizingLargePercentage, FormatValue(sizingTableRowList[3].Percentage, true));
            jsonReport.Add(FileSizingExtraLargePercentage, FormatValue(sizingTableRowList[4].Percentage, true));
            jsonReport.Add(FileSizingExtraLargeFileCount, FormatValue(sizingTableRowList[4].Count));

            jsonReport.Add(FileSizingTotalFileCount, FormatValue(sizingTableRowList[5].Count));
            jsonReport.Add(FileSizingTotalPercentage, FormatValue(sizingTableRowList[5].Percentage, true));
        }

        /// <summary>
        /// Needs at least two rows: Spark usage files first, then embedded SQL files.
        /// </summary>
        private void SourceFileContent(IList<FileContentTableRow> fileContentTableRows)
        {
            jsonReport.Add(SourceFileContentSparkUsagesFileCount, FormatValue(fileContentTableRows[0].CountOfFiles));
            jsonReport.Add(SourceFileContentSparkUsagesPercentage, FormatValue(fileContentTableRows[0].PercentageOfFiles, true));
            jsonReport.Add(SourceFileContentEmbeddedSqlFileCount, FormatValue(fileContentTableRows[1].CountOfFiles));
            jsonReport.Add(SourceFileContentEmbeddedSqlPercentage, FormatValue(fileContentTableRows[1].PercentageOfFiles, true));
        }

        /// <summary>
        /// Rows 0 to 3 are Python, Scala, SQL and total. Loc keys are added for all four rows
        /// before any cell keys, so every Loc property comes before the Cells properties in the
        /// output.
        /// </summary>
        private void NotebookStatByLanguage(IList<NotebookStatsByLanguageTableRow> rowList)
        {
            jsonReport.Add(NotebookStatsByLanguageLocPython, FormatValue(rowList[0].LocQuantity));
            jsonReport.Add(NotebookStatsByLanguageLocScala, FormatValue(rowList[1].LocQuantity));
            jsonReport.Add(NotebookStatsByLanguageLocSql, FormatValue(rowList[2].LocQuantity));
            jsonReport.Add(NotebookStatsByLanguageLocTotal, FormatValue(rowList[3].LocQuantity));

            jsonReport.Add(NotebookStatsByLanguageCellsPython, FormatValue(rowList[0].CellsQuantity));
            jsonReport.Add(NotebookStatsByLanguageCellsScala, FormatValue(rowList[1].CellsQuantity));
            jsonReport.Add(NotebookStatsByLanguageCellsSql, FormatValue(rowList[2].CellsQuantity));
            jsonReport.Add(NotebookStatsByLanguageCellsTotal, FormatValue(rowList[3].CellsQuantity));
        }

        /// <summary>
        /// Writes the readiness labels as given, plus a color code. The enum returned by
        /// ReportsUtils.GetSparkApiReadinessScoreColor for the numeric score is cast to int and
        /// written as number text with the invariant culture.
        /// </summary>
        private void SparkApiSummary(SparkAppConversionSummaryInformation reportInformationSparkAppConversionSummaryInfo)
        {
            jsonReport.Add(SparkIdentifiedUsages, FormatValue(reportInformationSparkAppConversionSummaryInfo.IdentifiedUsages));
            jsonReport.Add(SnowparkReadinessScore, FormatValue(reportInformationSparkAppConversionSummaryInfo.SnowparkReadinessScoreLabel));
            var scoreColor = (int)ReportsUtils.GetSparkApiReadinessScoreColor(reportInformationSparkAppConversionSummaryInfo.SnowparkReadinessScoreValue);
            jsonReport.Add(SnowparkReadinessScoreColor, FormatValue(scoreColor));
            jsonReport.Add(PythonReadinessScore, FormatValue(reportInformationSparkAppConversionSummaryInfo.PythonReadinessScoreLabel));
            jsonReport.Add(ScalaReadinessScore, FormatValue(reportInformationSparkAppConversionSummaryInfo.ScalaReadinessScoreLabel));
            jsonReport.Add(SnowparkReadinessScoreMarginError, FormatValue(reportInformationSparkAppConversionSummaryInfo.ReadinessScoreMarginErrorLabel));
            jsonReport.Add(UsagesReadyForConversion, FormatValue(reportInformationSparkAppConversionSummaryInfo.FullyConvertedUsages));
        }

        /// <summary>
        /// Same pattern for third-party libraries: the label, a numeric color code derived from the
        /// score value, then the identified and supported import counts.
        /// </summary>
        private void ThirdPartyLibrariesSummary(ThirdPartyLibrariesSummaryInformation thirdPartyLibrariesSummaryInformation)
        {
            jsonReport.Add(ThirdPartyLibrariesReadinessScore, FormatValue(thirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreLabel));
            var scoreColor = (int)ReportsUtils.GetThirdPartyLibrariesReadinessScoreColor(thirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreValue);
            jsonReport.Add(ThirdPartyLibrariesReadinessScoreColor, FormatValue(scoreColor));
            jsonReport.Add(ThirdPartyLibrariesIdentifiedCalls, FormatValue(thirdPartyLibrariesSummaryInformation.TotalThirdPartyLibraryImports));
            jsonReport.Add(ThirdPartyLibrariesSupportedCalls, FormatValue(thirdPartyLibrariesSummaryInformation.SupportedThirdPartyLibraryImports));
        }

        /// <summary>
        /// Appends % to the SQL readiness label unless the label is exactly N/A**, because
        /// hasAnyValue serves as the percentage flag. Example: 85 becomes 85%, while N/A** stays
        /// unchanged. The comparison is exact and case-sensitive, and the label must be non-null,
        /// since Equals is called on it.
        /// </summary>
        private void SqlSummary(SqlConversionSummaryInformation info)
        {
            var hasAnyValue = !info.ReadinessScoreLabel.Equals("N/A**");
            jsonReport.Add(SqlReadinessScore, FormatValue(info.ReadinessScoreLabel, hasAnyValue));
            var scoreColor = (int)ReportsUtils.GetSqlReadinessScoreColor(info.ReadinessScoreValue);
            jsonReport.Add(SqlReadinessScoreColor, FormatValue(scoreColor));
            jsonReport.Add(SqlTotalConvertedLinesOfCode, FormatValue(info.TotalConvertedLinesOfCode));
            jsonReport.Add(SqlTotalLinesOfCode, FormatValue(info.TotalLinesOfCode));
        }

        /// <summary>
        /// The two percentage values are passed without the percentage flag, so no % is appended to
        /// them here. The color code is built the same way as in the other summaries.
        /// </summary>
        private void ScosStatsSummary(ScosStatsSummaryInformation stats)
        {
            jsonReport.Add(ScosIdentifiedUsages, FormatValue(stats.IdentifiedSparkUsages));
            jsonReport.Add(ScosSupportedUsages, FormatValue(stats.SupportedSparkUsages));
            jsonReport.Add(ScosPercentageRddUsages, FormatValue(stats.PercentageRddUsages));
            jsonReport.Add(ScosPercentageMlUsages, FormatValue(stats.PercentageMlUsages));
            jsonReport.Add(ScosReadinessScore, FormatValue(stats.ReadinessScoreLabel));
            var scoreColor = (int)ReportsUtils.GetScosReadinessScoreColor(stats.ReadinessScoreValue);
            jsonReport.Add(ScosReadinessScoreColor, FormatValue(scoreColor));
        }

        /// <summary>
        /// Copies customer, session and version details. Text fields that are null or empty are
        /// written as 0 by FormatValue.
        /// </summary>
        private void ExecutionSummary(ExecutionSummaryInformation info)
        {
            jsonReport.Add(CustomerName, FormatValue(info.Customer.Name));
            jsonReport.Add(CustomerCompany, FormatValue(info.Customer.CompanyName));
            jsonReport.Add(CustomerEmail, FormatValue(info.Customer.Email));
            jsonReport.Add(SessionId, FormatValue(info.SessionId));
            // In a .NET custom format "/" and ":" are the culture's date and time separators,
            // so the invariant culture is used to keep the output the same on every machine.
            jsonReport.Add(Timestamp, FormatValue(info.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)));
            jsonReport.Add(SnowConvertVersion, FormatValue(info.SnowConvertVersion));
            jsonReport.Add(SnowparkPythonLibraryVersion, FormatValue(info.SnowparkPythonLibraryVersion));
            jsonReport.Add(SnowparkPandasLibraryVersion, FormatValue(info.SnowparkPandasLibraryVersion));
            jsonReport.Add(SnowparkScalaLibraryVersion, FormatValue(info.SnowparkScalaLibraryVersion));
        }

        /// <summary>
        /// Writes nine file type rows by name lookup. Rows in the table whose names match none of
        /// these nine are not written.
        /// </summary>
        private void FileExtensionSummary(IList<FileExtensionSummaryTableRow> rows)
        {
            FileExtensionSummaryRow(rows, FileTypeSummaryPyRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryScalaRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryIpynbRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryPythonRow);
            FileExtensionSummaryRow(rows, FileTypeSummarySqlRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryHiveSqlRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryIgnoredRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryOtherRow);
            FileExtensionSummaryRow(rows, FileTypeSummaryTotalRow);
        }

        /// <summary>
        /// Same lookup rule as the categorization rows, but matching on row.Name. A missing name
        /// gives 0, 0 and 0%, and a null Name on any row would throw on Equals.
        /// </summary>
        private void FileExtensionSummaryRow(IList<FileExtensionSummaryTableRow> table, string[] rowConstants)
        {
            var rowName = rowConstants[0];
            var row = table.FirstOrDefault(row => row.Name.Equals(rowName, StringComparison.OrdinalIgnoreCase));
            jsonReport.Add(rowConstants[1], row == null ? FormatValue(ZeroValue) : FormatValue(row.LinesOfCode));
            jsonReport.Add(rowConstants[2], row == null ? FormatValue(ZeroValue) : FormatValue(row.FileTypeCount));
            jsonReport.Add(rowConstants[3], row == null ? FormatValue(ZeroValue, true) : FormatValue(row.FilesPercentage, true));
        }

        /// <summary>
        /// Expects exactly six rows, five size buckets followed by a total, each with Python, Scala
        /// and SQL counts. Any other row count, including an empty table, writes 0 under all
        /// eighteen keys and reads none of the rows.
        /// </summary>
        private void NotebookSizingByLanguage(IList<NotebookSizingByLanguageTableRow> rows)
        {
            if (rows.Count == 6)
            {
                jsonReport.Add(NotebookSizingByLanguageXsPythonNotebooksCount, FormatValue(rows[0].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageXsScalaNotebooksCount, FormatValue(rows[0].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageXsSqlNotebooksCount, FormatValue(rows[0].SqlNotebooksSizing));

                jsonReport.Add(NotebookSizingByLanguageSPythonNotebooksCount, FormatValue(rows[1].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageSScalaNotebooksCount, FormatValue(rows[1].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageSSqlNotebooksCount, FormatValue(rows[1].SqlNotebooksSizing));

                jsonReport.Add(NotebookSizingByLanguageMPythonNotebooksCount, FormatValue(rows[2].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageMScalaNotebooksCount, FormatValue(rows[2].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageMSqlNotebooksCount, FormatValue(rows[2].SqlNotebooksSizing));

                jsonReport.Add(NotebookSizingByLanguageLPythonNotebooksCount, FormatValue(rows[3].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageLScalaNotebooksCount, FormatValue(rows[3].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageLSqlNotebooksCount, FormatValue(rows[3].SqlNotebooksSizing));

                jsonReport.Add(NotebookSizingByLanguageXlPythonNotebooksCount, FormatValue(rows[4].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageXlScalaNotebooksCount, FormatValue(rows[4].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageXlSqlNotebooksCount, FormatValue(rows[4].SqlNotebooksSizing));

                jsonReport.Add(NotebookSizingByLanguageTotalPythonNotebooksCount, FormatValue(rows[5].PythonNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageTotalScalaNotebooksCount, FormatValue(rows[5].ScalaNotebooksSizing));
                jsonReport.Add(NotebookSizingByLanguageTotalSqlNotebooksCount, FormatValue(rows[5].SqlNotebooksSizing));
            }
            else
            {
                // ZeroValue is added directly; it is already the text FormatValue would return for
                // a missing count.
                jsonReport.Add(NotebookSizingByLanguageXsPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageXsScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageXsSqlNotebooksCount, ZeroValue);

                jsonReport.Add(NotebookSizingByLanguageSPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageSScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageSSqlNotebooksCount, ZeroValue);

                jsonReport.Add(NotebookSizingByLanguageMPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageMScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageMSqlNotebooksCount, ZeroValue);

                jsonReport.Add(NotebookSizingByLanguageLPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageLScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageLSqlNotebooksCount, ZeroValue);

                jsonReport.Add(NotebookSizingByLanguageXlPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageXlScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageXlSqlNotebooksCount, ZeroValue);

                jsonReport.Add(NotebookSizingByLanguageTotalPythonNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageTotalScalaNotebooksCount, ZeroValue);
                jsonReport.Add(NotebookSizingByLanguageTotalSqlNotebooksCount, ZeroValue);
            }
        }

        /// <summary>
        /// Writes the parsing counts as given, and the parsing score with the percentage flag.
        /// </summary>
        private void ParsingStatsSummary(ParsingStatsSummaryInformation info)
        {
            jsonReport.Add(ProcessedCodeFiles, FormatValue(info.ProcessedCodeFiles));
            jsonReport.Add(ProcessedNotebookFiles, FormatValue(info.ProcessedNotebookFiles));
            jsonReport.Add(ProcessedCodeFilesWithParsingErrors, FormatValue(info.ProcessedCodeFilesWithParsingErrors));
            jsonReport.Add(ProcessedNotebookFilesWithParsingErrors, FormatValue(info.ProcessedNotebookFilesWithParsingErrors));
            jsonReport.Add(ParsingScore, FormatValue(info.ParsingScore, isPercentage: true));
        }

        /// <summary>
        /// With the percentage flag, the int goes to DefaultSummaryInformation.SetPercentageFormat.
        /// Without it, the number is written with the invariant culture and passed through the
        /// string overload, which leaves number text unchanged.
        /// </summary>
        private static string FormatValue(int value, bool isPercentage = false)
        {
            return isPercentage ? DefaultSummaryInformation.SetPercentageFormat(value) : FormatValue(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Double counterpart. Invariant formatting keeps a dot as the decimal separator, so 12.5
        /// is written as 12.5 even under a culture that uses a comma.
        /// </summary>
        private static string FormatValue(double value, bool isPercentage = false)
        {
            return isPercentage ? DefaultSummaryInformation.SetPercentageFormat(value) : FormatValue(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Normalizes text values: null or empty becomes 0, a lone dash becomes 0 or 0% depending
        /// on the flag, and with the flag set a value lacking % gets it appended. Examples: an
        /// empty string gives 0, a dash with the flag gives 0%, 42 with the flag gives 42%, 42%
        /// stays 42%, and N/A without the flag stays N/A.
        /// </summary>
        private static string FormatValue(string value, bool isPercentage = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                return ZeroValue;
            }

            if (value.Equals("-", StringComparison.OrdinalIgnoreCase))
            {
                return isPercentage ? ZeroValue + PercentageSymbol : ZeroValue;
            }

            // Contains searches the whole string, so a value with % anywhere in it also skips the
            // append.
            if (isPercentage && !value.Contains(PercentageSymbol))
            {
                return value + PercentageSymbol;
            }
            return value;
        }
    }
}
