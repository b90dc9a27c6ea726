/*
 * Inside a cursor, each name expression that the binding manager records as a binding for the
 * current item is replaced with a "?" placeholder. The comments from the name are carried onto the
 * placeholder. Each replaced name is then added to ctx.CursorBoundVariableNames, so that list
 * grows as the replacements run.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Cursors;

/// <summary>
/// Replaces record variable identifiers with placeholders when accessing cursor results.
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgSingleNameExprBindingReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, PgToSnowContext>
{
    /// <summary>
    /// High priority lets this replacer act on a name before other replacers for the same node
    /// type.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSingleNameExpr node, PgToSnowContext context)
    {
        // Both conditions must hold. A binding name outside a cursor, or any other name inside
        // one, is left as it is.
        return context.IsInsideCursor &&
               PgBindingManager.Instance.IsBinding(node, context.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlSingleNameExpr node, PgToSnowContext ctx)
    {
        // Comments are cut first so that they can be reattached to the placeholder. The ref
        // argument lets the helper update node, and the name below is read from that updated node.
        var originalComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

        // Create the placeholder exactly as Snowflake expects
        var result = Sql.SingleNameExpr(Sql.Ident("?")).AddOriginalComments(originalComments);

        var nodeName = node.GetName(NameFormat.SimpleQualified);
        // Every replaced occurrence adds its name, in the order the replacements happen.
        ctx.CursorBoundVariableNames.Add(nodeName);

        return result;
    }
}
