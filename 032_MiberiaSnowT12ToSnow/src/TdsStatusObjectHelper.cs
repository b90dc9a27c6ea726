using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Builds the references to the status variables object and the statement
/// that resets it.
/// </summary>
internal static class TdsStatusObjectHelper
{
    /// <summary>
    /// Reference of &lt;status object&gt;['&lt;property&gt;'].
    /// </summary>
    internal static SqlArrayAccess BuildStatusObjectArrayAccess(
        T12ScriptsToSnowTransformerContext ctx, string propertyKey)
    {
        // The property key is emitted as a string literal, so for SQLCODE the result reads like
        // status['SQLCODE'].
        var sql = SqlEmit.Instance;
        return sql.ArrayAccess(
            sql.SingleNameExpr(sql.Ident(ctx.StatusVariablesObjectName)),
            sql.DimsExpr(sql.LiteralExpr(propertyKey)));
    }

    /// <summary>
    /// &lt;status object&gt; = OBJECT_CONSTRUCT('SQLCODE', 0) as a statement.
    /// </summary>
    internal static SfStat BuildStatusResetStatement(T12ScriptsToSnowTransformerContext ctx)
        => SfEmit.Instance.Stat(BuildStatusResetAssignment(ctx), true);

    internal static SfAssignStat BuildStatusResetAssignment(T12ScriptsToSnowTransformerContext ctx)
    {
        var sql = SqlEmit.Instance;
        List<SqlArgumentBase> arguments =
        [
            sql.Argument(sql.LiteralExpr("SQLCODE")),
            sql.Argument(sql.SingleNameExpr("0")),
        ];

        var value = sql.FunctionExpr(
            sql.SingleNameExpr("OBJECT_CONSTRUCT"),
            sql.ArgumentList(arguments));

        return SfEmit.Instance.AssignStat(
            sql.SimpleName(ctx.StatusVariablesObjectName),
            value);
    }
}
