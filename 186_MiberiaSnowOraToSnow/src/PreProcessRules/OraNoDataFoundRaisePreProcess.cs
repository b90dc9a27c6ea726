using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Records RAISE NO_DATA_FOUND in the enclosing unit.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundRaisePreProcess : BaseSearchAstDelegate<SqlRaise, OraPreprocessContext>
	{
		protected override void Visit(SqlRaise node, OraPreprocessContext ctx)
		{
			if (ctx.ShouldMigrateToSnowScript && RaisesNoDataFound(node))
				ctx.NoDataFoundUnits.RaiseNoDataFound();
		}

		/// <summary>A RAISE naming NO_DATA_FOUND as its single option.</summary>
		static bool RaisesNoDataFound(SqlRaise raise) =>
			raise.Options.Count == 1
			&& raise.Options.First is ISqlName name
			&& OraNoDataFoundSourceRules.IsNoDataFoundIdentifier(name);
	}
}
