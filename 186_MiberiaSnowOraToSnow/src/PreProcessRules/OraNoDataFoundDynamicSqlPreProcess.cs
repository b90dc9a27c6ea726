using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Handles <c>EXECUTE IMMEDIATE</c> statements, skipping the <c>BULK COLLECT INTO</c> form.
	/// An expression body selected <c>INTO</c> target variables inside a statement registers
	/// a row check on that statement; every other shape records that dynamic SQL may raise
	/// no_data_found.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundDynamicSqlPreProcess : BaseSearchAstDelegate<SqlExecute, OraPreprocessContext>
	{
		protected override void Visit(SqlExecute node, OraPreprocessContext ctx)
		{
			// BULK COLLECT INTO is skipped, since it is not treated here as a way to raise
			// no_data_found.
			if (!ctx.ShouldMigrateToSnowScript ||
				node == null ||
				node.ExecuteStart is not SqlExecuteImmediate ||
				node.ExecuteBody?.IntoClause?.Into is OraPlBulkCollectIntoClause)
			{
				return;
			}

			// A dynamic read into targets is checked on its enclosing statement.
			if (node.ExecuteBody is SqlExecuteBodyExpr { IntoClause.Into: not null } &&
				ctx.GetParents().FirstOfType<OraStat>(ctx) is { } statementParent)
			{
				// The row check is registered both in the regions and in the open unit so that
				// each can act on the statement.
				ctx.NoDataFoundRegions.AddRowCheckSite(statementParent);
				ctx.NoDataFoundUnits.AddRowCheck(statementParent);
				return;
			}

			// Reached when there is no INTO, or no enclosing statement was found.
			ctx.NoDataFoundRegions.AddFacts(OraNoDataFoundHandlerFacts.RaisedByDynamicSql);
		}
	}
}
