/*
 * Turns a labeled statement block into a named JavaScript function expression that holds the
 * block's statements, hands it to the label manager, and puts a call to it in the target. The
 * node's comments are cut off and attached to the function's expression statement. BeforeChildren
 * and AfterChildren set and clear ctx.IsLabelStatement around the processing.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Zenletia.JavaScript.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlLabelTransformer : TSqlBaseTransformer<TSqlLabeledMultiStat, TSqlToJSContext>
{
    protected override void Transform(TSqlLabeledMultiStat node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var jsEmit = JSEmit.Instance;

        // The cut comments end up on the function's statement, not on the call left in place of
        // the block.
        var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        var exprStat = new JSExpressionStat.Builder().
            AddOriginalComments<JSExpressionStat.Builder, JSExpressionStat>(comments, JSLanguageServices.Instance);
        var function = new JSFunctionExpr.Builder();
        var funcBody = function.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
        // Gives both the call expression and, through the out parameter, the function name, so the
        // function defined here gets the same name the call uses.
        var call = ctx.LabelManager.GetLabelCall(node.Label.LabelName, out string functionName);
        var stat = jsEmit.ExpressionStat(call, true);
        function.Name = functionName;

        // The block's statements go into the function body, not the outer target.
        node.Statements.SetTarget(funcBody.StatsBuilder, ctx);
        exprStat.SetExprBuilder(function);

        // Only the call is added to the target here; the function statement is kept by the label
        // manager.
        ctx.LabelManager.AddLabel(exprStat);
        target.Add(stat);

        node.Label.MarkTransformation(ctx);
    }

    protected override  void BeforeChildren(TSqlLabeledMultiStat node, TSqlToJSContext ctx)
    {
        ctx.IsLabelStatement = true;
    }
    
    protected override void AfterChildren(TSqlLabeledMultiStat node, TSqlToJSContext ctx)
    {
        ctx.IsLabelStatement = false;
    }
}
