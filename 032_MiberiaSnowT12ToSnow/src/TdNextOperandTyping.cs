/*
 * Resolves the type of the single operand of a function call, preferring the context's original
 * node over the transformed one.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

public static class TdNextOperandTyping
{
    public static bool TryGetOriginalOperandType(SqlFunctionExpr transformed, T12ToSnowReplacerContext ctx, out SqlSymbolType? operandType)
    {
        operandType = null;

        SqlFunctionExpr original = ctx.OriginalNode as SqlFunctionExpr ?? transformed;
        if (original.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        var expression = FunctionArgumentUtils.GetExpression(original.ArgumentList.Arguments.First);
        if (expression is null)
        {
            return false;
        }

        // True is returned once an expression exists, whatever type the solver resolves; symbols
        // are looked up through the context's resolver.
        operandType = ctx.TypeSolver.GetType(expression, key => ctx.SymbolResolver.GetSymbol(key));
        return true;
    }
}
