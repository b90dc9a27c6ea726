/*
 * Builds a fresh evaluation node of the same operator kind as a given one, but over new left and
 * right operands.
 */
using System;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Provides helper methods for transforming and creating SQL evaluation operations.
/// </summary>
public static class SqlEvaluationOperationHelper
{
    /// <summary>
    /// Only the runtime type of operation is read; its own operands are discarded, so an SqlLt
    /// passed with a and b yields a new Lt(a, b).
    /// </summary>
    public static SqlEvaluationOperation CreateTransformedEvaluationOperation(
        SqlEvaluationOperation operation,
        SqlExpr left,
        SqlExpr right)
    {
        // Any operation type without an arm here throws NotImplementedException instead of being
        // returned unchanged.
        return operation switch
        {
            SqlOr _ => SqlEmit.Instance.Or(left, right),
            SqlLtEq _ => SqlEmit.Instance.LtEq(left, right),
            SqlLt _ => SqlEmit.Instance.Lt(left, right),
            SqlGtEq _ => SqlEmit.Instance.GtEq(left, right),
            SqlGt _ => SqlEmit.Instance.Gt(left, right),
            SqlEql _ => SqlEmit.Instance.Eql(left, right),
            SqlDifferent _ => SqlEmit.Instance.Different(left, right),
            SqlAnd _ => SqlEmit.Instance.And(left, right),
            SqlNotEq _ => SqlEmit.Instance.NotEq(left, right),
            _ => throw new NotImplementedException(
                $"UPDATE replacer cannot handle {operation.GetType()} operations.")
        };
    }
}
