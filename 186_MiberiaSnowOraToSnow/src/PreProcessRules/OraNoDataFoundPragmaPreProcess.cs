using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Suppresses the unit's row checks when a PRAGMA EXCEPTION_INIT binds a local exception to the
	/// NO_DATA_FOUND code, 100 or -1403.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundPragmaPreProcess : BaseSearchAstDelegate<OraPlPragmaExceptionInit, OraPreprocessContext>
	{
		const int OracleNoDataFoundCode = 100;
		const int OracleNoDataFoundErrorNumber = -1403;

		protected override void Visit(OraPlPragmaExceptionInit node, OraPreprocessContext ctx)
		{
			// Either form of the code is accepted, so both 100 and -1403 bind the exception to
			// NO_DATA_FOUND.
			if (ctx.ShouldMigrateToSnowScript
				&& Snow.OraToSnow.OraExceptionCodeUtils.TryReadExceptionCode(node.ErrorCode, out var code)
				&& (code == OracleNoDataFoundCode || code == OracleNoDataFoundErrorNumber))
			{
				ctx.NoDataFoundUnits.Suppress();
			}
		}
	}
}
