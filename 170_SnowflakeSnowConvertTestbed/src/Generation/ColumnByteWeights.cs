using System;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Planning-time byte weights for columns the planner cannot measure locally: what a typical column costs
/// in an encoded index key before any literal is rendered.
/// </summary>
internal static class ColumnByteWeights
{
    internal const int DefaultBytesPerChar = 2;
    internal const int DefaultFixedBytes = 17;

    /// <summary>
    /// A measured bytes-per-character below one is raised to one.
    /// </summary>
    internal static int BytesPerChar(int? mined) => Math.Max(1, mined ?? DefaultBytesPerChar);

    /// <summary>
    /// A non-string column's contribution. Wide binaries (RAW(N), VARBINARY(N)) carry their declared
    /// width; a mined measurement takes precedence over this structural estimate.
    /// </summary>
    internal static int FixedBytes(ColumnState column, int? mined)
    {
        // A binary column costs at least the default, and more when its declared width exceeds it.
        int structural = column.IsBinary
            ? Math.Max(column.Precision ?? DefaultFixedBytes, DefaultFixedBytes)
            : DefaultFixedBytes;
        // A measured size replaces the estimate entirely; a negative measurement counts as zero.
        return Math.Max(0, mined ?? structural);
    }

    /// <summary>
    /// A degenerate string column's contribution, before rendering: unless a mined measurement exists, the
    /// declared width (256 when undeclared) at two bytes per character.
    /// </summary>
    internal static int FixedStringBytes(ColumnState column, int? mined)
    {
        // Computed in long so a very wide declaration cannot overflow before clamping; 1000
        // characters give 2000 bytes.
        long declaredDraw = (IndexKeyBudget.DeclaredWidth(column) ?? 256) * (long)DefaultBytesPerChar;
        return Math.Max(0, mined ?? (int)Math.Min(declaredDraw, int.MaxValue));
    }
}
