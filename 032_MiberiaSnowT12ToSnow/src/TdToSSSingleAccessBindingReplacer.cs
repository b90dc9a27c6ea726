/*
 * Replaces a name expression that refers to a binding in a procedure body with a host-parameter
 * form of the same identifier. It applies only when migrating to the script target, inside a
 * procedure, and outside cursor declarations, cursor FOR queries and system exec SQL calls.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSSingleAccessBindingReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlHostParameterName, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
    {
        var manager = TdBindingManager.Instance;

        // A node counts as a binding if it carries the local DML binding decoration, or if the
        // binding manager reports it as a binding and does not exclude it.
        var isTdBinginding = (TdDecorations.IsSnowScriptDmlLocalBinding(node, context.ItemInstance))
            || (manager.IsBinding(node, context.ItemInstance) && !manager.MustNotBeBinded(node, context.ItemInstance));

        bool shouldpass = context is not null && context.IsProcedure
            && !context.IsInsideCursorDeclaration
            && !context.IsInsideCallSysExecSql
            && !context.IsInsideForCursorQuery();

        return context.ShouldMigrateToSnowScript && shouldpass && isTdBinginding;
    }

    protected override SqlHostParameterName NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
    {
        var name = node.GetName();
        var ident = (SqlIdent)name;
        SqlSingleNameExpr newExpr = Sql.SingleNameExpr(ident);

        // The local-binding decoration moves to the new expression so that later passes still
        // recognise it as a binding.
        TdDecorations.CopySnowScriptLocalBinding(node, newExpr, ctx.ItemInstance); // Transition decorator

        return Sql.HostParameterName(newExpr); // T12 single access should be replaced by { ... }-syntax
    }
}
