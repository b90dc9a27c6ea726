/*
 * Checks whether a proposed value for one column agrees with a predicate. It puts that value alone
 * into a one-row buffer, binds the parameter values into the predicate, and folds the predicate
 * tree. During the fold only comparisons on that column give a verdict; AND and OR nodes combine
 * their children's verdicts and every other node abstains. A satisfied fold reports the deciding
 * comparison's operator and values, a violated one reports Contradicted, and every other outcome
 * reports Unverifiable.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

internal static class PredicateFillVerifier
{
    internal static FillCheck Verify(
        ExprState? predicate,
        TestbedTableState table,
        string column,
        string value,
        IReadOnlyList<ParameterBindingState> parameters)
    {
        if (predicate is null)
            return FillCheck.Undecided(FillVerdict.Unverifiable);
        var (columns, index, cells) = OneRowBuffer(table, column, value);
        // An empty buffer means the proposed column is not one of the table's columns, so no
        // comparison can be evaluated against it.
        if (cells.Length == 0)
            return FillCheck.Undecided(FillVerdict.Unverifiable);
        var bound = ExprSubstitution.Resolve(predicate,
            ParameterValueResolver.FromValues(parameters.Select(p => new KeyValuePair<string, string?>(p.Name, p.Value))));
        var evaluator = new RowPredicateEvaluator(columns, index, LikeSyntax.Standard, decideLiteralOnlyAtoms: true);
        var pinned = Fold(bound, table.Object, column, evaluator, cells);
        // Verified is reported only when a deciding comparison was recorded, because its operator
        // and values become part of the result.
        if (pinned.Verdict is PinnedVerdict.Satisfied && pinned.Deciding is { } deciding)
        {
            var atom = ExprAtoms.View(deciding);
            return new FillCheck(FillVerdict.Verified, atom.Operator, atom.Values);
        }
        return FillCheck.Undecided(pinned.Verdict is PinnedVerdict.Violated ? FillVerdict.Contradicted : FillVerdict.Unverifiable);
    }

    /// <summary>
    /// Folds the bound predicate with the proposed cell pinned: AND is Satisfied when every definite
    /// conjunct is (an unconstrained one abstains), OR when any is; any other node abstains.
    /// </summary>
    private static PinnedResult Fold(ExprState node, string table, string column, RowPredicateEvaluator evaluator, object?[][] cells) =>
        node.GetCategory() switch
        {
            ExprCategory.And => Combine(node, table, column, evaluator, cells, isAnd: true),
            ExprCategory.Or => Combine(node, table, column, evaluator, cells, isAnd: false),
            ExprCategory.Comparison => PinnedAtom(node, table, column, evaluator, cells),
            _ => default,
        };

    private static PinnedResult Combine(ExprState node, string table, string column, RowPredicateEvaluator evaluator, object?[][] cells, bool isAnd)
    {
        // These flags record what the children decided; a child that abstains (None) sets none of
        // them.
        ExprState? deciding = null;
        var anyViolated = false;
        var anyUndecidable = false;
        var anyDecided = false;
        // A node without Args has no children, so it abstains.
        foreach (var arg in node.Args ?? [])
        {
            var result = Fold(arg, table, column, evaluator, cells);
            switch (result.Verdict)
            {
                case PinnedVerdict.Satisfied:
                    anyDecided = true;
                    deciding ??= result.Deciding;
                    // OR short-circuits on the first satisfied child and reports that child's
                    // deciding comparison.
                    if (!isAnd) return result;
                    break;
                case PinnedVerdict.Violated:
                    anyDecided = true;
                    anyViolated = true;
                    // AND short-circuits on the first violation, whatever the later conjuncts
                    // would give.
                    if (isAnd) return new(PinnedVerdict.Violated, null);
                    break;
                case PinnedVerdict.Undecidable:
                    anyDecided = true;
                    anyUndecidable = true;
                    break;
            }
        }
        // All children abstained, e.g. AND(other_col = 1, x > y), so the node abstains too rather
        // than claiming a verdict.
        if (!anyDecided) return default;
        if (anyUndecidable) return new(PinnedVerdict.Undecidable, null);
        // An AND with no violated or undecidable child reports its first satisfied comparison. For
        // OR(col = 1, col = 2) with value 3, both children are Violated, so the OR is Violated.
        return isAnd
            ? new(PinnedVerdict.Satisfied, deciding)
            : new(anyViolated ? PinnedVerdict.Violated : PinnedVerdict.None, null);
    }

    private static PinnedResult PinnedAtom(ExprState node, string table, string column, RowPredicateEvaluator evaluator, object?[][] cells)
    {
        var atom = ExprAtoms.View(node);
        // A comparison is evaluated only when it names exactly one column and that column is the
        // proposed one; comparisons between two columns abstain.
        if (atom.Columns.Count != 1 || !Matches(atom.Columns[0], table, column))
            return default;
        // The rewritten comparison is both what gets evaluated and what is reported as deciding.
        var pinned = WithUnqualifiedColumn(node, column);
        // The buffer holds exactly one row, so row 0 is the proposed row.
        return evaluator.Evaluate(pinned, cells, 0) switch
        {
            PredicateResult.Satisfied => new(PinnedVerdict.Satisfied, pinned),
            PredicateResult.Violated => new(PinnedVerdict.Violated, null),
            _ => new(PinnedVerdict.Undecidable, null),
        };
    }

    /// <summary>
    /// The comparison with its column arguments re-pointed at the unqualified proposed column.
    /// </summary>
    private static ExprState WithUnqualifiedColumn(ExprState atom, string column)
    {
        // Only direct column arguments are re-pointed; column references nested deeper in an
        // argument keep their names.
        var pinned = atom with { Args = [.. (atom.Args ?? []).Select(arg => arg.Op == ExprOps.Col ? arg with { Column = column } : arg)] };

        return pinned;
    }
    private static bool Matches(string reference, string table, string column)
    {
        var parts = IdentifierNormalizer.SplitQualifiedName(reference);
        // Example: reference "s.t.X" with table "db.s.t" and column "x" gives parts [s, t, X]; X
        // matches x ignoring case, and then [s, t] is matched against [db, s, t] by suffix.
        if (!string.Equals(parts[^1], IdentifierNormalizer.StripPart(column), StringComparison.OrdinalIgnoreCase))
            return false;
        // A bare column reference matches without any table check.
        return parts.Count == 1 || IdentifierNormalizer.SameTableBySuffix(parts.Take(parts.Count - 1).ToList(), IdentifierNormalizer.SplitQualifiedName(table));
    }

    /// <summary>
    /// A one-row buffer holding only the proposed cell, parsed by its column's kind; it has no
    /// rows when the column is not one of the table's.
    /// </summary>
    private static (IReadOnlyList<ColumnState> Columns, Dictionary<string, int> Index, object?[][] Cells)
        OneRowBuffer(TestbedTableState table, string column, string value)
    {
        var columns = table.Columns;
        var index = table.ColumnIndexByName();
        if (!index.TryGetValue(column, out var proposed))
            return (columns, index, Array.Empty<object?[]>());
        var cells = new object?[columns.Count][];
        // Every column gets a single null cell, so the proposed cell is the only non-null value in
        // the row.
        for (var c = 0; c < columns.Count; c++) cells[c] = [null];
        var kind = ColumnDemandBuilder.Classify(columns[proposed]);
        // A value that its column's kind cannot parse is kept as the raw string.
        cells[proposed][0] = kind.TryParse(value, out var parsed) ? parsed : value;
        return (columns, index, cells);
    }

    /// <summary>
    /// The proposed cell's verdict, with the comparison that satisfied it.
    /// </summary>
    private readonly record struct PinnedResult(PinnedVerdict Verdict, ExprState? Deciding);

    private enum PinnedVerdict
    {
        /// <summary>
        /// None is the default value and means the node abstains.
        /// </summary>
        None,
        Satisfied,
        Violated,
        Undecidable,
    }
}
