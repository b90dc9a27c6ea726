/*
 * Turns a SQL BETWEEN predicate into a call to a JavaScript helper named BetweenFunc, wrapped in a
 * logical not for NOT BETWEEN. The helper is declared only once per context: the
 * HasBetweenFunction flag on the context is checked and then set, so later predicates reuse the
 * same declaration. One overload writes into builder slots and converts the three operands itself.
 * The other overload is for the postfix context and takes operands the caller has already
 * converted. Both rely on the argument order value, lower bound, upper bound, which matches the
 * helper's parameters.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common
{
    public static class BetweenPredicateTransformer
    {
        private static readonly JSEmit Js = JSEmit.Instance;

        /// <summary>
        /// The helper declaration goes into helperSectionBuilder and the call goes into target, so
        /// the two can end up in different places in the emitted script.
        /// </summary>
        public static void TransformBetweenPredicate(SqlBetweenPredicate node, IBuilderSlot target, ToJsContext ctx,
        JSExpr ifAnyIsNullValue, IBuilderSlot helperSectionBuilder)
        {
            // Without this flag, each BETWEEN in the same context would insert another identical
            // BetweenFunc declaration.
            if (!ctx.HasBetweenFunction)
            {
                var betweenStatement = CreateBetweenFunction(ifAnyIsNullValue);
                // Index 0 puts the declaration at the front of the helper section, ahead of
                // anything added there earlier.
                TargetUtils.Insert(helperSectionBuilder, betweenStatement, 0);
                ctx.HasBetweenFunction = true;
            }
            if (node.BetweenPredicatePart2.Not.HasValue)
            {
                // The call is built inside the JSNot's operand slot, so the negation applies to
                // the helper's result and not to one of its arguments.
                var callBuilder = TargetUtils.AddWithFactory<JSNot, JSNot.Builder>(target, JSNot.Factory)
                                .GetExprBuilder<JSCall, JSCall.Builder>(JSCall.Factory);
                SetFieldsForCall(node, ctx, callBuilder);
                // Returning here keeps the plain-call path below from adding a second call to the
                // same target.
                return;
            }
            var directCallBuilder = TargetUtils.AddWithFactory<JSCall, JSCall.Builder>(target, JSCall.Factory);
            SetFieldsForCall(node, ctx, directCallBuilder);
        }



        /// <summary>
        /// predicateExpressions is passed through to the call unchanged, so it must already hold
        /// the value, the lower bound and the upper bound, in that order.
        /// </summary>
        public static JSExpr TransformBetweenPredicate(SqlBetweenPredicate node, Contexts.ToJsPostfixContext ctx, JSExpr ifAnyIsNullValue, PostfixJsHelpersManager helpersManager, List<JSExpr> predicateExpressions)
        {
            if (!ctx.HasBetweenFunction)
            {
                var betweenFunction = CreateBetweenFunction(ifAnyIsNullValue);
                helpersManager.AddHelperStatement(betweenFunction, true);
                ctx.HasBetweenFunction = true;
            }
            var expr = CreateFunctionCall(predicateExpressions);
            if (node.BetweenPredicatePart2.Not.HasValue)
            {
                expr = Js.Not(expr);
            }
            return expr;
        }

        private static JSExpr CreateFunctionCall(List<JSExpr> predicateExpressions)
        {
            var argumentList = Js.ArgList(predicateExpressions);
            var functionAccess = Js.SingleAccess("BetweenFunc");
            var call = Js.Call(functionAccess, argumentList);
            return call;
        }

        /// <summary>
        /// The three SetTarget calls add to the same argument sequence, and their order supplies
        /// expression, startExpr and endExpr. Swapping them would swap the bounds.
        /// </summary>
        private static void SetFieldsForCall(SqlBetweenPredicate node, ToJsContext ctx, JSCall.Builder callBuilder)
        {
            var argumentsBuilder = callBuilder.GetArgumentsBuilder<JSArgList, JSArgList.Builder>(JSArgList.Factory)
                        .ArgumentsBuilder;
            callBuilder.Method = Js.SingleAccess("BetweenFunc");
            node.LeftExpr.SetTarget(argumentsBuilder, ctx);
            node.BetweenPredicatePart2.Expr.SetTarget(argumentsBuilder, ctx);
            node.BetweenPredicatePart2.Expr2.SetTarget(argumentsBuilder, ctx);
        }



        /// <summary>
        /// Builds var BetweenFunc = function(expression, startExpr, endExpr) { null check; return
        /// expression &gt;= startExpr &amp;&amp; expression &lt;= endExpr; }. Both bounds are
        /// inclusive: 5 BETWEEN 1 AND 10 gives 5 &gt;= 1 &amp;&amp; 5 &lt;= 10, which is true, and
        /// 10 BETWEEN 1 AND 10 is also true.
        /// </summary>
        private static JSStat CreateBetweenFunction(JSExpr ifAnyIsNullValue)
        {
            var expressionAccess = Js.SingleAccess("expression");
            var startExpr = Js.SingleAccess("startExpr");
            var endExpr = Js.SingleAccess("endExpr");
            var lowerCondition = Js.GtEq(expressionAccess, startExpr);
            var upperCondition = Js.LtEq(expressionAccess, endExpr);
            var mainCondition = Js.And(lowerCondition, upperCondition);

            var returnStatement = Js.Return(mainCondition);
            var bodyBlock = Js.Block(
                CreateReturnIfAnyIsNull(ifAnyIsNullValue),
                returnStatement);

            var parameterList = Js.ParamList([
                Js.Param("expression"),
                Js.Param("startExpr"),
                Js.Param("endExpr")]);

            var functionExpr = Js.FunctionExpr(
                parameterList,
                bodyBlock);

            return Js.VarStat(
            Js.VarDeclarator("BetweenFunc",
                Js.VarInit(functionExpr)));
        }

        /// <summary>
        /// Emits if ([expression, startExpr, endExpr].some(arg =&gt; arg == null)) { return
        /// returnValue; }. If any operand equals null, the helper returns the caller's value and
        /// never reaches the range comparison.
        /// </summary>
        private static JSStat CreateReturnIfAnyIsNull(JSExpr returnValue)
        {
            var arrayLiteral = Js.ArrayLiteral(new JSExpr[]
            {Js.SingleAccess("expression"), Js.SingleAccess("startExpr"), Js.SingleAccess("endExpr")});

            var checkNullCondition = Js.ArrowFunction(
                        Js.ArgList(Js.SingleAccess("arg")),
                        Js.Eql(Js.SingleAccess("arg"), Js.Null())
                    );

            var callSome = Js.Call(
                Js.ExprMemberAccess(arrayLiteral, "some"),
                Js.ArgList(checkNullCondition)
            );


            // The null else branch means that when no operand is null, execution falls through to
            // the range return.
            return Js.If(callSome, Js.Block(Js.Return(returnValue)), null);
        }
    }
}
