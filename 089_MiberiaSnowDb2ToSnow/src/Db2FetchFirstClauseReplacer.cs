/*
 * Normalizes FETCH FIRST clauses: a clause written without a row count is rebuilt with an explicit
 * count of 1, and any other clause is returned unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2FetchFirstClauseReplacer : SingleReplaceAstDelegate<SqlFetchFirstClause, SqlFetchFirstClause, Db2ToSnowContext>
{
	protected override void EnterNode(SqlFetchFirstClause node, Db2ToSnowContext ctx)
	{
		// Avoid visit all child nodes
		ctx.Visitor.SkipChildren(false);
	}

	protected override SqlFetchFirstClause NewNode(SqlFetchFirstClause node, Db2ToSnowContext ctx)
	{
		SqlFetchFirstClause retNode = node;
		// E.g. FETCH FIRST ROW ONLY has no quantity and becomes FETCH FIRST 1 ROW ONLY, while
		// FETCH FIRST 5 ROWS ONLY is returned as is.
		if (!node.Quantity.HasValue)
		{
			SqlFetchFirstQuantity quantityClause = SqlEmit.Instance.FetchFirstQuantity(Sql.LiteralExpr(1), null);
			retNode = SqlEmit.Instance.FetchFirstClause(FirstNextKeyword.First, RowRowsKeyword.Row, (SqlKeyword)Keyword.Only, quantityClause);
		}
		return retNode;
	}
}
