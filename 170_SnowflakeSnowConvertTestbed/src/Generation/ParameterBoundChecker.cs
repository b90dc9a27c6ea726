namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using Emit;
using ScalarFunctions;
using State;

/// <summary>
/// The front end's twin of <c>ParameterBoundValidator</c>: the declared parameter ranges a
/// batch's chart — generated or authored — is asked to honor before Snowflake is ever
/// called, so an illegal value becomes a priced-then-dropped column rather than an
/// execution fault. The validator is the back-end line of defense; the two consult the same
/// archive records and must not disagree on what is legal.
/// </summary>
internal static class ParameterBoundChecker
{
    /// <summary>Range kind of the typed archive records ("NPT").</summary>
    private const string NumericKind = "numeric";

    /// <summary>Range kind of the typed archive records ("DPT").</summary>
    private const string DateKind = "date";

    /// <summary>Kind of the mined "Rule 2" constraints.</summary>
    private const string DateSpanKind = "date_span";

    /// <summary>Kind of the mined capacity guards.</summary>
    private const string ProductMagnitudeKind = "product_magnitude";

    /// <summary>
    /// Whether the chart may supply <paramref name="candidate"/> for
    /// <paramref name="parameter"/> under its declared archive record: a typed, non-null
    /// value must fall inside the record's bounds at the endpoints' own granularity. NOT
    /// NULL records make the null side unsupplyable whatever the narrowing left on the
    /// state. Parameters with no typed record place no bound on the chart.
    /// </summary>
    internal static bool Admits(ProcedureParameterState parameter, ExecArg candidate)
    {
        // A null candidate is admitted only when the parameter has no null substitution, whatever
        // range it declares.
        if (candidate.Kind == ExecArgKind.Null)
        {
            return parameter.NullSubstitution == null;
        }

        // Placeholders other than plain values, and parameters with no range record, place no
        // bound.
        if (candidate.Kind != ExecArgKind.Value || parameter.Range is not { } range)
        {
            return true;
        }

        return WithinRange(range, candidate.RawValue);
    }

    /// <summary>
    /// The first mined inter-parameter condition <paramref name="args"/> falsifies, or
    /// <c>null</c> when it honors every date-span rule and capacity guard the miner could
    /// attribute uniquely.
    /// </summary>
    internal static JointConstraintState FirstViolation(
        IReadOnlyList<JointConstraintState> constraints,
        IReadOnlyList<ExecArg> args)
    {
        foreach (var constraint in constraints ?? [])
        {
            if (Violates(constraint, args))
            {
                return constraint;
            }
        }

        return null;
    }

    /// <summary>
    /// Whether a typed value stays inside its (record, usage) pair's declared bounds. The
    /// comparison normalizes the value to the endpoints' own granularity, the way the
    /// validator does: a record bounded by whole dates admits every value of those dates.
    /// </summary>
    private static bool WithinRange(ParameterRangeState range, string rawValue)
        => range.Kind?.Trim().ToLowerInvariant() switch
        {
            NumericKind => WithinNumericRange(range, rawValue),
            DateKind => WithinDateRange(range, rawValue),

            // Any other type names no bound.
            _ => true,
        };

    /// <summary>Whether a numeric value stays inside a numeric record's bounds.</summary>
    private static bool WithinNumericRange(ParameterRangeState range, string rawValue)
    {
        if (!TryNumber(rawValue, out var value))
        {
            // An unparseable value is admitted, as is each side whose endpoint does not parse, so
            // only a value seen to be out of bounds is refused.
            return true;
        }

        var below = TryNumber(range.Low, out var low) && value < low;
        var above = TryNumber(range.High, out var high) && value > high;
        return !below && !above;
    }

    /// <summary>Whether a date value stays inside a date record's bounds.</summary>
    private static bool WithinDateRange(ParameterRangeState range, string rawValue)
    {
        if (!TryDate(rawValue, out var value))
        {
            return true;
        }

        // An endpoint without a colon is day-granular, so the value is cut to its date: against a
        // high of 2020-01-31, 2020-01-31 23:00 is still admitted.
        var below = TryDate(range.Low, out var low) && AtEndpoint(value, range.Low) < low;
        var above = TryDate(range.High, out var high) && AtEndpoint(value, range.High) > high;
        return !below && !above;
    }

    /// <summary>
    /// A value compared at the endpoint's own granularity: a day-granular endpoint admits
    /// every time of day on that day, a time-granular endpoint is the instant itself.
    /// </summary>
    private static DateTime AtEndpoint(DateTime value, string endpoint)
        => endpoint == null || endpoint.Contains(':', StringComparison.Ordinal)
            ? value
            : value.Date;

    /// <summary>
    /// Whether a mined inter-parameter condition is falsified: a date span whose two dates
    /// sit further apart in days than the bound allows, or a capacity guard whose bindings
    /// multiply out above its limit. Anything not validated as that exact shape, or whose
    /// binding cannot be read off the call, is not a violation — the checker only ever drops
    /// a combination it can see is illegal.
    /// </summary>
    private static bool Violates(JointConstraintState constraint, IReadOnlyList<ExecArg> args)
        => constraint.Kind?.Trim().ToLowerInvariant() switch
        {
            DateSpanKind => ViolatesDateSpan(constraint, args),
            ProductMagnitudeKind => ViolatesProductMagnitude(constraint, args),
            _ => false,
        };

    /// <summary>
    /// A date span violated when both bindings are typed dates and they sit further apart in
    /// whole days than the bound allows.
    /// </summary>
    private static bool ViolatesDateSpan(JointConstraintState constraint, IReadOnlyList<ExecArg> args)
    {
        // Only a two-parameter rule in a day unit with a readable limit is checked; any other
        // shape cannot be seen to fail.
        if (constraint.Parameters.Count != 2
            || !DatePartArithmetic.IsDayPart(constraint.Unit)
            || !TryNumber(constraint.Limit, out var limit))
        {
            return false;
        }

        var from = ArgValue(args, constraint.Parameters[0]);
        var to = ArgValue(args, constraint.Parameters[1]);
        if (!TryDate(from, out var start) || !TryDate(to, out var end))
        {
            return false;
        }

        // The span is taken in either order and over whole dates, so 2020-01-01 23:59 to
        // 2020-01-03 00:00 counts as 2 days.
        return Math.Abs((end.Date - start.Date).Days) > limit;
    }

    /// <summary>
    /// A capacity guard violated when the product of the bindings' magnitudes lies strictly
    /// above the limit. The comparison is exact: the mantissas are multiplied out and the
    /// factors' scales carried. An unreadable binding drops nothing.
    /// </summary>
    private static bool ViolatesProductMagnitude(
        JointConstraintState constraint,
        IReadOnlyList<ExecArg> args)
    {
        if (constraint.Parameters.Count == 0 || !TryNumber(constraint.Limit, out var limit))
        {
            return false;
        }

        var product = BigInteger.One;
        var scale = 0;
        foreach (var name in constraint.Parameters)
        {
            if (!TryNumber(ArgValue(args, name), out var value))
            {
                return false;
            }

            // Magnitudes are used, so signs never make a product look small; a factor of 1.5 adds
            // mantissa 15 and scale 1.
            product *= BigInteger.Abs(NumericKeyDomain.Mantissa(value));
            scale += value.Scale;
        }

        // Both sides are cross-multiplied to a common scale in BigInteger so no decimal overflow
        // or rounding occurs: 1.5 × 2 = 30 at scale 1 against a limit of 3 (scale 0) compares 30 ×
        // 1 with 3 × 10, which is not a violation.
        return product * BigInteger.Pow(10, limit.Scale)
            > (NumericKeyDomain.Mantissa(limit) * BigInteger.Pow(10, scale));
    }

    /// <summary>The raw call value bound to a named parameter, or <c>null</c> when none is.</summary>
    private static string ArgValue(IReadOnlyList<ExecArg> args, string parameterName)
    {
        foreach (var arg in args)
        {
            // Only value arguments bind, and names match trimmed and case-insensitively; the first
            // match wins.
            if (arg.Kind == ExecArgKind.Value && string.Equals(
                arg.Name.Trim(),
                parameterName.Trim(),
                StringComparison.OrdinalIgnoreCase))
            {
                return arg.RawValue;
            }
        }

        return null;
    }

    /// <summary>Parses an exact decimal the way the SQL literals carry one.</summary>
    private static bool TryNumber(string text, out decimal value)
        => decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>Parses a calendar reading into the universal wall-clock form it folds to.</summary>
    private static bool TryDate(string text, out DateTime value)
        => DateTime.TryParse(
            text,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
            out value);
}
