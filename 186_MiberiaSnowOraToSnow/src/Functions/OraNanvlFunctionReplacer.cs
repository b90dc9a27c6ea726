/*
 * Rewrites two-argument NANVL calls as IFF(expr = CAST('NaN' AS FLOAT), alt_value, expr);
 * IsApplicable filters on arity, and NewNode extracts the argument expressions and builds the
 * comparison and the IFF call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Function that replaces:<para/>
/// <code>NANVL(expr, alt_value)</code>
/// with<para/>
/// <code>IFF(expr == CAST('NaN' AS FLOAT), alt_value, expr)</code>
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNanvlFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
	private const string Nanvl = "NANVL";
	/// <summary>
	/// Checked in IsApplicable, so NewNode can index arguments 0 and 1 without bounds checks.
	/// </summary>
	private const int NanvlArity = 2;

	/// <inheritdoc/>
	protected override object SelectionKey => Nanvl;

	/// <inheritdoc/>
	protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context) =>
		node.ArgumentList.Arguments.Count == NanvlArity;

	/// <inheritdoc/>
	protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
	{
		var firstArgExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[0]);
		var secondArgExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);
		// The first argument appears twice, as the test and as the fallback, and each use comes
		// from its own Copy call.
		var thirdArgExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[0]);

		// If any argument yields no expression, the original NANVL node is kept unchanged.
		if (firstArgExpr == null || secondArgExpr == null || thirdArgExpr == null)
		{
			return node;
		}

		var castLiteral = Sql.ExplicitCast(
			Sql.LiteralExpr("NaN"),
			Sql.SimpleDataType(
				Sql.TypeAliasKeyword(SqlTypeAlias.FLOAT)));

		var eql = Sql.Eql(firstArgExpr, castLiteral);
		return Sql.FunctionExpr(
			Sql.SingleNameExpr("IFF"),
			Sql.ArgumentList(
				(Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
				{
					// IFF argument order: condition, value when NaN, then the original expression.
					Sql.Argument(eql),
					Sql.Argument(secondArgExpr),
					Sql.Argument(thirdArgExpr),
				}));
	}
}
