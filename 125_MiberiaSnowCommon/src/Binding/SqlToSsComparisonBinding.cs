/*
 * Sets ExpressionRequiresColonBinding on entering a comparison in embedded code migrated to
 * SnowScript, so names inside it can be bound. It clears the flag to false once the comparison's
 * children have been walked. A null context leaves the flag untouched on entry.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlToSsComparisonBinding : BaseSearchAstDelegate<SqlComparisonOperation, PreProcessContext>
    {
        protected override void AfterChildren(SqlComparisonOperation node, PreProcessContext ctx)
        {
            ctx.ExpressionRequiresColonBinding = false;
            base.AfterChildren(node, ctx);
        }

        protected override void EnterNodeLogic(SqlComparisonOperation node, PreProcessContext ctx)
        {
            if (ctx is not null && ctx.ShouldMigrateToSnowScript && ctx.IsEmbedded)
            {
                ctx.ExpressionRequiresColonBinding = true;
            }
            base.EnterNodeLogic(node, ctx);
        }
    }
}
