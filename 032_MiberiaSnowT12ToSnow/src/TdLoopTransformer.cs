/*
 * Converts a SQL LOOP into a JavaScript `while (true)` whose body holds the loop's statements, so
 * leaving the loop depends entirely on statements inside the body. Before the loop is built,
 * performance-review comments are gathered from the body statements; they are attached to the
 * while statement at the end.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using JSBlock = Zenletia.JavaScript.AST.JSBlock;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLoopTransformer : TdBaseTransformAstDelegate<SqlLoop, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.LOOP;

        protected override void Transform(SqlLoop node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            JSEmit js = JSEmit.Instance;
            List<IComment> commentsNeeded = new List<IComment>();
            // Fills commentsNeeded by inspecting the loop node and its body statements.
            // TransformLoop then attaches these comments.
            TdToJsTransformationUtilities.Instance.AddPerformanceReviewComments(node, ctx, commentsNeeded, node.Body.Statements);

            TransformLoop(js, node, target, ctx, commentsNeeded);
        }

        private void TransformLoop(JSEmit js, SqlLoop node, IBuilderSlot target, T12ToJsTransformerContext ctx, List<IComment> commentsNeeded)
        {
            var jsWhile = new JSWhile.Builder(null);
            {
                var bodyBlock = jsWhile.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
                {
                    // The body statements are transformed directly into the while block's
                    // statement builder.
                    node.Body.Statements.SetTarget(bodyBlock.StatsBuilder, ctx);
                }

                // The condition is the literal true, so the loop runs until a statement in its
                // body exits it.
                jsWhile.Expr = js.SimpleLiteralExpr(js.SimpleLiteral(Zenletia.JavaScript.AST.LiteralValue.True));
            }

            target.AddWithBuilder<JSWhile, JSWhile.Builder>(jsWhile);
            // The comments are set on the same builder instance that was passed to AddWithBuilder
            // on the line above.
            jsWhile.Comments = js.Comments(commentsNeeded.ToSeq());
        }
    }
}
