/*
 * Decides the binding state of a plain name in embedded code that the binding manager has not
 * excluded.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Binding;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlSingleNameBinding : BaseSearchAstDelegate<SqlSingleNameExpr, PreProcessContext>
{
    public override PriorityLevel SCPriority { get; } = PriorityLevel.High;

    protected override void Visit(SqlSingleNameExpr node, PreProcessContext ctx)
    {
        if (!CustomIsApplicable(node, ctx))
        {
            return;
        }

        if (ctx.BindingManager.ShouldBeMarkedAsBinding(node, ctx))
        {
            // Outside a SnowScript migration every candidate is bound; during one, only names
            // inside a DML statement or a comparison, whose flags the colon-binding delegates set,
            // are bound.
            if (!ctx.ShouldMigrateToSnowScript || ctx.QueryRequiresColonBinding || ctx.ExpressionRequiresColonBinding)
            {
                ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
            }
        }
        else if (!ctx.BindingManager.IsSingleAccessAColumnInTable(node, ctx.SymbolResolver))
        {
            ctx.BindingManager.MarkScopeParentNotFound(node, ctx.ItemInstance);
        }
    }

    private bool CustomIsApplicable(SqlSingleNameExpr node, PreProcessContext ctx)
    {
        return ctx.IsEmbedded && !ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance);
    }
}
