namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using Emit;
using State;

/// <summary>
/// Forced generation coverage (CP3): for each recorded <see cref="PredicateFillState" />, validate the
/// recorded value against the column's effective domain, and plan a row that makes the branch's gate
/// <c>TRUE</c>.
/// </summary>
/// <remarks>
/// <para>
/// <b>Why the row is built by hand.</b> A recorded fill is authoritative, so the pin is placed directly
/// from the recorded value.
/// </para>
/// <para>
/// <b>Mechanism separation (CP3).</b> Every plan this emits is tagged
/// <see cref="CreditMechanism.PredicateFill" />. The structural source-shape plans remain on
/// <see cref="CreditMechanism.SourceShape" />; the two are ledgered as disjoint arms.
/// </para>
/// <para>
/// <b>Permission, not obligation (INV-AF2).</b> Each plan carries the fill's own recorded verification.
/// </para>
/// </remarks>
internal sealed class PredicateFillSource
{
    private readonly LikeSyntax _likeSyntax;
    private readonly Dictionary<string, List<PredicateFillState>> _byTableKey;
    private readonly BranchPredicateIndex _predicates;

    public PredicateFillSource(TestbedState state, LikeSyntax likeSyntax)
    {
        _likeSyntax = likeSyntax;
        _predicates = new BranchPredicateIndex(state);
        _byTableKey = new Dictionary<string, List<PredicateFillState>>(StringComparer.OrdinalIgnoreCase);
        foreach (PredicateFillState fill in state.PredicateFills)
        {
            // Records that are not fills never enter the index.
            if (!fill.IsFill)
            {
                continue;
            }

            // Fills are recorded qualified in the fixture's OWN spelling; the generator's table
            // key is unqualified, so match on the bare, de-delimited name.
            var tableKey = BranchAtomBinder.LastSegment(fill.Table);
            if (!_byTableKey.TryGetValue(tableKey, out List<PredicateFillState>? list))
            {
                list = [];
                _byTableKey[tableKey] = list;
            }

            list.Add(fill);
        }
    }

    /// <summary>Coverage plans for the named table. Empty when the table carries no fills.</summary>
    public FillPlanResult ForTable(TestbedTableState table, int rowCount, int baseSeed)
    {
        // A non-positive row count yields empty results just as an unknown table does, so callers
        // always receive a result.
        if (rowCount <= 0 || !_byTableKey.TryGetValue(BranchAtomBinder.LastSegment(table.Object), out List<PredicateFillState>? fills))
        {
            return new FillPlanResult([], [], []);
        }

        Dictionary<string, int> indexByName = table.ColumnIndexByName();
        var plans = new List<BranchColumnPlan>();
        var diagnostics = new List<string>();
        var placed = new List<PlacedFill>();
        int falseRows = BranchAtomBinder.FalseArmRowCount(rowCount);
        IReadOnlyList<string> tableSegments = IdentifierNormalizer.SplitQualifiedName(table.Object);
        foreach (PredicateFillState fill in fills)
        {
            // The key is the last segment only, so tables that share a bare name are separated
            // here by comparing qualified suffixes.
            if (!IdentifierNormalizer.SameTableBySuffix(IdentifierNormalizer.SplitQualifiedName(fill.Table), tableSegments))
            {
                continue;
            }
            if (!indexByName.TryGetValue(fill.Column, out int columnIndex))
            {
                diagnostics.Add($"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}': column '{fill.Column}' is not a " +
                                $"column of '{table.Object}' — no coverage produced.");
                continue;
            }

            ColumnState column = table.Columns[columnIndex];
            // A one-row demand is enough here, because it only checks whether the single recorded
            // value can be drawn.
            ValueDemand demand = ColumnDemandBuilder.Build(table, column, rowCount: 1, baseSeed);

            // Validate against the CONCRETE domain: the recorded value must be drawable.
            IReadOnlyList<BranchBoundaryValue> values = BranchAtomBinder.BoundaryValues(
                demand,
                "=",
                [fill.Value],
                [fill.Value]);
            // An empty boundary list means the value cannot be drawn. The fill is then reported
            // and skipped, and no plan is created for it.
            if (values.Count == 0)
            {
                diagnostics.Add($"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}': value '{fill.Value}' is outside " +
                                $"the effective domain of '{table.Object}.{column.Name}' — no coverage produced.");
                continue;
            }

            BranchColumnPlan plan = new(
                columnIndex,
                fill.BranchId,
                fill.Predicate,
                values,
                null,
                BranchArm.Satisfying,
                CreditMechanism.PredicateFill,
                FillVerified: fill.Verified);
            plans.Add(plan);
            placed.Add(new PlacedFill(
                fill, columnIndex, values[0].Value, Companions(fill, table, indexByName, baseSeed, diagnostics)));

            // SC3 / ADR-0068: a false arm where the gate is known and the operator is not one
            // for which no false arm is planned from a fill.
            if (!fill.HasKnownGate || NegationNeedsBoundaries(fill.Operator))
            {
                continue;
            }

            (BranchColumnPlan? falseArm, _) = BranchAtomBinder.FalseArmPlan(
                plan,
                demand,
                fill.Operator,
                fill.OperandValues,
                [],
                column.Unique,
                falseRows,
                baseSeed,
                table.Object,
                column.Name + "#fill#" + fill.FillId,
                _likeSyntax);
            if (falseArm is not null)
            {
                plans.Add(falseArm);
            }
        }

        return new FillPlanResult(plans, diagnostics, placed);
    }

    /// <summary>The fill's CONCRETE sibling pins, sourced from the gate's own expression.</summary>
    /// <remarks>
    /// SC5 (ADR-0067). Each plain concrete equality conjunct of the substituted gate on another column
    /// of this table is carried on the credited row, so the row satisfies the whole gate.
    /// </remarks>
    private IReadOnlyList<FillCompanion> Companions(
        PredicateFillState fill,
        TestbedTableState table,
        Dictionary<string, int> indexByName,
        int baseSeed,
        List<string> diagnostics)
    {
        // When the fill has no parameters, no sibling pins are derived, even if the gate has other
        // conjuncts.
        ExprState? substituted = fill.Parameters.Count == 0
            ? null
            : _predicates.ForTable(fill.BranchId, table.Object, indexByName);
        if (substituted is null)
        {
            return [];
        }

        // This lookup never fails, because ForTable reached this point only after finding the
        // fill's column in the same map.
        int tableColumnIndex = indexByName[fill.Column];
        ExprState gate = ExprSubstitution.Resolve(
            substituted,
            ParameterValueResolver.FromValues(
                fill.Parameters.Select(p => KeyValuePair.Create(p.Name, p.Value))));

        var companions = new List<FillCompanion>();
        foreach (ExprState conjunct in Conjuncts(gate))
        {
            // Only PLAIN CONCRETE equality on one column with one value is a pinnable companion,
            // driven off the NODES, never a printed spelling.
            ExprAtomView conjunctView = Snowflake.SnowConvert.Testbed.State.ExprAtoms.View(conjunct);
            // The first conjunct wins for each column, and later equalities on the same column are
            // ignored.
            if (conjunct.GetCategory() != ExprCategory.Comparison || !conjunctView.IsPlain || conjunctView.Parameters.Count > 0
                || PredicateOperators.Normalize(conjunctView.Operator) is not ("=" or "==" or "IN")
                || conjunctView.Columns.Count != 1
                || conjunctView.Values.Count != 1
                || !indexByName.TryGetValue(conjunctView.Columns[0], out int conjunctColumn)
                || conjunctColumn == tableColumnIndex   // the pinned column itself, already masked
                || companions.Any(companion => companion.ColumnIndex == conjunctColumn))
            {
                continue;
            }

            ColumnState column = table.Columns[conjunctColumn];
            IReadOnlyList<BranchBoundaryValue> values = BranchAtomBinder.BoundaryValues(
                ColumnDemandBuilder.Build(table, column, rowCount: 1, baseSeed),
                "=",
                [conjunctView.Values[0]],
                [conjunctView.Values[0]]);
            // A sibling value outside its column's domain is reported, but the main fill stays
            // placed without that companion.
            if (values.Count == 0)
            {
                diagnostics.Add($"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}': its parameters make {column.Name} = '{conjunctView.Values[0]}', outside the effective domain of " +
                                $"'{table.Object}.{column.Name}', so the fill's row cannot satisfy the whole gate.");
                continue;
            }

            companions.Add(new FillCompanion(conjunctColumn, values[0].Value));
        }

        return companions;
    }

    /// <summary>
    /// Every logical node is flattened, so a disjunction's arms would also be treated as conjuncts.
    /// An Args value of null yields no conjuncts.
    /// </summary>
    private static IEnumerable<ExprState> Conjuncts(ExprState node) =>
        node.GetCategory() is ExprCategory.And or ExprCategory.Or
            ? (node.Args ?? []).SelectMany(Conjuncts)
            : [node];

    /// <summary>Operators for which no false arm is planned from a fill.</summary>
    private static bool NegationNeedsBoundaries(string @operator)
    {
        // SC3 (ADR-0068): >=, <= and BETWEEN.
        string normalized = PredicateOperators.Normalize(@operator);
        return normalized is ">=" or "<=" or "BETWEEN";
    }
}
