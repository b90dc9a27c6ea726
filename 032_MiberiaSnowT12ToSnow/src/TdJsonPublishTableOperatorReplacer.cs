/*
 * Keeps JSON_PUBLISH table operators as they are. It skips their children and attaches an issue
 * decoration after the node that names JSON_PUBLISH.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdJsonPublishTableOperatorReplacer : TdSingleReplaceAstDelegate<TdJsonPublishTableOperator, TdJsonPublishTableOperator, T12ToSnowReplacerContext>
	{
		protected override void BeforeChildren(TdJsonPublishTableOperator node, T12ToSnowReplacerContext ctx)
		{
			// Skipping children keeps other replacers from rewriting nodes inside the operator.
			ctx.Visitor.SkipChildren();
		}

		protected override TdJsonPublishTableOperator NewNode(TdJsonPublishTableOperator node, T12ToSnowReplacerContext ctx)
		{
			// The node is returned unchanged; only the decoration marks it.
			EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TdJsonPublish, CommentPos.After, "JSON_PUBLISH");
			return node;
		}
	}
}
