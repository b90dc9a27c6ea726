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

            // Builds nested "a ? b : ..." conditionals: each WHEN becomes condition ? value, the
            // next option fills its else slot, and the ELSE value (or null without one) the last.
            // For example WHEN c1 THEN v1 WHEN c2 THEN v2 ELSE v3 gives c1 ? v1 : (c2 ? v2 : v3),
            // which keeps a value of 0, '' or false that an && / || chain would skip.
            var currentCondBuilder = new JSCond.Builder();

            JSCond.Builder condBuilder;
            var last = node.CaseOption.Last;

            foreach (var caseop in node.CaseOption)
            {
                if (caseop is SqlCaseWhen whenCase)
                {
                    CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                    // The first option fills the target directly; later options fill the else side
                    // of the one before.
                    if (node.CaseOption.IndexOf(caseop).Equals(0))
                    {
                        condBuilder = VerifyIfOnlyOneCaseOptionElement(targetResp, ref currentCondBuilder, last, caseop);

                        ConvertIntoComparison(node, whenCase.Condition, condBuilder.GetConditionSlot(), ctx);

                        whenCase.Expr.SetTarget(condBuilder.GetThenSlot(), JSDefaults.DefaultCondition, ctx);
                    }
                    else
                    {
                        condBuilder = VerifyCaseOptionLastElement(ref currentCondBuilder, last, caseop);

                        ConvertIntoComparison(node, whenCase.Condition, condBuilder.GetConditionSlot(), ctx);

                        whenCase.Expr.SetTarget(condBuilder.GetThenSlot(), JSDefaults.DefaultCondition, ctx);
                    }
                }
                else if (caseop is SqlCaseElse casElse)
                {
                    CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                    // Relies on the ELSE option coming last, so the current conditional still has a
                    // free else slot.
                    casElse.Expr.SetTarget(currentCondBuilder.GetElseSlot(), JSDefaults.DefaultCondition, ctx);
                }
            }
        }

        //case with only one option
        private static JSCond.Builder VerifyIfOnlyOneCaseOptionElement(IBuilderSlot<JSExpr> expr, ref JSCond.Builder currentCondBuilder, SqlCaseOption last, SqlCaseOption caseop)
        {
            currentCondBuilder = expr.GetBuilder<JSCond, JSCond.Builder>(JSCond.Factory);
            if (last == caseop)
            {
                // A CASE without ELSE is null when no WHEN matches.
                currentCondBuilder.Else = JSEmit.Instance.Null();
            }

            return currentCondBuilder;
        }

        //case with more than one element
        private static JSCond.Builder VerifyCaseOptionLastElement(ref JSCond.Builder currentCondBuilder, SqlCaseOption last, SqlCaseOption caseop)
        {
            currentCondBuilder = currentCondBuilder.GetElseBuilder<JSCond, JSCond.Builder>(JSCond.Factory);
            if (last == caseop)
            {
                currentCondBuilder.Else = JSEmit.Instance.Null();
            }

            return currentCondBuilder;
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

                    var eqlBuilder = target.GetBuilder<JSEql, JSEql.Builder>(JSEql.Factory);
                    if (casexp.Expr.Value is SqlSingleNameExpr)
                    {
                        // Transformed as any name is (TdSingleAccessTransformer), so a local or
                        // parameter reads the upper-case variable it is declared as.
                        casexp.Expr.Value.SetTarget(eqlBuilder.GetLeftSlot(), JSDefaults.DefaultCondition, ctx);
                    }
                    else
                    {
                        // This cast assumes the case value is a literal when it is not a single
                        // name; any other expression kind would throw.
                        eqlBuilder.GetLeftSlot().Add(LiteralEmitterUtils.CreateSimpleLiteral((SqlLiteralExpr)casexp.Expr.Value, embeddedTransformerEquality));
                    }

                    eqlBuilder.GetRightSlot().Add(LiteralEmitterUtils.CreateSimpleLiteral((SqlLiteralExpr)condition, embeddedTransformerEquality));
                    return;
                }

            }

            condition.SetTarget(target, JSDefaults.DefaultCondition, ctx);
        }
    }
}
