using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Enumerates the structural facts the procedure bodies imply that no faker can realize, read
/// straight off the recorded state: enum domains, date pairs, foreign keys and join edges.
/// </summary>
public sealed class UnsolvedConstraintLister : IUnsolvedConstraintLister
{
    public const int SchemaVersion = 7;

    private readonly IStateStore _store;

    public UnsolvedConstraintLister(IFileSystem? fileSystem = null)
        : this(fileSystem, new TestbedStateStore(fileSystem)) { }

    internal UnsolvedConstraintLister(IFileSystem? fileSystem, IStateStore store)
    {
        _ = fileSystem;
        _store = store;
    }

    public async Task<Result<IReadOnlyList<UnsolvedConstraint>>> ListAsync(
        string workspace,
        string? objectRequest,
        bool includeNonCoverable = false,
        bool fillableOnly = false,
        CancellationToken cancellationToken = default)
    {
        var snapshot = await ListSnapshotAsync(workspace, objectRequest, includeNonCoverable, fillableOnly, cancellationToken);
        return snapshot.Ok
            ? Result<IReadOnlyList<UnsolvedConstraint>>.Success(snapshot.Data.Constraints)
            : Result<IReadOnlyList<UnsolvedConstraint>>.Failure(snapshot.Error);
    }

    /// <summary>
    /// Lists the constraints of the whole workspace, or of one object when
    /// <paramref name="objectRequest"/> names one. <paramref name="fillableOnly"/> hides rows
    /// that name no branch, table or column.
    /// </summary>
    public async Task<Result<UnsolvedViewSnapshot>> ListSnapshotAsync(
        string workspace,
        string? objectRequest,
        bool includeNonCoverable = false,
        bool fillableOnly = false,
        CancellationToken cancellationToken = default)
    {
        var read = await _store.ReadAsync(workspace, cancellationToken);
        if (!read.Ok)
        {
            return Result<UnsolvedViewSnapshot>.Failure(read.Error);
        }

        var state = read.Data;
        var listing = new WorkloadListing(state, includeNonCoverable, fillableOnly);
        var candidates = listing.Candidates;
        // A missing or blank request lists the whole workspace with no scope.
        if (string.IsNullOrWhiteSpace(objectRequest))
        {
            return Result<UnsolvedViewSnapshot>.Success(listing.Snapshot(candidates, null));
        }

        var match = state.FindObject(objectRequest);
        if (match is null)
        {
            return Result<UnsolvedViewSnapshot>.Failure(
                "TBD0017",
                "No object '" + objectRequest + "' found in the testbed state.");
        }

        return Result<UnsolvedViewSnapshot>.Success(listing.Snapshot(listing.Affecting(candidates, match), match));
    }

    /// <summary>
    /// Lists the constraints of several objects against one read of the state; requests that
    /// name no object are reported back, and an object requested twice is listed once.
    /// </summary>
    public async Task<Result<UnsolvedViewBatch>> ListSnapshotsAsync(
        string workspace,
        IReadOnlyCollection<string> objectRequests,
        bool includeNonCoverable = false,
        bool fillableOnly = false,
        CancellationToken cancellationToken = default)
    {
        var read = await _store.ReadAsync(workspace, cancellationToken);
        if (!read.Ok)
        {
            return Result<UnsolvedViewBatch>.Failure(read.Error);
        }

        var state = read.Data;
        var listing = new WorkloadListing(state, includeNonCoverable, fillableOnly);
        // Candidates is a lazy concatenation; it is materialized once here so the index positions
        // stay stable and the workload is built once for the whole batch.
        var byName = new ConstraintsByName([.. listing.Candidates]);
        var snapshots = new List<UnsolvedViewSnapshot>();
        var missing = new List<string>();
        // Reference equality on the resolved object makes two spellings of the same request count
        // as one, while distinct objects that compare equal by value would still each be listed.
        var seen = new HashSet<ITestbedObjectState>(ReferenceEqualityComparer.Instance);
        foreach (var request in objectRequests)
        {
            var match = state.FindObject(request);
            if (match is null)
            {
                missing.Add(request);
            }
            else if (seen.Add(match))
            {
                snapshots.Add(listing.Snapshot(listing.Affecting(byName.Naming(match.Object), match), match));
            }
        }

        return Result<UnsolvedViewBatch>.Success(new UnsolvedViewBatch(snapshots, missing));
    }

    /// <summary>
    /// The workload, the table universe and the indexes built from one state, shared by the
    /// single-object and the batched listing so both filter alike.
    /// </summary>
    private sealed class WorkloadListing
    {
        public WorkloadListing(TestbedState state, bool includeNonCoverable, bool fillableOnly)
        {
            Candidates = state.GetUnresolvedConstraints()
                .Concat(new CalendarColumnConstraints(state).Rows())
                .Concat(new DatePairConstraints(state).Rows());
            _referencedColumns = BuildReferencedColumns(state);
            _tableUniverse = new TableUniverse(state);
            _joins = BuildJoinIndex(state);
            _declaredFkEdges = BuildDeclaredForeignKeyEdges(state, _tableUniverse);
            _enforcedForeignKeys = BuildEnforcedForeignKeyRows(state);
            // Branches that already have a predicate fill drop out, unless the caller asked
            // for every row.
            _resolved = includeNonCoverable
                ? new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                : new HashSet<string>(state.PredicateFills.Select(f => f.BranchId), StringComparer.OrdinalIgnoreCase);
            _fillableOnly = fillableOnly;
        }

        /// <summary>
        /// The workload's rows before filtering.
        /// </summary>
        public IEnumerable<UnsolvedConstraint> Candidates { get; }

        public IEnumerable<UnsolvedConstraint> Affecting(
            IEnumerable<UnsolvedConstraint> rows,
            ITestbedObjectState match)
        {
            if (match is not TestbedTableState table)
            {
                // Objects other than tables are matched only by exact, case-sensitive equality
                // with the row's own object.
                return rows.Where(constraint => string.Equals(constraint.Object, match.Object, StringComparison.Ordinal));
            }
            // A table matches a row that is on it, or that names it on either side of a join or in
            // any predicate column.
            return rows.Where(constraint => ConstraintAffectsTable(constraint, table.Object)
                // The parent side of a join is not constrained by it.
                && !IsParentSideOfJoin(constraint, table, _joins, _tableUniverse));
        }

        /// <summary>
        /// <paramref name="match"/> is null for a listing taken without resolving an object:
        /// the view then has no scope and lists no affected objects.
        /// </summary>
        public UnsolvedViewSnapshot Snapshot(IEnumerable<UnsolvedConstraint> rows, ITestbedObjectState? match)
        {
            // The order matters. IsRelevant checks the mined table names before they are
            // rewritten. Keep runs after the rewrite, so a join whose sides did not resolve, and
            // whose Table was cleared, drops out under fillableOnly. Join edges are merged only
            // after every filter, so dropped rows contribute no evidence.
            var filtered = rows
                .Where(c => IsRelevant(c, _referencedColumns) && !IsEnforcedForeignKey(c, _enforcedForeignKeys))
                .Select(c => WithAuthorableIdentifiers(c, _tableUniverse, _joins))
                .Where(c => Keep(c, _resolved, _fillableOnly));
            var scope = match is null ? null : new UnsolvedViewScope(match.CodeUnitId, match.Object);
            var constraints = ReconcileJoinEdges(filtered, _joins, _declaredFkEdges, _tableUniverse);
            var affectedObjects = match is null
                ? new List<string>()
                : constraints
                    .SelectMany(constraint => new[] { constraint.Object }
                        .Concat(ReadingRoutines(constraint)))
                    .Where(objectName => !TestbedObjectName.Matches(objectName, match.Object))
                    .Distinct(StringComparer.Ordinal)
                    .OrderBy(objectName => objectName, StringComparer.Ordinal)
                    .ToList();
            // Affected objects are listed only for a scoped request.
            var files = match is null ? new List<string>() : affectedObjects;
            return new UnsolvedViewSnapshot(
                constraints,
                UnsolvedView.From(constraints, SchemaVersion, scope, files),
                match?.ArtifactsPath);
        }

        private readonly ReferencedColumns _referencedColumns;
        private readonly TableUniverse _tableUniverse;
        private readonly Dictionary<(string Procedure, string Site), ProcedureJoinState> _joins;
        private readonly HashSet<EdgeKey> _declaredFkEdges;
        private readonly HashSet<(string Table, string Reference)> _enforcedForeignKeys;
        private readonly HashSet<string> _resolved;
        private readonly bool _fillableOnly;
    }

    /// <summary>
    /// Groups a workload by the object each row is about and the tables it names, so a batch of
    /// requests indexes the rows once instead of scanning them once per request.
    /// </summary>
    private sealed class ConstraintsByName
    {
        private readonly IReadOnlyList<UnsolvedConstraint> _rows;
        private readonly RowsByKey _byObject = new();
        private readonly RowsByKey _byTableName = new();

        public ConstraintsByName(IReadOnlyList<UnsolvedConstraint> rows)
        {
            _rows = rows;
            for (var index = 0; index < rows.Count; index += 1)
            {
                // Each row is indexed under its object and under every table it names, with empty
                // table names skipped, so Naming sees the same rows that ConstraintAffectsTable
                // would test.
                var constraint = rows[index];
                _byObject.Add(constraint.Object, index);
                _byTableName.Add(TableKey(constraint.Table), index);
                _byTableName.Add(TableKey(constraint.RightTable), index);
                foreach (var column in constraint.Columns ?? [])
                {
                    _byTableName.Add(TableKey(column.Table), index);
                }
            }
        }

        /// <summary>
        /// The rows on <paramref name="objectName"/> or that name it, in listing order.
        /// </summary>
        public IEnumerable<UnsolvedConstraint> Naming(string objectName)
        {
            // Union drops a row that is both on the object and names one of its tables, and Order
            // puts the indices back in listing order, so a batched snapshot lists its rows in the
            // same order as a single-object one.
            var order = _byObject.For(objectName).Union(_byTableName.For(TestbedObjectName.Normalize(objectName))).Order();
            return order.Select(i => _rows[i]);
        }

        private static string? TableKey(string? table) =>
            string.IsNullOrEmpty(table) ? null : TestbedObjectName.Normalize(table);
    }

    private static IEnumerable<string> ReadingRoutines(UnsolvedConstraint constraint) =>
        constraint.Kind != "date_pair"
            ? []
            : constraint.SourceEvidence
                .Where(pointer => pointer.Contains(':'))
                .Select(pointer => pointer[..pointer.LastIndexOf(':')]);

    private static bool Keep(
        UnsolvedConstraint constraint,
        HashSet<string> resolved,
        bool fillableOnly)
    {
        var branch = constraint.BranchId;
        // A row without a branch cannot be resolved by a predicate fill, so it stays unless
        // fillableOnly asks for rows that name a target.
        if (string.IsNullOrEmpty(branch))
        {
            return !fillableOnly;
        }

        if (resolved.Contains(branch))
        {
            return false;
        }

        // Under fillableOnly, a branch row also needs a non-empty table and column. A join whose
        // sides did not resolve has both cleared here and drops out.
        return !fillableOnly || constraint is
        {
            Table: { Length: > 0 },
            Column: { Length: > 0 },
        };
    }

    private static HashSet<(string Table, string Reference)> BuildEnforcedForeignKeyRows(TestbedState state)
    {
        var tables = state.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            .Select(table => table.Object)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var rows = new HashSet<(string Table, string Reference)>();
        foreach (var table in state.Tables)
        {
            for (var index = 0; index < table.ForeignKeys.Count; index += 1)
            {
                var foreignKey = table.ForeignKeys[index];
                // A foreign key counts as enforced only when it carries no confidence, names a
                // referenced column, and its parent is a catalogue object of type TABLE. Fk rows
                // pointing at it are then hidden.
                if (foreignKey.Confidence is null
                    && foreignKey.ReferencedColumn.Length > 0
                    && tables.Contains(foreignKey.ParentTable))
                {
                    // The pointer is built by the same ForeignKeyEvidence call that fk rows carry
                    // as their evidence, so the pair matches IsEnforcedForeignKey's lookup
                    // exactly.
                    rows.Add((table.Object, TestbedTableState.ForeignKeyEvidence(index)));
                }
            }
        }

        return rows;
    }

    private static bool IsEnforcedForeignKey(
        UnsolvedConstraint constraint,
        HashSet<(string Table, string Reference)> enforcedForeignKeys) =>
        constraint.Kind == "fk"
        && constraint.SourceEvidence is [var reference]
        && enforcedForeignKeys.Contains((constraint.Object, reference));

    /// <summary>
    /// Whether this table is the parent side of the join the constraint came from: it is
    /// exactly one of the two sides, its join columns are its whole primary key, and the
    /// other side either does not resolve or is not joined on its own whole primary key.
    /// </summary>
    private static bool IsParentSideOfJoin(
        UnsolvedConstraint constraint,
        TestbedTableState table,
        Dictionary<(string Procedure, string Site), ProcedureJoinState> joins,
        TableUniverse tableUniverse)
    {
        if (!TryResolveJoin(constraint, joins, out var join))
        {
            return false;
        }
        bool IsTable(string side) => tableUniverse.Resolve(side) is { } resolved
            && string.Equals(resolved.Object, table.Object, StringComparison.Ordinal);
        var thisIsLeft = IsTable(join.LeftTable);
        // Equal answers mean the table is on neither side, or on both as in a self-join. Neither
        // case makes it a parent.
        if (thisIsLeft == IsTable(join.RightTable))
        {
            // Neither side, or both sides as in a self-join.
            return false;
        }
        var thisColumns = thisIsLeft ? join.LeftColumns : join.RightColumns;
        var otherColumns = thisIsLeft ? join.RightColumns : join.LeftColumns;
        var otherTable = thisIsLeft ? join.RightTable : join.LeftTable;
        if (!IsWholePrimaryKey(table, thisColumns))
        {
            return false;
        }
        var otherResolved = tableUniverse.Resolve(otherTable);
        // If the other side does not resolve, it cannot be shown to be keyed on its primary key,
        // so this side counts as the parent.
        return otherResolved is null || !IsWholePrimaryKey(otherResolved, otherColumns);
    }

    private static bool IsWholePrimaryKey(TestbedTableState table, IReadOnlyList<string> columns) =>
        table.PrimaryKey.Count > 0
        && columns.Select(name => TestbedObjectName.Normalize(name)).ToHashSet(StringComparer.Ordinal)
            .SetEquals(table.PrimaryKey.Select(name => TestbedObjectName.Normalize(name)));

    /// <summary>
    /// Whole-key test: the primary key, a single column inferred unique, or one of the
    /// table's unique keys within the side.
    /// </summary>
    private static bool IsWholeKey(TestbedTableState table, IReadOnlyList<string> columns)
    {
        if (IsWholePrimaryKey(table, columns))
        {
            return true;
        }
        var resolved = columns.Select(table.FindColumnIgnoringQuotes).OfType<ColumnState>().ToList();
        // If any join column is not found on the table, the side is not treated as a key.
        if (resolved.Count != columns.Count)
        {
            return false;
        }
        var side = resolved.Select(column => column.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        // A single column marked as inferred unique counts as a key on its own. For several
        // columns, only a declared unique key equal to exactly those columns counts.
        return resolved is [{ InferredUnique: true }]
               || KeyUniverseIndex.UniqueKeysWithin(table, side).Any(key => side.SetEquals(key));
    }

    private static HashSet<EdgeKey> BuildDeclaredForeignKeyEdges(
        TestbedState state,
        TableUniverse tableUniverse)
    {
        var edges = new HashSet<EdgeKey>();
        foreach (var table in state.Tables)
        {
            foreach (var foreignKey in table.ForeignKeys)
            {
                edges.Add(EdgeKey.Of(
                    tableUniverse,
                    table.Object,
                    new[] { foreignKey.Column },
                    foreignKey.ParentTable,
                    new[] { foreignKey.ReferencedColumn }));
            }

            foreach (var group in table.ForeignKeyGroups)
            {
                edges.Add(EdgeKey.Of(tableUniverse, table.Object, group.ChildColumns, group.ParentTable, group.ParentColumns));
                // Child and parent columns are paired by position. If the two lists differ in
                // length, the extra columns get no single-column edge and appear only in the
                // whole-group edge.
                var pairs = Math.Min(group.ChildColumns.Count, group.ParentColumns.Count);
                for (var index = 0; index < pairs; index += 1)
                {
                    edges.Add(EdgeKey.Of(tableUniverse, table.Object, new[] { group.ChildColumns[index] }, group.ParentTable, new[] { group.ParentColumns[index] }));
                }
            }
        }

        return edges;
    }

    /// <summary>
    /// One row per join edge: rows of the same edge are merged into the first, whose evidence
    /// then lists every contributing object and site. A join edge the catalogue already
    /// declares as a foreign key is dropped.
    /// </summary>
    private static IReadOnlyList<UnsolvedConstraint> ReconcileJoinEdges(
        IEnumerable<UnsolvedConstraint> rows,
        Dictionary<(string Procedure, string Site), ProcedureJoinState> joins,
        HashSet<EdgeKey> declaredFkEdges,
        TableUniverse tableUniverse)
    {
        var kept = new List<UnsolvedConstraint>();
        var edges = new Dictionary<EdgeKey, int>();
        var contributors = new Dictionary<EdgeKey, SortedSet<string>>();
        foreach (var row in rows)
        {
            if (!TryResolveJoin(row, joins, out var join))
            {
                kept.Add(row);
                continue;
            }

            var key = EdgeKey.Of(tableUniverse, join.LeftTable, join.LeftColumns, join.RightTable, join.RightColumns);
            // EdgeKey is unordered, so a join written in either direction matches the declared
            // foreign key. The column-by-column edges added for composite groups also let a
            // single-column join on one pair of the group match.
            if (declaredFkEdges.Contains(key))
            {
                continue;
            }

            // TryResolveJoin has already required exactly one evidence pointer, so index 0 exists.
            // The contributor reads as "object:site", for example "dbo.LoadOrders:joins[2]".
            var contributor = row.Object + ":" + row.SourceEvidence[0];
            if (edges.ContainsKey(key))
            {
                contributors[key].Add(contributor);
            }
            else
            {
                // Stores the position of the first row of the edge, so the merged row takes the
                // place of its first occurrence and the listing order is kept.
                edges[key] = kept.Count;
                contributors[key] = new SortedSet<string>(StringComparer.Ordinal) { contributor };
                kept.Add(row);
            }
        }

        // Evidence is rewritten only after the loop, because rows later in the listing can still
        // add contributors to an edge that was seen earlier.
        foreach (var (key, at) in edges)
        {
            kept[at] = kept[at] with { SourceEvidence = contributors[key].ToArray() };
        }

        return kept;
    }

    /// <summary>
    /// An edge as an unordered pair of side signatures, so both directions and both spellings
    /// of a table that key alike compare equal.
    /// </summary>
    private readonly record struct EdgeKey(string SideA, string SideB)
    {
        public static EdgeKey Of(
            TableUniverse universe,
            string tableA,
            IReadOnlyList<string> columnsA,
            string tableB,
            IReadOnlyList<string> columnsB)
        {
            var signatureA = Signature(universe, tableA, columnsA);
            var signatureB = Signature(universe, tableB, columnsB);
            // Putting the lesser signature first, by ordinal comparison, makes the key symmetric.
            // For example, "orders(customer_id)" and "customers(id)" give the same key in either
            // direction.
            return string.CompareOrdinal(signatureA, signatureB) <= 0
                ? new EdgeKey(signatureA, signatureB)
                : new EdgeKey(signatureB, signatureA);
        }

        /// <summary>
        /// The table's key followed by its normalized columns: a spelling the catalogue does
        /// not know keys under itself.
        /// </summary>
        private static string Signature(TableUniverse universe, string table, IReadOnlyList<string> columns) =>
            universe.KeyFor(table) + "(" + string.Join("+", columns.Select(TestbedObjectName.Normalize)) + ")";
    }

    /// <summary>
    /// The (table, column) pairs the workload references, keyed by their normalized names,
    /// with every spelling of the table they were seen under.
    /// </summary>
    private sealed class ReferencedColumns
    {
        /// <summary>
        /// Distinct spellings under the pair, in listing order.
        /// </summary>
        public void Add(string table, string column)
        {
            var key = (TestbedObjectName.Normalize(table), TestbedObjectName.Normalize(column));
            if (!_spellings.TryGetValue(key, out var spellings))
            {
                _spellings[key] = [table];
            }
            else if (!spellings.Contains(table, StringComparer.Ordinal))
            {
                spellings.Add(table);
            }
        }

        public bool Contains(string table, string column) =>
            _spellings.TryGetValue((TestbedObjectName.Normalize(table), TestbedObjectName.Normalize(column)), out var spellings)
            && spellings.Any(spelling => TestbedObjectName.Matches(spelling, table));

        private readonly Dictionary<(string Table, string Column), List<string>> _spellings = new();
    }

    /// <summary>
    /// The catalogue's tables, indexed to resolve a mined table spelling to one table.
    /// </summary>
    private sealed class TableUniverse
    {
        private readonly TableNameResolver _resolver;

        public TableUniverse(TestbedState state) => _resolver = new(state.Tables);

        /// <summary>
        /// The table a spelling names, or null when none or more than one table claims it.
        /// </summary>
        public TestbedTableState? Resolve(string minedName) => _resolver.Resolve(minedName).Table;

        /// <summary>
        /// The catalogue's own spelling for the table the miner means.
        /// </summary>
        public string? ResolveSpelling(string minedName) =>
            Resolve(minedName) is { } table ? Authorable(table) : null;

        /// <summary>
        /// How an emitter may name this table: its bare name when that resolves back to it,
        /// its state key otherwise.
        /// </summary>
        public string Authorable(TestbedTableState table)
        {
            var bare = IdentifierNormalizer.StripQualifiedName(table.Object);
            // The bare name is used only when it resolves back to this very instance. If it is
            // ambiguous or names a different table, the full state key is used instead.
            return ReferenceEquals(_resolver.Resolve(bare).Table, table) ? bare : table.Object;
        }

        /// <summary>
        /// A lower-case key every spelling of one table resolves to.
        /// </summary>
        public string KeyFor(string table) =>
            (ResolveSpelling(table) ?? IdentifierNormalizer.StripQualifiedName(table)).ToLowerInvariant();
    }

    private static ReferencedColumns BuildReferencedColumns(TestbedState state)
    {
        var referenced = new ReferencedColumns();
        foreach (var constraint in state.GetUnresolvedConstraints())
        {
            if (constraint.Kind != "branch_predicate")
            {
                continue;
            }

            // When a predicate lists columns, only those are recorded, and the row's own Table and
            // Column are ignored.
            if (constraint.Columns is { Count: > 0 } columns)
            {
                foreach (var column in columns)
                {
                    if (!string.IsNullOrEmpty(column.Table) && !string.IsNullOrEmpty(column.Column))
                    {
                        referenced.Add(column.Table, column.Column);
                    }
                }
                continue;
            }

            if (!string.IsNullOrEmpty(constraint.Table) && !string.IsNullOrEmpty(constraint.Column))
            {
                referenced.Add(constraint.Table, constraint.Column);
            }
        }

        // Join sides also count as references, so an enum domain stays listed when its column is
        // used only in a join.
        foreach (var join in state.GetObjects().OfType<ITestbedConstraintSource>().SelectMany(source => source.Joins))
        {
            AddJoinSide(referenced, join.LeftTable, join.LeftColumns);
            AddJoinSide(referenced, join.RightTable, join.RightColumns);
        }

        return referenced;
    }

    private static void AddJoinSide(ReferencedColumns referenced, string table, IReadOnlyList<string> columns)
    {
        if (string.IsNullOrEmpty(table))
        {
            return;
        }

        foreach (var column in columns)
        {
            if (!string.IsNullOrEmpty(column))
            {
                referenced.Add(table, column);
            }
        }
    }

    private static Dictionary<(string Procedure, string Site), ProcedureJoinState> BuildJoinIndex(TestbedState state)
    {
        var joins = new Dictionary<(string Procedure, string Site), ProcedureJoinState>();
        foreach (var objectState in state.GetObjects())
        {
            if (objectState is ITestbedConstraintSource source)
            {
                for (var index = 0; index < source.Joins.Count; index += 1)
                {
                    // The site string "joins[i]" must match the evidence pointer that join_edge
                    // rows carry, or TryResolveJoin finds no join for them.
                    joins[(objectState.Object, $"joins[{index}]")] = source.Joins[index];
                }
            }
        }

        return joins;
    }

    /// <summary>
    /// Rewrites a join edge's sides in the names an emitter can use, with each side's key
    /// columns; a side that does not resolve clears the sides and is named in the detail.
    /// </summary>
    private static UnsolvedConstraint WithAuthorableIdentifiers(
        UnsolvedConstraint constraint,
        TableUniverse tableUniverse,
        Dictionary<(string Procedure, string Site), ProcedureJoinState> joins)
    {
        if (!TryResolveJoin(constraint, joins, out var join))
        {
            return constraint;
        }

        var left = tableUniverse.Resolve(join.LeftTable);
        var right = tableUniverse.Resolve(join.RightTable);
        // If either side does not resolve, both sides are cleared rather than half filled, and
        // each unresolved spelling is appended to the detail.
        if (left is null || right is null)
        {
            var unresolved = new List<string>();
            if (left is null)
            {
                unresolved.Add(join.LeftTable);
            }
            if (right is null)
            {
                unresolved.Add(join.RightTable);
            }
            return constraint with
            {
                Table = null,
                Column = null,
                RightTable = null,
                RightColumn = null,
                Detail = constraint.Detail + " (unresolved: " + string.Join(", ", unresolved) + ")",
            };
        }

        var leftName = tableUniverse.Authorable(left);
        var rightName = tableUniverse.Authorable(right);
        var leftKeys = JoinSideKeys.Of(left, join.LeftColumns);
        var rightKeys = JoinSideKeys.Of(right, join.RightColumns);
        return constraint with
        {
            Table = leftName,
            RightTable = rightName,
            Detail = join.Describe(leftName, rightName),
            TableKeyColumns = leftKeys.KeyColumns,
            RightTableKeyColumns = rightKeys.KeyColumns,
            ColumnIsKey = leftKeys.ColumnsAreKey,
            RightColumnIsKey = rightKeys.ColumnsAreKey,
        };
    }

    private static bool IsRelevant(UnsolvedConstraint constraint, ReferencedColumns referencedColumns)
    {
        // Only enum domains are filtered: they stay when the workload references their
        // column. Every other kind passes.
        if (constraint.Kind != "enum_domain")
        {
            return true;
        }

        return !string.IsNullOrEmpty(constraint.Table)
               && !string.IsNullOrEmpty(constraint.Column)
               && referencedColumns.Contains(constraint.Table, constraint.Column);
    }

    private static bool ConstraintAffectsTable(UnsolvedConstraint constraint, string tableName) =>
        string.Equals(constraint.Object, tableName, StringComparison.Ordinal)
        || TestbedObjectName.Matches(constraint.Table, tableName)
        || TestbedObjectName.Matches(constraint.RightTable, tableName)
        || (constraint.Columns is { Count: > 0 } columns
            && columns.Any(column => TestbedObjectName.Matches(column.Table, tableName)));

    /// <summary>
    /// Joins a join-edge constraint to the recorded join it came from: its single
    /// <c>SourceEvidence</c> pointer is the join's site within the constraint's object.
    /// </summary>
    private static bool TryResolveJoin(
        UnsolvedConstraint constraint,
        Dictionary<(string Procedure, string Site), ProcedureJoinState> joins,
        [NotNullWhen(true)] out ProcedureJoinState? join)
    {
        join = null;
        return constraint.Kind == "join_edge"
               && constraint.SourceEvidence is [var site]
               && joins.TryGetValue((constraint.Object, site), out join);
    }

    /// <summary>
    /// One side of a join: the table's referenceable key columns, and whether the side's
    /// columns are a whole key of the table.
    /// </summary>
    private readonly record struct JoinSideKeys(IReadOnlyList<string> KeyColumns, bool ColumnsAreKey)
    {
        public static JoinSideKeys Of(TestbedTableState table, IReadOnlyList<string> columns) =>
            new(
                table.ReferenceableKeyColumns().Select(IdentifierNormalizer.StripPart).Distinct(StringComparer.OrdinalIgnoreCase)
                    .Order(StringComparer.OrdinalIgnoreCase)
                    .ToList(),
                IsWholeKey(table, columns));
    }
}
