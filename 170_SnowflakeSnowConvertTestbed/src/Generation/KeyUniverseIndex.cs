using System;
using System.Buffers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Join-equality between sibling tables, enforced by construction.
/// Every <see cref="KeyUniverseState"/> that resolves against this run's tables gets one <c>Universe</c>
/// of distinct key-class values; every member table reads only the child columns the constraint
/// actually equated, and draws them through that universe, so sibling columns share one value set.
///
/// Columns that do not resolve in the current model are simply not overlaid: no universe exists here
/// for them, so they keep whatever draw earlier stages assigned. Never guess.
/// </summary>
internal sealed class KeyUniverseIndex
{
    /// <summary>
    /// Used only as a prefix of the seed label for overlay and derived draws; changing it changes
    /// every overlaid value for a given base seed.
    /// </summary>
    private const string OverlaySeedColumn = " __key_universe__";
    private const string TokenAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    private const int DateSpanDays = 36_500;
    private static readonly DateOnly DateBase = new(2000, 1, 1);

    private readonly IReadOnlyList<Universe> _universes;
    private readonly IReadOnlyList<DerivedBinding> _derived;
    private readonly Dictionary<string, List<MemberGroup>> _groupsByTable;
    // Every column a universe or a derived binding owns a draw on, per table, whatever its kind.
    private readonly Dictionary<string, HashSet<string>> _boundByTable;
    private readonly Dictionary<string, (Universe Universe, int Slot)> _classByColumn;
    // Every fully-bound unique key a table with an exact-coverage group carries, each resolved to an
    // ordered (universe, class slot) tuple per column, in declaration order. SizeUniverses caps the
    // universes against these keys.
    private readonly List<IReadOnlyList<(Universe Universe, int Slot)>> _uniqueKeys;

    /// <summary>An index over no universes — every <see cref="GroupsFor"/> lookup comes back empty.</summary>
    public static KeyUniverseIndex Empty { get; } = new(
        Array.Empty<Universe>(),
        new Dictionary<string, TestbedTableState>(StringComparer.OrdinalIgnoreCase),
        Array.Empty<DerivedBinding>());

    private KeyUniverseIndex(
        IReadOnlyList<Universe> universes,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        IReadOnlyList<DerivedBinding> derived)
    {
        _universes = universes;
        _derived = derived;
        _groupsByTable = new Dictionary<string, List<MemberGroup>>(StringComparer.OrdinalIgnoreCase);
        _boundByTable = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        _classByColumn = new Dictionary<string, (Universe, int)>(StringComparer.OrdinalIgnoreCase);
        foreach (var binding in derived)
        {
            // A derived column is bound too, even when no universe shares it.
            if (!_boundByTable.TryGetValue(binding.Table, out var columns))
                _boundByTable[binding.Table] = columns = new(StringComparer.OrdinalIgnoreCase);
            columns.Add(binding.Column);
        }
        foreach (var universe in universes)
        {
            foreach (var group in universe.Groups)
            {
                if (!_groupsByTable.TryGetValue(group.Table, out var groups))
                    _groupsByTable[group.Table] = groups = [];

                groups.Add(group);

                if (!_boundByTable.TryGetValue(group.Table, out var columns))
                    _boundByTable[group.Table] = columns = new(StringComparer.OrdinalIgnoreCase);

                for (var slot = 0; slot < group.Columns.Count; slot++)
                {
                    columns.Add(group.Columns[slot]);
                    // TryAdd keeps the first owner, and universes arrive ordered by Id, so a
                    // column equated in two universes takes its class from the lower Id.
                    _classByColumn.TryAdd(ColumnKey(group.Table, group.Columns[slot]), (universe, group.ClassSlots[slot]));
                }
            }
        }
        _uniqueKeys = new();
        // Ordinal table order keeps _uniqueKeys, and so the capping order in SizeUniverses, the
        // same from run to run.
        foreach (var table in _groupsByTable.Keys.OrderBy(t => t, StringComparer.Ordinal))
        {
            // Only tables with an exact-coverage group contribute keys; the other members are
            // never shrunk, so their keys cannot cap a universe.
            if (!_groupsByTable[table].Any(group => group.RequiresExactCoverage))
                continue;
            if (!tablesByName.TryGetValue(table, out var tableState))
                continue;
            foreach (var key in UniqueKeysWithin(tableState, _boundByTable[table]))
                if (key.All(column => _classByColumn.ContainsKey(ColumnKey(table, column))))
                    _uniqueKeys.Add([.. key.Select(column => _classByColumn[ColumnKey(table, column)])]);
        }
    }

    /// <summary>True when no validated universe was produced — rendering pays no cost.</summary>
    public bool IsEmpty => _universes.Count == 0 && _derived.Count == 0;

    public static KeyUniverseIndex From(TestbedState state, IReadOnlyDictionary<string, TestbedTableState> tablesByName)
    {
        // Absent lists from state are treated as empty, so an older state with neither list yields
        // Empty.
        var sources = state.KeyUniverses ?? Array.Empty<KeyUniverseState>();
        var derivedKeys = state.DerivedKeys ?? Array.Empty<DerivedKeyState>();
        if (sources.Count == 0 && derivedKeys.Count == 0)
            return Empty;

        var derived = new List<DerivedBinding>(derivedKeys.Count);
        foreach (var key in derivedKeys)
        {
            // A derived key whose table or source table is not in this run's model is dropped
            // rather than guessed.
            if (!tablesByName.TryGetValue(key.Table, out var table) ||
                !tablesByName.TryGetValue(key.SourceTable, out var sourceTable))
                continue;
            var reference = table.Columns.FirstOrDefault(c => string.Equals(c.Name, key.Column, StringComparison.OrdinalIgnoreCase));
            if (reference is not null)
                derived.Add(new DerivedBinding(table.Object, reference, sourceTable.Object, key.Expression));
        }

        var universes = new List<Universe>(sources.Count);
        // Ordinal Id order fixes both the universe order and which universe wins a shared column
        // in the constructor.
        foreach (var source in sources.OrderBy(u => u.Id, StringComparer.Ordinal))
        {
            var slots = new Dictionary<string, int>(StringComparer.Ordinal);
            // A repeated class name maps to its last position.
            for (var i = 0; i < source.Classes.Count; i++)
                slots[source.Classes[i].Name] = i;

            var universe = new Universe(source);
            foreach (var member in source.Members)
            {
                if (!tablesByName.TryGetValue(member.Table, out var table))
                    continue;
                for (var index = 0; index < member.DrawGroups.Count; index++)
                {
                    // The draw-group index is kept as the group's Ordinal, which feeds its seed
                    // label; reordering DrawGroups reseeds the overlay.
                    if (!TryResolveGroup(table, member.DrawGroups[index], slots, out var columns, out var memberSlots))
                        continue;
                    universe.Groups.Add(new MemberGroup(universe, table.Object, index, columns, memberSlots, member.RequiresExactCoverage));
                }
            }
            // A universe with no resolving group is left out entirely, so its columns keep their
            // earlier draws.
            if (universe.Groups.Count > 0)
                universes.Add(universe);
        }
        return new KeyUniverseIndex(universes, tablesByName, derived);
    }

    /// <summary>Every unique key a table carries whose members are all in <paramref name="columns"/>: the declared primary key, each unique column that is not part of a composite unique key, and each unique index.</summary>
    internal static IReadOnlyList<IReadOnlyList<string>> UniqueKeysWithin(TestbedTableState table, IReadOnlySet<string> columns)
    {
        var keys = new List<IReadOnlyList<string>>();
        if (table.PrimaryKey.Count > 0)
            keys.Add(table.PrimaryKey);

        // A unique column that also belongs to a composite unique key is not a key on its own, so
        // only the composite counts.
        var compositeMembers = TableAssembler.CompositeUniqueMembers(table);
        foreach (var column in table.Columns)
        {
            if (column.Unique && !compositeMembers.Contains(column.Name))
                keys.Add([column.Name]);
        }

        foreach (var index in table.Indexes)
        {
            if (index.IsUnique && index.Columns.Count > 0)
                keys.Add(index.Columns);
        }

        // Only keys whose every column is bound are kept.
        var result = new List<IReadOnlyList<string>>();
        // A key with any unbound column is dropped, since the overlay could not control its
        // distinctness.
        result.AddRange(keys.Where(key => key.All(columns.Contains)));
        return result;
    }

    /// <summary>The tables whose columns an overlay owns in at least one universe, in table-name order.</summary>
    public IReadOnlyList<string> MemberTables()
    {
        var tables = new List<string>();
        tables.AddRange(_groupsByTable.Keys.OrderBy(t => t, StringComparer.Ordinal));
        return tables;
    }

    /// <summary>One (source table, derived table) pair per derived binding, in declaration order.</summary>
    public IReadOnlyList<(string Producer, string Consumer)> DerivedOrderingEdges()
    {
        var edges = new List<(string, string)>();
        edges.AddRange(_derived.Select(d => (d.SourceTable, d.Table)));
        return edges;
    }

    /// <summary>True when the column's values are a computed projection of the source table's — the only
    /// columns a value snapshot can carry before the source's own operators have generated it.</summary>
    public bool IsDerivedFrom(string table, IEnumerable<string> columns, string sourceTable) =>
        _derived.Any(d => string.Equals(d.Table, table, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(d.SourceTable, sourceTable, StringComparison.OrdinalIgnoreCase) &&
                          columns.Contains(d.Column, StringComparer.OrdinalIgnoreCase));

    /// <summary>The derived bindings materialized onto <paramref name="table"/>, in declaration order.</summary>
    public IReadOnlyList<DerivedBinding> DerivedFor(string table)
    {
        var derived = new List<DerivedBinding>();
        derived.AddRange(_derived.Where(d => string.Equals(d.Table, table, StringComparison.OrdinalIgnoreCase)));
        return derived;
    }

    /// <summary>Evaluates every derived binding whose source is <paramref name="table"/>, in row order,
    /// deduplicating on the rendered key text. A row whose expression cannot be evaluated — a NULL input,
    /// say — leaves the binding without a snapshot, because a partial set would not cover the source.</summary>
    public void CaptureDerivedSources(
        string table,
        Func<string, object?[]?> columnByName,
        int rowCount)
    {
        foreach (var binding in _derived)
        {
            if (!string.Equals(binding.SourceTable, table, StringComparison.OrdinalIgnoreCase))
                continue;
            var keys = new List<string>();
            var seen = new HashSet<string>(StringComparer.Ordinal);
            var complete = true;
            // The loop stops at the first row that fails to evaluate; later rows are not tried.
            for (var row = 0; row < rowCount && complete; row++)
            {
                // The row is copied into a local so the lambda reads this iteration's row.
                var rowIndex = row;
                complete = EtlKeyExpression.TryEvaluate(binding.Expression, qualified =>
                {
                    var dot = qualified.LastIndexOf('.');
                    // Only references qualified with this source table resolve; an unqualified
                    // name or one with a leading dot reads as null.
                    if (dot <= 0 || !string.Equals(qualified[..dot], table, StringComparison.OrdinalIgnoreCase))
                        return null;
                    var cells = columnByName(qualified[(dot + 1)..]);
                    // A missing column or a row beyond its cells reads as null, which makes the
                    // expression fail to evaluate.
                    return cells is null || rowIndex >= cells.Length
                        ? null
                        : ValueStringifier.Stringify(cells[rowIndex]);
                }, out var key);
                // Keys are deduplicated on rendered text, keeping first-seen row order.
                if (complete && key is not null && seen.Add(key))
                    keys.Add(key);
            }
            // A single failing row discards the whole snapshot, leaving Keys null so DrawDerived
            // writes nothing.
            binding.Keys = complete ? keys : null;
        }
    }

    /// <summary>Fills the bound column's cells with the source table's snapshot, in permuted order, and
    /// marks them bound. Only snapshot values that validate against the column's kind, fall inside its
    /// declared (not inferred) enum domain and pass its check hint survive; the rest are counted as
    /// rejected. A unique key column takes at most one row per survivor.</summary>
    public static DerivedDraw DrawDerived(
        DerivedBinding binding,
        int baseSeed,
        object?[][] cells,
        bool[][] fkBound,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount,
        bool uniqueKey)
    {
        var keys = binding.Keys;
        if (keys is null || keys.Count == 0 || !indexByName.TryGetValue(binding.Column, out var slot))
            return DerivedDraw.None;

        var reference = binding.ReferenceColumn;
        // An inferred enum is ignored; only a declared enum narrows the survivors.
        var enumDomain = reference is not null && reference.Enum is { Count: > 0 } enums && !reference.EnumInferred
            ? new HashSet<string>(enums, StringComparer.Ordinal)
            : null;
        var check = CheckHintFolder.Fold(reference.Check, reference.Name);
        var survivors = new List<string>(keys.Count);
        var rejected = 0;
        // Keeps the first rejected candidate as an example for reporting.
        string? alienSample = null;
        foreach (var candidate in keys)
        {
            if (ColumnKindValidator.TryValidate(reference, candidate, out _) &&
                (enumDomain is null || enumDomain.Contains(candidate)) &&
                CheckHintFolder.Allows(check, candidate))
                survivors.Add(candidate);
            else
            {
                rejected++;
                alienSample ??= candidate;
            }
        }
        // With no survivors nothing is written, but the rejected count and sample still come back.
        if (survivors.Count == 0)
            return new DerivedDraw(0, rejected, alienSample);

        // Seeded per table and bound column, so each derived column's order is independent of the
        // other draws.
        var rng = new Random(Seeding.SeedFor(baseSeed, binding.Table, $"{OverlaySeedColumn}derived#{binding.Column}"));
        var order = Permutation(survivors.Count, rng);
        // For a unique key, rows beyond the survivor count are left untouched and unmarked; e.g.
        // 10 rows and 4 survivors fill rows 0 to 3 only.
        var rows = uniqueKey ? Math.Min(rowCount, survivors.Count) : rowCount;
        for (var i = 0; i < rows; i++)
        {
            // The first survivors.Count rows take each survivor exactly once in permuted order;
            // later rows repeat them at random.
            cells[slot][i] = survivors[i < survivors.Count ? order[i] : rng.Next(survivors.Count)];
            fkBound[slot][i] = true;
        }
        return new DerivedDraw(survivors.Count, rejected, alienSample);
    }

    public bool IsBound(string table, string column) =>
        _boundByTable.TryGetValue(table, out var columns) && columns.Contains(column);

    public bool AnyBound(string table, IEnumerable<string> columns) =>
        _boundByTable.TryGetValue(table, out var bound) && columns.Any(bound.Contains);

    /// <summary>Sets <paramref name="mask"/> for every column of <paramref name="table"/> that a universe
    /// or a derived binding owns.</summary>
    public void MarkBound(string table, IReadOnlyDictionary<string, int> indexByName, bool[] mask)
    {
        if (!_boundByTable.TryGetValue(table, out var columns))
            return;
        foreach (var column in columns)
        {
            if (indexByName.TryGetValue(column, out var slot))
                mask[slot] = true;
        }
    }

    /// <summary>A domain value the way the overlay stores it in <paramref name="table"/>.<paramref name="column"/>
    /// — coerced to the column's universe class when one owns it, rendered as is otherwise.</summary>
    public string? RenderedInClass(string table, string column, object value) =>
        _classByColumn.TryGetValue(ColumnKey(table, column), out var slot)
            ? ValueStringifier.Stringify(Coerce(slot.Universe.State.Classes[slot.Slot], value))
            : ValueStringifier.Stringify(value);

    /// <summary>Every tuple <paramref name="table"/> draws its sibling-overlaid columns from, in
    /// declaration order; empty when no universe covers the table.</summary>
    public IReadOnlyList<MemberGroup> GroupsFor(string table) =>
        _groupsByTable.TryGetValue(table, out var groups) ? groups : [];

    /// <summary>The fewest rows an exact-coverage member of <paramref name="table"/> can hold without
    /// losing a class value; null when the table is bound by no exact group.</summary>
    public int? ExactCoverageRows(string table)
    {
        int? rows = null;
        foreach (var group in GroupsFor(table))
            if (group.RequiresExactCoverage && group.Universe.Rows > 0)
                rows = rows is { } value ? Math.Min(value, group.Universe.Rows) : group.Universe.Rows;
        return rows;
    }

    /// <summary>Decides every universe's size, repeating until no member table shrinks:
    /// 1. Each universe takes the smallest drawn count among its enabled members.
    /// 2. Each unique key whose classes are all narrower than their universes caps the universe of its
    /// widest class to that class's capacity.
    /// 3. Each member table with an exact-coverage group shrinks to the smallest such universe.</summary>
    public void SizeUniverses(
        Func<TestbedTableState, int> rowCountOf,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName)
    {
        var memberRows = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in _groupsByTable.Keys)
            memberRows[table] = tablesByName.TryGetValue(table, out var state) ? rowCountOf(state) : 0;

        var changed = true;
        // memberRows only ever falls and changed is set only on a strict decrease, so the loop
        // ends.
        while (changed)
        {
            foreach (var universe in _universes)
                universe.Rows = SmallestMemberRows(universe, memberRows);
            foreach (var key in _uniqueKeys)
                CapForDistinctKey(key);

            changed = false;
            foreach (var table in _groupsByTable.Keys)
            {
                // A table with no exact group, or already at or below the bound, is left as is.
                if (ExactCoverageRows(table) is not { } rows || memberRows[table] <= rows)
                    continue;
                memberRows[table] = rows;
                changed = true;
            }
        }
    }

    /// <param name="memberRows">Per table, the drawn count the group came from; disabled members
    /// (zero) are ignored.</param>
    private static int SmallestMemberRows(Universe universe, IReadOnlyDictionary<string, int> memberRows)
    {
        // Zero means no enabled member, and that universe then materializes no rows.
        var rows = 0;
        foreach (var group in universe.Groups)
        {
            var count = memberRows[group.Table];
            if (count <= 0)
                continue;
            rows = rows == 0 ? count : Math.Min(rows, count);
        }
        return rows;
    }

    private static void CapForDistinctKey(IReadOnlyList<(Universe Universe, int Slot)> key)
    {
        // If any class of the key can already hold the universe's rows, the key can stay distinct
        // and nothing is capped.
        if (key.Any(c => Capacity(c.Universe.State.Classes[c.Slot]) >= c.Universe.Rows))
            return;
        // When every class is narrower than its universe, the widest one is the key that can still spread.
        var (universe, slot) = key.MaxBy(c => Capacity(c.Universe.State.Classes[c.Slot]));
        // At least one row is kept even when the widest class has no capacity left.
        universe.Rows = (int)Math.Max(1L, Capacity(universe.State.Classes[slot]));
    }

    /// <summary>Builds every universe's distinct value set per class, starting from the class's own
    /// literals and the key literals of the columns it owns, then fills each class column to the
    /// universe's size. Seeded per universe and class, so materialization stands alone whatever else
    /// the pass generates in between.</summary>
    public void Materialize(int seed, IReadOnlyList<KeyLiteral> literals)
    {
        // Grouped once per owning class rather than probed per universe.
        var requested = new Dictionary<(Universe, int), List<object?>>();
        // Literals are sorted by table, column and rendered value so the values requested, and
        // hence drawn, do not depend on input order.
        foreach (var literal in literals.OrderBy(l => l.Table, StringComparer.Ordinal)
                     .ThenBy(l => l.Column, StringComparer.Ordinal)
                     .ThenBy(l => ValueStringifier.Stringify(l.Value), StringComparer.Ordinal))
        {
            // Literals for columns no universe owns are ignored here.
            if (!_classByColumn.TryGetValue(ColumnKey(literal.Table, literal.Column), out var owner))
                continue;
            if (!requested.TryGetValue(owner, out var values))
                requested[owner] = values = [];
            values.Add(literal.Value);
        }

        foreach (var universe in _universes)
        {
            // Values is rebuilt on every call, and Rows must already be set by SizeUniverses.
            universe.Values = new object?[universe.State.Classes.Count][];
            for (var cls = 0; cls < universe.State.Classes.Count; cls++)
            {
                var keyClass = universe.State.Classes[cls];
                // Seeded per universe Id and class name, so adding or removing another universe or
                // class does not move these values.
                var rng = new Random(Seeding.SeedFor(seed, universe.State.Id, keyClass.Name));
                var requestedValues = new List<object?>();
                requestedValues.AddRange((keyClass.Literals ?? Array.Empty<string>()).Cast<object?>());
                requestedValues.AddRange(requested.TryGetValue((universe, cls), out var owned) ? owned : []);
                var values = DistinctValues(keyClass, universe.Rows, requestedValues, rng);
                var column = new object?[universe.Rows];
                // With fewer distinct values than rows, e.g. 3 values over 7 rows, the column
                // cycles as v0 v1 v2 v0 v1 v2 v0; with none, it stays all null.
                for (var row = 0; row < universe.Rows && values.Count > 0; row++)
                    column[row] = values[row % values.Count];
                universe.Values[cls] = column;
            }
        }
    }

    /// <summary>Overlays one member group's sibling-shared columns with one permutation drawn from the
    /// universe's values — every column of the group advances in lockstep per row. Returns the number
    /// of rows overlaid (zero when the universe has none).</summary>
    public static int Draw(
        MemberGroup group,
        int baseSeed,
        object?[][] cells,
        bool[][] fkBound,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount)
    {
        var universe = group.Universe;
        var universeRows = universe.Rows;
        // Nothing is drawn before Materialize has run or when the universe is empty.
        if (universeRows <= 0 || universe.Values is null || rowCount <= 0)
            return 0;

        var slots = new int[group.Columns.Count];
        for (var i = 0; i < group.Columns.Count; i++)
        {
            // A group column absent from this table's layout aborts the whole group, so its
            // columns never advance out of lockstep.
            if (!indexByName.TryGetValue(group.Columns[i], out slots[i]))
                return 0;
        }

        // Seeded per table, universe and group ordinal, so two groups of one table draw
        // independent permutations.
        var rng = new Random(Seeding.SeedFor(baseSeed, group.Table, $"{OverlaySeedColumn}{universe.State.Id}#{group.Ordinal}"));
        var order = Permutation(universeRows, rng);

        for (var row = 0; row < rowCount; row++)
        {
            // The first universeRows rows each use a distinct universe row; beyond that, rows
            // repeat at random.
            var sourceRow = row < universeRows ? order[row] : rng.Next(universeRows);
            for (var i = 0; i < slots.Length; i++)
            {
                int slot = slots[i];
                // All columns of the group read the same sourceRow, which keeps each tuple aligned
                // with its siblings in other tables.
                cells[slot][row] = universe.Values[group.ClassSlots[i]][sourceRow];
                fkBound[slot][row] = true;
            }
        }
        return rowCount;
    }

    /// <summary>Distinct values <see cref="Draw"/> may use for one class: an enum's members (minus the
    /// excluded ones), an integer range's width, a boolean's two values, a date column's
    /// <see cref="DateSpanDays"/>-day span, or a fixed-width token domain, each less the excluded values.</summary>
    internal static long Capacity(KeyUniverseClassState keyClass)
    {
        var excluded = new HashSet<string>(keyClass.Excluded ?? Array.Empty<string>(), StringComparer.Ordinal);
        // An enum class's capacity is its members less the excluded ones, whatever its kind.
        if (keyClass.Enum is { Count: > 0 } names)
            return names.Count(member => !excluded.Contains(member));
        var width = keyClass.Kind switch
        {
            ValueKind.Boolean => 2L,
            ValueKind.Date => DateSpanDays,
            ValueKind.Integer => IntegerSpan(keyClass),
            _ => TokenCapacity(TokenWidth(keyClass))
        };
        // long.MaxValue stands for unbounded and is returned as is, without subtracting the
        // exclusions.
        return width == long.MaxValue ? width : Math.Max(0L, width - excluded.Count);
    }

    private static IReadOnlyList<object?> DistinctValues(
        KeyUniverseClassState keyClass,
        int rows,
        IReadOnlyList<object?> requested,
        Random rng)
    {
        // E.g. 50 rows against a boolean class give wanted 2; the rows cycle over those values in
        // Materialize.
        var wanted = (int)Math.Min(rows, Capacity(keyClass));
        var values = new List<object?>(Math.Max(wanted, requested.Count));
        // Excluded values are preloaded as seen, so neither requested nor synthesized values can
        // take them.
        var seen = new HashSet<string>(keyClass.Excluded ?? Array.Empty<string>(), StringComparer.Ordinal);
        var enumDomain = keyClass.Enum is { Count: > 0 } members ? new HashSet<string>(members, StringComparer.Ordinal) : null;

        void Add(object? candidate)
        {
            // Candidates that coerce to null, fall outside the enum, or repeat an earlier
            // rendering are dropped.
            if (candidate is not null && ValueStringifier.Stringify(candidate) is { } text &&
                (enumDomain is null || enumDomain.Contains(text)) && seen.Add(text))
                values.Add(candidate);
        }

        foreach (var candidate in requested)
            Add(Coerce(keyClass, candidate));
        // Requested values come first and are kept even when they outnumber wanted.
        var requestedCount = values.Count;

        // Enum classes extend coverage with their remaining members, never with
        // synthesized out-of-domain values.
        if (keyClass.Enum is { Count: > 0 } domain)
        {
            foreach (var member in domain)
                Add(Coerce(keyClass, member));
            // The cap never drops a requested value: it is at least requestedCount.
            var cap = Math.Max(wanted, requestedCount);
            if (values.Count > cap)
            {
                // Only the part after the requested values is shuffled, so trimming removes random
                // enum members and no requested one.
                Shuffle(values, rng, start: requestedCount);
                values.RemoveRange(cap, values.Count - cap);
            }
            Shuffle(values, rng);
            return values;
        }

        Synthesize(keyClass, wanted, values, seen, rng);
        Shuffle(values, rng);
        return values;
    }

    private static void Synthesize(KeyUniverseClassState keyClass, int need, List<object?> values, HashSet<string> seen, Random rng)
    {
        switch (keyClass.Kind)
        {
            case ValueKind.Boolean:
                foreach (var candidate in new object?[] { false, true })
                {
                    if (values.Count < need && ValueStringifier.Stringify(candidate) is { } text && seen.Add(text))
                        values.Add(candidate);
                }
                break;
            case ValueKind.Date:
                // The start is picked so a run of need days usually fits before the span end; the
                // modulo wraps any remainder back to DateBase.
                var start = rng.Next(DateSpanDays - Math.Min(need, DateSpanDays) + 1);
                for (var offset = 0; values.Count < need && offset < DateSpanDays; offset++)
                {
                    var date = DateBase.AddDays((start + offset) % DateSpanDays);
                    if (ValueStringifier.Stringify(date) is { } text && seen.Add(text))
                        values.Add(date);
                }
                break;
            case ValueKind.Integer:
                var (low, high) = IntegerBounds(keyClass);
                // An integer band that contains 1 starts there, otherwise at its low end.
                var start2 = low <= 1 && high >= 1 ? 1 : low;
                if (high - start2 + 1 - need > 0)
                    start2 += rng.NextInt64(0, Math.Min(high - start2 + 1 - need, 1_000_000) + 1);
                for (var value = start2; values.Count < need && value <= high; value++)
                {
                    if (seen.Add(value.ToString(CultureInfo.InvariantCulture)))
                        values.Add(value);
                }
                // When the band above the start runs out, continue downward from just below it.
                for (var value = start2 - 1; values.Count < need && value >= low; value--)
                {
                    if (seen.Add(value.ToString(CultureInfo.InvariantCulture)))
                        values.Add(value);
                }
                break;
            default:
                // Narrow token domains are enumerated in order; wider ones are drawn at random.
                var width = TokenWidth(keyClass);
                var capacity = TokenCapacity(width);
                // Enumeration is chosen when random draws would often collide; e.g. width 1 (36
                // tokens) and need 10 enumerates A through J, less seen values.
                if (capacity <= 4L * need)
                {
                    for (long index = 0; values.Count < need && index < capacity; index++)
                    {
                        var candidate = Token(index, width);
                        if (seen.Add(candidate))
                            values.Add(candidate);
                    }
                    break;
                }
                var buffer = new char[width];

                // The domain holds more than four times the tokens needed, so random draws
                // always find `need` distinct ones.
                while (values.Count < need)
                {
                    for (var i = 0; i < width; i++)
                        buffer[i] = TokenAlphabet[rng.Next(TokenAlphabet.Length)];
                    var candidate = new string(buffer);
                    if (seen.Add(candidate))
                        values.Add(candidate);
                }
                break;
        }
    }

    /// <summary>True when <paramref name="member"/> survives <see cref="Coerce"/> for
    /// <paramref name="keyClass"/> and <see cref="ValueStringifier"/> renders it back as exactly the
    /// same text.</summary>
    internal static bool IsLoadableMember(KeyUniverseClassState keyClass, string member) =>
        ValueStringifier.Stringify(Coerce(keyClass, member)) is { } text &&
        string.Equals(text, member, StringComparison.Ordinal);

    /// <summary>The literal as the class stores it natively: booleans survive a boolean class, date-shaped
    /// text a date class, integers inside the class band an integer class, and text no wider than the
    /// class's declared width any other class; everything else becomes null.</summary>
    private static object? Coerce(KeyUniverseClassState keyClass, object? literal)
    {
        // A literal that does not render to text becomes null for every kind.
        if (ValueStringifier.Stringify(literal) is not { } text)
            return null;
        switch (keyClass.Kind)
        {
            case ValueKind.Boolean:
                // A non-bool literal is parsed from its text; anything unparsable becomes null.
                return literal is bool flag ? flag : BooleanLiteral.TryParse(text, out var parsedFlag) ? parsedFlag : null;
            case ValueKind.Date when literal is DateOnly day:
                return day;
            case ValueKind.Date:
                // Any date-time text is accepted and truncated to its date.
                return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var stamp)
                    ? DateOnly.FromDateTime(stamp)
                    : null;
            case ValueKind.Integer:
                (var lo, var hi) = IntegerBounds(keyClass);
                // An integer outside the class band becomes null rather than being clamped.
                return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) && number >= lo && number <= hi
                    ? number
                    : null;
            default:
                // Text over the declared width becomes null; with no width declared, any length is
                // kept.
                return keyClass.MaxLength is { } max && text.Length > max ? null : text;
        }
    }

    /// <summary>The class band <see cref="Coerce"/> draws inside — the declared band, unbounded on each
    /// side that was not declared.</summary>
    private static (long Low, long High) IntegerBounds(KeyUniverseClassState keyClass) =>
        (keyClass.IntegerLow ?? long.MinValue, keyClass.IntegerHigh ?? long.MaxValue);

    private static long IntegerSpan(KeyUniverseClassState keyClass)
    {
        (var low, var high) = IntegerBounds(keyClass);
        // An inverted band holds no values.
        if (high < low)
            return 0;
        // high - low can overflow to a negative value for wide bands; that case and a full-width
        // band both report long.MaxValue.
        return high - low < long.MaxValue - 1 && high - low >= 0 ? high - low + 1 : long.MaxValue;
    }

    /// <summary>The class's declared width, clamped to 1..256; 8 when no width was declared.</summary>
    private static int TokenWidth(KeyUniverseClassState keyClass) =>
        Math.Max(1, Math.Min(keyClass.MaxLength ?? 8, 256));

    private static long TokenCapacity(int width)
    {
        long capacity = 1;
        for (var i = 0; i < width; i++)
        {
            // Stops before capacity * 36 would overflow, returning long.MaxValue as unbounded.
            if (capacity > long.MaxValue / TokenAlphabet.Length)
                return long.MaxValue;
            capacity *= TokenAlphabet.Length;
        }
        return capacity;
    }

    /// <summary>
    /// Renders index in base 36 over TokenAlphabet, most significant character first and padded
    /// with 'A'; e.g. index 37 at width 3 gives "ABB".
    /// </summary>
    private static string Token(long index, int width)
    {
        var buffer = new char[width];
        for (var i = width - 1; i >= 0; i--)
        {
            buffer[i] = TokenAlphabet[(int)(index % TokenAlphabet.Length)];
            index /= TokenAlphabet.Length;
        }
        return new string(buffer);
    }

    private static int[] Permutation(int count, Random rng)
    {
        var order = new int[count];
        for (var i = 0; i < count; i++)
            order[i] = i;
        // Fisher–Yates: every ordering of 0..count-1 is equally likely for the given generator.
        for (var i = count - 1; i > 0; i--)
        {
            var j = rng.Next(i + 1);
            (order[i], order[j]) = (order[j], order[i]);
        }
        return order;
    }

    /// <summary><see cref="Permutation"/>'s selection loop over an existing collection, swapping within
    /// <c>[start, count)</c> only — used to pick the survivors an enum class keeps when its candidate
    /// set exceeds its capacity, without reordering what precedes them.</summary>
    private static void Shuffle(List<object?> values, Random rng, int start = 0)
    {
        // The bound i > start leaves position start free to receive a swap but never chooses a
        // position below it.
        for (var i = values.Count - 1; i > start; i--)
        {
            var j = start + rng.Next(i - start + 1);
            (values[i], values[j]) = (values[j], values[i]);
        }
    }

    /// <summary>A member table's drawn subset binds into its universe only when it names exactly one class
    /// per child and every child resolves — otherwise the group is skipped.</summary>
    private static bool TryResolveGroup(
        TestbedTableState table,
        KeyUniverseDrawGroupState drawGroup,
        IReadOnlyDictionary<string, int> slotByClass,
        out List<string> columns,
        out List<int> slots)
    {
        columns = new List<string>();
        slots = new List<int>();
        // A group with no child columns, or a column count that differs from the class count,
        // cannot be paired positionally.
        if (drawGroup.ChildColumns.Count == 0 || drawGroup.ChildColumns.Count != drawGroup.ClassNames.Count)
            return false;
        for (var i = 0; i < drawGroup.ChildColumns.Count; i++)
        {
            var column = table.Columns.FirstOrDefault(c => string.Equals(c.Name, drawGroup.ChildColumns[i], StringComparison.OrdinalIgnoreCase));
            // One unresolved column or unknown class name rejects the whole group, so it is never
            // partly bound.
            if (column is null || !slotByClass.TryGetValue(drawGroup.ClassNames[i], out var slot))
                return false;
            // The model's spelling of the column name is stored, not the draw group's.
            columns.Add(column.Name);
            slots.Add(slot);
        }
        return true;
    }

    /// <summary>
    /// The unit separator keeps, e.g., table "a.b" with column "c" apart from table "a" with column
    /// "b.c".
    /// </summary>
    private static string ColumnKey(string table, string column) => $"{table}\u001f{column}";

    /// <summary>One <see cref="KeyUniverseState"/> as the index holds it: its decoded classes,
    /// the member groups every overlay pass reads, and — after
    /// materialization — the distinct values each class draws from.</summary>
    internal sealed class Universe(KeyUniverseState state)
    {
        /// <summary>
        /// Rows and Values are mutable and set per run by SizeUniverses and Materialize.
        /// </summary>
        public KeyUniverseState State { get; } = state;
        public List<MemberGroup> Groups { get; } = new();

        /// <summary>The universe's own size, decided once per run (<see cref="SizeUniverses"/>); every sibling overlay draws exactly
        /// this many distinct rows per shared column.</summary>
        public int Rows { get; set; }
        /// <summary>One distinct-value array per class column, sized <see cref="Rows"/>.</summary>
        public object?[][]? Values { get; set; }
    }

    internal sealed class DerivedBinding
    {
        /// <summary>
        /// Volatile, so a snapshot written by CaptureDerivedSources is seen by a reader on another
        /// thread.
        /// </summary>
        private volatile IReadOnlyList<string>? _keys;

        public DerivedBinding(string table, ColumnState column, string sourceTable, ExprState expression) =>
            (Table, ReferenceColumn, SourceTable, Expression) = (table, column, sourceTable, expression);

        public string Table { get; }
        /// <summary>
        /// The column's name is always taken from the bound model column.
        /// </summary>
        public string Column => ReferenceColumn.Name;
        /// <summary>The bound column itself, type, <see cref="ColumnState.Enum"/>,
        /// <see cref="ColumnState.Check"/> and all: survivors at draw time are validated against it.</summary>
        public ColumnState ReferenceColumn { get; }
        public string SourceTable { get; }
        public ExprState Expression { get; }
        /// <summary>Null until <see cref="CaptureDerivedSources"/> has captured the source snapshot, or when
        /// it could not; otherwise the distinct rendered keys, in row order.</summary>
        public IReadOnlyList<string>? Keys
        {
            get => _keys;
            set => _keys = value;
        }
    }

    /// <summary>One member table's contribution to one universe: the child columns the constraint
    /// equated and, positionally, the one class value each of them renders from.</summary>
    internal sealed record MemberGroup(
        Universe Universe,
        string Table,
        int Ordinal,
        IReadOnlyList<string> Columns,
        IReadOnlyList<int> ClassSlots,
        bool RequiresExactCoverage);
}
