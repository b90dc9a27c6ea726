using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Extraction's draw-respect gate: does an injected observed value fit the column's OWN declared
/// bound — the same bounded-draw contract the column's default generator obeys? A value must keep
/// fitting the declared type (numeric(1,0) yields 0..9, not 117): declared string length, binary
/// width, integer range, numeric precision and scale, and a date window.
/// </summary>
internal sealed class ColumnFacetValidator
{
    // .NET's decimal carries at most 28 decimal places, so any larger declared scale cannot be
    // round-tripped through TryParse and imposes no reachable constraint — skip rather than
    // wrongly reject every such value.
    private const int MaxRoundableScale = 28;

    /// <summary>
    /// Checks run in order: string length, binary width, numeric bounds, then date window; the
    /// first failing check sets error and stops. Facets the column does not declare (no precision,
    /// no range) never reject.
    /// </summary>
    internal bool FitsDeclaredFacets(ColumnState column, string value, out string? error)
    {
        error = null;
        // VARCHAR(n): the declared character length.
        if (column.IsString && column.Precision is { } length && value.Length > length)
        {
            error = $"value is {value.Length} characters but '{column.Name}' is declared {column.Type} " +
                $"(max {length}).";
            return false;
        }

        // BINARY(n)/VARBINARY(n): the declared width, in bytes. The rendered SQL is hex text
        // (2 characters per byte), so bound by twice the declared width.
        if (column.IsBinary && column.Precision is { } bytes && value.Length > bytes * 2)
        {
            error = $"value is {value.Length} hex character(s) but '{column.Name}' is declared {column.Type} " +
                $"({bytes} byte(s) = {bytes * 2} hex characters).";
            return false;
        }

        // The && short-circuits, so error holds the numeric message when that check fails and the
        // date check never runs.
        return FitsNumericDeclaration(column, value, out error) && FitsDateRange(column, value, out error);
    }

    private bool FitsDateRange(ColumnState column, string value, out string? error)
    {
        error = null;
        // TIME columns are excluded even when flagged as dates, and a column without a declared
        // range accepts any date.
        if (!column.IsDate || column.IsTime || column.Range is not { } days)
        {
            return true;
        }

        // Timestamps are read and compared as UTC so a value with an offset is measured on the
        // same clock as the bounds; plain dates keep the parser's default kind.
        var style = column.IsDatetime ? DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal : DateTimeStyles.None;
        if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, style, out var observed))
        {
            // An unparsable value passes here; rejecting it by kind is ColumnKindValidator's job.
            return true;
        }

        // A bound that fails to parse leaves that side open: an unreadable Low never makes a value
        // "below".
        var below = DateTime.TryParse(days.Low, CultureInfo.InvariantCulture, style, out var low) && observed < low;
        var above = DateTime.TryParse(days.High, CultureInfo.InvariantCulture, style, out var high) && observed > high;
        if (below || above)
        {
            error = $"value is outside the range '{days.Low}'..'{days.High}' of '{column.Name}'.";
            return false;
        }

        return true;
    }

    private bool FitsNumericDeclaration(ColumnState column, string value, out string? error)
    {
        error = null;
        if (!column.IsNumber)
        {
            return true;
        }

        return FitsIntegerRange(column, value, out error) && FitsDecimalPrecisionScale(column, value, out error);
    }

    // The declared INTEGER bound — only when the column carries both a low and a high limit.
    private bool FitsIntegerRange(ColumnState column, string value, out string? error)
    {
        error = null;
        // A one-sided bound is ignored; both limits must be present for the range to apply.
        if (column.IntegerLow is not { } low || column.IntegerHigh is not { } high)
        {
            return true;
        }

        // Values that do not parse as long (decimals, overflow) are not range-checked here and
        // fall through to precision/scale.
        if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) &&
            (number < low || number > high))
        {
            error = $"value '{value}' is outside the representable range of '{column.Name}' " +
                $"({column.Type}: {low}..{high}).";
            return false;
        }

        return true;
    }

    // The declared numeric(p,s): at most p - s integral digits and at most s fractional digits.
    private bool FitsDecimalPrecisionScale(ColumnState column, string value, out string? error)
    {
        error = null;
        // Without a declared precision there is neither an integral nor a scale limit to enforce.
        if (column.Precision is not { } precision)
        {
            return true;
        }

        // A missing scale means zero fractional digits, e.g. numeric(5) takes 99999 but not 1.5.
        var scale = column.Scale ?? 0;
        var maxIntegerDigits = precision - scale;
        if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
        {
            // Example: numeric(3,1) gives maxIntegerDigits 2, so allowed is 100; 99.9 passes, 100
            // and -100 fail. A null allowed (negative or beyond decimal) skips this bound.
            if (PowerOfTen(maxIntegerDigits) is { } allowed && Math.Abs(number) >= allowed)
            {
                error = $"value '{value}' needs more than {maxIntegerDigits} integral digit(s), which is all " +
                    $"'{column.Name}' ({column.Type}) allows (precision {precision}, scale {scale}).";
                return false;
            }

            // A value carrying more fractional precision than the declared scale CANNOT be
            // represented — rendering it as NUMBER(p,s) SQL rounds it, silently corrupting the
            // value, so it is skipped here.
            if (scale is >= 0 and <= MaxRoundableScale && decimal.Round(number, scale) != number)
            {
                error = $"value '{value}' carries more fractional precision than '{column.Name}' " +
                    $"({column.Type}) can hold: rounding it to the declared {scale} fractional digit(s) would " +
                    "change the value.";
                return false;
            }

            return true;
        }

        // A magnitude beyond decimal's range is checked against the declared integral width by
        // counting its integral digits directly.
        var unsigned = value.TrimStart('+', '-');
        // Fallback for values decimal cannot hold: "+12345678901234567890123456789012.5" counts 32
        // integral digits. Exponent forms like "1e40" are counted as raw characters.
        var dot = unsigned.IndexOf('.');
        var integralDigits = dot < 0 ? unsigned.Length : dot;
        if (integralDigits > maxIntegerDigits)
        {
            error = $"value '{value}' has {integralDigits} integral digit(s) but '{column.Name}' ({column.Type}) " +
                $"allows {maxIntegerDigits} (precision {precision}, scale {scale}).";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns null for a negative exponent (scale above precision) and when 10^exponent would
    /// exceed decimal.MaxValue, about 7.9e28; callers treat null as "no bound".
    /// </summary>
    private static decimal? PowerOfTen(int exponent)
    {
        if (exponent < 0)
        {
            return null;
        }

        var value = decimal.One;
        for (var i = 0; i < exponent; i++)
        {
            // Checked before multiplying so the loop never throws OverflowException; 10^28 is the
            // largest power reached.
            if (value > decimal.MaxValue / 10)
            {
                return null;
            }

            value *= 10;
        }

        return value;
    }
}
