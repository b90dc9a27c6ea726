using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// The six SQL comparisons, held by the relation they name.
/// </summary>
///
/// <remarks>
/// <para>
/// Operands are expressions, not leaves: <c>price &gt; 10 + 2</c> compares the price against a sum,
/// and <c>(a) &lt; (b)</c> carries no leaf at all about either side. Each operand is therefore
/// computed under the null-propagation contract; a NULL on either side makes the
/// comparison unknown, which is SQL's answer rather than a bug.
/// </para>
///
/// <para>
/// Operands compare by <see cref="ScalarValue.Order"/>; where it gives no order, the comparison is
/// not computed.
/// </para>
/// </remarks>
internal sealed class ComparisonOperators : ITypedScalarFunction
{
    private static readonly Dictionary<string, Func<int, bool>> Holds = new(StringComparer.Ordinal)
    {
        ["eq"] = static order => order == 0,
        ["ne"] = static order => order != 0,
        ["lt"] = static order => order < 0,
        ["le"] = static order => order <= 0,
        ["gt"] = static order => order > 0,
        ["ge"] = static order => order >= 0,
    };

    public IReadOnlyList<string> Names { get; } = [.. Holds.Keys];

    public bool Accepts(string name, IReadOnlyList<ExprState> operands) => operands.Count == 2;

    public ScalarValue? Apply(string name, ScalarOperands operands)
    {
        // The name is checked here as well as in Accepts, so an unknown name gives no result
        // instead of throwing.
        if (operands.Values() is not [var left, var right] || !Holds.TryGetValue(name, out var holds))
        {
            return null;
        }

        if (left.IsNull || right.IsNull)
        {
            return ScalarValue.Null;
        }

        // The order is negative, zero or positive as for a comparer; "lt" holds when the left side
        // sorts first.
        return left.Order(right) is { } order ? ScalarValue.OfTruth(holds(order)) : null;
    }
}
