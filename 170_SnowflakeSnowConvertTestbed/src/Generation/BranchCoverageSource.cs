/*
 * Turns the branch predicates held in a TestbedState into per-table column plans that seed witness
 * rows, plus records of obligations that cannot be met. The constructor runs first: it splits
 * every branch from each branch source into column atoms and files each atom as a binding under
 * the last segment of its table name. Branches without atoms are dropped at once. ForTable is then
 * called per table to resolve each binding's column, build a demand and emit a satisfying-arm plan
 * and a negating-arm plan or drop. DropsForUnmatchedTables drops the bindings whose table key
 * matches none of the given tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Branch-coverage obligation source: turns <see cref="ProcedureBranchState"/> atoms into
/// binding/atom column plans plus the drops.
/// </summary>
internal sealed class BranchCoverageSource
{
    /// <summary>
    /// Phrases placed inside the warning text that ForTable builds when an atom gets no witness
    /// row.
    /// </summary>
    internal const string UnsatisfiablePhrase = "satisfiable within the column's effective domain";
    internal const string LikeOnNonStringPhrase = "which the generator does not model";

    /// <summary>
    /// Keyed case-insensitively by the last name segment only, so "sales.orders" and "ORDERS" share
    /// one list; ForTable checks the full qualifier later.
    /// </summary>
    private readonly Dictionary<string, List<AtomBinding>> _bindingsByTableKey =
        new(StringComparer.OrdinalIgnoreCase);
    private readonly List<ObligationDrop> _branchDrops = new();
    private readonly LikeSyntax _likeSyntax;

    public BranchCoverageSource(TestbedState state, LikeSyntax likeSyntax)
    {
        _likeSyntax = likeSyntax;

        // Binding order within each list follows the order of objects and branches here, and
        // ForTable emits plans in that order.
        foreach (var source in state.GetObjects().OfType<ITestbedBranchSource>())
        foreach (var branch in source.Branches)
        {
            var globalId = source.BranchGlobalId(branch.BranchId);
            var atoms = BranchColumnAtom.Collect(branch);
            // A branch with no column atoms cannot be tied to any table, so both of its arms are
            // dropped, with the raw predicate text as detail.
            if (atoms.Count == 0)
            {
                _branchDrops.AddRange(ObligationDrop.BothArms(
                    source.Object,
                    globalId,
                    ObligationDropReason.NoStructuredPredicate,
                    branch.PredicateText));
                continue;
            }

            foreach (var atom in atoms)
                AddBinding(atom, source.Object, globalId, branch.PredicateText);
        }
    }

    internal IReadOnlyList<ObligationDrop> BranchDrops => _branchDrops;

    /// <summary>
    /// Drops the atom obligations whose declared table is not among the given tables.
    /// </summary>
    internal IReadOnlyList<ObligationDrop> DropsForUnmatchedTables(
        IEnumerable<TestbedTableState> tables)
    {
        // Uses the same last-segment key as the binding dictionary, so a binding counts as handled
        // when its last segment matches, whatever its qualifiers.
        var handled = new HashSet<string>(tables.Select(table => BranchAtomBinder.LastSegment(table.Object)),
            StringComparer.OrdinalIgnoreCase);
        var drops = new List<ObligationDrop>();
        // Sorting the keys ordinally gives a stable drop order whatever the dictionary's
        // enumeration order is.
        foreach (var (table, bindings) in _bindingsByTableKey.OrderBy(
                     pair => pair.Key, StringComparer.Ordinal))
        {
            if (handled.Contains(table))
                continue;
            foreach (var binding in bindings)
                drops.AddRange(DropBothArms(
                    binding,
                    ObligationDropReason.ColumnNotOnTable,
                    $"{table}.{binding.Column}"));
        }

        return drops;
    }

    public (IReadOnlyList<BranchColumnPlan> Plans, IReadOnlyList<string> Warnings, IReadOnlyList<ObligationDrop> Drops)
        ForTable(
            TestbedTableState table,
            int rowCount,
            int baseSeed)
    {
        // A table with no bindings under its last segment yields three empty lists.
        if (!_bindingsByTableKey.TryGetValue(
                BranchAtomBinder.LastSegment(table.Object),
                out var bindings))
            return (Array.Empty<BranchColumnPlan>(), Array.Empty<string>(), Array.Empty<ObligationDrop>());

        var warnings = new List<string>();
        var drops = new List<ObligationDrop>();
        var columnIndex = table.ColumnIndexByName();
        // Computed once per table and shared by every binding's demand and negating-arm plan.
        var falseRows = BranchAtomBinder.FalseArmRowCount(rowCount);
        var plans = new List<BranchColumnPlan>();
        var tableParts = IdentifierNormalizer.SplitQualifiedName(table.Object);
        foreach (var b in bindings)
        {
            // Bindings that share the last segment but whose qualifiers do not match this table
            // are skipped without a drop.
            if (!IdentifierNormalizer.SameTableBySuffix(b.TableParts, tableParts))
                continue;
            // Checked after the suffix match, so an empty table only drops the obligations that
            // really belong to it.
            if (rowCount <= 0)
            {
                drops.AddRange(DropBothArms(b, ObligationDropReason.EmptyTable, table.Object));
                continue;
            }

            // Tries the atom's column name as written first, then the name DeclaredColumnBinder
            // maps it to among the table's columns.
            if (!columnIndex.TryGetValue(b.Column, out var columnIdx)
                && !columnIndex.TryGetValue(DeclaredColumnBinder.Bind(table.Columns, b.Column), out columnIdx))
            {
                drops.AddRange(DropBothArms(
                    b,
                    ObligationDropReason.ColumnNotOnTable,
                    $"{table.Object}.{b.Column}"));
                continue;
            }

            var column = table.Columns[columnIdx];
            // The seed key combines column and branch, e.g. "AMOUNT#3", so atoms on one column
            // from different branches draw different values; FalseArmPlan receives the same key.
            var atomSeed = Seeding.SeedFor(baseSeed, table.Object, column.Name + "#" + b.BranchId);
            var signature = ColumnDemandBuilder.Build(table, column, falseRows, atomSeed);
            var boundaryValues = BranchAtomBinder.BoundaryValues(signature, b.Operator, b.Values, b.Boundaries);
            var narrowedSignature = BranchAtomBinder.NarrowDemand(
                signature,
                b.Operator,
                b.Values,
                b.Boundaries,
                _likeSyntax,
                b.Like);
            // An atom stays plannable if it yields either boundary values or a narrowed demand;
            // only when both are missing is it unsatisfiable.
            if (boundaryValues.Count == 0 && narrowedSignature is null)
            {
                // LIKE on a non-string column gets its own warning; other modelled operators get
                // the unsatisfiable warning, and unmodelled ones get none, but all three cases
                // drop both arms.
                var normalized = PredicateOperators.Normalize(b.Operator);
                if (normalized == "LIKE" && signature.Kind != ValueKind.String)
                    warnings.Add(
                        $"{table.Object}.{column.Name}: branch {b.BranchId} ({b.Predicate}) " +
                        $"is a LIKE over a non-string column, {LikeOnNonStringPhrase}, so it " +
                        $"gets no witness row.");
                else if (PredicateOperators.IsModelled(b.Operator))
                    warnings.Add(
                        $"{table.Object}.{column.Name}: branch {b.BranchId} ({b.Predicate}) " +
                        $"is not {UnsatisfiablePhrase}, so it gets no witness row.");
                drops.AddRange(DropBothArms(
                    b,
                    ObligationDropReason.DomainUnsatisfiable,
                    $"{table.Object}.{column.Name}"));
                continue;
            }

            // A NULL default that satisfies the atom adds its domain value as one more boundary value.
            if (b.NullDefault is not null
                && NullDefaultAtom.DefaultSatisfies(signature.Kind, b.Operator, b.Values, b.NullDefault)
                && BranchAtomBinder.DomainValue(signature, b.NullDefault) is { } opp)
            {
                // Copies into an array one slot longer, e.g. two boundary values become three,
                // with the default's domain value last and flagged true.
                var real = boundaryValues;
                var withOpp = new BranchBoundaryValue[real.Count + 1];
                for (var bi = 0; bi < real.Count; bi++) withOpp[bi] = real[bi];
                withOpp[real.Count] = new BranchBoundaryValue(opp, true);
                boundaryValues = withOpp;
            }

            // The satisfying arm is always planned once the atom is satisfiable; ConjunctionId is
            // non-null only for root conjuncts.
            var positive = new BranchColumnPlan(
                columnIdx,
                b.BranchId,
                b.Predicate,
                boundaryValues,
                narrowedSignature,
                BranchArm.Satisfying,
                CreditMechanism.LiteralInversion,
                SourceObject: b.Object,
                ConjunctionId: b.ConjunctionId);
            plans.Add(positive);
            // The negating arm reuses the positive plan and the same seed inputs, and returns
            // either a plan or the reason it cannot be built.
            var (falseArm, falseDrop) = BranchAtomBinder.FalseArmPlan(
                positive,
                signature,
                b.Operator,
                b.Values,
                b.Boundaries,
                column.Unique,
                falseRows,
                baseSeed,
                table.Object,
                column.Name + "#" + b.BranchId,
                _likeSyntax,
                b.Like);
            // When neither a plan nor a drop reason comes back, nothing is recorded for the
            // negating arm.
            if (falseArm is not null)
                plans.Add(falseArm);
            else if (falseDrop is { } drop)
                drops.Add(Drop(b, BranchArm.Negating, drop, $"{table.Object}.{column.Name}"));
        }

        return (plans, warnings, drops);
    }

    /// <summary>
    /// Builds a drop for a single arm, keyed by object, branch id and arm.
    /// </summary>
    private static ObligationDrop Drop(AtomBinding binding, BranchArm arm, ObligationDropReason reason, string detail)
        => new(
            new ObligationKey(binding.Object, binding.BranchId, arm),
            reason,
            detail);

    /// <summary>
    /// Builds drops for both arms of the binding's branch through ObligationDrop.BothArms.
    /// </summary>
    private static IEnumerable<ObligationDrop> DropBothArms(
        AtomBinding binding,
        ObligationDropReason reason,
        string detail)
        => ObligationDrop.BothArms(binding.Object, binding.BranchId, reason, detail);

    private void AddBinding(
        BranchColumnAtom atom,
        string obj,
        string branchId,
        string predicateText)
    {
        var columnRef = atom.ColumnRef;
        var atomView = atom.View;
        // The table name is split into parts so ForTable can compare qualifiers by suffix; missing
        // boundaries become an empty list.
        var binding = new AtomBinding(
            Emit.IdentifierNormalizer.SplitQualifiedName(columnRef.Table),
            columnRef.Column,
            atomView.Operator,
            atomView.Values,
            atom.Node.Boundaries ?? Array.Empty<string>(),
            obj,
            branchId,
            predicateText,
            atom.NullDefault,
            atom.Node.Like,
            atom.RootConjunct);
        // The list is created on first use of a key, so every stored key has at least one binding.
        var key = BranchAtomBinder.LastSegment(columnRef.Table);
        if (!_bindingsByTableKey.TryGetValue(key, out var list))
        {
            list = new List<AtomBinding>();
            _bindingsByTableKey[key] = list;
        }

        list.Add(binding);
    }

    /// <summary>Structured predicate view the solver negates.</summary>
    private sealed record AtomBinding(
        IReadOnlyList<string> TableParts,
        string Column,
        string Operator,
        IReadOnlyList<string> Values,
        IReadOnlyList<string> Boundaries,
        string Object,
        string BranchId,
        string Predicate,
        string? NullDefault = null,
        LikePatternState? Like = null,
        bool RootConjunct = false)
    {
        /// <summary>
        /// Root conjuncts use their branch id as the conjunction id, so atoms of the same branch
        /// share it; other atoms get null.
        /// </summary>
        public string? ConjunctionId => RootConjunct ? BranchId : null;
    }
}
