/*
 * Base for pre-processors of CHECK constraint nodes: it opens a collection window before the
 * node's children are visited and, afterwards, converts whatever reasons the children queued into
 * labels decorated on the constraint node.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

public abstract class SqlCheckConstraintPreprocessBase<TNode> : BaseSearchAstDelegate<TNode, PreProcessContext>
    where TNode : class, ICompound
{
    protected override void BeforeChildren(TNode node, PreProcessContext ctx)
    {
        ctx.CheckConstraint.IsInsideCheckConstraint = true;
        // Clearing here drops reasons left over from an earlier constraint so they are not
        // attributed to this one.
        ctx.CheckConstraint.PendingUnsupportedReasons.Clear();
    }

    protected override void AfterChildren(TNode node, PreProcessContext ctx)
    {
        if (ctx.CheckConstraint.PendingUnsupportedReasons.Count > 0)
        {
            // Duplicate (reason, detail) pairs are removed before mapping, so two RAND calls give
            // one label while RAND and NEWID give two.
            var pendingLabels = ctx.CheckConstraint.PendingUnsupportedReasons
                .Select(r => (Reason: r.Item1, Detail: r.Item2))
                .DistinctBy(r => (r.Reason, r.Detail))
                .Select(r => CheckConstraintUnsupportedExpressionHelper.MapReasonToLabel(
                    r.Reason,
                    r.Detail))
                .ToList();

            Decorations.SetUnsupportedCheckConstraintReasons(node, pendingLabels, ctx.ItemInstance);
        }

        // Resetting after decoration closes the window, so later function calls outside
        // constraints are no longer checked.
        ctx.CheckConstraint.IsInsideCheckConstraint = false;
        ctx.CheckConstraint.PendingUnsupportedReasons.Clear();
    }
}
