/*
 * Evaluates a CHECK expression tree against one candidate value of one column, with three
 * outcomes: Satisfied, Violated or Undecidable. Evaluate bundles the column name, column state and
 * value into a Target that travels down the visitor. And and Or nodes fold their children through
 * Combine, comparison nodes go to Atom, and any other node kind is Undecidable. Atom decides only
 * comparisons on exactly that column against literal values. Ordering is decided only for columns
 * whose type category is number.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal sealed class CheckEvaluator : ExprVisitor<CheckEvaluator.Target, CheckEvalResult>
{
    public CheckEvalResult Evaluate(ExprState node, string columnName, ColumnState column, string value)
    {
        return Visit(node, new Target(columnName, column, value));
    }

    protected override CheckEvalResult VisitUnknown(ExprState node, Target target)
    {
        return CheckEvalResult.Undecidable;
    }

    protected override CheckEvalResult VisitAnd(ExprState node, Target target)
    {
        return Combine(node.Args, target, isAnd: true);
    }

    protected override CheckEvalResult VisitOr(ExprState node, Target target)
    {
        return Combine(node.Args, target, isAnd: false);
    }

    protected override CheckEvalResult VisitComparison(ExprState node, Target target)
    {
        return Atom(node, target.ColumnName, target.Column, target.Value);
    }

    private CheckEvalResult Combine(
        IReadOnlyList<ExprState>? children,
        Target target,
        bool isAnd)
    {
        // A connective with no children is not treated as vacuously true or false; it is
        // Undecidable.
        if (children == null || children.Count == 0)
        {
            return CheckEvalResult.Undecidable;
        }

        var anyUndecidable = false;
        // AND stops at the first Violated child and OR at the first Satisfied one; otherwise any
        // Undecidable child makes the whole result Undecidable. For example, AND(Satisfied,
        // Undecidable, Violated) returns Violated at the third child, while AND(Satisfied,
        // Undecidable) returns Undecidable.
        foreach (var child in children)
        {
            var childResult = Visit(child, target);
            if (isAnd && childResult == CheckEvalResult.Violated)
            {
                return CheckEvalResult.Violated;
            }

            if (!isAnd && childResult == CheckEvalResult.Satisfied)
            {
                return CheckEvalResult.Satisfied;
            }

            if (childResult == CheckEvalResult.Undecidable)
            {
                anyUndecidable = true;
            }
        }

        if (anyUndecidable)
        {
            return CheckEvalResult.Undecidable;
        }

        // Reached only when every child was decided and none short-circuited: all Satisfied for
        // AND, or all Violated for OR.
        return isAnd ? CheckEvalResult.Satisfied : CheckEvalResult.Violated;
    }

    private static CheckEvalResult Atom(ExprState atom, string columnName, ColumnState column, string value)
    {
        var view = ExprAtoms.View(atom);
        // The atom must be plain, use no parameters and reference exactly one column, matched to
        // the target name case-insensitively; anything else, such as a comparison between two
        // columns, cannot be decided from one value.
        var onColumn = view.IsPlain
            && view.Parameters.Count == 0
            && view.Columns.Count == 1
            && string.Equals(view.Columns[0], columnName, StringComparison.OrdinalIgnoreCase);
        if (!onColumn)
        {
            return CheckEvalResult.Undecidable;
        }

        var op = view.Operator;
        var values = view.Values;

        switch (op)
        {
            // The candidate is a concrete string, so IS NULL can never hold for it and IS NOT NULL
            // always does.
            case "IS NULL":
                return CheckEvalResult.Violated;
            case "IS NOT NULL":
                return CheckEvalResult.Satisfied;
            case "IN":
                // An empty IN list makes Any false, so the result is Violated rather than
                // Undecidable.
                return SatisfiedIf(values.Any(v => ValuesEqual(column, value, v)));
            case "BETWEEN":
                // BETWEEN needs exactly two bounds, and the equality and ordering operators need
                // exactly one value; any other count is Undecidable.
                return values.Count == 2
                    ? Between(column, value, values[0], values[1])
                    : CheckEvalResult.Undecidable;
            case "==":
            case "=":
                return values.Count == 1
                    ? SatisfiedIf(ValuesEqual(column, value, values[0]))
                    : CheckEvalResult.Undecidable;
            case "<>":
            case "!=":
                return values.Count == 1
                    ? SatisfiedIf(!ValuesEqual(column, value, values[0]))
                    : CheckEvalResult.Undecidable;
            case "<=":
            case ">=":
            case "<":
            case ">":
                return values.Count == 1
                    ? Compare(column, value, values[0], op)
                    : CheckEvalResult.Undecidable;
            default:
                return CheckEvalResult.Undecidable;
        }
    }

    private static CheckEvalResult SatisfiedIf(bool ok)
    {
        return ok ? CheckEvalResult.Satisfied : CheckEvalResult.Violated;
    }

    private static bool ValuesEqual(ColumnState column, string a, string b)
    {
        // Numeric comparison is used only when the column category is number and TryCompare
        // succeeds; otherwise the fallback is exact, case-sensitive ordinal equality, so "abc" and
        // "ABC" differ.
        if (TypeCategory.Of(column) == "number"
            && NumericLiteral.TryCompare(a, b, out var numericResult))
        {
            return numericResult == 0;
        }

        return string.Equals(a, b, StringComparison.Ordinal);
    }

    private static CheckEvalResult Compare(ColumnState column, string value, string bound, string op)
    {
        // Ordering is decided only numerically: a non-number column, or a value or bound that
        // fails to compare, is Undecidable instead of falling back to string order.
        if (TypeCategory.Of(column) != "number"
            || !NumericLiteral.TryCompare(value, bound, out var numericResult))
        {
            return CheckEvalResult.Undecidable;
        }

        // numericResult carries the sign of value relative to bound, so value 5, bound 3 and op
        // ">" give a positive result and Satisfied.
        var satisfied = op switch
        {
            ">" => numericResult > 0,
            ">=" => numericResult >= 0,
            "<" => numericResult < 0,
            "<=" => numericResult <= 0,
            _ => false
        };
        return SatisfiedIf(satisfied);
    }

    private static CheckEvalResult Between(ColumnState column, string value, string lo, string hi)
    {
        if (TypeCategory.Of(column) != "number"
            || !NumericLiteral.TryCompare(value, lo, out var vsLo)
            || !NumericLiteral.TryCompare(value, hi, out var vsHi))
        {
            return CheckEvalResult.Undecidable;
        }

        // Both ends are inclusive: value 10 with lo 1 and hi 10 gives vsLo > 0 and vsHi == 0, so
        // the result is Satisfied.
        return SatisfiedIf(vsLo >= 0 && vsHi <= 0);
    }

    internal readonly record struct Target(string ColumnName, ColumnState Column, string Value);
}
