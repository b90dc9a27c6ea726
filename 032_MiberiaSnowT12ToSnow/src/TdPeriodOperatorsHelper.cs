/*
 * Shared rewriting for period operators that may be chained, such as a nested operator of type T
 * inside another. When periods must be split, the node only gets a T12_PERIOD_TYPE EWI. Otherwise
 * a node whose parent is also a T stores its operands in the context's PeriodOperationArguments
 * and stays unchanged; the outermost node adds its own operands, wraps the whole list in
 * ARRAY_CONSTRUCT and passes it to a UDF. This shared list relies on inner nodes being processed
 * before their outer node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

public static class TdPeriodOperatorsHelper
{
    public static SqlExpr ReplaceNode<T>(
          SqlExpr node,
          SqlExpr leftExpr,
          SqlExpr rightExpr,
          T12ToSnowReplacerContext ctx,
          string functionName,
          string errorMessage,
          IEwiProcessor ewiProcessor)
    {
        if (ctx.PeriodDataTypeShouldBeSplitted)
        {
            ewiProcessor.AddEwiDecoration(node,
                                          ctx,
                                          IssueName.T12_PERIOD_TYPE,
                                          CommentPos.Front,
                                          errorMessage);

            return node;
        }

        if (ctx.Parent is T)
        {
            AddPeriodOperationArgument<T>(leftExpr, rightExpr, ctx);
            return node;
        }
        else
        {
            return GetNewNode(leftExpr, rightExpr, functionName, ctx);
        }
    }

    /// <summary>
    /// Builds functionName(left, right) directly, without touching the shared argument list or
    /// adding an EWI.
    /// </summary>
    public static SqlExpr BuildNativePredicate(SqlExpr leftExpr, SqlExpr rightExpr, string functionName)
    {
        var sql = SqlEmit.Instance;
        var arguments = new List<SqlArgumentBase> { sql.Argument(leftExpr), sql.Argument(rightExpr) };
        return sql.FunctionExpr(sql.SingleNameExpr(functionName), sql.ArgumentList(arguments));
    }

    private static SqlExpr GetNewNode(SqlExpr leftExpr, SqlExpr rightExpr, string functionName, T12ToSnowReplacerContext ctx)
    {
        var sql = SqlEmit.Instance;
        // For (a OP b) OP c, the inner node has already stored a and b, so only c is added here,
        // giving ARRAY_CONSTRUCT(a, b, c); an empty list means there was no nested chain, so the
        // left operand is added first.
        if (ctx.PeriodOperationArguments.Count == 0)
        {
            ctx.PeriodOperationArguments.Add(sql.Argument(leftExpr));
        }
        ctx.PeriodOperationArguments.Add(sql.Argument(rightExpr));
        var function = sql.FunctionExpr(sql.SingleNameExpr("ARRAY_CONSTRUCT"),
                                      sql.ArgumentList(ctx.PeriodOperationArguments));
        // Cleared after use so that the next chain starts with an empty list.
        ctx.PeriodOperationArguments.Clear();

        var param = new List<SqlArgumentBase> { sql.Argument(function) };
        return PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, functionName, SqlEmit.Instance.ArgumentList(param));
    }

    private static void AddPeriodOperationArgument<T>(SqlExpr leftExpr, SqlExpr rightExpr, T12ToSnowReplacerContext ctx)
    {
        var sql = SqlEmit.Instance;
        // Operands that are themselves T nodes are skipped, because their own operands were stored
        // when those nodes were visited.
        if (leftExpr is not T)
            ctx.PeriodOperationArguments.Add(sql.Argument(leftExpr));
        if (rightExpr is not T)
            ctx.PeriodOperationArguments.Add(sql.Argument(rightExpr));
    }
}
