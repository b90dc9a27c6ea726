using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Index-key byte weighing for the generated table's own CREATE TABLE inline indexes
/// (<c>PRIMARY KEY</c>, <c>UNIQUE</c>, <c>INDEX</c>).
///
/// A string key column weighs its key byte width per character, other fixed-width key
/// columns add a constant, and string key columns absorb the slack by sizing down. A
/// positional string-layout column inside an index key weighs its full composed width,
/// which is a fixed commitment rather than something the sizing can lower.
///
/// It sizes key columns down only. An index whose key was sized down, or could not be
/// brought under its budget, is reported through <see cref="Warnings"/>.
/// </summary>
internal sealed class IndexKeyBudget
{
    private readonly IReadOnlyDictionary<string, int> _widthByColumn;
    private readonly IReadOnlyDictionary<string, int> _layoutWidthByColumn;
    private readonly IReadOnlyDictionary<string, int> _layoutAllowanceByColumn;

    private IndexKeyBudget(
        IReadOnlyDictionary<string, int> widthByColumn,
        IReadOnlyDictionary<string, int> layoutWidthByColumn,
        IReadOnlyDictionary<string, int> layoutAllowanceByColumn,
        IReadOnlyList<string> warnings
    )
    {
        _widthByColumn = widthByColumn;
        _layoutWidthByColumn = layoutWidthByColumn;
        _layoutAllowanceByColumn = layoutAllowanceByColumn;
        Warnings = warnings;
    }

    /// <summary>
    /// Diagnostics for indexes whose worst-case key entry exceeded the applicable
    /// index-key budget.
    /// </summary>
    public IReadOnlyList<string> Warnings { get; }

    /// <summary>
    /// The string-key width cap the budget imposed on <paramref name="columnName"/>, or
    /// <c>null</c> if the column was not sized down.
    /// </summary>
    public int? KeyWidthFor(string columnName) =>
        _widthByColumn.TryGetValue(columnName, out var width) ? width : null;

    /// <summary>
    /// The composed width of <paramref name="columnName"/> when it is a positional
    /// string-layout column in a weighed index key, else <c>null</c>.
    /// </summary>
    public int? LayoutKeyWidthFor(string columnName) =>
        _layoutWidthByColumn.TryGetValue(columnName, out var width) ? width : null;

    /// <summary>
    /// This is the largest composed width a layout key column can take within its index budget. It
    /// is recorded only for unfixable indexes, and the narrowest allowance wins across indexes. It
    /// is null otherwise.
    /// </summary>
    public int? LayoutAllowanceFor(string columnName) =>
        _layoutAllowanceByColumn.TryGetValue(columnName, out var allowance) ? allowance : null;

    /// <summary>
    /// The column's <b>declared</b> string width (<c>Precision</c>) when it is positive, else
    /// <c>null</c>.
    /// </summary>
    internal static int? DeclaredWidth(ColumnState column) =>
        column.Precision is { } precision && precision > 0 ? precision : null;

    /// <summary>
    /// The column's composed width when it is a positional string-layout column, else
    /// <c>null</c>.
    /// </summary>
    internal static int? ComposedLayoutWidth(ColumnState column) =>
        ColumnDemandBuilder.EmittedStringLayout(column)?.ComposedWidth;

    /// <summary>
    /// The character width a key column is weighed at: its composed width when it is a
    /// positional string-layout column, else its declared width (8 when it has none)
    /// capped at 256.
    /// </summary>
    internal static int KeyCharWidth(ColumnState column) =>
        ComposedLayoutWidth(column) ?? Math.Min(DeclaredWidth(column) ?? 8, 256);

    /// <summary>
    /// The key character width of a string column that belongs to a <c>PRIMARY KEY</c> or
    /// index weighed under a positive index-key budget, else <c>null</c>.
    /// </summary>
    internal static int? WeighedKeyWidth(TestbedTableState table, ColumnState column)
    {
        // This mirrors the weighing done by Builder: the PRIMARY KEY uses the stricter of the two
        // budgets, and each non-projected index uses its own. A column is reported only when its
        // governing budget is positive. Binary string columns are excluded.
        var weighsUnderBudget =
            column.IsString
            && !column.IsBinary
            && table.Budget is { } budget
            && (
                (
                    Math.Min(budget.ClusteredBytes, budget.NonClusteredBytes) > 0
                    && table.PrimaryKey is { Count: > 0 } primaryKey
                    && primaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
                )
                || (
                    table.Indexes is { Count: > 0 } indexes
                    && indexes.Any(index =>
                        !index.IsProjected
                        && (
                            (index.IsClustered ? budget.ClusteredBytes : budget.NonClusteredBytes)
                            > 0
                        )
                        && index.Columns.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
                    )
                )
            );

        return weighsUnderBudget ? KeyCharWidth(column) : null;
    }

    /// <summary>
    /// The builder is meant to be used once. Its maps and warning list are handed to the result as
    /// they are, not copied.
    /// </summary>
    internal sealed class Builder
    {
        private const string UnnamedIndex = "(unnamed)";
        private const string PrimaryKeyLabel = "PRIMARY KEY";
        private const string ClusteredBudgetLabel = "clustered";
        private const string NonClusteredBudgetLabel = "nonclustered";
        private const string StrictestBudgetLabel = "strictest";
        private readonly TestbedTableState _table;
        private readonly Dictionary<string, int> _widthByColumn = new(
            StringComparer.OrdinalIgnoreCase
        );
        private readonly Dictionary<string, int> _layoutWidthByColumn = new(
            StringComparer.OrdinalIgnoreCase
        );
        private readonly Dictionary<string, int> _layoutAllowanceByColumn = new(
            StringComparer.OrdinalIgnoreCase
        );
        private readonly List<string> _warnings = [];

        public Builder(TestbedTableState table) => _table = table;

        public IndexKeyBudget Build()
        {
            var budget = _table.Budget;
            if (budget is null)
            {
                // No index-key budget: nothing to size down.
                return new IndexKeyBudget(
                    _widthByColumn,
                    _layoutWidthByColumn,
                    _layoutAllowanceByColumn,
                    _warnings
                );
            }

            // A PRIMARY KEY is weighed against the strictest budget; each index against
            // its own clustered or nonclustered budget.
            var tightestBudget = Math.Min(
                budget.ClusteredBytes,
                budget.NonClusteredBytes
            );
            var primaryKey = PrimaryKeyIndex();
            if (primaryKey is not null)
            {
                SizeDownIndex(
                    primaryKey,
                    tightestBudget,
                    StrictestBudgetLabel,
                    reportDiagnostic: !IsAlreadyReportedByAnEquallyStrictIndex(
                        primaryKey,
                        tightestBudget,
                        budget
                    )
                );
            }

            if (_table.Indexes is { Count: > 0 } indexes)
            {
                foreach (var index in _table.Indexes)
                {
                    // Projected indexes are never weighed. WeighedKeyWidth excludes them the same
                    // way, so the two stay consistent.
                    if (index.IsProjected)
                    {
                        continue;
                    }

                    var limit = index.IsClustered
                        ? budget.ClusteredBytes
                        : budget.NonClusteredBytes;
                    SizeDownIndex(
                        index,
                        limit,
                        index.IsClustered ? ClusteredBudgetLabel : NonClusteredBudgetLabel
                    );
                }
            }

            return new IndexKeyBudget(
                _widthByColumn,
                _layoutWidthByColumn,
                _layoutAllowanceByColumn,
                _warnings
            );
        }

        /// <summary>
        /// This builds a synthetic unique index from the PRIMARY KEY columns so it can be weighed
        /// exactly like an ordinary inline index.
        /// </summary>
        private IndexState? PrimaryKeyIndex() =>
            _table.PrimaryKey is { Count: > 0 } primaryKey
                ?
                new IndexState
                {
                    Columns = primaryKey,
                    Name = PrimaryKeyLabel,
                    IsUnique = true,
                }
                : null;

        private bool IsAlreadyReportedByAnEquallyStrictIndex(
            IndexState primaryKey,
            int primaryKeyLimit,
            IndexKeyByteBudgetState budget
        )
        {
            if (_table.Indexes is not { Count: > 0 } indexes)
            {
                return false;
            }

            var keyColumns = new HashSet<string>(
                primaryKey.Columns,
                StringComparer.OrdinalIgnoreCase
            );
            return indexes.Any(index =>
                !index.IsProjected
                && (
                    index.IsClustered
                        ? budget.ClusteredBytes
                        : budget.NonClusteredBytes
                ) <= primaryKeyLimit
                && index.IsUnique
                && index.Columns.Count == keyColumns.Count
                && keyColumns.SetEquals(index.Columns)
            );
        }

        /// <summary>
        /// Sizes <paramref name="index"/>'s string key columns down so its worst-case key
        /// entry fits <paramref name="limit"/>.
        /// </summary>
        private void SizeDownIndex(
            IndexState index,
            int limit,
            string budgetLabel,
            bool reportDiagnostic = true
        )
        {
            // A zero or negative limit means that budget is not applied, so the index is skipped
            // without weighing it or warning about it.
            if (limit <= 0)
            {
                return;
            }

            var stringKeys = new List<(ColumnState Column, int BytesPerChar, int Max)>();
            var layoutKeyColumns = new List<(ColumnState Column, int BytesPerChar, int Max)>();
            var fixedBytes = 0;
            foreach (var columnName in index.Columns)
            {
                // Index columns that do not match a table column are skipped, so they add no bytes
                // to the key.
                var column = _table.FindColumn(columnName);
                if (column is null)
                {
                    continue;
                }

                if (ColumnDemandBuilder.EmittedStringLayout(column) is { } layout)
                {
                    // A positional string-layout key column weighs its composed width as a
                    // fixed commitment; free string key columns absorb the slack.
                    var layoutBytesPerChar = ColumnByteWeights.BytesPerChar(column.KeyByteWidth);
                    fixedBytes += layout.ComposedWidth * layoutBytesPerChar;
                    layoutKeyColumns.Add((column, layoutBytesPerChar, layout.ComposedWidth));
                    // Every layout column in a weighed index is recorded here, even when the index
                    // turns out to fit, so LayoutKeyWidthFor reports it as soon as the index is
                    // weighed over a positive limit.
                    _layoutWidthByColumn[column.Name] = layout.ComposedWidth;
                }
                else if (column.IsString && !column.IsBinary)
                {
                    stringKeys.Add(
                        (
                            column,
                            ColumnByteWeights.BytesPerChar(column.KeyByteWidth),
                            KeyCharWidth(column)
                        )
                    );
                }
                else
                {
                    // Non-string key columns add a fixed key width.
                    fixedBytes += ColumnByteWeights.FixedBytes(column, column.KeyByteWidth);
                }
            }

            // The worst case assumes every string key is filled to its weighed width. It uses
            // KeyCharWidth, which falls back to 8 characters for undeclared columns and caps at
            // 256.
            var worstCase = fixedBytes + stringKeys.Sum(static s => s.Max * s.BytesPerChar);
            // Already within budget.
            if (worstCase <= limit)
            {
                return;
            }

            // Headroom can be zero or negative when fixed-width and layout columns alone reach the
            // limit. The 1-char floor check below then treats the index as unfixable.
            var headroom = limit - fixedBytes;
            var stringBytesOnMinimumKey = stringKeys.Sum(static s => s.BytesPerChar);
            // Two failure modes commit the string keys to a 1-char width:
            //   * no string key columns at all - sizing them down cannot lower a
            //     worst case dominated by fixed-width columns;
            //   * the string key columns' own 1-char floor already exceeds the
            //     whole budget - they cannot absorb the excess.
            if (stringKeys.Count == 0 || stringBytesOnMinimumKey > headroom)
            {
                foreach (var stringKey in stringKeys)
                {
                    var column = stringKey.Column;
                    Record(column.Name, 1);
                }

                foreach (var layoutKey in layoutKeyColumns)
                {
                    ColumnState column = layoutKey.Column;
                    var bytesPerChar = layoutKey.BytesPerChar;
                    var layoutWidth = layoutKey.Max;
                    // This is the index's fixed bytes with this layout column taken out, plus the
                    // string keys at their 1-char floor. What the limit leaves over, in
                    // characters, is the most this layout column can take without pushing the key
                    // past the limit.
                    var fixedBytesExcludingLayout =
                        fixedBytes - bytesPerChar * layoutWidth + stringBytesOnMinimumKey;
                    RecordLayoutAllowance(
                        column.Name,
                        Math.Max(0, (limit - fixedBytesExcludingLayout) / bytesPerChar)
                    );
                }
            }

            // An unfixable index returns here and adds only the unfixable warning, never the
            // sized-down warning.
            if (stringKeys.Count == 0 || stringBytesOnMinimumKey > headroom)
            {
                if (reportDiagnostic)
                {
                    _warnings.Add(
                        UnfixableWarning(
                            _table,
                            index,
                            fixedBytes,
                            layoutKeyColumns,
                            limit,
                            budgetLabel
                        )
                    );
                }

                return;
            }

            // Each string key keeps its 1-char floor and the spare bytes above those floors are
            // split evenly; integer division drops any remainder. Example: limit 900, fixed 100,
            // two keys at 2 bytes/char give headroom 800, floor 4, so perColumn is 398.
            var perColumn = (headroom - stringBytesOnMinimumKey) / stringKeys.Count;
            foreach (var stringKey in stringKeys)
            {
                var column = stringKey.Column;
                var bytesPerChar = stringKey.BytesPerChar;
                var required = stringKey.Max;
                // The 1 is the floor already paid for in stringBytesOnMinimumKey, and perColumn /
                // bytesPerChar converts the column's share of spare bytes into characters. With
                // perColumn 398 and 2 bytes/char the width is 1 + 199 = 200, and it never exceeds
                // the column's weighed width.
                var width = Math.Min(required, 1 + perColumn / bytesPerChar);
                // Only columns that actually shrink are recorded, so KeyWidthFor stays null for
                // key columns the budget left at their weighed width.
                if (width < required)
                {
                    Record(column.Name, width);
                }
            }

            if (reportDiagnostic)
            {
                _warnings.Add(SizedDownWarning(_table, index, worstCase, limit, budgetLabel));
            }
        }

        private void Record(string columnName, int width)
        {
            // A column may be sized down by more than one index; the narrowest
            // width wins.
            _widthByColumn[columnName] = _widthByColumn.TryGetValue(columnName, out var current)
                ? Math.Min(current, width)
                : width;
        }

        private void RecordLayoutAllowance(string columnName, int width)
        {
            // As with Record, the allowance is the minimum over every unfixable index that
            // contains the layout column.
            _layoutAllowanceByColumn[columnName] = _layoutAllowanceByColumn.TryGetValue(
                columnName,
                out var current
            )
                ? Math.Min(current, width)
                : width;
        }

        private static string SizedDownWarning(
            TestbedTableState table,
            IndexState index,
            int worstCase,
            int limit,
            string budgetLabel
        ) =>
            $"{table.Object}: index '{IndexLabel(index)}' worst-case key entry {Inv(worstCase)} "
            + $"bytes exceeds the {budgetLabel} index-key budget of {Inv(limit)} bytes; sized its string key "
            + "column(s) down to fit."
            + UniqueDuplicateRisk(table, index);

        private static string UnfixableWarning(
            TestbedTableState table,
            IndexState index,
            int fixedBytes,
            IReadOnlyList<(ColumnState Column, int BytesPerChar, int Max)> layoutColumns,
            int limit,
            string budgetLabel
        ) =>
            $"{table.Object}: index '{IndexLabel(index)}' has {Inv(fixedBytes)} bytes of "
            + $"{FixedKeyColumns(layoutColumns)}, at/over the {budgetLabel} index-key budget of "
            + $"{Inv(limit)} bytes; string values cannot be sized down enough to fit, "
            + "so this table may fail to load."
            + UniqueDuplicateRisk(table, index);

        private static string FixedKeyColumns(
            IReadOnlyList<(ColumnState Column, int BytesPerChar, int Max)> layoutColumns
        ) =>
            layoutColumns.Count == 0
                ? "non-string key columns"
                : "key columns that cannot be sized down (non-string columns plus the positional "
                    + $"string-layout column(s) {string.Join(", ", layoutColumns.Select(ComposedLayoutLabel))})";

        private static string ComposedLayoutLabel(
            (ColumnState Column, int BytesPerChar, int Max) layout
        ) => $"'{layout.Column.Name}' composed at {Inv(layout.Max)} character(s)";

        private static string UniqueDuplicateRisk(TestbedTableState table, IndexState index) =>
            !index.IsUnique
                ? string.Empty
                : " This is a UNIQUE index, so the narrowed key space may not hold "
                    + Inv(table.RowCount)
                    + " distinct row(s) (possible duplicate-key load failure).";

        private static string IndexLabel(IndexState index) => index.Name ?? UnnamedIndex;

        private static string Inv(int value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
