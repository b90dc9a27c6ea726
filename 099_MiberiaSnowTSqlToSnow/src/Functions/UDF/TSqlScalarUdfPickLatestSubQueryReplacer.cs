/*
 * Rewrites a pick-latest subquery inside a scalar UDF into an IFF over three scalar subqueries,
 * each a copy of the ranked select that projects a single aggregate. When the COUNT of the order
 * expression is zero, the result is MAX of the picked column. In SQL that count is also zero when
 * every order value is NULL. Otherwise the result is the read's own aggregate, called with the
 * picked column and the order expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

/// <summary>
/// Lowers pick-latest reads in scalar UDFs to
/// IFF(COUNT(order) = 0, MAX(picked), aggregate(picked, order)),
/// each part read from a copy of the ranked select.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScalarUdfPickLatestSubQueryReplacer : TSqlSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    /// <summary>
    /// Compared against COUNT of the order expression to detect the case with no ordering values.
    /// </summary>
    private const int NoOrderingValues = 0;

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(
        SqlSubQuery node,
        TSqlEmbeddedInFunctionContext context)
    {
        var functionPattern = context.FunctionPattern;

        // Fires only for UDFs that are lowered to a SQL function, read a correlated query and emit
        // their returned expression alone, and only for subqueries that read a routine variable.
        return functionPattern is not null
            && functionPattern.Pattern == FunctionTargetTransformation.ToSqlFunction
            && functionPattern.HasCorrelatedQueryRead
            && context.EmitsReturnedExpressionAlone
            && TSqlScalarUdfDecorrelation.ReadsRoutineVariable(node)
            && TSqlScalarUdfDecorrelation.IsPickLatestRead(node, out _);
    }

    protected override SqlExpr NewNode(
        SqlSubQuery node,
        TSqlEmbeddedInFunctionContext ctx)
    {
        // The check is repeated to obtain the read details; a failed or null read leaves the
        // subquery as is.
        if (!TSqlScalarUdfDecorrelation.IsPickLatestRead(node, out var read) || read is null)
        {
            return node;
        }

        var rankedSelect = read.RankedSelect;
        var pickAggregate = read.Aggregate;

        var pickedValue = Aggregate(pickAggregate,
            [Sql.Argument(read.PickedColumn), Sql.Argument(read.OrderExpression)]);

        var totalValues = Aggregate("COUNT",
            [Sql.Argument(read.OrderExpression)]);

        var latestOrder = Aggregate("MAX",
            [Sql.Argument(read.PickedColumn)]);

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList([
                Sql.Argument(Sql.Eql(ReadOf(node, rankedSelect, totalValues, ctx), Sql.SignedNumericLiteral(NoOrderingValues))),
                Sql.Argument(ReadOf(node, rankedSelect, latestOrder, ctx)),
                Sql.Argument(ReadOf(node, rankedSelect, pickedValue, ctx))
            ]));
    }

    private static SqlFunctionExpr Aggregate(
        string name,
        List<SqlArgumentBase> arguments) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(arguments));

    private static SqlSubQuery ReadOf(
        SqlSubQuery node,
        SqlSelect ranked,
        SqlExpr projection,
        TSqlEmbeddedInFunctionContext ctx)
    {
        // Each copy keeps the ranked select's body but projects only the given expression. It also
        // drops ORDER BY, OFFSET and FETCH FIRST, so the aggregate sees every row of the body
        // rather than a fetched slice.
        var body = ranked.SelectBody.Copy(
            columns: new List<SqlExpr> { projection },
            trackerTokenSource: ctx);
        return node.Copy(
            queryExpression: ranked.Copy(
                selectBody: body,
                orderBy: Option<SqlOrderBy>.Empty,
                resultOffset: Option<SqlResultOffsetClause>.Empty,
                fetchFirstClause: Option<SqlFetchFirstClause>.Empty,
                trackerTokenSource: ctx),
            trackerTokenSource: ctx);
    }
}
