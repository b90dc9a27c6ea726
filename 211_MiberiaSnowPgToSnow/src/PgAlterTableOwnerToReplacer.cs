/*
 * Lets the base single-node replacer act on OWNER TO actions only when a PgAlterTableStatement is
 * among their ancestors, at any depth, for the GP, Nz, Pg and RS to Snow contracts. Entering such
 * a node keeps its children visited.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAlterTableOwnerToReplacer : SingleReplaceAstDelegate<PgAlterTableOwnerTo, PgAlterTableOwnerTo, PgToSnowContext>
    {
        protected override bool IsApplicable(PgAlterTableOwnerTo node, PgToSnowContext context)
        {
            return context.GetParents().HasOfType<PgAlterTableStatement>(context);
        }

        protected override void EnterNode(PgAlterTableOwnerTo node, PgToSnowContext ctx)
        {
            // Set before base.EnterNode, so the base can still change the skip choice afterwards.
            ctx.Visitor.SkipChildren(false);
            base.EnterNode(node, ctx);
        }
    }
}
