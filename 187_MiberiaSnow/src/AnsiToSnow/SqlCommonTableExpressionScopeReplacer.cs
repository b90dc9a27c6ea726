/*
 * Makes every common table expression carry the AS keyword. This delegate is registered for many
 * source dialects. A CTE that already has AS is returned as it is, and any other CTE is copied
 * with AS turned on.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlCommonTableExpressionScopeReplacer : ScopeReplaceAstDelegate<SqlCommonTableExpression, SqlCommonTableExpression, ToSnowContext>
{
    /// <summary>
    /// Runs at low priority among the delegates registered for these dialects.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool ReplaceScope(SqlCommonTableExpression node, ToSnowContext ctx, out SqlCommonTableExpression result)
    {
        // The copy is skipped when AS is already present, and the context serves as the tracker
        // token source for the new node.
        result = node.Aas.HasValue ? node : node.Copy(aas: true,
            trackerTokenSource: ctx);

        // Reports success for every node.
        return true;
    }
}
