/*
 * Swaps a legacy system catalog table reference for the table name its mapper assigns, in both
 * conversion pipelines at lowest priority. IsApplicable accepts a node only when it carries a
 * non-empty reroute key that the mapper can map. NewNode then repeats the lookup, relying on that
 * earlier success, and ignores the returned flag.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using DecorationsClass = Miberia.Snow.Common.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLegacyCatalogRerouteTableReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, TSqlToSnowContext>
{
    readonly ISystemCatalogMapper systemCatalogMapper;

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    [ImportingConstructor]
    public TSqlLegacyCatalogRerouteTableReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        var key = node.GetLegacyCatalogRerouteKey(ctx.ItemInstance);
        return !string.IsNullOrEmpty(key)
               && systemCatalogMapper.TryToMapTable(key!, out _);
    }

    protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        var key = node.GetLegacyCatalogRerouteKey(ctx.ItemInstance);
        systemCatalogMapper.TryToMapTable(key!, out var target);
        // The mapped target is cast to an identifier and becomes the factor's simple name.
        return node.Copy(Sql.SimpleName((SqlIdent) target), null, ctx);
    }
}
