/*
 * Converts each applicable top-level SQL statement into a Python execute statement that embeds the
 * rewritten SQL. The shared PythonCompoundManager decides whether a statement is removed or
 * commented out. A T12ToSnowOrchestrator does the rewrite, and comments saved before the
 * statement's semicolon are attached as block comments. A statement that ends up marked as
 * commented is emitted only as comments holding its printed form.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

using T12 = Miberia.T12Data.Script.Ast;
using T12Sql = Miberia.T12Data.Sql.Ast;
using Py = Miberia.Python.AST;

using IR = Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment.Decorations;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsSqlTransformer : TdBaseTransformAstDelegate<ISqlTopLevelStatement, T12ToPythonContext>
    {
        /// <summary>
        /// Injected through the importing constructor and used for both the removal check and the
        /// comment-out check.
        /// </summary>
        private readonly PythonCompoundManager CompoundManager;

        [ImportingConstructor]
        public TdsSqlTransformer(PythonCompoundManager compoundManager)
        {
            this.CompoundManager = compoundManager;
        }

        protected override bool IsApplicable(ISqlTopLevelStatement delegator, T12ToPythonContext context)
        {
            // Using-request modifiers are never transformed here, just like statements the
            // compound manager marks for removal.
            bool isInvalidStatement = delegator is T12Sql.TdUsingRequestModifier;

            return !(CompoundManager.HasToBeRemoved(delegator, context) || isInvalidStatement);
        }

        protected override void EnterNode(ISqlTopLevelStatement node, T12ToPythonContext ctx)
        {
        }

        protected override void Transform(ISqlTopLevelStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            if (CompoundManager.HasToBeCommentedOut(node, ctx, out var issueNameToApply))
            {
                CompoundManager.CommentOut(node, target, ctx, issueNameToApply);
                return;
            }

            // A true result means this node adds nothing to the target.
            if (Decorations.GetDecorationForTdQuery(node, ctx.ItemInstance))
            {
                return;
            }

            // mark node as is needed because it is a top-level statement
            if (ctx.Parent is IScriptStat)
            {
                node.SetAsTopLevelStatement(ctx.ItemInstance);
            }

            // The level is read before the orchestrator may replace the node, so it can be
            // restored on the execute statement built below.
            var topologicalLevel = node.GetDecorationTopologicalLevel(ctx.ItemInstance);

            ICompound compound = TransformSqlSentenceToPyExpr((Compound)node, ctx, out var nodeComments, out var isCommented);

            if (isCommented)
            {
                // Commented statements are printed back to source text and emitted as comments.
                // Their decorations are copied from the compound onto the comment node.
                var newSt = Utilities.CreateComments(NodePrinter.PrettyPrint(compound, ctx.ItemInstance, ctx.CurrentFileLocator));

                ctx.CurrentItem.SourceBuilder.CopyDecorations(newSt, compound, true);

                TargetUtils.Add(target, newSt);
                return;
            }

            var executeSt = Utilities.CreateExecuteStatement(Py.EmbededExpr(compound)).AddOriginalComments(nodeComments);
            executeSt.SetDecorationTopologicalLevel(ctx.ItemInstance, topologicalLevel);

            TargetUtils.Add(target, executeSt);
        }
        /// <summary>
        /// Runs the SQL rewrite and reports, through out parameters, the comments stripped from the
        /// final node and whether that node is marked as commented.
        /// </summary>
        private ICompound TransformSqlSentenceToPyExpr(Compound node, T12ToPythonContext ctx, out Dictionary<CommentPos, List<IComment>> nodeComments, out bool isCommented)
        {
            var orchestator = new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext);

            IAst intermediateResultNode = node;

            // Execute may swap the node through the ref argument. When it returns false, the
            // original node is used unchanged for the checks below.
            if (orchestator.Execute(ref intermediateResultNode, ctx))
            {
                // ApplyBlockCommentToSqlNodeBelow at the point of transformation, because we need to save the comments of the specific node
                node = NodeCommentsUtils.ApplyBlockCommentToSqlNodeBelow(GetSemicolonComments(ctx), (Compound)intermediateResultNode);
            }

            isCommented = node.IsCommented(ctx.ItemInstance);
            nodeComments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior, false, ctx.T12ToSnowReplacerContext);

            return node;
        }

        /// <summary>
        /// Flattens the saved semicolon comments into plain text lines: every line of a block
        /// comment plus the text of each line comment. Other comment kinds are ignored, and the
        /// list is empty when none were saved.
        /// </summary>
        private List<string> GetSemicolonComments(T12ToPythonContext ctx)
        {
            var result = new List<string>();
            foreach (var sco in ctx.SemicolonComments)
            {
                if (sco is BlockComment blockComment)
                {
                    result.AddRange(blockComment.Lines.ToList());
                }

                if (sco is LineComment lineComment)
                {
                    result.Add(lineComment.Text);
                }

            }
            return result;
        }
    }
}
