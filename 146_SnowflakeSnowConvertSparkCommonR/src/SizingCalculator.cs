/*
 * Splits the file inventory into size buckets by lines of code and builds one table row per bucket
 * plus a total row. Only PySpark and C# entries are kept. The rows are computed once in the
 * constructor, so GetSizingTable returns the same list on every call. Each bucket starts at the
 * previous limit and stops before its own limit, so XS is 0 to 49, S 50 to 199, M 200 to 499 and L
 * 500 to 999. XL, with limit -1, takes everything from 1000 up.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Globalization;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.SparkCommon.Reports;


public class SizingCalculator
{
    private readonly ImmutableList<SizingRange> ranges = ImmutableList.Create(
        new SizingRange("XS", 50),
        new SizingRange("S", 200),
        new SizingRange("M", 500),
        new SizingRange("L", 1000),
        new SizingRange("XL", -1)
    );

    public SizingCalculator(IEnumerable<FileInventoryItem> fileInventoryItems)
    {
        // A null inventory becomes an empty sequence. The filter is lazy, so it runs again on each
        // Any and Count.
        FileInventoryItems = GetFileInventoryItems(fileInventoryItems);
        SizingTableRows = [];
        FillSizingTableRows();
    }

    private List<SizingTableRow> SizingTableRows { get; }

    private IEnumerable<FileInventoryItem> FileInventoryItems { get; }

    public List<SizingTableRow> GetSizingTable()
    {
        return SizingTableRows;
    }

    private static IEnumerable<FileInventoryItem> GetFileInventoryItems(
        IEnumerable<FileInventoryItem> fileInventoryItems
    )
    {
        if (fileInventoryItems == null)
        {
            return [];
        }
        var technologies = new List<Technology>() { Technology.PYSPARK, Technology.CSHARP };
        return fileInventoryItems.Where(file =>
                technologies.Contains(file.Technology)
            );
    }

    private void FillSizingTableRows()
    {
        int startRange = 0;
        foreach (var range in ranges)
        {
            GenerateSizeTableRow(range, startRange);
            // The next bucket starts at this bucket's limit. The XL limit of -1 is never used as a
            // start, since XL comes last.
            startRange = range.Limit;
        }
        AddSizingTableTotalRow();
    }

    private void GenerateSizeTableRow(SizingRange range, int startRange)
    {
        int count = 0;
        string percentage = "-";

        if (FileInventoryItems.Any())
        {
            // Entries whose LinesOfCode does not parse as an integer, or is negative, fall into no
            // bucket. They still count in the denominator. For example, sizes 10, 60, 1200 and
            // "n/a" give XS 1, S 1 and XL 1, each out of 4.
            count =
                range.Limit == -1 ?
                    FileInventoryItems
                        .Count(file => int.TryParse(file.LinesOfCode, out int locFile)
                                       && locFile >= startRange)
                :
                    FileInventoryItems
                        .Count(file => int.TryParse(file.LinesOfCode, out int locFile)
                                       && locFile >= startRange
                                       && locFile < range.Limit);

            percentage = CalculatorUtils.CalculatePercentage(
                    count,
                    FileInventoryItems.Count(),
                    2
                ).ToString(CultureInfo.InvariantCulture);
        }

        // With an empty inventory the count stays 0 and the dash placeholder is passed through
        // GetValue and AddPercentage instead of a number.
        var formattedPercentage = DefaultSummaryInformation.AddPercentage(DefaultSummaryInformation.GetValue(percentage));
        var tableRow = new SizingTableRow(range.Abbreviation, count, formattedPercentage);
        SizingTableRows.Add(tableRow);
    }

    private void AddSizingTableTotalRow()
    {
        int count = 0;
        foreach (var rowTable in SizingTableRows)
        {
            count += rowTable.Count;
        }
        // The total sums the bucket counts, so unparsable entries make it lower than the inventory
        // size.
        var calculatedPercentage = CalculatorUtils.CalculatePercentage(
                count,
                FileInventoryItems.Count(),
                2
            );
        var percentage = DefaultSummaryInformation.AddPercentage(DefaultSummaryInformation.GetValue(calculatedPercentage.ToString(CultureInfo.InvariantCulture)));
        var tableRow = new SizingTableRow("T", count, percentage);
        SizingTableRows.Add(tableRow);
    }
}
