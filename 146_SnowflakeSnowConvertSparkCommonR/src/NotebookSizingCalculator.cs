/*
 * Buckets notebook files by lines of code per language and builds two report tables: one with
 * total code lines and cells per language, and one with how many files fall in each size category.
 * The constructor does all the work. It copies the input, splits out the files that hold Python,
 * Scala or SQL code, and sums lines and cells for the stats table. It then walks each language's
 * size ranges to fill five shared category counters, which become the sizing rows plus a total
 * row. The getters only return the tables built then.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using System.Collections.Immutable;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

/// <summary>
/// Holds the file counts of one size category, one property per language; the calculator keeps one
/// instance per category, and each language pass writes only its own property.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class NotebookCategoryCount
{
    public int PyCount { get; set; }
    public int SclCount { get; set; }
    public int SqlCount { get; set; }
}

/// <summary>
/// One row of the sizing table: a category name and the number of Python, Scala and SQL files in
/// it, fixed at construction.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class NotebookSizingByLanguageTableRow(
    string sizingCategory,
    int pythonNotebooksSizing,
    int scalaNotebooksSizing,
    int sqlNotebooksSizing)
{
    public string SizingCategory { get; } = sizingCategory;
    public int PythonNotebooksSizing { get; } = pythonNotebooksSizing;
    public int ScalaNotebooksSizing { get; } = scalaNotebooksSizing;
    public int SqlNotebooksSizing { get; } = sqlNotebooksSizing;
}

public class NotebookSizingCalculator
{
    public NotebookSizingCalculator(IList<FileInformation>? fileInformationList)
    {
        // A null list is treated as empty; otherwise ToList takes a copy, so the filtered lists
        // and totals below all work on the same snapshot.
        InputFileInformationList = fileInformationList == null ? new List<FileInformation>() : fileInformationList.ToList();
        // A file lands in a language list only if it has at least one line of that language, so a
        // mixed notebook can appear in several lists; a null SizingStats makes the lifted
        // comparison false and keeps the file out.
        PythonFiles = InputFileInformationList?.Where(f => f.SizingStats?.PythonLOCCount > 0)?.ToList();
        ScalaFiles = InputFileInformationList?.Where(f => f.SizingStats?.ScalaLOCCount > 0)?.ToList();
        SqlFiles = InputFileInformationList?.Where(f => f.SizingStats?.SqlLOCCount > 0)?.ToList();
        // The two tables read separate state (totals versus category counters), so their build
        // order does not matter.
        InitializeStatsByLanguageTable();
        InitializeSizingByLanguageTable();
    }

    private List<FileInformation> InputFileInformationList { get; }

    private List<FileInformation> PythonFiles { get; }
    private List<FileInformation> ScalaFiles { get; }
    private List<FileInformation> SqlFiles { get; }

    /// <summary>
    /// Each range gives its exclusive upper limit; the lower bound is the previous range's limit (1
    /// for the first), and -1 marks the open-ended last range. Python files are thus bucketed as
    /// 1-49, 50-199, 200-499, 500-1999 and 2000 or more lines.
    /// </summary>
    private readonly ImmutableList<NotebookSizingRange> pythonRanges = ImmutableList.Create<NotebookSizingRange>(
        new NotebookSizingRange("Extra Small", 50, Language.Python),
        new NotebookSizingRange("Small", 200, Language.Python),
        new NotebookSizingRange("Medium", 500, Language.Python),
        new NotebookSizingRange("Large", 2000, Language.Python),
        new NotebookSizingRange("Extra Large", -1, Language.Python));

    /// <summary>
    /// Same boundaries as the Python ranges, applied to Scala line counts.
    /// </summary>
    private readonly ImmutableList<NotebookSizingRange> scalaRanges = ImmutableList.Create<NotebookSizingRange>(
        new NotebookSizingRange("Extra Small", 50, Language.Scala),
        new NotebookSizingRange("Small", 200, Language.Scala),
        new NotebookSizingRange("Medium", 500, Language.Scala),
        new NotebookSizingRange("Large", 2000, Language.Scala),
        new NotebookSizingRange("Extra Large", -1, Language.Scala));

    /// <summary>
    /// Same boundaries again, applied to SQL line counts.
    /// </summary>
    private readonly ImmutableList<NotebookSizingRange> sqlRanges = ImmutableList.Create<NotebookSizingRange>(
        new NotebookSizingRange("Extra Small", 50, Language.Sql),
        new NotebookSizingRange("Small", 200, Language.Sql),
        new NotebookSizingRange("Medium", 500, Language.Sql),
        new NotebookSizingRange("Large", 2000, Language.Sql),
        new NotebookSizingRange("Extra Large", -1, Language.Sql));

    /// <summary>
    /// One counter per size category, shared by all three languages; FillCategory writes one
    /// language property in each, and AddSizingTableRow reads them back as rows.
    /// </summary>
    private readonly NotebookCategoryCount xsCount = new NotebookCategoryCount();
    private readonly NotebookCategoryCount sCount = new NotebookCategoryCount();
    private readonly NotebookCategoryCount mCount = new NotebookCategoryCount();
    private readonly NotebookCategoryCount lCount = new NotebookCategoryCount();
    private readonly NotebookCategoryCount xlCount = new NotebookCategoryCount();

    private NotebookTotalCells TotalCells { get; set; }
    private NotebookTotalLOC TotalLoc { get; set; }

    private List<NotebookStatsByLanguageTableRow> NotebookStatsByLanguageTable { get; set; }

    private List<NotebookSizingByLanguageTableRow> NotebookSizingByLanguageTable { get; set; }

    public List<NotebookStatsByLanguageTableRow> GetStatsByLanguageTable()
        => NotebookStatsByLanguageTable;

    public List<NotebookSizingByLanguageTableRow> GetSizingByLanguageTable()
        => NotebookSizingByLanguageTable;

    /// <summary>
    /// Stores the count in the given language's property; Unknown leaves the counter untouched, and
    /// Snowsql shares the SQL property.
    /// </summary>
    private static void SetCount(Language lang, NotebookCategoryCount cat, int value)
    {
        switch (lang)
        {
            case Language.Unknown:
                break;
            case Language.Python:
                cat.PyCount = value;
                break;
            case Language.Scala:
                cat.SclCount = value;
                break;
            case Language.Sql:
            case Language.Snowsql:
                cat.SqlCount = value;
                break;
            default:
                throw new Exception($"The language {lang} is not supported");
        }
    }

    /// <summary>
    /// Maps a range name to its counter, so the names in the range lists must match these cases
    /// exactly, or a NotSupportedException is thrown.
    /// </summary>
    private void SetCategoryCount(Language language, string sizingCategory, int filesInRangeCount)
    {
        switch (sizingCategory)
        {
            case "Extra Small":
                SetCount(language, xsCount, filesInRangeCount);
                break;
            case "Small":
                SetCount(language, sCount, filesInRangeCount);
                break;
            case "Medium":
                SetCount(language, mCount, filesInRangeCount);
                break;
            case "Large":
                SetCount(language, lCount, filesInRangeCount);
                break;
            case "Extra Large":
                SetCount(language, xlCount, filesInRangeCount);
                break;
            default:
                throw new NotSupportedException($"The sizingCategory {sizingCategory} is not supported");
        }
    }

    /// <summary>
    /// Adds one language's counts over the five categories; for example, 2 extra small, 3 small and
    /// 1 large Python files give 6.
    /// </summary>
    private int GetSum(Language lang)
    {
        int GetCount(NotebookCategoryCount catCount)
        {
            return lang switch
            {
                Language.Unknown => 0,
                Language.Python => catCount.PyCount,
                Language.Scala => catCount.SclCount,
                Language.Sql => catCount.SqlCount,
                _ => throw new NotSupportedException($"The language {lang} is not supported")
            };
        }

        return GetCount(xsCount) + GetCount(sCount) + GetCount(mCount) + GetCount(lCount) + GetCount(xlCount);
    }

    /// <summary>
    /// Fresh totals are created on each call, and SetTotal runs only after every file has been
    /// added.
    /// </summary>
    private void CalculateStatsTotals()
    {
        TotalCells = new NotebookTotalCells();
        TotalLoc = new NotebookTotalLOC();

        SumTotals();

        TotalCells.SetTotal();
        TotalLoc.SetTotal();
    }

    private void SumTotals()
    {
        // Iterates all input files, not only those in the language lists; each file is expected to
        // carry SizingStats here.
        foreach (FileInformation file in InputFileInformationList)
        {
            TotalCells.Python += file.SizingStats!.PythonCellsCount;
            TotalCells.Scala += file.SizingStats.ScalaCellsCount;
            TotalCells.Sql += file.SizingStats.SqlCellsCount;
            TotalLoc.Python += file.SizingStats.PythonLOCCount;
            TotalLoc.Scala += file.SizingStats.ScalaLOCCount;
            TotalLoc.Sql += file.SizingStats.SqlLOCCount;
        }
    }

    private void InitializeStatsByLanguageTable()
    {
        CalculateStatsTotals();
        FillStatsTable();
    }

    /// <summary>
    /// Rows come in the fixed order Python, Scala, Sql, Total, each giving lines of code and then
    /// cell count.
    /// </summary>
    private void FillStatsTable()
    {
        var table = new List<NotebookStatsByLanguageTableRow>
        {
            new NotebookStatsByLanguageTableRow("Python", TotalLoc.Python, TotalCells.Python),
            new NotebookStatsByLanguageTableRow("Scala", TotalLoc.Scala, TotalCells.Scala),
            new NotebookStatsByLanguageTableRow("Sql", TotalLoc.Sql, TotalCells.Sql),
            new NotebookStatsByLanguageTableRow("Total", TotalLoc.Total, TotalCells.Total)
        };

        NotebookStatsByLanguageTable = table;
    }

    /// <summary>
    /// Counts a language's files whose line count is in [startRange, limit), or at least startRange
    /// when limit is -1. With startRange 200 and limit 500, a Python file of 499 lines counts here,
    /// and one of 500 goes to the next range.
    /// </summary>
    private int GetFilesInRangeCount(Language language, int startRange, int limit)
    {
        // With no file holding code in any language, every category is zero.
        if (PythonFiles.Count == 0 && ScalaFiles.Count == 0 && SqlFiles.Count == 0)
            return 0;

        int filesRangeCount = 0;
        bool isInf = limit == -1;

        switch (language)
        {
            case Language.Unknown:
                break;
            case Language.Python:
                filesRangeCount = isInf
                    ? PythonFiles.Count(file => file.SizingStats!.PythonLOCCount >= startRange)
                    : PythonFiles.Count(file =>
                        (file.SizingStats!.PythonLOCCount >= startRange) && (file.SizingStats.PythonLOCCount < limit));
                break;
            case Language.Scala:
                filesRangeCount = isInf
                    ? ScalaFiles.Count(file => file.SizingStats!.ScalaLOCCount >= startRange)
                    : ScalaFiles.Count(file =>
                        (file.SizingStats!.ScalaLOCCount >= startRange) && (file.SizingStats.ScalaLOCCount < limit));
                break;
            case Language.Sql:
                filesRangeCount = isInf
                    ? SqlFiles.Count(file => file.SizingStats!.SqlLOCCount >= startRange)
                    : SqlFiles.Count(file =>
                        (file.SizingStats!.SqlLOCCount >= startRange) && (file.SizingStats.SqlLOCCount < limit));
                break;
            default:
                throw new Exception($"The language {language} is not supported");
        }

        return filesRangeCount;
    }

    private void InitializeSizingByLanguageTable()
    {
        NotebookSizingByLanguageTable = new List<NotebookSizingByLanguageTableRow>();

        FillCategory(pythonRanges);
        FillCategory(scalaRanges);
        FillCategory(sqlRanges);

        AddSizingTableRow("Extra Small", xsCount);
        AddSizingTableRow("Small", sCount);
        AddSizingTableRow("Medium", mCount);
        AddSizingTableRow("Large", lCount);
        AddSizingTableRow("Extra Large", xlCount);
        AddSizingTableTotalRow();
    }

    /// <summary>
    /// Passes each limit on as the next lower bound, so ranges must be sorted ascending with the
    /// open-ended one last; starting at 1 matches the language lists, which already exclude files
    /// with no lines of that language.
    /// </summary>
    private void FillCategory(ImmutableList<NotebookSizingRange> ranges)
    {
        int minimum = 1;
        foreach (NotebookSizingRange range in ranges)
        {
            int filesInRangeCount = GetFilesInRangeCount(range.Language, minimum, range.Limit);
            SetCategoryCount(range.Language, range.Abbreviation, filesInRangeCount);
            minimum = range.Limit;
        }
    }

    private void AddSizingTableRow(string rowName, NotebookCategoryCount notebookCount)
    {
        var row = new NotebookSizingByLanguageTableRow(
            rowName,
            notebookCount.PyCount,
            notebookCount.SclCount,
            notebookCount.SqlCount);
        NotebookSizingByLanguageTable.Add(row);
    }

    /// <summary>
    /// Sums the category counters rather than the language lists; since the ranges cover every
    /// count from 1 upward, both give the same number of files.
    /// </summary>
    private void AddSizingTableTotalRow()
    {
        int pyCategoryCount = GetSum(Language.Python);
        int sclCategoryCount = GetSum(Language.Scala);
        int sqlCategoryCount = GetSum(Language.Sql);

        var row = new NotebookSizingByLanguageTableRow(
            "Total",
            pyCategoryCount,
            sclCategoryCount,
            sqlCategoryCount);
        NotebookSizingByLanguageTable.Add(row);
    }
}
