/*
 * Turns a CASE statement without a value to match, a list of WHEN conditions, into a JavaScript if
 * / else if / else chain; CASE statements with a value go to TdCaseStatementToSwitchTransformer.
 * Transform creates the outermost if, and SetIfTarget fills it and walks down the chain. The
 * finished if is then added to the target. For each WHEN, the condition and statements are placed,
 * and comments cut from the CASE and WHEN nodes are reattached to the generated if and then block.
 * An ELSE becomes the final else block.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCaseStatementToIFTransformer : TdBaseTransformAstDelegate<SqlCaseStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        protected override bool IsApplicable(SqlCaseStatement delegator, T12ToJsTransformerContext context)
        {
            return !delegator.ValueToMatch.HasValue;
        }

        protected override void Transform(SqlCaseStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var ifBuild = new JSIf.Builder();

            this.SetIfTarget(node, ctx, ifBuild);

            target.AddWithBuilder<JSIf, JSIf.Builder>(ifBuild);

        }

        /// <summary>
        /// currentIf is reassigned as the chain deepens, so after the loop it refers to the
        /// innermost if, which is where the ELSE must hang.
        /// </summary>
        private void SetIfTarget(SqlCaseStatement node, T12ToJsTransformerContext ctx, JSIf.Builder currentIf)
        {
            foreach (var casewhen in node.WhenCases)
            {
                // Null entries are skipped: they neither start a new if nor move currentIf.
                if (casewhen != null)
                {
                    SqlCaseWhenStatement whenCaseStatement = casewhen;

                    // Every WHEN after the first hangs from the else side of the previous if. WHEN
                    // c1 THEN s1 WHEN c2 THEN s2 ELSE s3 becomes if (c1) {s1} else if (c2) {s2}
                    // else {s3}.
                    if (!node.WhenCases.IndexOf(casewhen).Equals(0))
                    {
                        currentIf = currentIf.GetElseBuilder<JSElse, JSElse.Builder>(JSElse.Factory)
                            .GetStatBuilder<JSIf, JSIf.Builder>(JSIf.Factory);
                    }

                    var conditionSlot = currentIf.GetConditionSlot();
                    // Only the first expression in CaseExpr becomes the if condition.
                    whenCaseStatement.CaseExpr[0].SetTarget(conditionSlot, JSDefaults.DefaultCondition, ctx);

                    var thenblockBulder = currentIf.GetThenBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
                    whenCaseStatement.Stats.SetTarget(thenblockBulder.StatsBuilder, ctx);

                    // Comments from the CASE node go to the current if, and those from the WHEN
                    // node go to its then block.
                    var comm = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                    var commw = CommentUtils.CutNodeComments(ref whenCaseStatement, EmbeddedCommentsBehavior.All);
                    CommentUtils.AddOriginalComments<JSBlock.Builder, JSBlock>(thenblockBulder, commw, JSLanguageServices.Instance);
                    CommentUtils.AddOriginalComments<JSIf.Builder, JSIf>(currentIf, comm, JSLanguageServices.Instance);

                }

            }

            // The else is attached to the innermost if, so it runs only when no WHEN condition
            // held.
            if (node.ElseCase.HasValue)
            {
                var elseBuilder = currentIf.GetElseBuilder<JSElse, JSElse.Builder>(JSElse.Factory)
                         .GetStatBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);

                node.ElseCase.Value.Stats.SetTarget(elseBuilder.StatsBuilder, ctx);

                // Comments cut from the CASE node at this point go to the else block rather than
                // to an if.
                var comm = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                CommentUtils.AddOriginalComments<JSBlock.Builder, JSBlock>(elseBuilder, comm, JSLanguageServices.Instance);

            }
        }
    }
}
