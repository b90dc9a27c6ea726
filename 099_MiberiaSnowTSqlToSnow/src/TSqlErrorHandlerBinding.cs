using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Builds handler name expressions. Inside SnowScript code the name is bound as a
/// host parameter; elsewhere, including table-valued functions, it stays a plain name.
/// </summary>
public static class TSqlErrorHandlerBinding
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlExpr Name(string handlerName, TSqlToSnowContext ctx)
    {
        var name = Sql.SingleNameExpr(handlerName);
        return BindsAsHostParameter(ctx) ? Sql.HostParameterName(name) : name;
    }

    /// <summary>
    /// All conditions must hold. A null context or a table-valued function yields a plain name.
    /// </summary>
    private static bool BindsAsHostParameter(TSqlToSnowContext ctx) =>
        ctx is not null
        && ctx.ShouldMigrateToSnowScript
        && !ctx.IsInTableValuedFunction
        && !ctx.ShouldEmitInlineSqlUdfBody
        && ctx.IsInsideScriptNode();
}
