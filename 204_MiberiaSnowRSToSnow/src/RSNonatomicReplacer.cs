/*
 * Comments out a RedShift NONATOMIC node and attaches an issue to it, unless the node starts a
 * transaction. The base class does the commenting-out and takes the issue name from IssueToApply.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))] 
public class RSNonatomicReplacer : BaseCommentOutEwiReplacer<RSNonAtomic, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	protected override bool IsApplicable(RSNonAtomic node, RSToSnowContext ctx)
	{
		// Nodes that start a transaction are excluded so that
		// RSNonatomicWithTransactionControlReplacer, which removes them, is the only replacer that
		// handles them.
		return !RSDecorations.HasTransactionStart(node, ctx.ItemInstance);
	}

	protected override IssueName IssueToApply(RSNonAtomic node, RSToSnowContext ctx)
	{
		return Issues.IssueName.RSNonatomicReplacer;
	}
}
