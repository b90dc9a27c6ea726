using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// <para>
/// Transforms scalar subqueries produced by DB2 dummy table SELECT bodies:
/// `(SELECT expr FROM dummy)` -> `expr`
/// </para>
/// <para>
/// This replacer applies only when the scalar subquery is in scalar output
/// context. It must NOT apply when table factor subquery is a derived table,
/// for example `FROM (SELECT ... FROM dummy)`.
/// </para>
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DummyTableScalarSubqueryReplacer
	: SingleReplaceAstDelegate<SqlSubQuery, SqlExpr, Db2ToSnowContext>
{
	protected override bool IsApplicable(SqlSubQuery node, Db2ToSnowContext context)
	{
		// Both a dummy-table single-expression subquery and a non-derived-table position are
		// required.
		return Db2DummyTableHelper.TryGetUnwrappableScalarExpr(node, out _)
			&& !IsDerivedTable(node, context);
	}

	protected override SqlExpr NewNode(SqlSubQuery node, Db2ToSnowContext ctx)
	{
		// The expression is fetched again because IsApplicable only checked it; a failed or null
		// lookup leaves the subquery as it was.
		if (!Db2DummyTableHelper.TryGetUnwrappableScalarExpr(node, out var expr) || expr is null)
		{
			return node;
		}

		return expr;
	}

	/// <summary>
	/// The nearest FROM element or select body decides: a subquery under FROM is a derived table,
	/// while one inside a select body, even nested in a FROM query, is scalar.
	/// </summary>
	private static bool IsDerivedTable(SqlSubQuery node, Db2ToSnowContext context)
	{
		var parent = context.GetParents().FirstOrDefault(context, static (_, current) =>
			current is SqlFromElement or SqlSelectBody);

		return parent is SqlFromElement;
	}
}
