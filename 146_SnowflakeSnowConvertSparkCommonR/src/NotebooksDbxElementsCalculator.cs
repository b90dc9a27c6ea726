/*
 * Builds a table of API elements found in notebooks: one row per element with its usage count and
 * the share of notebook files that use it, followed by a total row. Notebook files are the
 * non-ignored inventory items whose technology is Python, Scala or SQL, and their count is the
 * denominator of every percentage. Usages are grouped by element through a sorted list. The total
 * row's percentage counts distinct files with any usage, after matching each usage back to a
 * notebook inventory item by normalized path.
 */
using System.Collections.Immutable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class NotebooksDbxElementsCalculator
{
    /// <summary>
    /// Technologies that count as notebooks, both for the denominator and for the total row's
    /// numerator.
    /// </summary>
    private static readonly ImmutableHashSet<Technology> NotebookFileTypeExtensionCollection =
        ImmutableHashSet.Create(
            Technology.Python,
            Technology.Scala,
            Technology.Sql
        );

    private readonly IEnumerable<ApiUsagesInventoryItem> identifiedUsages;
    private readonly IEnumerable<FileInventoryItem> inputFileCollection;

    public NotebooksDbxElementsCalculator(
        IEnumerable<ApiUsagesInventoryItem> dbxElementsIdentifiedUsages,
        IEnumerable<FileInventoryItem> inputFileCollection)
    {
        identifiedUsages = dbxElementsIdentifiedUsages;
        this.inputFileCollection = inputFileCollection;
    }

    /// <summary>
    /// Counts inventory files that are notebooks and not marked ignored; this is the denominator of
    /// every percentage.
    /// </summary>
    private int GetTotalNotebookTypeFile()
    {
        var total = 0;

        foreach (var inputFile in inputFileCollection)
        {
            bool isNotebookType = NotebookFileTypeExtensionCollection.Contains(inputFile.Technology);
            bool isNotIgnored = !inputFile.Ignored;

            if (isNotebookType && isNotIgnored)
            {
                total++;
            }
        }

        return total;
    }

    private int GetNotebookTypeCount()
    {
        return GetTypeCount(NotebookFileTypeExtensionCollection);
    }

    /// <summary>
    /// A usage counts only if its normalized path, with the working-folder prefix cut, equals some
    /// inventory path normalized the same way, and that item's technology is in the given set.
    /// </summary>
    private int GetTypeCount(ImmutableHashSet<Technology> fileTypeExtensionCollection)
    {
        // HashSets contain only unique values, so that we don't add a repeated file, in case it has multiple usages from a specific type
        var notebookFileSet = new HashSet<string>();

        foreach (var apiUsage in identifiedUsages)
        {
            // Read PathsHelper NormalizePath, try to be consistent as the assessment team
            string normilizedFileId = PathsHelper.NormalizePath(apiUsage.FileId);
            normilizedFileId = PathUtils.CutOutDbcWorkingFolderPath(normilizedFileId);

            FileInventoryItem? file =
                inputFileCollection.FirstOrDefault(file => PathsHelper.NormalizePath(file.FileId).Equals(normilizedFileId));

            if (file != null && fileTypeExtensionCollection.Contains(file.Technology))
            {
                // The raw FileId is stored, not the normalized one, so distinctness is judged on
                // the original path string.
                notebookFileSet.Add(apiUsage.FileId);
            }
        }

        return notebookFileSet.Count;
    }

    /// <summary>
    /// The count covers every usage of every element; the percentage is distinct notebook files
    /// with any usage over all notebook files, and either value shows as "-" when zero.
    /// </summary>
    private NotebookDbxElementsTableRow GetTotalRow(int allNotebookTypeFiles)
    {
        int totalElementCount = identifiedUsages.Count();

        double totalElementCountPercentage = CalculatorUtils.CalculatePercentage(
            GetNotebookTypeCount(), allNotebookTypeFiles, 2);
        string sectionRow =
            totalElementCount == 0 ? "-" : totalElementCount.ToString();
        string percentageRow =
            totalElementCountPercentage == 0 ? "-" : totalElementCountPercentage.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
        var row =
            new NotebookDbxElementsTableRow(
                "Total",
                sectionRow,
                percentageRow);
        return row;
    }

    public List<NotebookDbxElementsTableRow> GenerateNotebookDbxElementsTable()
    {
        var rows = new List<NotebookDbxElementsTableRow>();

        int allNotebooksTypeFiles = GetTotalNotebookTypeFile();

        //We need to sort it by element because that way, the ones with same element will be consecutive. Then, because of being consecutive, we can remove the already calculated elements with RemoveAll based on the current element
        List<ApiUsagesInventoryItem> sortedIdentifiedUsages = identifiedUsages.OrderBy(x => x.Element).ToList();

        // Walking from the end, the item at index is always the last of its element group;
        // RemoveAll drops the whole group, and the adjustment plus the loop decrement lands on the
        // new last item. With [A,A,B,B,B], index 4 takes B and removes 3; index becomes 2, then 1,
        // takes A and removes 2; index then ends at -1. Rows therefore come out in descending
        // element order.
        for (int index = sortedIdentifiedUsages.Count - 1; index >= 0; index--)
        {
            ApiUsagesInventoryItem element = sortedIdentifiedUsages[index];
            int removedCount = sortedIdentifiedUsages.RemoveAll(x => x.Element == element.Element);
            NotebookDbxElementsTableRow row =
                GenerateNotebookDbxElementsTableRow(element.Element, removedCount, allNotebooksTypeFiles);
            rows.Add(row);
            index -= removedCount - 1; //-1 due to the +1 from the cicle
        }

        var totalRow = GetTotalRow(allNotebooksTypeFiles);

        rows.Add(totalRow);

        return rows;
    }

    private NotebookDbxElementsTableRow GenerateNotebookDbxElementsTableRow(
        string element,
        int count,
        int allNotebooksTypeFiles)
    {
        // The count comes from the caller's group size, while the percentage counts distinct
        // FileIds for the element in the full usage list, without checking the file's technology.
        double total = CalculatorUtils.CalculatePercentage(
            identifiedUsages.Where(x => x.Element == element).Select(x => x.FileId)
                .Distinct().Count(), // we require only the usage in py notebooks not repeating the number of files
            allNotebooksTypeFiles, 2); //total calculation

        // Invariant culture keeps a dot as the decimal separator whatever the current locale.
        string formattedPercentage = total.ToString(System.Globalization.CultureInfo.InvariantCulture) + '%';

        var row = new NotebookDbxElementsTableRow(
            element,
            count.ToString(),
            formattedPercentage);
        return row;
    }
}
