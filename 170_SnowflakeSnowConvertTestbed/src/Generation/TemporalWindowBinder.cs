using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Clamps child date columns into an anchoring pair's <b>per-parent</b> window: each child-table
/// row whose link tuple matches a parent row takes that parent's <c>from</c> and <c>to</c> values,
/// so a pair authored per parent — a lease's own commencement and expiration — bounds that
/// parent's children instead of a window chosen independently per child row.
///
/// Each child row needs <i>its parent's</i> window, and neighbouring child rows belong to different
/// parents. So the parent side is streamed once into a link-key → windows map when the
/// parent is generated, and the clamp draws each child date from its own parent's entry.
///
/// A binding that cannot be resolved, or whose parent yields no window, is reported as a
/// diagnostic rather than dropped silently.
///
/// Parent rows whose window is inverted (<c>from</c> after <c>to</c>) have their two values swapped,
/// so the indexed span is the declared range.
/// </summary>
internal sealed class TemporalWindowBinder
{
    private readonly List<TemporalWindowPlan> _plans = new();
    private readonly List<string> _diagnostics = new();

    // Per binding -> parent link key -> (fromDay, toDay) windows, one per matching parent row.
    private readonly Dictionary<string, System.Collections.Concurrent.ConcurrentDictionary<string, List<(int From, int To)>>> _windowIndex =
        new(StringComparer.Ordinal);

    public TemporalWindowBinder(IReadOnlyList<TemporalWindowBindingState> bindings, IReadOnlyDictionary<string, TestbedTableState> tablesByName, int runSeed)
    {
        foreach (var binding in bindings)
        {
            if (TryResolve(binding, tablesByName, runSeed, out var plan, out var diagnostic))
            {
                _plans.Add(plan!);
                // Each resolved binding gets an empty per-key map up front, so IndexParent and
                // ClampChild can index _windowIndex by binding id without checking for it.
                _windowIndex[plan!.BindingId] = new(StringComparer.Ordinal);
            }
            else if (diagnostic is not null)
            {
                _diagnostics.Add(diagnostic);
            }
        }
    }

    public IReadOnlyList<string> Diagnostics => _diagnostics;

    /// <summary>
    /// Records one index entry per parent row that passes the binding's filters, has a link key
    /// and yields a parseable window. A binding that indexed no window is reported.
    /// </summary>
    /// <remarks>
    /// Inverted parent windows are normalised here, so the index and the parent's own cells
    /// hold the same span.
    /// </remarks>
    public void IndexParent(
        TestbedTableState table,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount)
    {
        foreach (var plan in _plans)
        {
            if (!string.Equals(plan.ParentTable, table.Object, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            if (!indexByName.TryGetValue(plan.ParentFromColumn, out var fromIdx) ||
                !indexByName.TryGetValue(plan.ParentToColumn, out var toIdx))
            {
                continue;
            }

            var windowsByKey = _windowIndex[plan.BindingId];
            var indexed = 0;
            for (var r = 0; r < rowCount; r++)
            {
                if (!TryReadWindow(plan, cells, indexByName, r, fromIdx, toIdx,
                        out var key, out var dayFrom, out var dayTo))
                {
                    continue;
                }
                // Normalisation runs before indexing, so a parent row's cells and its index entry
                // hold the same ordered span; Min and Max keep the entry ordered even if the row
                // was read before the swap.
                NormalizeIfInverted(plan, cells, r, fromIdx, toIdx, dayFrom, dayTo);
                windowsByKey
                    .GetOrAdd(key!, _ => new())
                    .Add((Math.Min(dayFrom, dayTo), Math.Max(dayFrom, dayTo)));
                indexed++;
            }

            // A binding whose parent yields no window still resolves, so it is reported here
            // rather than at construction; its children will all keep their own dates.
            if (indexed == 0)
            {
                var filterText = plan.ParentFilters.Count == 0
                    ? "none declared"
                    : string.Join(", ", plan.ParentFilters.Select(f => $"{f.Column}='{f.Value}'"));
                _diagnostics.Add(
                    $"temporal_window_bindings: binding '{plan.BindingId}' indexed 0 windows from parent " +
                    $"'{plan.ParentTable}' (filters [{filterText}] excluded every row — compare each literal against " +
                    "the form that column emits — or window endpoints were null/unparseable) — matching child dates will not be clamped.");
            }
        }
    }

    /// <summary>
    /// Swaps a parent row's window endpoints when <c>from</c> lies after <c>to</c>.
    /// </summary>
    private static void NormalizeIfInverted(TemporalWindowPlan plan, object[][] cells, int rowIndex, int fromIdx, int toIdx, int dayFrom, int dayTo)
    {
        if (dayFrom <= dayTo)
        {
            return;
        }
        // Each endpoint is re-encoded in its own column's encoding, since a date column and an
        // integer column can form one window.
        cells[fromIdx][rowIndex] = Encode(dayTo, plan.ParentFromEncoding);
        cells[toIdx][rowIndex] = Encode(dayFrom, plan.ParentToEncoding);
    }

    /// <summary>
    /// Swaps the endpoints of every inverted <c>[from, to]</c> window on the parent table's rows
    /// that pass a binding's filters and have a link key.
    /// </summary>
    public void NormalizeParent(
        TestbedTableState table,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount)
    {
        foreach (var (plan, fromIdx, toIdx) in ParentPlans(table, indexByName))
        {
            for (var r = 0; r < rowCount; r++)
            {
                if (!TryReadWindow(plan, cells, indexByName, r, fromIdx, toIdx, out _, out var dayFrom, out var dayTo))
                {
                    continue;
                }
                NormalizeIfInverted(plan, cells, r, fromIdx, toIdx, dayFrom, dayTo);
            }
        }
    }

    /// <summary>
    /// True when a parent row's window, for any binding on this table, is inverted
    /// (<c>from_day &gt; to_day</c>).
    /// </summary>
    public bool HasInvertedParentWindow(
        TestbedTableState table,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rowIndex)
    {
        // Only rows that pass the binding's filters and have a link key count; a row with an
        // unreadable endpoint is never reported as inverted.
        return ParentPlans(table, indexByName).Any(pair =>
            TryReadWindow(pair.Plan, cells, indexByName, rowIndex, pair.FromIdx, pair.ToIdx, out _, out var dayFrom, out var dayTo)
            && dayFrom > dayTo);
    }

    /// <summary>
    /// Yields only the bindings whose parent is this table and whose from and to columns were both
    /// generated; the table name is matched case-insensitively.
    /// </summary>
    private IEnumerable<(TemporalWindowPlan Plan, int FromIdx, int ToIdx)> ParentPlans(
        TestbedTableState table, IReadOnlyDictionary<string, int> indexByName)
    {
        foreach (var plan in _plans)
        {
            if (!string.Equals(plan.ParentTable, table.Object, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            if (!indexByName.TryGetValue(plan.ParentFromColumn, out var fromIdx) ||
                !indexByName.TryGetValue(plan.ParentToColumn, out var toIdx))
            {
                continue;
            }
            yield return (plan, fromIdx, toIdx);
        }
    }

    private static bool TryReadWindow(
        TemporalWindowPlan plan, object[][] cells, IReadOnlyDictionary<string, int> indexByName,
        int rowIndex, int fromIdx, int toIdx, out string? key, out int dayFrom, out int dayTo)
    {
        key = null;
        dayFrom = 0;
        dayTo = 0;
        // A row yields no window when a filter fails, a key column is null or either endpoint
        // cannot be decoded; key is only assigned once the filters pass, so callers see null for
        // every failed row.
        return FiltersPass(plan, cells, indexByName, rowIndex)
            && (key = LinkKey.Build(plan.ParentKeyColumns, plan.ParentKeyColumns, cells, indexByName, rowIndex)) is not null
            && TryDecodeDay(cells[fromIdx][rowIndex], plan.ParentFromEncoding, out dayFrom)
            && TryDecodeDay(cells[toIdx][rowIndex], plan.ParentToEncoding, out dayTo);
    }

    /// <summary>
    /// Redraws a child table's date column inside a window of its matching parent row. Rows whose
    /// date is null, foreign-key bound or branch bound, or whose link key matches no indexed
    /// parent, keep their value.
    /// </summary>
    public void ClampChild(
        TestbedTableState table,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount,
        bool[][] fkBound,
        bool[][] branchBound)
    {
        foreach (var plan in _plans)
        {
            if (!string.Equals(plan.ChildTable, table.Object, StringComparison.OrdinalIgnoreCase)
                || !indexByName.TryGetValue(plan.ChildDateColumn, out var childDateIdx))
            {
                continue;
            }

            var childFkBound = fkBound[childDateIdx];
            var childBranchBound = branchBound[childDateIdx];
            var windows = _windowIndex[plan.BindingId];
            for (var r = 0; r < rowCount; r++)
            {
                // Foreign-key bound and branch-bound cells belong to other mechanisms, and null
                // dates stay null, so only free, non-null dates are redrawn.
                if (childFkBound[r] || childBranchBound[r] || cells[childDateIdx][r] is null)
                {
                    continue;
                }
                var key = LinkKey.Build(plan.ChildKeyColumns, plan.ParentKeyColumns, cells, indexByName, r);
                // A child whose key has no indexed parent keeps its generated date; this includes
                // every child when the parent indexed no windows, which IndexParent has already
                // reported.
                if (key is null
                    || !windows.TryGetValue(key, out var options)
                    || options.Count == 0)
                {
                    continue;
                }
                // The chooser is derived from the binding seed, the link key and the row index
                // only, so the same run seed always produces the same clamped dates; the
                // multiplier spreads neighbouring rows of one parent apart.
                var chooser = (uint)(Seeding.HashLinkKey(plan.BindingSeed, key) ^ unchecked(r * (int)0x9e3779b1));
                var window = options[(int)(chooser % (uint)options.Count)];
                var span = window.To - window.From;
                // The low part of the chooser picks among the parent's windows and the quotient
                // picks the day, so the two choices do not repeat together; for example, window
                // [100, 104] has span 4 and yields a day from 100 to 104 inclusive, while a
                // one-day window always yields its start.
                var day = span <= 0 ? window.From : window.From + (int)(chooser / (uint)options.Count % (uint)(span + 1));
                cells[childDateIdx][r] = Encode(day, plan.ChildDateEncoding);
            }
        }
    }

    private static bool FiltersPass(
        TemporalWindowPlan plan, object[][] cells, IReadOnlyDictionary<string, int> indexByName, int r)
    {
        foreach (var filter in plan.ParentFilters)
        {
            // A filter column missing from the generated table excludes the row, so such a binding
            // indexes no window rather than matching every parent.
            if (!indexByName.TryGetValue(filter.Column, out var filterIdx))
            {
                return false;
            }
            var cell = ValueStringifier.Stringify(cells[filterIdx][r]);
            // A null cell never matches a filter, and the comparison uses the column's classified
            // kind, so literals must match the form the column emits.
            if (cell is null || !filter.Kind.ValuesEqual(cell, filter.Value))
            {
                return false;
            }
        }
        return true;
    }

    private static bool TryResolve(
        TemporalWindowBindingState binding,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        int runSeed,
        out TemporalWindowPlan? plan,
        out string? diagnostic)
    {
        plan = null;
        diagnostic = null;
        var bindingId = binding.BindingId;

        if (!tablesByName.TryGetValue(binding.ChildTable, out var childTable))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — child table '{binding.ChildTable}' not found.";
            return false;
        }
        if (!tablesByName.TryGetValue(binding.ParentTable, out var parentTable))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — parent table '{binding.ParentTable}' not found.";
            return false;
        }
        var childDateColumn = childTable.FindColumn(binding.ChildDateColumn);
        if (childDateColumn is null || !TryEncoding(childDateColumn, out var childDateEncoding))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — child_date_column '{binding.ChildDateColumn}' is missing or not date/integer-typed.";
            return false;
        }
        var parentFromColumn = parentTable.FindColumn(binding.ParentFromColumn);
        if (parentFromColumn is null || !TryEncoding(parentFromColumn, out var parentFromEncoding))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — parent_from_column '{binding.ParentFromColumn}' is missing or not date/integer-typed.";
            return false;
        }
        var parentToColumn = parentTable.FindColumn(binding.ParentToColumn);
        if (parentToColumn is null || !TryEncoding(parentToColumn, out var parentToEncoding))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — parent_to_column '{binding.ParentToColumn}' is missing or not date/integer-typed.";
            return false;
        }
        // Key arity must match, since child and parent keys are built column by column and
        // compared as one tuple.
        if (binding.ChildKeyColumns.Count == 0 || binding.ChildKeyColumns.Count != binding.ParentKeyColumns.Count)
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — child/parent key columns are empty or have mismatched arity.";
            return false;
        }
        if (!AllResolve(childTable, binding.ChildKeyColumns) || !AllResolve(parentTable, binding.ParentKeyColumns))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — a child or parent key column no longer resolves.";
            return false;
        }
        var parentFilters = new List<TemporalWindowFilter>(binding.ParentFilters.Count);
        foreach (var filter in binding.ParentFilters)
        {
            var filterColumn = parentTable.FindColumn(filter.Column);
            if (filterColumn is null)
            {
                diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — filter column '{filter.Column}' not found on parent.";
                return false;
            }
            parentFilters.Add(new TemporalWindowFilter(filter.Column, filter.Value,
                ColumnDemandBuilder.Classify(filterColumn)));
        }
        // Binding without a foreign key edge on the same key columns is refused, so a child's key
        // can only match a parent that the generated data links it to.
        if (!childTable.HasForeignKeyEdgeOnKeys(binding.ParentTable, binding.ChildKeyColumns, binding.ParentKeyColumns))
        {
            diagnostic = $"temporal_window_bindings: dropped '{bindingId}' — no foreign key edge from " +
                         $"'{binding.ChildTable}' to '{binding.ParentTable}' on the declared key columns.";
            return false;
        }

        plan = new TemporalWindowPlan(
            binding.BindingId, binding.ChildTable, binding.ParentTable,
            binding.ChildDateColumn, childDateEncoding,
            binding.ParentFromColumn, parentFromEncoding,
            binding.ParentToColumn, parentToEncoding,
            binding.ChildKeyColumns.ToArray(), binding.ParentKeyColumns.ToArray(),
            parentFilters, Seeding.FoldGroupSeed(runSeed, binding.BindingId));
        return true;
    }

    private static bool TryEncoding(ColumnState column, out DateEncoding encoding)
    {
        encoding = DateEncoding.Date;
        // Datetime and time columns are refused before the date and integer checks, so a column
        // that reports more than one type is never treated as a plain day.
        if (column.IsDatetime || column.IsTime)
        {
            return false;
        }
        if (column.IsDate)
        {
            encoding = DateEncoding.Date;
            return true;
        }
        if (column.IsInteger)
        {
            encoding = DateEncoding.YyyyMmddInt;
            return true;
        }
        return false;
    }

    private static bool TryDecodeDay(object? cell, DateEncoding encoding, out int day)
    {
        day = 0;
        switch (encoding)
        {
            case DateEncoding.Date when cell is DateOnly date:
                day = date.DayNumber;
                return true;
            // Integer date columns hold yyyyMMdd codes, so 20240315 splits into year 2024, month 3
            // and day 15.
            case DateEncoding.YyyyMmddInt when cell is long code:
                var year = (int)(code / 10000);
                var month = (int)(code / 100 % 100);
                var dayOfMonth = (int)(code % 100);
                // The ranges are checked first so that plain values, such as small integers, are
                // rejected without throwing; the catch still covers days the month lacks, such as
                // 20230231.
                if (year is < 1 or > 9999 || month is < 1 or > 12 || dayOfMonth is < 1 or > 31)
                {
                    return false;
                }
                try
                {
                    day = new DateOnly(year, month, dayOfMonth).DayNumber;
                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Re-encodes a day number in the given <see cref="DateEncoding"/>: a <see cref="DateOnly"/>
    /// for date columns, otherwise a <c>yyyyMMdd</c> <see cref="long"/>.
    /// </summary>
    private static object Encode(int day, DateEncoding encoding)
    {
        var date = DateOnly.FromDayNumber(day);
        return encoding switch
        {
            DateEncoding.Date => date,
            _ => date.Year * 10000L + date.Month * 100L + date.Day,
        };
    }

    private static bool AllResolve(TestbedTableState table, IReadOnlyList<string> columns)
    {
        foreach (var column in columns)
        {
            if (table.FindColumn(column) is null)
            {
                return false;
            }
        }
        return true;
    }
}

internal readonly record struct TemporalWindowFilter(string Column, string Value, ValueKind Kind);
