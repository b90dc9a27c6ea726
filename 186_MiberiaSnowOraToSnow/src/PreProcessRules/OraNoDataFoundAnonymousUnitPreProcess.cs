using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Opens a no_data_found unit for the outermost PL/SQL block that is not inside a
	/// function, another block, a routine definition or a trigger, and applies the unit
	/// once the block's children have been visited.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundAnonymousUnitPreProcess : BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
	{
		protected override void BeforeChildren(OraPlSqlBlock node, OraPreprocessContext ctx)
		{
			// Only one unit is opened, for the outermost block; nested blocks add to that unit
			// instead of opening their own.
			if (ctx.ShouldMigrateToSnowScript && IsOutermostBlock(ctx))
			{
				ctx.NoDataFoundUnits.Open(node);
			}
		}

		protected override void AfterChildren(OraPlSqlBlock node, OraPreprocessContext ctx)
		{
			// Close is called for every block; a block for which no unit was opened gives null, so
			// nothing is applied.
			ctx.NoDataFoundUnits.Close(node)?.Apply(ctx.ItemInstance);
		}

		private static bool IsOutermostBlock(OraPreprocessContext ctx)
		{
			// Blocks inside a function are left to the unprotected subtree rule for functions.
			if (ctx.IsInsideFunction)
			{
				return false;
			}
			foreach (var parent in ctx.GetParents())
			{
				if (parent is OraPlSqlBlock or OraPlProcedureDeclareSectionBody
					or SqlCreateProcedure or SqlCreateFunction
					or OraPlProcedureDefinition or OraPlFunctionDefinition
					or SqlCreateTrigger)
				{
					return false;
				}
			}
			return true;
		}
	}
}
