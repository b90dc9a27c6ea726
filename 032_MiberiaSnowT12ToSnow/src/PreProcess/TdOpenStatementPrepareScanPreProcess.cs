/*
 * Runs only when migrating to Snow Script. It records an Open prepare-scan event with the cursor's
 * complete name and the captured cursor scopes. When the OPEN has a USING clause, it also stores
 * that clause's arguments under the cursor name in PrepareScanCursorToUsingItems.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Records cursor OPEN evidence for the pre-migration prepare scan.
/// The scan does not modify the AST.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdOpenStatementPrepareScanPreProcess :
    BaseSearchAstDelegate<SqlOpenStatement, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlOpenStatement node, T12PreProcessContext ctx)
    {
        return ctx.ShouldMigrateToSnowScript;
    }

    protected override void EnterNodeLogic(SqlOpenStatement node, T12PreProcessContext ctx)
    {
        string cursor = node.CursorName.GetName(NameFormat.Complete);
        PrepareScanEvent.Record(
            ctx,
            new PrepareScanEvent(PrepareScanEventKind.Open, cursor, null)
            {
                CursorScopes = PrepareScanEvent.CaptureCursorScopes(ctx)
            });
        if (node.Using.HasValue)
        {
            // The indexer overwrites, so a later OPEN of the same cursor name with USING replaces
            // the earlier list. An OPEN without USING leaves any earlier entry in place.
            ctx.PrepareScanCursorToUsingItems[cursor] = node.Using.Value.Arguments.ToList();
        }
    }
}
