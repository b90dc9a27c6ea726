/*
 * Converts Druid's EARLIEST, LATEST, EARLIEST_BY and LATEST_BY aggregates into Snowflake MIN_BY or
 * MAX_BY, keyed on a time expression. The plain forms order by the quoted "__time" column and
 * receive issue EwiSnMaDr027. The _BY forms use their own second argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrEarliestLatestReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// The quoted column name used by Druid for the internal time column.
        /// </summary>
        private const string TimeColumn = "\"__time\"";

        protected override object[] GetSelectionKeys() =>
        [
            "EARLIEST",
            "LATEST",
            "EARLIEST_BY",
            "LATEST_BY",
        ];

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            string functionName = FunctionArgumentUtils.GetFunctionName(node);

            // Malformed calls are left as they are: a call with no arguments, or a first argument
            // that is not an expression.
            if (node.ArgumentList.Arguments.Count == 0)
                return node;

            var valueExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);

            if (valueExpr is null)
                return node;

            (bool isEarliest, bool hasExplicitTime) = functionName?.ToUpperInvariant() switch
            {
                "EARLIEST"     => (true,  false),
                "LATEST"       => (false, false),
                "EARLIEST_BY"  => (true,  true),
                "LATEST_BY"    => (false, true),
                _              => (false, false),
            };

            string snowFunction = isEarliest ? "MIN_BY" : "MAX_BY";

            SqlArgumentBase timeArg;
            if (hasExplicitTime)
            {
                // A _BY form needs a second argument that is an expression. Without one, the call
                // is returned unchanged.
                if (node.ArgumentList.Arguments.Count < 2)
                    return node;

                var explicitTimeExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);
                if (explicitTimeExpr is null)
                    return node;

                timeArg = Sql.Argument(explicitTimeExpr);
            }
            else
            {
                // Druid uses "__time" as a quoted identifier, not a SQL keyword.
                timeArg = Sql.Argument(Sql.SingleNameExpr(TimeColumn));
            }

            // Only the value and time arguments are carried over, so any further arguments of the
            // original call are dropped. For example, EARLIEST(x) becomes MIN_BY(x, "__time").
            var replacedNode = Sql.FunctionExpr(
                Sql.SingleNameExpr(snowFunction),
                Sql.ArgumentList([Sql.Argument(valueExpr), timeArg]));

            if (!hasExplicitTime)
            {
                EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.EwiSnMaDr027);
            }

            return replacedNode;
        }
    }
}
