/*
 * Fills the tables of the Python detailed Word report from the summary information and deletes the
 * tables that have no data. AddDynamicInformationToDocx first maps each ReportTable to a Table
 * through GetTables, which counts positions from the end of the document body using
 * TableDefinitions. CheckTablesToRemove then lists every table whose summary collection is empty.
 * Each table that is kept is filled by a Fill method that appends one generated row per data item,
 * removes the template row and checks the resulting row count. The per-table results are combined
 * so that any failure makes the overall result false, and the empty tables are removed from the
 * body only after all filling is done.
 */
using System.Globalization;
using DocumentFormat.OpenXml.Wordprocessing;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;
public class PythonDetailedDocxReportManager(AssessmentReportSummaryInformation summaryInformation)
    : DetailedDocxReportManager(summaryInformation)
{
    /// <summary>
    /// Returns true only if every filled table reported success; tables that are skipped because
    /// they will be removed do not affect the result.
    /// </summary>
    public override bool AddDynamicInformationToDocx(Body documentBody)
    {
        // Table references are collected once, before any table is filled or removed, so every
        // later lookup uses positions from the untouched template.
        var tables = GetTables(documentBody);
        var tablesToRemove = CheckTablesToRemove();
        var everythingIsOk = true;

        if (!tablesToRemove.Contains(ReportTable.ImportCallSummary))
        {
            // This first fill assigns rather than combines, which works only because it runs while
            // everythingIsOk is still true; moving it below another fill would overwrite that
            // fill's failure.
            everythingIsOk = FillImportCallsTable(tables[ReportTable.ImportCallSummary]);
        }

        if (!tablesToRemove.Contains(ReportTable.IssueList))
        {
            var fillIssuesResult = FillUniqueIssuesTable(tables[ReportTable.IssueList]);
            // The non-short-circuit &= keeps filling the remaining tables even after one has
            // failed, so the report is as complete as possible while the return value still
            // reports the failure.
            everythingIsOk &= fillIssuesResult;
        }

        if (!tablesToRemove.Contains(ReportTable.SparkApiUsageSummary))
        {
            var fillSparkApiResult = FillSparkApiUsageTable(tables[ReportTable.SparkApiUsageSummary]);
            everythingIsOk &= fillSparkApiResult;
        }

        if (!tablesToRemove.Contains(ReportTable.SqlUsagesByStatus))
        {
            var fillSqlUsagesParsedInSnowflakeResult = FillSqlUsagesByStatusTable(tables[ReportTable.SqlUsagesByStatus]);
            everythingIsOk &= fillSqlUsagesParsedInSnowflakeResult;
        }

        if (!tablesToRemove.Contains(ReportTable.NotebookStatsLanguage))
        {
            var fillNotebookStatsByLanguageResult = FillNotebookStatsByLanguageTable(tables[ReportTable.NotebookStatsLanguage]);
            everythingIsOk &= fillNotebookStatsByLanguageResult;
        }

        if (!tablesToRemove.Contains(ReportTable.NotebookSizingLanguage))
        {
            var fillNotebookSizingByLanguageResult = FillNotebookSizingByLanguageTable(tables[ReportTable.NotebookSizingLanguage]);
            everythingIsOk &= fillNotebookSizingByLanguageResult;
        }

        if (!tablesToRemove.Contains(ReportTable.NotebookDbxElementsUsages))
        {
            var fillNotebookDbxElementsResult = FillNotebookDbxElementsTable(tables[ReportTable.NotebookDbxElementsUsages]);
            everythingIsOk &= fillNotebookDbxElementsResult;
        }

        if (!tablesToRemove.Contains(ReportTable.FileExtensionSummary))
        {
            var fillFileTypeSummaryResult = FillFileTypeSummaryTable(tables[ReportTable.FileExtensionSummary]);
            everythingIsOk &= fillFileTypeSummaryResult;
        }

        if (!tablesToRemove.Contains(ReportTable.FilesWithPandasUsagesTable))
        {
            var fillFilesWithPandasUsagesResult = FillFilesWithPandasUsagesTable(tables[ReportTable.FilesWithPandasUsagesTable]);
            everythingIsOk &= fillFilesWithPandasUsagesResult;
        }

        if (!tablesToRemove.Contains(ReportTable.PandasApiUsageSummaryTable))
        {
            var fillPandasApiUsageSummaryResult = FillPandasApiUsageSummaryTable(tables[ReportTable.PandasApiUsageSummaryTable]);
            everythingIsOk &= fillPandasApiUsageSummaryResult;
        }

        if (!tablesToRemove.Contains(ReportTable.SqlUsagesByFileType))
        {
            var fillSqlUsagesByFileTypeResult = FillSqlUsagesByFileTypeTable(tables[ReportTable.SqlUsagesByFileType]);
            everythingIsOk &= fillSqlUsagesByFileTypeResult;
        }

        // Removal comes last and uses the Table objects gathered at the start, so deleting tables
        // cannot shift the end-relative lookups already made.
        RemoveTables(documentBody, tablesToRemove, tables);

        return everythingIsOk;
    }

    /// <summary>
    /// Each condition mirrors one guarded fill in AddDynamicInformationToDocx, so a table is either
    /// filled or removed, never both; tables in TableDefinitions that are not checked here, such as
    /// the score tables, are never removed by this method.
    /// </summary>
    protected override System.Collections.Generic.ICollection<ReportTable> CheckTablesToRemove()
    {
        var tablesToRemove = new List<ReportTable>();
        if (SummaryInformation.ImportCallSummaryTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.ImportCallSummary);
        }

        if (SummaryInformation.UniqueIssuesTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.IssueList);
        }

        if (SummaryInformation.SparkApiUsagesTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.SparkApiUsageSummary);
        }

        if (SummaryInformation.NotebookStatsByLanguageTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.NotebookStatsLanguage);
        }

        if (SummaryInformation.NotebookSizingByLanguageTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.NotebookSizingLanguage);
        }

        if (SummaryInformation.NotebookDbxElementsTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.NotebookDbxElementsUsages);
        }

        if (SummaryInformation.FileExtensionSummaryTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.FileExtensionSummary);
        }

        if (SummaryInformation.SqlUsagesByStatusTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.SqlUsagesByStatus);
        }

        if (SummaryInformation.FilesWithPandasUsagesTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.FilesWithPandasUsagesTable);
        }

        if (SummaryInformation.PandasApiUsageSummaryTable.Count == 0)
        {
            tablesToRemove.Add(ReportTable.PandasApiUsageSummaryTable);
        }

        // This collection is tested with Any() rather than Count, but the rule is the same: no
        // rows means the table is dropped.
        if (!SummaryInformation.SqlUsagesByFileTypeTable.Any())
        {
            tablesToRemove.Add(ReportTable.SqlUsagesByFileType);
        }

        return tablesToRemove;
    }

    /// <summary>
    ///     Fills the table that contains the summary of SQL usages based on its status.
    /// </summary>
    /// <param name="table">Table with SQL usages by status.</param>
    /// <returns> Whether the table was filled properly or not. </returns>
    private bool FillSqlUsagesByStatusTable(Table table)
    {
        var tableRows = new List<TableRow>();
        // The counter starts at 1 and rises once per data row, so the first appended row is
        // coloured with GetColorByRow(1), the second with GetColorByRow(2), and so on.
        var ctr = 1;
        foreach (var usage in SummaryInformation.SqlUsagesByStatusTable)
        {
            var rowValues = GenerateSqlUsagesByStatusRowValues(usage);
            var color = GetColorByRow(ctr);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            ctr++;
        }

        // Data rows are appended after the existing rows, including the template row, which is
        // removed next so that only generated rows remain.
        table.Append(tableRows);
        var removeTemplateResult = DocxReportUtils.RemoveTemplateRow(table);

        // Success needs both a removed template row and a row count equal to the rows appended;
        // for example, 3 usages must leave GetTableRowCount at 3, and a count of 4 or 2 makes the
        // result false.
        var tableContainsExpectedCount = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return removeTemplateResult && tableContainsExpectedCount;
    }

    /// <summary>
    ///     Fills the files with pandas usages table.
    /// </summary>
    /// <param name="table">The table to fill.</param>
    /// <returns>Whether the table was filled properly or not.</returns>
    private bool FillFilesWithPandasUsagesTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var ctr = 1;
        foreach (var file in SummaryInformation.FilesWithPandasUsagesTable)
        {
            // ValuesAsCollection supplies the cell values in row order, so its order must match
            // the column order of the template table.
            var rowValues = file.ValuesAsCollection();
            var color = GetColorByRow(ctr);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            ctr++;
        }

        table.Append(tableRows);
        var removeTemplateResult = DocxReportUtils.RemoveTemplateRow(table);
        // Uses the same check as the SQL status table: the template row must be gone and the count
        // must equal the number of pandas file rows appended.
        var tableContainsExpectedCount = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return removeTemplateResult && tableContainsExpectedCount;
    }

    /// <summary>
    ///     Fills the pandas api usage summary table.
    /// </summary>
    /// <param name="table">The table to fill.</param>
    /// <returns>Whether the table was filled properly or not.</returns>
    private bool FillPandasApiUsageSummaryTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var ctr = 1;
        foreach (var api in SummaryInformation.PandasApiUsageSummaryTable)
        {
            // Each API entry becomes one row whose cells come straight from ValuesAsCollection.
            var rowValues = api.ValuesAsCollection();
            var color = GetColorByRow(ctr);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            ctr++;
        }

        table.Append(tableRows);
        var removeTemplateResult = DocxReportUtils.RemoveTemplateRow(table);
        // An empty summary never reaches this check, because CheckTablesToRemove drops that table
        // before any fill.
        var tableContainsExpectedCount = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return removeTemplateResult && tableContainsExpectedCount;
    }

    /// <summary>
    /// Status and Count are used as given, while Percentage is formatted with the invariant culture
    /// so the text does not depend on the machine's locale, for example a decimal separator of "."
    /// rather than ",".
    /// </summary>
    private ICollection<string> GenerateSqlUsagesByStatusRowValues(SqlUsagesByStatusTableRow usage)
        => new List<string>
           {
               usage.Status,
               usage.Count,
               usage.Percentage.ToString(CultureInfo.InvariantCulture)
           };


    // Dictionary containing the definitions of DETAILED REPORT TABLES from the END of the document!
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

        { ReportTable.SqlUsagesByStatus, ReportTableIndex.SqlUsagesByStatus },
        { ReportTable.FilesWithPandasUsagesTable, ReportTableIndex.FilesWithPandasUsagesTable },
        { ReportTable.PandasApiUsageSummaryTable, ReportTableIndex.PandasApiUsageSummaryTable },
        { ReportTable.SqlUsagesByFileType, ReportTableIndex.SqlUsagesByFileType },
    };

    /// <summary>
    ///     Gets the report tables from the doc archive.
    /// </summary>
    /// <param name="documentBody">Document body</param>
    /// <returns>Dictionary of enum value and assigned report table</returns>
    protected override Dictionary<ReportTable, Table> GetTables(Body documentBody)
    {
        // Table List
        var tables = documentBody.Descendants<Table>().ToList();

        // The dictionary is presized to the number of definitions, since exactly one entry is
        // stored per definition.
        var reportTables = new Dictionary<ReportTable, Table>(TableDefinitions.Count);
        // Define tables using the ENUM
        foreach (var (definitionEnum, tableIndex) in TableDefinitions)
        {
            // Positions are counted back from the end of the table list: with 30 tables in the
            // body and a ReportTableIndex of 3, GetTable receives 27. These positions therefore
            // stay fixed however many tables come before them in the template.
            reportTables[definitionEnum] = GetTable(tables, tables.Count - (int)tableIndex);
        }

        return reportTables;
    }
}
