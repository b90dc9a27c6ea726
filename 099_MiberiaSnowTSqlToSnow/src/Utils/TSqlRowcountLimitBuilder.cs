using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Builds an AnsiSql expression usable as SELECT TOP/LIMIT from a limit Sql.Expr (literal, local variable, or host parameter).
/// </summary>
public static class TSqlRowcountLimitBuilder
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static bool TryBuildLimitExpression(
        SqlExpr limit,
        TSqlToSnowContext ctx,
        ITSqlProcedureVariableTransformationProvider provider,
        out SqlExpr? limitExpression)
    {
        // Set before any check so the out value is the input itself when a literal or host
        // parameter returns early, and also when binding fails.
        limitExpression = limit;
        if (limit is SqlLiteralExpr)
            return true;
        if (limit is SqlHostParameterName)
            return true;
        // A successful bind that yields null is treated as failure.
        if (!TSqlScriptingVariableBinder.TryBind(limit, ctx, provider, out var bound) || bound == null)
            return false;

        limitExpression = bound;
        return true;
    }
}
