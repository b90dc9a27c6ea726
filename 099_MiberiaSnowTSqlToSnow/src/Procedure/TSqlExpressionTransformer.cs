/*
 * Rewrites a function's SQL expression into its Snow form and adds it to the target slot. It first
 * records on the shared context whether the parent is the main return statement, and AfterChildren
 * clears that flag again.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExpressionTransformer : TSqlBaseTransformer<SqlExpr,TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void Transform(SqlExpr node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // Only slots that take a single SqlExpr or a sequence of them receive a result; any other
        // slot gets nothing.
        if (target is not IBuilderSlot<SqlExpr> && target is not ISequenceBuilder<SqlExpr>)
        {
            return;
        }
        IAst nodeToApply = node;
        ctx.IsInsideMainReturn = ctx.Parent.Equals(ctx.FunctionPattern.MainReturnStatement);
        // nodeToApply is passed by ref, so the utility may substitute a different node, and that
        // node is the one added.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref nodeToApply, ctx);

        if (ctx.IsInsideMainReturn)
        {
            // The parent return statement's comments are carried onto the rewritten expression.
            var comments = Common.CommentUtils.CopyNodeComments<Compound>(ctx.Parent, EmbeddedCommentsBehavior.IgnoreTreeCommentPosition);
            nodeToApply = Common.NodeCommentsUtils.AddOriginalComments(nodeToApply, comments);
        }

        target.AddNode(nodeToApply);
    }

    protected override void AfterChildren(SqlExpr node, TSqlFunctionToSqlContext ctx)
    {
        ctx.IsInsideMainReturn = false;
        base.AfterChildren(node, ctx);
    }
}
