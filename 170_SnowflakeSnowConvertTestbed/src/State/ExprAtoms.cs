using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The semantic view of one predicate atom inside a predicate group:
/// its normalized operator token plus its columns, literals, and
/// parameters split out by role. A normalized shape like
/// <c>GE(A, lit)</c> or <c>AND(GE(A,lit), LE(B,lit))</c> reads directly
/// off this view; the <see cref="ExprState"/> tree remains the
/// encoder's wire form.
/// </summary>
internal readonly record struct ExprAtomView(
    string Operator,
    IReadOnlyList<string> Columns,
    IReadOnlyList<string> Values,
    IReadOnlyList<string> Parameters,
    bool IsPlain);

/// <summary>
/// The <c>ExprState</c> → <c>ExprAtomView</c> deconstruction helper:
/// columns read off column args, string literals off lit args, parameters off
/// param args.
/// </summary>
internal static class ExprAtoms
{
    /// <summary>
    /// The operator comes from the node itself, while columns, values and parameters come only from
    /// its direct arguments, each kept in argument order.
    /// </summary>
    internal static ExprAtomView View(ExprState node)
    {
        var columns = new List<string>();
        var values = new List<string>();
        var parameters = new List<string>();
        var isPlain = true;

        // A node with null Args yields an empty view that still counts as plain.
        foreach (var arg in node.Args ?? [])
        {
            switch (arg.Op)
            {
                case "col" when arg.Column is not null:
                    columns.Add(arg.Column);
                    break;
                case "lit" when arg.Literal is not null:
                    values.Add(arg.Literal);
                    break;
                case "param" when arg.Parameter is not null:
                    parameters.Add(arg.Parameter);
                    break;
                // Any other argument kind, or a col, lit or param argument whose payload is null,
                // is dropped from the lists and marks the atom as not plain.
                default:
                    isPlain = false;
                    break;
            }
        }

        // For GE over column A and literal 5 this yields operator GE, columns [A], values [5], no
        // parameters, and plain true.
        return new ExprAtomView(
            PredicateOperators.Normalize(node.Op),
            columns,
            values,
            parameters,
            IsPlain: isPlain);
    }
}
