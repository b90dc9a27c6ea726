/*
 * Applies the remove-node base class to select-body clauses of six DB2 kinds (optimize, read-only,
 * wait-for-outcome, skip-locked, update and isolation) and leaves all other clauses alone.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2SelectBodyClauseReplacer : BaseRemoveNodeReplacer<SqlSelectBodyClause, Db2ToSnowContext>
{
	/// <summary>
	/// To drop another clause kind, only another type test is needed here.
	/// </summary>
	protected override bool IsApplicable(SqlSelectBodyClause node, Db2ToSnowContext context)
	{
		return node is Db2OptimizeClause
			|| node is Db2ReadOnlyClause
			|| node is Db2WaitForOutcome
			|| node is Db2SkipLocked
			|| node is Db2UpdateClause
			|| node is Db2IsolationClause
			;
	}
}
