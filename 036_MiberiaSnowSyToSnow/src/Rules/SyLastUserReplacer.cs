/*
 * Flags every SyLastUser node with a SpecificFunction issue comment naming LAST USER and leaves
 * the node itself as it was.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyLastUserReplacer : SingleReplaceAstDelegate<SyLastUser, SyLastUser, SyToSnowContext>
    {
        protected override SyLastUser NewNode(SyLastUser node, SyToSnowContext ctx)
        {
            // The node stays in the tree, and only the decoration is added after it.
            base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SpecificFunction, CommentPos.After, "LAST USER");

            return node;
        }
    }
}
