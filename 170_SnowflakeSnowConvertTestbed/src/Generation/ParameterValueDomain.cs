using System.Numerics;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A declared parameter's value extent and (where known) enumerated domain, bound to a column sample. The
/// generator's one place that turns a declared <see cref="ProcedureParameterState"/> into the bounds the
/// extent corpus, the above/below backward-value probes, and the sampler's identity pool all draw on —
/// keeping those consumers agreed on a single domain instead of re-deriving it each time.
/// </summary>
internal sealed class ParameterValueDomain
{
    private readonly bool _isDate;
    private readonly int? _scale;
    private readonly (BigInteger Low, BigInteger High)? _integerRange;
    private readonly int? _precisionDigits;

    private ParameterValueDomain(bool isDate, int? scale, (BigInteger, BigInteger)? integerRange, int? precisionDigits)
    {
        _isDate = isDate;
        _scale = scale;
        _integerRange = integerRange;
        _precisionDigits = precisionDigits;
    }

    /// <summary>
    /// Builds the domain for a declared parameter, or returns null when its type category is not
    /// date, integer or number, so callers get no probes for it. The category is trimmed and
    /// compared case-insensitively.
    /// </summary>
    internal static ParameterValueDomain? For(
        ProcedureParameterState parameter,
        (long Low, long High)? boundColumnIntegerRange = null)
    {
        switch (parameter.TypeCategory?.Trim().ToLowerInvariant())
        {
            case "date":
                return new ParameterValueDomain(isDate: true, scale: null, integerRange: null, precisionDigits: null);
            // A recorded integer range wins over the declared precision and over any bound column
            // range.
            case "integer" when parameter is { IntegerLow: { } low, IntegerHigh: { } high }:
                return new ParameterValueDomain(false, 0, (new BigInteger(low), new BigInteger(high)), null);
            case "integer":
                if (parameter.Precision is { } precision)
                {
                    return new ParameterValueDomain(false, 0, null, precision);
                }
                // With neither a recorded range nor a precision, the bound column's range applies,
                // else the 32-bit int range.
                var column = boundColumnIntegerRange ?? (int.MinValue, int.MaxValue);
                return new ParameterValueDomain(false, 0, (new(column.Low), new(column.High)), null);
            case "number":
                // A negative declared scale is clamped to zero, so the grid is never coarser than
                // whole units.
                var scaleDigits = parameter.Scale is { } declaredScale ? Math.Max(0, declaredScale) : (int?)null;
                // Precision only bounds a NUMBER whose scale is also recorded; with no scale the
                // domain stays unbounded.
                return new ParameterValueDomain(false, scaleDigits, null, parameter.Scale is { } ? parameter.Precision : null);
            default:
                return null;
        }
    }

    /// <summary>The ordering a dependent column's extent corpus should use for this domain's samples.</summary>
    internal ColumnExtentOrder ExtentOrder => _isDate ? ColumnExtentOrder.Chronological : ColumnExtentOrder.Numeric;

    /// <summary>
    /// The largest domain value strictly below <paramref name="value"/> — the parameter side of the
    /// case-level dependent-column BACKWARD probe. Null when none exists (already at the domain's inferior
    /// bound), since a sample at that domain edge has nothing further to probe below. Boundary-truthfulness:
    /// where the declared domain is an enumerated grid (a NUMBER scale, a fixed-day margin, or a recorded
    /// INTEGER range), this returns the grid's own neighbour rather than a neighbour a coarser or denser
    /// grid would reject.
    /// </summary>
    internal string? Below(string value) => _isDate ? StepInstant(value, -1) : StepUnits(value, below: true);

    /// <summary>The smallest domain value strictly above <paramref name="value"/> — as <see cref="Below"/>.</summary>
    internal string? Above(string value) => _isDate ? StepInstant(value, +1) : StepUnits(value, below: false);

    private string? StepUnits(string value, bool below)
    {
        // A sample that is not a decimal under the invariant culture has no neighbour.
        if (!decimal.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var probe))
        {
            return null;
        }

        // A NUMBER extent enumerates at the parameter's declared scale (or the bound value's own when the
        // scale is unrecorded — the conservative read); an INTEGER extent enumerates at the whole grid.
        var scale = _scale ?? probe.Scale;
        var mantissa = NumericKeyDomain.Mantissa(probe);
        // Going below rounds the sample up to the grid before subtracting one unit, so an off-grid
        // sample still yields the largest grid value strictly below it. At scale 1, 2.35 ceils to
        // 24 units, and the result is 23, which renders as "2.3".
        var units = below ? CeilingUnits(mantissa, probe.Scale, scale) - 1 : FloorUnits(mantissa, probe.Scale, scale) + 1;

        // An INTEGER's grid is bounded by its recorded RANGE; a NUMBER's by its recorded PRECISION (a
        // positive precision caps the digit count, so the admissible units span -(10^p-1)..10^p-1) — both
        // boundary-truthful. A NUMBER with no recorded precision enumerates at its declared scale only,
        // unbounded above (a wider domain is the preserved conservative read).
        if (UnitBounds(scale) is { } bounds && (units < bounds.Low || units > bounds.High))
        {
            return null;
        }

        // The rendered text is parsed again, so a unit count beyond decimal's range yields null
        // instead of a string other code cannot read.
        var rendered = Render(units, scale);
        return decimal.TryParse(rendered, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)
            ? rendered
            : null;
    }

    private (BigInteger Low, BigInteger High)? UnitBounds(int scale)
    {
        // The bounds are in units of 10^-scale. A range of 1..5 at scale 2 spans 100..500 units.
        var unit = BigInteger.Pow(10, scale);
        if (_integerRange is { } range)
        {
            return (range.Low * unit, range.High * unit);
        }

        if (_precisionDigits is { } digits)
        {
            // With p digits, precision 3 admits -999..999 units, whatever the scale.
            var limit = BigInteger.Pow(10, digits) - 1;
            return (-limit, limit);
        }

        return null;
    }

    // An exact decimal's grid membership is decided on its unit count over the domain's scale: a value whose
    // own scale differs rounds via BigInteger division (floor for a lower neighbour, ceiling for an upper one),
    // a coarser value multiplied exactly.
    private static BigInteger FloorUnits(BigInteger mantissa, int valueScale, int scale) =>
        valueScale <= scale
            ? mantissa * BigInteger.Pow(10, scale - valueScale)
            : DivideFloor(mantissa, BigInteger.Pow(10, valueScale - scale));

    private static BigInteger CeilingUnits(BigInteger mantissa, int valueScale, int scale) =>
        valueScale <= scale
            ? mantissa * BigInteger.Pow(10, scale - valueScale)
            : -DivideFloor(-mantissa, BigInteger.Pow(10, valueScale - scale));

    private static BigInteger DivideFloor(BigInteger numerator, BigInteger positiveDenominator)
    {
        var quotient = BigInteger.DivRem(numerator, positiveDenominator, out var remainder);
        // BigInteger.DivRem truncates toward zero, so a negative remainder means one step down is
        // needed to floor. For example, -7/2 gives -3 with remainder -1, which floors to -4.
        return remainder.Sign < 0 ? quotient - 1 : quotient;
    }

    private static string Render(BigInteger units, int scale)
    {
        // The value is left-padded to scale+1 digits so at least one digit stays before the point.
        // Five units at scale 2 pad to "005" and render as "0.05".
        var digits = BigInteger.Abs(units).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(scale + 1, '0');
        var magnitude = scale == 0 ? digits : digits[..^scale] + "." + digits[^scale..];
        return units.Sign < 0 ? "-" + magnitude : magnitude;
    }

    private static string? StepInstant(string value, int direction)
    {
        // NoCurrentDateDefault stops a time-only string from picking up today's date. The
        // universal flags keep the tick arithmetic free of local offsets.
        var style = System.Globalization.DateTimeStyles.NoCurrentDateDefault
            | System.Globalization.DateTimeStyles.AdjustToUniversal
            | System.Globalization.DateTimeStyles.AssumeUniversal;
        if (!DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, style, out var instant))
        {
            return null;
        }

        // One step matches the sampler's next pattern-distinct literal: DATE samples move a day, TIMESTAMP
        // samples a second. Both the clock-component existence question and the probe's identity carry on
        // these two grids, which coincide at a time-of-day boundary.
        var hasClock = value.Contains(':', StringComparison.Ordinal);
        var ticks = instant.Ticks + direction * (hasClock ? TimeSpan.TicksPerSecond : TimeSpan.TicksPerDay);
        // A step past DateTime's range yields null rather than letting the constructor throw.
        if (ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
        {
            return null;
        }

        var stepped = new DateTime(ticks, DateTimeKind.Utc);
        // FFFFFFF drops trailing zero fractions, so a whole-second result prints no fractional
        // part.
        return hasClock
            ? stepped.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture)
            : stepped.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
    }
}
