/*
 * Fills and trims the tables of a Word (Open XML) assessment report from the
 * AssessmentReportSummaryInformation given at construction. Subclasses supply the document's
 * tables keyed by ReportTable, the tables to drop and the overall fill step. Each Fill*Table
 * helper turns one summary item into a shaded row, appends the rows, removes the template row and
 * returns whether that worked and the row count matches. RemoveDuplicatedTableRows works through
 * four readiness-score areas; for each it removes rows from three tables based on the score's
 * color and strips the top border of the first row in two of them.
 */
using System.Collections.Generic;
using System;
using DocumentFormat.OpenXml.Wordprocessing;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators;
using System.Linq;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using TableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;

public abstract class DetailedDocxReportManager
{
    /// <summary>
    /// Hex RGB shading values picked by GetColorByRow, so data rows alternate between gray and
    /// white starting with gray.
    /// </summary>
    private const string ColorEvenRow = "FFFFFF";
    private const string ColorOddRow = "F2F2F2";

    /// <summary>
    /// The single data source read by every fill method and by the score extractors in
    /// GetTableRemovalConfigurations.
    /// </summary>
    protected readonly AssessmentReportSummaryInformation SummaryInformation;

    /// <summary>
    /// Subclasses' entry point for writing their content into the body; the bool reports success.
    /// </summary>
    public abstract bool AddDynamicInformationToDocx(Body documentBody);
    /// <summary>
    /// The dictionary must hold every ReportTable named in GetTableRemovalConfigurations, because
    /// RemoveDuplicatedTableRows indexes it directly and a missing key throws KeyNotFoundException.
    /// </summary>
    protected abstract IDictionary<ReportTable, Table> GetTables(Body documentBody);
    protected abstract ICollection<ReportTable> CheckTablesToRemove();

    protected DetailedDocxReportManager(AssessmentReportSummaryInformation summaryInformation)
    {
        SummaryInformation = summaryInformation;
    }

    /// <summary>
    /// For each score area, the score is read and converted to a ReadinessScoreColor. The integer
    /// values of all other enum members are then passed as rows to remove from the summary,
    /// detailed and explanation tables.
    /// </summary>
    public void RemoveDuplicatedTableRows(Body body)
    {
        var tables = GetTables(body);
        var tableConfigurations = GetTableRemovalConfigurations();

        foreach (var config in tableConfigurations)
        {
            // The score is nullable; the area's color converter alone decides which color a null
            // score maps to.
            var score = config.ScoreExtractor();
            var scoreColor = config.ColorConverter(score);
            // If the enum has three members and the score maps to the second, the integer values
            // of the first and third become the removal list. The query is deferred, so each
            // table's removal call enumerates it again.
            var rowsToRemove = Enum.GetValues<ReadinessScoreColor>()
                .Where(color => color != scoreColor)
                .Select(color => (int)color);

            // All three tables of the area lose the same rows, so the explanation table keeps the
            // same color case as the summary and detailed tables.
            RemoveRowsFromTables(
            [
                tables[config.SummaryTable],
                tables[config.DetailedTable],
                tables[config.ExplanationTable]
            ], rowsToRemove);

            // Only the summary and detailed tables get their first row's top border removed; the
            // explanation table keeps its borders.
            RemoveTopBorderFromTables(
            [
                tables[config.SummaryTable],
                tables[config.DetailedTable]
            ]);
        }
    }

    /// <summary>
    /// Applies one removal list to several tables in order.
    /// </summary>
    private static void RemoveRowsFromTables(IEnumerable<Table> tables, IEnumerable<int> rowsToRemove)
    {
        foreach (var table in tables)
        {
            DocxReportUtils.RemoveRowsFromTable(table, rowsToRemove);
        }
    }

    /// <summary>
    /// Takes the first TableRow child of each table, which may be null when the table has no rows.
    /// </summary>
    private static void RemoveTopBorderFromTables(IEnumerable<Table> tables)
    {
        foreach (var table in tables)
        {
            DocxReportUtils.RemoveTopBorderFromTableRow(table.Elements<TableRow>().FirstOrDefault());
        }
    }

    /// <summary>
    /// Pairs a deferred score getter with its color rule and the three tables of one score area, so
    /// a new area needs only one more entry.
    /// </summary>
    private readonly record struct TableRemovalConfig(
        Func<double?> ScoreExtractor,
        Func<double?, ReadinessScoreColor> ColorConverter,
        ReportTable SummaryTable,
        ReportTable DetailedTable,
        ReportTable ExplanationTable);

    // Configuration for each table type - easily extensible
    private IEnumerable<TableRemovalConfig> GetTableRemovalConfigurations()
    {
        // Four areas are processed in this order: Spark API, third-party libraries, SQL and SCOS.
        // Each getter reads SummaryInformation only when RemoveDuplicatedTableRows invokes it.
        return
        [
            new TableRemovalConfig(
                () => SummaryInformation.SparkAppConversionSummaryInfo.SnowparkReadinessScoreValue,
                ReportsUtils.GetSparkApiReadinessScoreColor,
                ReportTable.SparkApiScoreSummary,
                ReportTable.SparkApiScoreDetailed,
                ReportTable.SparkApiScoreExplanation),

            new TableRemovalConfig(
                () => SummaryInformation.ThirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreValue,
                ReportsUtils.GetThirdPartyLibrariesReadinessScoreColor,
                ReportTable.ThirdPartyLibrariesScoreSummary,
                ReportTable.ThirdPartyLibrariesScoreDetailed,
                ReportTable.ThirdPartyLibrariesScoreExplanation),

            new TableRemovalConfig(
                () => SummaryInformation.SqlConversionSummaryInformation.ReadinessScoreValue,
                ReportsUtils.GetSqlReadinessScoreColor,
                ReportTable.SQLScoreSummary,
                ReportTable.SQLScoreDetailed,
                ReportTable.SQLScoreExplanation),

            new TableRemovalConfig(
                () => SummaryInformation.ScosStatsSummaryInformation.ReadinessScoreValue,
                ReportsUtils.GetScosReadinessScoreColor,
                ReportTable.ScosScoreSummary,
                ReportTable.ScosScoreDetailed,
                ReportTable.ScosScoreExplanation)
        ];
    }

    /// <summary>
    /// Numbering starts at 1 so the first data row is shaded gray. The result is true only when the
    /// template row was removed and GetTableRowCount equals the number of appended rows.
    /// </summary>
    protected bool FillImportCallsTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var importCall in SummaryInformation.ImportCallSummaryTable)
        {
            var rowValues = GenerateImportUsagesRowValues(importCall);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        // The template row is removed only after all generated rows have been appended, and the
        // count is checked after that.
        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillUniqueIssuesTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        // Rows are sorted by reference count, most first, and ties are broken by code and then
        // description. For example, counts 5, 9 and 9 with codes B and A for the nines give A(9),
        // B(9), then the 5.
        foreach (var uniqueIssue in SummaryInformation.UniqueIssuesTable
                     .OrderByDescending(c => c.ReferencesQuantity)
                     .ThenBy(n => n.IssueInformation.Code)
                     .ThenBy(n => n.IssueInformation.Description))
        {
            var rowValues = GenerateUniqueIssuesRowValues(uniqueIssue);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillSparkApiUsageTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var usage in SummaryInformation.SparkApiUsagesTable)
        {
            // Usages whose overall ReadinessScore is exactly "-" are skipped, and they do not
            // advance the shading index.
            if (usage.ReadinessScore != "-")
            {
                var rowValues = GenerateApiUsagesRowValues(usage);
                var color = GetColorByRow(rowIndex);
                var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
                tableRows.Add(tableRow);
                rowIndex++;
            }
        }

        // If every usage was skipped or there were none, one "Total" row of dashes is written. It
        // uses rowIndex 1 and is shaded gray, so the row-count check still expects exactly one
        // row.
        if (tableRows.Count == 0)
        {
            var emptyTableRow = new ApiUsagesTableRow(
                "Total", "-", "-", "-", "-", "-", "-", "-");
            var rowValues = GenerateApiUsagesRowValues(emptyTableRow);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillNotebookStatsByLanguageTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var notebookStats in SummaryInformation.NotebookStatsByLanguageTable)
        {
            var rowValues = GenerateNotebookStatsRowValues(notebookStats);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillSqlUsagesByFileTypeTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var fileTypeUsage in SummaryInformation.SqlUsagesByFileTypeTable)
        {
            // Here the row type builds its own cell values instead of a private helper in this
            // class.
            var rowValues = fileTypeUsage.GenerateSqlUsagesByFileTypeRowValues();
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillNotebookSizingByLanguageTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var notebookSizes in SummaryInformation.NotebookSizingByLanguageTable)
        {
            var rowValues = GenerateNotebookSizingRowValues(notebookSizes);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillNotebookDbxElementsTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var notebookDbxElements in SummaryInformation.NotebookDbxElementsTable)
        {
            var rowValues = GenerateNotebooksDbxElementsRowValues(notebookDbxElements);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    protected bool FillFileTypeSummaryTable(Table table)
    {
        var tableRows = new List<TableRow>();
        var rowIndex = 1;

        foreach (var fileRow in SummaryInformation.FileExtensionSummaryTable)
        {
            var rowValues = GenerateFileRowValues(fileRow);
            var color = GetColorByRow(rowIndex);
            var tableRow = DocxReportUtils.GenerateTableRow(table, rowValues, color);
            tableRows.Add(tableRow);
            rowIndex++;
        }

        table.Append(tableRows);
        var templateRemoved = DocxReportUtils.RemoveTemplateRow(table);
        var rowCountMatches = DocxReportUtils.GetTableRowCount(table) == tableRows.Count;
        return templateRemoved && rowCountMatches;
    }

    private ICollection<string> GenerateImportUsagesRowValues(ImportCallSummaryTableRow importCall)
    {
        var rowName = importCall.Name;
        var callsCount = importCall.CallsCount;
        var callsPercentage = importCall.ImportCallsPercentage;
        var isSupported = importCall.IsSupported;

        // The cell order differs from the property reads: name, support flag, call count, then
        // percentage, matching the table's column order.
        return new List<string> { rowName, isSupported, callsCount, callsPercentage };
    }

    private ICollection<string> GenerateUniqueIssuesRowValues(UniqueIssueTableRow uniqueIssue)
    {
        var code = uniqueIssue.IssueInformation.Code;
        var description = uniqueIssue.IssueInformation.Description;
        // The issue category's enum name is placed in the last column, after the reference count.
        var criticality = uniqueIssue.IssueInformation.Category.ToString();
        var referencesQuantity = uniqueIssue.ReferencesQuantity;

        return new List<string> { code, description, referencesQuantity.ToString(), criticality };
    }

    private ICollection<string> GenerateNotebookStatsRowValues(NotebookStatsByLanguageTableRow notebookStats)
    {
        var rowName = notebookStats.RowName;
        var locQuantity = notebookStats.LocQuantity.ToString();
        var cellsQuantity = notebookStats.CellsQuantity.ToString();

        // The cell count comes before lines of code, in the reverse of the order the properties
        // are read.
        return new List<string> { rowName, cellsQuantity, locQuantity };
    }

    private ICollection<string> GenerateNotebookSizingRowValues(NotebookSizingByLanguageTableRow notebookSizes)
    {
        var rowName = notebookSizes.SizingCategory;
        var pythonNotebookSizing = notebookSizes.PythonNotebooksSizing.ToString();
        var scalaNotebookSizing = notebookSizes.ScalaNotebooksSizing.ToString();
        var sqlNotebookSizing = notebookSizes.SqlNotebooksSizing.ToString();

        // The columns run sizing category, then Python, Scala and SQL counts.
        return new List<string> { rowName, pythonNotebookSizing, scalaNotebookSizing, sqlNotebookSizing};
    }

    private ICollection<string> GenerateNotebooksDbxElementsRowValues(NotebookDbxElementsTableRow notebookDbxElements)
    {
        var element = notebookDbxElements.Element;
        var usages = notebookDbxElements.Usages;
        var percentFiles = notebookDbxElements.PercentFiles;

        // These values are already strings and are copied into the cells without formatting.
        return new List<string> { element, usages, percentFiles };
    }

    private ICollection<string> GenerateApiUsagesRowValues(ApiUsagesTableRow usage)
    {
        // Eight cells in a fixed order: category, Python supported and unsupported, Scala
        // supported and unsupported, then overall, Python and Scala readiness scores.
        return new List<string>
        {
            usage.Category,
            usage.PythonSupportedUsages,
            usage.PythonUnsupportedUsages,
            usage.ScalaSupportedUsages,
            usage.ScalaUnsupportedUsages,
            usage.ReadinessScore,
            usage.PythonReadinessScore,
            usage.ScalaReadinessScore
        };
    }

    /// <summary>
    /// Returns four cells: type name, lines of code, file count and file percentage.
    /// </summary>
    private ICollection<string> GenerateFileRowValues(FileExtensionSummaryTableRow fileRow)
    {
        var fileType = fileRow.Name;
        var linesOfCode = fileRow.LinesOfCode;
        var fileTypeCount = fileRow.FileTypeCount;
        var filesPercentage = fileRow.FilesPercentage;

        return new List<string> { fileType, linesOfCode, fileTypeCount, filesPercentage };
    }

    /// <summary>
    /// Exposes DocxReportUtils.GetTable to subclasses by position in the list.
    /// </summary>
    protected Table GetTable(ICollection<Table> tablesList, int tableIndex)
    {
        return DocxReportUtils.GetTable(tablesList, tableIndex);
    }

    /// <summary>
    /// Every entry in tablesToRemove must be a key of tables, or the indexer throws before any
    /// later tables are removed.
    /// </summary>
    protected void RemoveTables(Body documentBody, ICollection<ReportTable> tablesToRemove,
        Dictionary<ReportTable, Table> tables)
    {
        foreach (var table in tablesToRemove)
        {
            DocxReportUtils.RemoveTable(documentBody, tables[table]);
        }
    }

    /// <summary>
    /// Gets the appropriate row color based on row index (even rows get white, odd rows get light gray)
    /// </summary>
    /// <param name="rowIndex">The row index (1-based)</param>
    /// <returns>Color string for the row</returns>
    protected string GetColorByRow(int rowIndex)
    {
        // Index 1 gives gray and 2 gives white. A negative odd index also gives gray, because -1 %
        // 2 is -1 and not 0.
        return (rowIndex % 2 != 0) ? ColorOddRow : ColorEvenRow;
    }
}
