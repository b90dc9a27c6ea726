using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Registered under the "Ora-&gt;Snow" contract so the composition container picks it up as one of
/// the Oracle to Snowflake delegates.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCastMultisetFunctionReplacer : OraSingleReplaceAstDelegate<OraCastFunction, SqlExpr, OraToSnowContext>
{
    private const string CastMultisetUdf = "CAST_MULTISET_UDF";

    protected override bool IsApplicable(OraCastFunction node, OraToSnowContext context)
    {
        return CastUtilities.IsMultisetCast(node);
    }

    protected override SqlExpr NewNode(OraCastFunction node, OraToSnowContext ctx)
    {
        // Get the subquery from the CAST MULTISET
        if (((node.CastOperand.Operand.Value as SqlExprByQuery)?.Subquery?.QueryExpression as OraNestedQuery) is not { } innerOraSelect
            || !TryGetSelect(innerOraSelect.Select, out SqlSelect innerSelect))
            return node;
        
        // Create ARRAY_AGG function for value(column) | value(it)
        SqlFunctionExpr funcExpr;
        // A single column is aggregated as is, without the CONCAT wrapping used for several
        // columns.
        if (innerSelect.SelectBody.Columns.Count() == 1)
        {
            // SELECT column value FROM tab col
            funcExpr = CreateFunctionExpr("ARRAY_AGG", Sql.Argument(innerSelect.SelectBody.Columns[0]));
        }
        else
        {
            // SELECT column1 value, column2 value2 FROM tab it
            // Columns could be existing tables columns or computed columns from AST such as column arithmetic (value(column) + 125 value)
            // Snowflake requires the columns to have the same name like it. prefix so use CONCAT/CONCAT_WS to concatenate the columns with a delimiter making virtually one column
            List<SqlExpr> args = [Sql.LiteralExpr(Sql.Literal(",")),];
            foreach (var col in innerSelect.SelectBody.Columns)
            {
                args.Add(Sql.Argument(col));
            }
            SqlFunctionExpr wsFuncExpr = CreateFunctionExpr("CONCAT_WS", args.ToArray());
            // A three-column row becomes one string like {a,b,c}, so each row aggregates as a
            // single array element.
            SqlFunctionExpr concatFuncExpr = CreateFunctionExpr("CONCAT", Sql.LiteralExpr(Sql.Literal("{")), wsFuncExpr, Sql.LiteralExpr(Sql.Literal("}")));
            funcExpr = CreateFunctionExpr("ARRAY_AGG", concatFuncExpr);
        }
        
        // CAST MULTISET should be a table and Snowflake doesn't accept a function as a table unlike Oracle,
        // so call the UDF to obtain a table
        SqlExpr? funcCallExpr = funcExpr;
        // Only a cast sitting directly inside a table function keeps the bare ARRAY_AGG;
        // everywhere else the aggregate goes through the helper UDF to yield a table.
        bool isDirectMultiset = IsDirectTableArgument(ctx);
        if (!isDirectMultiset)
        {
            funcCallExpr = ctx.UdfManager?.GetUdfInvocation(
                CastMultisetUdf,
                CreateArgumentList(funcExpr),
                ctx,
                false);
        }
        // If no UDF manager is available, or it returns no invocation, the original cast is kept
        // unchanged.
        if (funcCallExpr is null) return node;

        // Copy the AST of the subquery
        SqlSelectBody selectBody = innerSelect.SelectBody.Copy(null, Sequence.Create<SqlExpr, SqlComma>(funcCallExpr), null, ctx);
        // Ordering and row-limit clauses are dropped because the select now returns a single
        // aggregated row.
        SqlSelect updatedSelect = innerSelect.Copy(
            selectBody: selectBody,
            orderBy: Option<SqlOrderBy>.Empty,
            resultOffset: Option<SqlResultOffsetClause>.Empty,
            fetchFirstClause: Option<SqlFetchFirstClause>.Empty,
            trackerTokenSource: ctx
        );

        ISqlQuery subQuerySelect;
        // A WITH clause is kept by copying the CTE around the rewritten select, so the CTE names
        // stay in scope.
        if (innerOraSelect.Select is SqlWithCte subWithSelect)
            subQuerySelect = subWithSelect.Copy(statement: updatedSelect, trackerTokenSource: ctx);
        else
            subQuerySelect = updatedSelect;

        OraNestedQuery multisetSubqueryOraSql = innerOraSelect.Copy(
            select: subQuerySelect,
            orderBy: Option<SqlOrderBy>.Empty,
            resultOffset: Option<SqlResultOffsetClause>.Empty,
            fetchFirstClause: Option<SqlFetchFirstClause>.Empty,
            trackerTokenSource: ctx);

        // The result is a scalar subquery around the aggregate; if the operand is not a nested
        // query over a plain or CTE select, the original cast is returned.
        return Sql.SubQuery(multisetSubqueryOraSql);
    }

    /// <summary>
    /// Gets the actual select statement from <see cref="OraNestedQuery"/>:
    /// <code>
    /// SELECT * FROM (
    ///     SELECT ... // <-- from this
    /// ) 
    /// </code>
    /// </summary>
    /// <param name="query"></param>
    /// <param name="select"></param>
    /// <returns></returns>
    private static bool TryGetSelect(ISqlQuery query, [NotNullWhen(true)] out SqlSelect? select)
    {
        // Only a plain select or a WITH whose statement is a plain select qualifies; set
        // operations and other query forms yield null.
        select = query switch
        {
            SqlSelect s => s,
            SqlWithCte { Statement: SqlSelect s } => s,
            _ => null
        };
        return select is not null;
    }

    private static bool IsDirectTableArgument(OraToSnowContext ctx)
    {
        // We need to support the following:
        // SELECT * FROM dept, TABLE(varray1) WHERE ... --> from _123 WHERE ..., UNNEST(CAST_MULTISET_UDF(ARRAY_AGG(_123.$1)))
        // SELECT * FROM dept, TABLE(CAST(varray2 AS mytab)) WHERE ...
        foreach (var parent in ctx.GetParents())
        {
            // Parents are walked nearest first, so the closest table function or subquery decides;
            // with neither, the result is false.
            if (parent is SqlTableFunctionFactor)
                return true;
            if (parent is SqlSubQuery)
                return false;
        }

        return false;
    }

    private static SqlFunctionExpr CreateFunctionExpr(string iden, params SqlExpr[] argues)
    {
        SqlArgumentList argumentList = CreateArgumentList(argues);
        return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(iden)), argumentList);
    }

    private static SqlArgumentList CreateArgumentList(params SqlExpr[] argues)
    {
        IEnumerable<SqlArgumentBase> args = argues.Select(argue => Sql.Argument(argue)).Cast<SqlArgumentBase>();
        return Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(args.ToList(), null, false));
    }
}
