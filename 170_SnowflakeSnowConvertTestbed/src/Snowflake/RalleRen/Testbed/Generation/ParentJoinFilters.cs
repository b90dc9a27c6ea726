/*
 * Narrows the foreign key values a child table may draw from its parent to the parent rows that
 * pass a branch filter joining the two tables. The constructor indexes WHERE_FILTER branches that
 * mix column equalities with other conditions and registers each FK binding whose anchor columns
 * those equalities fully join. Capture evaluates the registered filters over a parent table's
 * generated rows and keeps only the key tuples that pass. DrawFor then hands those tuples to the
 * child. It therefore only sees results from parents captured before the child's binding is drawn;
 * before that it returns None.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed class ParentJoinFilters
{
    private readonly BranchPredicateIndex _predicates;
    private readonly LikeSyntax _likeSyntax;
    /// <summary>
    /// Keyed by binding instance identity, so only the exact FkBinding objects handed to Register
    /// are found later.
    /// </summary>
    private readonly Dictionary<FkBinding, List<string>> _branchesByBinding = new(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Parent table name, compared ignoring case, mapped to the binding targets and branches that
    /// Capture must evaluate for that parent.
    /// </summary>
    private readonly Dictionary<string, HashSet<FilteredTarget>> _capturesByParent = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Written by Capture and read by DrawFor; an empty list means that no admitted parent row
    /// passed that branch.
    /// </summary>
    private readonly ConcurrentDictionary<FilteredTarget, IReadOnlyList<IReadOnlyList<object>>> _accepted = new();

    public ParentJoinFilters(TestbedState state, ForeignKeyPlan fkPlan, BranchPredicateIndex predicates, LikeSyntax likeSyntax)
    {
        _predicates = predicates;
        _likeSyntax = likeSyntax;
        var filtersByColumn = IndexJoinFilters(state);
        // With no joining filters, every binding stays unregistered and Narrows is false
        // throughout.
        if (filtersByColumn.Count == 0) return;
        foreach (var (child, binding) in state.Tables.Select(table => table.Object).Distinct(StringComparer.OrdinalIgnoreCase)
            .SelectMany(child => fkPlan.BindingsFor(child).Select(binding => (child, binding))))
            Register(child, binding, filtersByColumn);
    }

    public void Capture(TestbedTableState parent, object[][] cells, IReadOnlyDictionary<string, object[]> columnsByName, int rowCount)
    {
        // Parents with no registered target are ignored, so Capture can be called for every
        // generated table.
        if (!_capturesByParent.TryGetValue(parent.Object, out var targets)) return;
        var columnIndex = parent.ColumnIndexByName();
        var evaluator = new RowPredicateEvaluator(parent.Columns, columnIndex, _likeSyntax, decideLiteralOnlyAtoms: false);
        foreach (var target in targets)
        {
            var filter = _predicates.ForTable(target.BranchId, parent.Object, columnIndex);
            if (filter is null) continue;
            var keyVectors = target.Target.KeyVectors(columnsByName);
            if (keyVectors is null) continue;
            // Any result other than Violated counts as passing, so a row whose predicate cannot be
            // decided still counts as accepted.
            var accepted = Accepted(target.Target, keyVectors, row => evaluator.Evaluate(filter, cells, row) != PredicateResult.Violated, rowCount);
            // A null result means the filter removed nothing, so no entry is stored and the
            // binding keeps its full key pool.
            if (accepted is not null) _accepted[target] = accepted;
        }
    }

    public bool Narrows(FkBinding binding) => _branchesByBinding.ContainsKey(binding);

    public JoinFilterDraw DrawFor(FkBinding binding)
    {
        if (!_branchesByBinding.TryGetValue(binding, out var branches)) return JoinFilterDraw.None;
        var tuples = new List<IReadOnlyList<IReadOnlyList<object>>>();
        var vacuous = new List<string>();
        foreach (var branch in branches)
        {
            // A branch with no captured entry is skipped; its parent was not captured yet or its
            // filter excluded no row.
            if (!_accepted.TryGetValue(new FilteredTarget(binding.Target, branch), out var branchTuples)) continue;
            // An empty list puts the branch among the vacuous ones: its filter rejects every
            // admitted parent key.
            if (branchTuples.Count > 0) tuples.Add(branchTuples);
            else vacuous.Add(branch);
        }
        return tuples.Count == 0 && vacuous.Count == 0 ? JoinFilterDraw.None : new JoinFilterDraw(tuples, vacuous);
    }

    private void Register(string child, FkBinding binding, Dictionary<string, List<JoinFilter>> filtersByColumn)
    {
        // Looking up only the first child column loses nothing, because Joins must pair anchor
        // position 0 anyway, so any filter that can join lists that column.
        if (binding.AnchorColumnCount == 0 || !filtersByColumn.TryGetValue(IdentifierNormalizer.StripPart(binding.ChildColumns[0]), out var candidates)) return;
        var childParts = IdentifierNormalizer.SplitQualifiedName(child);
        var parentParts = IdentifierNormalizer.SplitQualifiedName(binding.Target.ParentTable);
        foreach (var filter in candidates.Where(filter => filter.Joins(binding, childParts, parentParts)))
        {
            Bucket(_branchesByBinding, binding).Add(filter.BranchId);
            Bucket(_capturesByParent, binding.Target.ParentTable).Add(new FilteredTarget(binding.Target, filter.BranchId));
        }
    }

    private static Dictionary<string, List<JoinFilter>> IndexJoinFilters(TestbedState state)
    {
        var filters = state.GetObjects().OfType<ITestbedBranchSource>()
            .SelectMany(source => source.Branches.Select(branch => JoinFilter.From(source.BranchGlobalId(branch.BranchId), branch)))
            .OfType<JoinFilter>();
        var byColumn = new Dictionary<string, List<JoinFilter>>(StringComparer.OrdinalIgnoreCase);
        foreach (var (filter, column) in filters.SelectMany(filter => filter.Columns.Select(column => (filter, column))))
            Bucket(byColumn, column).Add(filter);
        return byColumn;
    }

    /// <summary>
    /// Returns the key tuples of the passing rows among those FkPool admits, or null when none are
    /// excluded. Example: three admitted rows with rows 0 and 2 passing give two tuples, since 2
    /// differs from 3; if all three pass, or none are admitted, the counts match and the result is
    /// null.
    /// </summary>
    private static IReadOnlyList<IReadOnlyList<object>>? Accepted(FkTarget target, object[][] keyVectors, Func<int, bool> passes, int rowCount)
    {
        var resolved = new List<IReadOnlyList<object>>();
        var admitted = 0;
        for (var row = 0; row < rowCount; row++)
        {
            // Builds one tuple per row, taking the row's value from each key column vector in
            // order.
            var values = keyVectors.Select(vector => vector[row]).ToArray();
            if (!FkPool.Admits(target, values)) continue;
            admitted++;
            if (passes(row)) resolved.Add(values);
        }
        return resolved.Count != admitted ? resolved : null;
    }

    /// <summary>
    /// Returns the item stored under the key and creates an empty one the first time the key is
    /// seen.
    /// </summary>
    private static TItem Bucket<TKey, TItem>(Dictionary<TKey, TItem> map, TKey key)
        where TKey : notnull where TItem : class, new()
    {
        if (!map.TryGetValue(key, out var item)) map[key] = item = new TItem();
        return item;
    }

    /// <summary>
    /// One parent target filtered by one branch; the key for both the capture sets and the accepted
    /// tuples.
    /// </summary>
    private readonly record struct FilteredTarget(FkTarget Target, string BranchId);

    /// A column reference with the name parts of its table.
    private readonly record struct ColumnRef(IReadOnlyList<string> TableParts, string Column)
    {
        public static ColumnRef Of(IReadOnlyList<string> tableParts, string column) => new(tableParts, IdentifierNormalizer.StripPart(column));

        public static ColumnRef Parse(string qualified)
        {
            var (table, column) = IdentifierNormalizer.SplitTableAndColumn(qualified);
            return Of(IdentifierNormalizer.SplitQualifiedName(table), column);
        }

        /// <summary>
        /// The column is compared ignoring case, and the tables are compared by SameTableBySuffix
        /// on their name parts.
        /// </summary>
        public bool Is(ColumnRef other) => string.Equals(Column, other.Column, StringComparison.OrdinalIgnoreCase)
            && IdentifierNormalizer.SameTableBySuffix(TableParts, other.TableParts);
    }

    /// A filter's <c>col1 = col2</c> conjunct.
    private sealed record ColumnEquality(ColumnRef Left, ColumnRef Right)
    {
        public static ColumnEquality? From(ExprState node)
        {
            if (node.GetCategory() != ExprCategory.Comparison) return null;
            var atoms = ExprAtoms.View(node);
            // Accepts only a comparison with = or == between exactly two columns, with no values
            // or parameters; a null atom list also rejects it, since a null count is not equal to
            // 0 or 2.
            if (!atoms.IsPlain || atoms.Columns?.Count != 2 || atoms.Values?.Count != 0 || atoms.Parameters?.Count != 0 || atoms.Operator is not ("=" or "==")) return null;
            return new ColumnEquality(ColumnRef.Parse(atoms.Columns[0]), ColumnRef.Parse(atoms.Columns[1]));
        }

        /// <summary>
        /// Order does not matter: either side of the equality may name the child column.
        /// </summary>
        public bool Pairs(ColumnRef child, ColumnRef parent) => Left.Is(child) && Right.Is(parent) || Left.Is(parent) && Right.Is(child);
    }

    /// A branch filter whose conjuncts hold at least one column equality and at least
    /// one other condition - <c>p.TenantId = c.TenantId AND p.Active = 1</c>.
    private sealed record JoinFilter(string BranchId, IReadOnlyList<ColumnEquality> Equalities)
    {
        public static JoinFilter? From(string branchId, ProcedureBranchState branch)
        {
            var predicate = branch.Predicate;
            if (predicate is null || !string.Equals(branch.ConstructKind, "WHERE_FILTER", StringComparison.OrdinalIgnoreCase)) return null;
            var conjuncts = Conjuncts(predicate).ToList();
            var equalities = conjuncts.Select(ColumnEquality.From).OfType<ColumnEquality>().ToArray();
            // A filter made only of equalities, or with no equality at all, is rejected, so each
            // kept filter joins and also narrows.
            return equalities.Length == conjuncts.Count || equalities.Length == 0 ? null : new JoinFilter(branchId, equalities);
        }

        /// <summary>
        /// These distinct column names become the index keys in IndexJoinFilters, without their
        /// table parts.
        /// </summary>
        public IEnumerable<string> Columns => Equalities.SelectMany(equality => new[] { equality.Left.Column, equality.Right.Column }).Distinct(StringComparer.OrdinalIgnoreCase);

        /// Every anchor position is joined by one of this filter's equalities, so the
        /// filter ranges over exactly the child's FK referent - its own join, not an
        /// incidental selective condition.
        public bool Joins(FkBinding binding, IReadOnlyList<string> childParts, IReadOnlyList<string> parentParts) => Enumerable.Range(0, binding.AnchorColumnCount).All(i => Equalities.Any(equality =>
            equality.Pairs(ColumnRef.Of(childParts, binding.ChildColumns[i]), ColumnRef.Of(parentParts, binding.ParentColumnOrder[i]))));

        /// The top-level conjuncts of a boolean expression: both operands of an
        /// <c>AND</c>, but never anything under an <c>OR</c> or <c>NOT</c>.
        private static IEnumerable<ExprState> Conjuncts(ExprState node)
        {
            // Any other node, including OR and NOT, is kept whole as one conjunct; nested ANDs are
            // flattened, and null arguments yield no conjuncts.
            if (node.Op != "and") return new[] { node };
            return (node.Args ?? Array.Empty<ExprState>()).SelectMany(Conjuncts);
        }
    }
}
