/*
 * Fills the Word tables of the Scala detailed assessment report from the summary data and drops
 * the tables that would have no data. GetTables finds each report table by its position counted
 * back from the last table in the body. CheckTablesToRemove lists the tables whose source
 * collection is empty. AddDynamicInformationToDocx looks up the tables first, runs a fill method
 * for each table it keeps, and removes the listed tables last.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;

// Written from its caller (054's ReportManager), in the form of PythonDetailedDocxReportManager: the Scala
// report has the same tables less the pandas and SQL-status ones.
public class ScalaDetailedDocxReportManager(AssessmentReportSummaryInformation summaryInformation)
    : DetailedDocxReportManager(summaryInformation)
{
    public override bool AddDynamicInformationToDocx(Body documentBody)
    {
        // The map is built before anything is removed, because removing tables would shift the
        // from-the-end positions it depends on.
        var tables = GetTables(documentBody);
        var tablesToRemove = CheckTablesToRemove();
        var everythingIsOk = true;
        // Each pair ties one table to its fill method. The score tables in TableDefinitions are
        // located but are not filled here.
        foreach (var (table, fill) in new (ReportTable, System.Func<Table, bool>)[]
                 {
                     (ReportTable.ImportCallSummary, FillImportCallsTable),
                     (ReportTable.IssueList, FillUniqueIssuesTable),
                     (ReportTable.SparkApiUsageSummary, FillSparkApiUsageTable),
                     (ReportTable.NotebookStatsLanguage, FillNotebookStatsByLanguageTable),
                     (ReportTable.NotebookSizingLanguage, FillNotebookSizingByLanguageTable),
                     (ReportTable.NotebookDbxElementsUsages, FillNotebookDbxElementsTable),
                     (ReportTable.FileExtensionSummary, FillFileTypeSummaryTable),
                     (ReportTable.SqlUsagesByFileType, FillSqlUsagesByFileTypeTable),
                 })
        {
            // A removed table is skipped, so its fill method never runs on empty data.
            if (!tablesToRemove.Contains(table))
            {
                // Because &= does not short-circuit, every kept table is still filled after an
                // earlier fill returns false. The result is true only when every fill returns
                // true. The indexer throws if a table is missing from TableDefinitions.
                everythingIsOk &= fill(tables[table]);
            }
        }

        // Removal comes after filling, so the fills write into the same table objects that were
        // looked up earlier.
        RemoveTables(documentBody, tablesToRemove, tables);
        return everythingIsOk;
    }

    protected override ICollection<ReportTable> CheckTablesToRemove()
    {
        // An empty result means no table is removed.
        var tablesToRemove = new List<ReportTable>();
        if (SummaryInformation.ImportCallSummaryTable.Count == 0) tablesToRemove.Add(ReportTable.ImportCallSummary);
        if (SummaryInformation.UniqueIssuesTable.Count == 0) tablesToRemove.Add(ReportTable.IssueList);
        if (SummaryInformation.SparkApiUsagesTable.Count == 0) tablesToRemove.Add(ReportTable.SparkApiUsageSummary);
        if (SummaryInformation.NotebookStatsByLanguageTable.Count == 0) tablesToRemove.Add(ReportTable.NotebookStatsLanguage);
        if (SummaryInformation.NotebookSizingByLanguageTable.Count == 0) tablesToRemove.Add(ReportTable.NotebookSizingLanguage);
        if (SummaryInformation.NotebookDbxElementsTable.Count == 0) tablesToRemove.Add(ReportTable.NotebookDbxElementsUsages);
        if (SummaryInformation.FileExtensionSummaryTable.Count == 0) tablesToRemove.Add(ReportTable.FileExtensionSummary);
        // This data set is tested with Any() rather than Count, but an empty set is handled the
        // same way.
        if (!SummaryInformation.SqlUsagesByFileTypeTable.Any()) tablesToRemove.Add(ReportTable.SqlUsagesByFileType);
        return tablesToRemove;
    }

    // The detailed report's tables, counted from the END of the Scala template.
    private static readonly Dictionary<ReportTable, ReportTableIndex> TableDefinitions = new()
    {
        { ReportTable.SparkApiScoreSummary, ReportTableIndex.SparkApiScoreSummary },
        { ReportTable.SparkApiScoreDetailed, ReportTableIndex.SparkApiScoreDetailed },
        { ReportTable.SparkApiScoreExplanation, ReportTableIndex.SparkApiScoreExplanation },
        { ReportTable.ThirdPartyLibrariesScoreSummary, ReportTableIndex.ThirdPartyLibrariesScoreSummary },
        { ReportTable.ThirdPartyLibrariesScoreDetailed, ReportTableIndex.ThirdPartyLibrariesScoreDetailed },
        { ReportTable.ThirdPartyLibrariesScoreExplanation, ReportTableIndex.ThirdPartyLibrariesScoreExplanation },
        { ReportTable.SQLScoreSummary, ReportTableIndex.SQLScoreSummary },
        { ReportTable.SQLScoreDetailed, ReportTableIndex.SQLScoreDetailed },
        { ReportTable.SQLScoreExplanation, ReportTableIndex.SQLScoreExplanation },
        { ReportTable.ScosScoreSummary, ReportTableIndex.ScosScoreSummary },
        { ReportTable.ScosScoreDetailed, ReportTableIndex.ScosScoreDetailed },
        { ReportTable.ScosScoreExplanation, ReportTableIndex.ScosScoreExplanation },
        { ReportTable.SparkApiUsageSummary, ReportTableIndex.SparkApiUsageSummary },
        { ReportTable.IssueList, ReportTableIndex.IssueList },
        { ReportTable.NotebookSizingLanguage, ReportTableIndex.NotebookSizingLanguage },
        { ReportTable.NotebookStatsLanguage, ReportTableIndex.NotebookStatsLanguage },
        { ReportTable.NotebookDbxElementsUsages, ReportTableIndex.NotebookDbxElementsUsages },
        { ReportTable.ImportCallSummary, ReportTableIndex.ImportCallSummary },
        { ReportTable.FileExtensionSummary, ReportTableIndex.FileExtensionSummary },
        { ReportTable.SqlUsagesByFileType, ReportTableIndex.SqlUsagesByFileType },
    };

    protected override Dictionary<ReportTable, Table> GetTables(Body documentBody)
    {
        // Descendants also returns tables nested inside other tables, so nested tables count
        // toward the positions.
        var tables = documentBody.Descendants<Table>().ToList();
        var reportTables = new Dictionary<ReportTable, Table>(TableDefinitions.Count);
        foreach (var (definitionEnum, tableIndex) in TableDefinitions)
        {
            // For example, with 40 tables and an index value of 3, GetTable is asked for position
            // 37.
            reportTables[definitionEnum] = GetTable(tables, tables.Count - (int)tableIndex);
        }

        return reportTables;
    }
}
