/*
 * Replaces any name carrying a non-empty refcursor rename decoration with a simple name holding
 * the new name. Names without a decoration are left unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replaces references to renamed refcursors with their new name.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRefcursorUsageReplacer : SingleReplaceAstDelegate<SqlName, SqlName, RSToSnowContext>
{
    protected override bool IsApplicable(SqlName node, RSToSnowContext ctx) =>
        !string.IsNullOrEmpty(RSDecorations.GetDecorationRenameRefCursor(node, ctx.ItemInstance));

    protected override SqlName NewNode(SqlName node, RSToSnowContext ctx) =>
        Sql.SimpleName(RSDecorations.GetDecorationRenameRefCursor(node, ctx.ItemInstance));
}
