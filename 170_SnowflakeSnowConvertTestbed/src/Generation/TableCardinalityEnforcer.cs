using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Makes a table's rows meet the size clauses its branches put on it (<see cref="CardinalitySource"/>): an
/// <see cref="CardinalityMode.AtLeast"/> clause gets at least its required rows (or its share of the table, for a
/// filter lifted from a view) admitted by its filter, in one group when it counts groups; a
/// <see cref="CardinalityMode.Zero"/> clause gets no admitted row. Rows are moved by rewriting the filter's columns
/// with values that satisfy (or refute) the filter's atoms; key, foreign key and branch-pinned cells are never
/// rewritten, and a rewrite that does not reach the wanted verdict is undone. What cannot be met is warned about.
/// </summary>
internal sealed class TableCardinalityEnforcer
{
    private readonly TestbedTableState _table;
    private readonly int _rowCount;
    private readonly ColumnDomain _domain;
    private readonly RowPredicateEvaluator _evaluator;
    private readonly SatisfyingValueFinder _finder;
    private readonly GroupCountWitness _groups;

    public TableCardinalityEnforcer(
        TestbedTableState table, int rowCount, bool[] fkColumn, LikeSyntax likeSyntax, ForeignKeyPlan fkPlan)
    {
        _table = table;
        _rowCount = rowCount;
        _domain = new ColumnDomain(table, fkColumn);
        _evaluator = new RowPredicateEvaluator(_domain.Columns, _domain.IndexByName, likeSyntax);
        _finder = new SatisfyingValueFinder(_domain, likeSyntax);
        _groups = new GroupCountWitness(
            table, _domain, _evaluator, rowCount, column => fkPlan.IsParentKey(table.Object, column));
    }

    /// <summary>Enforces the AtLeast clauses, then the Zero clauses, warning of each clause left unmet.</summary>
    public void Enforce(
        IReadOnlyList<TableCardinalityPlan> plans, object[][] cells, ICollection<string> warnings, bool[][] branchBound)
    {
        foreach (var plan in plans.Where(plan => plan.Mode == CardinalityMode.AtLeast))
        {
            EnforceAtLeast(plan, cells, warnings, branchBound);
        }

        foreach (var plan in plans.Where(plan => plan.Mode == CardinalityMode.Zero))
        {
            EnforceZero(plan, cells, warnings, branchBound);
        }

        // A Zero clause can move rows an AtLeast clause counted; what is left short is reported.
        if (!plans.Any(plan => plan.Mode == CardinalityMode.Zero))
        {
            return;
        }

        foreach (var plan in plans.Where(plan => plan.Mode == CardinalityMode.AtLeast && plan.GroupBy is null))
        {
            var admitted = Admitted(plan.Filter, cells).Count;
            var target = Math.Min(Target(plan), _rowCount);
            if (admitted < target)
            {
                warnings.Add(
                    $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs {target} row(s) its filter admits; "
                    + $"an emptiness clause on the table left {admitted}.");
            }
        }
    }

    /// <summary>
    /// One cardinality credit per admitted row of each AtLeast clause whose count is met, up to the clause's required
    /// rows, read from the final cells.
    /// </summary>
    public IReadOnlyList<RowBranchProvenance> CollectAtLeastProvenance(
        IReadOnlyList<TableCardinalityPlan> plans, object[][] cells)
    {
        var credits = new SortedDictionary<int, List<BranchCredit>>();
        foreach (var plan in plans.Where(plan => plan.Mode == CardinalityMode.AtLeast))
        {
            IReadOnlyList<int>? rows;
            if (plan.GroupBy is { } groupBy)
            {
                rows = _groups.KeyColumns(groupBy, out _) is { } keys && plan.Filter is { } filter
                    ? _groups.Witness(filter, keys, cells, plan.RequiredRows)
                    : null;
            }
            else
            {
                var admitted = Admitted(plan.Filter, cells);
                rows = admitted.Count >= plan.RequiredRows ? admitted.Take(Math.Max(1, plan.RequiredRows)).ToList() : null;
            }

            foreach (var row in rows ?? [])
            {
                if (!credits.TryGetValue(row, out var list))
                {
                    credits[row] = list = [];
                }

                list.Add(new BranchCredit(BranchArm.Satisfying, plan.BranchId, plan.Predicate, null, CreditMechanism.CardinalityGate));
            }
        }

        return [.. credits.Select(pair => RowBranchProvenanceFactory.Build(pair.Value, pair.Key + 1))];
    }

    private void EnforceAtLeast(TableCardinalityPlan plan, object[][] cells, ICollection<string> warnings, bool[][] branchBound)
    {
        var target = Target(plan);
        if (target > _rowCount)
        {
            warnings.Add(
                $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs {target} row(s) its filter admits, "
                + $"more than the {_rowCount} row(s) the table is generated with.");
            target = _rowCount;
        }

        var admitted = Admitted(plan.Filter, cells);
        if (admitted.Count < target && plan.Filter is { } filter)
        {
            var taken = admitted.ToHashSet();
            // Rows with no pinned cell are moved first, so branch witnesses keep their rows.
            var candidates = Enumerable.Range(0, _rowCount)
                .Where(row => !taken.Contains(row))
                .OrderBy(row => RowIsPinned(branchBound, row) ? 1 : 0)
                .ThenBy(row => row);
            var count = admitted.Count;
            foreach (var row in candidates)
            {
                if (count >= target)
                {
                    break;
                }

                if (Rewrite(filter, cells, row, branchBound, want: PredicateResult.Satisfied))
                {
                    count++;
                }
            }

            if (count < target)
            {
                warnings.Add(
                    $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs {target} row(s) its filter admits; "
                    + $"only {count} could be made to (unsupported atom, or the filter's columns are keys, foreign keys "
                    + "or pinned by other branches).");
            }
        }

        if (plan.GroupBy is not { } groupBy || plan.Filter is not { } groupFilter)
        {
            return;
        }

        if (_groups.KeyColumns(groupBy, out var obstacle) is not { } keyColumns)
        {
            warnings.Add(
                $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) counts groups of "
                + $"({string.Join(", ", groupBy)}), but {obstacle}; no group of {plan.RequiredRows} row(s) is built.");
            return;
        }

        var grouped = _groups.Share(
            groupFilter,
            keyColumns,
            cells,
            (column, row) => branchBound[column][row] || _domain.IsProtected(column),
            plan.RequiredRows);
        if (grouped < plan.RequiredRows)
        {
            warnings.Add(
                $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs a group of {plan.RequiredRows} row(s) "
                + $"sharing ({string.Join(", ", groupBy)}); the largest built has {grouped}.");
        }
    }

    private void EnforceZero(TableCardinalityPlan plan, object[][] cells, ICollection<string> warnings, bool[][] branchBound)
    {
        if (plan.Filter is not { } filter)
        {
            if (_rowCount > 0)
            {
                warnings.Add(
                    $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs the table empty, and it is "
                    + $"generated with {_rowCount} row(s).");
            }

            return;
        }

        var left = 0;
        foreach (var row in Admitted(filter, cells))
        {
            if (!Rewrite(filter, cells, row, branchBound, want: PredicateResult.Violated))
            {
                left++;
            }
        }

        if (left > 0)
        {
            warnings.Add(
                $"{_table.Object}: branch {plan.BranchId} ({plan.Predicate}) needs no row its filter admits; {left} "
                + "row(s) could not be moved out of it (unsupported atom, or the filter's columns are keys, foreign "
                + "keys or pinned by other branches).");
        }
    }

    /// <summary>The rows a clause needs admitted: its required rows, or its share of the table when larger.</summary>
    private int Target(TableCardinalityPlan plan) =>
        plan.RowShare is { } share
            ? Math.Max(plan.RequiredRows, (int)Math.Ceiling(share * _rowCount))
            : plan.RequiredRows;

    /// <summary>The rows the filter admits (every row without a filter), in row order.</summary>
    private List<int> Admitted(ExprState? filter, object[][] cells) =>
        [.. Enumerable.Range(0, _rowCount).Where(row => filter is null || _evaluator.Evaluate(filter, cells, row) == PredicateResult.Satisfied)];

    /// <summary>
    /// Rewrites the row so the filter reaches <paramref name="want"/> (<see cref="PredicateResult.Violated"/> also
    /// accepts an undecided verdict, which a WHERE does not admit either); the row is restored when it does not.
    /// </summary>
    private bool Rewrite(ExprState filter, object[][] cells, int row, bool[][] branchBound, PredicateResult want)
    {
        var original = cells.Select(column => column[row]).ToArray();
        var forced = want == PredicateResult.Satisfied
            ? ForceTrue(filter, cells, row, branchBound)
            : ForceFalse(filter, cells, row, branchBound);
        var verdict = _evaluator.Evaluate(filter, cells, row);
        if (forced && (verdict == want || want == PredicateResult.Violated && verdict != PredicateResult.Satisfied))
        {
            return true;
        }

        for (var column = 0; column < cells.Length; column++)
        {
            cells[column][row] = original[column]!;
        }

        return false;
    }

    private bool ForceTrue(ExprState node, object[][] cells, int row, bool[][] branchBound)
    {
        switch (node.Op)
        {
            case "and":
                // The conjuncts on one column are solved together, so "a > 1 AND a < 5" finds one value.
                foreach (var group in (node.Args ?? []).GroupBy(SingleColumn, StringComparer.OrdinalIgnoreCase))
                {
                    if (group.Key is null)
                    {
                        if (group.Any(conjunct => !ForceTrue(conjunct, cells, row, branchBound)))
                        {
                            return false;
                        }

                        continue;
                    }

                    if (!Write(group.Key, [.. group], cells, row, branchBound))
                    {
                        return false;
                    }
                }

                return true;
            case "or":
                return (node.Args ?? []).Any(disjunct =>
                    _evaluator.Evaluate(disjunct, cells, row) == PredicateResult.Satisfied
                    || ForceTrue(disjunct, cells, row, branchBound));
            default:
                return _evaluator.Evaluate(node, cells, row) == PredicateResult.Satisfied
                       || SingleColumn(node) is { } column && Write(column, [node], cells, row, branchBound);
        }
    }

    private bool ForceFalse(ExprState node, object[][] cells, int row, bool[][] branchBound)
    {
        switch (node.Op)
        {
            case "and":
                // One refuted conjunct refutes the conjunction.
                return (node.Args ?? []).Any(conjunct =>
                    _evaluator.Evaluate(conjunct, cells, row) != PredicateResult.Satisfied
                    || ForceFalse(conjunct, cells, row, branchBound));
            case "or":
                return (node.Args ?? []).All(disjunct =>
                    _evaluator.Evaluate(disjunct, cells, row) != PredicateResult.Satisfied
                    || ForceFalse(disjunct, cells, row, branchBound));
            default:
                return _evaluator.Evaluate(node, cells, row) != PredicateResult.Satisfied
                       || SingleColumn(node) is { } column
                       && Negated(node) is { } negation
                       && Write(column, [negation], cells, row, branchBound);
        }
    }

    /// <summary>Writes a value satisfying every atom into the column's cell of the row, when the cell may move.</summary>
    private bool Write(string column, IReadOnlyList<ExprState> atoms, object[][] cells, int row, bool[][] branchBound)
    {
        if (!_domain.TryIndex(column, out var index)
            || _domain.IsProtected(index)
            || branchBound[index][row]
            || !_finder.TryFind(index, atoms, out var value))
        {
            return false;
        }

        cells[index][row] = value!;
        return true;
    }

    /// <summary>The one column a plain comparison atom reads, or null for any other node.</summary>
    private static string? SingleColumn(ExprState node)
    {
        if (node.GetCategory() != ExprCategory.Comparison)
        {
            return null;
        }

        var view = ExprAtoms.View(node);
        return view is { IsPlain: true, Columns.Count: 1, Parameters.Count: 0 } ? view.Columns[0] : null;
    }

    /// <summary>The comparison with its operator negated, or null where the negation is no single comparison.</summary>
    private static ExprState? Negated(ExprState node)
    {
        string? negated = PredicateOperators.Normalize(node.Op) switch
        {
            "=" or "==" => "<>",
            "<>" or "!=" => "=",
            "IN" => "NOT IN",
            "NOT IN" => "IN",
            "<" => ">=",
            "<=" => ">",
            ">" => "<=",
            ">=" => "<",
            "IS NULL" => "IS NOT NULL",
            "IS NOT NULL" => "IS NULL",
            _ => null,
        };
        return negated is null ? null : node with { Op = negated };
    }

    private static bool RowIsPinned(bool[][] branchBound, int row) => branchBound.Any(column => column[row]);
}
