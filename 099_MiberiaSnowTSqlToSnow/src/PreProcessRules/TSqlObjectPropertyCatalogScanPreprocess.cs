/*
 * Asks TSqlObjectPropertyCatalogScan whether each select body matches a recognized catalog-view
 * scan shape. On a match, the returned scan name is recorded as a decoration on that body for the
 * current item instance. Bodies that do not match are left undecorated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Records the decoration naming a statically recognized nested catalog-view sibling scan.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlObjectPropertyCatalogScanPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
{
    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (TSqlObjectPropertyCatalogScan.TryRecognize(node, out var scanName))
        {
            TSqlDecorations.SetObjectPropertyCatalogScanName(node, scanName, ctx.ItemInstance);
        }
    }
}
