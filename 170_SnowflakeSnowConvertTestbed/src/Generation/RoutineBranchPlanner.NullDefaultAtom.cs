using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Recognizes a comparison over a NULL-defaulting function (<c>COALESCE</c>, <c>ISNULL</c>,
/// <c>NVL</c>, <c>IFNULL</c>) of a column and constant defaults, and restates it as a comparison
/// over the column together with the default.
/// </summary>
internal static class NullDefaultAtom
{
    private static readonly HashSet<string> NullDefaultFunctions =
        new(StringComparer.OrdinalIgnoreCase) { "COALESCE", "ISNULL", "NVL", "IFNULL" };

    /// <summary>
    /// Matches a comparison whose single function operand is a NULL-defaulting function over a
    /// column: <c>NVL(T.COL, DEFAULT) = 'x'</c>, <c>'x' = COALESCE(T.COL, DEFAULT)</c>,
    /// <c>ISNULL(T.COL, DEFAULT) &lt;&gt; 'x'</c>.
    /// </summary>
    /// <remarks>
    /// The subject column must be the function's first operand and every other operand a constant;
    /// the first constant is the default. Any other operand shape, or a second such function, is
    /// not matched.
    /// </remarks>
    internal static Unwrapped? TryUnwrap(ExprState node)
    {
        // A missing operand list counts as empty, so nothing matches and null comes back.
        var operands = node.Args ?? [];
        string? nullDefault = null;
        var columns = new List<string>();
        var constants = new List<string>();

        foreach (var argument in operands)
        {
            switch (argument.Op)
            {
                case "col" when argument.Column is not null:
                    columns.Add(argument.Column);
                    break;
                case "lit" when argument.Literal is not null:
                    constants.Add(argument.Literal);
                    break;
                case "fn" when IsNullDefaulting(argument):
                    // Only one NULL-defaulting call is allowed per comparison, and it must have a
                    // usable column subject.
                    if (nullDefault is not null || Subject(argument) is not { } subject)
                    {
                        return null;
                    }

                    nullDefault = subject.Replacement;
                    // The unwrapped column sits among the plain columns, so the restated atom
                    // compares the column directly.
                    columns.Add(subject.Column);
                    break;
                default:
                    return null;
            }
        }

        // A comparison that contains no NULL-defaulting call is not one of these and is not
        // matched.
        return nullDefault is null
            ? null
            : new Unwrapped(
                new ExprAtomView(
                    PredicateOperators.Normalize(node.Op),
                    columns,
                    constants,
                    [],
                    true),
                nullDefault);
    }

    /// <summary>
    /// Whether the NULL default satisfies the comparison against the values: an equality or
    /// membership holds when the default equals one of them, an inequality or non-membership when
    /// it equals none. Any other operator is not satisfied.
    /// </summary>
    internal static bool DefaultSatisfies(ValueKind kind, string @operator, IReadOnlyList<string> values, string nullDefault)
    {
        // A NULL cell takes the default, so deciding whether NULL satisfies the predicate comes
        // down to comparing the default, using the kind's own equality.
        var equals = values.Any(value => kind.ValuesEqual(nullDefault, value));
        return PredicateOperators.Normalize(@operator) switch
        {
            "=" or "==" or "IN" => equals,
            "<>" or "!=" or "NOT IN" => !equals,
            _ => false,
        };
    }

    private static bool IsNullDefaulting(ExprState operand) =>
        operand.Fn is { } fn && NullDefaultFunctions.Contains(fn);

    /// <summary>
    /// The first operand's column and the constant default substituting for it: the call must
    /// have at least two operands, the first a column reference and all others constants.
    /// </summary>
    private static (string Column, string Replacement)? Subject(ExprState call)
    {
        var argument = call.Args ?? [];
        if (argument.Count >= 2 &&
            argument[0] is { Op: "col" } first &&
            first.Column is { } column)
        {
            string? replacement = null;
            // Every remaining operand must be constant: the first one names the default.
            foreach (var operand in argument.Skip(1))
            {
                if (operand is not { Op: "lit", Literal: { } constant })
                {
                    return null;
                }

                // Only the first constant becomes the default; later ones must still be constants
                // but are otherwise ignored.
                replacement ??= constant;
            }

            if (replacement is not null)
            {
                return (column, replacement);
            }
        }

        return null;
    }

    /// <summary>
    /// A comparison restated over the column, and the default of its NULL-defaulting function.
    /// </summary>
    internal readonly record struct Unwrapped(ExprAtomView View, string NullDefault);
}
