/*
 * Builds one DECLARE statement listing every declaration the procedure tracker currently holds, or
 * returns null when it holds none.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// MEF exports this class under the interface contract, so importers receive it through
/// ITdDeclareStatementEmitter.
/// </summary>
[Export(typeof(ITdDeclareStatementEmitter))]
public class TdDeclareStatementEmitter : ITdDeclareStatementEmitter
{
	SqlEmit sql = SqlEmit.Instance;

	public SqlDeclareStatement? GetSnowScriptDeclareStatement(T12ToSnowReplacerContext context)
	{
		if (context.ProcedureDeclarationItemTracker.GetCurrentDeclarations().Count <= 0) return null;

		return sql.DeclareStatement(true, (sql.DeclarationItemList(context.ProcedureDeclarationItemTracker.GetCurrentDeclarations())));
	}
}
