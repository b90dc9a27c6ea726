/*
 * Only fills a map on the context; other code reads the cursor-to-statement mapping.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

// Records, for each cursor declared over a statement name, the statement name
// keyed by the cursor name.
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCursorDeclarePrepareScanPreProcess : BaseSearchAstDelegate<SqlCursorDeclare, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlCursorDeclare node, T12PreProcessContext ctx)
    {
        // Applies only when migrating to SnowScript and when the cursor's SetQueryOrName holds a
        // value whose Expr carries its second alternative.
        return ctx.ShouldMigrateToSnowScript && node.SetQueryOrName is { HasValue: true, Value.Expr.HasValue2: true };
    }

    protected override void EnterNodeLogic(SqlCursorDeclare node, T12PreProcessContext ctx)
    {
        string cursorName = node.CursorName.GetName(NameFormat.Full);
        string queryName = node.SetQueryOrName!.Value!.Expr.Value2!.GetName(NameFormat.Full);

        // TryAdd keeps the first statement name recorded for a cursor name; later duplicates are
        // ignored.
        ctx.PrepareScanCursorToQueryName.TryAdd(cursorName, queryName);
    }
}
