/*
 * Replaces a result OFFSET clause that carries a keyword with null; clauses without a keyword are
 * rejected by IsApplicable and left alone.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
 
namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2ResultOffsetClauseReplacer : SingleReplaceAstDelegate<SqlResultOffsetClause, SqlResultOffsetClause, Db2ToSnowContext>
{
	protected override bool IsApplicable(SqlResultOffsetClause node, Db2ToSnowContext context)
	{
		return node.Keyword.HasValue;
	}

	/// <summary>
	/// Reached only after IsApplicable has returned true.
	/// </summary>
	protected override SqlResultOffsetClause NewNode(SqlResultOffsetClause node, Db2ToSnowContext ctx)
	{
		return null;
	}

}
