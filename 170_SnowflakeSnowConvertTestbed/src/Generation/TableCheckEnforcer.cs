using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Makes each derived row SATISFY the source table's CHECK constraints. Two design rules:
///
/// <list type="bullet">
/// <item>
/// <b>Plan every distinct predicate.</b> Each recorded check is evaluated and repaired on its own, so
/// literals from different checks never end up in one allowed set.
/// </item>
/// <item>
/// <b>Repair, don't reject.</b> An offending row's constrained column is patched to a literal that DOES
/// satisfy the atom AND fits the answer field (<see cref="FitsAnswerField"/>). Protected (key/FK)
/// columns are never rewritten; a row that stays violated is reported as a warning.
/// </item>
/// </list>
///
/// Repair targets: a violated <c>==</c>/<c>IN (...)</c>/<c>&lt;=</c>/<c>&gt;=</c>/<c>BETWEEN</c>
/// sets the constrained column to a member of the admitted set; the strict forms step past the
/// compared value; a two-column comparison copies the other cell's value or steps past it.
/// TOP-level <c>OR</c> forces the first forceable disjunct; TOP-level <c>AND</c> forces every conjunct
/// that does not hold. NULL cells stay null.
/// </summary>
internal sealed class TableCheckEnforcer : ExprVisitor<TableCheckEnforcer.RepairContext, bool>
{
    // Distinct from every derivation's reserved ' __trg__' column, so the seed is independent of
    // which trigger follows in the same table.
    private const string TableCheckRngColumn = " __tablecheck__";

    private readonly TestbedTableState _table;
    private readonly ColumnDomain _domain;
    private readonly RowPredicateEvaluator _evaluator;
    private readonly int _baseSeed;
    private readonly int _rowCount;

    public TableCheckEnforcer(
        TestbedTableState table, int baseSeed, int rowCount, bool[] fkColumn, LikeSyntax likeSyntax)
    {
        _table = table;
        _baseSeed = baseSeed;
        _rowCount = rowCount;
        _domain = new ColumnDomain(table, fkColumn);
        _evaluator = new RowPredicateEvaluator(_domain.Columns, _domain.IndexByName, likeSyntax, false);
    }

    /// <summary>Enforces every recorded table CHECK. Cells marked in <paramref name="branchBound"/> are kept on a first repair attempt.</summary>
    public void Enforce(
        object?[][] cells, ICollection<string> warnings, bool[][]? branchBound = null)
    {
        EnforceChecks(_table.TableChecks, cells, warnings, branchBound, verifyRepairs: false);
    }

    /// <summary>
    /// Enforces the column CHECKs of text columns whose answer field has a CLR type, verifying every
    /// repair against the whole predicate.
    /// </summary>
    public void EnforceClrTextChecks(
        object?[][] cells, ICollection<string> warnings, bool[][]? branchBound = null)
    {
        var checks = _table.Columns
            .Where(column => ColumnDemandBuilder.Classify(column) == ValueKind.String
                && ClrFieldType.Parse(column.AnswerClrType) is { } fieldType
                && fieldType.Category != default)
            .Select(column => column.Check)
            .OfType<CheckConstraintState>()
            .Where(check => check.Root is not null)
            .ToList();
        EnforceChecks(checks, cells, warnings, branchBound, verifyRepairs: true);
    }

    private void EnforceChecks(
        IReadOnlyList<CheckConstraintState> checks,
        object?[][] cells,
        ICollection<string> warnings,
        bool[][]? branchBound,
        bool verifyRepairs)
    {
        if (checks.Count == 0)
        {
            return;
        }

        // One generator per call, seeded from the base seed, table name and a reserved column, so
        // the same inputs always produce the same repairs; it is shared across all checks in
        // order, so reordering checks changes the values chosen.
        var rng = new Random(Seeding.SeedFor(_baseSeed, _table.Object, TableCheckRngColumn));
        for (var checkIndex = 0; checkIndex < checks.Count; checkIndex++)
        {
            var root = checks[checkIndex].Root;
            if (root is null)
            {
                continue;
            }

            var unrepairable = 0;
            for (var row = 0; row < _rowCount; row++)
            {
                // Each check is judged on its own predicate; a repair made for a later check can
                // still break an earlier one unless related constraints are preserved.
                var result = _evaluator.Evaluate(root, cells, row);
                if (result is PredicateResult.Satisfied)
                {
                    continue;
                }

                var repaired = Repair(root, cells, row, rng, branchBound, verifyRepairs);
                // In verifying mode a leaf repair is not trusted until the whole predicate is
                // re-evaluated, because forcing one disjunct or conjunct may leave the root still
                // undecided or violated.
                if (verifyRepairs && repaired)
                {
                    repaired = _evaluator.Evaluate(root, cells, row) is PredicateResult.Satisfied;
                }
                if (!repaired
                    && result is PredicateResult.Violated)
                {
                    // Only a CONCRETE violation is reported; an undecided row is not a dead end.
                    unrepairable++;
                }
            }

            if (unrepairable > 0)
            {
                warnings.Add(
                    $"Table CHECK #{checkIndex} on '{_table.Object}' ({checks[checkIndex].Raw}): " +
                    $"{unrepairable}/{_rowCount} row(s) violate it and could not be repaired " +
                    "(unsupported atom, or the only fixable column is a key/FK).");
            }
        }
    }

    /// <summary>
    /// Repairs one row. When the row has cells pinned by <paramref name="branchBound"/>, the pinned cells
    /// are kept on the first attempt; if that fails, the row is retried without pins.
    /// </summary>
    private bool Repair(
        ExprState root, object?[][] cells, int row, Random rng, bool[][]? branchBound, bool preserveRelatedConstraints)
    {
        if (branchBound is null || !RowHasPin(branchBound, row))
        {
            return Visit(root, new RepairContext(cells, row, rng, null, preserveRelatedConstraints));
        }

        // Pinned cells are honoured first; only if no repair is possible around them is the row
        // retried with every non-protected cell writable.
        return Visit(root, new RepairContext(cells, row, rng, branchBound, preserveRelatedConstraints))
            || Visit(root, new RepairContext(cells, row, rng, null, preserveRelatedConstraints));
    }

    private static bool RowHasPin(bool[][] branchBound, int row)
        => branchBound.Any(column => column[row]);

    /// <summary>
    /// Top-level visitor: an unsupported node cannot be repaired, so it is untouched — the
    /// row stays <c>Violated</c> and is reported.
    /// </summary>
    protected override bool VisitUnknown(ExprState node, RepairContext ctx) => false;

    /// <summary>
    /// Top-level OR: force the first FORCEABLE disjunct; a disjunct that cannot be forced is
    /// skipped, so it never masks a forceable sibling.
    /// </summary>
    protected override bool VisitOr(ExprState node, RepairContext ctx)
    {
        foreach (var disjunct in node.Args ?? [])
        {
            if (TryForce(disjunct, ctx))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Top-level AND: a CHECK is enforced iff EVERY conjunct holds, so each conjunct that does not hold
    /// is forced. A conjunct that cannot be forced aborts the repair. The repair succeeds only when the
    /// whole conjunction holds afterwards.
    /// </summary>
    protected override bool VisitAnd(ExprState node, RepairContext ctx)
    {
        foreach (var conjunct in node.Args ?? [])
        {
            // Conjuncts that already hold are left untouched, so a row violating one atom changes
            // only the cells that atom names.
            if (_evaluator.Evaluate(conjunct, ctx.Cells, ctx.Row) is not PredicateResult.Satisfied
                && !TryForce(conjunct, ctx))
            {
                return false;
            }
        }
        // Forcing a later conjunct can undo an earlier one when they share a column, so the whole
        // conjunction is re-checked rather than assumed.
        return _evaluator.Evaluate(node, ctx.Cells, ctx.Row) is PredicateResult.Satisfied;
    }

    /// <summary>
    /// A bare comparison: the leaf that actually patches the target row.
    /// </summary>
    protected override bool VisitComparison(ExprState node, RepairContext ctx) => TryForce(node, ctx);

    /// <summary>
    /// Rewrites the row's cell so the comparison holds.
    /// </summary>
    private bool TryForce(ExprState node, RepairContext ctx)
    {
        if (node.GetCategory() != ExprCategory.Comparison)
        {
            return false;
        }

        var atoms = ExprAtoms.View(node);
        // `=` on mixed CHAR/VARCHAR compares full declared lengths. Forcing from the trimmed atom
        // text can write a shorter cell and make Source pass while Testbed's padded comparison fails.
        if (!atoms.IsPlain || atoms.Parameters.Count > 0)
        {
            return false;
        }

        // Two-column atoms with a literal among their values are not handled, so they fall through
        // to false.
        return atoms.Columns.Count == 1
            ? TryForceSingle(atoms.Columns[0], atoms.Operator, atoms.Values, ctx)
            : atoms.Columns.Count == 2 && atoms.Values.Count == 0
                && TryForceTwoColumn(atoms.Columns[0], atoms.Columns[1], atoms.Operator, ctx);
    }

    /// <summary>
    /// Sets the single constrained column so the atom holds: an equality, <c>IN</c>, <c>BETWEEN</c>,
    /// <c>&lt;=</c> or <c>&gt;=</c> takes an admitted literal; <c>&lt;</c>/<c>&gt;</c> step one past the
    /// compared value. Protected columns and NULL cells are left alone.
    /// </summary>
    private bool TryForceSingle(
        string columnName, string? op, IReadOnlyList<string> values, RepairContext ctx)
    {
        // A NULL cell makes the comparison unknown rather than false; writing a value would change
        // the row's nullness, so it is left as is.
        if (!_domain.TryIndex(columnName, out var idx)
            || _domain.IsProtected(idx)
            || ctx.Cells[idx][ctx.Row] is null)          // keep NULL = NULL violating
        {
            return false;
        }

        var kind = _domain.Kind(idx);
        var target = op switch
        {
            "==" or "=" when values.Count >= 1 => values[0],
            "IN" when values.Count > 0 => values[ctx.Rng.Next(values.Count)],
            "BETWEEN" when values.Count >= 2 => values[0],
            ">=" when values.Count >= 1 => values[0],
            "<=" when values.Count >= 1 => values[0],
            ">" when values.Count >= 1 => ColumnDomain.Step(kind, values[0], +1),
            "<" when values.Count >= 1 => ColumnDomain.Step(kind, values[0], -1),
            _ => null,
        };
        return TryWrite(idx, kind, target, ctx);
    }

    /// <summary>
    /// A violated column-to-column comparison (<c>a &lt; b</c>, <c>a &lt;&gt; b</c>, ...): derive the free
    /// operand's value from the anchor operand's current value (see <see cref="TwoColumnTarget"/>). The
    /// right operand is tried first, then the left; a protected operand is never rewritten. Both cells
    /// must be non-NULL.
    /// </summary>
    private bool TryForceTwoColumn(
        string leftName, string rightName, string? op, RepairContext ctx)
    {
        var cells = ctx.Cells;
        var row = ctx.Row;
        if (!_domain.TryIndex(leftName, out var leftIdx)
            || !_domain.TryIndex(rightName, out var rightIdx))
        {
            return false;
        }

        var leftValue = cells[leftIdx][row];
        var rightValue = cells[rightIdx][row];
        if (leftValue is null || rightValue is null)
        {
            return false;
        }

        // Both operands are stepped and coerced with the left column's kind, so mixed-kind pairs
        // rely on the target coercing into the free column.
        var kind = _domain.Kind(leftIdx);
        // The right operand is tried first; the left is only rewritten when the right is protected
        // or its candidate is rejected.
        foreach (var adjustRight in new[] { true, false })
        {
            var freeIdx = adjustRight ? rightIdx : leftIdx;
            if (_domain.IsProtected(freeIdx))
            {
                continue;                                     // protected column is never rewritten; try the other operand
            }

            var anchorText = ValueStringifier.Stringify(adjustRight ? leftValue : rightValue);
            if (anchorText is not null
                && TryWrite(freeIdx, kind, TwoColumnTarget(kind, op, anchorText, adjustRight), ctx))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The replacement text that flips a violated column-to-column atom INTO satisfaction, or
    /// <c>null</c> for an unsupported operator. <paramref name="anchor"/> is the other operand's CURRENT
    /// value. Equality and non-strict operators copy it; strict operators step past it in the direction
    /// that satisfies the atom for the operand being adjusted.
    /// </summary>
    private static string? TwoColumnTarget(ValueKind kind, string? op, string anchor, bool adjustingRight)
        => op switch
        {
            "==" or "=" => anchor,
            "<>" or "!=" => ColumnDomain.Step(kind, anchor, +1),
            "<=" or ">=" => anchor,
            "<" => adjustingRight ? ColumnDomain.Step(kind, anchor, +1) : ColumnDomain.Step(kind, anchor, -1),
            ">" => adjustingRight ? ColumnDomain.Step(kind, anchor, -1) : ColumnDomain.Step(kind, anchor, +1),
            _ => null,
        };

    /// <summary>
    /// Writes <paramref name="target"/> into cell <c>[idx][row]</c> and keeps the write only if it is a
    /// genuine repair: the cell is not pinned, the value fits the column's ANSWER field, is pool-allowed
    /// (an FK column's cell must match a PK value) and representable in the column's type. When related
    /// constraints are preserved, a column with a protected relation is not touched and the write is
    /// undone if any table check is then violated. Returns false with the cell unchanged otherwise.
    /// </summary>
    private bool TryWrite(int idx, ValueKind kind, string? target, RepairContext ctx)
    {
        // Every rejection happens before the cell is touched, so a false return always leaves the
        // row unchanged.
        if ((ctx.Pinned?[idx][ctx.Row] ?? false)
            || target is null
            || (ctx.PreserveRelatedConstraints && HasProtectedRelation(idx))
            || !FitsAnswerField(idx, target)
            || !_domain.IsAllowed(idx, target)
            || !kind.TryCoerce(target, out var coerced))
        {
            return false;
        }

        var previous = ctx.Cells[idx][ctx.Row];
        ctx.Cells[idx][ctx.Row] = coerced;
        // Every table check is re-evaluated on this row after the write, and any newly Violated
        // one reverts it; undecided results do not block the write.
        if (ctx.PreserveRelatedConstraints
            && _table.TableChecks.Any(check => check.Root is not null
                && _evaluator.Evaluate(check.Root, ctx.Cells, ctx.Row) is PredicateResult.Violated))
        {
            // The earlier value is restored so a rejected candidate leaves no partial change for
            // the next disjunct or retry.
            ctx.Cells[idx][ctx.Row] = previous;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Whether the column takes part in a generated relation: a derived column, a column of a unique
    /// index, a filtered-unique WHERE or key column, or the source of another column's derivation.
    /// </summary>
    /// <remarks>
    /// APPROXIMATION NOTE: other relation shapes that happen to cover the cell are not modeled here,
    /// so such a table can reject the candidate — losing less than accepting a wrong cell.
    /// </remarks>
    private bool HasProtectedRelation(int columnIndex)
    {
        // Rewriting such a column could break uniqueness or a derived value computed from it, so
        // preserving mode refuses it outright.
        if (_domain.Columns[columnIndex].Derivation is not null
            || _table.Indexes.Any(index =>
                index.IsUnique
                && index.Columns.Any(name => _domain.TryIndex(name, out var candidate) && candidate == columnIndex)))
        {
            return true;
        }

        var uniques = _table.FilteredUniques;
        // A column is protected whether it is the filter column or one of the keyed columns of a
        // filtered unique constraint.
        if (uniques is not null && uniques.Any(constraint =>
            _domain.TryIndex(constraint.WhereColumn, out var candidate) && candidate == columnIndex
            || constraint.Columns.Any(name => _domain.TryIndex(name, out candidate) && candidate == columnIndex)))
        {
            return true;
        }

        return _domain.Columns.Any(column => column.Derivation is { } derivation
            && _domain.TryIndex(derivation.FromColumn, out var candidate) && candidate == columnIndex);
    }

    /// <summary>
    /// THE ANSWER-SAFE REPAIR: <paramref name="value"/> is admissible for column <paramref name="columnIndex"/>
    /// when the column has no answer CLR type, or when that type accepts the value and, for a string
    /// column, the value stays within the column's length bound.
    /// </summary>
    private bool FitsAnswerField(int columnIndex, string value)
    {
        var column = _domain.Columns[columnIndex];
        var narrowing = ClrFieldType.Parse(column.AnswerClrType);
        if (narrowing is null)
        {
            return true;
        }
        if (!narrowing.Accepts(value))
        {
            return false;
        }

        // The length check is a backstop for string columns whose narrowing type imposes no
        // per-character bound.
        var precision = ColumnDemandBuilder.Classify(column) == ValueKind.String
            // The key width an index imposes bounds the text; otherwise the declared precision does.
            ? IndexKeyBudget.WeighedKeyWidth(_table, column) ?? column.Precision
            : null;
        // Length is counted in UTF-16 chars, so text with surrogate pairs can use more chars than
        // it shows.
        return precision is null || value.Length <= precision;
    }

    /// <summary>A repair candidate and the facts the actual repair mutates.</summary>
    internal readonly record struct RepairContext(
        object?[][] Cells, int Row, Random Rng, bool[][]? Pinned, bool PreserveRelatedConstraints = false);
}
