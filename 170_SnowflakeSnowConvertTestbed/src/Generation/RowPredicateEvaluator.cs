using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Decides one generated row against an assertion predicate's AND/OR tree, over the row's own cells.
/// A single-column atom compares the column's cell with the atom's literals. A two-column atom compares
/// the two cells of the same row. A literal-only atom, which reads no column, is decided only when
/// <c>decideLiteralOnlyAtoms</c> is on. Anything else is undecidable: a non-plain or parameterized atom,
/// an unknown column, or a NULL operand of a comparison.
/// </summary>
internal sealed class RowPredicateEvaluator
    : ExprVisitor<RowPredicateEvaluator.RowRef, PredicateResult>
{
    private readonly IReadOnlyList<ColumnState> _columns;
    private readonly IReadOnlyDictionary<string, int> _indexByName;
    private readonly LikeSyntax _likeSyntax;
    private readonly bool _decideLiteralOnlyAtoms;

    public RowPredicateEvaluator(
        IReadOnlyList<ColumnState> columns,
        IReadOnlyDictionary<string, int> indexByName,
        LikeSyntax likeSyntax,
        bool decideLiteralOnlyAtoms = false)
    {
        _columns = columns;
        _indexByName = indexByName;
        _likeSyntax = likeSyntax;
        _decideLiteralOnlyAtoms = decideLiteralOnlyAtoms;
    }

    /// <summary>
    /// The row index must lie inside every column's array, since each atom reads cells[column][row]
    /// without bounds checks.
    /// </summary>
    public PredicateResult Evaluate(ExprState node, object?[][] cells, int row)
        => Visit(node, new RowRef(cells, row));

    protected override PredicateResult
    VisitUnknown(ExprState node, RowRef row) => PredicateResult.Undecidable;

    protected override PredicateResult VisitAnd(ExprState node, RowRef row)
        => Combine(node.Args, row, isAnd: true);

    protected override PredicateResult VisitOr(ExprState node, RowRef row)
        => Combine(node.Args, row, isAnd: false);

    protected override PredicateResult
    VisitComparison(ExprState node, RowRef row)
        => Atom(node, row.Cells, row.Row);

    /// <summary>
    /// A null argument list is treated as empty, and the connective of no children decides the
    /// result.
    /// </summary>
    private PredicateResult
    Combine(IReadOnlyList<ExprState> children, RowRef row, bool isAnd)
        => PredicateValueComparer.Connective(
            (children ?? []).Select(child => Visit(child, row)),
            isAnd);

    private PredicateResult
    Atom(ExprState atom, object?[][] cells, int row)
    {
        var view = ExprAtoms.View(atom);
        // A non-plain atom, or one with bind parameters, has no literals to compare against, so
        // the row cannot decide it.
        if (!view.IsPlain || view.Parameters.Count > 0)
        {
            return PredicateResult.Undecidable;
        }

        if (view.Columns.Count == 1)
        {
            return SingleColumnAtom(view.Columns[0], view.Operator, view.Values, cells, row, atom.Like);
        }

        // Two columns with literals besides them fit neither the column-to-literal nor the
        // column-to-column form.
        if (view.Columns.Count == 2 && view.Values.Count == 0)
        {
            return TwoColumnAtom(view.Columns[0], view.Columns[1], view.Operator, cells, row);
        }

        // A literal-only atom reads no cell, so its truth is the same for every row.
        if (_decideLiteralOnlyAtoms && view.Columns.Count == 0 && view.Values.Count >= 2)
        {
            return PredicateValueComparer.CompareLiteralAtom(view.Operator, view.Values, _likeSyntax, atom.Like);
        }

        return PredicateResult.Undecidable;
    }

    /// <summary>One column's cell against the atom's literal values.</summary>
    private PredicateResult
    SingleColumnAtom(string columnName, string op, IReadOnlyList<string> values,
        object?[][] cells, int row, LikePatternState? resolved)
    {
        if (!TryColumnIndex(columnName, out int index))
        {
            return PredicateResult.Undecidable;
        }

        // Cells are stored column-major: the outer index is the column, the inner one the row.
        var value = cells[index][row];
        // IS NULL and IS NOT NULL are decided before the null check below, because they are the
        // only operators a NULL cell can settle.
        if (op == "IS NULL")
        {
            return value is null ? PredicateResult.Satisfied : PredicateResult.Violated;
        }

        if (op == "IS NOT NULL")
        {
            return value is not null ? PredicateResult.Satisfied : PredicateResult.Violated;
        }

        // Any other comparison with a NULL operand is unknown in SQL, so it is left undecidable
        // rather than counted as violated.
        if (value is null)
        {
            return PredicateResult.Undecidable;
        }

        var kind = ColumnDemandBuilder.Classify(_columns[index]);
        string text = ValueStringifier.Stringify(value);
        // A column whose case sensitivity is not recorded is matched case-sensitively.
        var rule = new LikeRule(_likeSyntax, _columns[index].CaseInsensitive ?? false, resolved);
        return PredicateValueComparer.CompareAtom(kind, text, op, values, rule);
    }

    /// <summary>
    /// A comparison between two columns, judged over the two cells of the same generated row. Both sides
    /// are stringified and compared by the left column's kind. NULL on either side, or an unknown operator,
    /// is undecidable.
    /// </summary>
    private PredicateResult
    TwoColumnAtom(string leftName, string rightName, string op, object?[][] cells, int row)
    {
        if (!TryColumnIndex(leftName, out int leftIndex)
            || !TryColumnIndex(rightName, out int rightIndex))
        {
            return PredicateResult.Undecidable;
        }

        var left = cells[leftIndex][row];
        var right = cells[rightIndex][row];
        if (left is null || right is null)
        {
            return PredicateResult.Undecidable;
        }

        // The right column's kind is ignored, so a date column compared with a text column is
        // judged as dates.
        var kind = ColumnDemandBuilder.Classify(_columns[leftIndex]);
        string leftText = ValueStringifier.Stringify(left);
        string rightText = ValueStringifier.Stringify(right);
        return op switch
        {
            "==" or "="
                => PredicateValueComparer.Verdict(PredicateValueComparer.Equal(kind, leftText, rightText)),
            "<>" or "!="
                => PredicateValueComparer.Verdict(
                    !PredicateValueComparer.Equal(kind, leftText, rightText)),
            "<=" or ">="
            or "<" or ">"
                => PredicateValueComparer.Compare(kind, leftText, rightText, op),
            _ => PredicateResult.Undecidable,
        };
    }

    /// <summary>Looks the column up by its name as written, then by its stripped part, then by its stripped qualified name.</summary>
    private bool TryColumnIndex(string columnName, out int idx)
        => _indexByName.TryGetValue(columnName, out idx)
           || _indexByName.TryGetValue(IdentifierNormalizer.StripPart(columnName), out idx)
           || _indexByName.TryGetValue(
               IdentifierNormalizer.StripQualifiedName(columnName), out idx);

    /// <summary>One generated row's cells and position — evaluation context, not a value with identity.</summary>
    internal readonly record struct RowRef(object?[][] Cells, int Row);
}
