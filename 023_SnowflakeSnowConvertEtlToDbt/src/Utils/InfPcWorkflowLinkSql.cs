/*
 * Helpers for turning workflow link conditions into SQL: they strip redundant parentheses from
 * parsed expressions, fold conditions into one AND chain, and build a terminated
 * SYSTEM$SET_RETURN_VALUE call carrying a status such as SKIPPED.
 */
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.InfExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcWorkflowLinkSql
{
    public const string SkippedStatus = "SKIPPED";
    private const string SetReturnValueFunction = "SYSTEM$SET_RETURN_VALUE";

    private static SqlEmit Sql => SqlEmit.Instance;

    public static InfExprExpression UnwrapParentheses(InfExprExpression expression)
    {
        var current = expression;
        while (current is InfExprNestedExpr nested && nested.Expr is not null)
        {
            current = nested.Expr;
        }

        return current;
    }

    /// <summary>
    /// Seeding with null lets a loop start empty: the first condition comes back as is, and each
    /// later one wraps the result, giving ((a AND b) AND c).
    /// </summary>
    public static SqlExpr? CombineAnd(SqlExpr? accumulated, SqlExpr next)
    {
        return accumulated is null ? next : Sql.And(accumulated, next);
    }

    public static ISqlStatement BuildSetReturnValueStatement(string status)
    {
        return Sql.StatementWithTermination(
            Sql.Call(
                Sql.RoutineInvocation(
                    Sql.SimpleName(SetReturnValueFunction),
                    Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr(Sql.Literal(status))) }))),
            true);
    }
}
