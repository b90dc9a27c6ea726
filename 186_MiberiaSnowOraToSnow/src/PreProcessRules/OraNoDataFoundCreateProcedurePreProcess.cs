using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Applies the unprotected subtree rule to standalone procedures.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundCreateProcedurePreProcess : OraNoDataFoundUnprotectedSubtreePreProcess<SqlCreateProcedure>
	{
	}
}
