using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Scripting-surface decision shared by the expression visitor and the data-type
/// composers: which script variables emit as `:NAME` host-parameter binds instead of
/// the procedure session variables, and what that bind is.
/// </summary>
public static class TSqlScriptingVariableBinder
{
    static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Binds a reference to a script variable as a host-parameter bind instead of a
    /// procedure session variable when migrating to script outside an inline SQL UDF body.
    /// Everything else — variables that must not be bound and table variables — keeps the
    /// procedure-variable transformation by returning false.
    /// </summary>
    public static bool TryBind(SqlExpr variable, TSqlToSnowContext? ctx, ITSqlProcedureVariableTransformationProvider provider, [NotNullWhen(true)] out SqlExpr? bound)
    {
        bound = null;
        if (variable is not TSqlAtNameExpr atName)
        {
            return false;
        }

        // Each condition keeps the procedure-variable form: no context, not migrating to script,
        // emitting an inline SQL UDF body, outside a script node, a variable flagged as not to be
        // bound, or a table variable.
        if (ctx is null ||
            !ctx.ShouldMigrateToSnowScript ||
            ctx.ShouldEmitInlineSqlUdfBody ||
            !ctx.IsInsideScriptNode() ||
            TSqlBindingManager.Instance.MustNotBeBinded(atName, ctx.ItemInstance) ||
            TSqlDecorations.IsTableVariableReference(atName, ctx.ItemInstance))
        {
            return false;
        }

        bound = Bind(atName, ctx, provider);
        return true;
    }

    public static SqlExpr Bind(TSqlAtNameExpr atName, TSqlToSnowContext ctx, ITSqlProcedureVariableTransformationProvider provider)
    {
        // The name goes through the same procedure-variable transform before being wrapped as a
        // host parameter, so both forms use one spelling.
        return Sql.HostParameterName(TSqlEmit.Instance.AtNameExpr(provider.TransformAtName(atName, ctx)));
    }
}
