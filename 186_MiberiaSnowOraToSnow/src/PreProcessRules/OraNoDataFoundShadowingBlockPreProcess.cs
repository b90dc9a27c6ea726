using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// A block declaring its own NO_DATA_FOUND suppresses the unit's checks and, while it is open,
	/// marks the enclosing regions as shadowed. <br/><br/>
	/// 
	/// A block not declaring the name leaves the state alone.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundShadowingBlockPreProcess : BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
	{
		protected override void BeforeChildren(OraPlSqlBlock node, OraPreprocessContext ctx)
		{
			if (!ctx.ShouldMigrateToSnowScript || !OraNoDataFoundSourceRules.DeclaresNoDataFound(node))
				return;

			// The unit's checks are suppressed even when no region is open.
			ctx.NoDataFoundUnits.Suppress();

			if (!IsShadowing(node, ctx))
				return;

			// Every region that is not skipping is shadowed; all of them track the depth.
			foreach (var enclosing in ctx.NoDataFoundRegions.All)
			{
				// A region whose handler section is being walked keeps its ShadowsNoDataFound
				// flag, but still tracks the depth so the counts stay balanced.
				if (enclosing.SkipDepth == 0)
					enclosing.ShadowsNoDataFound = true;

				enclosing.ShadowDepth += 1;
			}
		}

		protected override void AfterChildren(OraPlSqlBlock node, OraPreprocessContext ctx)
		{
			// This repeats the test of BeforeChildren, so the depth drops only where it was
			// raised.
			if (!IsShadowing(node, ctx))
				return;

			foreach (var enclosing in ctx.NoDataFoundRegions.All)
			{
				enclosing.ShadowDepth -= 1;
			}
		}

		private static bool IsShadowing(OraPlSqlBlock node, OraPreprocessContext ctx) =>
			ctx.ShouldMigrateToSnowScript && !ctx.NoDataFoundRegions.IsEmpty
			&& OraNoDataFoundSourceRules.DeclaresNoDataFound(node);
	}
}
