using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A predicate literal is a demand for one concrete cell value: an
/// <c>SP_BALANCE_TIER(BALANCE, 500000)</c> arm can only be entered if some row holds
/// <c>500000</c> in <c>BALANCE</c>. A column's must-include values are carried as branch column
/// plans of their own, one per value, with the value as the boundary on the canonical arm.
/// </summary>
/// <remarks>
/// Only literals that can be honored are emitted:
/// <list type="bullet">
/// <item>
/// the value is accepted by the column's value kind and value domain, and, for a numeric column,
/// rounded to its declared scale, still fits its declared precision and the declared type's range;
/// </item>
/// <item>
/// the value is no wider than the column's width budget — storing a truncated substitute would
/// not pin the literal.
/// </item>
/// </list>
/// Each other value is left out, with a warning that says why.
/// </remarks>
internal sealed class MustIncludeSource
{
    /// <summary>
    /// Suffix of the seed name and branch key of a must-include plan.
    /// </summary>
    private const string ProvenanceSuffix = "#must_include";

    /// <summary>
    /// A table's must-include values, each carried on a branch column plan of its own, together
    /// with a warning for every value that is left out or pinned in a canonical form other than
    /// the literal.
    /// </summary>
    public (IReadOnlyList<BranchColumnPlan> Plans, IReadOnlyList<string> Warnings) ForTable(
        TestbedTableState table,
        int rowCount,
        int baseSeed)
    {
        var plans = new List<BranchColumnPlan>();
        var warnings = new List<string>();
        for (var columnPosition = 0; columnPosition < table.Columns.Count; columnPosition++)
        {
            var column = table.Columns[columnPosition];
            var mustInclude = column.MustInclude;
            if (mustInclude is not { Count: > 0 })
            {
                continue;
            }

            // With no rows there is nowhere to pin a value, so every literal of the column is
            // reported in one pass and no demand is built.
            if (rowCount <= 0)
            {
                warnings.AddRange(mustInclude.Select(value => NotEmitted(table.Object, column, value,
                    "the table generates no rows")));
                continue;
            }

            // The seed name carries the must-include suffix, so this demand draws from a stream
            // separate from the column's ordinary generation for the same base seed.
            var demand = ColumnDemandBuilder.Build(
                table, column, rowCount, Seeding.SeedFor(baseSeed, table.Object, column.Name + ProvenanceSuffix));

            foreach (var value in mustInclude)
            {
                // A value that fails any check is reported and skipped; the remaining values of
                // the same column are still tried.
                if (Resolve(demand, value, out var canonical, out var pin) is { } reason)
                {
                    warnings.Add(NotEmitted(table.Object, column, value, reason));
                    continue;
                }

                // The literal and its cell form can differ, for example '5.0' in a scale-0 number
                // column is pinned as '5', so the user is told which form actually lands in the
                // data.
                if (!string.Equals(canonical, value, StringComparison.Ordinal))
                {
                    warnings.Add(
                        $"{FloorPrefix(table.Object, column, value)} is pinned in the canonical " +
                        $"form '{canonical}' that a {demand.Kind} column carries.");
                }

                // Every value gets its own plan with a single boundary on the canonical arm, so
                // each literal claims a row of its own and must-include values never compete
                // within one plan.
                plans.Add(new BranchColumnPlan(
                    ColumnIndex: columnPosition,
                    BranchId: table.Object + ProvenanceSuffix,
                    Predicate: column.Name + " = '" + value + "'",
                    BoundaryValues: [new BranchBoundaryValue(pin, Satisfies: true)],
                    FractionDemand: null,
                    Arm: BranchArm.Satisfying,
                    Mechanism: CreditMechanism.LiteralInversion,
                    RequiredValue: new RequiredValue(value, canonical)));
            }
        }

        return (plans, warnings);
    }

    /// <summary>
    /// The warning for a must-include value that no generated <c>table</c> row carries.
    /// </summary>
    public static string NotEmittedWarning(string table, ColumnState column, string literal) =>
        NotEmitted(table, column, literal,
            "no row carries it — the boundary-row budget, a foreign-key-bound cell, " +
            "a later repair, or a width narrowing for a key or index budget took its row or rewrote its value");

    /// <summary>
    /// The warning for a must-include value that is not pinned because the column is part of a
    /// multi-column, partial-match, or implied-key foreign key, or of a key of its own table.
    /// </summary>
    public static string ForeignKeyBoundWarning(string table, ColumnState column, string literal) =>
        FloorPrefix(table, column, literal) +
        " was not pinned (the column is part of a multi-column, partial-match, or " +
        "implied-key foreign key, or a key of its own table, so its " +
        "values are drawn from the parent key as a whole); it reaches the data only if " +
        "the parent key supplies it.";

    /// <summary>
    /// The warning for a must-include value a foreign-key column cannot hold: the parent key
    /// holds no such value, so a pin would dangle.
    /// </summary>
    public static string ParentLacksKeyWarning(
        string table,
        ColumnState column,
        string literal,
        string parentTable) =>
        FloorPrefix(table, column, literal) +
        " was not pinned: the column is foreign-key bound and parent " + parentTable +
        " holds no such key, so the value would dangle; add it to the parent key " +
        "column's must_include.";

    /// <summary>
    /// The warning for a must-include value that finds no row left to pin: every row already
    /// holds other pinned values.
    /// </summary>
    public static string NoRowLeftWarning(string table, ColumnState column, string literal) =>
        FloorPrefix(table, column, literal) +
        " was not pinned: every row of the column already holds another pinned value; raise " +
        "the table's row_count to make room for it.";

    /// <summary>
    /// The warning for a must-include value a NOT EXISTS gate on the table forbids.
    /// </summary>
    public static string ForbiddenByZeroGateWarning(string table, ColumnState column, string literal) =>
        FloorPrefix(table, column, literal) +
        " was not pinned (a NOT EXISTS gate on the table requires that no row holds this key value, and a " +
        "key cell cannot be broken after the draw); drop the floor or the gate.";

    private static string FloorPrefix(string table, ColumnState column, string literal)
        => $"{table}.{column.Name}: must_include value '{literal}'";

    private static string NotEmitted(string table, ColumnState column, string literal, string cause)
        => FloorPrefix(table, column, literal) + " was not emitted (" + cause + ").";

    /// <summary>
    /// Checks whether a must-include literal can be pinned in the column: the reason it cannot, or
    /// <c>null</c> with its canonical cell form and the value to pin.
    /// </summary>
    private static string? Resolve(ValueDemand demand, string literal, out string canonical, out object pin)
    {
        canonical = literal;
        pin = literal;
        if (Canonicalize(demand, literal, out var reason) is not { } value)
        {
            return reason;
        }

        // The width is measured on the stringified cell, not on the literal, because rounding or
        // reformatting can change its length.
        var cell = ValueStringifier.Stringify(value) ?? literal;
        if (ColumnDemandBuilder.WidthBudget(demand) is { } width && cell.Length > width)
        {
            // For binary columns the budget counts hex characters, two per declared byte, so the
            // message shows both numbers.
            var declared = demand.Kind == ValueKind.Binary
                ? $"declared {demand.MaxLength} byte(s) ({width} hex characters)"
                : $"column's declared {width}";
            return $"it is {cell.Length} characters, wider than the {declared}, and a truncated value " +
                   "would not be the value that was pinned";
        }

        // The domain check reuses the equality narrowing used for predicates: if an '=' against
        // this cell leaves no domain, enum, CHECK or mined-range limits exclude the value.
        if (BranchAtomBinder.NarrowDemand(demand, "=", [cell], [], null, null) is null)
        {
            return "it is outside the column's value domain (enum / CHECK / mined range); " +
                   "'scai testbed validate' rejects a state with such a floor";
        }

        // The out values are set to their final forms only on success; on failure they keep the
        // raw literal.
        canonical = cell;
        pin = value;
        return null;
    }

    /// <summary>
    /// The typed value a must-include literal names in the column's value kind, or <c>null</c>
    /// with the reason it cannot be represented.
    /// </summary>
    private static object? Canonicalize(ValueDemand demand, string literal, out string reason)
    {
        // This is the default reason, kept for every failure that does not set a more specific
        // one.
        reason = $"it cannot be represented as a {demand.Kind} value";

        if (demand.Kind == ValueKind.Binary)
        {
            // A binary column loads hexadecimal, so the literal is pinned verbatim.
            const string binWhy =
                "a binary column loads hexadecimal, so the literal must be an even-length run of hex digits";
            // An empty string and an odd length are both rejected, because hexadecimal needs two
            // digits per byte.
            if (literal.Length > 0 && literal.Length % 2 == 0 && literal.All(Uri.IsHexDigit))
            {
                return literal;
            }

            reason = binWhy;
            return null;
        }

        if (ValueKindExtensions.TryParse(demand.Kind, literal, out var parsed))
        {
            // Only number columns are rounded and range-checked; every other parsed kind is
            // returned as it is.
            if (demand.Kind != ValueKind.Number)
            {
                return parsed;
            }

            if (RoundToScale(parsed, demand) is not { } rounded)
            {
                reason =
                    "rounded to the column's declared scale it no longer fits the declared " +
                    $"precision (DECIMAL({demand.Precision},{demand.Scale})) or the declared type's " +
                    $"range, and a value that overflows the declared type would fail to load";
                return null;
            }

            return rounded;
        }

        // Date and boolean only get this second attempt when the kind parser has already rejected
        // the literal; any date is accepted in the invariant culture, and its time of day is
        // dropped.
        return demand.Kind switch
        {
            ValueKind.Date when DateTime.TryParse(
                literal,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None,
                out var date) => DateOnly.FromDateTime(date),
            ValueKind.Boolean when BooleanLiteral.TryParse(literal, out var truth) => truth,
            _ => null
        };
    }

    /// <summary>
    /// A numeric value rounded to the column's declared scale, or <c>null</c> when the rounded
    /// value no longer fits the declared precision or the declared type's range. A value that is
    /// not a double, or a column without a declared scale, is returned as it is.
    /// </summary>
    private static object? RoundToScale(object parsed, ValueDemand demand)
    {
        if (parsed is not double number || demand.Scale is not { } scale)
        {
            return parsed;
        }

        var rounded = ValueStringifier.RoundToDeclaredScale(number, scale);
        // The integer part may use at most precision minus scale digits; for DECIMAL(5,2), 999.99
        // passes and 1000.00 fails.
        if (demand.Precision is { } precision && Math.Abs(rounded) >= Math.Pow(10, precision - scale))
        {
            return null;
        }

        var scaleFactor = Math.Pow(10, scale);

        // The type range is compared in scaled units, so 12.34 at scale 2 is checked as 1234
        // against the low and high bounds.
        if (demand.RangeTypeLow is { } typeLow
            && demand.RangeTypeHigh is { } typeHigh
            && (rounded * scaleFactor < typeLow || rounded * scaleFactor > typeHigh))
        {
            return null;
        }

        return rounded;
    }
}
