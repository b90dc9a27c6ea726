using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Removes what a computed column would give a generated database, which is a wrong answer rather
/// than no answer, because nothing refuses what it generates and the checker grades the rest.
///
/// A value the database computes cannot be drawn to match another one, so every place the generated
/// database would depend on it is taken out of the model: the column itself, every key (own or parent)
/// that draws it, and every index and merge-key correlation holding it.
/// </summary>
internal sealed class ComputedColumnExclusion
{
    private readonly ComputedColumnValues _values = new();

    /// <summary>
    /// Strips the computed columns out of the state, and the edges that depended on them.
    ///
    /// A key or join onto a computed column whose value can be evaluated is kept; one that cannot be
    /// honoured is removed or left unaligned and reported. A join whose own side is computed and
    /// evaluable is reversed onto its target table.
    /// </summary>
    public Excluded Apply(TestbedState state)
    {
        var computedByTable = new Dictionary<string, TableComputedColumns>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in state.Tables)
        {
            var computed = Computed(table);
            if (computed is not null)
            {
                // Later tables override earlier ones whose names match apart from case, since
                // lookups ignore case throughout.
                computedByTable[table.Object] = computed;
            }
        }

        // No table has a computed column, so the state is returned as it was and nothing is
        // reported.
        if (computedByTable.Count == 0)
        {
            return new Excluded(state, []);
        }

        var edges = new List<UnhonouredEdge>();
        var reversed = new ReversedJoins();
        var context = new PruningContext(
            computedByTable,
            TableIndex.ByName(state.Tables),
            new ForeignKeyReach(state.Tables),
            edges,
            reversed);
        // Every table is pruned to an array before any reversed join is added, so each reversal
        // lands on the pruned target and none is lost to a table not yet filtered.
        var tables = state.Tables
            .Select(table => new TablePruning(table, context).Prune())
            .ToArray()
            .Select(reversed.AddTo)
            .ToArray();

        return new Excluded(state with { Tables = tables }, edges);
    }

    private TableComputedColumns? Computed(TestbedTableState table)
    {
        // A column whose IsComputed is unset counts as not computed.
        var computed = table.Columns.Where(c => c.IsComputed.GetValueOrDefault()).ToList();
        if (computed.Count == 0)
        {
            return null;
        }

        var names = new HashSet<string>(computed.Select(c => c.Name), StringComparer.OrdinalIgnoreCase);
        return new TableComputedColumns(
            names,
            computed,
            [.. computed.Where(column => _values.IsEvaluable(table, column))]);
    }

    /// <summary>
    /// The computed columns of one table, gathered once per table because three rules ask the same
    /// question.
    /// </summary>
    /// <remarks>
    /// `Evaluated` is the subset whose value can be evaluated (ComputedColumnValues), so the rules stop
    /// treating every computed column the same.
    /// </remarks>
    private sealed record TableComputedColumns(
        HashSet<string> Names,
        IReadOnlyList<ColumnState> Columns,
        IReadOnlyList<ColumnState> Evaluated)
    {
        /// <summary>
        /// Whether the column's value can be evaluated.
        /// </summary>
        public bool IsEvaluated(string column) =>
            Evaluated.Any(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The correlations, foreign keys and key groups reversed onto each table, grouped by that table
    /// and added once every table has been pruned.
    /// </summary>
    private sealed class ReversedJoins
    {
        private readonly Dictionary<string, List<MergeKeyCorrelationState>> _correlations
            = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<ForeignKeyState>> _keys
            = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<ForeignKeyGroupState>> _keyGroups
            = new(StringComparer.OrdinalIgnoreCase);

        public void Add(string table, MergeKeyCorrelationState correlation) =>
            Bucket(_correlations, table).Add(correlation);

        public void Add(string table, ForeignKeyState key) => Bucket(_keys, table).Add(key);

        public void Add(string table, ForeignKeyGroupState group) => Bucket(_keyGroups, table).Add(group);

        /// <summary>
        /// Reversed entries go after the table's own entries and are never merged with them or
        /// deduplicated.
        /// </summary>
        public TestbedTableState AddTo(TestbedTableState table)
        {
            var hasCorrelations = _correlations.TryGetValue(table.Object, out var correlations);
            var hasKeys = _keys.TryGetValue(table.Object, out var keys);
            var hasGroups = _keyGroups.TryGetValue(table.Object, out var groups);
            // A table with nothing filed under it is returned as the same object.
            if (!hasCorrelations && !hasKeys && !hasGroups)
            {
                return table;
            }

            var result = table with
            {
                MergeKeyCorrelations = [.. table.MergeKeyCorrelations, .. correlations ?? []],
                ForeignKeys = [.. table.ForeignKeys, .. keys ?? []],
                ForeignKeyGroups = [.. table.ForeignKeyGroups, .. groups ?? []],
            };
            return result;
        }

        private static List<T> Bucket<T>(Dictionary<string, List<T>> buckets, string table)
        {
            if (!buckets.TryGetValue(table, out var bucket))
            {
                bucket = [];
                buckets[table] = bucket;
            }

            return bucket;
        }
    }

    /// <summary>What one table loses, and why - the warning the report names.</summary>
    internal sealed record UnhonouredEdge(string ChildTable, string Warning);

    internal sealed record Excluded(TestbedState State, IReadOnlyList<UnhonouredEdge> UnhonouredEdges);

    private static string ChildComputedWarning(string edge, string table, string column) =>
        $"Foreign key {edge} is not generated: '{table}.{column}' is computed, so the database derives its value and " +
        "no draw can match it to a parent row.";

    private static string ParentComputedWarning(string edge, string parentColumn) =>
        $"Foreign key {edge} is not generated: its parent column '{parentColumn}' is computed, so no parent value is " +
        "drawn to match; the generated rows may not satisfy this constraint on load.";

    private static string UnevaluatedJoinWarning(string edge, string computedColumn) =>
        $"Join {edge} is not aligned: '{computedColumn}' is computed and the engine gave it no value tree generate can " +
        "evaluate (computed_value), so no generated value is known to match it.";

    private static string CycleJoinWarning(string edge, string computedColumn) =>
        $"Join {edge} is not aligned: '{computedColumn}' is computed, so the other side would have to draw its values, " +
        "and that side's key would then depend on a table whose foreign keys already lead to it.";

    private static string BothComputedJoinWarning(string edge, string computedColumn) =>
        $"Join {edge} is not aligned: '{computedColumn}' is computed and so is the column it joins, so neither side can " +
        "draw the other's values.";

    /// <summary>
    /// What every table's pruning shares: the computed columns by table, the tables by name, the
    /// foreign-key reach, the reported edges and the reversed joins.
    /// </summary>
    private sealed record PruningContext(
        IReadOnlyDictionary<string, TableComputedColumns> ComputedByTable,
        IReadOnlyDictionary<string, TestbedTableState> TablesByName,
        ForeignKeyReach Reach,
        List<UnhonouredEdge> Edges,
        ReversedJoins Reversed);

    private sealed class ForeignKeyReach
    {
        private readonly ILookup<string, string> _parents;
        private readonly List<(string Child, string Parent)> _added = [];

        public ForeignKeyReach(IEnumerable<TestbedTableState> tables)
        {
            // Declared keys and grouped keys alike: a grouped key is an equally real edge.
            _parents = tables
                .SelectMany(table =>
                    table.ForeignKeys.Select(fk => (Child: table.Object, Parent: fk.ParentTable))
                        .Concat(table.ForeignKeyGroups.Select(group => (Child: table.Object, Parent: group.ParentTable))))
                .ToLookup(edge => edge.Child, edge => edge.Parent, StringComparer.OrdinalIgnoreCase);
        }

        public void Add(string child, string parent) => _added.Add((child, parent));

        public bool Reaches(string from, string to)
        {
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Depth-first walk up foreign-key parents, true when `to` is `from` itself or any
            // ancestor of it. Each table is pushed at most once, so a cycle among the keys still
            // ends.
            var pending = new Stack<string>([from]);
            while (pending.TryPop(out var current))
            {
                if (string.Equals(current, to, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                foreach (var parent in _parents[current].Concat(_added
                    .Where(edge => string.Equals(edge.Child, current, StringComparison.OrdinalIgnoreCase))
                    .Select(edge => edge.Parent)))
                {
                    if (visited.Add(parent))
                    {
                        pending.Push(parent);
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// One table, minus whatever a computed column of its makes unhonourable.
    /// </summary>
    private sealed class TablePruning(TestbedTableState table, PruningContext context)
    {
        private readonly TableComputedColumns? _own = context.ComputedByTable.GetValueOrDefault(table.Object);

        public TestbedTableState Prune()
        {
            var foreignKeys = table.ForeignKeys.Where(KeepsForeignKey).ToList();
            var keyGroups = table.ForeignKeyGroups.Where(KeepsGroup).ToList();
            var correlations = table.MergeKeyCorrelations.Where(KeepsCorrelation).ToList();

            var droppedKeys = foreignKeys.Count != table.ForeignKeys.Count ||
                              keyGroups.Count != table.ForeignKeyGroups.Count ||
                              correlations.Count != table.MergeKeyCorrelations.Count;

            // Without computed columns or dropped edges the table is returned as it is. Only this
            // one object is shared with the input.
            if (_own is null && !droppedKeys)
            {
                return table;
            }

            // Edges are filtered on the unpruned table, so a reversed join that names one of this
            // table's computed columns gets its edge decided before that column is removed.
            var pruned = !droppedKeys
                ? table
                : table with
                {
                    ForeignKeys = foreignKeys,
                    ForeignKeyGroups = keyGroups,
                    MergeKeyCorrelations = correlations,
                };
            return _own is null ? pruned : WithoutOwnComputed(pruned, _own);
        }

        private static TestbedTableState WithoutOwnComputed(TestbedTableState table, TableComputedColumns own) =>
            table with
            {
                Columns = table.Columns.Where(c => !own.Names.Contains(c.Name)).ToList(),
                PrimaryKey = table.PrimaryKey.Where(column => !own.Names.Contains(column)).ToList(),
                Indexes = table.Indexes
                    .Select(index => index with
                    {
                        Columns = index.Columns.Where(c => !own.Names.Contains(c)).ToList(),
                    })
                    .Where(index => index.Columns.Count > 0)
                    .ToList(),
                ComputedColumns = own.Columns,
            };

        /// <summary>
        /// Each of these helpers returns false for a table with no computed columns, so those
        /// tables keep every edge on this side.
        /// </summary>
        private bool IsOwnComputed(string column) => _own?.Names.Contains(column) == true;
        private bool IsOwnEvaluated(string column) => _own?.IsEvaluated(column) == true;

        private bool IsParentComputed(string parentTable, string column) =>
            context.ComputedByTable.TryGetValue(parentTable, out var tableParentComputedNames) &&
            tableParentComputedNames.Names.Contains(column);
        private bool IsParentEvaluated(string parentTable, string column) =>
            context.ComputedByTable.TryGetValue(parentTable, out var tableParentComputedNames) &&
            tableParentComputedNames.IsEvaluated(column);

        /// <summary>Keeps a declared key unless a computed column keeps it from being honoured.</summary>
        private bool KeepsForeignKey(ForeignKeyState fk)
        {
            var edge = $"'{table.Object}.{fk.Column}' -> '{fk.References}'";
            // A child column that the database computes can never be drawn to equal a parent
            // value, even one that can be evaluated, so the key is always dropped.
            if (IsOwnComputed(fk.Column))
            {
                Report(ChildComputedWarning(edge, table.Object, fk.Column));
                return false;
            }

            // A computed parent column is kept only when its value can be evaluated.
            if (IsParentComputed(fk.ParentTable, fk.ReferencedColumn) &&
                !IsParentEvaluated(fk.ParentTable, fk.ReferencedColumn))
            {
                Report(ParentComputedWarning(edge, fk.References));
                return false;
            }

            return true;
        }

        private bool KeepsGroup(ForeignKeyGroupState group)
        {
            // The edge text is only for the report. A group with no constraint name shows as
            // "(unnamed)".
            var edge =
                $"{group.ConstraintName ?? "(unnamed)"} " +
                $"'{table.Object}({string.Join(", ", group.ChildColumns)})' " +
                $"-> '{group.ParentTable}({string.Join(", ", group.ParentColumns)})'";

            // One computed child column sinks the whole group, and only the first one found is
            // named in the report.
            var childComputed = group.ChildColumns.FirstOrDefault(IsOwnComputed);
            if (childComputed is not null)
            {
                Report(ChildComputedWarning(edge, table.Object, childComputed));
                return false;
            }

            // The same gate, column by column - keep when the parent value can be evaluated.
            var parentComputed = group.ParentColumns.FirstOrDefault(p =>
                IsParentComputed(group.ParentTable, p) && !IsParentEvaluated(group.ParentTable, p));
            if (parentComputed is not null)
            {
                Report(ParentComputedWarning(edge, $"{group.ParentTable}.{parentComputed}"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a join, or removes it by reversing it onto its target when its own computed side can
        /// be evaluated and the reversal closes no foreign-key cycle.
        /// </summary>
        private bool KeepsCorrelation(MergeKeyCorrelationState correlation)
        {
            var ownComputed = correlation.ChildColumns.Where(IsOwnComputed).ToList();
            var parentComputed = correlation.ParentColumns
                .Where(parent => IsParentComputed(correlation.TargetTable, parent)).ToList();

            // With no computed column on this side, this side still draws its own values, so the
            // join is always kept. The report only warns that the computed target value may not
            // match.
            if (ownComputed.Count == 0)
            {
                // Only the target side may be computed: the join is kept, and reported when a computed
                // target column cannot be evaluated.
                if (parentComputed.All(parent => IsParentEvaluated(correlation.TargetTable, parent)))
                {
                    return true;
                }

                var unevaluated = parentComputed.First(parent => !IsParentEvaluated(correlation.TargetTable, parent));
                Report(UnevaluatedJoinWarning(JoinEdge(correlation), $"{correlation.TargetTable}.{unevaluated}"));
                return true;
            }

            // Both sides computed: reversing would move the problem onto the other table, so the
            // join is kept unaligned and the first computed column of this side is named.
            if (parentComputed.Count > 0)
            {
                Report(BothComputedJoinWarning(JoinEdge(correlation), $"{table.Object}.{ownComputed[0]}"));
                return true;
            }

            // Reversal is allowed only when every computed column of this side can be evaluated;
            // otherwise the target would have nothing known to copy.
            if (!ownComputed.All(IsOwnEvaluated))
            {
                Report(UnevaluatedJoinWarning(JoinEdge(correlation), $"{table.Object}.{ownComputed.First(c => !IsOwnEvaluated(c))}"));
                return true;
            }

            // A target that is not in the state cannot receive a reversed join, so the join is
            // kept as it stands without a report.
            if (!context.TablesByName.TryGetValue(correlation.TargetTable, out var target))
            {
                return true;
            }

            // A reversal that becomes a foreign key onto a table this one already reaches would close
            // a cycle, so the join is kept and reported instead.
            if (TurnsIntoForeignKey(correlation, target) && context.Reach.Reaches(table.Object, target.Object))
            {
                Report(CycleJoinWarning(JoinEdge(correlation), $"{table.Object}.{ownComputed[0]}"));
                return true;
            }

            // The join moves to the target table and is dropped here, so it is never kept on both
            // sides.
            Reverse(correlation, target);
            return false;
        }

        private static bool TurnsIntoForeignKey(MergeKeyCorrelationState correlation, TestbedTableState target) =>
            correlation.ParentColumns.Any(target.IsKeyColumn);

        /// <summary>
        /// Files the reversed correlation under its target table: a join onto the target's key becomes a
        /// foreign key (one column) or a key group (several), anything else a correlation.
        /// </summary>
        private void Reverse(MergeKeyCorrelationState correlation, TestbedTableState target)
        {
            var home = target.Object;
            var parentColumns = correlation.ParentColumns;
            // Only a join that touches one of the target's key columns becomes a key. Any other
            // join is swapped side for side and keeps its match fraction.
            if (!TurnsIntoForeignKey(correlation, target))
            {
                context.Reversed.Add(home, new MergeKeyCorrelationState
                {
                    TargetTable = table.Object,
                    ChildColumns = parentColumns,
                    ParentColumns = correlation.ChildColumns,
                    MatchFraction = correlation.MatchFraction,
                });
            }
            else if (parentColumns.Count == 1)
            {
                // One parent column gives a single foreign key that references this table's first
                // child column. ChildColumns and ParentColumns are read as pairs in the same
                // order.
                context.Reversed.Add(home, new ForeignKeyState { Column = parentColumns[0], References = $"{table.Object}.{correlation.ChildColumns[0]}" });
                context.Reach.Add(home, table.Object);
            }
            else
            {
                context.Reach.Add(home, table.Object);
                context.Reversed.Add(home, new ForeignKeyGroupState
                {
                    ChildColumns = parentColumns,
                    ParentTable = table.Object,
                    ParentColumns = correlation.ChildColumns,
                });
            }
        }

        private string JoinEdge(MergeKeyCorrelationState correlation) =>
            $"'{table.Object}({string.Join(", ", correlation.ChildColumns)})' " +
            $"= '{correlation.TargetTable}({string.Join(", ", correlation.ParentColumns)})'";

        /// <summary>
        /// Every report is filed under the table being pruned, even when the computed column
        /// belongs to the parent or target table.
        /// </summary>
        private void Report(string warning) => context.Edges.Add(new(table.Object, warning));
    }
}
