/*
 * Builds two report tables from detected pandas API usages and the input file inventory. The
 * files-with-pandas table matches each usage to an inventory file by normalized path and counts
 * distinct files per group (script technologies, notebook technologies) against the non-ignored
 * inventory files of that group, then adds a total row. The summary table groups usages by
 * category prefix, puts the leftovers under Others, and reports usage counts and each category's
 * share of files. The two public methods are independent and can be called in any order. Nothing
 * is mutated after construction; each call enumerates the input sequences again.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class PandasUsagesCalculator : IPandasUsagesCalculator
{
    /// <summary>
    /// Key for usages that match none of the given prefixes; a supplied category with this same
    /// name collides with it in the dictionary.
    /// </summary>
    private const string Others = "Others";

    /// <summary>
    /// Technologies counted in the Python row; a technology in neither set is left out of the
    /// files-with-pandas counts and out of every denominator.
    /// </summary>
    private static readonly ImmutableHashSet<Technology> PythonFileTypeExtensionCollection =
    [
        Technology.Pyspark, Technology.SparkSql, Technology.PythonSparkSql
    ];

    private static readonly ImmutableHashSet<Technology> NotebookFileTypeExtensionCollection =
    [
        Technology.PythonNotebook,
        Technology.PythonSparkSqlNotebook,
        Technology.SparkSqlNotebook
    ];

    private readonly IFileSystem fileSystem;
    private readonly IEnumerable<ApiUsagesInventoryItem> identifiedUsages;
    private readonly IEnumerable<FileInventoryItem> inputFileCollection;
    private readonly IEnumerable<string> PandasCategoryCollection;
    private readonly ILogger logger;

    /// <summary>
    /// The logger is optional; when it is null, unmatched usages are skipped without a warning. The
    /// sequences are stored as given and enumerated again by every calculation.
    /// </summary>
    public PandasUsagesCalculator(IEnumerable<ApiUsagesInventoryItem> pandasIdentifiedUsages,
        IEnumerable<FileInventoryItem> inputFileCollection, IEnumerable<string> pandasCategoryCollection,
        IFileSystem fileSystem, ILogger logger = null)
    {
        identifiedUsages = pandasIdentifiedUsages;
        this.inputFileCollection = inputFileCollection;
        PandasCategoryCollection = pandasCategoryCollection;
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    private int GetPythonTypeCount()
    {
        return GetTypeCount(PythonFileTypeExtensionCollection);
    }

    private int GetNotebookTypeCount()
    {
        return GetTypeCount(NotebookFileTypeExtensionCollection);
    }

    /// <summary>
    /// Counts the distinct files of the given technologies that have at least one usage. Example:
    /// three usages in a Pyspark file and one in a PythonNotebook file give 1 for the Python set
    /// and 1 for the notebook set.
    /// </summary>
    private int GetTypeCount(ImmutableHashSet<Technology> fileTypeExtensionCollection)
    {
        var filesWithPandasSet = new HashSet<string>();
        foreach (var usage in identifiedUsages)
        {
            // The DBC working folder part is cut from the usage path before normalizing, while
            // inventory paths are only normalized, so the two sides compare in the same form.
            var fileId = PathsHelper.NormalizePath(PathUtils.CutOutDbcWorkingFolderPath(usage.FileId));
            // Linear search per usage, so cost grows with usages times files; the first match
            // wins, and string.Equals compares ordinally and case-sensitively.
            var file = inputFileCollection.FirstOrDefault(file =>
                string.Equals(PathsHelper.NormalizePath(file.FileId), fileId));
            // A usage whose file is not in the inventory is left out of every count here and is
            // not treated as an error.
            if (file == null)
            {
                logger?.LogWarning(
                    "Pandas usage found in file '{FileId}' but no matching input file was found. Skipping this usage.",
                    usage.FileId);
                continue;
            }

            if (fileTypeExtensionCollection.Contains(file.Technology))
            {
                // The set keys on the raw usage FileId, so repeated usages in one file count once.
                filesWithPandasSet.Add(usage.FileId);
            }
        }

        return filesWithPandasSet.Count;
    }

    /// <summary>
    /// Denominator for the Python row: non-ignored inventory files whose technology is in the
    /// Python set, whether or not they use pandas.
    /// </summary>
    private int GetTotalPythonTypeFile()
    {
        var totalPythonTypeFiles = 0;
        foreach (var file in inputFileCollection)
        {
            var isPythonType = PythonFileTypeExtensionCollection.Contains(file.Technology);
            var isFileNotIgnored = !file.Ignored;
            if (isPythonType && isFileNotIgnored)
            {
                totalPythonTypeFiles++;
            }
        }

        return totalPythonTypeFiles;
    }

    private int GetTotalNotebookTypeFile()
    {
        var totalNotebookTypeFiles = 0;
        foreach (var file in inputFileCollection)
        {
            var isNotebookType = NotebookFileTypeExtensionCollection.Contains(file.Technology);
            var isFileNotIgnored = !file.Ignored;
            if (isNotebookType && isFileNotIgnored)
            {
                totalNotebookTypeFiles++;
            }
        }

        return totalNotebookTypeFiles;
    }

    /// <summary>
    /// For each category, selects the usages whose Element starts with that prefix (StartsWith with
    /// a string argument compares under the current culture). A usage that matches several prefixes
    /// is placed under each of them, and categories with no match get no entry. Example: prefixes
    /// pandas.read and pandas.DataFrame with pandas.read_csv, pandas.DataFrame.merge and
    /// pandas.concat put one usage under each prefix and pandas.concat under Others.
    /// </summary>
    private IDictionary<string, IEnumerable<IApiUsagesInventoryItem>> GetUsagesByCategory()
    {
        var usageByCategoryCollection = new Dictionary<string, IEnumerable<IApiUsagesInventoryItem>>();
        var excludedUsageCollection = new List<ApiUsagesInventoryItem>();
        foreach (var category in PandasCategoryCollection)
        {
            // The query is lazy and is stored as the dictionary value, so it runs again over
            // identifiedUsages each time a row counts it.
            var usageCollection = identifiedUsages.Where(usage => usage.Element.StartsWith(category));
            if (usageCollection.Any())
            {
                // ToList gives Except below a fixed list that grows by each matching category.
                excludedUsageCollection = excludedUsageCollection.Concat(usageCollection).ToList();
                // Add throws ArgumentException if a category string appears twice in the input and
                // both occurrences match usages.
                usageByCategoryCollection.Add(category, usageCollection);
            }
        }

        // Except compares items by their type's equality and also drops duplicates, so equal items
        // appear only once in Others.
        var othersCollection = identifiedUsages.Except(excludedUsageCollection);
        if (othersCollection.Any())
        {
            usageByCategoryCollection.Add(Others, othersCollection);
        }

        return usageByCategoryCollection;
    }

    /// <summary>
    /// Rows come out in a fixed order: Python, Notebook, Total. The total row adds the two groups'
    /// counts and denominators; for example, 3 of 10 Python files and 1 of 4 notebooks give 4 of
    /// 14.
    /// </summary>
    public List<FilesWithPandasUsagesTableRow> GenerateFilesWithPandasUsageTable()
    {
        var pythonTypeCount = GetPythonTypeCount();
        var notebookTypeCount = GetNotebookTypeCount();
        var allPythonTypeFiles = GetTotalPythonTypeFile();
        var allNotebookTypeFiles = GetTotalNotebookTypeFile();

        var filesWithPandasUsagesTableRowCollection = new List<FilesWithPandasUsagesTableRow>();
        var pythonTypeRow = GeneratePythonFileTypeRow(pythonTypeCount, allPythonTypeFiles);
        filesWithPandasUsagesTableRowCollection.Add(pythonTypeRow);
        var notebookTypeRow = GenerateNotebookFileTypeRow(notebookTypeCount, allNotebookTypeFiles);
        filesWithPandasUsagesTableRowCollection.Add(notebookTypeRow);
        var allFilesWithPandas = pythonTypeCount + notebookTypeCount;
        var allFilesWithValidType = allPythonTypeFiles + allNotebookTypeFiles;
        var totalTypeRow = GenerateTotalTypeRow(allFilesWithPandas, allFilesWithValidType);
        filesWithPandasUsagesTableRowCollection.Add(totalTypeRow);
        return filesWithPandasUsagesTableRowCollection;
    }

    /// <summary>
    /// Emits one row per dictionary entry and then a Total row. Every percentage uses Python plus
    /// notebook files as its denominator, so all categories share one base.
    /// </summary>
    public List<PandasApiUsageSummaryTableRow> GeneratePandasApiUsageSummaryTable()
    {
        var usagesByCategoryCollection = GetUsagesByCategory();
        var totalPythonFiles = GetTotalPythonTypeFile() + GetTotalNotebookTypeFile();
        var pandasApiUsageSummaryTableRowCollection = new List<PandasApiUsageSummaryTableRow>();
        foreach (var item in usagesByCategoryCollection)
        {
            var pandasCategoryRow = GeneratePandasApiUsageSummaryRow(item.Key, item.Value, totalPythonFiles);
            pandasApiUsageSummaryTableRowCollection.Add(pandasCategoryRow);
        }

        var totalRow = GenerateTotalPandasApiUsageSummaryRow(usagesByCategoryCollection, totalPythonFiles);
        pandasApiUsageSummaryTableRowCollection.Add(totalRow);
        return pandasApiUsageSummaryTableRowCollection;
    }

    /// <summary>
    /// A zero denominator yields a row of dashes instead of a call to CalculatePercentage.
    /// Otherwise the counts are formatted with the invariant culture and the percentage text gets a
    /// % suffix.
    /// </summary>
    private FilesWithPandasUsagesTableRow GeneratePythonFileTypeRow(int filesWithPandas, int allPythonTypeFiles)
    {
        if (allPythonTypeFiles == 0)
        {
            return new FilesWithPandasUsagesTableRow("Python", "-", "-", "-");
        }

        var percentage = CalculatorUtils.CalculatePercentage(filesWithPandas, allPythonTypeFiles, 2);
        var scaledPercentage = percentage.ToString(CultureInfo.InvariantCulture) + "%";
        return new FilesWithPandasUsagesTableRow("Python", filesWithPandas.ToString(CultureInfo.InvariantCulture),
            allPythonTypeFiles.ToString(CultureInfo.InvariantCulture), scaledPercentage);
    }

    private FilesWithPandasUsagesTableRow GenerateNotebookFileTypeRow(int filesWithPandas, int allNotebookTypeFiles)
    {
        if (allNotebookTypeFiles == 0)
        {
            return new FilesWithPandasUsagesTableRow("Notebook", "-", "-", "-");
        }

        var percentage = CalculatorUtils.CalculatePercentage(filesWithPandas, allNotebookTypeFiles, 2);
        var scaledPercentage = percentage.ToString(CultureInfo.InvariantCulture) + "%";
        return new FilesWithPandasUsagesTableRow("Notebook", filesWithPandas.ToString(CultureInfo.InvariantCulture),
            allNotebookTypeFiles.ToString(CultureInfo.InvariantCulture), scaledPercentage);
    }

    /// <summary>
    /// allFiles is the sum of both groups, so this row shows dashes only when both groups have no
    /// files.
    /// </summary>
    private FilesWithPandasUsagesTableRow GenerateTotalTypeRow(int filesWithPandas, int allFiles)
    {
        if (allFiles == 0)
        {
            return new FilesWithPandasUsagesTableRow("Total", "-", "-", "-");
        }

        var percentage = CalculatorUtils.CalculatePercentage(filesWithPandas, allFiles, 2);
        var scaledPercentage = percentage.ToString(CultureInfo.InvariantCulture) + "%";
        return new FilesWithPandasUsagesTableRow("Total", filesWithPandas.ToString(CultureInfo.InvariantCulture),
            allFiles.ToString(CultureInfo.InvariantCulture), scaledPercentage);
    }

    /// <summary>
    /// The count is the number of usages in the category, while the percentage is taken from the
    /// distinct FileIds in it; ten usages spread over two files give a count of 10 and a percentage
    /// of 2 over totalFiles.
    /// </summary>
    private PandasApiUsageSummaryTableRow GeneratePandasApiUsageSummaryRow(string category,
        IEnumerable<IApiUsagesInventoryItem> value, int totalFiles)
    {
        var count = value.Count().ToString(CultureInfo.InvariantCulture);

        var percentageValue = CalculatorUtils.CalculatePercentage(value
            .Select(usage => usage.FileId).Distinct().Count(), totalFiles, 2);
        var percentage = percentageValue.ToString(CultureInfo.InvariantCulture) + "%";
        return new PandasApiUsageSummaryTableRow(category, count, percentage);
    }

    /// <summary>
    /// Sums usage counts across all entries, so a usage listed under several prefixes is counted
    /// once per entry; the percentage cell is always a dash.
    /// </summary>
    private PandasApiUsageSummaryTableRow GenerateTotalPandasApiUsageSummaryRow(
        IDictionary<string, IEnumerable<IApiUsagesInventoryItem>> usagesByCategoryCollection, int totalFiles)
    {
        // No usages at all, or no Python or notebook files, gives a row of dashes even when the
        // other value is nonzero.
        if (usagesByCategoryCollection.Count == 0 || totalFiles == 0)
        {
            return new PandasApiUsageSummaryTableRow("Total", "-", "-");
        }

        var count = usagesByCategoryCollection.Values
            .Sum(usageCollection => usageCollection.Count());
        return new PandasApiUsageSummaryTableRow("Total", count.ToString(CultureInfo.InvariantCulture), "-");
    }
}
