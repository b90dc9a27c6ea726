using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;


namespace Miberia.Snow.TSqlToSnow;

/*

A delegate that translates an SqlUpdateTargetName to SnowFlake.

*/

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUpdateTargetReplacer : TSqlSingleReplaceAstDelegate<SqlUpdateTargetName, SqlUpdateTargetName, TSqlToSnowContext>
{
    /// <summary>
    /// Applies only when a replacement name was recorded for this UPDATE statement; ctx.Parent is
    /// assumed to be a TSqlUpdateStatement, or the cast throws.
    /// </summary>
    protected override bool IsApplicable(SqlUpdateTargetName node, TSqlToSnowContext ctx)
    {
        if (Decorations.GetDecorationForUpdate((TSqlUpdateStatement)ctx.Parent, ctx.ItemInstance) is null)
        {
            return false;
        }

        return true;
    }

    protected override SqlUpdateTargetName NewNode(SqlUpdateTargetName node, TSqlToSnowContext ctx)
    {
        // The old target name is kept as the correlation name, so references to it in the rest of
        // the statement still resolve: the name as written, which the rebuilt node has already qualified.
        var name = (ctx.OriginalNode as SqlUpdateTargetName ?? node).NameTarget.GetName();
        SqlName? decoration = Decorations.GetDecorationForUpdate((TSqlUpdateStatement)ctx.Parent, ctx.ItemInstance);
        // The recorded decoration is looked up again here, since IsApplicable passed only a bool.
        var translated = TSqlNameProvider.ForContext(ctx).GetNewName(decoration);
        return Sql.UpdateTargetName(
                    translated,
                    Sql.AsCorrelationName(
                        null,
                        Sql.SimpleName(Sql.Ident(name))));
    }
}
