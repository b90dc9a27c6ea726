/*
 * Runs at very high priority for materialized-view refresh nodes and tells the visitor to skip
 * their children, so no nested node inside a refresh is visited.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraMaterializedViewRefreshReplacer : OraSingleReplaceAstDelegate<OraMaterializedViewRefresh, OraMaterializedViewRefresh, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void BeforeChildren(OraMaterializedViewRefresh node, OraToSnowContext ctx)
        {
            // SkipChildren is called before the base BeforeChildren, so the skip is already set
            // when the base step runs.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }
    }
}
