using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common; using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.Snow.OraToSnow.OraNoDataFoundHandlerFacts;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Notes name reads inside open NO_DATA_FOUND regions. A call to a user-defined function marks
	/// the regions as raised by a called routine, and a read of the error state is recorded.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundNameReadPreProcess : BaseSearchAstDelegate<SqlSingleNameExpr, OraPreprocessContext>
	{
		protected override void Visit(SqlSingleNameExpr node, OraPreprocessContext ctx)
		{
			var regions = ctx.NoDataFoundRegions;
			if (!ctx.ShouldMigrateToSnowScript || regions.IsEmpty)
				return;

			// The function lookup is skipped once every active region already calls a routine, so
			// the fact is added at most once.
			if (regions.Active.Any(region => !region.CallsRoutine)
				&& OraTypeSolver.Instance.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out _))
			{
				// a called function may raise the condition itself
				regions.AddFacts(RaisedByCalledRoutine);
			}

			// The error state is checked on every name, whether or not it is a function call.
			if (OraNoDataFoundSourceRules.IsErrorStateName(node.Name.Text))
				OraNoDataFoundSourceRules.RecordErrorStateRead(node, ctx);
		}
	}
}
