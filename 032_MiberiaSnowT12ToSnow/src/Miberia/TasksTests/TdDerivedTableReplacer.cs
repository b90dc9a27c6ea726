/*
 * Rewrites Teradata function call nodes in the syntax tree into Snowflake forms; both classes are
 * exported under the "T12->SqlSnow" contract as IExtensibleAstDelegate. Each replaces one
 * SqlFunctionExpr with a new node built by NewNode.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.TasksTests
{
    /// <summary>
    /// Teradata CSUM(expr, order_by) → Snowflake SUM(expr) OVER (ORDER BY order_by ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW).
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCSumFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlWindowFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// CSUM is chosen through this key, whereas the INDEX replacer below picks its nodes in
        /// IsApplicable.
        /// </summary>
        protected override object SelectionKey => "CSUM";

        public override PriorityLevel SCPriority => PriorityLevel.AbortTraversal;

        protected override SqlWindowFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;

            // Argument 0 is the summed value; the arguments after it become the sort keys.
            var operand = FunctionArgumentUtils.GetArgumentAt<SqlExpr>(arguments, 0);
            var orderBy = arguments.GetSubSequenceForSort(1, -1);
            return TdToSnowTransformationUtilities.GenerateWindowFunction(
                ctx,
                orderBy,
                operand,
                null,
                ComputationalOperationKeyword.Sum);
        }
    }

    /// <summary>
    /// Teradata INDEX(haystack, needle) → Snowflake CHARINDEX(needle, haystack).
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIndexFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;

        public override PriorityLevel SCPriority => PriorityLevel.AbortTraversal;

        /// <summary>
        /// Only an unqualified name matches, in any case, such as "index" or "INDEX".
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context) => node.Name is SqlSingleNameExpr name
            && name.GetName().Equals("index", StringComparison.OrdinalIgnoreCase)
        ;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Reversing the whole list swaps the two arguments: INDEX(s, 'a') becomes
            // CHARINDEX('a', s). With three arguments, all three would be reversed.
            var reversed = node.ArgumentList.Arguments.AsEnumerable().Reverse().ToArray();
            return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("CHARINDEX"),
                SqlEmit.ArgumentList(reversed));
        }
    }
}
