/*
 * Marks a dollar expression as a binding only when all of these hold: the code is embedded and
 * being migrated to SnowScript, it sits inside a query that has set QueryRequiresColonBinding, and
 * it names a local variable or parameter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Binding;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlDollarExpressionBinding : BaseSearchAstDelegate<SqlDollarExpression, PreProcessContext>
{
    protected override void Visit(SqlDollarExpression node, PreProcessContext ctx)
    {
        if (ctx is not null &&
            ctx.IsEmbedded &&
            ctx.ShouldMigrateToSnowScript &&
            ctx.QueryRequiresColonBinding &&
            ctx.BindingManager.IsLocalVariableOrParameter(node, ctx))
        {
            ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
        }
    }
}
