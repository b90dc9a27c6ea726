/*
 * Stops the PrintEwis visitor from descending into a commented-out node whose start is code rather
 * than a comment, so its children get no EWI handling. It never replaces anything.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Contexts;

namespace Miberia.Snow.Common.Delegates.CountEwis
{
    [Export("PrintEwis", typeof(IExtensibleAstDelegate))]
    public class SkipCommentedNodeReplacer : BaseReplaceAstDelegate<CommentedNode, CommentedNode, ReportPrintEwisContext>
    {

        protected override bool IsApplicable(CommentedNode node, ReportPrintEwisContext context)
        {
            IAst start = node.GetStart();
            if (start != null && start is not IComment)
            {
                context.Visitor.SkipChildren(true);
            }
            // Always false, so Replace never runs and skipping the children is the only effect.
            return false;
        }
    }
}
