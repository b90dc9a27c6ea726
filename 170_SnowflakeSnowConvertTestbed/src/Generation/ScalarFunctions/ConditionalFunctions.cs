using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>IIF</c>, <c>NULLIF</c>, and <c>COALESCE</c>: the functions whose result is one of their *arguments*, not
/// a value combined from them.
/// </summary>
///
/// <remarks>
/// <para>
/// <c>IIF</c> computes only its condition and the branch it takes; <c>NULLIF</c> computes and
/// compares both operands; <c>COALESCE</c> stops at the first argument that is not NULL, or at one
/// that cannot be computed.
/// </para>
/// </remarks>
internal sealed class ConditionalFunctions : ITypedScalarFunction
{
    private const int Condition = 0;
    private const int WhenTrue = 1;
    private const int Otherwise = 2;

    /// <summary>
    /// Each form gives the fewest and most operands it accepts, followed by its evaluator.
    /// </summary>
    private static readonly Dictionary<string, TypedForm> Forms = new(StringComparer.Ordinal)
    {
        ["iif"] = new(3, 3, Iif),
        ["nullif"] = new(2, 2, NullIf),
        ["coalesce"] = new(1, int.MaxValue, Coalesce),
    };

    public IReadOnlyList<string> Names { get; } = [.. Forms.Keys];

    public bool Accepts(string name, IReadOnlyList<ExprState> operands) =>
        Forms.TryGetValue(name, out var form) && form.Accepts(operands);

    public ScalarValue? Apply(string name, ScalarOperands operands) =>
        Forms.TryGetValue(name, out var form) ? form.Apply(operands) : null;

    private static ScalarValue? Iif(ScalarOperands operands)
    {
        var condition = operands.Value(Condition);
        // A NULL condition takes the otherwise branch, as SQL treats an unknown condition like
        // false.
        return condition is not { } value
            ? null
            : value.IsNull
                ? operands.Value(Otherwise)

                // A condition that is not a truth value is not computed.
                : value.Kind != ScalarValueKind.Truth ? null : operands.Value(value.Truth ? WhenTrue : Otherwise);
    }

    private static ScalarValue? NullIf(ScalarOperands operands)
    {
        if (operands.Values() is not [var left, var right])
        {
            return null;
        }

        // A NULL on either side returns the left operand unchanged: NULLIF(NULL, x) is NULL and
        // NULLIF(x, NULL) is x.
        if (left.IsNull || right.IsNull)
        {
            return left;
        }

        // Equal operands give NULL; operands with no order between them are not computed.
        return left.Order(right) is { } order ? order is 0 ? ScalarValue.Null : left : null;
    }

    private static ScalarValue? Coalesce(ScalarOperands operands)
    {
        foreach (var node in operands.Nodes)
        {
            // Each argument is computed when reached; a non-null one, or one that cannot be
            // computed, stops evaluation and is the result.
            var value = operands.Value(node);
            if (value is not { IsNull: true })
            {
                return value;
            }
        }

        return ScalarValue.Null;
    }
}
