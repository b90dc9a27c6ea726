using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Helpers for the flat-file Delimited and FixedWidth formats. For FixedWidth
/// layouts, each column's 1-based start is derived from the declared
/// per-column widths.
/// </summary>
internal static class SsisFixedWidthLayout
{
    internal const string DelimitedFormat = "Delimited";
    internal const string FixedWidthFormat = "FixedWidth";

    internal static bool IsLandableFormat(string format) =>
        IsDelimitedFormat(format) || IsFixedWidthFormat(format);

    internal static bool IsDelimitedFormat(string format) =>
        string.Equals(format, DelimitedFormat, System.StringComparison.OrdinalIgnoreCase);

    internal static bool IsFixedWidthFormat(string format) =>
        string.Equals(format, FixedWidthFormat, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True when every flat-file column resolves to a positive fixed
    /// width (declared ColumnWidth, falling back to MaximumWidth).
    /// </summary>
    internal static bool HasCompleteLayout(IReadOnlyList<FlatFileColumnDefinition> columns) =>
        columns.Any() && columns.All(column => TryResolveWidth(column, out _));

    /// <summary>
    /// True when column <paramref name="index"/> occupies the range
    /// [start, start + width) of the declared layout; start is 1-based
    /// and is the cumulative total of the
    /// widths of all preceding columns. Returns false if any preceding column
    /// width is missing, so an incomplete layout never yields a bogus offset.
    /// </summary>
    internal static bool TryGetSlice(
        IReadOnlyList<FlatFileColumnDefinition> columns,
        int index,
        out int start,
        out int width)
    {
        // Defaults are assigned first because out parameters must be set on every return path.
        start = 1;
        width = 0;
        if (index < 0 || index >= columns.Count)
        {
            return false;
        }

        for (int current = 0; current <= index; current++)
        {
            if (!TryResolveWidth(columns[current], out int currentWidth))
            {
                // A missing width anywhere up to index makes the offset unknowable, so the whole
                // slice fails rather than skipping the column.
                return false;
            }

            if (current == index)
            {
                width = currentWidth;
                return true;
            }

            // Start accumulates the widths before index, so with widths 5, 3, 4 and index 2 the
            // slice is start 9 (1 + 5 + 3), width 4.
            start += currentWidth;
        }

        return false;
    }

    private static bool TryResolveWidth(FlatFileColumnDefinition column, out int width)
    {
        // Zero, negative or unparsable ColumnWidth falls through to MaximumWidth; only a positive
        // value from either counts.
        if (int.TryParse(column.ColumnWidth, out width) && width > 0)
        {
            return true;
        }

        if (int.TryParse(column.MaximumWidth, out width) && width > 0)
        {
            return true;
        }

        // TryParse may have left a non-positive parse result in width, so it is reset before
        // reporting failure.
        width = 0;
        return false;
    }
}
