/*
 * Sorts file inventory items into buckets by file type and turns them into report rows with line
 * counts, file counts and percentages. LoadData must run first: it stores the items, counts
 * ignored and processed files, and fills the buckets. The extension table reads only those
 * buckets. The file-type table groups a freshly passed item list, but its Other row and every
 * percentage still come from the loaded data. Line counts come from parsing each item's
 * LinesOfCode as an int.
 */
using System.Collections.Immutable;
using System.Globalization;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Reports.InputFilesCalculator;

public class InputFilesCalculator : IInputFilesCalculator
{
    /// <summary>
    /// Wip fills the two middle columns of bucket and total rows; NotApply fills the line and
    /// middle columns of Other rows.
    /// </summary>
    private const string Wip = "WIP";
    private const string NotApply = "N/A";
    private const string Dot = ".";

    /// <summary>
    /// Buckets of processed files keyed by type name without a dot; the key set must match
    /// validFileTypes in LoadSubList, or indexing a bucket throws KeyNotFoundException.
    /// </summary>
    private readonly IDictionary<string, ICollection<FileInventoryItem>> fileSubList;

    /// <summary>
    /// Holds only ignored files of a valid type; an ignored file of any other type lands in
    /// otherSubList instead.
    /// </summary>
    private readonly ICollection<FileInventoryItem> ignoredSubList;
    private readonly ICollection<FileInventoryItem> otherSubList;

    private const string IgnoredRowName = "Ignored**";

    private IImmutableList<FileInventoryItem> data;

    private int totalIgnoredFiles;

    /// <summary>
    /// Denominator for every bucket percentage; it counts ignored and other files as well.
    /// </summary>
    private int totalFiles;

    /// <summary>
    /// With empty data and buckets, the extension table built before LoadData has just a Total row.
    /// </summary>
    public InputFilesCalculator()
    {
        data = ImmutableList.Create<FileInventoryItem>();
        fileSubList = new Dictionary<string, ICollection<FileInventoryItem>>
        {
            { "py", new List<FileInventoryItem>() },
            { "scala", new List<FileInventoryItem>() },
            { "java", new List<FileInventoryItem>() },
            { "ipynb", new List<FileInventoryItem>() },
            { "python", new List<FileInventoryItem>() },
            { "sql", new List<FileInventoryItem>() },
            { "hql", new List<FileInventoryItem>() }
        };
        ignoredSubList = new List<FileInventoryItem>();
        otherSubList = new List<FileInventoryItem>();
        totalFiles = 0;
        totalIgnoredFiles = 0;
        TotalProcessedFiles = 0;
    }

    public int TotalProcessedFiles { get; private set; }

    /// <summary>
    /// The buckets are appended to and never cleared, so a second call keeps earlier items in them
    /// while the counts reflect only the new data.
    /// </summary>
    public void LoadData(IEnumerable<FileInventoryItem> inventoryData)
    {
        data = inventoryData.ToImmutableList();
        totalIgnoredFiles = data.Count(file => file.Ignored);
        TotalProcessedFiles = data.Count(file => !file.Ignored);
        // Each item is either ignored or not, so this always equals data.Count.
        totalFiles = totalIgnoredFiles + TotalProcessedFiles;
        LoadSubList();
    }

    public List<FileExtensionSummaryTableRow> GenerateFileExtensionSummaryTable() => GenerateFileExtensionSummaryTableRowList();

    public List<FileTypeSummaryTableRow> GenerateFileTypeSummaryTable(IEnumerable<FileInventoryItem> fileInventoryItems) => GenerateFileTypeSummaryTableRowList(fileInventoryItems);

    /// <summary>
    /// Counts processed files in every bucket except "java"; ignored and other files are excluded.
    /// For example, 3 py, 2 java and 1 sql files give 4.
    /// </summary>
    public int GetCodeFilesCount()
    {
        var count = 0;
        foreach (var file in fileSubList)
        {
            if (file.Key.Equals("java")) continue;
            count += file.Value.Count;
        }
        return count;
    }

    private void LoadSubList()
    {
        // The set lookup is case-sensitive, so an extension of ".PY" with no Python technology
        // becomes "PY" and goes to otherSubList.
        var validFileTypes = ImmutableHashSet.Create<string>("py", "scala", "java", "ipynb", "python", "sql", "hql");
        foreach (var file in data)
        {
            // Python and PySpark files land in the "python" bucket whatever their extension; other
            // files, such as Spark .scala files, are bucketed by extension.
            var fileType = GetFileType(file.Extension, file.Technology);
            if (validFileTypes.Contains(fileType))
            {
                if (file.Ignored)
                {
                    ignoredSubList.Add(file);
                }
                else
                {
                    fileSubList[fileType].Add(file);
                }
            }
            else
            {
                otherSubList.Add(file);
            }
        }
    }

    /// <summary>
    /// The rows are one per non-empty bucket, then Ignored** and Other* only when they have files,
    /// then Total last.
    /// </summary>
    private List<FileExtensionSummaryTableRow> GenerateFileExtensionSummaryTableRowList()
    {
        var list = new List<FileExtensionSummaryTableRow>();
        var sourceCodeCollectedRows = GenerateFileExtensionSummaryTableRowSourceCode();
        list.AddRange(sourceCodeCollectedRows);
        
        if (ignoredSubList.Any())
        {
            var ignoredRow = GenerateFileExtensionSummaryIgnoredTableRow();
            list.Add(ignoredRow);
        }

        if (otherSubList.Any())
        {
            var otherRow = GenerateFileExtensionSummaryOtherTableRow();
            list.Add(otherRow);
        }
        

        var totalRow = GenerateFileExtensionSummaryTotalTableRow();
        list.Add(totalRow);
        return list;
    }

    private ICollection<FileExtensionSummaryTableRow> GenerateFileExtensionSummaryTableRowSourceCode()
    {
        var list = new List<FileExtensionSummaryTableRow>();
        foreach (var subList in fileSubList)
        {
            if (!subList.Value.Any()) continue;
            var row = GenerateFileExtensionSummaryTableRow(subList.Value, subList.Key);
            list.Add(row);
        }
        return list;
    }

    private FileExtensionSummaryTableRow GenerateFileExtensionSummaryIgnoredTableRow()
    {
        return GenerateFileExtensionSummaryTableRow(ignoredSubList, IgnoredRowName);
    } 

    /// <summary>
    /// The row label is the bucket key, such as "py"; the values are indexed as lines, count and
    /// percent.
    /// </summary>
    private FileExtensionSummaryTableRow GenerateFileExtensionSummaryTableRow(ICollection<FileInventoryItem> subList, string type)
    {
        var values = FileSummaryTableValues(subList);
        return new FileExtensionSummaryTableRow(type, values[0], Wip, Wip, values[1], values[2]);
    }

    private FileTypeSummaryTableRow GenerateFileTypeSummaryTableRow(IEnumerable<FileInventoryItem> subList, string type)
    {
        var values = FileSummaryTableValues(subList);
        return new FileTypeSummaryTableRow(type, values[0], Wip, Wip, values[1], values[2]);
    }

    /// <summary>
    /// Returns lines, file count and percentage in that order, which callers index as 0, 1 and 2.
    /// The percentage is against totalFiles, so 4 py files out of 10 loaded are passed as
    /// CalculatePercentage(4, 10).
    /// </summary>
    private List<string> FileSummaryTableValues(IEnumerable<FileInventoryItem> items)
    {
        var itemsArray = items.ToArray();
        var fileCount = itemsArray.Count();
        // int.Parse throws on an empty or non-numeric LinesOfCode, and Sum throws
        // OverflowException if the total exceeds int range.
        var linesCount = itemsArray.Sum(item => int.Parse(item.LinesOfCode));
        var relativeFileTypeCount = CalculatorUtils.CalculatePercentage(fileCount, totalFiles);
        var absoluteFileTypeCount = fileCount.ToString(CultureInfo.InvariantCulture);
        var linesCountString = linesCount.ToString(CultureInfo.InvariantCulture);
        var relativeFileTypeCountString = DefaultSummaryInformation.AddPercentage(relativeFileTypeCount.ToString(CultureInfo.InvariantCulture));
        return new List<string> { linesCountString, absoluteFileTypeCount, relativeFileTypeCountString };
    }

    private FileExtensionSummaryTableRow GenerateFileExtensionSummaryOtherTableRow()
    {
        var values = FileSummaryOtherValues();
        return new FileExtensionSummaryTableRow("Other*", NotApply, NotApply, NotApply, values[0], values[1]);
    }

    private FileTypeSummaryTableRow GenerateFileTypeSummaryOtherTableRow()
    {
        var values = FileSummaryOtherValues();
        return new FileTypeSummaryTableRow("Other", NotApply, NotApply, NotApply, values[0], values[1]);
    }

    /// <summary>
    /// Returns only count and percentage, since Other rows show N/A for lines.
    /// </summary>
    private IList<string> FileSummaryOtherValues()
    {
        var fileCount = otherSubList.Count;
        var relativeFileTypeCount = CalculatorUtils.CalculatePercentage(fileCount, totalFiles);
        var absoluteFileTypeCount = fileCount.ToString(CultureInfo.InvariantCulture);
        var relativeFileTypeCountString = DefaultSummaryInformation.AddPercentage(relativeFileTypeCount.ToString(CultureInfo.InvariantCulture));
        return new List<string> { absoluteFileTypeCount, relativeFileTypeCountString };
    }

    /// <summary>
    /// The file count covers every loaded item and is taken as a percentage of itself. Lines
    /// include every item whose Technology is not Others, ignored ones included, so the total need
    /// not equal the sum of the rows above it.
    /// </summary>
    private FileExtensionSummaryTableRow GenerateFileExtensionSummaryTotalTableRow()
    {
        var fileCount = data.Count;
        var linesCount = data.Where(x => x.Technology != Technology.Others).Sum(item => int.Parse(item.LinesOfCode));
        var relativeFileTypeCount = CalculatorUtils.CalculatePercentage(fileCount, fileCount);
        var absoluteFileTypeCount = fileCount.ToString(CultureInfo.InvariantCulture);
        var linesCountString = linesCount.ToString(CultureInfo.InvariantCulture);
        var relativeFileTypeCountString = DefaultSummaryInformation.AddPercentage(relativeFileTypeCount.ToString(CultureInfo.InvariantCulture));
        return new FileExtensionSummaryTableRow("Total", linesCountString, Wip, Wip, absoluteFileTypeCount, relativeFileTypeCountString);
    }

    /// <summary>
    /// Sums the given rows, skipping the Other row's N/A line count but adding its file count;
    /// every FileTypeCount must parse as an int.
    /// </summary>
    private FileTypeSummaryTableRow GenerateFileTypeSummaryTotalTableRow(List<FileTypeSummaryTableRow> rowsList)
    {
        var linesCount = 0; var fileCount = 0;
        foreach (var row in rowsList)
        {
            if (!row.LinesOfCode.Equals(NotApply)) // Ignore "N/A"
            {
                linesCount += int.Parse(row.LinesOfCode);
            }
            fileCount += int.Parse(row.FileTypeCount);
        }
        var relativeFileTypeCount = CalculatorUtils.CalculatePercentage(fileCount, fileCount);
        var linesCountString = linesCount.ToString(CultureInfo.InvariantCulture);
        var fileCountString = fileCount.ToString(CultureInfo.InvariantCulture);
        var relativeFileTypeCountString = DefaultSummaryInformation.AddPercentage(relativeFileTypeCount.ToString(CultureInfo.InvariantCulture));
        return new FileTypeSummaryTableRow("Total", linesCountString, Wip, Wip, fileCountString, relativeFileTypeCountString);
    }

    /// <summary>
    /// Ignored items are dropped first. Unlike the extension table, all six rows appear in fixed
    /// order even when empty. The Other row reuses otherSubList from LoadData rather than the
    /// passed items.
    /// </summary>
    private List<FileTypeSummaryTableRow> GenerateFileTypeSummaryTableRowList(IEnumerable<FileInventoryItem> fileInventoryItems)
    {
        var allItems =  fileInventoryItems.Where(item=>item.Ignored is not true).ToArray();
        var pythonTypeSubList = allItems.GetPythonFiles();
        var scalaTypeSubList = allItems.GetScalaFiles();
        var sqlTypeSubList = allItems.GetSqlFiles();
        var hiveTypeSubList = allItems.GetHiveFiles();
        var notebookTypeSubList = allItems.GetNotebookFiles();

        var pythonTypeRow = GenerateFileTypeSummaryTableRow(pythonTypeSubList, "Python");
        var scalaTypeRow = GenerateFileTypeSummaryTableRow(scalaTypeSubList, "Scala");
        var sqlTypeRow = GenerateFileTypeSummaryTableRow(sqlTypeSubList, "SQL");
        var hiveTypeRow = GenerateFileTypeSummaryTableRow(hiveTypeSubList, "HiveSql");
        var notebookTypeRow = GenerateFileTypeSummaryTableRow(notebookTypeSubList, "Notebook");
        var otherTypeRow = GenerateFileTypeSummaryOtherTableRow();

        var rowsList = new List<FileTypeSummaryTableRow> { pythonTypeRow, scalaTypeRow, sqlTypeRow, hiveTypeRow, notebookTypeRow, otherTypeRow };
        var totalRow = GenerateFileTypeSummaryTotalTableRow(rowsList);
        rowsList.Add(totalRow);
        return rowsList;
    }

    /// <summary>
    /// Python and PySpark items map to "python"; any other item uses its extension with every dot
    /// removed, so ".scala" gives "scala" and ".tar.gz" gives "targz".
    /// </summary>
    private static string GetFileType(string extension, Technology fileTechnology) =>
        fileTechnology switch
        {
            Technology.Python or Technology.PySpark => "python",
            _ => extension.Replace(Dot, string.Empty)
        };
}
