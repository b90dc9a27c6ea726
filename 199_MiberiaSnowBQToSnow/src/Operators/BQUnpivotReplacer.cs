/*
 * Handles PIVOT/UNPIVOT clauses whose keyword is UNPIVOT and leaves the node unchanged. It only
 * attaches an issue decoration when an aggregate-list entry is a parenthesized tuple of more than
 * one expression.
 */
using Miberia.BQ.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.Snow.BQToSnow.Operators;

/// <summary>
/// Represents a replacer for the BigQuery UNPIVOT operation, which is not supported in Snowflake.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQUnpivotReplacer : SingleReplaceAstDelegate<BQPivotUnpivotClause, BQPivotUnpivotClause, BQToSnowContext>
{
    protected override bool IsApplicable(BQPivotUnpivotClause node, BQToSnowContext context)
    {
        // The match is case-insensitive, so "unpivot" also applies. PIVOT clauses go to
        // BQPivotReplacer instead.
        return string.Equals(node.PivotUnpivot.Text, "UNPIVOT", StringComparison.OrdinalIgnoreCase);
    }

    protected override BQPivotUnpivotClause NewNode(BQPivotUnpivotClause node, BQToSnowContext ctx)
    {
        var newNode = node;

        // A tuple such as (a, b) has Expr.Count 2 and triggers the decoration, while a single
        // parenthesized (a) does not.
        if (node.AggregateFunctionList.Any(expr => expr is SqlParenthesizedExpr { Expr.Count: > 1 }))
        {
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.BQTupleInUnpivotOnlyFirstValueProcessed);
        }

        return newNode;
    }
}
