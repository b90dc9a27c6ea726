/*
 * Builds a table of import usages. Usages whose Origin is not Other are grouped by the first
 * maxLevelsToTake dot-separated segments of their Element, and each group becomes a row with its
 * call count, its percentage of the total and a Yes/No support flag. LoadData stores the input and
 * rebuilds everything on each call, so ImportCallsTableRowList and TotalImportCalls are meaningful
 * only after it returns. The steps run in a fixed order: reset, group, sort, fold rows into an
 * Others row, then append a Total row.
 */
using System.Collections.Immutable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ImportUsagesCalculator(ConversionStatusLibraryData conversionStatusLibraryData) : IImportUsagesCalculator
{
    private const int MaxItemsToContain = 20;
    /// <summary>
    /// RefactorTableRows folds rows whose names start with one of these prefixes into the Others
    /// row.
    /// </summary>
    private readonly ImmutableHashSet<string> packagesToExclude = ["org.apache.spark", "pyspark"];
    private readonly ConversionStatusLibraryData conversionStatusLibraryData = conversionStatusLibraryData;
    private int nonOtherCount;
    private int maxLevelsToTake;
    public List<ImportCallSummaryTableRow> ImportCallsTableRowList { get; private set; }
    public int TotalImportCalls { get; private set; }
    private IEnumerable<ImportUsagesInventoryItem> IdentifiedUsages { get; set; }

    public void LoadData(IEnumerable<ImportUsagesInventoryItem> data, int maxLevelsToTake)
    {
        IdentifiedUsages = data;
        this.maxLevelsToTake = maxLevelsToTake;
        ImportCallsCount();
    }

    private void ImportCallsCount()
    {
        InitializeValueProperties();
        AddPackagesRows();
        OrderRows();
        RefactorTableRows();
        AddTotalRow();
    }

    /// <summary>
    /// Sorts ascending by the IsSupported text, which puts "No" rows before "Yes" rows, then by
    /// call count descending; CallsCount is the int text written by AddImportRowToList.
    /// </summary>
    private void OrderRows()
    {
        ImportCallsTableRowList = ImportCallsTableRowList
            .OrderBy(row => row.IsSupported)
            .ThenByDescending(row => int.Parse(row.CallsCount))
            .ToList();
    }

    private void RefactorTableRows()
    {
        // Rows with a listed prefix go to Others, as do the unprefixed rows after the first 20 in
        // sorted order. Example: 25 unprefixed rows and 2 pyspark rows leave 20 rows plus one
        // Others row that sums the other 7.
        var importsToInclude = ImportCallsTableRowList.Where(item => ShouldBeExcluded(item.Name) is false);
        var importsToExclude = ImportCallsTableRowList.Where(item => ShouldBeExcluded(item.Name)).Skip(20);
        var allExcludedRows = importsToInclude
            .Concat(importsToExclude)
            .ToArray();
        if (allExcludedRows.Any() is false) return;

        var otherCount = allExcludedRows.Sum(x => int.Parse(x.CallsCount));
        ImportCallsTableRowList =
            ImportCallsTableRowList
            .Where(item => allExcludedRows.Contains(item) is false)
            .ToList();

        // Others uses the same denominator and has an empty support column; it is added after
        // sorting, so it sits below the sorted rows.
        var otherPercentage = CalculatorUtils.CalculatePercentage(otherCount, TotalImportCalls);
        AddImportRowToList("Others", otherCount, otherPercentage, string.Empty);
    }

    private void AddTotalRow()
    {
        // The percentage column holds "-", and the count is TotalImportCalls, the number of
        // non-Other usages.
        var totalRow =
            new ImportCallSummaryTableRow("Total", TotalImportCalls.ToString(), "-", string.Empty);
        ImportCallsTableRowList.Add(totalRow);
    }

    private void AddPackagesRows()
    {
        // InitializeValueProperties resets nonOtherCount to zero, so this returns when there are
        // no non-Other usages, and the table ends up with only the Total row.
        if (TotalImportCalls - nonOtherCount <= 0)
            return;

        var groupedItems = IdentifiedUsages
                                    .Where(item => item.Origin != Origin.Other.ToString())
                                    .OrderBy(item => item.Element)
                                    .GroupBy(item => string.Join('.', item.Element.Split('.').Take(maxLevelsToTake)));

        foreach (var grouping in groupedItems)
        {
            // The first usage in the group decides the flag; a missing or unparsable value gives
            // false, so "No".
            _ = bool.TryParse(grouping.FirstOrDefault()?.IsSnowparkAnacondaSupported, out var isSnowparkAnacondaSupported);
            var formattedSnowparkAnacondaSupportResult = isSnowparkAnacondaSupported ? "Yes" : "No";
            var percentage = CalculateAndSumPercentage(grouping.Count());
            AddImportRowToList(grouping.Key, grouping.Count(), percentage, formattedSnowparkAnacondaSupportResult);
        }
    }

    private void InitializeValueProperties()
    {
        ImportCallsTableRowList = [];
        // This count is the denominator for every percentage in the table.
        TotalImportCalls = IdentifiedUsages.Count(a => a.Origin != Origin.Other.ToString());
        nonOtherCount = 0;
    }

    private void AddImportRowToList(
                                    string packageName,
                                    int callsCount,
                                    double countPercentage,
                                    string isSupported)
    {
        var newRow =
                    new ImportCallSummaryTableRow(
                                                    packageName,
                                                    callsCount.ToString(),
                                                    DefaultSummaryInformation.SetPercentageFormat(countPercentage),
                                                    isSupported
                                                  );
        ImportCallsTableRowList.Add(newRow);
    }
    private double CalculateAndSumPercentage(int count)
    {
        var percentage = CalculatorUtils.CalculatePercentage(count, TotalImportCalls);
        return percentage;
    }

    private bool ShouldBeExcluded(string element)
    {
        return packagesToExclude.Any(element.StartsWith) is false;
    }
}
