/*
 * Replaces an aliased expression whose node carries a struct-location decoration with its bare
 * inner expression, dropping the alias and copying that decoration onto the expression that takes
 * the alias's place.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQExprAliasReplacer : SingleReplaceAstDelegate<SqlExprAlias, SqlExpr, BQToSnowContext>
{
    protected override bool IsApplicable(SqlExprAlias node, BQToSnowContext context)
    {
        return Decorations.GetDecorationStructLocation(node, context.ItemInstance).Any();
    }

    protected override SqlExpr NewNode(SqlExprAlias node, BQToSnowContext ctx)
    {
        // The location is read from the context's original node rather than from the incoming one.
        SqlExprAlias? originalNode = ctx.OriginalNode as SqlExprAlias;
        var decorationStructLocation = Decorations.GetDecorationStructLocation(originalNode, ctx.ItemInstance);

        SqlExpr newExpression = node.Expr;
        Decorations.SetDecorationStructLocation(newExpression, decorationStructLocation, ctx.ItemInstance);

        return newExpression;
    }
}
