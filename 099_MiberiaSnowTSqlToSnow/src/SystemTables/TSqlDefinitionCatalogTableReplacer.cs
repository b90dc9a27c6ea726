/*
 * Points a table or query factor that carries a definition catalog rewrite decoration at the
 * rewrite's target object. The factor is copied with a new name, so one catalog view reference
 * becomes one metadata view reference.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites SQL Server definition catalog views to Snowflake metadata views.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefinitionCatalogTableReplacer : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance) is not null;
    }

    protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // The rewrite is fetched again, since nothing is shared with IsApplicable; a null rewrite
        // leaves the factor unchanged.
        var rewrite = TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance);

        if (rewrite is null)
        {
            return node;
        }

        // The whole TargetObject string is cast to a single identifier, so it becomes one simple
        // name rather than a qualified one.
        return node.Copy(Sql.SimpleName((SqlIdent)rewrite.TargetObject), null, ctx);
    }
}
