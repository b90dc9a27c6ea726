/*
 * Rewrite rule shared by the GP, Nz, Pg, RS and BQ to Snow conversions. It gives a window
 * specification an ORDER BY whenever the node carries a decoration, looked up for
 * ctx.ItemInstance, that holds an expression to order by.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.Common;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class SqlWindowSpecificationReplacer 
    : SingleReplaceAstDelegate<SqlWindowSpecification, SqlWindowSpecification, ToSnowContext>
{
    protected override bool IsApplicable(SqlWindowSpecification node, ToSnowContext ctx)
    {
        return node.GetDecorationFunctionRequiresOrderBy(ctx.ItemInstance) != null;
    }

    protected override SqlWindowSpecification NewNode(SqlWindowSpecification node, ToSnowContext ctx)
    {
        // The decoration is read again, and IsApplicable has already ruled out null. That
        // expression becomes the only ORDER BY item of the copy, which is tracked with ctx as its
        // token source.
        var sqlExpr = node.GetDecorationFunctionRequiresOrderBy(ctx.ItemInstance);
        var orderBy = Sql.OrderBy(new List<SqlOrderByValue> { Sql.OrderDirection(sqlExpr) });

        return node.Copy(
            orderByClause: orderBy,
            trackerTokenSource: ctx
        );
    }
}
