using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Lays mined <see cref="ColumnDerivationState"/> expressions over a drawn table: every derived
/// cell's value is computed from the source column the derivation reads.
/// </summary>
/// <remarks>
/// Post-draw by design: the substitution happens over the finished table instead of being
/// threaded through the draw's per-column state.
/// </remarks>
internal sealed class ColumnDerivationApplier
{
    private readonly TestbedTableState _table;
    private readonly Dictionary<string, int> _indexByName;
    private readonly RowPredicateEvaluator _rowPredicates;
    private readonly ScalarFunctionEvaluator _evaluator = new(ScalarFunctionCatalog.Derivation);
    private readonly DerivationEvaluability _evaluability = new();

    public ColumnDerivationApplier(TestbedTableState table, LikeSyntax likeSyntax)
    {
        _table = table;
        _indexByName = table.ColumnIndexByName();
        _rowPredicates = new RowPredicateEvaluator(table.Columns, _indexByName, likeSyntax, decideLiteralOnlyAtoms: false);
    }

    /// <summary>
    /// Replaces the draw on every derived column whose source value yields a derived value. A row
    /// whose derived value the column cannot hold, or whose value would violate a table CHECK or a
    /// temporal alignment, keeps the drawn value.
    /// </summary>
    public void Apply(int rowCount, object?[][] cells, bool[] fkColumn, bool[] keyColumn, List<string> warnings)
    {
        var table = _table;
        var indexByName = _indexByName;
        for (var c = 0; c < table.Columns.Count; c++)
        {
            var state = table.Columns[c];
            // Columns are processed in declaration order; a derived source is refused, so
            // derivations never chain.
            if (state.Derivation is not { } derivation) continue;
            if (Refusal(table, state, derivation, c, indexByName, fkColumn, keyColumn) is { } why)
            {
                warnings.Add($"{table.Object}.{state.Name}: {why}, so it keeps its draw.");
                continue;
            }

            var sourceIndex = indexByName[derivation.FromColumn];
            var sourceCells = cells[sourceIndex];
            // The demand is rebuilt per derived column, so each value is checked against that
            // column's own kind and width.
            var demand = ColumnDemandBuilder.Build(table, state, rowCount, table.Seed);
            // The cache lives for one column's pass only, so values never leak between columns.
            var held = new Dictionary<string, object?>(StringComparer.Ordinal);
            var outOfDomain = 0;
            var violatedCheck = 0;
            var violatedAlignment = 0;
            for (var row = 0; row < rowCount; row++)
            {
                // A formula with no value the column holds leaves the drawn cell as it is.
                if (!TryDerive(derivation, sourceCells[row], state, demand, held, out var value))
                {
                    outOfDomain++;
                    continue;
                }

                // One check pass over the draw with the candidate applied, the earlier column's
                // draw kept when the formula would violate (no constraint repair).
                var (checkViolated, alignmentViolated) = ApplyIfValid(cells, c, row, value!);
                if (checkViolated) violatedCheck++;
                if (alignmentViolated) violatedAlignment++;
            }

            if (outOfDomain > 0)
            {
                warnings.Add(
                    $"{table.Object}.{state.Name}: the derivation from {derivation.FromColumn} mined in {Origin(derivation)} " +
                    $"gave no value this column holds on {outOfDomain} of {rowCount} rows; those rows keep their draw.");
            }

            if (violatedCheck > 0)
            {
                warnings.Add(
                    $"{table.Object}.{state.Name}: the derivation from {derivation.FromColumn} mined in {Origin(derivation)} " +
                    $"would violate a table CHECK on {violatedCheck} of {rowCount} rows; those rows keep their draw.");
            }

            if (violatedAlignment > 0)
            {
                warnings.Add(
                    $"{table.Object}.{state.Name}: the derivation from {derivation.FromColumn} mined in {Origin(derivation)} " +
                    $"would violate a temporal alignment on {violatedAlignment} of {rowCount} rows; those rows keep their draw.");
            }
        }
    }

    /// <summary>
    /// Writes <paramref name="value"/> when the table's CHECKs and temporal alignments hold
    /// afterwards, the earlier draw otherwise. The row counts as violated when ANY table CHECK
    /// evaluates to violated.
    /// </summary>
    private (bool checkViolated, bool alignmentViolated) ApplyIfValid(object?[][] cells, int column, int row, object value)
    {
        // The candidate is written before the checks run, because they read the whole row from
        // cells; it is rolled back on any violation.
        var previous = cells[column][row];
        cells[column][row] = value;
        // Only a definite Violated result rejects; any other predicate result lets the value
        // stand.
        var checkViolated = _table.TableChecks.Any(check => check.Root is { } root &&
            _rowPredicates.Evaluate(root, cells, row) == PredicateResult.Violated);
        var alignmentViolated = TemporalAlignmentEnforcer.HasInvertedPair(_table, _indexByName, cells, column, row);
        // A row that violates both a check and an alignment counts toward both warning tallies.
        if (checkViolated || alignmentViolated) cells[column][row] = previous;
        return (checkViolated, alignmentViolated);
    }

    /// <summary>
    /// The engine's reason a derivation is declined for this column, or null when it may lay its
    /// value. Declined: key, FK and identity columns, whose drawn values other findings own;
    /// sources the table does not have; derived sources; and expressions
    /// <see cref="DerivationEvaluability"/> has no evaluator for.
    /// </summary>
    private string? Refusal(TestbedTableState table, ColumnState state, ColumnDerivationState derivation,
        int column, Dictionary<string, int> indexByName, bool[] fkColumn, bool[] keyColumn)
    {
        // Key, FK and identity columns keep their draws, so the values other findings rely on do
        // not shift.
        if (fkColumn[column] || keyColumn[column] || state.IsIdentity)
        {
            return "it is a key, FK or identity column, which the derivation mined in " + Origin(derivation) + " does not override";
        }

        if (!indexByName.TryGetValue(derivation.FromColumn, out var sourceIndex))
        {
            return $"the derivation mined in {Origin(derivation)} reads {derivation.FromColumn}, which this table does not declare";
        }

        if (table.Columns[sourceIndex].Derivation is not null)
        {
            return $"the derivation mined in {Origin(derivation)} reads {derivation.FromColumn}, which is itself derived";
        }

        return _evaluability.IsEvaluable(derivation.Expression, derivation.FromColumn)
            ? null
            : $"the derivation from {derivation.FromColumn} mined in {Origin(derivation)} uses a function or value generate cannot evaluate";
    }

    private static string Origin(ColumnDerivationState derivation) =>
        derivation.CarriedFrom is not { } sourceTable
            ? derivation.MinedIn
            : derivation.MinedIn + " (carried here from " + sourceTable + ", the table it loads)";

    /// <summary>
    /// The derived value for <paramref name="from"/> under one column's demand, false when the
    /// formula has no value for the column to hold.
    /// </summary>
    /// <remarks>
    /// Identical source values derive identical values within one column's draw, so the value is
    /// cached per canonical result: every repeated row reuses its earlier answer.
    /// </remarks>
    internal bool TryDerive(ColumnDerivationState derivation, object? from, ColumnState state, ValueDemand demand,
        out object? cell) =>
        TryDerive(derivation, from, state, demand, new Dictionary<string, object?>(StringComparer.Ordinal), out cell);

    private bool TryDerive(ColumnDerivationState derivation, object? from, ColumnState state, ValueDemand demand,
        Dictionary<string, object?> held, out object? cell)
    {
        cell = null;
        if (!_evaluator.TryEvaluate(derivation.Expression, new RowCellSource(derivation.FromColumn, from), out var result))
        {
            return false;
        }

        // A null result is accepted only on a nullable column, and it is never cached.
        if (result.IsNull)
        {
            return state.Nullable;
        }

        var text = result.AsText();
        // String results keep their whitespace; other kinds are trimmed and canonicalized, so
        // equal values share one cache entry.
        var canonical = demand.Kind == ValueKind.String
            ? text
            : demand.Kind.Canonicalize(text.Trim());
        if (!held.TryGetValue(canonical, out cell))
        {
            cell = RunDateCoverageSource.HeldValue(demand, canonical);
            held[canonical] = cell;
        }

        // A null held value is cached too, so a repeated source value fails quickly without being
        // re-resolved.
        return cell is not null;
    }
}
