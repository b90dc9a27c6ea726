namespace Snowflake.SnowConvert.Testbed.Init;

using System.Globalization;

/// <summary>
/// Computes the values adjacent to a branch-decisive predicate so that the downstream
/// executor can build a row under each side of the comparison. Only comparison operators
/// against a literal are handled — = and IN return their own literals verbatim,
/// BETWEEN returns the literals around both ends, every other shape returns null.
/// </summary>
internal sealed class BranchBoundaryCalculator : IBranchBoundaryCalculator
{
    public IReadOnlyList<string>? Compute(
        string @operator,
        IReadOnlyList<string> values,
        BoundaryColumnType? columnType)
    {
        // A null or empty value list, or a blank operator, means there is no boundary to compute.
        if (values == null || values.Count <= 0 || string.IsNullOrWhiteSpace(@operator))
        {
            return null;
        }

        // Trimming and upper-casing let " in " and "between" match.
        var normalized = @operator.Trim().ToUpperInvariant();

        if (normalized == "=" || normalized == "IN")
        {
            // Equality and IN literals already decide the branch, so the whole list is returned
            // unshifted.
            return values;
        }

        var step = StepFor(columnType);
        if (step is not { } unit)
        {
            // Strings (and any non-numeric / non-date literal) are out of scope: there is
            // no meaningful notion of "previous" or "next" without a character-set
            // successor function.
            return null;
        }

        // For "> 5" or "<= 5" on an integer column the result is [5, 6]. For ">= 5" or "< 5" it is
        // [4, 5]. Either way one value satisfies the comparison and the other does not.
        return normalized switch
        {
            ">" or "<=" => Neighbors(values[0], unit, below: false),
            ">=" or "<" => Neighbors(values[0], unit, below: true),
            "BETWEEN" when values.Count >= 2 => Between(values[0], values[1], unit),
            _ => null,
        };
    }

    /// <summary>
    /// Returns the pair [literal-below, literal-above] when the boundary exists, or null
    /// when the literal cannot be parsed for the column type.
    /// </summary>
    private static IReadOnlyList<string>? Neighbors(
        string k,
        Step step,
        bool below)
    {
        var neighbor = Shift(k, below ? -1 : 1, step);
        if (neighbor == null)
        {
            return null;
        }

        // Both orders are ascending, so the lower literal always comes first.
        return below ? [neighbor, k] : [k, neighbor];
    }

    /// <summary>
    /// BETWEEN comparator is inclusive at both ends (SQL semantics). To force a miss
    /// (pass the filter) we need a value below lo or above hi; to force a hit (fail
    /// the filter) we need lo and hi themselves. The 4-tuple [below-lo, lo, hi, above-hi]
    /// hits both cases.
    /// Returns null when either shift cannot be computed.
    /// </summary>
    private static IReadOnlyList<string>? Between(
        string lo,
        string hi,
        Step step)
    {
        var below = Shift(lo, direction: -1, step);
        var above = Shift(hi, direction: 1, step);
        if (below == null || above == null)
        {
            return null;
        }

        return [below, lo, hi, above];
    }

    /// <summary>
    /// Applies one step in <paramref name="direction"/> to the literal. Integer literals
    /// step by 1, decimals by the column's scale-derived unit, dates by one day, and
    /// datetimes by one second. Returns null if the literal's syntax is unrecognized.
    /// </summary>
    private static string? Shift(string literal, int direction, Step step)
    {
        // Surrounding whitespace is ignored for every kind, and the literal is parsed as trimmed.
        var trimmed = literal.Trim();

        switch (step.Kind)
        {
            case StepKind.Integer:
                if (!long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                {
                    return null;
                }

                return (intValue + direction).ToString(CultureInfo.InvariantCulture);

            case StepKind.Decimal:
                if (!decimal.TryParse(trimmed, NumberStyles.Number, CultureInfo.InvariantCulture, out var decValue))
                {
                    return null;
                }

                // Scale 3 gives 0.001. Scale 0 leaves 1, so a number with no fractional digits
                // steps like an integer.
                var unit = UnitAtScale(step.Scale);
                var next = decValue + (direction * unit);

                // The F format pads or rounds to exactly the column scale. At scale 2, shifting
                // 3.5 up gives "3.51".
                return next.ToString($"F{step.Scale}", CultureInfo.InvariantCulture);

            case StepKind.Date:
                if (!DateTime.TryParse(trimmed, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateValue))
                {
                    return null;
                }

                // Only the date part is written back, so any time of day in the literal is
                // dropped.
                return dateValue.AddDays(direction).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            case StepKind.DateTime:
                if (!DateTime.TryParse(
                        trimmed,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                        out var dateTimeValue))
                {
                    return null;
                }

                // 10000000 ticks = one second. Formatting back with the seven-digit
                // fractional pattern keeps any fractional part of the literal.
                return dateTimeValue
                    .AddTicks(direction * 10000000L)
                    .ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

            default:
                return null;
        }
    }

    /// <summary>
    /// Step for a column type. Null when the column type is
    /// unrecognized (strings, booleans, VARIANT) or when no type is available at all,
    /// in which case the caller drops the branch rather than guessing.
    /// </summary>
    private static Step? StepFor(BoundaryColumnType? columnType)
    {
        if (columnType is not { } known)
        {
            return null;
        }

        // Datetime is tested before date, so a type flagged as both steps by one second.
        if (known.IsDatetime)
        {
            return new Step(StepKind.DateTime, 0);
        }

        if (known.IsDate)
        {
            return new Step(StepKind.Date, 0);
        }

        if (known.IsInteger)
        {
            return new Step(StepKind.Integer, 0);
        }

        if (known.IsNumber)
        {
            return new Step(StepKind.Decimal, known.Scale);
        }

        return null;
    }

    private readonly record struct Step(StepKind Kind, int Scale);

    private enum StepKind
    {
        Integer,
        Decimal,
        Date,
        DateTime,
    }

    private static decimal UnitAtScale(int scale)
    {
        var unit = decimal.One;
        for (var i = 0; i < scale; i++)
        {
            // Dividing by 10m keeps the unit exact in decimal.
            unit /= 10m;
        }

        return unit;
    }
}
