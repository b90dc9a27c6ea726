using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Records a SELECT INTO as a row check site of the enclosing regions and unit. <br/><br/>
	/// 
	/// A BULK COLLECT INTO is not recorded: bulk processing never raises NO_DATA_FOUND.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundSelectIntoPreProcess : OraNoDataFoundUnprotectedSubtreePreProcess<OraStat>
	{
		protected override void Visit(OraStat node, OraPreprocessContext ctx)
		{
			// Non-SELECT INTO statements are ignored here, and the base class skips no depth for
			// them either.
			if (!ctx.ShouldMigrateToSnowScript || !IsUnprotected(node))
				return;

			ctx.NoDataFoundRegions.AddRowCheckSite(node);
			ctx.NoDataFoundUnits.AddRowCheck(node);
		}

		/// <summary>
		/// A SELECT INTO also raises the skip depth, so nested statements are not counted twice.
		/// </summary>
		protected override bool IsUnprotected(OraStat node) =>
			node.Stat is ISqlDataInsertionQuery query
			&& query.TryGetIntoClause(out var into)
			&& into is not OraPlBulkCollectIntoClause;
	}
}
