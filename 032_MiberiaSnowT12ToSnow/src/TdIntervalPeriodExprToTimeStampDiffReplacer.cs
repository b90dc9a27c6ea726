/*
 * Rewrites an INTERVAL composite function whose first argument is a PERIOD(begin, end) call into
 * TIMESTAMPDIFF(part, begin, end), but only when the context is not using the period data type.
 * SelectionKey limits candidate nodes to the INTERVAL function name, IsApplicable confirms the
 * shape through TdIntervalPeriodExpressionHelper, and NewNode builds the replacement. The unit of
 * the difference comes from the interval qualifier after the function.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Miberia.Snow.Common;
    using Miberia.AnsiSql.AST;

    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdIntervalPeriodExprToTimeStampDiffReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => TdIntervalPeriodExpressionHelper.IntervalFunctionName;

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Requires three things: period data type off, an INTERVAL node carrying both a
            // qualifier and a first argument, and that argument being a PERIOD call. For example,
            // INTERVAL(PERIOD(b, e)) DAY matches.
            return !context.UsePeriodDatatype && 
                TdIntervalPeriodExpressionHelper.TryGetDurationParts(node, out var periodExpression, out _) && 
                TdIntervalPeriodExpressionHelper.IsPeriodFunctionExpression(periodExpression)
                ;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var sqlEmit = SqlEmit.Instance;
            var intervalQualifier = node.GetPostFunctionAt<SqlIntervalQualifier>(0);

            var periodFunctionExpression = node.ArgumentList.Arguments.First.GetExpression() as SqlFunctionExpr;

            // Arguments 0 and 1 of the PERIOD call are read as its begin and end bounds. They
            // become TIMESTAMPDIFF's second and third arguments in that order.
            var beginArgument = periodFunctionExpression?.ArgumentList.Arguments[0];
            var endArgument = periodFunctionExpression?.ArgumentList.Arguments[1];
            // This is the qualifier's start keyword text, such as DAY. It is empty when there is
            // no qualifier.
            var part = intervalQualifier?.Start.Keyword.Value.Text ?? string.Empty;
            // Ranged qualifiers such as DAY TO SECOND, or a missing qualifier, give a null part
            // literal; a single unit passes through, for example
            // DAY gives TIMESTAMPDIFF(DAY, b, e).
            var normalizedPart = intervalQualifier is null || intervalQualifier.To.HasValue
                ? null
                : part;

            var argumentList = new List<SqlArgumentBase>
            {
                sqlEmit.Argument(sqlEmit.LiteralExpr(normalizedPart)),
                sqlEmit.Argument(beginArgument),
                sqlEmit.Argument(endArgument)
            };

            // The TIMESTAMPDIFF call is built from a single name, with the unit literal placed
            // first.
            return sqlEmit.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr("TIMESTAMPDIFF"),
                SqlEmit.Instance.ArgumentList(argumentList) 
            );
        }

    }
}
