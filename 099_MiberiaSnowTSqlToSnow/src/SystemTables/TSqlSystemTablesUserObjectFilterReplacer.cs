/*
 * Replaces an equality that SystemShippedUserObjectFilter admits with the exclusion expression
 * that the same helper builds from the symbol it resolves. The delegate is exported for both the
 * Sy->Snow and TSql->Snow pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesUserObjectFilterReplacer :
    TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    protected override object SelectionKey => ExtensibleAstDelegate<SqlEql, TSqlToSnowContext>.AnyKey;

    [ImportingConstructor]
    public TSqlSystemTablesUserObjectFilterReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => SystemShippedUserObjectFilter.TryAdmit(node, ctx, systemCatalogMapper, out _);

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // The check is run again to recover the symbol. If it fails or yields no symbol, the
        // original equality is returned unchanged.
        if (!SystemShippedUserObjectFilter.TryAdmit(node, ctx, systemCatalogMapper, out var symbol) || symbol == null)
        {
            return node;
        }

        return SystemShippedUserObjectFilter.BuildExclusion(symbol, ctx);
    }
}
