using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// This class is in charge of transforming While statements using JS AST.
/// </summary>
public static class WhileTransformer
{
    /// <summary>
    /// This method is in charge of transforming a while statement using JS AST.
    /// </summary>
    /// <param name="node">The SQL node representation for while statement.</param>
    /// <param name="target">The builder in the destination AST ast the transformation point.</param>
    /// <param name="ctx">The context to apply the transformation.</param>
    public static void TransformWhile(SqlWhile node, IBuilderSlot target, ToJsContext ctx)
    {
        var comments = node.CopyNodeComments(EmbeddedCommentsBehavior.All);

        var jsWhileResult = new JSWhile.Builder(null).AddOriginalComments<JSWhile.Builder, JSWhile>(comments, JSLanguageServices.Instance);

        // Transform the while condition
        if (node.Condition is SqlParenthesizedExpr { Expr.First : {} condition})
        {
            condition.SetTarget(jsWhileResult.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
        }
        else
        {
            // A condition without parentheses is transformed as it stands.
            node.Condition.SetTarget(jsWhileResult.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
        }

        // Transform the statements included in the while body
        var blockTransformResult = jsWhileResult.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
        // The body is always emitted as a block, whatever the number of statements.
        node.Body.Statements.SetTarget(blockTransformResult.StatsBuilder, ctx);

        // Add <while_statement> to the provided target
        TargetUtils.AddWithBuilder<JSWhile, JSWhile.Builder>(target, jsWhileResult);
    }
}
