using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Keeps the statements of a nested routine out of the enclosing regions and units.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundNestedRoutinePreProcess : OraNoDataFoundUnprotectedSubtreePreProcess<OraPlRoutineElement>
	{
	}
}
