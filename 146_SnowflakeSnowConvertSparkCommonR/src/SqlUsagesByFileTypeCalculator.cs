/*
 * Counts input files by technology and builds a fixed six-row table: Python, Scala, SQL, HQL,
 * Notebook and Total, showing how many files of each kind contain SQL. The constructor computes
 * the table straight away from the file inventory and the notebook cell inventory. SQL and HQL
 * files all count as containing SQL. Notebooks count only when at least one of their cells is a
 * SQL cell. Python and Scala files are shown, but their SQL count is always zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SqlUsagesByFileTypeCalculator : ISqlUsagesByFileTypeCalculator
{
    public SqlUsagesByFileTypeCalculator(IEnumerable<FileInventoryItem> files,
        IEnumerable<NotebookCellsInventoryItem> cellsInventoryItems)
    {
        LoadInformation(files, cellsInventoryItems);
    }

    public List<SqlUsagesByFileTypeRow> SqlUsagesByFileTypeTable { get; set; }

    private static int GetCountNotebookWithSql(IEnumerable<NotebookCellsInventoryItem> cellsInventoryItems)
    {
        // Counts distinct files, not cells. Example: file A with two "sql" cells and file B with
        // one "%sql" cell give 2. The match is exact and case-sensitive.
        return cellsInventoryItems.Where(a => a.Element == "sql" || a.Element == "%sql")
            .GroupBy(a => a.FileId).Count();
    }

    private void LoadInformation(IEnumerable<FileInventoryItem> files,
        IEnumerable<NotebookCellsInventoryItem> cellsInventoryItems)
    {
        var pyCount = 0;
        var scalaCount = 0;
        var hqlCount = 0;
        var sqlCount = 0;
        var notebookCount = 0;
        // Technologies with no case here are skipped and are left out of every row, including
        // Total.
        foreach (var file in files)
        {
            switch (file.Technology)
            {
                case Technology.PySpark:
                    pyCount++;
                    break;
                case Technology.Scala:
                    scalaCount++;
                    break;
                case Technology.SparkSql:
                    sqlCount++;
                    break;
                case Technology.Hql:
                    hqlCount++;
                    break;
                // All of these technologies fall into the Notebook bucket.
                case Technology.DBC:
                case Technology.DBCSQL:
                case Technology.Lib:
                case Technology.Python:
                case Technology.R:
                case Technology.Yaml:
                case Technology.Json:
                    notebookCount++;
                    break;
            }
        }

        var notebookWithSqlCount = GetCountNotebookWithSql(cellsInventoryItems);
        var allFilesCount = pyCount + scalaCount + sqlCount + hqlCount + notebookCount;
        // Python and Scala files count toward the total files but not toward the files with SQL.
        // Example: 4 Python, 2 SQL, 1 HQL, 3 notebooks of which 1 has SQL give 10 files and 4 with
        // SQL.
        var allFilesWithSqlCount = sqlCount + hqlCount + notebookWithSqlCount;

        // Each SQL and HQL file is taken to contain SQL, so both of these divide a count by
        // itself.
        var sqlPercentage = DefaultSummaryInformation.GetPercentageValueWithSymbol(sqlCount, sqlCount);
        var hqlPercentage = DefaultSummaryInformation.GetPercentageValueWithSymbol(hqlCount, hqlCount);
        var notebookPercentage = DefaultSummaryInformation.GetPercentageValueWithSymbol(notebookWithSqlCount, notebookCount);
        var allPercentage = DefaultSummaryInformation.GetPercentageValueWithSymbol(allFilesWithSqlCount, allFilesCount);

        SqlUsagesByFileTypeTable = new List<SqlUsagesByFileTypeRow>
        {
            new("Python*", pyCount, 0, "-"),
            new("Scala*", scalaCount, 0, "-"),
            new("SQL", sqlCount, sqlCount, sqlPercentage),
            new("HQL", hqlCount, hqlCount, hqlPercentage),
            new("Notebook**", notebookCount, notebookWithSqlCount, notebookPercentage),
            new("Total", allFilesCount, allFilesWithSqlCount, allPercentage)
        };
    }
}

public class SqlUsagesByFileTypeRow
{
    public SqlUsagesByFileTypeRow(string fileType, int allFilesCount, int filesWithSqlCount, string percentageWithSql)
    {
        FileType = fileType;
        // A zero count is shown as "-", so the Python and Scala rows always show "-" for files
        // with SQL.
        AllFilesCount = allFilesCount == 0 ? "-" : allFilesCount.ToString();
        FilesWithSqlCount = filesWithSqlCount == 0 ? "-" : filesWithSqlCount.ToString();
        PercentageWithSql = percentageWithSql;
    }

    public string FileType { get; }
    public string AllFilesCount { get; }
    public string FilesWithSqlCount { get; }
    public string PercentageWithSql { get; }

    public ICollection<string> GenerateSqlUsagesByFileTypeRowValues()
    {
        // The values come back in the table's column order: type, all files, files with SQL,
        // percentage.
        return new List<string>{FileType, AllFilesCount, FilesWithSqlCount, PercentageWithSql};
    }
}
