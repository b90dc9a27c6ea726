/*
 * Gives a primary key to tables that other tables reference through foreign keys or foreign-key
 * groups but that have no primary key. Synthesize indexes tables by name, collects the distinct
 * referenced column sets per parent table, and builds new states for parents whose PrimaryKey is
 * empty. It then swaps those states in and appends notes. One notes dictionary, keyed by table
 * name and shared by every stage, carries messages; a note is appended only if its exact text is
 * not already in that table's Diagnostics. The output keeps the input's order and count.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Synthesises a primary key for tables that are referenced by foreign keys (or foreign-key groups)
/// but lack a declared or inferable primary key.
/// </summary>
/// <remarks>
/// Synthesis only fires on tables with an empty primary key — tables that resolved a
/// key at a higher priority are left untouched and never reported as synthesized.
/// </remarks>
internal sealed class PkSynthesizer : ITableEnrichmentPass
{
    // A candidate referenced key set. FromGroup marks group-derived sets; plain FK-derived sets never carry it.
    // The flag is recorded while collecting but consumed only by ChooseColumnSet, which prefers group-derived sets.
    private readonly record struct ReferencedSet(IReadOnlyList<string> Columns, bool FromGroup);

    /// <inheritdoc />
    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs) => Synthesize(inputs.Tables);

    /// <summary>Synthesises missing primary keys for referenced parent tables.</summary>
    public IReadOnlyList<TestbedTableState> Synthesize(IReadOnlyList<TestbedTableState> tables)
    {
        // Lookups ignore case; if two tables share a name ignoring case, the first one is indexed.
        Dictionary<string, TestbedTableState> byName = IndexByName(tables);
        Dictionary<string, List<string>> extraDiagnostics = new(StringComparer.OrdinalIgnoreCase);

        Dictionary<string, List<ReferencedSet>> referenced = CollectReferencedSets(tables, byName, extraDiagnostics);
        Dictionary<string, TestbedTableState> synthesized = ComputeSynthesizedPks(referenced, byName, extraDiagnostics);

        return ApplyChanges(tables, synthesized, extraDiagnostics);
    }

    private static Dictionary<string, TestbedTableState> IndexByName(IReadOnlyList<TestbedTableState> tables)
    {
        Dictionary<string, TestbedTableState> byName = new(StringComparer.OrdinalIgnoreCase);
        foreach (TestbedTableState table in tables)
        {
            byName.TryAdd(table.Object, table);
        }

        return byName;
    }

    /// <summary>
    /// Single foreign keys become one-column sets and groups become multi-column sets, all keyed by
    /// parent name. Notes about a missing parent go to the child table, not the parent.
    /// </summary>
    private static Dictionary<string, List<ReferencedSet>> CollectReferencedSets(
        IReadOnlyList<TestbedTableState> tables,
        Dictionary<string, TestbedTableState> byName,
        Dictionary<string, List<string>> extraDiagnostics)
    {
        Dictionary<string, List<ReferencedSet>> referenced = new(StringComparer.OrdinalIgnoreCase);

        foreach (TestbedTableState table in tables)
        {
            foreach (ForeignKeyState foreignKey in table.ForeignKeys)
            {
                // A foreign key with an empty column, empty references, empty parent table or
                // empty referenced column is skipped without a note.
                if (foreignKey.References.Length == 0 || foreignKey.Column.Length == 0)
                {
                    continue;
                }

                string parentTable = foreignKey.ParentTable;
                string parentColumn = foreignKey.ReferencedColumn;
                if (parentTable.Length == 0 || parentColumn.Length == 0)
                {
                    continue;
                }

                if (!byName.ContainsKey(parentTable))
                {
                    AddNote(extraDiagnostics, table.Object,
                        $"Foreign key on '{table.Object}.{foreignKey.Column}' references parent '{parentTable}' which is not in the workspace; auto-PK skipped.");
                    continue;
                }

                Record(referenced, parentTable, [parentColumn], fromGroup: false);
            }

            foreach (ForeignKeyGroupState group in table.ForeignKeyGroups)
            {
                if (group.ParentTable.Length == 0 || group.ParentColumns.Count == 0)
                {
                    continue;
                }

                if (!byName.ContainsKey(group.ParentTable))
                {
                    AddNote(extraDiagnostics, table.Object,
                        $"Foreign key group on '{table.Object}' references parent '{group.ParentTable}' which is not in the workspace; auto-PK skipped.");
                    continue;
                }

                Record(referenced, group.ParentTable, group.ParentColumns, fromGroup: true);
            }
        }

        return referenced;
    }

    /// <summary>
    /// Runs only for parents that are referenced; a table nobody references never gets a key here,
    /// even if it has none.
    /// </summary>
    private static Dictionary<string, TestbedTableState> ComputeSynthesizedPks(
        Dictionary<string, List<ReferencedSet>> referenced,
        Dictionary<string, TestbedTableState> byName,
        Dictionary<string, List<string>> extraDiagnostics)
    {
        Dictionary<string, TestbedTableState> synthesized = new(StringComparer.OrdinalIgnoreCase);

        foreach (var (parentName, sets) in referenced)
        {
            TestbedTableState parent = byName[parentName];
            bool hasDeclaredOrInferredPrimaryKey = parent.PrimaryKey.Count > 0;
            if (hasDeclaredOrInferredPrimaryKey)
            {
                // Declared (PK 1) or FK-derived (PK 2) key wins; synthesis must not override.
                continue;
            }

            // Ambiguity is flagged whenever there is more than one distinct set, even if the group
            // preference leaves one candidate. For example, a single-FK set [id] plus a group set
            // [id, region] chooses [id, region] and still adds the note.
            IReadOnlyList<string> chosenColumns = ChooseColumnSet(sets, out bool ambiguous);
            if (ambiguous)
            {
                AddNote(extraDiagnostics, parentName,
                    $"Auto-PK on '{parentName}' had multiple differing referenced key sets; chose [{string.Join(", ", chosenColumns)}] deterministically.");
            }

            // Maps names, ignoring case, to the parent's own spelling so the key uses the declared
            // column names; if spellings collide, the first column wins.
            Dictionary<string, string> exactColumns = new(StringComparer.OrdinalIgnoreCase);
            foreach (ColumnState column in parent.Columns)
            {
                exactColumns.TryAdd(column.Name, column.Name);
            }

            List<string> chosenExact = new(chosenColumns.Count);
            foreach (string name in chosenColumns)
            {
                if (!exactColumns.TryGetValue(name, out string? exact))
                {
                    AddNote(extraDiagnostics, parentName,
                        $"Auto-PK on '{parentName}' references unknown column '{name}'; dropped.");
                    continue;
                }

                // Two referenced names that differ only in case collapse into one key column.
                if (!chosenExact.Contains(exact, StringComparer.OrdinalIgnoreCase))
                {
                    chosenExact.Add(exact);
                }
            }

            // If every chosen name is unknown, no key is made and only the unknown-column notes
            // remain.
            if (chosenExact.Count == 0)
            {
                continue;
            }

            HashSet<string> pkColumns = new(chosenExact, StringComparer.OrdinalIgnoreCase);
            // Key columns become non-nullable and lose their NullFraction; every other column is
            // kept as is.
            IReadOnlyList<ColumnState> updatedColumns = [.. parent.Columns.Select(c => pkColumns.Contains(c.Name)
                ? c with { Nullable = false, NullFraction = null }
                : c)];

            AddNote(extraDiagnostics, parentName,
                $"Synthesized surrogate primary key [{string.Join(", ", chosenExact)}] on '{parentName}' from foreign-key references (no declared or inferable primary key).");

            synthesized[parentName] = parent with
            {
                PrimaryKey = chosenExact,
                Columns = updatedColumns,
            };
        }

        return synthesized;
    }

    private static IReadOnlyList<TestbedTableState> ApplyChanges(
        IReadOnlyList<TestbedTableState> tables,
        Dictionary<string, TestbedTableState> synthesized,
        Dictionary<string, List<string>> extraDiagnostics)
    {
        return [.. tables.Select(table =>
        {
            // Because the lookup is by name, two input tables with the same name ignoring case
            // both receive the state built from the indexed one.
            TestbedTableState current = synthesized.TryGetValue(table.Object, out TestbedTableState? value) ? value : table;
            if (extraDiagnostics.TryGetValue(table.Object, out List<string>? notes))
            {
                current = AppendUnseenDiagnostics(current, notes);
            }

            return current;
        })];
    }

    /// <summary>
    /// Sets are deduplicated by ordered, case-insensitive match, so [a, b] and [b, a] stay
    /// distinct. When a group repeats a set that a single FK recorded earlier, the stored set keeps
    /// FromGroup false.
    /// </summary>
    private static void Record(
        Dictionary<string, List<ReferencedSet>> referenced,
        string parent,
        IReadOnlyList<string> columns,
        bool fromGroup)
    {
        if (!referenced.TryGetValue(parent, out List<ReferencedSet>? sets))
        {
            sets = [];
            referenced[parent] = sets;
        }

        if (!sets.Any(s => SameSequence(s.Columns, columns)))
        {
            sets.Add(new ReferencedSet([.. columns], fromGroup));
        }
    }

    /// <summary>
    /// Group-derived sets win over single-FK sets, and ties break by SequenceComparer. For example,
    /// [id] and [Code] compare "Code" with "id" ignoring case and choose [Code]. Sets is never
    /// empty here, because Record always adds a set when it creates a list, so First cannot throw.
    /// </summary>
    private static IReadOnlyList<string> ChooseColumnSet(List<ReferencedSet> sets, out bool ambiguous)
    {
        ambiguous = sets.Count > 1;
        IEnumerable<ReferencedSet> candidates = sets.Any(s => s.FromGroup)
            ? sets.Where(s => s.FromGroup)
            : sets;

        return candidates.OrderBy(s => s.Columns, SequenceComparer.Instance).First().Columns;
    }

    private static bool SameSequence(IReadOnlyList<string> a, IReadOnlyList<string> b)
    {
        if (a.Count != b.Count)
        {
            return false;
        }

        for (int i = 0; i < a.Count; i++)
        {
            if (!string.Equals(a[i], b[i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The list allows duplicate messages; two foreign keys on the same column pointing at the same
    /// missing parent give identical notes, and both are appended.
    /// </summary>
    private static void AddNote(Dictionary<string, List<string>> notes, string owner, string message)
    {
        if (!notes.TryGetValue(owner, out List<string>? list))
        {
            list = [];
            notes[owner] = list;
        }

        list.Add(message);
    }

    /// <summary>
    /// Only notes already in the table's Diagnostics are filtered out; new notes keep their order
    /// after the existing entries.
    /// </summary>
    private static TestbedTableState AppendUnseenDiagnostics(TestbedTableState table, IReadOnlyList<string> notes)
    {
        List<string> unseen = [.. notes.Where(n => !table.Diagnostics.Contains(n, StringComparer.Ordinal))];
        return unseen.Count == 0 ? table : table with { Diagnostics = [.. table.Diagnostics, .. unseen] };
    }

    // Stable, case-insensitive ordering over a candidate column set. Compares element-wise; on a common prefix, shorter sets sort first.
    private sealed class SequenceComparer : IComparer<IReadOnlyList<string>>
    {
        public static readonly SequenceComparer Instance = new();

        /// <summary>
        /// A null list sorts before a non-null one: with x null and y non-null, the result is 0 - 1
        /// = -1, and two nulls give 0.
        /// </summary>
        public int Compare(IReadOnlyList<string>? x, IReadOnlyList<string>? y)
        {
            if (x is null || y is null)
            {
                return (x is null ? 0 : 1) - (y is null ? 0 : 1);
            }

            int min = Math.Min(x.Count, y.Count);
            for (int i = 0; i < min; i++)
            {
                int cmp = string.Compare(x[i], y[i], StringComparison.OrdinalIgnoreCase);
                if (cmp != 0)
                {
                    return cmp;
                }
            }

            // After a common prefix the shorter set sorts first, so [id] comes before [id,
            // region].
            return x.Count.CompareTo(y.Count);
        }
    }
}
