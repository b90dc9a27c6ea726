/*
 * Rewrites comparisons of an argument-free XACT_STATE() against the literal 0 or 1 into a null
 * predicate on the XACT_STATE operand, for both T-SQL and Sy sources. IsApplicable finds which
 * side holds the call and classifies the comparison. It stores that side and the chosen form in
 * the local context, which NewNode then reads to build the result. Comparisons that have an alias,
 * or whose call is decorated as under XACT_ABORT, are left unchanged. The two internal static
 * helpers let other code test for XACT_STATE comparisons and for the XACT_ABORT case.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow
{    
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlEvaluationOperationXactStateReplacer
    : SingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, TSqlToSnowContext, TSqlXactStateNullTestContext>
    {
        private const string ZeroNumber = "0";
        private const string OneNumber = "1";

        /// <summary>
        /// Returns AnyKey, not a specific key, so the choice of nodes rests on IsApplicable.
        /// </summary>
        protected override object SelectionKey
        {
            get { return AnyKey; }
        }

        internal static bool IsXactStateComparison(SqlComparisonOperation node)
        {
            return IsXactStateFunction(node.Left) || IsXactStateFunction(node.Right);
        }

        internal static bool ComparesXactStateUnderXactAbort(SqlComparisonOperation node, IDecorable instance)
        {
            return IsXactStateUnderXactAbort(node.Left, instance)
                || IsXactStateUnderXactAbort(node.Right, instance);
        }

        protected override bool IsApplicable(SqlComparisonOperation node, TSqlToSnowContext context, out TSqlXactStateNullTestContext localCtx)
        {
            localCtx = default(TSqlXactStateNullTestContext);

            // Only a starting value; after the branches below it holds the operand opposite the
            // XACT_STATE call.
            var callExprOnRightOrLeft = node.Left;

            var hasAlias = node.Alias.HasValue;
            if (hasAlias || ComparesXactStateUnderXactAbort(node, context.ItemInstance))
            {
                return false;
            }

            // If both sides are XACT_STATE calls, the left one wins and the right call is then
            // tested as a literal, which fails.
            localCtx.CallOnLeft = IsXactStateFunction(node.Left);
            if (localCtx.CallOnLeft)
            {
                callExprOnRightOrLeft = node.Right;
            }
            else if (IsXactStateFunction(node.Right))
            {
                callExprOnRightOrLeft = node.Left;
            }
            else
            {
                return false;
            }

            // Case table: XACT_STATE() = 0 gives IsOpenTransaction false; 0 with SqlNotEq or
            // SqlDifferent, or 1 with SqlEql, gives true. Anything else, for example XACT_STATE()
            // > 0, is rejected. The literal may be on either side, so 0 = XACT_STATE() also
            // matches.
            if (IsLiteral(callExprOnRightOrLeft, ZeroNumber)
            && node is SqlEql)
            {
                localCtx.IsOpenTransaction = false;
                return true;
            }
            localCtx.IsOpenTransaction = true;

            return (IsLiteral(callExprOnRightOrLeft, ZeroNumber)
                    && (node is SqlNotEq || node is SqlDifferent))
                || (IsLiteral(callExprOnRightOrLeft, OneNumber)
                    && node is SqlEql);
        }

        protected override SqlExpr NewNode(SqlComparisonOperation node, TSqlToSnowContext ctx, ref TSqlXactStateNullTestContext localCtx)
        {
            // Takes the operand as written, including anything GetSingleInnerExpr looked through,
            // not just the inner function node.
            var newNode = node.Right;
            if (localCtx.CallOnLeft)
            {
                newNode = node.Left;
            }

            // An open transaction gets a null predicate with the NOT keyword; the = 0 case gets
            // one without it.
            if (localCtx.IsOpenTransaction)
            {
                return Sql.NullPredicate(
                    newNode,
                    Sql.NullPredicateIsNotNull(
                        Sql.NotKeyword()));
            }
            return Sql.NullPredicate(
                newNode,
                Sql.NullPredicateIsNotNull());
        }

        private static bool IsXactStateFunction(SqlExpr expr)
        {
            var innerExpr = CommonUtils.GetSingleInnerExpr(expr);
            var firstFunction = innerExpr as SqlFunctionExpr;
            // The expression is first reduced by GetSingleInnerExpr; it counts only if the result
            // is a call directly named XACT_STATE with zero arguments.
            return firstFunction != null
                && TSqlFunctionIdentity.HasDirectAsciiName(firstFunction, "XACT_STATE")
                && firstFunction.ArgumentList.Arguments.Count == 0;
        }

        private static bool IsXactStateUnderXactAbort(SqlExpr expr, IDecorable instance)
        {
            if (IsXactStateFunction(expr))
            {
                var function = CommonUtils.GetSingleInnerExpr(expr) as SqlFunctionExpr;
                if (function != null)
                {
                    // The decoration is looked up on the inner function node together with the
                    // current item instance.
                    return TSqlDecorations.IsXactStateUnderXactAbort(function, instance);
                }
            }
            return false;
        }

        private static bool IsLiteral(SqlExpr expr, string number)
        {
            var literalExpr = CommonUtils.GetSingleInnerExpr(expr) as SqlLiteralExpr;
            // Exact ordinal text match, so "0" matches but "0.0" or "00" do not.
            return literalExpr != null && literalExpr.Literal.Text.Equals(number, StringComparison.Ordinal);
        }
    }
}
