using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The <c>BETWEEN</c> range pairs of a table-bound procedure's parameters, and the window spanned by the
/// values pinned for such a pair. Date-time windows are loosened to whole days.
/// </summary>
internal static class BetweenPairWindow
{
    public static IReadOnlyList<BetweenPair> Pairs(TestbedConstraintSourceState procedure)
    {
        var bindingsByParameter = ExecLogPlanner.BindingsByParameter(procedure);
        var pairs = new List<BetweenPair>();

        foreach (var parameter in procedure.Parameters)
        {
            // Output parameters take no input value, so they never start a pair; names are trimmed
            // to match the binding keys.
            if (ProcedureBindingShape.IsOutput(parameter)
                || !bindingsByParameter.TryGetValue(parameter.Name.Trim(), out var bindingState))
                continue;

            foreach (var binding in bindingState.Bindings)
            {
                // Only direct BETWEEN bindings on a named table and column with a named partner
                // yield a pair end.
                if (PairEnd(binding) is not ({ } table, { } pairedWith))
                    continue;

                var partner = procedure.Parameters.FirstOrDefault(declared => SameName(declared.Name, pairedWith));
                // A parameter paired with itself, a missing partner or an output partner cannot
                // form a range.
                if (partner is null || SameName(partner.Name, parameter.Name) || ProcedureBindingShape.IsOutput(partner))
                    continue;

                // The partner must bind back onto this parameter over the same column, so a pair
                // is found only when both sides agree.
                var mirror = Mirror(parameter, table, binding.Column, partner, bindingsByParameter);
                if (mirror is null || ComparisonKind(parameter.TypeCategory, partner.TypeCategory) is null)
                    continue;

                // Only a pair whose own predicate names this parameter as the range's low operand is kept.
                if (LowOperandIsParameter(procedure.Predicates, table, column: binding.Column, parameter, partner) != true)
                    continue;
                pairs.Add(new BetweenPair(table, parameter, binding, partner, mirror));
            }
        }

        // A pair that shares exactly one end with another pair is dropped.
        return [.. pairs.Where(pair => !pairs.Any(other => SharesOneEnd(pair, other)))];
    }

    /// <summary>
    /// Whether exactly one end of the first pair is also an end of the second; pairs sharing both
    /// ends, or neither, do not count.
    /// </summary>
    private static bool SharesOneEnd(BetweenPair first, BetweenPair second)
    {
        var low = SameName(first.Low.Name, second.Low.Name) || SameName(first.Low.Name, second.High.Name);
        var high = SameName(first.High.Name, second.Low.Name) || SameName(first.High.Name, second.High.Name);

        // True when just one side matched: pairs sharing both ends are the same pair seen from
        // each parameter and must not drop each other.
        return low != high;
    }

    /// <summary>
    /// The span of the pinned values for the pair, from lowest to highest and loosened to whole days for
    /// a date-time pair, or <c>null</c> when there are no values, the pair's ends share no ordered kind,
    /// or a value does not parse as both ends' kind.
    /// </summary>
    public static (string Low, string High)? Window(BetweenPair pair, IReadOnlyList<string> values)
    {
        if (values.Count == 0
            || ComparisonKind(pair.Low.TypeCategory, pair.High.TypeCategory) is not { } kind
            || !values.All(value => Parses(pair.Low.TypeCategory, value) && Parses(pair.High.TypeCategory, value)))
            return null;

        var low = values[0];
        var high = values[0];
        foreach (var value in values.Skip(1))
        {
            // Compare falls back to the kind's own ordering when a value does not parse as
            // decimal; Number compares as decimal so mixed integer and fractional ends order by
            // value, e.g. 9 before 10.5.
            low = Compare(kind, value, low) < 0 ? value : low;
            high = Compare(kind, value, high) > 0 ? value : high;
        }

        // A date-time window keeps the raw end when DayBoundary returns null, so 2024-03-05 10:30
        // to 2024-03-07 08:00 widens to 2024-03-05 and 2024-03-08, while a midnight end stays as
        // given.
        return kind == ValueKind.DateTime
            ? (DayBoundary(low, next: false) ?? low, DayBoundary(high, next: true) ?? high)
            : (low, high);
    }

    /// <summary>
    /// The whole-day loosening of a date-time end: the value's own day for the low end, the following day
    /// for the high end. Null when the value does not parse, is already at midnight, or lies on the
    /// calendar edge.
    /// </summary>
    private static string? DayBoundary(string value, bool next)
    {
        if (!DateTime.TryParse(
                value,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal |
                DateTimeStyles.NoCurrentDateDefault,
                out var moment)
            || moment.TimeOfDay == TimeSpan.Zero
            || moment.Date == DateTime.MinValue.Date
            || (next && moment.Date == DateTime.MaxValue.Date))
            return null;

        var day = next ? moment.Date.AddDays(1) : moment.Date;
        return day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The table and the paired parameter of a direct <c>BETWEEN</c> binding on a named column, or
    /// <c>null</c> for any other binding.
    /// </summary>
    private static (string Table, string PairedWith)? PairEnd(ProcedureColumnBindingState? binding) =>
        binding is { ViaVariable: null, Table: { Length: > 0 } table, Column: { Length: > 0 }, PairedWith: { } pairedWith } &&
        PredicateOperators.Normalize(binding.Operator) == "BETWEEN"
            ? (table, pairedWith)
            : null;

    /// <summary>
    /// The partner's binding that pairs back onto the parameter over the same column, or <c>null</c>.
    /// </summary>
    private static ProcedureColumnBindingState? Mirror(
        ProcedureParameterState parameter,
        string table,
        string column,
        ProcedureParameterState partner,
        IReadOnlyDictionary<string, ProcedureParameterBindingState> bindingsByParameter)
    {
        if (!bindingsByParameter.TryGetValue(partner.Name.Trim(), out var partnerBindings))
            return null;

        return partnerBindings.Bindings.FirstOrDefault(other =>
            PairEnd(other) is var (otherTable, otherPairedWith) &&
            SameName(otherPairedWith, parameter.Name) &&
            SameColumn(otherTable, other.Column, table, column));
    }

    /// <summary>
    /// True when the column's <c>BETWEEN</c> predicate names the parameter as its low operand and the
    /// partner as its high one, false for the reverse, null when no predicate states either reading or
    /// the predicates disagree.
    /// </summary>
    private static bool? LowOperandIsParameter(
        IReadOnlyList<ProcedurePredicateState> predicates,
        string table,
        string column,
        ProcedureParameterState parameter,
        ProcedureParameterState partner)
    {
        bool? lowIsParameter = null;

        foreach (var predicate in predicates)
        {
            if (PredicateOperators.Normalize(predicate.Operator) != "BETWEEN" ||
                string.IsNullOrEmpty(predicate.Table) ||
                !SameColumn(predicate.Table, predicate.Column, table, column) ||
                predicate.Values.Count != 2)
                continue;

            var parameterLow = SameName(predicate.Values[0], parameter.Name) && SameName(predicate.Values[1], partner.Name);
            var partnerLow = SameName(predicate.Values[0], partner.Name) && SameName(predicate.Values[1], parameter.Name);
            if (!parameterLow && !partnerLow)
                continue;

            // Predicates naming the pair in opposite orders make the low end ambiguous, so no
            // reading is returned.
            if (lowIsParameter is { } seen && seen != parameterLow)
                return null;

            lowIsParameter = parameterLow;
        }

        return lowIsParameter;
    }

    /// <summary>The shared value kind of the pair, or null when either range end is not numeric or date-time, or they differ.</summary>
    private static ValueKind? ComparisonKind(string first, string second)
    {
        var firstKind = OrderedKind(first);
        var secondKind = OrderedKind(second);
        return firstKind switch
        {
            ValueKind.Integer or ValueKind.Number when secondKind is ValueKind.Integer or ValueKind.Number => ValueKind.Number,
            ValueKind.DateTime when secondKind is ValueKind.DateTime => ValueKind.DateTime,
            _ => null,
        };
    }

    private static int Compare(ValueKind kind, string first, string second)
    {
        if (kind == ValueKind.Number
            && decimal.TryParse(first, NumberStyles.Float, CultureInfo.InvariantCulture, out var low)
            && decimal.TryParse(second, NumberStyles.Float, CultureInfo.InvariantCulture, out var high))
            return low.CompareTo(high);

        _ = kind.TryCompare(first, second, out var ordering);
        return ordering;
    }

    private static ValueKind? OrderedKind(string typeCategory) =>
        ParameterPredicateEvaluator.KindOf(typeCategory) switch
        {
            ValueKind.Integer => ValueKind.Integer,
            ValueKind.Number => ValueKind.Number,
            ValueKind.Date => ValueKind.DateTime,
            _ => null,
        };

    private static bool Parses(string typeCategory, string value) =>
        OrderedKind(typeCategory) is { } kind && kind.TryParse(value, out _);

    private static bool SameName(string first, string second) =>
        string.Equals(BareName(first), BareName(second), StringComparison.OrdinalIgnoreCase);

    private static string BareName(string name)
    {
        var trimmed = name.Trim();
        // One leading @ or : is dropped, so @from and :from name the same parameter.
        return trimmed.StartsWith('@') || trimmed.StartsWith(':') ? trimmed[1..] : trimmed;
    }

    private static bool SameColumn(string firstTable, string firstColumn, string secondTable, string secondColumn)
    {
        if (!string.Equals(IdentifierNormalizer.NormalizeForComparison(firstColumn), IdentifierNormalizer.NormalizeForComparison(secondColumn), StringComparison.Ordinal))
            return false;

        var first = IdentifierNormalizer.SplitQualifiedName(firstTable.Trim());
        var second = IdentifierNormalizer.SplitQualifiedName(secondTable.Trim());
        // Only the trailing name parts both tables have are compared, so schema.orders matches
        // orders but not other.orders.
        var count = Math.Min(first.Count, second.Count);
        return first.TakeLast(count).SequenceEqual(second.TakeLast(count), StringComparer.OrdinalIgnoreCase);
    }
}
