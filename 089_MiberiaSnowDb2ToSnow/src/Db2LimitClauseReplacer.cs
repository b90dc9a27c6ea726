/*
 * Passes LIMIT clauses through, except that a clause with an OffsetWithin part yields null in
 * place of the clause.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2LimitClauseReplacer : SingleReplaceAstDelegate<SqlLimitClause, SqlLimitClause, Db2ToSnowContext>
{
	protected override SqlLimitClause NewNode(SqlLimitClause node, Db2ToSnowContext ctx)
	{
		// offset with mode is not supported.
		if (node.OffsetWithin.HasValue)
			return null;

		return node;
	}
}
