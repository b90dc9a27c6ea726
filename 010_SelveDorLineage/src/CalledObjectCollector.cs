/*
 * Handles referenced SQL elements during lineage traversal: on entry each child the node lists as
 * skipped is ignored for the item instance, and before its children the visitor is told to skip
 * the subtree or just this node.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace SelveDor.Lineage
{
	[Export("Lineage", typeof(IExtensibleAstDelegate))]
	public class CalledObjectCollector : ReferenceCollector<ISqlReferencedElement>
	{
		public override int Priority => 0;

		protected override void EnterNode(ISqlReferencedElement node, LineageContext ctx)
		{
			foreach (var embeddedObj in node.GetSkippedChildrenOnLineage())
			{
				embeddedObj.Ignore(ctx.ItemInstance);
			}
		}

		/// <summary>
		/// Skipping children wins: a node with both flags set goes through SkipChildren, which is
		/// passed its exclusion flag, and never reaches SkipCurrent.
		/// </summary>
		protected override void BeforeChildren(ISqlReferencedElement node, LineageContext ctx)
		{
			if (node.SkipChildrenOnLineage)
			{
				ctx.Visitor.SkipChildren(node.ExcludeFromLineage);
			}
			else if (node.ExcludeFromLineage)
			{
				ctx.Visitor.SkipCurrent();
			}
		}
	}
}
