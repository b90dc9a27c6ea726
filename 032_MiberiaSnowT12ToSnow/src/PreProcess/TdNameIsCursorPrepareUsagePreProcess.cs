/*
 * Marks a simple name for prepared-cursor renaming when its parent is a referenced name, a CLOSE
 * or FETCH name, or an OPEN statement. When migrating to Snow Script, it also records a CursorUse
 * prepare-scan event, with the current cursor scopes, for names under CLOSE or FETCH.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdNameIsCursorPrepareUsagePreProcess : BaseSearchAstDelegate<SqlSimpleName, T12PreProcessContext>
{
    protected override void Visit(SqlSimpleName node, T12PreProcessContext ctx)
    {
        var parent = ctx.Parent;
        var isCursorNameReference = parent is SqlReferencedName
                                    || parent is SqlCloseStatementName
                                    || parent is SqlFetchName
                                    || parent is SqlOpenStatement;
        if (isCursorNameReference)
        {
            TdDecorations.SetDecorationIsPrepareCursorNameRefToRename(node, ctx.ItemInstance);
        }

        // OPEN is left out here because TdOpenStatementPrepareScanPreProcess records its own Open
        // event.
        if (ctx.ShouldMigrateToSnowScript)
        {
            parent = ctx.Parent;
            if (parent is SqlCloseStatementName || parent is SqlFetchName)
            {
                PrepareScanEvent.Record(
                    ctx,
                    new PrepareScanEvent(
                        PrepareScanEventKind.CursorUse,
                        node.GetName(NameFormat.Complete),
                        null) { CursorScopes = PrepareScanEvent.CaptureCursorScopes(ctx) });
            }
        }
    }
}
