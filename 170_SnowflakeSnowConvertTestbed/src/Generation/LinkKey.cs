namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds the canonical multi-column ON-link key (severed FK / preserved join).
///
/// One builder used by every FK/join emitter and read-back so a multi-column link
/// matches on the complete parent/child column tuple rather than the first column alone.
///
/// Key encoding: values joined in sorted canonical column-name order with
/// <see cref="Separator"/>.
/// </summary>
internal static class LinkKey
{
    /// <summary>
    /// The U+001F unit separator: multi-column keys join per-column stringified values
    /// with this control character.
    /// </summary>
    internal const char Separator = '\u001F';

    /// <summary>
    /// Builds a canonical key for a (multi-column) parent/child link, or returns
    /// <c>null</c> if any key cell is NULL, if a link column has no generated
    /// correspondent, or if there are more read columns than canonical columns.
    /// </summary>
    /// <param name="readCols">The emitted (possibly case-mangled) column names to read.</param>
    /// <param name="canonicalCols">The canonical column names, one per read column.</param>
    /// <param name="cells">Stored cell values, per column index, per row.</param>
    /// <param name="indexByName">Column name → column index into <paramref name="cells"/>.</param>
    /// <param name="r">The row to read.</param>
    internal static string Build(
        IReadOnlyList<string> readCols,
        IReadOnlyList<string> canonicalCols,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int r)
    {
        // Extra read columns would have no canonical name to sort under, so the link yields no key
        // rather than a partial one.
        if (readCols.Count > canonicalCols.Count)
        {
            return null;
        }

        var parts = new (string column, string value)[readCols.Count];
        for (int i = 0; i < readCols.Count; i++)
        {
            // A read column that was never generated yields no key; a key built from the remaining
            // columns would match on a shorter tuple than the link.
            if (!indexByName.TryGetValue(readCols[i], out int idx))
            {
                return null;
            }

            var cell = cells[idx][r];
            if (cell == null)
            {
                // A NULL key cell yields no key.
                return null;
            }

            // A stringified null is stored as an empty segment; a NULL cell has already returned
            // above, so this only covers the stringifier's own null result.
            parts[i] = (canonicalCols[i], ValueStringifier.Stringify(cell) ?? string.Empty);
        }

        // Sorted by canonical COLUMN NAME (ordinal, case-insensitive): the key is
        // independent of the order the columns were read in.
        System.Array.Sort(parts, (x, y) => string.Compare(x.column, y.column, System.StringComparison.OrdinalIgnoreCase));
        return string.Join(Separator, parts.Select(p => p.value));
    }
}
