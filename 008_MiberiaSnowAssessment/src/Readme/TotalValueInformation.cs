// Added (with the other files of this folder): the first commit uses the Readme namespace (the README
// report writer, its table calculators, 186's database-link table) but does not hold it; written from
// its callers.
namespace Miberia.Snow.Assessment.Readme;

/// <summary>A value of a table's totals row: the text written into the cell at Row, Column (zero-based).</summary>
public sealed class TotalValueInformation
{
    public string Value { get; init; } = string.Empty;

    public int Row { get; init; }

    public int Column { get; init; }
}
