using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The row byte budget of one generated table: the widths its free string columns are shortened to
/// so that a worst-case row fits the table's budget, and the warnings that sizing produced.
/// </summary>
internal sealed class RowByteBudget
{
    private readonly TestbedTableState? _table;
    private readonly IReadOnlyDictionary<string, int> _widthByColumn;

    private RowByteBudget(TestbedTableState? table, IReadOnlyDictionary<string, int> widthByColumn,
        IReadOnlyList<string> warnings)
    {
        _table = table;
        _widthByColumn = widthByColumn;
        Warnings = warnings;
    }

    /// The warnings sizing produced: a row frame that was shortened, or one that cannot be shortened enough.
    public IReadOnlyList<string> Warnings { get; }

    public static RowByteBudget Empty { get; } = new(
        null, new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase), []);

    /// The shrinkable width assigned to a string column, or null when the column keeps the width its
    /// demand derived — null for the empty instance and for every column not in the budget scope.
    public int? WidthFor(string columnName) =>
        _widthByColumn.TryGetValue(columnName, out var width) ? width : null;

    /// Reports the generated rows whose serialized bytes exceed the table's row byte budget, or null
    /// when every row fits or the table has no budget.
    public string? OverBudgetRowsWarning(IReadOnlyList<IReadOnlyList<string>> rows)
    {
        var budget = _table?.RowBudget;
        if (budget is null || budget.MaxRowBytes <= 0)
        {
            return null;
        }

        int violatingRows = 0;
        long largestRowBytes = 0;
        foreach (var row in rows)
        {
            // Rows are measured with the same per-column weights as the builder, so a value
            // emitted outside its demand width is what pushes a row over.
            var rowBytes = RowBytes(_table!.Columns, row);
            if (rowBytes > budget.MaxRowBytes)
            {
                violatingRows++;
                largestRowBytes = Math.Max(largestRowBytes, rowBytes);
            }
        }

        if (violatingRows > 0)
        {
            return $"{_table!.Object}: {Inv(violatingRows)} generated row(s) exceed the row byte budget of {Inv(budget.MaxRowBytes)} bytes " +
                   $"(the largest is {Inv(largestRowBytes)} bytes); a value written " +
                   "outside its column demand (a key, a bound column, a layout or a correlated group) was not shortened, " +
                   "so this table may fail to load.";
        }

        return null;
    }

    /// Plans a <c>RowByteBudget</c> for one generated table: identifies the free string columns it
    /// may shrink, then assigns their widths so the worst-case row frame fits the budget.
    internal sealed class Builder
    {
        private readonly TestbedTableState _table;
        private readonly IReadOnlyList<ValueDemand> _demands;
        private readonly IReadOnlyList<BranchColumnPlan> _plans;
        private readonly HashSet<string> _boundColumns;
        private readonly HashSet<string> _keyColumns;

        public Builder(TestbedTableState table, IReadOnlyList<ValueDemand> demands, IReadOnlyList<BranchColumnPlan> plans,
            IReadOnlySet<string> boundColumns)
        {
            _table = table;
            _demands = demands;
            _plans = plans;
            _boundColumns = new HashSet<string>(boundColumns, StringComparer.OrdinalIgnoreCase);
            _keyColumns = new HashSet<string>(table.PrimaryKey ?? [], StringComparer.OrdinalIgnoreCase);
            foreach (var index in table.Indexes ?? [])
            {
                _keyColumns.UnionWith(index.Columns);
            }
        }

        /// <summary>
        /// Computes the table's byte budget. A table without a budget gets the empty instance; a table
        /// whose worst-case row fits keeps every width. Otherwise the free string columns are capped at
        /// the largest common width that fits, never below their longest literal — or below one
        /// character when the literals alone do not fit — with a warning either way.
        /// </summary>
        public RowByteBudget Build()
        {
            var budgetState = _table.RowBudget;
            if (budgetState is null || budgetState.MaxRowBytes <= 0)
            {
                return Empty;
            }

            long irreducible = 0;
            var shrinkable = new List<ShrinkableColumn>();
            var literalsByColumn = LongestLiteralByColumn();
            for (int index = 0; index < _table.Columns.Count; index++)
            {
                var column = _table.Columns[index];
                var demand = _demands[index];
                // Computed columns are not generated.
                if (column.IsComputed == true)
                {
                    continue;
                }

                if (IsShrinkable(column, demand))
                {
                    var emittedWidth = EmittedCharWidth(demand);
                    // The floor is the longest boundary or enum literal, at least one character,
                    // and never above the emitted width, so a floor cannot widen a column.
                    var floor = Math.Clamp(literalsByColumn.GetValueOrDefault(index), 1, emittedWidth);
                    var bytesPerChar = ColumnByteWeights.BytesPerChar(MinedWeight(column));
                    shrinkable.Add(new(column.Name!, emittedWidth, floor, bytesPerChar));
                }
                else
                {
                    irreducible += IrreducibleBytes(column, demand);
                }
            }

            // Worst case assumes every shrinkable column is emitted at full width; e.g. 100
            // irreducible bytes plus two 256-character columns at 2 bytes each gives 1124.
            long worstCase = irreducible + shrinkable.Sum(column => (long)column.Width * column.BytesPerChar);
            var widthByColumn = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Nothing needs shortening, so no widths are recorded and no warning is produced.
            if (worstCase <= budgetState.MaxRowBytes)
            {
                return new(_table, widthByColumn, Array.Empty<string>());
            }

            // Can be negative when the irreducible columns alone exceed the budget; then even
            // one-character floors fail and the unfixable path is taken.
            long available = budgetState.MaxRowBytes - irreducible;

            // When the literal floors alone do not fit, they drop to one character each.
            IReadOnlyList<ShrinkableColumn> sized = BytesAt(shrinkable, 0) <= available
                ? shrinkable
                : shrinkable.Select(column => column with { Floor = 1 }).ToList();
            bool fits = BytesAt(sized, 0) <= available;
            // A zero water level leaves every column at its floor, which is the best that can be
            // done when nothing fits.
            int waterLevel = fits ? WaterLevel(sized, available) : 0;

            foreach (var column in sized)
            {
                // A column narrower than the water level keeps its width; only columns above it
                // are capped, and never below their floor.
                var width = Math.Max(column.Floor, waterLevel);
                // Only shortened columns enter the map, so WidthFor stays null for columns that
                // keep their demand width.
                if (width < column.Width)
                {
                    widthByColumn[column.Name] = width;
                }
            }

            var warning = fits
                ? SizedDownWarning(_table, worstCase, budgetState.MaxRowBytes, widthByColumn)
                : UnfixableWarning(_table, irreducible, budgetState.MaxRowBytes, unfixedColumns: sized.Count);
            return new(_table, widthByColumn, [warning]);
        }

        /// <summary>
        /// A column is shrinkable when it is a free variable-width string: no layout, no enum domain,
        /// no uuid or date-key hint, no partition key, not unique, not keyed and not bound.
        /// </summary>
        private bool IsShrinkable(ColumnState column, ValueDemand demand) =>
            IsVariableWidthString(column) && demand.Kind == ValueKind.String &&
            demand.StringLayout is null && (demand.EnumDomain is not { Count: > 0 }) &&
            // uuid values (36 chars, hyphenated) and date-keyed strings stay at their demand width.
            demand.SemanticHint is not ("uuid" or "date_key") &&
            !demand.IsNumericPartitionKey &&
            !demand.Unique && !demand.Keyed &&
            !_keyColumns.Contains(column.Name!) && !_boundColumns.Contains(column.Name!);

        /// One non-shrinkable column's worst-case bytes: a variable-width string at its emitted
        /// width under its mined weight, any other column at its stored size.
        private static long IrreducibleBytes(ColumnState column, ValueDemand demand) =>
            IsVariableWidthString(column)
                ? (long)EmittedCharWidth(demand) * ColumnByteWeights.BytesPerChar(MinedWeight(column))
                : StoredBytes(column);

        /// <summary>
        /// The width a column's generated value carries: a composable layout's composed width, the
        /// longest member of its enum domain, or its maximum length capped at 256 characters.
        /// </summary>
        private static int EmittedCharWidth(ValueDemand demand)
        {
            if (demand.StringLayout is { IsComposable: true } layout)
            {
                return layout.ComposedWidth;
            }

            return demand.EnumDomain is { Count: > 0 } domain
                ? domain.Max(static member => member.Length)
                : Math.Min(demand.MaxLength ?? 256, 256);
        }

        /// <summary>
        /// The longest literal each column's values are drawn from (boundary-value text and fraction
        /// enum members) — the width below which shrinking stops being value-safe.
        /// </summary>
        private Dictionary<int, int> LongestLiteralByColumn()
        {
            var literalsByColumn = new Dictionary<int, int>();
            foreach (var plan in _plans)
            {
                var literals = plan.BoundaryValues.Select(static boundary => boundary.Value).OfType<string>()
                    .Concat(plan.FractionDemand?.EnumDomain ?? Array.Empty<string>());
                foreach (var literal in literals)
                {
                    literalsByColumn[plan.ColumnIndex] = Math.Max(
                        literalsByColumn.GetValueOrDefault(plan.ColumnIndex), literal.Length);
                }
            }

            return literalsByColumn;
        }

        /// The largest cap in <c>[0, widest column]</c> at which the capped columns fit <paramref name="available"/>.
        private static int WaterLevel(IReadOnlyList<ShrinkableColumn> columns, long available)
        {
            // Binary search for the largest fitting cap; BytesAt grows with the cap, and cap 0 is
            // known to fit because the floors fit.
            int lo = 0;
            int hi = columns.Max(static column => column.Width);
            while (lo < hi)
            {
                // Rounding the midpoint up ensures lo = mid always advances, so the loop ends.
                var mid = lo + (hi - lo + 1) / 2;
                if (BytesAt(columns, mid) <= available)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid - 1;
                }
            }

            return lo;
        }

        /// <summary>
        /// Each column costs its width clamped between its floor and the cap; e.g. floor 4, width
        /// 50, cap 20 and 3 bytes per char give 60 bytes.
        /// </summary>
        private static long BytesAt(IEnumerable<ShrinkableColumn> columns, int cap) =>
            columns.Sum(column =>
                (long)Math.Max(column.Floor, Math.Min(column.Width, cap)) * column.BytesPerChar);

        private static string SizedDownWarning(TestbedTableState table, long worstCase, int limit,
            IReadOnlyDictionary<string, int> widthByColumn) =>
            $"{table.Object}: worst-case row {Inv(worstCase)} bytes exceeds the row byte budget of {Inv(limit)} " +
            $"bytes; shortened {Inv(widthByColumn.Count)} free string column(s) to at most " +
            $"{Inv(widthByColumn.Values.DefaultIfEmpty(0).Max())} character(s) to fit.";

        private static string UnfixableWarning(TestbedTableState table, long fixedBytes, int limit, int unfixedColumns) =>
            $"{table.Object}: {Inv(fixedBytes)} bytes of columns the row byte budget cannot shorten (keys, bound, " +
            $"enum, layout and fixed-width columns) leave no room under its {Inv(limit)} bytes for " +
            $"{Inv(unfixedColumns)} free string column(s) at one character each; string values cannot be shortened " +
            "enough to fit, so this table may fail to load.";

        private readonly record struct ShrinkableColumn(string Name, int Width, int Floor, int BytesPerChar);
    }

    /// Serialized byte count of one materialized data row.
    private static long RowBytes(IReadOnlyList<ColumnState> columns, IReadOnlyList<string> row)
    {
        long bytes = 0;
        // A row shorter or longer than the column list is measured only over the positions both
        // have.
        for (int index = 0; index < Math.Min(columns.Count, row.Count); index++)
        {
            bytes += CellBytes(columns[index], row[index]);
        }

        return bytes;
    }

    private static long CellBytes(ColumnState column, string? cell)
    {
        if (column.IsComputed == true)
        {
            return 0;
        }

        if (IsVariableWidthString(column))
        {
            // Measured by UTF-16 length times the mined bytes-per-character weight, matching how
            // the builder sized these columns.
            return (long)(cell?.Length ?? 0) * ColumnByteWeights.BytesPerChar(MinedWeight(column));
        }

        // Variable-width binary cells are hex text: two characters per byte.
        return column.IsBinary && column.RowByteFixed == false ? (cell?.Length ?? 0) / 2 : StoredBytes(column);
    }

    private static bool IsVariableWidthString(ColumnState column) =>
        column.IsString && !column.IsBinary && column.RowByteFixed != true;

    /// <summary>
    /// The row byte width is preferred; the key byte width is the fallback weight when no row width
    /// was mined.
    /// </summary>
    private static int? MinedWeight(ColumnState column) => column.RowByteWidth ?? column.KeyByteWidth;

    private static int StoredBytes(ColumnState column) =>
        !column.IsString || column.IsBinary
            ? ColumnByteWeights.FixedBytes(column, MinedWeight(column))
            : ColumnByteWeights.FixedStringBytes(column, column.RowByteWidth);

    /// <summary>
    /// Invariant culture keeps warning numbers free of locale group separators.
    /// </summary>
    private static string Inv(long value) => value.ToString(CultureInfo.InvariantCulture);
}
