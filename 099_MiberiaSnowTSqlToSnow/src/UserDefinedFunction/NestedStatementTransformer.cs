/*
 * Gives nested-statement transformers one untyped entry point. It casts the node to TDelegator,
 * tries the single-result override, then the array-result override, and falls back to a
 * commented-out "not transformed" node when neither reports success. Subclasses override one of
 * the two virtual Transform methods, whose defaults return false. NestedStatementContext carries
 * the table name manager and the function conversion context that subclasses and the fallback
 * read.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

public class NestedStatementContext
{
    public FunctionTableNameManager TableNameManager { get; set; }
    public TSqlFunctionToSqlContext FunctionToSqlContext { get; set; }
}

public abstract class NestedStatementTransformer<TDelegator, TResult> : INestedStatementTransformer
    where TDelegator : ICompound
    where TResult : ICompound
{
    /// <summary>
    /// Reports the delegator type that the cast in Transform expects.
    /// </summary>
    public Type Type => typeof(TDelegator);

    public SqlExpr[] Transform(ICompound node, NestedStatementContext context)
    {
        var delegator = (TDelegator)node;

        if (Transform(delegator, context, out TResult result))
        {
            // A successful result that is not a SqlExpr is replaced by the not-transformed comment
            // rather than dropped.
            return
            [
                result as SqlExpr ?? NotTransformedNode(delegator, context)
            ];
        }

        if (Transform(delegator, context, out TResult[] results))
        {
            return
                results.Cast<SqlExpr>()?.ToArray() ??
                [
                    NotTransformedNode(delegator, context)
                ];
        }

        return
        [
            NotTransformedNode(delegator, context)
        ];
    }

    public virtual bool Transform(TDelegator source, NestedStatementContext context, out TResult result)
    {
        result = default;
        return false;
    }

    public virtual bool Transform(TDelegator source, NestedStatementContext context, out TResult[] result)
    {
        result = null;
        return false;
    }

    private SqlExpr NotTransformedNode(TDelegator delegator, NestedStatementContext context)
    {
        IssueName issueName = IssueName.SSC_EWI_TSQL0001NotTransformedStatement;
        var functionContext = context.FunctionToSqlContext;

        return delegator.CommentNodeAsExpression(issueName, functionContext, false);
    }
}
