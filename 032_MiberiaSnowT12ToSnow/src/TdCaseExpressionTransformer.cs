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
    public class TdCaseExpressionTransformer : TdBaseTransformAstDelegate<SqlCaseExpr, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        protected override void Transform(SqlCaseExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // Only expression targets are supported; any other target produces no output.
            var targetResp = target as IBuilderSlot<JSExpr>;
            if (targetResp == null)
                return;

            // Builds nested "a && b || ..." chains: each WHEN becomes (condition && value), joined
            // by OR, and the ELSE value fills the last right slot. For example WHEN c1 THEN v1
            // WHEN c2 THEN v2 ELSE v3 gives (c1 && v1) || ((c2 && v2) || v3).
            var currentOrBuilder = new JSOr.Builder();

            JSAnd.Builder andBuilder;
            var last = node.CaseOption.Last;

            foreach (var caseop in node.CaseOption)
            {
                if (caseop is SqlCaseWhen whenCase)
                {
                    CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                    // The first option either fills the target directly or opens the outer OR;
                    // later options extend its right side.
                    if (node.CaseOption.IndexOf(caseop).Equals(0))
                    {
                        andBuilder = VerifyIfOnlyOneCaseOptionElement(targetResp, ref currentOrBuilder, last, caseop);

                        ConvertIntoComparison(node, whenCase.Condition, andBuilder.GetLeftSlot(), ctx);

                        whenCase.Expr.SetTarget(andBuilder.GetRightSlot(), JSDefaults.DefaultCondition, ctx);
                    }
                    else
                    {
                        andBuilder = VerifyCaseOptionLastElement(ref currentOrBuilder, last, caseop);

                        ConvertIntoComparison(node, whenCase.Condition, andBuilder.GetLeftSlot(), ctx);

                        whenCase.Expr.SetTarget(andBuilder.GetRightSlot(), JSDefaults.DefaultCondition, ctx);
                    }
                }
                else if (caseop is SqlCaseElse casElse)
                {
                    CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                    // Relies on the ELSE option coming last, so the current OR still has a free
                    // right slot.
                    casElse.Expr.SetTarget(currentOrBuilder.GetRightSlot(), JSDefaults.DefaultCondition, ctx);
                }
            }
        }

        //case with only one option
        private static JSAnd.Builder VerifyIfOnlyOneCaseOptionElement(IBuilderSlot<JSExpr> expr, ref JSOr.Builder currentOrBuilder, SqlCaseOption last, SqlCaseOption caseop)
        {
            JSAnd.Builder andBuilder;

            if (last == caseop)
            {
                andBuilder = expr.GetBuilder<JSAnd, JSAnd.Builder>(JSAnd.Factory);
            }
            else
            {
                currentOrBuilder = expr.GetBuilder<JSOr, JSOr.Builder>(JSOr.Factory);
                andBuilder = currentOrBuilder.GetLeftBuilder<JSAnd, JSAnd.Builder>(JSAnd.Factory);
            }

            return andBuilder;
        }

        //case with more than one element
        private static JSAnd.Builder VerifyCaseOptionLastElement(ref JSOr.Builder currentOrBuilder, SqlCaseOption last, SqlCaseOption caseop)
        {
            JSAnd.Builder andBuilder;
            if (last == caseop)
            {
                andBuilder = currentOrBuilder.GetRightBuilder<JSAnd, JSAnd.Builder>(JSAnd.Factory);
            }
            else
            {
                currentOrBuilder = currentOrBuilder.GetRightBuilder<JSOr, JSOr.Builder>(JSOr.Factory);
                andBuilder = currentOrBuilder.GetLeftBuilder<JSAnd, JSAnd.Builder>(JSAnd.Factory);
            }

            return andBuilder;
        }

        private void ConvertIntoComparison(SqlCaseExpr casexp, SqlExpr condition, IBuilderSlot<JSExpr> target, T12ToJsTransformerContext ctx)
        {

            // A literal condition under a CASE with a value is turned into an equality against
            // that value; every other condition is emitted as a boolean expression.
            if (condition is SqlLiteralExpr)
            {
                if (casexp.Expr.HasValue)
                {
                    TdEmbeddedTransformer<T12ToJsTransformerContext> embeddedTransformerEquality = new(ctx, casexp);

                    JSExpr left;
                    if (casexp.Expr.Value is SqlSingleNameExpr singleName)
                    {
                        left = JSEmit.Instance.SingleAccess((JSIdent)singleName.Name.Text);
                    }
                    else
                    {
                        // This cast assumes the case value is a literal when it is not a single
                        // name; any other expression kind would throw.
                        left = LiteralEmitterUtils.CreateSimpleLiteral((SqlLiteralExpr)casexp.Expr.Value, embeddedTransformerEquality);
                    }

                    JSExpr right = LiteralEmitterUtils.CreateSimpleLiteral((SqlLiteralExpr)condition, embeddedTransformerEquality);

                    JSEql eqlEmit = JSEmit.Instance.Eql(left, right);

                    target.Add(eqlEmit);
                    return;
                }

            }

            condition.SetTarget(target, JSDefaults.DefaultCondition, ctx);
        }
    }
}
