/*
 * Walks the statements of a top-level unit and decorates each semicolon-terminated statement with
 * its lines-of-code count from the location service. Error statements are recorded as orphan
 * objects, and all others as top-level elements. The delegate declares the highest priority level.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TopLevelPreProcess : BaseScopeSearchAstDelegate<TdsUnit, T12PreProcessContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Highest;

	private readonly ILocationService? LocationService;

	[ImportingConstructor]
	public TopLevelPreProcess([Import(AllowDefault = true)] ILocationService? locationService)
	{
		LocationService = locationService;
	}
	
	protected override void VisitScope(TdsUnit node, T12PreProcessContext ctx)
	{
		// Statements of other kinds are skipped and get no decoration.
		foreach (var topLevelStat in node.Stats)
		{
			if (topLevelStat is not TdsStatementSColon tdsStatementSColon)
				continue;
				
			var loc = LocationService!.GetLinesOfCodeNumber(tdsStatementSColon, ctx.CurrentFileLocator);
			
			if (tdsStatementSColon.Statement.IsError) //at top-level show orphan comments
				Decorations.SetDecorationOrphanObject(tdsStatementSColon.Statement, ctx.ItemInstance, loc);
			else 
				VisitTdsStatement(tdsStatementSColon.Statement, loc, ctx);
		}
	}

	/// <summary>
	/// The statement inside the terminator wrapper is decorated, not the wrapper itself.
	/// </summary>
	private void VisitTdsStatement(IScriptTopLevelElement tdsStat, int loc, T12PreProcessContext ctx)
	{
		Decorations.SetDecorationTopLevel(tdsStat, ctx.ItemInstance, loc);
	}
}
