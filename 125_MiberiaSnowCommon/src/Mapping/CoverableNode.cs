using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// One row of the flat, document-order array the coverage collector emits,
/// keyed by position rather than nested in the JSON tree.
/// </summary>
/// <param name="ParentIndex">Index into the same array of the enclosing scope's entry, or <c>null</c> when there is none.</param>
/// <param name="Depth">Number of open scopes around the entry.</param>
/// <param name="Predicate"><c>SOURCE</c>-space text of the scope's predicate, when it has one.</param>
/// <param name="TargetTables">Base tables gathered for the entry, when it records targets.</param>
/// <param name="ParseFailed">True when an error node sits at or below this node (a residual parse failure from an upstream stage).</param>
public sealed record CoverableNode(
    string NodeType,
    int? ParentIndex,
    int Depth,
    int Offset,
    int StartLine,
    int StartColumn,
    int EndLine,
    int EndColumn,
    string? Predicate,
    IReadOnlyList<string>? TargetTables,
    string? SourceText,
    bool ParseFailed);

/// <summary>
/// Collects <see cref="CoverableNode"/> entries while the persisted SQL AST is
/// walked. The walk is document order and pre-order, so a node's index in the
/// emitted array is its discovery order.
///
/// <para>
/// Conditional scopes claimed by a parent open a frame that becomes the parent
/// of every entry nested inside the claimed child. Condition slots, synthesized
/// dynamic SQL blocks and the subtrees of recorded nodes are suppressed, so
/// nothing under them is recorded again.
/// </para>
/// </summary>
[Export("CollectPassThroughPairs", typeof(IExtensibleAstDelegate))]
internal sealed class CoverableNodeCollector : BaseSearchAstDelegate<ICompound, PassThroughContext>
{
    protected override void EnterNodeLogic(ICompound node, PassThroughContext ctx)
    {
        // Read before pushing the node so this is the parent, not the node itself.
        ICompound? parent = ctx.CoverageAncestors.LastOrDefault();
        // Pushed before any early return so ExitNode's identity-guarded pop always finds it.
        ctx.CoverageAncestors.Add(node); // popped at ExitNode.

        // Ancestors are still tracked without a locator, but every later step needs it for offsets
        // and text.
        if (ctx.CoverageLocator is null)
        {
            return; // Nothing collected when the fragment carries no coverage data.
        }

        // A direct error-node child marks the open ancestor chain as parse-failed.
        if (node.Children(false).Any(child => child.IsError))
        {
            // Marks the node itself and its ancestors, including entries already recorded for
            // them.
            MarkParseFailed(ctx);
        }

        // Feed the innermost open access scan's table fold.
        if (ctx.CoverageTargets.Count > 0)
            ctx.CoverageTargets[^1].Fold(node);

        // Open the conditional scope the parent claims for this node, if any.
        if (parent is IScopeDefining scopeDefining && scopeDefining.GetScope(node) is { } scope)
        {
            // The scope opens before the suppression checks below, so a claimed condition slot or
            // suppressed child still gets its scope frame.
            OpenScope(ctx, scope, parent, node);
        }

        // The condition slot is covered by the scope's predicate record, so
        // skip descending into it.
        if (parent is not null && ReferenceEquals(ConditionOf(parent), node))
        {
            // Pushed as suppressor so the nested nodes are skipped; popped when this node exits.
            ctx.CoverageSuppressors.Add(node);
            return;
        }

        // Synthesized dynamic SQL blocks are not source text, so nothing
        // under them is a coverable source node.
        if (node is SqlDynamicSqlBlockExpr)
        {
            ctx.CoverageSuppressors.Add(node);
            return;
        }

        // Any open suppressor means an ancestor is already recorded, a condition slot or a dynamic
        // block, so nothing below it is recorded again.
        if (ctx.CoverageSuppressors.Count > 0
            || node is not ISqlCoverableElement { CoverageKind: CoverageKind coverageKind } coverable
            || coverable.CoverageTraits.HasFlag(CoverageTraits.Unclaimable))
        {
            return;
        }

        List<string> targets = [];
        // suppresses: true keeps nodes nested in this one from being recorded as separate entries.
        Record(ctx, coverageKind, node, null, targets, suppresses: true);

        // An access scan opens a target-table fold; the targets accumulate
        // from the nodes nested inside it and close with it.
        if (coverable.CoverageTraits.HasFlag(CoverageTraits.RecordsTargets))
        {
            // A CTE wrapper gathers its targets from the wrapped statement.
            ICompound rootForTargets = node is SqlWithCte { Statement: { } wrappedStatement }
                ? wrappedStatement
                : node;

            // The fold shares the targets list with the entry just recorded, so tables folded
            // later appear in that entry.
            ctx.CoverageTargets.Add(new TargetTableFold(node, rootForTargets, targets, ctx.IdentifierComparer));
        }
    }

    /// <summary>
    /// Pops mirror the pushes in EnterNodeLogic in reverse, each only when the top of its stack is
    /// this exact node.
    /// </summary>
    protected override void ExitNode(ICompound node, PassThroughContext ctx)
    {
        // Nodes that skipped enter-time bookkeeping must not pop anything,
        // so these pops are identity-guarded.
        List<ICompound> ancestors = ctx.CoverageAncestors;
        if (ancestors.Count > 0 && ReferenceEquals(ancestors[^1], node))
        {
            ancestors.RemoveAt(ancestors.Count - 1);
        }

        List<CoverageScopeFrame> scopes = ctx.CoverageScopes;
        if (scopes.Count > 0 && ReferenceEquals(scopes[^1].CoveredChild, node))
        {
            scopes.RemoveAt(scopes.Count - 1);
        }

        // The innermost open fold sees every node leave; it closes only when
        // its own statement exits.
        List<TargetTableFold> targetFolds = ctx.CoverageTargets;
        // Leave runs before the closing check so the fold also sees its own statement exit.
        if (targetFolds.Count > 0)
            targetFolds[^1].Leave(node);

        if (targetFolds.Count > 0 && ReferenceEquals(targetFolds[^1].Statement, node))
        {
            targetFolds[^1].Close();
            targetFolds.RemoveAt(targetFolds.Count - 1);
        }

        List<ICompound> suppressors = ctx.CoverageSuppressors;
        if (suppressors.Count > 0 && ReferenceEquals(suppressors[^1], node))
        {
            suppressors.RemoveAt(suppressors.Count - 1);
        }
    }

    /// <summary>
    /// Records the scope's anchor (deduplicated per anchor offset and kind)
    /// and opens a frame binding the claimed <paramref name="coveredChild"/> to it.
    /// </summary>
    private static void OpenScope(
        PassThroughContext ctx, (CoverageKind Kind, ICompound Anchor) scope,
        ICompound definer, ICompound coveredChild)
    {
        // Deduplication keys on offset plus kind: two definers claiming the same anchor share one
        // entry, while each still opens its own frame.
        int anchorOffset = ctx.CoverageLocator.Offset(scope.Anchor);
        if (!ctx.CoverageIndexByAnchor.TryGetValue((anchorOffset, scope.Kind.ToString()), out int scopeIndex))
        {
            scopeIndex = Record(ctx, scope.Kind, scope.Anchor, PredicateOf(definer, ctx), [], suppresses: false);
        }
        ctx.CoverageScopes.Add(new CoverageScopeFrame(coveredChild, scopeIndex));
    }

    /// <summary>
    /// Walks the current ancestor chain outward and marks every node
    /// as parse-failed, stopping once a node is already marked
    /// (its own parent chain was marked when it was).
    /// </summary>
    private static void MarkParseFailed(PassThroughContext ctx)
    {
        List<ICompound> ancestors = ctx.CoverageAncestors;
        for (int i = ancestors.Count - 1; i >= 0; i--)
        {
            ICompound current = ancestors[i];
            // HashSet.Add returns false for an already marked node; its outer ancestors were
            // marked with it, so the walk stops early.
            if (!ctx.CoverageParseFailed.Add(current))
            {
                return;
            }
            if (ctx.CoverageIndicesByAnchor.TryGetValue(current, out List<int>? indices))
            {
                foreach (int index in indices)
                {
                    // Records are immutable, so the entry is replaced with a copy carrying
                    // ParseFailed.
                    ctx.CoverableNodes[index] = ctx.CoverableNodes[index] with { ParseFailed = true };
                }
            }
        }
    }

    /// <summary>
    /// The SOURCE-space predicate text for a node that owns a tested
    /// condition. Null when the node owns no condition.
    /// </summary>
    private static string? PredicateOf(ICompound node, PassThroughContext ctx)
    {
        SqlExpr? condition = ConditionOf(node);
        return condition is not null ? ctx.CoverageLocator.Slice(condition) : null;
    }

    /// <summary>
    /// The tested condition of <paramref name="node"/>, or null when it has none.
    /// </summary>
    private static SqlExpr? ConditionOf(ICompound node)
        => (node as ISqlTestedCondition)?.GetTestedCondition();

    /// <summary>
    /// Appends a <see cref="CoverableNode"/> for <paramref name="anchor"/> under
    /// the innermost open scope and returns its index.
    /// </summary>
    private static int Record(
        PassThroughContext ctx, CoverageKind kind, ICompound anchor,
        string? predicate, List<string> targets, bool suppresses)
    {
        NodeSpan span = ctx.CoverageLocator.Span(anchor);
        string nodeType = kind.ToString();
        List<CoverageScopeFrame> scopes = ctx.CoverageScopes;
        // The index is taken before Add, so it equals the new entry's position, e.g. 0 for the
        // first entry.
        int index = ctx.CoverableNodes.Count;
        // TryAdd keeps the first index for an offset and kind, which OpenScope then reuses.
        ctx.CoverageIndexByAnchor.TryAdd((span.Offset, nodeType), index);
        ctx.CoverableNodes.Add(new CoverableNode(
            nodeType,
            scopes.LastOrDefault()?.NodeIndex,
            scopes.Count,
            span.Offset,
            span.StartLine,
            span.StartColumn,
            span.EndLine,
            span.EndColumn,
            predicate,
            targets,
            span.Text,
            ctx.CoverageParseFailed.Contains(anchor)));

        // One anchor may hold several entries, such as a scope entry and its own coverage entry,
        // and all are updated if it is later marked parse-failed.
        if (!ctx.CoverageIndicesByAnchor.TryGetValue(anchor, out List<int>? indices))
        {
            indices = [];
            ctx.CoverageIndicesByAnchor.Add(anchor, indices);
        }
        indices.Add(index);

        if (suppresses)
        {
            ctx.CoverageSuppressors.Add(anchor);
        }
        return index;
    }
}
