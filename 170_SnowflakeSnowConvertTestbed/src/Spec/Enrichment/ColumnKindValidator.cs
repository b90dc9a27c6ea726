using System.Globalization;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// The shared kind-compatibility gate: does a candidate value's literal form parse as the kind a
/// column's declared type needs? Widths, scales, ranges and length limits are then checked by
/// <see cref="ColumnFacetValidator"/>.
/// </summary>
internal static class ColumnKindValidator
{
    /// <summary>
    /// Returns true when <paramref name="value"/> is kind-compatible with
    /// <paramref name="column"/>; otherwise returns false with a human-readable
    /// <paramref name="reason"/> (the skip/diagnostic text a caller records).
    /// </summary>
    internal static bool TryValidate(ColumnState column, string value, out string? reason)
    {
        // Cleared first so a true return always leaves reason null; only the kind failure below
        // and the facet gate set it.
        reason = null;
        if (!IsKindCompatible(column, value))
        {
            // Kind failure is reported before any facet check, so a value that is both the wrong
            // kind and too long gets only this message.
            reason = $"value '{value}' does not parse as the declared kind of '{column.Name}' ({column.Type}).";
            return false;
        }

        // Kind parses; now the same bound the column's own draw obeys — declared string length /
        // binary width, numeric precision-scale and integer-range, and a DATE/TIMESTAMP draw
        // window — so a "coherent" candidate cannot smuggle an out-of-bound literal in. Every
        // caller accepts through this shared gate, so the bound lives here once.
        return new ColumnFacetValidator().FitsDeclaredFacets(column, value, out reason);
    }

    /// <summary>
    /// Classification comes from ColumnDemandBuilder, so a column's accepted kind follows the same
    /// rule its own draw uses. Integer parsing goes through long, so "1.0" or "1e3" fails for an
    /// integer column even though its value is whole.
    /// </summary>
    private static bool IsKindCompatible(ColumnState column, string value) =>
        ColumnDemandBuilder.Classify(column) switch
        {
            ValueKind.Integer => long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _),
            ValueKind.Number => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _),
            ValueKind.Boolean => BooleanLiteral.TryParse(value, out _),
            // DATE and TIMESTAMP take whatever .NET parses — the window check (when the column has
            // one) happens in ColumnFacetValidator; temporals without a window stay accepted.
            ValueKind.Date or ValueKind.DateTime => DateTime.TryParse(
                value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _),
            ValueKind.Time => DateTimeText.TryParseTime(value, out _),
            // A non-empty, even-length hex literal.
            ValueKind.Binary => IsLoadableHex(value),
            ValueKind.Xml => Generation.ValueDraws.XmlDocumentDraw.IsWellFormed(value),
            // Every other declared kind is accepted.
            _ => true,
        };

    /// <summary>
    /// "abc" (odd length) and "" are rejected; "0aFF" passes because Uri.IsHexDigit accepts both
    /// letter cases.
    /// </summary>
    private static bool IsLoadableHex(string value) => value.Length > 0 && value.Length % 2 == 0 && value.All(Uri.IsHexDigit);
}
