/*
 * Keeps a $IF package item that holds more than subprogram declarations and attaches an
 * UnsupportedOracleSyntax EWI above it. Its children are still visited so their contents can be
 * converted by other delegates.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Emits an EWI and preserves the <c>$IF</c> block when it holds more than subprogram declarations;
    /// the declarations-only case is handled by OraDollarIfPackageDeclarationsRemoveReplacer.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDollarIfPackageItemReplacer :
        OraSingleReplaceAstDelegate<OraDollarIfPackageItem, OraDollarIfPackageItem, OraToSnowContext>
    {
        protected override bool IsApplicable(OraDollarIfPackageItem node, OraToSnowContext context)
            => !OraDollarIfPackageItemUtils.HoldsOnlySubprogramDeclarations(node);

        protected override void BeforeChildren(OraDollarIfPackageItem node, OraToSnowContext ctx)
        {
            // This is set before the base handler runs, telling the visitor to keep descending
            // into the block's children rather than treat the block as an opaque leaf.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override OraDollarIfPackageItem NewNode(OraDollarIfPackageItem node, OraToSnowContext ctx)
        {
            // The same instance is returned, so the block stays in the output unchanged apart from
            // the EWI, which names the node by its friendly name.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedOracleSyntax, CommentPos.Above, node.GetFriendlyName());
            return node;
        }
    }
}
