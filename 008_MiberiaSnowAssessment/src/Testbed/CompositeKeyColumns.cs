/*
 * Splits two parallel key-column lists into groups and is exported through MEF. If neither list
 * repeats a column, ignoring case, both lists return whole as one group. Otherwise the lists are
 * paired by index up to the shorter length, and each distinct pair becomes its own single-column
 * group.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Pairs a compound join's key columns by their shared position
/// (<c>a.X1 = b.Y1 AND a.X2 = b.Y2</c>).
/// </summary>
[Export(typeof(ICompositeKeyColumns))]
public sealed class CompositeKeyColumns : ICompositeKeyColumns
{
    private const string PairSeparator = "\u0001";

    public IEnumerable<KeyColumnGroup> AlignedGroups(
        IReadOnlyList<string> first,
        IReadOnlyList<string> second)
    {
        if (HasDistinctColumns(first) && HasDistinctColumns(second))
        {
            yield return new KeyColumnGroup(first, second);
            yield break;
        }

        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var count = Math.Min(first.Count, second.Count);

        for (var index = 0; index < count; index++)
        {
            // The separator keeps pairs such as ("a","bc") and ("ab","c") apart. For example,
            // [A,A] with [B,B] yields one group.
            if (!seen.Add(first[index] + PairSeparator + second[index]))
            {
                continue;
            }

            yield return new KeyColumnGroup([
                first[index]
            ], [
                second[index]
            ]);
        }
    }

    private static bool HasDistinctColumns(IReadOnlyList<string> columns)
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in columns)
        {
            if (!seen.Add(column))
            {
                return false;
            }
        }

        return true;
    }
}
