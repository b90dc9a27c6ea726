/*
 * Translates a SQL WHILE loop into a JavaScript while statement. The builder is created first and
 * gets the loop's original comments and performance-review notes. The condition and the body are
 * then built into it, and the finished loop is added to the target. A parenthesized evaluation
 * condition is unwrapped so the SQL parentheses are not carried into the JavaScript while head.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

using static Zenletia.JavaScript.AST.JSEmitExt;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdWhileStatementTransformer : TdBaseTransformAstDelegate<SqlWhile, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(SqlWhile node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        TransformWhile(node, target, ctx);
    }

    private void TransformWhile(SqlWhile node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        JSWhile.Builder jsWhile = new JSWhile.Builder(null);

        // Comments are attached before building, because cutting them may replace the node that
        // BuildWhile then reads.
        AddComments(node, jsWhile, ctx);
        BuildWhile(node, ref jsWhile, ctx);
        target.AddWithBuilder<JSWhile, JSWhile.Builder>(jsWhile);
    }
    private void BuildWhile(SqlWhile node, ref JSWhile.Builder builder, T12ToJsTransformerContext ctx)
    {
        // Only the first expression inside the parentheses is used, and only when it is an
        // evaluation; for example, WHILE (i < 10) sends i < 10 straight to the condition slot.
        // Every other condition is transformed whole.
        if (node.Condition is SqlParenthesizedExpr parenthesizedExpr &&
            parenthesizedExpr.Expr.First is SqlEvaluationOperation evalOperation)
        {
                evalOperation.SetTarget(builder.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
        }
        else
        {
                node.Condition.SetTarget(builder.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
        }

        // The body becomes a block whose statement list receives the loop body's statements in
        // order.
        JSBlock.Builder block = builder.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
        node.Body.Statements.SetTarget(block.StatsBuilder, ctx);
    }

private void AddComments<TCompound>(SqlWhile node, CompoundBuilder<TCompound> builder, T12ToJsTransformerContext ctx) where TCompound : class, ICompound
    {
        // Removes all of the node's comments, embedded ones included, so they can be reattached to
        // the JavaScript builder.
        System.Collections.Generic.Dictionary<CommentPos, System.Collections.Generic.List<IComment>> comDict = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        builder.AddOriginalComments<CompoundBuilder<TCompound>, TCompound>(comDict, JSLanguageServices.Instance);
        System.Collections.Generic.List<IComment> toACCValidate = new();
        // Collects performance-review comments for the loop and its body statements into the list.
        TdToJsTransformationUtilities.Instance.AddPerformanceReviewComments(node, ctx, toACCValidate, node.Body.Statements);
        // The collected review comments are assigned to the builder's Comments property.
        builder.Comments = JSEmit.Instance.Comments(toACCValidate.ToSeq());
    }
}
