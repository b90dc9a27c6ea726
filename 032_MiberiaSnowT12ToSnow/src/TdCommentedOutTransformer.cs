/*
 * Handles any SQL compound node that is marked as commented for the current item, with VeryHigh
 * priority rather than the Normal used by the other transformers here. It reports possible EWI
 * messages for the node and puts the SQL text as a block comment on an empty JavaScript statement.
 * That statement is marked commented out and added to the target, and the children are then
 * skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using ExternalSql = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;
using Miberia.Snow.T12ToSnow.Utilities;


namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using DefaultContext = T12ToJsTransformerContext;
using sb = IBuilderSlot;
using TdNodeUsing = ExternalSql.SqlCompound;
using TargetNodeBuilder = JSEmptyStat.Builder;
using TargetNode = JSEmptyStat;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdCommentedOutTransformer : TdBaseTransformAstDelegate<TdNodeUsing, DefaultContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

	protected override bool IsApplicable(TdNodeUsing delegator, DefaultContext context)
	{
		return delegator.IsCommented(context.ItemInstance);
	}
	protected override void Transform(TdNodeUsing node, sb target, DefaultContext ctx)
	{
        var commentedOutStat = Js.EmptyStat();
        // Try to report any possible Ewis
        IAst reportedNode = node;
        // The reporter takes a local IAst by ref, so the cast on the next line uses whatever node
        // it leaves in that variable.
        new EwisReporterPrinter(ctx, true).ReportPrintEwis(ref reportedNode);
		commentedOutStat = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(NodeCommentsUtils.ObtainSqlNodeToComment((ICompound)reportedNode, ctx.CurrentFileLocator), commentedOutStat);
        PrettyPrinter.CommentOut(ctx.ItemInstance, commentedOutStat);
        target.Add(commentedOutStat);
		// False is passed here, unlike the parameterless SkipChildren calls in the other
		// transformers.
		ctx.Visitor.SkipChildren(false);
	}
}
