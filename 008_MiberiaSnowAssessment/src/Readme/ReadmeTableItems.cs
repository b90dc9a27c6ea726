// Part of the Readme namespace written from its callers (see TotalValueInformation.cs): the rows of
// the README tables, as their calculators fill them. Numbers are written with the invariant culture,
// as the totals the calculators write into the same tables are.
using System.Globalization;
using Markdig.Extensions.Tables;

namespace Miberia.Snow.Assessment.Readme;

/// <summary>A row of the manual conversion table: object, object count, manual effort hours (the totals column, 2).</summary>
public sealed class ManualConversionItem : IMarkdownTableItem
{
    public string ObjectName { get; set; } = string.Empty;

    public int ObjectCount { get; set; }

    public double ManualEffortHours { get; set; }

    public IEnumerable<TableRow> RepresentAsRows()
    {
        yield return MarkdownTableModifier.CreateTableRow(
        [
            ObjectName,
            ObjectCount.ToString(CultureInfo.InvariantCulture),
            Math.Round(ManualEffortHours, 2).ToString(CultureInfo.InvariantCulture),
        ]);
    }
}

/// <summary>
/// A code unit type of the automatic conversion estimate: two rows, its stabilization and its EWI
/// work, each with a count (the totals column, 2) and effort hours (column 3). The fixed testing item
/// names its two rows itself (FirstRowDisplayValue, SecondRowDisplayValue).
/// </summary>
public sealed class AutomaticConversionEstimateTableItem : IMarkdownTableItem
{
    private const string StabilizationRow = "Stabilization";
    private const string EwisRow = "EWIs";

    public string CodeUnitName { get; set; } = string.Empty;

    public int StabilizationCount { get; set; }

    public double StabilizationEffort { get; set; }

    public int EwisCount { get; set; }

    public double EwisEffort { get; set; }

    public string? FirstRowDisplayValue { get; set; }

    public string? SecondRowDisplayValue { get; set; }

    /// <summary>The counts of both rows, as the totals row sums that column.</summary>
    public int TotalUnitCounts => StabilizationCount + EwisCount;

    /// <summary>The effort of both rows, as the totals row sums that column.</summary>
    public double TotalEffortHours => StabilizationEffort + EwisEffort;

    public IEnumerable<TableRow> RepresentAsRows()
    {
        yield return MarkdownTableModifier.CreateTableRow(
        [
            CodeUnitName,
            FirstRowDisplayValue ?? StabilizationRow,
            StabilizationCount.ToString(CultureInfo.InvariantCulture),
            Math.Round(StabilizationEffort, 2).ToString(CultureInfo.InvariantCulture),
        ]);
        yield return MarkdownTableModifier.CreateTableRow(
        [
            string.Empty,
            SecondRowDisplayValue ?? EwisRow,
            EwisCount.ToString(CultureInfo.InvariantCulture),
            Math.Round(EwisEffort, 2).ToString(CultureInfo.InvariantCulture),
        ]);
    }
}

/// <summary>A row of the conversion rates summary: one code unit of a category with its rates and counts.</summary>
public sealed class ConversionRatesSummaryItem : IMarkdownTableItem
{
    public string CodeUnitCategory { get; set; } = string.Empty;

    public string CodeUnitName { get; set; } = string.Empty;

    public double CharacterConversionPercentage { get; set; }

    public double LoCConversionPercentage { get; set; }

    public int TotalCodeUnits { get; set; }

    public int LinesOfCode { get; set; }

    public int ParsingEwis { get; set; }

    public IEnumerable<TableRow> RepresentAsRows()
    {
        yield return MarkdownTableModifier.CreateTableRow(
        [
            CodeUnitCategory,
            CodeUnitName,
            CharacterConversionPercentage.ToString(CultureInfo.InvariantCulture),
            LoCConversionPercentage.ToString(CultureInfo.InvariantCulture),
            TotalCodeUnits.ToString(CultureInfo.InvariantCulture),
            LinesOfCode.ToString(CultureInfo.InvariantCulture),
            ParsingEwis.ToString(CultureInfo.InvariantCulture),
        ]);
    }
}

/// <summary>
/// A critical statement of the README: the template lists every statement the calculator collects,
/// so the item fills the occurrences and files-impacted cells of the row named like it. A statement
/// the template does not list gets a row of its own at the end.
/// </summary>
public sealed class CriticalStatementsForReviewingTableItem : IStaticMarkdownTableItem
{
    public string ItemName { get; set; } = string.Empty;

    public int Occurrences { get; set; }

    public int FilesImpacted { get; set; }

    public IEnumerable<TableRow> RepresentAsRows()
    {
        yield return MarkdownTableModifier.CreateTableRow(
        [
            ItemName,
            Occurrences.ToString(CultureInfo.InvariantCulture),
            FilesImpacted.ToString(CultureInfo.InvariantCulture),
        ]);
    }

    public void UpdateStaticTableRow(Table table)
    {
        for (var i = 0; i < table.Count; i++)
        {
            if (table[i] is TableRow { IsHeader: false } row && row.Count >= 3 &&
                string.Equals(MarkdownTableModifier.GetCellText((TableCell)row[0]), ItemName, StringComparison.OrdinalIgnoreCase))
            {
                MarkdownTableModifier.UpdateTableCell(table, i, 1, Occurrences.ToString(CultureInfo.InvariantCulture));
                MarkdownTableModifier.UpdateTableCell(table, i, 2, FilesImpacted.ToString(CultureInfo.InvariantCulture));
                return;
            }
        }

        foreach (var row in RepresentAsRows())
        {
            table.Add(row);
        }
    }
}
