/*
 * Each member is a table or text block position in a report, numbered from 1 in declaration order,
 * followed by a count marker and alias names that reuse earlier values. An entry's value changes
 * if a member is inserted or removed ahead of it, and every alias follows its target's value.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

public enum ReportTableIndex
{
    /// <summary>
    /// Numbering starts at 1, so the value 0, which is the default of an unset field, has no named
    /// member.
    /// </summary>
    ApendixATable = 1,
    IssueListTable,
    IssueSummaryTable,
    IssueCategorizationTable,
    SqlUsagesBySupportStatusTable,
    SqlUsagesByFileTypeTable,
    ThirdPartyImportCallSummaryTable,
    TotalCountOfImportCallsRow,
    PandasApiUsageSummaryTable,
    FilesWithPandasUsagesTable,
    SparkApiUsagesSupportCategoryTable,
    SparkApiReadinessScoreRow,
    SparkApiUsageSummariesTable,
    FilesWithSparkUsagesBySupportStatusTable,
    FilesWithSparkUsagesTable,
    NotebookDbxElementsTable,
    NotebookSizingByLanguageTable,
    NotebookStatsByLanguageTable,
    CodeFileSizingTable,
    FileExtensionSummaryTable,
    FileTypeSummaryTable,
    SQLScoreExplanationText,
    SQLScoreDetailedTable,
    ThirdPartyLibrariesScoreExplanationText,
    ThirdPartyLibrariesScoreDetailedTable,
    SparkApiScoreExplanationText,
    SparkApiScoreDetailedTable,
    ScosScoreExplanationText,
    ScosScoreDetailedTable,
    SQLScoreSummaryTable,
    ThirdPartyLibrariesScoreSummaryTable,
    SparkApiScoreSummaryTable,
    ScosScoreSummaryTable,
    ExecutionSummaryTable,

    /// <summary>
    /// TotalTables is 35, one past ExecutionSummaryTable at 34, so a loop from 1 while below
    /// TotalTables visits all 34 entries; new entries go before it, and the aliases below don't
    /// change it.
    /// </summary>
    TotalTables,

    // The names the Python detailed report (146) gives the tables.
    SparkApiScoreSummary = SparkApiScoreSummaryTable,
    SparkApiScoreDetailed = SparkApiScoreDetailedTable,
    SparkApiScoreExplanation = SparkApiScoreExplanationText,
    ThirdPartyLibrariesScoreSummary = ThirdPartyLibrariesScoreSummaryTable,
    ThirdPartyLibrariesScoreDetailed = ThirdPartyLibrariesScoreDetailedTable,
    ThirdPartyLibrariesScoreExplanation = ThirdPartyLibrariesScoreExplanationText,
    SQLScoreSummary = SQLScoreSummaryTable,
    SQLScoreDetailed = SQLScoreDetailedTable,
    SQLScoreExplanation = SQLScoreExplanationText,
    ScosScoreSummary = ScosScoreSummaryTable,
    ScosScoreDetailed = ScosScoreDetailedTable,
    ScosScoreExplanation = ScosScoreExplanationText,
    SparkApiUsageSummary = SparkApiUsageSummariesTable,
    IssueList = IssueListTable,
    NotebookSizingLanguage = NotebookSizingByLanguageTable,
    NotebookStatsLanguage = NotebookStatsByLanguageTable,
    NotebookDbxElementsUsages = NotebookDbxElementsTable,
    ImportCallSummary = ThirdPartyImportCallSummaryTable,
    FileExtensionSummary = FileExtensionSummaryTable,
    SqlUsagesByStatus = SqlUsagesBySupportStatusTable,
    SqlUsagesByFileType = SqlUsagesByFileTypeTable,
}
