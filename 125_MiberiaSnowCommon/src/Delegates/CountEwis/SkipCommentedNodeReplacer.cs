using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Common.Sql;

namespace Miberia.Snow.Common.Delegates.CountEwis
{
    [Export("PrintEwis", typeof(IExtensibleAstDelegate))]
    public class SkipCommentedNodeReplacer : BaseReplaceAstDelegate<CommentedNode, CommentedNode, ReportPrintEwisContext>
    {

        /// <summary>
        /// Never applies; it only stops traversal into commented nodes whose first child is not a
        /// comment, so their contents are not visited for EWIs.
        /// </summary>
        protected override bool IsApplicable(CommentedNode node, ReportPrintEwisContext context)
        {
            IAst start = node.GetStart();
            if (start != null && (start.Kind & AstKind.Comment) == 0)
            {
                context.Visitor.SkipChildren(true);
            }
            return false;
        }
    }
}
