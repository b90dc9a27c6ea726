using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.Snow.Common; using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.Snow.OraToSnow.OraNoDataFoundHandlerFacts;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Records a procedure call inside open NO_DATA_FOUND regions. UTL_FILE.GET_LINE marks the
	/// regions as reading file lines and suppresses the unit's checks. A call to a converted
	/// procedure marks the regions as calling one, and any call that may raise NO_DATA_FOUND marks
	/// them as raised by a called routine.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundProcedureCallPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
	{
		/// <summary>Procedures taken to not raise NO_DATA_FOUND; everything else is assumed to be able to.</summary>
		static readonly HashSet<string> CallsThatNeverRaiseNoDataFound = new(StringComparer.OrdinalIgnoreCase)
		{
			"raise_application_error",
			"DBMS_OUTPUT.PUT_LINE",
			"DBMS_OUTPUT.PUT",
			"DBMS_OUTPUT.NEW_LINE",
		};

		private readonly IOraBuiltInPackageUtils builtInPackageUtils;

		[ImportingConstructor]
		public OraNoDataFoundProcedureCallPreProcess(IOraBuiltInPackageUtils builtInPackageUtils)
		{
			this.builtInPackageUtils = builtInPackageUtils;
		}

		protected override void Visit(OraPlProcedureCall node, OraPreprocessContext ctx)
		{
			if (!ctx.ShouldMigrateToSnowScript)
				return;

			var regions = ctx.NoDataFoundRegions;
			var callName = ReadCalledRoutineName(node);
			// GET_LINE is checked even with no active region, because it also suppresses the
			// unit's checks.
			if (string.Equals(callName, "UTL_FILE.GET_LINE", StringComparison.OrdinalIgnoreCase))
			{
				// GET_LINE signals end of file by raising NO_DATA_FOUND, so those regions are left
				// without a plan.
				foreach (var active in regions.Active)
				{
					active.ReadsFileLine = true;
				}
				ctx.NoDataFoundUnits.Suppress();
				return;
			}

			if (!regions.Active.Any())
				return;

			var callee = ResolveConvertedProcedure(node, ctx);
			if (callee != null)
			{
				// A resolved callee always adds CalledProcedure; RaisedByCalledRoutine is added
				// only when it may raise from statements it does not own.
				regions.AddFacts(CalledProcedure);
				if (!RaisesNoDataFoundOnlyFromOwnStatements(callee))
					regions.AddFacts(RaisedByCalledRoutine);
				return;
			}

			// An unresolved call outside the fixed list is assumed to raise; the name match
			// ignores case.
			if (!CallsThatNeverRaiseNoDataFound.Contains(callName))
				regions.AddFacts(RaisedByCalledRoutine);
		}

		/// <summary>
		/// The callee's converted symbol, or null when it is a built-in element or, for a PL
		/// procedure, not a package routine with a single nesting level.
		/// </summary>
		static IProcedureSymbol ResolveConvertedProcedure(OraPlProcedureCall call, OraPreprocessContext ctx)
		{
			var symbol = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(call);
			if (symbol is PlProcedureSymbol routine)
			{
				// A PL routine counts only when it is a package member with a single nesting level
				// and is not built in.
				return routine.IsBuiltInElement
					|| (routine.ParentElementKind    is not (ElementKind.CreatePackage or ElementKind.CreatePackageBody))
					|| !routine.HasOnlyOneNestingLevel ? null : routine;
			}

			return  symbol is null || symbol.IsBuiltInElement ? null : symbol;
		}

		/// <summary>
		/// Whether the callee raises NO_DATA_FOUND exclusively from statements it owns itself.
		/// </summary>
		static bool RaisesNoDataFoundOnlyFromOwnStatements(IProcedureSymbol callee) =>
			callee switch
			{
				OraProcedureSymbol ora => ora.RaisesNoDataFoundOnlyFromOwnStatements,
				PlProcedureSymbol pl => pl.RaisesNoDataFoundOnlyFromOwnStatements,
				_ => false,
			};

		string ReadCalledRoutineName(OraPlProcedureCall call)
		{
			var fullName = call.Name.GetName(NameFormat.DisplayPlain);
			// Qualified names go through built-in package formatting so that, for example,
			// dbms_output.put_line matches the list entry.
			if (fullName.Contains('.') || fullName.Contains(':'))
			{
				return builtInPackageUtils.FormatBuiltInPackageName(fullName);
			}

			return NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(fullName);
		}
	}
}
