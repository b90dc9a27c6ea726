using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Holds the <see cref="FkBinding"/>s for each child table, pre-populating the
/// <see cref="FkPool"/> for every referenced parent before any child table is generated —
/// generation order is mining-DAG topological, but a binding may reference a parent generated later.
/// </summary>
internal sealed class ForeignKeyPlan
{
    private readonly IReadOnlyDictionary<string, TestbedTableState> _tablesByName;
    private readonly FkPool _pool;
    private readonly IEnumerable<EtlLookupEdge> _etlLookupEdges;
    private readonly EtlEdgeTableResolver<string> _tableResolver;
    private readonly IReadOnlyDictionary<string, IndexKeyBudget>? _indexBudgets;
    private readonly KeyUniverseIndex _keyUniverses;

    public ForeignKeyPlan(
        IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        FkPool pool,
        IEnumerable<EtlLookupEdge>? etlLookupEdges = null,
        IReadOnlyDictionary<string, IndexKeyBudget>? indexBudgets = null,
        KeyUniverseIndex? keyUniverses = null)
    {
        _tablesByName = tablesByName;
        _pool = pool;
        _etlLookupEdges = etlLookupEdges ?? [];
        _indexBudgets = indexBudgets;
        _keyUniverses = keyUniverses ?? KeyUniverseIndex.Empty;
        _tableResolver = new EtlEdgeTableResolver<string>(tablesByName.Keys, n => n);
    }

    /// <summary>
    /// The generated table that <paramref name="edgeTable"/> names, or null when none does
    /// — an ETL edge endpoint must be set aside (<see cref="UnboundEdges"/>) like any
    /// unbound FK edge, never left to throw or to look up a cache no parent ever seeded.
    /// </summary>
    private string? ResolveEdgeTable(string edgeTable)
    {
        return _tableResolver.Resolve(edgeTable);
    }

    public void Plan()
    {
        var etlEdgesByChild = ResolveEtlEdgesByChild();
        foreach (var child in _tablesByName.Values)
        {
            var bindings = new List<FkBinding>();
            var coveredColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            bool Universe(IEnumerable<string> columns) => _keyUniverses.AnyBound(child.Object, columns);

            // Composite FKs first, so a child column binds at most once.
            foreach (var group in child.ForeignKeyGroups)
            {
                if (group.ParentTable.Length == 0 || group.ParentColumns.Count == 0
                    || group.ChildColumns.Count != group.ParentColumns.Count
                    || Universe(group.ChildColumns))
                {
                    continue;
                }

                var target = new FkTarget(group.ParentTable, group.ParentColumns);
                // The anti-join resolver sees the child's own CHECK IN domains, so a miss draw is
                // not taken from plain parent rows.
                var (nullFraction, nullable) = CompositeNullPolicy(child, group.ChildColumns);
                var (antiJoinFraction, antiJoinParentColumn) = _antiJoins.Resolve(
                    child, group.ChildColumns, group.ParentColumns);
                bindings.Add(new FkBinding(
                    group.ChildColumns, target, group.ParentColumns,
                    NullFraction: nullFraction, Nullable: nullable,
                    AntiJoinFraction: antiJoinFraction, AntiJoinParentColumn: antiJoinParentColumn,
                    AntiJoinMissDomain: MissColumnDomain(group.ParentTable, antiJoinParentColumn)));
                // A self-reference never requires a non-empty parent, so cyclic tables can still
                // be generated empty.
                RegisterAndCache(target, RequiresNonEmptyParentFor(child, target, nullable));
                foreach (var column in group.ChildColumns)
                {
                    coveredColumns.Add(column);
                }
            }

            // Single-column FKs that do not belong to an already bound composite.
            foreach (var foreignKey in child.ForeignKeys)
            {
                // A column already bound by a composite group is skipped, so it draws from exactly
                // one parent.
                if (coveredColumns.Contains(foreignKey.Column) || Universe([foreignKey.Column]))
                {
                    continue;
                }

                var parentTable = foreignKey.ParentTable;
                var parentColumn = foreignKey.ReferencedColumn;
                if (parentTable.Length == 0 || parentColumn.Length == 0)
                {
                    continue;
                }

                var target = new FkTarget(parentTable, [parentColumn]);
                // An undeclared child column counts as NOT NULL here, so its parent is required to
                // emit rows and a warning is recorded.
                var nullable = IsNullable(child, foreignKey.Column);
                var (antiJoinFraction, antiJoinParentColumn) = _antiJoins.Resolve(
                    child, [foreignKey.Column], [parentColumn]);
                bindings.Add(new FkBinding(
                    [foreignKey.Column], target, [parentColumn],
                    NullFraction: foreignKey.NullFraction, Nullable: nullable,
                    AntiJoinFraction: antiJoinFraction, AntiJoinParentColumn: antiJoinParentColumn,
                    AntiJoinMissDomain: MissColumnDomain(parentTable, antiJoinParentColumn)));
                RegisterAndCache(target, RequiresNonEmptyParentFor(child, target, nullable));
                coveredColumns.Add(foreignKey.Column);
            }

            // Value-correlation annotations recorded as upserts/INSERT...SELECT.
            foreach (var correlation in child.MergeKeyCorrelations)
            {
                if (correlation.TargetTable.Length == 0 || correlation.ChildColumns.Count == 0
                    || correlation.ChildColumns.Count != correlation.ParentColumns.Count
                    || Universe(correlation.ChildColumns)
                    || RejectsTypeMismatch(
                        child, correlation.ChildColumns, correlation.TargetTable,
                        correlation.ParentColumns, "key correlation"))
                {
                    continue;
                }

                var target = new FkTarget(correlation.TargetTable, correlation.ParentColumns);
                // Correlations are never nullable and carry a match fraction, so they do not count
                // as referential when key constraints are collected.
                bindings.Add(new FkBinding(
                    correlation.ChildColumns, target, correlation.ParentColumns,
                    NullFraction: 0, Nullable: false,
                    MatchFraction: correlation.MatchFraction)
                {
                    AnchorColumns = AnchorsOf(correlation, coveredColumns),
                });
                // A correlation never forces its parent to be non-empty, because only a fraction
                // of rows has to match.
                RegisterAndCache(target, requiresNonEmptyParent: false);
            }

            // ETL lookup edges — no declared constraint. A lookup onto a parent key a key
            // universe owns binds nothing and is recorded as an unbound-lookup warning.
            foreach (var (edge, parentTable) in etlEdgesByChild[child.Object])
            {
                // Lookups run after declared keys and correlations, so a column bound by a foreign
                // key wins over an ETL edge onto the same column.
                if (edge.ChildColumns.Any(coveredColumns.Contains) || Universe(edge.ChildColumns))
                {
                    continue;
                }

                // A parent key that a key universe owns is replaced by the universe, so a binding
                // here would draw values the parent never holds; it is only warned about.
                if (_keyUniverses.AnyBound(parentTable, edge.ParentColumns))
                {
                    RecordUnboundLookup(child, edge, parentTable);
                    continue;
                }

                if (RejectsTypeMismatch(child, edge.ChildColumns, parentTable, edge.ParentColumns, "ETL lookup"))
                {
                    continue;
                }

                var target = new FkTarget(parentTable, edge.ParentColumns);
                var (nullFraction, nullable) = CompositeNullPolicy(child, edge.ChildColumns);
                // Only the first parent column carries the miss; with a zero miss fraction no miss
                // column is set and no miss domain is looked up.
                var lookupMissColumn = edge.MissFraction > 0 ? edge.ParentColumns[0] : null;
                bindings.Add(new FkBinding(
                    edge.ChildColumns, target, edge.ParentColumns,
                    NullFraction: nullFraction, Nullable: nullable,
                    AntiJoinFraction: edge.MissFraction, AntiJoinParentColumn: lookupMissColumn,
                    AntiJoinMissDomain: MissColumnDomain(parentTable, lookupMissColumn)));
                RegisterAndCache(target, RequiresNonEmptyParentFor(child, target, nullable));
                foreach (var column in edge.ChildColumns)
                {
                    coveredColumns.Add(column);
                }
            }

            // Anti-join probes: the miss draws off the probe's own parent column.
            foreach (var probe in child.ProbeAntiJoins ?? [])
            {
                if (probe.ParentTable.Length == 0 || probe.ChildColumns.Count == 0
                    || probe.ChildColumns.Count != probe.ParentColumns.Count
                    || probe.ChildColumns.Any(coveredColumns.Contains) || Universe(probe.ChildColumns))
                {
                    continue;
                }

                // Probe parents are resolved by name, unlike declared keys, so a misspelled parent
                // is skipped here instead of being recorded as unbound.
                var resolvedParent = ResolveEdgeTable(probe.ParentTable);
                if (resolvedParent is null || RejectsTypeMismatch(
                        child, probe.ChildColumns, resolvedParent, probe.ParentColumns, "anti-join probe"))
                {
                    continue;
                }

                var target = new FkTarget(resolvedParent, probe.ParentColumns);
                var (nullFraction, nullable) = CompositeNullPolicy(child, probe.ChildColumns);
                bindings.Add(new FkBinding(
                    probe.ChildColumns, target, probe.ParentColumns,
                    NullFraction: nullFraction, Nullable: nullable,
                    AntiJoinFraction: probe.MissFraction, AntiJoinParentColumn: probe.ParentColumns[0],
                    AntiJoinMissDomain: MissColumnDomain(resolvedParent, probe.ParentColumns[0]))
                {
                    RequiresNonNullParentKey = probe.NullAware,
                });
                RegisterAndCache(target, RequiresNonEmptyParentFor(child, target, nullable));
                foreach (var column in probe.ChildColumns)
                {
                    coveredColumns.Add(column);
                }
            }

            // Row-scoped joins run last, so every earlier binding is already in the covered set
            // and wins over them.
            PlanRowScopedJoins(child, bindings, coveredColumns, Universe);

            // Tables with no bindings get no entry, so BindingsFor returns an empty list for them.
            if (bindings.Count > 0)
            {
                _bindingsByChild[child.Object] = bindings;
            }
        }

        // Folding runs only after every child is planned, because the folder reads the bindings of
        // all tables.
        var folder = new ImpliedKeyFolder(_tablesByName, _bindingsByChild);
        var foldedByChild = new Dictionary<string, IReadOnlyList<FkBinding>>(
            StringComparer.OrdinalIgnoreCase);
        foreach (var (childTable, bindings) in _bindingsByChild)
        {
            var notes = new List<string>();
            var folded = folder.Fold(childTable, bindings, notes);
            // The folder returns the same list instance when it changed nothing, so only changed
            // lists are replaced.
            if (!ReferenceEquals(folded, bindings))
            {
                foldedByChild[childTable] = folded;
                // An anchor-alone part may point at a target no earlier step registered, so its
                // pool is registered here.
                foreach (var binding in folded.Where(binding => binding.AnchorAlone is not null))
                {
                    RegisterAndCache(
                        binding.Target,
                        RequiresNonEmptyParentFor(
                            _tablesByName[childTable], binding.Target, binding.Nullable));
                }
            }

            if (notes.Count > 0)
            {
                _diagnosticsByChild[childTable] = notes;
            }
        }

        // Folded lists are written back after the loop, because _bindingsByChild cannot change
        // while it is being enumerated.
        foreach (var (childTable, folded) in foldedByChild)
        {
            _bindingsByChild[childTable] = folded;
        }

        // Key constraints must come after folding, since implied keys and anchor counts come from
        // the folded bindings.
        ComputeKeyConstraints();
    }

    /// <summary>
    /// Plans UPDATE/MERGE source draws. A mined child-column relationship becomes one target-
    /// anchored binding so source rows cohere across columns. Missing child or parent columns
    /// skip that grounded part and keep the current target value for every row.
    /// </summary>
    private void PlanRowScopedJoins(
        TestbedTableState child,
        List<FkBinding> bindings,
        HashSet<string> covered,
        Func<IEnumerable<string>, bool> universeOwned)
    {
        // Sorting by column, then user, makes the warnings and bindings the same from run to run
        // whatever order mining gave.
        foreach (var join in (child.RowScopedJoins ?? [])
            .OrderBy(j => j.Column, StringComparer.Ordinal)
            .ThenBy(j => j.User, StringComparer.Ordinal))
        {
            var where = $"{child.Object}.{join.Column}: join_rows for '{join.User}' to {join.ParentTable}.{join.ParentColumn}";
            if (child.FindColumn(join.Column) is null)
            {
                AddRowScopedJoinWarning(child,
                    $"{where} skipped because {child.Object} has no column {join.Column} in this run; " +
                    $"its {join.Rows} row(s) keep their generated values.");
                continue;
            }

            if (!_tablesByName.TryGetValue(join.ParentTable, out var parentTable)
                || parentTable.FindColumn(join.ParentColumn) is null)
            {
                AddRowScopedJoinWarning(child,
                    $"{where} skipped because the parent column is not generated in this run; " +
                    $"its {join.Rows} row(s) keep their generated values.");
                continue;
            }

            if (covered.Contains(join.Column))
            {
                var existing = bindings.FirstOrDefault(
                    b => b.ChildColumns.Contains(join.Column, StringComparer.OrdinalIgnoreCase));
                // A join to the same single parent column as the existing binding is already met,
                // so it is skipped without a warning.
                var sameParent = existing?.ChildColumns is { Count: 1 }
                    && existing.ParentColumnOrder is { Count: 1 }
                    && string.Equals(existing.Target.ParentTable, join.ParentTable, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(
                        existing.ParentColumnOrder[0],
                        join.ParentColumn,
                        StringComparison.OrdinalIgnoreCase);
                if (!sameParent)
                {
                    AddRowScopedJoinWarning(child,
                        $"{where} skipped because the column already draws from {existing?.Target.ParentTable} through a foreign key or package edge, which wins; its {join.Rows} row(s) keep that draw.");
                }

                continue;
            }

            if (universeOwned([join.Column]))
            {
                AddRowScopedJoinWarning(child,
                    $"{where} skipped because a key universe owns the column; its {join.Rows} row(s) keep the universe's values.");
                continue;
            }

            if (RejectsTypeMismatch(
                    child, [join.Column], join.ParentTable, [join.ParentColumn], "row-scoped join"))
            {
                continue;
            }

            var target = new FkTarget(join.ParentTable, [join.ParentColumn]);
            var binding = new FkBinding(
                [join.Column], target, [join.ParentColumn],
                NullFraction: 0, Nullable: false);
            // Row-scoped bindings are registered so their parent tuples are pooled, but they never
            // force a non-empty parent.
            RegisterAndCache(target, requiresNonEmptyParent: false);

            if (!_rowScopedJoinsByChild.TryGetValue(child.Object, out var rsj))
            {
                rsj = [];
                _rowScopedJoinsByChild[child.Object] = rsj;
            }

            rsj.Add(new RowScopedJoinBinding(join.User, binding, join.Rows));
        }
    }

    private void AddRowScopedJoinWarning(TestbedTableState child, string warning)
    {
        if (!_rowScopedJoinWarnings.TryGetValue(child.Object, out var warnings))
        {
            warnings = [];
            _rowScopedJoinWarnings[child.Object] = warnings;
        }

        warnings.Add(warning);
    }

    public IReadOnlyList<RowScopedJoinBinding> RowScopedJoinsFor(string childTable)
    {
        return _rowScopedJoinsByChild.TryGetValue(childTable, out var bindings)
            ? bindings
            : [];
    }

    public IReadOnlyList<string> RowScopedJoinWarningsFor(string childTable)
    {
        return _rowScopedJoinWarnings.TryGetValue(childTable, out var warnings)
            ? warnings
            : [];
    }

    /// <summary>
    /// Drops the named row-scoped join when its mined statement fails validation and cannot be
    /// normalized. Matching is exact because one target table may use several join predicates.
    /// </summary>
    public void DropRowScopedJoin(string childTable, string column, string user)
    {
        if (_rowScopedJoinsByChild.TryGetValue(childTable, out var joins))
        {
            // Column matches ignoring case; the user name must match exactly.
            joins.RemoveAll(j =>
                string.Equals(j.Column, column, StringComparison.OrdinalIgnoreCase)
                && string.Equals(j.User, user, StringComparison.Ordinal));
        }
    }

    public IReadOnlyList<string> DiagnosticsFor(string childTable)
    {
        return _diagnosticsByChild.TryGetValue(childTable, out var notes)
            ? notes
            : [];
    }

    /// <summary>
    /// Resolves ETL lookup edges against the generated set, grouped by child table, so
    /// <see cref="Plan"/> consults a per-child index instead of rescanning every edge once
    /// per child (O(tables × edges)). An unresolvable edge is recorded in <see cref="UnboundEdges"/>.
    /// </summary>
    private ILookup<string, ResolvedEtlEdge> ResolveEtlEdgesByChild()
    {
        var resolved = new List<(string ChildTable, ResolvedEtlEdge Edge)>();
        foreach (var edge in _etlLookupEdges)
        {
            var childTable = ResolveEdgeTable(edge.ChildTable);
            var parentTable = ResolveEdgeTable(edge.ParentTable);
            if (childTable is not null && parentTable is not null)
            {
                resolved.Add((childTable, new ResolvedEtlEdge(edge, parentTable)));
                continue;
            }

            // For example, a missing child with a present parent gives "child endpoint".
            var missing = childTable is null
                ? parentTable is null ? "both endpoints" : "child endpoint"
                : "parent endpoint";
            UnboundEdges.Record(
                "ETL lookup edge(s) not bound: an endpoint resolved to no generated table",
                $"'{edge.ChildTable}' -> '{edge.ParentTable}' ({missing})");
        }

        // The lookup returns an empty sequence for a child with no edges, so Plan can index it for
        // every table.
        return resolved.ToLookup(r => r.ChildTable, r => r.Edge, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>An ETL lookup edge with its parent resolved to a generated table.</summary>
    private readonly record struct ResolvedEtlEdge(EtlLookupEdge Edge, string ParentTable);

    public IReadOnlyList<string> UnboundLookupWarningsFor(string childTable)
    {
        return _unboundLookupWarnings.TryGetValue(childTable, out var warnings)
            ? warnings
            : [];
    }

    public IReadOnlyList<string> BindingTypeWarningsFor(string childTable)
    {
        return _typeMismatchWarnings.TryGetValue(childTable, out var warnings)
            ? warnings
            : [];
    }

    /// <summary>
    /// Child columns of a key correlation that another binding already covers. Those columns
    /// anchor the upsert instead of drawing uncorrelated values; the rest draw from the parent.
    /// When every child column is covered, no anchors are returned.
    /// </summary>
    private static IReadOnlyList<string> AnchorsOf(
        MergeKeyCorrelationState correlation, HashSet<string> covered)
    {
        var anchors = correlation.ChildColumns.Where(covered.Contains).ToList();
        // For example, child columns (A, B) with only A covered give [A]; with both covered, they
        // give [].
        return anchors.Count < correlation.ChildColumns.Count ? anchors : [];
    }

    /// <summary>
    /// Rejects a value-aligning binding whose column pairs disagree in storage class (the
    /// declared key is dangling, or the ETL call passed an id through a name lookup).
    /// The child columns keep every value they already hold. Details fold into one
    /// diagnostic per child table.
    /// </summary>
    private bool RejectsTypeMismatch(
        TestbedTableState child,
        IReadOnlyList<string> childColumns,
        string parentTable,
        IReadOnlyList<string> parentColumns,
        string kind)
    {
        // An unknown parent table is not reported as a mismatch here; RegisterAndCache records it
        // as unbound later.
        if (!_tablesByName.TryGetValue(parentTable, out var parent)
            || BindingTypeCompatibility.FirstMismatch(child, childColumns, parent, parentColumns) is not { } mismatch)
        {
            return false;
        }

        if (!_typeMismatchWarnings.TryGetValue(child.Object, out var warnings))
        {
            warnings = [];
            _typeMismatchWarnings[child.Object] = warnings;
        }

        var detail =
            $"{child.Object}.{string.Join(", ", childColumns)}: the {kind} onto {string.Join(", ", parentColumns.Select(c => parentTable + "." + c))} is not value-aligned, because the {mismatch.Item1.Type} column '{mismatch.Item1.Name}' cannot hold the {mismatch.Item2.Type} values of "
            + $"'{mismatch.Item2.Name}'; the column keeps its own generated values.";
        // The same detail can come from several kinds of binding, so it is stored once per child
        // table.
        if (!warnings.Contains(detail, StringComparer.Ordinal))
        {
            warnings.Add(detail);
        }

        return true;
    }

    /// <summary>
    /// Records a lookup swallowed by a key universe: reference column, lookup target,
    /// and universe owner — the owning universe replaces the looked-up columns, so the
    /// lookup may find no row. Nothing is recorded when a child column is undeclared or the
    /// parent key derives from the child itself; a message already recorded is not repeated.
    /// </summary>
    private void RecordUnboundLookup(TestbedTableState child, EtlLookupEdge edge, string parentTable)
    {
        if (edge.ChildColumns.Count == 0
            || edge.ChildColumns.Any(c => child.FindColumn(c) is null)
            || _keyUniverses.IsDerivedFrom(parentTable, edge.ParentColumns, child.Object))
        {
            return;
        }

        if (!_unboundLookupWarnings.TryGetValue(child.Object, out var warnings))
        {
            warnings = [];
            _unboundLookupWarnings[child.Object] = warnings;
        }

        var reference = string.Join(", ", edge.ChildColumns);
        var lookupTarget = string.Join(", ", edge.ParentColumns.Select(c => parentTable + "." + c));
        var message =
            $"{child.Object}.{reference}: the ETL lookup onto {lookupTarget} binds nothing, because a key "
            + "universe or a derived ETL key owns that reference column; this key keeps generated values, so the lookup may find no row.";
        if (!warnings.Contains(message, StringComparer.Ordinal))
        {
            warnings.Add(message);
        }
    }

    /// <summary>
    /// The planner's width and NOT NULL verdict for a key column, or null when the plan
    /// carries no edge for it.
    /// </summary>
    public KeyConstraint? KeyConstraintFor(string table, string column)
    {
        return _keyConstraints.TryGetValue(NodeKey(table, column), out var constraint) ? constraint : null;
    }

    /// <summary>
    /// A NUL separator keeps ("AB","C") and ("A","BC") apart, which plain concatenation would
    /// merge.
    /// </summary>
    const char NodeKeySeparator = (char)0;

    /// <summary>The roster key for one parent key column: case-insensitive on the inputs, framed ( text, text ) without the ValueTuple allocation.</summary>
    private static string NodeKey(string table, string column)
    {
        // Upper-casing makes keys match regardless of case while the dictionaries stay Ordinal.
        return string.Concat(
            table.ToUpperInvariant(),
            NodeKeySeparator.ToString(),
            column.ToUpperInvariant());
    }

    /// <summary>
    /// Builds the unified per-table key roster. Every parent key column a child binding
    /// draws from gets a <see cref="KeyConstraint"/>: its effective width (the minimum over
    /// every linked column) and a non-null verdict that propagates from child to parent along
    /// referential edges. The constraint set is monotone, so a forward iteration to fixpoint
    /// stays stable under any edge order. The parents that must be non-empty follow last.
    /// </summary>
    private void ComputeKeyConstraints()
    {
        var graph = CollectEdges();
        PropagateConstraints(graph);
        MaterializeKeyConstraints(graph);
        DeriveNonEmptyParents(graph);
    }

    /// <summary>
    /// One edge span the graph builders share: the binding, its parent/child tables, and
    /// how many of its key columns must reference a present parent.
    /// <paramref name="Binding"/>'s columns pair 1:1 with the Parent/Child tables' columns by
    /// position over the shorter side; <paramref name="ReferentialColumns"/> may be smaller
    /// than the pair count.
    /// </summary>
    private readonly record struct EdgeSpan(
        FkBinding Binding, TestbedTableState Parent,
        TestbedTableState Child, int ReferentialColumns);

    /// <summary>
    /// Collects the key graph over every child binding. One <see cref="EdgeSpan"/> per
    /// direct binding and per implied key (an implied key pairs the referential child
    /// columns with the whole parent tuple).
    /// </summary>
    private KeyGraph CollectEdges()
    {
        var graph = new KeyGraph(
            Edges: [],
            Width: new Dictionary<string, int?>(StringComparer.Ordinal),
            RequireNonNull: new Dictionary<string, bool>(StringComparer.Ordinal),
            ParentNodes: new HashSet<string>(StringComparer.Ordinal));

        foreach (var (childTable, bindings) in _bindingsByChild)
        {
            var child = _tablesByName[childTable];
            foreach (var binding in bindings)
            {
                // Only a binding without a match fraction must reference a present parent;
                // its anchor columns are the referential ones.
                var referential = binding.MatchFraction <= 0;
                if (_tablesByName.TryGetValue(binding.Target.ParentTable, out var parent))
                {
                    // A binding to an ungenerated parent adds no edges, and neither do its implied
                    // keys.
                    AddEdges(graph, new EdgeSpan(binding, parent, child, referential ? binding.AnchorColumnCount : 0));
                    foreach (var implied in binding.ImpliedKeys)
                    {
                        if (_tablesByName.TryGetValue(implied.Target.ParentTable, out var impliedParent))
                        {
                            AddEdges(graph, new EdgeSpan(implied, impliedParent, child, implied.ChildColumns.Count));
                        }
                    }
                }
            }
        }

        // Row-scoped UPDATE joins link widths only; none of their columns is referential.
        foreach (var (childTable, joins) in _rowScopedJoinsByChild)
        {
            foreach (var join in joins)
            {
                if (_tablesByName.TryGetValue(join.Binding.Target.ParentTable, out var parent))
                {
                    // Row-scoped joins have zero referential columns, so they narrow widths but
                    // never spread NOT NULL.
                    AddEdges(graph, new EdgeSpan(join.Binding, parent, _tablesByName[childTable], 0));
                }
            }
        }

        return graph;
    }

    /// <summary>
    /// Appends one edge per value-aligned column pair in the span. The referential prefix is
    /// <paramref name="span"/>'s <see cref="EdgeSpan.ReferentialColumns"/>; the extra trailing
    /// pair keeps its width link only because width is monotone and safe without requiring a
    /// parent draw.
    /// </summary>
    private void AddEdges(KeyGraph graph, EdgeSpan span)
    {
        // Pairs run over the shorter side; extra columns on the longer side add no edge.
        var pairings = Math.Min(span.Binding.ChildColumns.Count, span.Binding.ParentColumnOrder.Count);
        for (var i = 0; i < pairings; i++)
        {
            var parentColumn = span.Parent.FindColumn(span.Binding.ParentColumnOrder[i]);
            var childColumn = span.Child.FindColumn(span.Binding.ChildColumns[i]);
            // An undeclared column on either side drops only that pair's edge.
            if (parentColumn is null || childColumn is null)
            {
                continue;
            }

            // SeedNode sets a node's starting width and null flag only the first time it is seen;
            // later edges see the same values.
            var parentNode = SeedNode(span.Parent.Object, parentColumn, BudgetFor(span.Parent.Object), graph.Width, graph.RequireNonNull);
            var childNode = SeedNode(span.Child.Object, childColumn, BudgetFor(span.Child.Object), graph.Width, graph.RequireNonNull);
            if (span.Binding.RequiresNonNullParentKey)
            {
                graph.RequireNonNull[parentNode] = true;
            }

            graph.Edges.Add(new Edge(
                Parent: parentNode,
                Child: childNode,
                ParentTable: span.Parent.Object,
                ChildTable: span.Child.Object,
                Referential: i < span.ReferentialColumns));
            // Only parent nodes get a roster entry; child-only nodes just feed the propagation.
            graph.ParentNodes.Add(parentNode);
        }
    }

    /// <summary>
    /// Forward fixpoint propagation over the key graph: width takes the minimum over every
    /// edge; an inner edge makes its parent non-null when its child is. Monotone, so the
    /// order mining emitted edges in cannot change the result.
    /// </summary>
    private static void PropagateConstraints(KeyGraph graph)
    {
        var changed = true;
        while (changed)
        {
            changed = false;
            foreach (var edge in graph.Edges)
            {
                // Width only goes down and NOT NULL only turns on, so the loop ends; it runs at
                // most once per possible change plus one clean pass.
                var narrowed = MinWidth(graph.Width[edge.Parent], graph.Width[edge.Child]);
                if (narrowed != graph.Width[edge.Parent])
                {
                    graph.Width[edge.Parent] = narrowed;
                    changed = true;
                }

                // NOT NULL moves along referential edges only, from child to parent.
                if (edge.Referential && graph.RequireNonNull[edge.Child] && !graph.RequireNonNull[edge.Parent])
                {
                    graph.RequireNonNull[edge.Parent] = true;
                    changed = true;
                }
            }
        }
    }

    /// <summary>
    /// Materializes the roster from the fixpoint, one entry per parent key node.
    /// </summary>
    private void MaterializeKeyConstraints(KeyGraph graph)
    {
        foreach (var node in graph.ParentNodes)
        {
            // Each parent node was seeded in AddEdges, so both dictionary lookups succeed.
            _keyConstraints[node] = new KeyConstraint(graph.Width[node], RequireNonNull: graph.RequireNonNull[node]);
        }
    }

    /// <summary>
    /// Non-empty-parent needs the resolved non-null flags: the parent of every referential
    /// edge whose child column must be non-null must emit rows, self-references excepted.
    /// </summary>
    private void DeriveNonEmptyParents(KeyGraph graph)
    {
        foreach (var edge in graph.Edges)
        {
            // This reads the flags after the fixpoint, so a NOT NULL that reached the child
            // through another edge also counts.
            if (edge.Referential && graph.RequireNonNull[edge.Child]
                && _tablesByName.ContainsKey(edge.ParentTable)
                && !string.Equals(edge.ParentTable, edge.ChildTable, StringComparison.OrdinalIgnoreCase))
            {
                _nonEmptyRequiredParents.Add(edge.ParentTable);
            }
        }
    }

    private static string SeedNode(
        string table, ColumnState column, IndexKeyBudget? budget,
        Dictionary<string, int?> width, Dictionary<string, bool> requireNonNull)
    {
        var node = NodeKey(table, column.Name);
        if (!width.ContainsKey(node))
        {
            // String key columns get their row's key-width ceiling folded in (declaration
            // text is a ceiling, not a commitment — too wide violates the row's unique key
            // on the miner's own data).
            width[node] = column.IsString
                ? MinWidth(IndexKeyBudget.DeclaredWidth(column), budget?.KeyWidthFor(column.Name))
                : column.RetypedTextWidth;
            requireNonNull[node] = !column.Nullable;
        }

        return node;
    }

    private IndexKeyBudget? BudgetFor(string table)
    {
        return _indexBudgets is not null && _indexBudgets.TryGetValue(table, out var budget) ? budget : null;
    }

    /// <summary>The narrower of two optional ceilings; null (unlimited) only when both are.</summary>
    internal static int? MinWidth(int? a, int? b)
    {
        // For example, (10, null) gives 10, (10, 4) gives 4, and (null, null) gives null.
        return a is { } x && b is { } y ? Math.Min(x, y) : a ?? b;
    }

    internal readonly record struct KeyConstraint(int? EffectiveWidth, bool RequireNonNull);

    /// <summary>One directed constraint edge: the parent node and child node of one column pair.</summary>
    private readonly record struct Edge(
        string Parent,
        string Child,
        string ParentTable,
        string ChildTable,
        bool Referential);

    private readonly record struct KeyGraph(
        List<Edge> Edges,
        Dictionary<string, int?> Width,
        Dictionary<string, bool> RequireNonNull,
        HashSet<string> ParentNodes);

    /// <summary>
    /// The planned bindings of <paramref name="childTable"/>, or none.
    /// </summary>
    public IReadOnlyList<FkBinding> BindingsFor(string childTable)
    {
        return _bindingsByChild.TryGetValue(childTable, out var b) ? b : [];
    }

    /// <summary>Per child table, the bound columns the table does not declare, so neither the null fraction nor the NOT NULL policy could be read off a column.</summary>
    private readonly Dictionary<string, Dictionary<string, string>> _unresolvedByChild =
        new(StringComparer.OrdinalIgnoreCase);

    internal const string UnresolvedChildColumnPrefix =
        "a foreign key or package edge binds this column, but the table declares no column of that name";

    private Snowflake.SnowConvert.Testbed.State.ColumnState? ResolveChildColumn(
        TestbedTableState child, string columnName)
    {
        var column = child.FindColumn(columnName);
        if (column is not null)
        {
            return column;
        }

        if (!_unresolvedByChild.TryGetValue(child.Object, out var unresolved))
        {
            unresolved = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _unresolvedByChild[child.Object] = unresolved;
        }

        // TryAdd keeps the first message per column, so the many policy calls for a column report
        // it once.
        unresolved.TryAdd(columnName,
            $"{child.Object}.{columnName}: {UnresolvedChildColumnPrefix} — the key is planned as NOT NULL and its "
            + "parent required to emit rows, because no null policy could be read off the column. Re-mine the workload; a binding naming a column the table does not declare is a mining defect.");
        return null;
    }

    public IReadOnlyList<string> WarningsFor(string childTable)
    {
        return _unresolvedByChild.TryGetValue(childTable, out var unresolved)
            ? [.. unresolved.Values]
            : [];
    }

    /// <summary>
    /// Whether <paramref name="parentTable"/> must emit at least one row because a child
    /// binding requires every child row to reference a present parent.
    /// </summary>
    public bool RequiresNonEmptyParent(string parentTable) => _nonEmptyRequiredParents.Contains(parentTable);

    private readonly Dictionary<string, KeyConstraint> _keyConstraints =
        new(StringComparer.Ordinal);

    /// <summary>Per parent table, the key columns some registered target draws from.</summary>
    private readonly Dictionary<string, HashSet<string>> _parentKeyColumns = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, HashSet<string>> _singleColumnParentKeys = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Per table, the key columns declared repeatable.</summary>
    private readonly Dictionary<string, HashSet<string>> _repeatableKeys = new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<string>> _unboundLookupWarnings =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<string>> _typeMismatchWarnings =
        new(StringComparer.OrdinalIgnoreCase);

    public bool IsParentKey(string table, string column) =>
        _parentKeyColumns.TryGetValue(table, out var columns)
        && columns.Contains(column);

    public bool IsSingleColumnParentKey(string table, string column) =>
        _singleColumnParentKeys.TryGetValue(table, out var columns)
        && columns.Contains(column);

    /// <summary>
    /// Call once per (table, column) the mining output declares repeatable — CHECK
    /// IN-domain members under multi-file PK overlap — so <see cref="IsRepeatableKey"/>
    /// consumers see the declaration. Collected per table, never drained.
    /// </summary>
    public void AllowRepeatedKey(string table, IEnumerable<string> columns)
    {
        // An unresolvable name is stored as given, so later IsRepeatableKey lookups use that exact
        // spelling.
        var resolved = ResolveEdgeTable(table) ?? table;
        if (!_repeatableKeys.TryGetValue(resolved, out var repeatable))
        {
            repeatable = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _repeatableKeys[resolved] = repeatable;
        }

        repeatable.UnionWith(columns);
    }

    public bool IsRepeatableKey(string table, string column) =>
        _repeatableKeys.TryGetValue(table, out var columns)
        && columns.Contains(column);

    public bool IsBoundChildColumn(string table, string column) =>
        BindingsFor(table).Any(binding => binding.ChildColumns.Contains(column, StringComparer.OrdinalIgnoreCase));

    public bool ParentHasKey(FkBinding binding, IReadOnlyList<string> values) =>
        TryParentKey(binding, values, out _);

    /// <summary>
    /// Finds the parent key tuple whose rendered values equal <paramref name="values"/>
    /// (in the binding's child-column order) and returns it in that same order.
    /// </summary>
    public bool TryParentKey(FkBinding binding, IReadOnlyList<string> values, out IReadOnlyList<object> parentKey)
    {
        parentKey = [];
        // The values must line up one-to-one with both the child columns and the parent order, or
        // there is no tuple.
        if (values.Count != binding.ChildColumns.Count || values.Count != binding.ParentColumnOrder.Count)
        {
            return false;
        }

        var slots = new int[values.Count];
        var rendered = new string[values.Count];
        for (var i = 0; i < values.Count; i++)
        {
            if (!binding.Target.CanonicalIndex.TryGetValue(binding.ParentColumnOrder[i], out var slot))
            {
                return false;
            }

            slots[i] = slot;
            // Values go into canonical slot order, the layout the pool indexes by; slots[] maps
            // back to child order.
            rendered[slot] = values[i];
        }

        if (!_pool.TryFindRendered(binding.Target, rendered, out var tuple))
        {
            return false;
        }

        // For example, slots [2,0] turn a pooled (a,b,c) into (c,a), which is child order.
        parentKey = [.. slots.Select(slot => tuple[slot])];
        return true;
    }

    public FkDrawResult Draw(FkBinding binding, Random rng, IReadOnlyList<IReadOnlyList<object>>? among = null)
    {
        return among is not null
            ? FkPool.DrawAmong(binding.Target, among, binding.ParentColumnOrder, rng)
            : _pool.Draw(binding.Target, binding.ParentColumnOrder, rng);
    }

    /// <summary>
    /// The parent tuples whose values pass the value bounds of the child columns' CHECK
    /// constraints, or null when no bound child column carries such bounds.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<object>>? TuplesAllowedByChildChecks(TestbedTableState child, FkBinding binding)
    {
        var checkedSlots = new List<(int Slot, CheckHint Hint)>();
        var pairings = Math.Min(binding.ChildColumns.Count, binding.ParentColumnOrder.Count);
        for (var i = 0; i < pairings; i++)
        {
            var column = child.FindColumn(binding.ChildColumns[i]);
            if (column?.Check is null)
            {
                continue;
            }

            var hint = ValueBounds(CheckHintFolder.Fold(column.Check, column.Name));
            if (hint is not null && binding.Target.CanonicalIndex.TryGetValue(binding.ParentColumnOrder[i], out var slot))
            {
                checkedSlots.Add((slot, hint));
            }
        }

        if (checkedSlots.Count == 0)
        {
            return null;
        }

        return _pool.TuplesWhere(binding.Target, tuple => checkedSlots.TrueForAll(s =>
        {
            var value = ValueStringifier.Stringify(tuple[s.Slot]);
            // A null value or one that does not stringify passes, since a CHECK does not reject
            // NULL.
            return value is null || CheckHintFolder.Allows(s.Hint, value);
        }));
    }

    /// <summary>Only the domain and range parts of a folded CHECK, or null when it has none.</summary>
    private static CheckHint? ValueBounds(CheckHint hint)
    {
        return hint.InDomain is not null || hint.Low is not null || hint.High is not null
            ? new CheckHint { InDomain = hint.InDomain, Low = hint.Low, High = hint.High }
            : null;
    }

    /// <summary>
    /// A draw of distinct parent keys for a binding that covers one of the child's enforced
    /// keys, or null when the binding covers none.
    /// </summary>
    public FkDistinctKeyDraw? DistinctKeyDrawFor(
        TestbedTableState child, FkBinding binding, IReadOnlyList<IReadOnlyList<object>>? among = null)
    {
        var slots = CoveredKeySlots(child, binding);
        if (slots is null)
        {
            return null;
        }

        var representatives = among is null
            ? _pool.DistinctKeyRepresentatives(binding.Target, slots)
            : FkPool.DistinctKeyRepresentatives(among, slots);
        return new FkDistinctKeyDraw(representatives, binding.Target, binding.ParentColumnOrder);
    }

    public int DistinctParentKeys(FkBinding binding, string childColumn)
    {
        var position = IndexOfIgnoreCase(binding.ChildColumns, childColumn);
        // If the binding does not draw the whole tuple or lacks the column, the count is for whole
        // tuples.
        if (!binding.DrawsWholeParentTuple() || position < 0)
        {
            return _pool.DistinctCount(binding.Target);
        }

        return _pool.DistinctKeyRepresentatives(
            binding.Target, [binding.Target.CanonicalIndex[binding.ParentColumnOrder[position]]]).Count;
    }

    private List<int>? CoveredKeySlots(TestbedTableState child, FkBinding binding)
    {
        if (!binding.DrawsWholeParentTuple())
        {
            return null;
        }

        // An enforced child key inside the bound columns comes first; a single bound candidate
        // column is the fallback.
        var key = CoveredChildKey(child, binding.ChildColumns) ?? ChainKey(child, binding);
        if (key is null)
        {
            return null;
        }

        var slots = new List<int>(key.Count);
        foreach (var column in key)
        {
            var position = IndexOfIgnoreCase(binding.ChildColumns, column);
            // Every key column is inside the bound columns, so position is never -1 here.
            slots.Add(binding.Target.CanonicalIndex[binding.ParentColumnOrder[position]]);
        }

        return slots;
    }

    /// <summary>
    /// Splits a composite child key into groups that independent bindings fill, each with
    /// its distinct non-null parent tuples. Null when the key is not covered exactly once by
    /// at least two such bindings, or when a narrower enforced key shares some of its members.
    /// </summary>
    public IReadOnlyList<IndependentFkKeyGroup>? IndependentFkKeyGroups(
        TestbedTableState child, IReadOnlyList<string> keyColumns)
    {
        if (keyColumns.Count < 2
            || PositionsIgnoreCase(keyColumns) is not { } keyPositions
            || SharesMembersWithANarrowerKey(child, keyPositions))
        {
            return null;
        }

        var groups = new List<IndependentFkKeyGroup>();
        var covered = new bool[keyColumns.Count];
        foreach (var binding in BindingsFor(child.Object))
        {
            // A binding that matches or misses only a fraction cannot fill a key member with
            // distinct parent values.
            if (binding.MatchFraction > 0 || binding.AntiJoinFraction > 0)
            {
                continue;
            }

            var positions = ChildPositionsByKeyMember(binding, keyPositions);
            if (positions is null)
            {
                // A binding that fills some key members and also columns outside the key makes the
                // whole split fail.
                return null;
            }

            if (positions.All(position => position < 0))
            {
                continue;
            }

            for (var member = 0; member < covered.Length; member++)
            {
                if (positions[member] < 0)
                {
                    continue;
                }

                if (covered[member])
                {
                    // A member filled by two bindings is not covered exactly once, so the split
                    // fails.
                    return null;
                }

                covered[member] = true;
            }

            var group = GroupFor(binding, keyColumns, positions);
            if (group is null)
            {
                return null;
            }

            groups.Add(group);
        }

        // At least two groups must together cover every member; one binding alone is not a split.
        return groups.Count < 2 || !Array.TrueForAll(covered, isCovered => isCovered) ? null : groups;
    }

    private static Dictionary<string, int>? PositionsIgnoreCase(IReadOnlyList<string> columns)
    {
        var positions = new Dictionary<string, int>(columns.Count, StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < columns.Count; i++)
        {
            // A key listing a column twice gives no positions, so no groups are made.
            if (!positions.TryAdd(columns[i], i))
            {
                return null;
            }
        }

        return positions;
    }

    /// <summary>
    /// For each key member, the binding's child-column position that fills it (or -1); null
    /// when the binding fills some key members and also columns outside the key.
    /// </summary>
    private static int[]? ChildPositionsByKeyMember(FkBinding binding, Dictionary<string, int> keyPositions)
    {
        var positions = new int[keyPositions.Count];
        Array.Fill(positions, -1);
        var inKey = false;
        var outsideKey = false;
        for (var i = 0; i < binding.ChildColumns.Count; i++)
        {
            // When the binding names a member twice, the second one counts as outside the key.
            if (keyPositions.TryGetValue(binding.ChildColumns[i], out var member) && positions[member] < 0)
            {
                positions[member] = i;
                inKey = true;
            }
            else
            {
                outsideKey = true;
            }
        }

        return inKey && outsideKey ? null : positions;
    }

    private IndependentFkKeyGroup? GroupFor(FkBinding binding, IReadOnlyList<string> keyColumns, int[] childPositions)
    {
        var columns = new List<string>();
        var slots = new List<int>();
        for (var member = 0; member < childPositions.Length; member++)
        {
            var position = childPositions[member];
            if (position < 0)
            {
                continue;
            }

            if (position >= binding.ParentColumnOrder.Count
                || !binding.Target.CanonicalIndex.TryGetValue(binding.ParentColumnOrder[position], out var slot))
            {
                return null;
            }

            columns.Add(keyColumns[member]);
            slots.Add(slot);
        }

        var tuples = _pool.DistinctKeyRepresentatives(binding.Target, slots)
            .Select<IReadOnlyList<object>, IReadOnlyList<object>>(rep => [.. slots.Select(slot => rep[slot])])
            .Where(tuple => tuple.All(value => value is not null))
            .ToList();
        return new IndependentFkKeyGroup(columns, tuples);
    }

    private static bool SharesMembersWithANarrowerKey(TestbedTableState child, Dictionary<string, int> keyPositions)
    {
        return EnforcedKeys(child).Any(key =>
        {
            var shared = key
                .Select(column => keyPositions.GetValueOrDefault(column, -1))
                .Where(member => member >= 0)
                .Distinct()
                .Count();
            // A key with all members shared (the same key) or none shared does not block; a
            // partial overlap does.
            return shared > 0 && shared < keyPositions.Count;
        });
    }

    private IReadOnlyList<string>? ChainKey(TestbedTableState child, FkBinding binding)
    {
        if (binding.ChildColumns.Count != 1
            || child.FindColumn(binding.ChildColumns[0]) is not { } column
            || !ParentKeyDistinctness.IsBoundCandidate(child, column, this, _keyUniverses))
        {
            return null;
        }

        return [column.Name];
    }

    private static IReadOnlyList<string>? CoveredChildKey(TestbedTableState child, IReadOnlyList<string> childColumns)
    {
        var bound = new HashSet<string>(childColumns, StringComparer.OrdinalIgnoreCase);
        return EnforcedKeys(child).FirstOrDefault(key => key.All(bound.Contains));
    }

    /// <summary>The child's primary key, its stand-alone unique columns, and its unique indexes.</summary>
    private static IEnumerable<IReadOnlyList<string>> EnforcedKeys(TestbedTableState child)
    {
        if (child.PrimaryKey.Count > 0)
        {
            yield return child.PrimaryKey;
        }

        var compositeUniqueMembers = TableAssembler.CompositeUniqueMembers(child);
        foreach (var column in child.Columns)
        {
            // A unique column that is part of a composite unique is not unique by itself, so it is
            // not yielded alone.
            if (column.Unique && !compositeUniqueMembers.Contains(column.Name))
            {
                yield return new[] { column.Name };
            }
        }

        foreach (var index in child.Indexes)
        {
            if (index.IsUnique && index.Columns.Count > 0)
            {
                yield return index.Columns;
            }
        }
    }

    private static int IndexOfIgnoreCase(IReadOnlyList<string> names, string name)
    {
        for (var i = 0; i < names.Count; i++)
        {
            if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }

        return -1;
    }

    public FkDrawResult DrawMiss(FkBinding binding, Random rng)
    {
        // Without a miss column, a miss draw falls back to a normal parent draw.
        return binding.AntiJoinParentColumn is { } missColumn
            ? _pool.DrawMiss(binding.Target, binding.ParentColumnOrder, missColumn, rng, binding.AntiJoinMissDomain)
            : _pool.Draw(binding.Target, binding.ParentColumnOrder, rng);
    }

    public void Seed(FkTarget target, IReadOnlyList<object> values)
    {
        _pool.Seed(target, values);
    }

    /// <summary>The numeric domain of the parent's miss column, or null when there is none.</summary>
    private NumericKeyDomain? MissColumnDomain(string parentTableName, string? missColumn)
    {
        return missColumn is not null
            && _tablesByName.TryGetValue(parentTableName, out var parentTable)
            && parentTable.FindColumn(missColumn) is { } column
            ? column.GetNumericDomain()
            : null;
    }

    public void AddParentContributions(
        string parentTable, IReadOnlyDictionary<string, object[]> columnsByName, int rowCount)
    {
        AddParentContributions(parentTable, columnsByName, rowCount, frozen: false);
    }

    /// <summary>Adds a frozen parent's on-disk rows, with its computed columns filled in first.</summary>
    public void AddFrozenParentContributions(FrozenTableData frozen)
    {
        IReadOnlyDictionary<string, object[]> columnsByName = frozen.RawColumns;
        if (frozen.Table.ComputedColumns.Count > 0)
        {
            // The copy keeps the frozen raw columns unchanged and matches names ignoring case.
            var withComputed = new Dictionary<string, object[]>(frozen.RawColumns, StringComparer.OrdinalIgnoreCase);
            _computedValues.AddValues(
                frozen.Table, withComputed, frozen.RowCount,
                column => IsParentKey(frozen.Table.Object, column));
            columnsByName = withComputed;
        }

        AddFrozenParentContributions(frozen.Table.Object, columnsByName, frozen.RowCount);
    }

    public void AddFrozenParentContributions(
        string parentTable, IReadOnlyDictionary<string, object[]> columnsByName, int rowCount)
    {
        AddParentContributions(parentTable, columnsByName, rowCount, frozen: true);
    }

    /// <summary>Planned bindings per child table.</summary>
    private readonly Dictionary<string, IReadOnlyList<FkBinding>> _bindingsByChild =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<RowScopedJoinBinding>> _rowScopedJoinsByChild =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<string>> _rowScopedJoinWarnings =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Parent tables a NOT-NULL FK/ETL edge reaches — emitting the child must also emit ≥1 of these.</summary>
    private readonly HashSet<string> _nonEmptyRequiredParents =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Target tables indexed by parent-table name — reverse of <see cref="_bindingsByChild"/>.
    /// Used by <see cref="AddParentContributions(string, IReadOnlyDictionary{string, object[]}, int, bool)"/> to locate every target of a parent,
    /// even those registered by earlier child tables whose bindings live on a different child key.</summary>
    private readonly Dictionary<string, HashSet<FkTarget>> _targetsByParent =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Edges that bound no parent, grouped by reason.</summary>
    public UnboundEdgeDiagnostics UnboundEdges { get; } = new();

    private readonly Dictionary<string, List<string>> _diagnosticsByChild =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Resolves the per-edge NOT EXISTS anti-join against the child's own CHECK IN
    /// domains — in-domain tuples always match the parent, so the miss draw cannot be
    /// plain parent rows.
    /// </summary>
    private readonly AntiJoinBindingResolver _antiJoins = new();

    /// <summary>Computed columns of frozen parents, filled in before their key tuples enter the pool.</summary>
    private readonly ComputedColumnValues _computedValues = new();

    /// <summary>
    /// The detail of the first frozen-parent coverage gap, or null when there is none.
    /// </summary>
    public string? FrozenCoverageGapFor(
        IReadOnlySet<string> tablesToGenerate, IReadOnlySet<string> frozenTables)
    {
        return FrozenCoverageGaps(tablesToGenerate, frozenTables).FirstOrDefault()?.Detail;
    }

    public IEnumerable<FrozenCoverageGap> FrozenCoverageGaps(
        IReadOnlySet<string> tablesToGenerate, IReadOnlySet<string> frozenTables)
    {
        foreach (var child in tablesToGenerate.OrderBy(name => name, StringComparer.Ordinal))
        {
            _tablesByName.TryGetValue(child, out var childTable);
            // Each planned binding is checked part by part, because a folded binding can draw from
            // several targets.
            foreach (var (planned, part) in BindingsFor(child).SelectMany(
                         planned => planned.Parts.Select(part => (planned, part))))
            {
                var binding = part;
                if (!frozenTables.Contains(binding.Target.ParentTable))
                {
                    continue;
                }

                // An empty pool means every on-disk row was missing or dropped as over-wide;
                // OverWideDetail tells which.
                if (_pool.IsEmpty(binding.Target))
                {
                    yield return new FrozenCoverageGap(
                        child,
                        binding.Target.ParentTable,
                        binding.ChildColumns,
                        binding.Target.CanonicalColumns,
                        $"Frozen parent '{binding.Target.ParentTable}' has no on-disk key tuple usable by "
                        + $"'{child}' ({string.Join(", ", binding.ChildColumns)} -> {string.Join(", ", binding.Target.CanonicalColumns)})."
                        + OverWideDetail(binding.Target, frozenTables));
                    continue;
                }

                // A child PK/UNIQUE must not draw keys the parent can never hold: with
                // fewer distinct usable tuples than rows the primary key is structurally
                // violated, and the server rejects the whole load for it. This is a
                // parent-after-child CSV order the user can reach (frozen tables load
                // first), so the gap is stated explicitly instead of surfacing as
                // unexplained rejected rows.
                if (childTable is not null
                    && RequiresDistinctDraw(childTable, binding))
                {
                    var drawable = _pool.DistinctCount(DistinctDrawPool(planned, binding));
                    var childRows = childTable.RowCount;
                    // Zero child rows need no keys, so they never report a gap.
                    if (childRows > 0 && drawable < childRows)
                    {
                        yield return new FrozenCoverageGap(
                            child,
                            binding.Target.ParentTable,
                            binding.ChildColumns,
                            binding.Target.CanonicalColumns,
                            $"Frozen parent '{binding.Target.ParentTable}' offers {drawable} distinct key "
                            + $"tuple(s) usable by '{child}', but its unique foreign key "
                            + $"({string.Join(", ", binding.ChildColumns)}) needs {childRows}; over-wide parent keys "
                            + "were dropped to fit the child's compiled width."
                            + OverWideDetail(binding.Target, frozenTables));
                    }
                }
            }
        }
    }

    public sealed record FrozenCoverageGap(
        string Child,
        string ParentTable,
        IReadOnlyList<string> ChildColumns,
        IReadOnlyList<string> ParentColumns,
        string Detail);

    /// <summary>
    /// A composite binding that collapses to a single miss-anchored part draws
    /// distinct keys only off that part — the whole composite key does not
    /// have to be distinct. A pool from any other part would over-report
    /// distinctness (e.g. order lines draw item and warehouse independently).
    /// </summary>
    private FkTarget DistinctDrawPool(FkBinding planned, FkBinding part)
    {
        // An empty planned target falls back to the part's own pool, so distinct keys are not
        // counted as zero.
        return ReferenceEquals(part, planned.AnchorAlone) && !_pool.IsEmpty(planned.Target)
            ? planned.Target
            : part.Target;
    }

    /// <summary>
    /// Whether a child's UNIQUE/PRIMARY KEY demands distinct values for these columns:
    /// a draw with replacement could repeat one. Conservative — a nullable binding never
    /// qualifies (NULL-keyed rows may repeat in a unique key), nor does one that matches
    /// or misses only a fraction of its parent.
    /// </summary>
    private static bool RequiresDistinctDraw(TestbedTableState child, FkBinding binding)
    {
        if (binding.Nullable || binding.MatchFraction > 0 || binding.AntiJoinFraction > 0)
        {
            return false;
        }

        return ChildColumnsAreUnique(child, binding.ChildColumns);
    }

    private static bool ChildColumnsAreUnique(TestbedTableState child, IReadOnlyList<string> childColumns)
    {
        // A single unique child column is a key on its own.
        if (childColumns.Count == 1 && child.FindColumn(childColumns[0])?.Unique == true)
        {
            return true;
        }

        // The bound columns must be exactly the primary key's members; a superset or subset does
        // not qualify.
        return child.PrimaryKey.Count == childColumns.Count
            && child.PrimaryKey.All(pk => childColumns.Any(c => string.Equals(c, pk, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>Pre-populates the pool with every row of an already-generated (or CSV-loaded) parent table, once per candidate key tuple. No-op for parents nothing was planned to FK onto — the common case.</summary>
    private void AddParentContributions(
        string parentTable,
        IReadOnlyDictionary<string, object[]> columnsByName,
        int rowCount,
        bool frozen)
    {
        if (!_targetsByParent.TryGetValue(parentTable, out var targets))
        {
            return;
        }

        foreach (var target in targets)
        {
            // A target whose key columns are absent from these columns yields null and adds
            // nothing.
            var vectors = target.KeyVectors(columnsByName);
            if (vectors is null)
            {
                continue;
            }

            for (var r = 0; r < rowCount; r++)
            {
                var tuple = new object[vectors.Length];
                for (var c = 0; c < vectors.Length; c++)
                {
                    tuple[c] = vectors[c][r];
                }

                // Only frozen rows are checked for width; generated rows are assumed to fit.
                if (frozen && OverWideColumn(parentTable, target, tuple) is { } overWide)
                {
                    NoteDroppedFrozenKey(target, overWide);
                    continue;
                }

                _pool.Add(target, tuple);
            }
        }
    }

    /// <summary>The first key column of <paramref name="tuple"/> whose on-disk value exceeds its parent column's effective platform width, or null.</summary>
    private OverWideKey? OverWideColumn(string parentTable, FkTarget target, IReadOnlyList<object> tuple)
    {
        for (var c = 0; c < tuple.Count; c++)
        {
            // Key constraints exist only after Plan, so this width check assumes planning is done.
            var column = KeyConstraintFor(parentTable, target.CanonicalColumns[c])?.EffectiveWidth;
            if (column is not { } width)
            {
                continue;
            }

            var value = ValueStringifier.Stringify(tuple[c]);
            if (value is not null && value.Length > width)
            {
                return new OverWideKey(target.CanonicalColumns[c], width, value.Length);
            }
        }

        return null;
    }

    private readonly Dictionary<FkTarget, OverWideKey> _droppedFrozenKeys = [];

    private void NoteDroppedFrozenKey(FkTarget target, OverWideKey dropped)
    {
        // The longest dropped value per target is kept, so the message reports the worst case.
        if (!_droppedFrozenKeys.TryGetValue(target, out var recorded) || recorded.Length < dropped.Length)
        {
            _droppedFrozenKeys[target] = dropped;
        }
    }

    private readonly record struct OverWideKey(string Column, int CompiledWidth, int Length);

    /// <summary>The note on over-wide on-disk keys dropped for <paramref name="target"/>, with the remedy; empty when none were dropped.</summary>
    private string OverWideDetail(FkTarget target, IReadOnlySet<string> frozenTables)
    {
        if (!_droppedFrozenKeys.TryGetValue(target, out var dropped))
        {
            return string.Empty;
        }

        var holders = FrozenKeyHolders(target.ParentTable, frozenTables);
        var remedy = holders.Count == 0
            ? "Delete the parent's CSV and generate it again so its keys fit."
            : "Delete the CSVs of the parent and of the tables built on its keys ("
              + string.Join(", ", holders.Select(holder => "'" + holder + "'"))
              + "), then generate them again so its keys fit.";
        return $" On-disk values of '{dropped.Column}' are up to {dropped.Length} characters, but the narrowest key "
               + $"column drawing from it is {dropped.CompiledWidth} wide. {remedy}";
    }

    /// <summary>Frozen tables that bind, directly or through other frozen tables, to <paramref name="parentTable"/>'s keys.</summary>
    private List<string> FrozenKeyHolders(string parentTable, IReadOnlySet<string> frozenTables)
    {
        // The parent itself seeds the search so self-cycles end, and is removed before returning.
        var holders = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { parentTable };
        var frontier = new Queue<string>([parentTable]);
        while (frontier.TryDequeue(out var parent))
        {
            foreach (var (childTable, childBindings) in _bindingsByChild)
            {
                // Add returns false for a table already visited, so the search ends even when
                // frozen tables bind in a cycle.
                if (!frozenTables.Contains(childTable)
                    || !childBindings.SelectMany(b => b.Parts)
                        .Any(part => string.Equals(part.Target.ParentTable, parent, StringComparison.OrdinalIgnoreCase))
                    || !holders.Add(childTable))
                {
                    continue;
                }

                frontier.Enqueue(childTable);
            }
        }

        holders.Remove(parentTable);
        return holders.OrderBy(name => name, StringComparer.Ordinal).ToList();
    }

    /// <summary>
    /// Makes <paramref name="target"/>'s parent key tuples drawable and indexes its key
    /// columns. A target whose parent is not generated is recorded as unbound instead.
    /// </summary>
    private void RegisterAndCache(FkTarget target, bool requiresNonEmptyParent)
    {
        // Bind only to real tables — an edge to an unknown parent would point generation at nothing.
        if (!_tablesByName.ContainsKey(target.ParentTable))
        {
            // Name matching here is exact lookup in _tablesByName, with no ETL-style resolution.
            UnboundEdges.Record(
                "FK binding(s) whose parent has no generated table of that exact spelling; their values are not drawn from a parent",
                $"'{target.ParentTable}'");
            return;
        }

        // Registration must come before any parent rows are added, because AddParentContributions
        // only fills targets listed in _targetsByParent.
        _pool.Register(target);
        if (requiresNonEmptyParent)
        {
            _nonEmptyRequiredParents.Add(target.ParentTable);
        }

        if (!_targetsByParent.TryGetValue(target.ParentTable, out var targets))
        {
            targets = [];
            _targetsByParent[target.ParentTable] = targets;
        }

        // The target set drops duplicates, so registering one target from many children adds its
        // rows only once.
        targets.Add(target);

        if (!_parentKeyColumns.TryGetValue(target.ParentTable, out var keyColumns))
        {
            keyColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _parentKeyColumns[target.ParentTable] = keyColumns;
        }

        foreach (var column in target.CanonicalColumns)
        {
            keyColumns.Add(column);
        }

        if (target.CanonicalColumns.Count == 1)
        {
            if (!_singleColumnParentKeys.TryGetValue(target.ParentTable, out var keys))
            {
                keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                _singleColumnParentKeys[target.ParentTable] = keys;
            }

            keys.Add(target.CanonicalColumns[0]);
        }
    }

    /// <summary>
    /// A non-nullable binding needs at least one parent row, unless it references its
    /// own table — cyclic tables must support empty generation.
    /// </summary>
    private static bool RequiresNonEmptyParentFor(TestbedTableState child, FkTarget target, bool nullable)
    {
        return !nullable
               && !string.Equals(child.Object, target.ParentTable, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// NULL policy for a (possibly composite) join key: nullable only when every column is
    /// declared and nullable; the null fraction is the largest column fraction, and zero when
    /// the key is not nullable or a column has a default.
    /// </summary>
    private (double NullFraction, bool Nullable) CompositeNullPolicy(
        TestbedTableState child, IReadOnlyList<string> childColumns)
    {
        var nullable = true;
        var hasDefault = false;
        double fraction = 0;
        foreach (var name in childColumns)
        {
            var column = ResolveChildColumn(child, name);
            // A single undeclared or NOT NULL column makes the whole key not nullable.
            nullable &= column is not null && column.Nullable;
            hasDefault |= column?.HasDefault == true;
            var columnFraction = column?.NullFraction
                ?? SpecDefaults.BaselineNullFraction(column?.HasDefault == true);
            fraction = Math.Max(fraction, columnFraction);
        }

        // For example, nullable columns with fractions 0.1 and 0.3 and no default give (0.3,
        // true); a default gives (0, true).
        return (nullable && !hasDefault ? fraction : 0, nullable);
    }

    /// <summary>
    /// Whether the child column is nullable. Declared columns return their real flag; bound keys without a declaration are treated as not nullable.
    /// </summary>
    private bool IsNullable(TestbedTableState child, string columnName)
    {
        return ResolveChildColumn(child, columnName)?.Nullable ?? false;
    }
}
