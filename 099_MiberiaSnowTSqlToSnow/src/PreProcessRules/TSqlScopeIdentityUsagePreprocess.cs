using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Detects <c>SCOPE_IDENTITY()</c> calls and decorates the containing scope, when there
///     is one. Also decorates every statement that has <c>SCOPE_IDENTITY()</c> nested
///     inside it, so later rewrites can find the exact statement that reads it.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlScopeIdentityUsagePreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        if (!IsScopeIdentityFunction(node)) return;

        // Without an enclosing scope the scope mark is skipped, but the enclosing statements below
        // are still decorated.
        ISqlCompound? scope = TSqlIdentityColumnHelper.FindContainingScope(ctx, false);

        if (scope != null)
        {
            TSqlDecorations.SetHasScopeIdentityUsage(scope, ctx.ItemInstance);
        }

        TSqlIdentityColumnHelper.DecorateEnclosingStatements(ctx,
            statement => TSqlDecorations.SetHoldsScopeIdentityRead(statement, ctx.ItemInstance));
    }

    private static bool IsScopeIdentityFunction(SqlFunctionExpr node)
    {
        // Only the last name part is compared, so a qualified call also matches; a missing name
        // yields false.
        return string.Equals(node.Name?.GetEnd()?.Text, "SCOPE_IDENTITY", StringComparison.OrdinalIgnoreCase);
    }
}
