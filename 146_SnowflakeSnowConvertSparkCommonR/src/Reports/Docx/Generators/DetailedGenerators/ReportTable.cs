/*
 * Enumerates the report tables by name: file and usage summaries, issue and notebook tables, and
 * score tables in summary, detailed and explanation forms.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators
{
    public enum ReportTable
    {
        /// <summary>
        /// No member has an explicit value, so values count from zero in declaration order
        /// (FileTypeSummary is 0, IssueList is 3), and inserting a member shifts every later value.
        /// </summary>
        FileTypeSummary,
        FileExtensionSummary,
        ImportCallSummary,
        IssueList,
        NotebookStatsLanguage,
        NotebookSizingLanguage,
        NotebookDbxElementsUsages,
        PandasApiUsageSummary,
        SparkApiUsageSummary,
        SqlUsagesByStatus,
        ThirdPartyLibrariesImportsResults,
        SparkApiScoreSummary,
        SparkApiScoreDetailed,
        SparkApiScoreExplanation,
        ThirdPartyLibrariesScoreSummary,
        ThirdPartyLibrariesScoreDetailed,
        ThirdPartyLibrariesScoreExplanation,
        SQLScoreSummary,
        SQLScoreDetailed,
        SQLScoreExplanation,
        FilesWithPandasUsagesTable,
        PandasApiUsageSummaryTable,
        SqlUsagesByFileType,
        ScosScoreSummary,
        ScosScoreDetailed,
        ScosScoreExplanation,
    }
}
