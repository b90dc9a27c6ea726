using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Applies the unprotected subtree rule to executable INTO targets.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundExecuteIntoTargetsPreProcess : OraNoDataFoundUnprotectedSubtreePreProcess<SqlExecuteBodyInto>
	{
	}
}
