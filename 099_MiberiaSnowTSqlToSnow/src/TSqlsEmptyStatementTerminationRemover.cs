/*
 * Handles empty statements, meaning a bare statement termination without a statement body. If the
 * termination has comments attached, the node is commented out and marked so it is not handled
 * again. If it has none, the termination is dropped by copying the node with an empty termination.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlsEmptyStatementTerminationRemover : TSqlSingleReplaceAstDelegate<TSqlsEmptyStat, TSqlsEmptyStat, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlsEmptyStat node, TSqlToSnowContext context)
        {
            // Ignore semicolons of non empty statements
            return node is not TSqlsStat &&
                node.Termination.HasValue &&
                // Ignore semicolons of already commented out statements
                !node.HasCommentOutMarker(context.ItemInstance);
        }

        /// <summary>
        /// Returns the same node when it is commented out, and a copy when the termination is
        /// removed.
        /// </summary>
        protected override TSqlsEmptyStat NewNode(TSqlsEmptyStat node, TSqlToSnowContext ctx)
        {
            // Only comment out the semicolon when it has comments attached
            var comments = node.CopyNodeComments();
            // A null from CopyNodeComments means no comments are attached.
            if (comments is not null)
            {
                PrettyPrinter.CommentOut(ctx.ItemInstance, node);
                // The marker makes IsApplicable reject this node on later passes.
                node.SetHasCommentOutMarker(ctx.ItemInstance);
                return node;
            }
            else
            {
                // Remove termination of empty semicolon statement
                return node.Copy(Zenletia.Common.AST.Option<TSqlsStatementTermination>.Empty, ctx);
            }
        }
    }
}
