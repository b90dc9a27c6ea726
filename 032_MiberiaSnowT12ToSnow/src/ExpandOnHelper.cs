/*
 * Rewrites a query that uses an EXPAND ON clause with an anchor interval into a common table
 * expression named ExpandOnCTE that the outer query then reads from. BuildCte produces a SELECT of
 * PUBLIC.EXPAND_ON_UDF('ANCHOR', VALUE, dateExpr) AS alias, FROM the query's own tables plus
 * (FLATTEN(PUBLIC.ROW_COUNT_UDF(PUBLIC.DIFF_TIME_PERIOD_UDF('ANCHOR', dateExpr)))).
 * AddExpandOnCteToFromClause appends ExpandOnCTE to the outer FROM list. Each UDF used is
 * registered with the context's UDF manager when one is present. If the EXPAND ON expression names
 * a select-list alias, the aliased expression is used as dateExpr instead of the name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(typeof(IExpandOnHelper))]
public class ExpandOnHelper : IExpandOnHelper
{
	/// <summary>
	/// Shared factory through which every AST node in this class is built.
	/// </summary>
	private static readonly SqlEmit Sql = SqlEmit.Instance;

	/// <summary>
	/// The unqualified names are what gets registered with the UDF manager; the PUBLIC-qualified
	/// names are what the emitted calls use.
	/// </summary>
	private const string DiffPeriodUdf = "DIFF_TIME_PERIOD_UDF";
	private const string PublicDiffPeriodUdf = "PUBLIC.DIFF_TIME_PERIOD_UDF";
	private const string ExpandOnCte = "ExpandOnCTE";
	private const string ExpandOnUdf = "EXPAND_ON_UDF";
	private const string PublicExpandOnUdf = "PUBLIC.EXPAND_ON_UDF";
	private const string Flatten = "FLATTEN";
	private const string PeriodUdf = "PERIOD_UDF";
	private const string RowCountUdf = "ROW_COUNT_UDF";
	private const string PublicRowCountUdf = "PUBLIC.ROW_COUNT_UDF";
	private const string Value = "VALUE";

	private readonly IEwiProcessor ewiProcessor;

	[ImportingConstructor]
	public ExpandOnHelper(IEwiProcessor ewiProcessor)
	{
		this.ewiProcessor = ewiProcessor;
	}

	public SqlFromClause AddExpandOnCteToFromClause(SqlSelectBody selectBody)
	{
		// Tables is copied into a new list, so appending ExpandOnCTE builds a new FROM clause
		// rather than adding to the existing sequence.
		var fromElements = selectBody.FromClause.Tables.ToList();

		var tableRef = Sql.TableOrQueryFactor(
			Sql.SimpleName(Sql.Ident(ExpandOnCte)));
		fromElements.Add(tableRef);

		return Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromElements, null, false));
	}

	/// <summary>
	/// The CTE body comes entirely from CreateExpandOnCteQuerySelectBody; this method only names it
	/// ExpandOnCTE and wraps it.
	/// </summary>
	public SqlCommonTableExpression BuildCte(
		SqlSelect node,
		TdExpandOn expandOn,
		T12ToSnowReplacerContext ctx)
	{
		// Step 1: Build inner SELECT body
		var cteSelectBody = CreateExpandOnCteQuerySelectBody(expandOn, node.SelectBody, ctx);

		// Step 2: Build CTE name
		var cteName = Sql.SimpleName(Sql.Ident(ExpandOnCte));

		// Step 3: Wrap SELECT body in SELECT
		var cteSelect = Sql.Select(cteSelectBody);

		// Step 4: Build CTE
		return Sql.CommonTableExpression(cteName, cteSelect, null, null, true);
	}

	public bool IsExpandOnTransformationRequired(SqlSelectBody selectBody, T12ToSnowReplacerContext ctx)
	{
		// Check if this is an EXPAND ON or PERIODIC EXPAND query without RESET WHEN
		var expandOn = selectBody.SelectBodyClauses.FirstOrDefault(clause => clause is TdExpandOn) as TdExpandOn;
		// True only when the first EXPAND ON clause has an interval whose expression is an anchor
		// and the query has no RESET WHEN; any other shape is left untouched.
		return expandOn is { Interval.HasValue: true, Interval.Value.ExpandIntervalExpression: TdExpandIntervalAnchor } && !ctx.SelectHasResetWhenClause;
	}

	public bool TryGetExpandOnClause(SqlSelect node, out TdExpandOn? expandOnClause)
	{
		// Applies the same anchor-interval test as IsExpandOnTransformationRequired but ignores
		// RESET WHEN, and yields false when SelectBody is null.
		var expandOn = node.SelectBody?.SelectBodyClauses.FirstOrDefault(clause => clause is TdExpandOn) as TdExpandOn;
		expandOnClause = expandOn is { Interval.HasValue: true, Interval.Value.ExpandIntervalExpression: TdExpandIntervalAnchor } ? expandOn : null;
		return expandOnClause != null;
	}

	private SqlFunctionExpr CreateDiffPeriodUdf(SqlSelectBody node, T12ToSnowReplacerContext ctx, TdExpandOn expandOn)
	{
		// Create DIFF_TIME_PERIOD_UDF('anchorType', date_expr)
		var anchorType = NamingUtils.GetNonTopLevelObjectName(expandOn.Interval.Value.ExpandIntervalExpression).ToUpper();
		var anchorTypeStringLiteral = Sql.LiteralExpr(anchorType);
		// For example, with EXPAND ON pd and a select list containing period_col AS pd, dateExpr
		// becomes period_col; without a matching alias, the EXPAND ON expression is used as
		// written.
		var dateExpr = GetExpressionFromAlias(node, expandOn) ?? expandOn.Expression;
		var diffPeriodArguments = new List<SqlArgumentBase>
		{
			Sql.Argument(anchorTypeStringLiteral),
			Sql.Argument(dateExpr)
		};

		// When UdfManager is null, nothing is registered but the call is still emitted.
		ctx.UdfManager?.AddUDF(DiffPeriodUdf, ctx);
		return Sql.FunctionExpr(Sql.SingleNameExpr(PublicDiffPeriodUdf), Sql.ArgumentList(diffPeriodArguments));
	}

	private List<SqlSelectBodyClause> CreateExpandOnCteQueryFromClause(
		T12ToSnowReplacerContext ctx, 
		SqlSelectBody node, 
		TdExpandOn expandOn)
	{
		var fromElements = node.FromClause.Tables.ToList();
		// An ExpandOnCTE entry already in the FROM list is dropped so that the CTE does not select
		// from itself.
		var removedElement = fromElements.FirstOrDefault(i => NamingUtils.GetNonTopLevelObjectName(i).Equals(ExpandOnCte));
		if (removedElement != null)
		{
			// remove default element expanded by dialect for table
			fromElements.Remove(removedElement);
		}

		// The calls nest inside out: the period difference feeds ROW_COUNT_UDF, whose result
		// FLATTEN expands into rows joined to the source tables.
		var diffPeriodUdfFunction = CreateDiffPeriodUdf(node, ctx, expandOn);
		var rowCountUdfFunction = CreateRowCountUdf(ctx, diffPeriodUdfFunction);
		var flattenParenthesizedExpr = CreateFlattenFunction(rowCountUdfFunction);
		var flatten = Sql.TableFunctionFactor(flattenParenthesizedExpr);
		fromElements.Add(flatten);
		var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromElements, null, false));
		return [fromClause];
	}

	private SqlSelectBody CreateExpandOnCteQuerySelectBody(TdExpandOn expandOn, SqlSelectBody node, T12ToSnowReplacerContext ctx)
	{
		var selectExprs = new List<SqlExpr>();
		var expr = GetExpressionFromAlias(node, expandOn);

		var exprAlias = expr is null ? CreateExpandOnUdf(expandOn, ctx) : CreateExpandOnUdf(expandOn, ctx, expr);
		selectExprs.Add(exprAlias);

		return Sql.SelectBody(
			null,
			selectExprs,
			CreateExpandOnCteQueryFromClause(ctx, node, expandOn));
	}

	private SqlExprAlias CreateExpandOnUdf(TdExpandOn expandOn, T12ToSnowReplacerContext ctx, SqlExpr? expr = null)
	{
		var simpleName = Sql.SimpleName(Sql.Ident(GetExpandOnAlias(expandOn)));
		var anchorType = NamingUtils.GetNonTopLevelObjectName(expandOn.Interval.Value.ExpandIntervalExpression)
			.ToUpper();
		var anchorTypeStringLiteralExpr = Sql.LiteralExpr(anchorType);
		// VALUE refers to the column that FLATTEN yields for each generated row, so each output
		// row is expanded from its own element.
		var valueExpr = Sql.SingleNameExpr(Value);
		var dateExpr = expr ?? expandOn.Expression;
		var expandOnArguments = new List<SqlArgumentBase>
		{
			Sql.Argument(anchorTypeStringLiteralExpr),
			Sql.Argument(valueExpr),
			Sql.Argument(dateExpr)
		};
		// EXPAND_ON_UDF is registered together with PERIOD_UDF, so both are made available
		// whenever the expansion call is emitted.
		ctx.UdfManager?.AddUDF(ExpandOnUdf, ctx);
		ctx.UdfManager?.AddUDF(PeriodUdf, ctx);
		var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr(PublicExpandOnUdf), Sql.ArgumentList(expandOnArguments));
		return Sql.ExprAlias(functionExpr, Sql.AsClause(simpleName));
	}

	private SqlParenthesizedExpr CreateFlattenFunction(SqlFunctionExpr rowCountUdfFunction)
	{
		// Create (FLATTEN(ROW_COUNT_UDF(...)))
		var flattenArguments = new List<SqlArgumentBase>
		{
			Sql.Argument(rowCountUdfFunction)
		};

		var flattenFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Flatten), Sql.ArgumentList(flattenArguments));
		// FLATTEN is wrapped in parentheses so it can be placed in the FROM list as a table
		// function factor.
		return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(flattenFunction));
	}

	private SqlFunctionExpr CreateRowCountUdf(T12ToSnowReplacerContext ctx, SqlFunctionExpr diffPeriodUdfFunction)
	{
		// Create ROW_COUNT_UDF(period_count)
		var rowCountArguments = new List<SqlArgumentBase>
		{
			Sql.Argument(diffPeriodUdfFunction)
		};

		ctx.UdfManager?.AddUDF(RowCountUdf, ctx);
		return Sql.FunctionExpr(Sql.SingleNameExpr(PublicRowCountUdf), Sql.ArgumentList(rowCountArguments));
	}

	private string GetExpandOnAlias(TdExpandOn expandOn)
	{
		// The CTE's output column takes the alias given in the EXPAND ON clause.
		return NamingUtils.GetNonTopLevelObjectName(expandOn.ColumnAlias);
	}

	private SqlExpr? GetExpressionFromAlias(SqlSelectBody node, TdExpandOn expandOn)
	{
		var columns = node.Columns.ToList();
		var expressionAliasName = NamingUtils.GetNonTopLevelObjectName(expandOn.Expression);
		foreach (var column in columns)
		{
			if (column is SqlExprAlias columnAlias)
			{
				// The comparison is a case-sensitive string equality, and the first matching alias
				// wins; unaliased columns are skipped.
				if (NamingUtils.GetNonTopLevelObjectName(columnAlias.Alias.Value).Equals(expressionAliasName))
				{
					return columnAlias.Expr;
				}
			}
		}

		return null;
	}
}
