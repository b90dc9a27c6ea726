using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// This class is in charge of transform if statements in the AST.
/// </summary>
public static class IfStatementTransformer
{
    /// <summary>
    /// This method is in charge of transforming an if statements using JS AST.
    /// </summary>
    /// <param name="node">The SQL Conditional node, it can be a regular 'IF' or 'BEGIN IF'</param>
    /// <param name="target">The builder in the destination AST ast the transformation point.</param>
    /// <param name="ctx">The context to apply the transformation.</param>
    public static void TransformIfStatement(SqlBaseIf node, IBuilderSlot target, ToJsContext ctx)
    {
        // All comments, embedded ones included, move to the JS if so none of them are lost.
        var comments = node.CopyNodeComments(EmbeddedCommentsBehavior.All);

        // NULL will be replaced by the TransformConditionalExpression in a few lines.
        var jsOut = new JSIf.Builder(null).AddOriginalComments<JSIf.Builder, JSIf>(comments, JSLanguageServices.Instance);

        SetConditionalExpressionTarget(node.ConditionalExpression, ctx, jsOut);

        // The THEN branch is always a block, even for a single statement.
        var blockTransformResult = jsOut.GetThenBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);

        node.Statements.SetTarget(blockTransformResult.StatsBuilder, ctx);

        // An if can have several else ifs so it's necesary to start for the innmost branch, this could be improved using a different AST
        JSIf.Builder innerJsTarget = jsOut;
        foreach (var elseIfNode in node.ElseIf)
        {
            // Transforms the conditional expression and then assigns the parsed statements to the true branch
            innerJsTarget = TransformElseIfStatement(ctx, innerJsTarget, elseIfNode);
        }

        // The final ELSE hangs off the innermost if, not the outer one; with no ELSE IF both are
        // the same.
        if (node.Else is { HasValue: true } elseStatement)
        {
            MemberProxy<JSElse> proxySlot = innerJsTarget.GetElseSlot();
            elseStatement.Value.SetTarget(proxySlot, JSEmit.Instance.Else(JSDefaults.DefaultStatement), ctx);
        }

        // Add <if_statement> to the provided target
        TargetUtils.AddWithBuilder<JSIf, JSIf.Builder>(target, jsOut);
    }

    /// <summary>
    /// This method is in charge of transforming a simple else branch using JS AST.
    /// </summary>
    /// <param name="node">The SQL node representation for the else statement.</param>
    /// <param name="target">The builder in the destination AST ast the transformation point.</param>
    /// <param name="ctx">The context to apply the transformation.</param>
    public static void TransformElse(SqlElse node, IBuilderSlot target, ToJsContext ctx)
    {
        // The target must be an else slot; any other slot type makes the cast throw.
        JSBlock.Builder @else = ((IBuilderSlot<JSElse>)target)
            .GetBuilder<JSElse, JSElse.Builder>(JSElse.Factory)
            .GetStatBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);

        node.Statements.SetTarget(@else.StatsBuilder, ctx);
    }


    /// <summary>
    /// This method is in charge of transforming an else if branch using JS AST.
    /// </summary>
    /// <param name="ctx">The context to apply the transformation.</param>
    /// <param name="currentIf">The If builder that is holding all the if branches.</param>
    /// <param name="elseIf">The SQL node representation of the else if statement.</param>
    private static JSIf.Builder TransformElseIfStatement(ToJsContext ctx, JSIf.Builder currentIf, SqlElseIf elseIf)
    {
        // Only starting comments are taken, because the rest belong to the branch statements,
        // which bring their own.
        var comments = elseIf.CopyNodeComments(EmbeddedCommentsBehavior.Starting);
        var ifStatement = currentIf.GetElseBuilder(JSElse.Factory)
            .AddOriginalComments<JSElse.Builder, JSElse>(comments, JSLanguageServices.Instance) // Add comments from previous branch
            .GetStatBuilder(JSIf.Factory);

        SetConditionalExpressionTarget(elseIf.ConditionalExpression, ctx, ifStatement);
        var elseIfStatements = ifStatement.GetThenBuilder(JSBlock.Factory).StatsBuilder;

        elseIf.Statements.SetTarget(elseIfStatements, ctx);

        return ifStatement;
    }

    /// <summary>
    /// Depending on the kind of node of the conditional expression it is set as something else than an expression
    /// </summary>
    /// <param name="node">The node, a SqlExpr.</param>
    /// <param name="ctx">The prefix transformation context.</param>
    /// <param name="ifBuilder">The if builder that will hold the condition expression</param>
    private static void SetConditionalExpressionTarget(SqlExpr node, ToJsContext ctx, JSIf.Builder ifBuilder)
    {
        // A parenthesized condition whose first item is an evaluation operation is unwrapped,
        // since a JS if already puts its condition in parentheses and the extra pair would be
        // redundant.
        if (node is SqlParenthesizedExpr sqlExpr && sqlExpr.Expr.First is SqlEvaluationOperation evalOp )
        {
            evalOp.SetTarget(ifBuilder.GetConditionSlot(), JSDefaults.DefaultCondition, ctx);
            return;
        }
        
        node.SetTarget(ifBuilder.GetConditionSlot(), JSDefaults.DefaultCondition, ctx);
    }
}
