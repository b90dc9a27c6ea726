/*
 * Raises the skip depth of the NO_DATA_FOUND regions and units by one while a selected node's
 * children are walked, then lowers it afterwards.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Steps the skip depth of the NO_DATA_FOUND regions and units around a selected subtree.
	/// </summary>
	public abstract class OraNoDataFoundUnprotectedSubtreePreProcess<TNode> : BaseSearchAstDelegate<TNode, OraPreprocessContext> where TNode : class, IAst
	{
		protected override void BeforeChildren(TNode node, OraPreprocessContext ctx)
		{
			if (ctx.ShouldMigrateToSnowScript && IsUnprotected(node))
			{
				ctx.NoDataFoundRegions.StepSkipDepth(1);
				ctx.NoDataFoundUnits.StepSkipDepth(1);
			}
		}

		protected override void AfterChildren(TNode node, OraPreprocessContext ctx)
		{
			// Tests the same condition as BeforeChildren, so each step up is matched by one step
			// down.
			if (ctx.ShouldMigrateToSnowScript && IsUnprotected(node))
			{
				ctx.NoDataFoundRegions.StepSkipDepth(-1);
				ctx.NoDataFoundUnits.StepSkipDepth(-1);
			}
		}

		/// <summary>
		/// By default every TNode is selected.
		/// </summary>
		protected virtual bool IsUnprotected(TNode node) => true;
	}
}
