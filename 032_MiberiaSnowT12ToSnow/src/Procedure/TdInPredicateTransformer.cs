/*
 * Translates SQL IN predicates into a JavaScript includes call when the target is an expression
 * slot. A subquery on the right is rewritten for Snow and run through the exec helper. Its INTO()
 * result becomes the object whose includes method receives the tested value. Any other value list
 * goes to TransformToJsHelper. A target that is not an expression slot gets nothing.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdInPredicateTransformer : TdBaseTransformAstDelegate<SqlInPredicate, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlInPredicate node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var js = JSEmit.Instance;

            if (target is IBuilderSlot<JSExpr> targetExpr)
            {
                var includesCall = TransformToJsHelper.Instance.GetIncludesCallBuilder(node, targetExpr);

                var selectSubQuery = node.InPredicateValue as SqlSubQuery;

                if (selectSubQuery != null)
                {
                    CreateConditionWithSubQuery(ctx, js, node, selectSubQuery, includesCall);
                }
                else
                {
                    // Only a parenthesized value list keeps the NeedsSubZero flag as it was; any
                    // other value that is not a subquery clears the flag before the shared helper
                    // runs.
                    if (!(node.InPredicateValue is SqlParenthesizedExpr))
                    {
                        ctx.NeedsSubZero = false;
                    }
                    TransformToJsHelper.Instance.TransformInPredicate(node, node.InPredicateValue, includesCall, ctx);
                }
            }
        }

        void CreateConditionWithSubQuery(T12ToJsTransformerContext ctx, JSEmit js, SqlInPredicate node, SqlSubQuery subQuery, JSCall.Builder includesCall)
        {
            IAst newSubQuery = subQuery;

            // If the Snow rewrite does not resolve, nothing is placed in the includes call that
            // the caller already built.
            if (TdToSnowTransformationUtilities.ApplyTransformToSnow(ref newSubQuery, ctx, out T12EmbeddedStatementContext embeddedContext))
            //Transfor the query into a exec with the embedded sql in the context for futher transformations to snow
            {
                var includesMemberAccess = includesCall.GetMethodBuilder(JSExprMemberAccess.Factory);

                includesMemberAccess.Member = js.Ident("includes");

                SequenceBuilder<JSExpr, JSComma> includesArgsBuilder = includesCall.GetArgumentsBuilder(JSArgList.Factory).ArgumentsBuilder;

                // The tested value, such as x in x IN (SELECT ...), becomes the argument of
                // includes.
                node.RowValuePredicand.SetTarget(includesArgsBuilder, JSDefaults.DefaultExpression, ctx);


                var compoundSubquery = newSubQuery as SqlCompound;

                // Registers the INTO helper by name, because the call built below invokes .INTO()
                // on the exec code.
                ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>("INTO", TdToJsTransformationUtilities.Instance.CreateInto);

                ctx.NeedsSubZero = false;
                JSExpr SnowScript = TdExecHelperGenerator.Instance.ObtainCodeToExecuteInsideExec(compoundSubquery, embeddedContext, out List<IComment> comments);
                var into = js.ExprMemberAccess(SnowScript, js.Ident("INTO"));
                var callInto = js.Call(into);

                // The owner of the includes member becomes <exec code>.INTO(), which gives <exec
                // code>.INTO().includes(value).
                TargetUtils.Add(includesMemberAccess.GetOwnerExprSlot(), callInto);
            }
        }
    }
}
