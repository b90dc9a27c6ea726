using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Flattens a value expression's null-coalescing argument lists into their result arms.
/// </summary>
public static class ValueArmDetector
{
    /// <summary>
    /// A value expression's result arms, flattened through
    /// <see cref="Snowflake.SnowConvert.Testbed.Contracts.IArgumentListOperand.IsNullCoalescing"/>: a
    /// null-coalescing argument list, possibly nested (<c>COALESCE(COALESCE(a, b), c)</c>), yields its
    /// arguments' arms in argument order; any other SQL operand is an arm itself.
    /// </summary>
    public static IEnumerable<SqlExpr> Arms(SqlExpr value)
    {
        if (value == null)
        {
            yield break;
        }

        var pending = new Stack<IPredicateOperand>();
        // Explicit stack instead of recursion, so deep COALESCE nesting does not grow the call
        // stack.
        pending.Push(value);

        while (pending.Count > 0)
        {
            var operand = pending.Pop();

            // Nested coalescing lists are expanded in place: COALESCE(COALESCE(a, b), c) yields a,
            // b, c in that order.
            if (operand?.GetInnerOperand() is IArgumentListOperand { IsNullCoalescing: true } argumentList)
            {
                // Reverse so the first argument is visited first (the operand store is a stack).
                var argumentOperands = new List<IPredicateOperand>(argumentList.GetListArguments());
                for (int i = argumentOperands.Count - 1; i >= 0; i--)
                {
                    pending.Push(argumentOperands[i]);
                }
            }
            else if (operand?.GetInnerOperand() is SqlExpr { } arm)
            {
                yield return arm;
            }
        }
    }

    /// <summary>
    /// The arms of <paramref name="value"/> that resolve to a named column, resolved through
    /// <see cref="MiningResolution.ResolveNamedColumnOperand"/>.
    /// </summary>
    public static IEnumerable<IColumnSymbol> ColumnArms(SqlExpr value, IAnsiSymbolResolver resolver)
    {
        foreach (var arm in Arms(value))
        {
            // Arms that do not resolve to a named column, such as literals or expressions, are
            // skipped.
            if (MiningResolution.ResolveNamedColumnOperand(arm, resolver) is { } column)
            {
                yield return column;
            }
        }
    }
}
