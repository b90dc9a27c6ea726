using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Indexes every <c>ColumnUsedTypes</c> observation by column key, merging
/// each column's observations into one used type. The fold applies it to
/// each table the enrichment phase emits.
/// </summary>
internal static class TestbedUsedTypeIndex
{
    public static IReadOnlyDictionary<string, TestbedColumnUsedType?> Compute(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords)
    {
        // Observations from every record are grouped by column key, ignoring case, so repeated
        // mentions of one column merge together.
        var byColumn = allRecords.Values
            .SelectMany(record => record.ColumnUsedTypes)
            .GroupBy(reference => TestbedIdentity.ColumnKey(reference.Table, reference.Column),
                StringComparer.OrdinalIgnoreCase);

        return byColumn
            .Select(group =>
            {
                var observations = group.Select(reference => reference.UsedType);
                return new KeyValuePair<string, TestbedColumnUsedType?>(
                    group.Key,
                    TestbedUsedTypeMerge.Merge(observations));
            })
            .Where(entry => entry.Value is not null)
            .ToDictionary(
                static entry => entry.Key,
                static entry => entry.Value,
                StringComparer.OrdinalIgnoreCase);
    }
}

/// <summary>
/// Joins a column's observations into one used type. Observations on more
/// than one axis refuse to merge; on the number axis a non-integer
/// observation wins, else the integer observation with the narrowest
/// observed range.
/// </summary>
internal static class TestbedUsedTypeMerge
{
    private const string NumberAxis = "number";
    private const string DateAxis = "date";
    private const string BooleanAxis = "boolean";
    private const string UnknownAxis = "unknown";

    /// <summary>
    /// Merges a column's observations into one used type, or null when there
    /// is none, when they span more than one axis, or when the only axis is
    /// unknown. A non-number axis keeps the first ordered observation.
    /// </summary>
    public static TestbedColumnUsedType? Merge(IEnumerable<TestbedColumnUsedType> observations)
    {
        // Sorting by expression, then cast type, makes First and FirstOrDefault below
        // deterministic whatever order the records come in.
        var kept = observations
            .OrderBy(used => used.Expression, StringComparer.Ordinal)
            .ThenBy(used => used.CastType, StringComparer.Ordinal)
            .ToList();

        if (kept.Count == 0)
        {
            return null;
        }

        var axes = kept.Select(Axis).Distinct(StringComparer.Ordinal).ToList();
        // Mixed axes, for example one number and one date observation, refuse to merge and return
        // null.
        if (axes.Count != 1 || string.Equals(axes[0], UnknownAxis, StringComparison.Ordinal))
        {
            return null;
        }

        if (!string.Equals(axes[0], NumberAxis, StringComparison.Ordinal))
        {
            return kept.First();
        }

        // A non-integer observation wins; among integers the narrowest
        // observed range is kept.
        var numeric = kept.FirstOrDefault(used => !used.IsInteger) ??
            kept.MinBy(IntegerBreadth);

        return numeric;
    }

    /// <summary>
    /// The observed integer domain's breadth. An observation with no
    /// measured range returns <see cref="decimal.MaxValue"/>, so it ranks
    /// last.
    /// </summary>
    private static decimal IntegerBreadth(TestbedColumnUsedType used) =>
        used is
            {
                // The range is widened to decimal before subtracting, so long.MaxValue minus
                // long.MinValue cannot overflow.
                IntegerLow: { } low,
                IntegerHigh: { } high,
            }
            ? (decimal)high - low
            : decimal.MaxValue;

    private static string Axis(TestbedColumnUsedType used)
    {
        // Number is tested first, so an observation flagged as both number and date falls on the
        // number axis.
        if (used.IsNumber)
        {
            return NumberAxis;
        }

        if (used.IsDate)
        {
            return DateAxis;
        }

        if (used.IsBoolean)
        {
            return BooleanAxis;
        }

        return UnknownAxis;
    }
}
