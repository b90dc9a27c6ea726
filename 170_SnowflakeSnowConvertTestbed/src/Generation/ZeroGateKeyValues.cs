using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One statement's zero-gate EQUALITY values bound to the key columns the
/// seeding pass must forbid them from, so the matrix keeps the
/// <see cref="BranchColumnPlan.BoundaryValues">boundary values</see> and the
/// widening domain <see cref="ValueDemand.EnumDomain">MINUS</see> those values
/// (Verify/025).
/// </summary>
/// <remarks>
/// The values subtract as the column's OWN coerced values: identity is
/// decided by VALUE, not by literal text.
///
/// A gate column that is NOT UNIQUE, NOT PROVABLY UNIQUE and NOT an ETL KEY-NAME
/// column subtracts nothing: repetition cannot collide, so its zero-gate mass
/// keeps both boundary values and the wideners.
/// </remarks>
internal sealed class ZeroGateKeyValues
{
    /// <summary>
    /// Gets the forbidden values per column index - the statement's
    /// <see cref="CardinalitySource.ZeroGateLiterals"/>, coerced kind-by-kind
    /// and reduced to the key columns (<see cref="KeyColumns"/>).
    /// </summary>
    private readonly Dictionary<int, List<object?>> _byColumn = [];

    /// <summary>
    /// Initializes a new instance of the <see cref="ZeroGateKeyValues"/> class.
    /// </summary>
    /// <param name="table">The statement's target table.</param>
    /// <param name="cardinality">The statement's zero-gate sources.</param>
    public ZeroGateKeyValues(TestbedTableState table, CardinalitySource cardinality)
    {
        Dictionary<string, int> indexByName = table.ColumnIndexByName();
        HashSet<string> keyColumns = KeyColumns(table);
        // Only gate columns that resolve to a table column and are also key columns are kept; the
        // rest subtract nothing.
        foreach ((string column, IReadOnlyList<string> literals) in cardinality.ZeroGateLiterals(table))
        {
            if (!indexByName.TryGetValue(column, out int index) || !keyColumns.Contains(table.Columns[index].Name))
            {
                continue;
            }

            ValueKind kind = ColumnDemandBuilder.Classify(table.Columns[index]);
            // Literals that do not coerce to the column's kind are dropped, so identity is decided
            // on coerced values and never on text.
            List<object?> forbidden = [..literals.Select(literal => ValueKindExtensions.TryCoerce(kind, literal, out object? value) ? value : null).OfType<object?>()];
            // A column whose literals all fail to coerce gets no entry, so For returns null for it
            // rather than an empty list.
            if (forbidden.Count > 0)
            {
                _byColumn[index] = forbidden;
            }
        }
    }

    /// <summary>
    /// Gets the value identity used to subtract a forbidden gate literal.
    /// Case folding decides whether separately typed values are the same
    /// string value; NULLs still identify only another NULL.
    /// </summary>
    private static readonly IEqualityComparer<object?> KeyEquality = UniquenessRepair.CaseFoldingValueComparer.Instance;

    /// <summary>Gets the forbidden values for <paramref name="columnIndex"/>, or <c>null</c>.</summary>
    public IReadOnlyList<object?>? For(int columnIndex) =>
        _byColumn.TryGetValue(columnIndex, out List<object?>? values) ? values : null;

    /// <summary>
    /// Subtracts the plan's forbidden values from its boundary values and its
    /// widening domain. Returns <c>null</c> when NOTHING survives - a column
    /// whose every candidate is a forbidden key value is one this predicate
    /// cannot yield.
    /// </summary>
    public BranchColumnPlan? Without(BranchColumnPlan plan)
    {
        IReadOnlyList<object?>? forbidden = For(plan.ColumnIndex);
        if (forbidden is null)
        {
            return plan;
        }

        var boundaryValues = new List<BranchBoundaryValue>();
        boundaryValues.AddRange(plan.BoundaryValues.Where(b => !forbidden.Contains(b.Value, KeyEquality)));
        IReadOnlyList<BranchBoundaryValue> boundaries = boundaryValues.AsReadOnly();
        ValueDemand? fraction = plan.FractionDemand;
        // Only an enum domain can be narrowed here; a fraction demand without one keeps its range
        // untouched.
        if (fraction?.EnumDomain is { } domain)
        {
            List<string> candidates = new();
            // A domain member that does not coerce is kept, since it cannot equal any forbidden
            // coerced value.
            candidates.AddRange(domain.Where(member => !ValueKindExtensions.TryCoerce(fraction.Kind, member, out object? v)
                || !forbidden.Contains(v, KeyEquality)));
            IReadOnlyList<string> values = candidates.AsReadOnly();
            // An emptied domain drops the fraction demand entirely instead of leaving an empty
            // enum to draw from.
            fraction = values.Count == 0 ? null : fraction with { EnumDomain = values };
        }

        // A plan is dropped only when both its boundaries and its fraction are gone; either one
        // alone is enough to keep it.
        return boundaries.Count == 0 && fraction is null ? null : plan with { BoundaryValues = boundaries, FractionDemand = fraction };
    }

    /// <summary>
    /// Clears the reservation on <paramref name="reserved"/>'s cells that are
    /// not foreign-key bound and whose value is one of the forbidden values
    /// of <paramref name="columnIndex"/>, so the draw is not rejected as
    /// reserved by its own gate values.
    /// </summary>
    /// <remarks>
    /// A FOREIGN cell keeps its reservation - it is linked from a value the
    /// fill cannot change.
    /// </remarks>
    public bool[] Release(int columnIndex, bool[] reserved, bool[] fkBound, object?[] cells)
    {
        if (For(columnIndex) is not { } forbidden)
        {
            return reserved;
        }

        // The input array is copied, so the caller's reservation mask is left unchanged.
        bool[] released = reserved.ToArray();
        for (int row = 0; row < cells.Length; row++)
        {
            if (fkBound[row])
            {
                continue;
            }

            // A null cell is never released, so NULLs are never treated as forbidden values here.
            if (cells[row] is { } value && forbidden.Contains(value, KeyEquality))
            {
                released[row] = false;
            }
        }

        return released;
    }

    /// <summary>
    /// Gets the columns the predicate may NOT repeat: the primary-key
    /// columns, columns with a declared <c>UNIQUE</c> flag, an inferred
    /// uniqueness or an ETL KEY-NAME, and the sole column of a single-column
    /// unique index.
    /// </summary>
    private static HashSet<string> KeyColumns(TestbedTableState table)
    {
        // Names compare ignoring case, so a column listed under a different case still counts as a
        // key.
        HashSet<string> keyColumns = new(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);
        keyColumns.UnionWith(table.Columns
            .Where(c => c.Unique || c.InferredUnique || c.EtlKeyed)
            .Select(c => c.Name));
        // Only single-column unique indexes count; a composite unique index does not stop one of
        // its columns from repeating.
        keyColumns.UnionWith(table.Indexes
            .Where(i => i.IsUnique && i.Columns.Count == 1)
            .Select(i => i.Columns[0]));
        return keyColumns;
    }
}
