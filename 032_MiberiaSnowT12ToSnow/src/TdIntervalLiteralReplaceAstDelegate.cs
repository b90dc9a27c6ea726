/*
 * Base class for delegates that rewrite arithmetic on interval values. AreBothInterval calls
 * TryLoadIntervalQualifier on each operand, which stores that operand's qualifier text in the
 * local context. GeneratesFunctionOrExpression reads those stored qualifiers, so both must be
 * loaded first. It then folds two literals with matching qualifiers into one integer literal,
 * leaves the node unchanged if their text is not an integer, or else builds a
 * PUBLIC.INTERVAL_ADD_UDF call. TransformIntoUdfCall builds a similar call for one interval
 * combined with another expression, and both UDF builders register the function with the context's
 * UDF manager.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Initial typing for ast delegate <see cref="TdIntervalLiteralReplaceAstDelegate{TDelegator, TResult}"/>
    /// </summary>
    /// <typeparam name="TDelegator"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class TdIntervalLiteralReplaceAstDelegate<TDelegator, TResult> : TdSingleReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext, TdIntervalToSnowLocalContext>
          where TDelegator : class, IAst
          where TResult : class, IAst
    {
        /// <summary>
        /// Ranks units from finest (SECOND = 0) to coarsest (YEAR = 5) for GetLargestSmallest; a
        /// unit text not listed here makes the lookup throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, int> intervalValues = new Dictionary<string, int>
        {
            { "YEAR", 5 },
            { "MONTH", 4},
            { "DAY", 3},
            { "HOUR", 2},
            { "MINUTE", 1},
            { "SECOND", 0}
        };

        protected bool AreBothInterval(SqlCalculationOperation node, T12ToSnowReplacerContext context, ref TdIntervalToSnowLocalContext localContext)
        {
            // Because of && the right operand is examined only if the left one loaded, so on false
            // the local context may hold just the left qualifier.
            return TryLoadIntervalQualifier(node.Left, true, context, ref localContext) &&
                TryLoadIntervalQualifier(node.Right, false, context, ref localContext);
        }


        /// <summary>
        /// Checks if the given nodes have same interval type. If it has, it checks if they can be operated together, returning the final expression or null.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="operator"></param>
        /// <returns></returns>
        protected (SqlExpr, bool) CheckIfHaveSameInterval(SqlExpr left, SqlExpr right, SqlOperator @operator)
        {
            if (left is SqlIntervalLiteral leftInterval && right is SqlIntervalLiteral rightInterval)
            {
                // Qualifiers are compared with precision removed, so DAY(4) and DAY count as the
                // same interval.
                var leftAsString = RemoveIntervalAndParentheses(CommonUtils.PrettyPrint(leftInterval.IntervalQualifier.Value, null));
                var rightAsString = RemoveIntervalAndParentheses(CommonUtils.PrettyPrint(rightInterval.IntervalQualifier.Value, null));
                if (leftAsString.Equals(rightAsString))
                {
                    var leftSign = leftInterval.Sign.HasValue ? leftInterval.Sign.Value.Operator.Text : String.Empty;
                    var rightSign = rightInterval.Sign.HasValue ? rightInterval.Sign.Value.Operator.Text : String.Empty;
                    // The sign is prepended to the unquoted text, e.g. -'3' DAY minus '5' DAY
                    // gives "-3" and "5", then -3 - 5 = -8.
                    return PerformOperation(leftSign + leftInterval.Literal.Text.Trim('\''), rightSign + rightInterval.Literal.Text.Trim('\''), @operator);
                }
            }
            // (null, false) means no folding applied, which sends the caller to the UDF path.
            return (null, false);
        }

        protected (SqlExpr, bool) PerformOperation(string literal1, string literal2, SqlOperator @operator)
        {
            try
            {
                int left = Int32.Parse(literal1);
                int right = Int32.Parse(literal2);

                // Any operator other than Minus is treated as addition.
                int result = @operator.Kind == Operator.Minus ? left - right : left + right;

                return (Sql.LiteralExpr(result.ToString()), false);
            }
            catch (Exception)
            {
                // Text such as '1 12:00' fails Int32.Parse; the true flag tells the caller to keep
                // the original node.
                return (null, true);
            }
        }

        protected SqlExpr GeneratesFunctionOrExpression(SqlCalculationOperation node, T12ToSnowReplacerContext ctx, TdIntervalToSnowLocalContext localCtx,
            SqlOperator @operator)
        {
            var (sameInterval, error) = CheckIfHaveSameInterval(node.Left, node.Right, @operator);
            if (sameInterval != null)
            {
                return sameInterval;
            }
            else if (error)
            {
                // Folding was attempted but the literals were not plain integers, so the
                // expression is returned untouched.
                return node;
            }
            else
            {
                var left = GetIntervalExpression(node.Left);
                var right = GetIntervalExpression(node.Right);

                // Takes the coarsest start and finest end of both qualifiers, e.g. DAY TO HOUR
                // with HOUR TO SECOND gives DAY TO SECOND.
                var largestInterval = GetLargestSmallest(localCtx.LeftIntervalQualifier, localCtx.RightIntervalQualifier);
                // Argument order: left value, left qualifier, right value, right qualifier,
                // operator text, combined qualifier.
                var argList = Sql.ArgumentList(Sql.Argument(left),
                    Sql.Argument(Sql.LiteralExpr(localCtx.LeftIntervalQualifier)),
                    Sql.Argument(right),
                    Sql.Argument(Sql.LiteralExpr(localCtx.RightIntervalQualifier)),
                    Sql.Argument(Sql.LiteralExpr(@operator.Text)),
                    Sql.Argument(Sql.LiteralExpr(largestInterval)));
                var name = "INTERVAL_ADD_UDF";

                var udf = CommonUtils.EmitSqlExprName($"PUBLIC.{name}");
                // Registration is skipped when the context has no UDF manager, but the call is
                // still emitted.
                ctx.UdfManager?.AddUDF(name, ctx);

                return Sql.FunctionExpr(udf, argList);
            }
        }

        /// <summary>
        /// If the expression is an interval literal, returns a literal holding only its text without quotes.
        /// Any other expression is returned unchanged.
        /// </summary>
        /// <param name="expr"></param>
        /// <returns></returns>
        protected SqlExpr GetIntervalExpression(SqlExpr expr)
        {
            if(expr is SqlIntervalLiteral intervalExpr)
            {
                return Sql.LiteralExpr(intervalExpr.Literal.Text.Trim('\''));
            }
            return expr;
        }

        protected string GetLargestSmallest(string firstType, string secondType)
        {
            // Identical strings are returned as given, without the INTERVAL prefix or precision
            // being stripped.
            if (firstType.Equals(secondType))
            {
                return firstType;
            }
            //The intervals can have start/end, so first we split it up
            var firstTypeValues = RemoveIntervalAndParentheses(firstType).Trim().Split(new string[] { " TO " }, StringSplitOptions.None);
            // A single-unit qualifier splits into one element, so First and Last are the same,
            // e.g. HOUR with MINUTE TO SECOND gives HOUR TO SECOND.
            var secondTypeValues = RemoveIntervalAndParentheses(secondType).Trim().Split(new string[] { " TO " }, StringSplitOptions.None);

            var newStart = intervalValues[firstTypeValues.First()] > intervalValues[secondTypeValues.First()] ? firstTypeValues.First() : secondTypeValues.First();
            var newEnd = intervalValues[firstTypeValues.Last()] < intervalValues[secondTypeValues.Last()] ? firstTypeValues.Last() : secondTypeValues.Last();
            return newStart + " TO " + newEnd;
        }

        protected string RemoveIntervalAndParentheses(string text)
        {
            // Upper-cases the text, then deletes "INTERVAL " and every parenthesised group, e.g.
            // "interval day(2) to second(6)" becomes "DAY TO SECOND".
            return Regex.Replace(text.ToUpper(), @"(INTERVAL[ ]|\([^\)]*\))", string.Empty);
        }

        protected SqlFunctionExpr TransformIntoUdfCall(SqlExpr intervalExpr, SqlExpr otherExpr, string qualifierString, T12ToSnowReplacerContext ctx, string udfName)
        {
            var qualifier = Sql.LiteralExpr(qualifierString);

            // Only a literal is reduced to its unquoted text; any other interval expression is
            // passed through as is.
            if (intervalExpr is SqlIntervalLiteral interval)
            {
                intervalExpr = Sql.LiteralExpr(interval.Literal.Text.Trim('\''));
            }

            // Argument order here is qualifier, interval value, other expression, unlike the
            // six-argument INTERVAL_ADD_UDF call.
            var argList = Sql.ArgumentList(Sql.Argument(qualifier),
                Sql.Argument(intervalExpr),
                Sql.Argument(otherExpr));
            var udf = CommonUtils.EmitSqlExprName("PUBLIC." + udfName);
            ctx.UdfManager?.AddUDF(udfName, ctx);

            return Sql.FunctionExpr(udf, argList);
        }

        /// <summary>
        /// Checks if one of the anscestors is a plus or minus operation.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected bool HasPlusOrMinusParent(T12ToSnowReplacerContext context)
        {
            // Every ancestor is checked, not just the direct parent.
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlPlus || parent is SqlMinus)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries to load the interval to start to end into the local context. First it checks if the expression is already a interval literal.
        /// If it is not, it gets the type from the type solver and tries to load it. This method assumes the expression is indeed of interval type.
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="isLeftExpr"></param>
        /// <param name="context"></param>
        /// <param name="localContext"></param>
        /// <returns></returns>
        protected bool TryLoadIntervalQualifier(SqlExpr interval, bool isLeftExpr, T12ToSnowReplacerContext context, ref TdIntervalToSnowLocalContext localContext)
        {
            var typeSolver = TdTypeSolver.Instance;
            if (interval is SqlIntervalLiteral intervalLiteral)
            {
                // A literal with no qualifier returns false without consulting the type solver.
                if (intervalLiteral.IntervalQualifier.HasValue)
                {
                    string intervalQualifier = intervalLiteral.IntervalQualifier.Value.GetText();
                    SetQualifierText(intervalQualifier, ref localContext, isLeftExpr);
                    return true;
                }
            }
            else if (typeSolver.GetType(interval, x => context.SymbolResolver.GetSymbol(x)) is SqlIntervalSymbolType symbolType)
            {
                // The symbol type's start-to-end text is stored, which GetLargestSmallest later
                // splits on " TO ".
                SetQualifierText(symbolType.StartToEnd, ref localContext, isLeftExpr);
                return true;
            }
            return false;
        }

        private void SetQualifierText(string qualifier, ref TdIntervalToSnowLocalContext localCtx, bool isLeft)
        {
            // The isLeft flag picks the slot, so loading the same side twice overwrites the
            // earlier value.
            if (isLeft)
            {
                localCtx.LeftIntervalQualifier = qualifier;
            }
            else
            {
                localCtx.RightIntervalQualifier = qualifier;
            }
        }
    }
}
