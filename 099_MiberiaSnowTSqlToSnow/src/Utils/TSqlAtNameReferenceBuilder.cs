/*
 * Decides whether a T-SQL @name reference is rewritten and builds its replacement. IsConverted
 * requires a name that is not session-global, script migration outside table-valued functions,
 * either a script node or batch-wide scripting-variable binding, and no must-not-bind mark. Build
 * returns the @name form itself for inline SQL UDF bodies and table-variable references. Inside an
 * eligible cursor declaration it returns a registered bind placeholder, and otherwise a host
 * parameter name.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

// Whether a T-SQL @name reference transforms to host parameter form ':Name'.
public static class TSqlAtNameReferenceBuilder
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static TSqlEmit TSql => TSqlEmit.Instance;

    public static bool IsConverted(TSqlAtNameExpr node, TSqlToSnowContext ctx) =>
        !TSqlSystemVariableUtils.IsSessionGlobal(node, ctx)
        && ctx is { ShouldMigrateToSnowScript: true, IsInTableValuedFunction: false }
        && (ctx.IsInsideScriptNode() || ctx.BindRemainingBatchAsScriptingVariables)
        && !TSqlBindingManager.Instance.MustNotBeBinded(node, ctx.ItemInstance);

    // Transformed form of an @name reference; '?' when it absorbs a cursor bind argument.
    public static SqlExpr Build(
        TSqlAtNameExpr node, TSqlToSnowContext ctx,
        ITSqlProcedureVariableTransformationProvider provider)
    {
        string atName = provider.TransformAtName(node, ctx);
        var functionPattern = ctx.FunctionPattern;
        // For select-accumulation or constant-rows anti-join function patterns, the provider's
        // T-SQL name transform replaces the at-name transform.
        if (functionPattern is { IsSelectAccumulationFunction: true }
            or { IsConstantRowsAntiJoinFunction: true })
            atName = provider.TransformTSqlName(node, ctx);
        TSqlAtNameExpr atNameExpr = TSql.AtNameExpr(atName);
        if (ctx.ShouldEmitInlineSqlUdfBody || TSqlDecorations.IsTableVariableReference(node, ctx.ItemInstance))
            return atNameExpr;

        SqlCursorDeclare? cursor = ctx.GetParents().FirstOfType<SqlCursorDeclare>(ctx);
        bool insideTop = ctx.GetParents().HasOfType<TSqlTopClause>(ctx);
        // Binding needs a cursor declaration that is admitted and not dynamic. Inside a TOP clause
        // binding is skipped, unless the updatability clause has a FOR value or the chosen
        // row-limit form is Qualify.
        if (cursor is not null
            && TSqlDecorations.IsCursorBindAdmitted(cursor, ctx.ItemInstance)
            && TSqlDecorations.GetDynamicCursorDeclaration(cursor, ctx.ItemInstance) is null
            && !(insideTop
                && (cursor.UpdatabilityClause is not { HasValue: true, Value.ForValue.HasValue1: true }
                    && TSqlNonConstantTopRowLimit.ChooseForm(
                        ctx.GetParents().FirstOfType<TSqlSelectBody>(ctx), ctx)
                    != TSqlNonConstantTopRowLimit.Form.Qualify)))
        {
            string cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(cursor.CursorName);
            SqlSingleNameExpr boundParameter = Sql.SingleNameExpr("?");
            string argumentName = GetCursorBindArgumentName(cursor, node, atName, ctx, provider);
            // The same '?' node registered under the cursor key is the one returned, so the
            // placeholder and its bind argument refer to one object.
            TSqlToSSCursorBindingUtils.AddBindArgument(ctx, cursor, cursorKey, argumentName, boundParameter);
            return boundParameter;
        }

        return Sql.HostParameterName(atNameExpr);
    }

    private static string GetCursorBindArgumentName(
        SqlCursorDeclare cursor, TSqlAtNameExpr reference, string defaultName,
        TSqlToSnowContext ctx, ITSqlProcedureVariableTransformationProvider provider)
    {
        string variableName = reference.GetName(NameFormat.Default | NameFormat.WithoutPrefix);
        var snapshots = TSqlDecorations.GetCursorBindSnapshotVariables(cursor, ctx.ItemInstance);
        // Snapshots are read as flat name pairs. A case-insensitive match on an even entry returns
        // the transformed odd entry after it. A trailing unpaired entry is ignored, and no match
        // falls back to the default name.
        for (int i = 0; i + 1 < snapshots.Count; i += 2)
        {
            if (string.Equals(snapshots[i], variableName, StringComparison.OrdinalIgnoreCase))
                return provider.TransformName(snapshots[i + 1]);
        }
        return defaultName;
    }
}
