using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Keeps a region's own handler section out of the region: the statements written in its
	/// handlers are not counted as statements of the protected body.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundOwnHandlerSectionPreProcess : BaseSearchAstDelegate<SqlExceptionHandlerSection, OraPreprocessContext>
	{
		protected override void BeforeChildren(SqlExceptionHandlerSection node, OraPreprocessContext ctx)
		{
			// Only the handler section of the innermost region is skipped; sections of other
			// blocks are left counted.
			var region = OwnRegion(node, ctx);
			if (region != null)
				region.SkipDepth += 1;
		}

		protected override void AfterChildren(SqlExceptionHandlerSection node, OraPreprocessContext ctx)
		{
			var region = OwnRegion(node, ctx);
			if (region != null)
				region.SkipDepth -= 1;
		}

		/// <summary>The innermost region, when this is its own handler section.</summary>
		static OraNoDataFoundRegion OwnRegion(SqlExceptionHandlerSection node, OraPreprocessContext ctx)
		{
			// The match is by reference, so another section with equal content does not count.
			if (ctx.ShouldMigrateToSnowScript
				&& ctx.NoDataFoundRegions.Innermost() is { } region
				&& ReferenceEquals(region.Body.ExceptionHandlerClause.Value, node))
				return region;
			return null;
		}
}
}
