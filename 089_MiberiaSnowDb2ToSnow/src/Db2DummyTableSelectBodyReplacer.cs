/*
 * Rewrites a SELECT body whose only source is the DB2 dummy table by dropping its FROM clause
 * while keeping every other clause. A SELECT * is given one literal column instead of the star,
 * and other column lists are left to Copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// <para>
/// Transforms DB2 one-row constant selects on the dummy table:
/// `SELECT 1 FROM SYSIBM.SYSDUMMY1` -> `SELECT 1`
/// </para>
/// <para>
/// Match SYSDUMMY1 and SYSIBM.SYSDUMMY1 explicitly.
/// </para>
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DummyTableSelectBodyReplacer
	: SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, Db2ToSnowContext>
{
	/// <summary>
	/// Used together with DummyColumnValue for SELECT *: SELECT * FROM SYSDUMMY1 becomes a select
	/// of the literal Y aliased as IBMREQD.
	/// </summary>
	private const string DummyColumnName = "IBMREQD";
	private const string DummyColumnValue = "Y";

	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(SqlSelectBody node, Db2ToSnowContext context)
		=> Db2DummyTableHelper.HasSoleDummyFromClause(node);

	protected override SqlSelectBody NewNode(SqlSelectBody node, Db2ToSnowContext ctx)
	{
		// Only FROM clauses are filtered out; any remaining clause is rebuilt unchanged into a new
		// sequence.
		var retainedClauses = SqlEmit.Instance.SelectBodySequence(node.SelectBodyClauses
			.Where(clause => clause is not SqlFromClause)
			.ToArray());

		if (Db2DummyTableHelper.IsSelectStar(node))
		{
			var syntheticColumn = Sql.ExprAlias(
				Sql.LiteralExpr(DummyColumnValue),
				Sql.AsClause(Sql.SimpleName(DummyColumnName), true));

			return node.Copy(null, Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(syntheticColumn), retainedClauses, ctx);
		}

		return node.Copy(null, null, retainedClauses, ctx);
	}
}
