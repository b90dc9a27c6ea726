using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Opens the NO_DATA_FOUND unit of each top-level procedure's declare section body, and
	/// applies it when the body is closed.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundProcedureUnitPreProcess : BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
	{
		protected override void BeforeChildren(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
		{
			if (ctx.ShouldMigrateToSnowScript && IsTopLevelProcedure(ctx))
				ctx.NoDataFoundUnits.Open(node);
		}

		protected override void AfterChildren(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
		{
			// Close runs even outside script mode and returns null when no unit was opened for
			// this node.
			ctx.NoDataFoundUnits.Close(node)?.Apply(ctx.ItemInstance);
		}

		/// <summary>Whether the body belongs to a procedure that is not nested.</summary>
		/// <remarks>
		/// A procedure that is neither inside a function nor nested inside another routine or block.
		/// </remarks>
		static bool IsTopLevelProcedure(OraPreprocessContext ctx)
		{
			if (ctx.IsInsideFunction)
				return false;

			var procedureSeen = false;
			foreach (var parent in ctx.GetParents())
			{
				// Walking outward, the first routine found must be a procedure; a block or declare
				// section above it makes the procedure nested.
				if (!procedureSeen)
				{
					if (parent is SqlCreateProcedure || parent is OraPlProcedureDefinition)
					{
						procedureSeen = true;
					}
					else if (parent is SqlCreateFunction || parent is OraPlFunctionDefinition)
					{
						return false;
					}
				}
				else if (parent is OraPlSqlBlock || parent is OraPlProcedureDeclareSectionBody)
				{
					return false;
				}
			}
			return procedureSeen;
		}
	}
}
