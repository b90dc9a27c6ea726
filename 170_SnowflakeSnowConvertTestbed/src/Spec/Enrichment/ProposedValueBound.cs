/*
 * Checks a proposed min, max or max_length against the column's value kind, then hands it to one
 * resolver per kind. Each resolver intersects the proposal with the column's own bound and rejects
 * any proposal that would exclude a value the column already carries in its enum or required
 * values. An accepted outcome holds a copy of the column with the new bound, a flag for whether
 * anything moved, and a report of the agent, column and effective bounds. A rejected outcome holds
 * no column, and its reason doubles as its report.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Turns the agent's proposed bound into the column that carries it, and decides
/// whether the proposal is one the column can hold.
///
/// <para>Three channels carry a bound, one per value kind: an integer range, a date
/// range and a character width. A proposal that the column cannot hold is rejected.</para>
/// </summary>
internal sealed class ProposedValueBound
{
    /// <summary>
    /// The widest magnitude the carried bound keeps: eighteen nines.
    /// </summary>
    private const long WidestCarriedMagnitude = 999999999999999999L;

    private const string UnboundedText = "unbounded";

    /// <summary>
    /// Narrows the column to the proposal, or refuses it.
    /// </summary>
    internal ValueBoundOutcome Resolve(ColumnState column, ColumnValueBoundEntry proposed)
    {
        if (proposed is { Min: null, Max: null, MaxLength: null })
        {
            return Reject("it sets none of min, max and max_length");
        }

        var kind = ColumnDemandBuilder.Classify(column);
        var textual = kind == ValueKind.String;

        // The kind checks come before the dispatch below, so each resolver only ever sees the
        // fields that fit its kind.
        if (proposed.MaxLength is not null && !textual)
        {
            return Reject($"max_length applies to a text column, and {column.Name} is {column.Type}");
        }

        if ((proposed.Min is not null || proposed.Max is not null) && textual)
        {
            return Reject($"min and max apply to an integer or date column; use max_length for {column.Name} ({column.Type})");
        }

        // A width of zero or below is refused here, so ResolveWidth only sees widths of at least
        // 1.
        if (proposed.MaxLength is { } minimumWidth && minimumWidth < 1)
        {
            return Reject("max_length is below 1");
        }

        // Any kind other than Integer, Date, DateTime or String is refused with no bound applied.
        return kind switch
        {
            ValueKind.Integer => ResolveInteger(column, proposed),
            ValueKind.Date or ValueKind.DateTime => ResolveTemporal(column, kind, proposed),
            ValueKind.String => ResolveWidth(column, proposed),
            _ => Reject($"no value channel exists for a {kind} column ({column.Type}); integer, date and text columns take a bound"),
        };
    }

    private static ValueBoundOutcome ResolveInteger(ColumnState column, ColumnValueBoundEntry proposed)
    {
        // An absent side parses as success with a null value, so a one-sided proposal passes; only
        // text that is not an integer fails.
        if (!TryParseInteger(proposed.Min, out var agentLow) || !TryParseInteger(proposed.Max, out var agentHigh))
        {
            return Reject($"min/max must be integers for {column.Name} ({column.Type})");
        }

        // Lifted comparison on nullable longs is false when either side is null, so a one-sided
        // proposal skips this check.
        if (agentLow > agentHigh)
        {
            return Reject($"min {agentLow} is above max {agentHigh}");
        }

        var own = column.IntegerRange;
        // A column with no range of its own is treated as spanning plus or minus the widest
        // carried magnitude, and its report shows "unbounded".
        var columnLow = own?.Low ?? -WidestCarriedMagnitude;
        var columnHigh = own?.High ?? WidestCarriedMagnitude;
        var columnStated = own is null ? UnboundedText : $"{own.Value.Low}..{own.Value.High}";


        // Refuses a side beyond the carried magnitude or wholly past the column's far end; with
        // column 0..100, min 150 fails because 150 > 100, while min -5 passes and is clamped
        // below.
        if ((agentLow is { } lowest && (lowest < -WidestCarriedMagnitude || lowest > columnHigh)) ||
            (agentHigh is { } highest && (highest < columnLow || highest > WidestCarriedMagnitude)))
        {
            return Reject($"{Describe(agentLow, agentHigh)} is outside the declared range {columnStated} of {column.Name} ({column.Type})");
        }

        // Intersection of the two ranges: column 0..100 with proposal -5..50 gives 0..50, and the
        // -5 is noted as looser rather than refused.
        var low = Math.Max(columnLow, agentLow ?? columnLow);
        var high = Math.Min(columnHigh, agentHigh ?? columnHigh);

        if (low > high)
        {
            return Reject($"{Describe(agentLow, agentHigh)} does not overlap the declared range {columnStated} of {column.Name} ({column.Type})");
        }

        // Looser sides are only notes in the report; the column's tighter end is the one kept.
        var looser = new List<string>();
        if (agentLow is { } min && min < columnLow)
        {
            looser.Add($"min {min} is looser than the column's {columnLow}, which wins");
        }

        if (agentHigh is { } max && max > columnHigh)
        {
            looser.Add($"max {max} is looser than the column's {columnHigh}, which wins");
        }

        // A carried value that is not an integer returns null and is not counted; only a parsed
        // value outside low..high rejects the proposal.
        var shadowed = ShadowedValue(column, value =>
            long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed)
                ? parsed >= low && parsed <= high
                : null);
        if (shadowed is not null)
        {
            return Reject(shadowed);
        }

        // A column with no range always counts as narrowed, since a range is written where there
        // was none; otherwise narrowed only if an end moved, so proposing exactly 0..100 on a
        // 0..100 column reports no change.
        var narrowed = own is null || low != columnLow || high != columnHigh;
        return Accept(
            column with { IntegerLow = low, IntegerHigh = high },
            narrowed,
            Report(Describe(agentLow, agentHigh), columnStated, $"{low}..{high}", looser));
    }

    private static ValueBoundOutcome ResolveTemporal(ColumnState column, ValueKind kind, ColumnValueBoundEntry proposed)
    {
        // DateTime values are read and compared in UTC, while plain dates use no styles; the F
        // specifiers drop trailing zero fractions when formatting.
        var styles = kind == ValueKind.DateTime ? DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal : DateTimeStyles.None;
        var format = kind == ValueKind.DateTime ? "yyyy-MM-dd HH:mm:ss.FFFFFFF" : "yyyy-MM-dd";

        string Flz(DateTime value) => value.ToString(format, CultureInfo.InvariantCulture);

        if (!TryParseDate(proposed.Min, styles, out var agentLow) || !TryParseDate(proposed.Max, styles, out var agentHigh))
        {
            return Reject($"min/max must be dates for {column.Name} ({column.Type})");
        }

        if (agentLow is not null && agentHigh is not null && agentLow > agentHigh)
        {
            return Reject($"min {proposed.Min} is above max {proposed.Max}");
        }

        // The column keeps its range as text, where an empty end means unbounded; it becomes null
        // before parsing, and a stored end that fails to parse refuses the whole proposal.
        var columnLowText = column.Range?.Low ?? string.Empty;
        var columnHighText = column.Range?.High ?? string.Empty;
        if (!TryParseDate(NullIfEmpty(columnLowText), styles, out var columnLow) ||
            !TryParseDate(NullIfEmpty(columnHighText), styles, out var columnHigh))
        {
            return Reject($"the column's own range '{columnLowText}'..'{columnHighText}' does not parse as {column.Type}");
        }

        // Later and Earlier treat null as unbounded, so a missing side on either part leaves the
        // other part's end.
        var low = Later(columnLow, agentLow);
        var high = Earlier(columnHigh, agentHigh);
        var columnStated = $"{(columnLow is null ? UnboundedText : Flz(columnLow.Value))}..{(columnHigh is null ? UnboundedText : Flz(columnHigh.Value))}";

        // Overlap is only testable when both ends exist; a half-open result is always accepted
        // here.
        if (low is not null && high is not null && low > high)
        {
            return Reject($"{Describe(proposed.Min, proposed.Max)} does not overlap the declared range {columnStated} of {column.Name} ({column.Type})");
        }

        var looser = new List<string>();
        if (agentLow is not null && columnLow is not null && agentLow < columnLow)
        {
            looser.Add($"min {Flz(agentLow.Value)} is looser than the column's {Flz(columnLow.Value)}, which wins");
        }

        if (agentHigh is not null && columnHigh is not null && agentHigh > columnHigh)
        {
            looser.Add($"max {Flz(agentHigh.Value)} is looser than the column's {Flz(columnHigh.Value)}, which wins");
        }

        var shadowed = ShadowedValue(column, value =>
            DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out var parsed)
                ? (low is null || parsed >= low) && (high is null || parsed <= high)
                : null);
        if (shadowed is not null)
        {
            return Reject(shadowed);
        }

        // Ends are written back as formatted text, with empty meaning unbounded, matching how the
        // column stores them.
        var lowText = low is null ? string.Empty : Flz(low.Value);
        var highText = high is null ? string.Empty : Flz(high.Value);
        // Narrowed compares text, so a stored end written as 2020-1-1 counts as narrowed once it
        // is rewritten as 2020-01-01, even though the date is the same.
        var narrowed = lowText != columnLowText || highText != columnHighText;
        return Accept(
            column with { Range = new RangeState { Low = lowText, High = highText } },
            narrowed,
            Report(
                Describe(proposed.Min, proposed.Max),
                columnStated,
                $"{(low is null ? UnboundedText : lowText)}..{(high is null ? UnboundedText : highText)}",
                looser));
    }

    private static ValueBoundOutcome ResolveWidth(ColumnState column, ColumnValueBoundEntry proposed)
    {
        if (proposed.MaxLength is not { } width)
        {
            return Reject($"max_length is the only bound a text column takes, and it is absent for {column.Name} ({column.Type})");
        }

        // Precision holds the column's carried width, and it is shown as "unbounded" when absent.
        var declared = column.Precision?.ToString(CultureInfo.InvariantCulture) ?? UnboundedText;

        // A string layout the column already emits sets a floor; a layout composing 12 characters
        // refuses max_length 10.
        var demanded = ColumnDemandBuilder.EmittedStringLayout(column);
        if (demanded is { } layout && layout.ComposedWidth > width)
        {
            return Reject($"max_length {width} is shorter than the {layout.ComposedWidth} characters the carried string layout of {column.Name} composes");
        }

        var shadowed = ShadowedValue(column, value => value.Length <= width);
        if (shadowed is not null)
        {
            return Reject(shadowed);
        }

        // An existing width no wider than the proposal is kept: existing 20 with proposal 30
        // returns the column unchanged with narrowed false. An equal width also takes this branch
        // and is reported as looser.
        if (column.Precision is { } existing && existing <= width)
        {
            return Accept(column, false, Report($"max_length {width}", declared, declared, [$"max_length {width} is looser than the column's {existing}, which wins"]));
        }

        // A column with no declared width, or a wider one, takes the proposed width.
        return Accept(column with { Precision = width }, true, Report($"max_length {width}", declared, width.ToString(CultureInfo.InvariantCulture), []));
    }

    /// <summary>
    /// The first carried value that would fall outside the proposal, or null if the
    /// carried enum and the carried required values already fit inside it.
    /// </summary>
    /// <param name="inside">Whether a value fits the proposed channel, or null when it does not parse as one.</param>
    private static string? ShadowedValue(ColumnState column, Func<string, bool?> inside)
    {
        // Enum values are checked before required values, and the first one that fails is
        // reported; a null collection counts as empty.
        foreach (var value in (column.EffectiveEnum ?? [])
                     .Concat(column.MustInclude ?? []))
        {
            // Testing for false rather than for not true lets an unparseable value (null) pass.
            if (inside(value) is false)
            {
                return $"the column already carries the value '{value}', which it would draw outside the bound";
            }
        }

        return null;
    }

    private static string Report(string agent, string current, string effective, List<string> looser)
    {
        // Looser notes are joined in parentheses, giving for example "agent min -5 max 50; column
        // 0..100; effective 0..50 (min -5 is looser than the column's 0, which wins)".
        var stated = looser.Count == 0 ? string.Empty : " (" + string.Join("; ", looser) + ")";
        return $"agent {agent}; column {current}; effective {effective}{stated}";
    }

    /// <summary>
    /// Null sides are dropped, so a one-sided proposal reads "max 50", and both null gives an empty
    /// string.
    /// </summary>
    private static string Describe(object? min, object? max) =>
        string.Join(" ", new[] { min is null ? null : $"min {min}", max is null ? null : $"max {max}" }.OfType<string>());

    /// <summary>
    /// Separates an absent value (true, null) from a malformed one (false), which lets callers
    /// accept half-open proposals.
    /// </summary>
    private static bool TryParseInteger(string? text, out long? value)
    {
        if (text is null)
        {
            value = null;
            return true;
        }

        var parsed = long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number);
        value = parsed ? number : null;
        return parsed;
    }

    private static bool TryParseDate(string? text, DateTimeStyles styles, out DateTime? value)
    {
        if (text is null)
        {
            value = null;
            return true;
        }

        var parsed = DateTime.TryParse(text, CultureInfo.InvariantCulture, styles, out var date);
        value = parsed ? date : null;
        return parsed;
    }

    private static string? NullIfEmpty(string text) => text.Length == 0 ? null : text;

    /// <summary>
    /// Null on either side yields the other side; otherwise the later instant, and a tie keeps the
    /// first. Earlier mirrors this.
    /// </summary>
    private static DateTime? Later(DateTime? a, DateTime? b) => a is null ? b : b is null || a >= b ? a : b;

    private static DateTime? Earlier(DateTime? a, DateTime? b) => a is null ? b : b is null || a <= b ? a : b;

    private static ValueBoundOutcome Accept(ColumnState bounded, bool narrowed, string report) =>
        new(bounded, Rejection: null, report, narrowed);

    /// <summary>
    /// Bounded is null and Narrowed is false, so a caller can tell a rejection from an accepted
    /// outcome that changed nothing.
    /// </summary>
    private static ValueBoundOutcome Reject(string reason) => new(Bounded: null, reason, reason, Narrowed: false);
}
