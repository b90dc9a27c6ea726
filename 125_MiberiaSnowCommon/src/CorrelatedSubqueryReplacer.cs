/*
 * Rewrites subqueries that earlier analysis decorated as correlated. IsApplicable picks them by
 * that decoration. When a further decoration says an aggregate is required, NewNode wraps the
 * first select column of the inner SELECT in ANY_VALUE and copies the subquery around the new
 * select. It then attaches an above-node issue marker unless the original node carries either
 * exemption decoration, and adds a second marker when the subquery is also decorated as invalid.
 * All of these decorations must already be set when this delegate runs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Registers the delegate under five conversion contract names, so it is composed into each of
/// those pipelines.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]

/// <summary>
/// Replace correlated subqueries returning aggregate functions
/// This keeps the code semantically the same, but indicates further manual review.
/// </summary>
public class CorrelatedSubqueryReplacer : SingleReplaceAstDelegate<SqlSubQuery, SqlSubQuery, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSubQuery node, ToSnowContext context)
    {
        return Decorations.GetDecorationIsCorrelatedSubquery(node, context.ItemInstance);
    }

    protected override SqlSubQuery NewNode(SqlSubQuery node, ToSnowContext ctx)
    {
        // Starts as the unchanged node, so a subquery that needs no aggregate, or whose body is
        // not a plain or nested SELECT, is passed through and only gets markers.
        var result = node;
        var subqueryToAggregate = GetSubqueryToAggregate(node);
        if (subqueryToAggregate != null &&
            Decorations.GetDecorationCorrelatedSubqueryRequiresAggregateFunction(node, ctx.ItemInstance))
        {
            var fixedNode = AddAggregateFunctionToSubquery(subqueryToAggregate, ctx);

            // The copy, not node, becomes the result, so any marker added below lands on the
            // rewritten subquery.
            result = node.Copy(true, fixedNode, true, ctx);
        }

        // Exemption decorations are read from the context's original node. When either is set, the
        // result is returned with no marker at all, even if the subquery is also decorated as
        // invalid.
        if (ctx.OriginalNode is SqlSubQuery replaceNode)
        {
            if (Decorations.GetDecorationIsSafeCorrelatedExistsSubquery(replaceNode, ctx.ItemInstance)
                || Decorations.GetDecorationSuppressCorrelatedSubqueryNorvevex(replaceNode, ctx.ItemInstance))
            {
                return result;
            }
        }
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CorrelatedSubqueryWithAnyValue, position: CommentPos.Above);

        // The invalid-subquery check reads node and adds its marker after the ANY_VALUE marker;
        // both markers go above the node.
        if (Decorations.GetDecorationIsInvalidSubquery(node, ctx.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.GeneralInvalidSubquery, position: CommentPos.Above);
        }

        return result;
    }

    private static SqlSelect AddAggregateFunctionToSubquery(SqlSelect node, ToSnowContext ctx)
    {
        // Only the first column is kept. For example, SELECT a, b FROM t WHERE t.k = o.k becomes
        // SELECT ANY_VALUE(a) FROM t WHERE t.k = o.k, with the rest of the select body carried
        // over by Copy.
        var wrappedColumn = WrapInAnyValue(node.SelectBody.Columns.First, ctx);
        var newSelectBody = node.SelectBody.Copy(columns: new List<SqlExpr>() { wrappedColumn }, trackerTokenSource: ctx);
        return node.Copy(selectBody: newSelectBody, trackerTokenSource: ctx);
    }

    private static SqlExpr WrapInAnyValue(SqlExpr column, ToSnowContext ctx)
    {
        // An aliased column keeps its alias and only the inner expression is wrapped, so x AS
        // total becomes ANY_VALUE(x) AS total. Any other column has its whole expression wrapped.
        if (column is SqlExprAliasBase sqlExprAliasBase)
        {
            return sqlExprAliasBase.Copy(expr: BuildSingleArgumentCall("ANY_VALUE", sqlExprAliasBase.Expr), trackerTokenSource: ctx);
        }
        else
        {
            return BuildSingleArgumentCall("ANY_VALUE", column);
        }
    }

    /// <summary>
    /// Builds name(argument) from a single unqualified function name and one positional argument;
    /// the method is public, so other code can reuse it.
    /// </summary>
    public static SqlExpr BuildSingleArgumentCall(string functionName, SqlExpr argument)
    {
        var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(argument) });
        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), argumentList);
    }

    /// <summary>
    /// An Oracle nested query is unwrapped to its inner SELECT. Any other query expression yields
    /// null, which skips the aggregate rewrite.
    /// </summary>
    private static SqlSelect GetSubqueryToAggregate(SqlSubQuery node) =>
        node.QueryExpression switch
        {
            OraNestedQuery { Select: SqlSelect oraNestedSelect } => oraNestedSelect,
            SqlSelect innerSubquery => innerSubquery,
            _ => null
        };
}
