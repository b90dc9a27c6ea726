using Miberia.BQ.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.Snow.BQToSnow.Operators
{
    /// <summary>
    /// Represents a replacer for the BigQuery PIVOT operation, which is supported in Snowflake.
    /// </summary>
    /// <remarks>
    /// Currently does not translate alias names, count function, and column names to values that Snowflake expects
    /// Several Alias names will throw this error:
    /// "SQL compilation error: duplicate PIVOT output column name"
    /// </remarks>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQPivotReplacer : SingleReplaceAstDelegate<BQPivotUnpivotClause, BQPivotUnpivotClause, BQToSnowContext>
    {
        /// <summary>
        /// Handles only PIVOT clauses; UNPIVOT goes to the unpivot replacer.
        /// </summary>
        protected override bool IsApplicable(BQPivotUnpivotClause node, BQToSnowContext context)
        {
            return string.Equals(node.PivotUnpivot.Text, "PIVOT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the same node and only adds an issue decoration when aliases are found.
        /// </summary>
        protected override BQPivotUnpivotClause NewNode(BQPivotUnpivotClause node, BQToSnowContext ctx)
        {
            var newNode = node;

            // Clauses with more than one aggregate function are returned without any check.
            if (node.AggregateFunctionList.Count > 1)
            {
                return newNode;
            }
            var firstAggFunction = node.AggregateFunctionList.FirstOrDefault() as SqlExprAlias;
            // The function alias counts only when the first aggregate is an alias expression with
            // a non-null name.
            var hasFuncAlias = firstAggFunction?.Alias.Value is not null;
            // Set when any IN-list item is not an alias expression with a name.
            var hasColumnAlias = node.In.ColumnsWithAlias.Expr.Any((SqlExpr item) => item is not SqlExprAlias { Alias.Value: not null });
            if (hasFuncAlias || hasColumnAlias)
            {
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.BQAliasForPivotExpressionWasFound);
            }
            return newNode;
        }
    }
}
