using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.CsvUtils;
using static Snowflake.SnowConvert.SparkCommon.Utils.AssembliesHelper;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class CsvFilesHelper
{
    /// <summary>
    /// Opens the embedded resource matching resourceName; the reader stays open for the rows it
    /// returns.
    /// </summary>
    public static IEnumerable<string[]> ReadAllLinesCSV(string resourceName, System.Reflection.Assembly assembly)
    {
        var resourceFullName = GetResourceFullName(resourceName, assembly);
        using (var resourceStream = assembly.GetManifestResourceStream(resourceFullName))
        using (var csvReader = new CsvReader(resourceStream))
        {
            foreach (var row in csvReader.ReadToEnd())
            {
                yield return row;
            }
        }
    }

    /// <summary>
    /// Reads all the lines from a given csv file.
    /// </summary>
    public static IEnumerable<string[]> ReadAll(string filename)
    {
        using (var csvReader = new CsvReader(filename))
        {
            foreach (var row in csvReader.ReadToEnd())
            {
                yield return row;
            }
        }
    }

    /// <summary>
    /// Sorts a csv file by a given column index.
    /// </summary>
    /// <param name="sourceCsvFilePath">The path of file to sort.</param>
    /// <param name="orderByIndexes">The index of the column to sort by.</param>
    /// <param name="targetCsvFilePath">The path of the output file.</param>
    /// <returns>It True is able to sort and create the file, False otherwise.</returns>
    /// <remarks>
    /// If the targetCsvFilePath is null, the sourceCsvFilePath will be overwritten.
    /// </remarks>
    public static bool SortCsvFile(string sourceCsvFilePath, int[]? orderByIndexes = null, string? targetCsvFilePath = null, bool hasHeader = true)
    {
        // With no target, the sorted rows overwrite the source. This works because the source is
        // read completely before the write.
        targetCsvFilePath ??= sourceCsvFilePath; // pass sourceCsvFilePath if targetCsvFilePath is null
        IList<string[]> csvAllContent;
        try
        {
            // ToList forces the lazy read inside the try, so open and parse errors are caught here
            // rather than later.
            csvAllContent = ReadAll(sourceCsvFilePath).ToList();
        }
        catch (Exception ex)
        {
            SparkCommon.Utils.LoggerHelper.Logger?.LogError(ex, $"An error occurred while reading the file '{sourceCsvFilePath}' to sort it.");
            return false;
        }

        if (!TrySortCsvContent(csvAllContent, out var sortedCsvContent, orderByIndexes, hasHeader))
        {
            return false;
        }

        var sortedCsvLines= ConvertToCsvString(sortedCsvContent);
        return SparkCommon.Utils.FilesHelper.CreateFile(targetCsvFilePath, sortedCsvLines);
    }

    /// <summary>
    /// Tries to sort the given csv content.
    /// </summary>
    /// <param name="sourceCsvContent">The content of the file.</param>
    /// <param name="outputCsvContent">The sorted content.</param>
    /// <param name="orderByIndexes">The indexes of the columns to sort by, if null the default order is used.</param>
    /// <param name="hasHeader">Indicates if the csv content has a header.</param>
    /// <returns>True if it is able to sort the <paramref name="sourceCsvContent"/>, False otherwise.</returns>
    public static bool TrySortCsvContent(
        IList<string[]> sourceCsvContent, 
        out IList<string[]>? outputCsvContent,
        int[]? orderByIndexes, 
        bool hasHeader = true)
    {
        // Without a header there are no column names to derive a default order from, so explicit
        // indexes are required.
        if (!hasHeader && orderByIndexes == null)
        {
            outputCsvContent = null;
            return false;
        }

        if (!ValidateCsvContent(sourceCsvContent))
        {
            outputCsvContent = null;
            return false;
        }

        // Empty content counts as already sorted and is returned as is.
        if (!sourceCsvContent.Any())
        {
            outputCsvContent = sourceCsvContent;
            return true;
        }

        // Every row has this width once validation passes.
        var columnCount = sourceCsvContent[0].Length;
        var csvHeader = hasHeader 
            ? sourceCsvContent[0] 
            : null;
        var csvAllData = hasHeader 
            ? sourceCsvContent.Skip(1).ToList() 
            : sourceCsvContent;

        // Header names missing from the file give -1 and are dropped below. Example: header [Line,
        // Path] gives [-1, 1, -1, 0, -1, -1], which becomes [1, 0].
        if (hasHeader && orderByIndexes == null)
        {
            orderByIndexes = GetDefaultOrderColumnIndexes(csvHeader!);
        }
        
        // Remove the indexes that are out of range
        orderByIndexes = orderByIndexes!
            .Where(i => i is >= 0 && i < columnCount)
            .ToArray();
        
        // Fails when none of the requested or default columns exist.
        if (!orderByIndexes.Any())
        {
            outputCsvContent = null;
            return false;
        }

        // The header row is kept out of the sort and put back first. OrderCsvData returns a new
        // list here, so sourceCsvContent is never modified.
        csvAllData = OrderCsvData(csvAllData, orderByIndexes);
        
        if (hasHeader)
        {
            csvAllData.Insert(0, csvHeader!);
        }

        outputCsvContent = csvAllData;
        return true;
    }

    /// <summary>
    /// Validates the given csv lines.
    /// </summary>
    private static bool ValidateCsvContent(IList<string[]> csvContent)
    {
        // Rows of different lengths are rejected, so any index below the first row's length is
        // valid in every row.
        if (csvContent == null)
        {
            return false;
        }

        if (csvContent.Count() == 0)
        {
            return true;
        }

        // all rows have the same number of columns
        int headerLength = csvContent[0].Length;
        return csvContent.All(x => x.Length == headerLength );
    }

    /// <summary>
    /// Gets the indexes of the columns to sort by.
    /// </summary>
    /// <param name="csvHeader">The header of the csv file.</param>
    /// <remarks>
    /// The default sorting order is by FileId, Path, CellId, Line, Element and Statement.
    /// </remarks>
    private static int[] GetDefaultOrderColumnIndexes(string[] csvHeader)
    { 
        return 
            new List<int>
            {
                Array.FindIndex(csvHeader, h => string.Equals(h, "FileId", StringComparison.OrdinalIgnoreCase)),
                Array.FindIndex(csvHeader, h => string.Equals(h, "Path", StringComparison.OrdinalIgnoreCase)),
                Array.FindIndex(csvHeader, h => string.Equals(h, "CellID", StringComparison.OrdinalIgnoreCase)),
                Array.FindIndex(csvHeader, h => string.Equals(h, "Line", StringComparison.OrdinalIgnoreCase)),
                Array.FindIndex(csvHeader, h => string.Equals(h, "Element", StringComparison.OrdinalIgnoreCase)),
                Array.FindIndex(csvHeader, h => string.Equals(h, "Statement", StringComparison.OrdinalIgnoreCase)),
            }
            .ToArray();
    }

    /// <summary>
    /// The first index is the primary key and each later index only breaks ties, in array order.
    /// </summary>
    private static IList<string[]> OrderCsvData(
        IList<string[]> csvData, 
        int[]? orderByIndexes)
    {
        if (orderByIndexes == null || orderByIndexes.Length == 0)
        {
            return csvData;
        }

        var orderedCsvData =OrderCsvData(csvData, orderByIndexes[0]);
        foreach (var index in orderByIndexes.Skip(1))
        {
            orderedCsvData = OrderCsvData(orderedCsvData, index);
        }
        return orderedCsvData.ToList();
    }

    /// <summary>
    /// Each column is checked on its own. One non-numeric cell makes the whole column compare as
    /// text, so "10" sorts before "9".
    /// </summary>
    private static IOrderedEnumerable<string[]> OrderCsvData(IList<string[]> csvData, int index)
    {
        if (IsColumnNumeric(csvData, index))
        {
            return csvData.OrderBy(r => GetOrderNumber(r[index]));
        }
        // Text keys use the default string comparer, which depends on the current culture.
        return csvData.OrderBy(r => r[index]);
    }
    
    private static IOrderedEnumerable<string[]> OrderCsvData(IOrderedEnumerable<string[]> csvDataOrdered, int index)
    {
        if (IsColumnNumeric(csvDataOrdered, index))
        {
            return csvDataOrdered.ThenBy(r => GetOrderNumber(r[index]));
        }
        return csvDataOrdered.ThenBy(r => r[index]);
    }

    private static bool IsColumnNumeric(IEnumerable<string[]> csvData, int orderByIndex )
    {
        // If every item, in the 'index' position, is parseable to number, order by number, else continue ordering by string
        return csvData.All(r => GetOrderNumber(r[orderByIndex]) is not null);
    }

    /// <summary>
    /// Empty cells map to double.MinValue so they sort first without making the column non-numeric.
    /// Any other text that does not parse gives null. Parsing uses the current culture.
    /// </summary>
    private static double? GetOrderNumber(string? s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return double.MinValue;
        }

        if (double.TryParse(s, out var d))
        {
            return d;
        }
        return default;
    }

    /// <summary>
    /// Converts all the csv lines to a CSV string.
    /// </summary>
    /// <param name="csvAllContent">The rows to convert.</param>
    private static string ConvertToCsvString(IList<string[]> csvAllContent)
    {
        if (csvAllContent == null)
        {
            return string.Empty;
        }

        var csvString = new System.Text.StringBuilder();
        foreach (var line in csvAllContent)
        {
            csvString.AppendLine(string.Join(",", line.Select(ConvertToCsvCell)));
        }

        return csvString.ToString();
    }

    /// <summary>
    /// Convert the value to a CSV cell.
    /// </summary>
    private static string ConvertToCsvCell(string? value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (!value.Any(x => x is '\n' or '\r' or '"' or ','))
        {
            return value; // no need to escape the string
        }

        value = value.Replace("\"", "\"\"");
        return "\"" + value + "\"";
    }
}
