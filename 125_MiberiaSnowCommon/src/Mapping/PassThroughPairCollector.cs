/*
 * Walks a syntax tree in pre- and post-order, pushing a frame for each recordable statement on
 * entry and resolving it on exit into at most one mapping pair. Frames nest on the context's
 * stack, so an inner statement finishes before its parent. A child spanning the same lines as its
 * parent passes its claim upward instead of emitting, so the outermost same-range statement
 * settles it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Testing.Coverage.Walkers;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Collects pass-through mapping pairs directly over the post-transformation AST.
/// </summary>
[Export("CollectPassThroughPairs", typeof(IExtensibleAstDelegate))]
internal sealed class PassThroughPairCollector : BaseSearchAstDelegate<ICompound, PassThroughContext>
{
    protected override void EnterNodeLogic(ICompound node, PassThroughContext ctx)
    {
        if (!ConversionMappingFilter.IsRecordableStatement(node))
        {
            return;
        }

        var loc = ctx.Locator;
        var (start, end) = NodeExtent.Lines(node, loc);
        // The consumed flag is captured now so that ResolvePairKind can later choose between
        // pass-through and absorbed.
        ctx.OpenStatements.Push(new PassThroughFrame(node, start, end, ctx.TransformerConsumed.Contains(node)));
    }

    protected override void ExitNode(ICompound node, PassThroughContext ctx)
    {
        // Only statements pushed on entry are popped; a non-recordable node, or one whose frame is
        // not on top, leaves the stack untouched.
        if (!ctx.OpenStatements.TryPeek(out var frame) || !ReferenceEquals(frame.Node, node))
        {
            return;
        }

        ctx.OpenStatements.Pop();

        frame.PairKind = ResolvePairKind(frame, ctx);
        // A frame with no kind of its own may still carry a same-range descendant that claimed
        // one, and that descendant then stands in for it.
        var resolvedClaimant = frame.PairKind is null ? frame.CoincidentClaimant : frame;

        if (ctx.OpenStatements.TryPeek(out var parent))
        {
            parent.FoldChild(frame, ConversionMappingFilter.IsEmittablePair(node));
            if (parent.HasSameRange(frame))
            {
                // On the same lines as the parent, the decision is deferred to the parent's exit,
                // keeping the first claimant passed up.
                parent.CoincidentClaimant ??= resolvedClaimant;
                return;
            }
        }

        // Adding the range here also blocks later statements on the same lines, since
        // ResolvePairKind rejects ranges already seen.
        if (resolvedClaimant is { PairKind: { } kind } && ctx.SeenRanges.Add((resolvedClaimant.Start, resolvedClaimant.End)))
        {
            ctx.Pairs.Add(BuildPair(resolvedClaimant, kind, ctx));
        }
    }

    private static string? ResolvePairKind(PassThroughFrame frame, PassThroughContext ctx)
    {
        // Only an uncovered, emittable statement whose range is not yet taken
        // can claim a pair.
        if (!ConversionMappingFilter.IsEmittablePair(frame.Node)
            || ctx.Covered.Contains(frame.Node)
            || frame.Start < 1
            || ctx.SeenRanges.Contains((frame.Start, frame.End)))
        {
            return null;
        }

        var classified = ctx.Classifier.Classify(frame.Node, ctx.ItemInstance, ctx.Locator, frame.Start, frame.End);
        if (classified is not null)
        {
            return classified;
        }

        if (!frame.IsTransformerConsumed)
        {
            return "pass_through";
        }

        // A consumed statement becomes absorbed, unless HasNarrowerStatement is set, in which case
        // it claims nothing.
        return frame.HasNarrowerStatement ? null : "absorbed";
    }

    // Rebuild the emitted text from the revised AST.
    private static TranslationMappingPair BuildPair(PassThroughFrame claimant, string pairKind, PassThroughContext ctx)
    {
        if (pairKind == "absorbed")
        {
            return ctx.Factory.Build(claimant.Node, pairKind, [], claimant.Start, claimant.End);
        }

        var source = CommonUtils.PrettyPrint(claimant.Node, ctx.Locator, true, false, ctx.ItemInstance);
        return ctx.Factory.Build(claimant.Node, pairKind, [ source ], claimant.Start, claimant.End);
    }
}
