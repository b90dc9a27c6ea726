using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Ora.SymbolTable;
using System.Linq;
using System.Threading;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Declares function calls whose body may raise no_data_found inside active regions,
	/// and records reads of the error state through function names. Unqualified Oracle
	/// supported functions and built-in functions are not treated as user routines.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundFunctionCallPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, OraPreprocessContext>
	{
		protected override void Visit(SqlFunctionExpr node, OraPreprocessContext ctx)
		{
			var regions = ctx.NoDataFoundRegions;
			// With no active region, no call can add a fact, so the walk stops early.
			if (!ctx.ShouldMigrateToSnowScript || regions.IsEmpty)
			{
				return;
			}

			// The routine lookup is costly and runs only when some active region does not yet
			// record a routine call.
			if (regions.Active.Any(region => !region.CallsRoutine) &&
				CallsUserRoutine(node, ctx))
			{
				regions.AddFacts(OraNoDataFoundHandlerFacts.RaisedByCalledRoutine);
			}
			// Reads of the error state are recorded even when the called function is not a user
			// routine.
			if (node.Name is ISqlName functionName &&
				functionName.Names.Any(OraNoDataFoundSourceRules.IsErrorStateName))
			{
				OraNoDataFoundSourceRules.RecordErrorStateRead(node, ctx);
			}
		}

		private static bool CallsUserRoutine(SqlFunctionExpr function, OraPreprocessContext ctx)
		{
			if (OraTypeSolver.Instance.IsUserDefinedFunction(function,
			    key => ctx.SymbolResolver.GetSymbol(key), out _))
			{
				return true;
			}
			if (function.Name is not ISqlName functionName)
			{
				// A call whose name is not a plain name cannot be resolved, so it is treated as a
				// user routine to be cautious.
				return true;
			}

			// Unqualified Oracle supported functions such as UPPER and TO_NUMBER are not user routines.
			if (functionName.Names.Count() == 1 &&
				Functions.OracleSupportedFunctions.SupportedFunctions.Contains(
					OraNoDataFoundSourceRules.ReadName(functionName)))
			{
				return false;
			}

			var definition = ResolveFunction(functionName, ctx);
			// A function that does not resolve counts as a user routine; only a resolved built-in
			// is excluded.
			return definition is not { IsBuiltInElement: true };
		}

		private static IFunctionSymbol? ResolveFunction(ISqlName name, OraPreprocessContext ctx)
		{
			return ctx.SymbolResolver.GetSymbol(
				SqlSymbolKeyFactory.Instance.CreateKey(name.GetName()), cancellationToken: CancellationToken.None)
				as IFunctionSymbol;
		}
	}
}
