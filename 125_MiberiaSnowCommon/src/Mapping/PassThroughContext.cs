using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;

using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// Per-traversal state for the mapping walk: the set of IAst nodes already covered by a pair,
    /// the accumulated pairs, the pending residual-dedup ranges, and the frozen materials the
    /// global PassThrough handler reads.
    /// </summary>
    internal sealed class PassThroughContext : SearchContext
    {
        /// <summary>
        /// Passes null to the base context, since this context carries its own search state.
        /// </summary>
        public PassThroughContext()
            : base(null)
        {
        }

        /// <summary>
        /// Expression-position containers being mapped, innermost last.
        /// </summary>
        public Stack<PassThroughFrame> OpenStatements { get; } = new Stack<PassThroughFrame>();

        /// <summary>
        /// Compared with the set's default equality for IAst; unlike the coverage sets below, no
        /// reference comparer is given.
        /// </summary>
        public required HashSet<IAst> Covered { get; init; }

        public required HashSet<IAst> TransformerConsumed { get; init; }

        /// <summary>
        /// Keyed by the (Start, End) pair, so a second pair over the same span is seen as a
        /// duplicate whatever node produced it.
        /// </summary>
        public required HashSet<(int Start, int End)> SeenRanges { get; init; }

        public required List<TranslationMappingPair> Pairs { get; init; }

        public required ILocationService LocationService { get; init; }

        public required AstLocatorToken Locator { get; init; }

        public required IDecorable ItemInstance { get; init; }

        public required MappingPairFactory Factory { get; init; }

        public required ICommentedNodeClassifier Classifier { get; init; }

        /// <summary>
        /// The CoverageMode locator for the file, resolved once per context rather
        /// than on every visited token. Null when no token-level locator is registered.
        /// </summary>
        public SourceLocator CoverageLocator { get; init; }

        public required IdentifierNameComparer IdentifierComparer { get; init; }

        /// <summary>
        /// Entry coverage records, in entry-walk index space. Filled when the entry
        /// walk resolves; consumed by the backbone walk's coverage channel.
        /// </summary>
        public List<CoverableNode> CoverableNodes { get; } = new List<CoverableNode>();

        /// <summary>
        /// Backbone-walk coverage state: the node-pushing GeneralVisit ancestors, the
        /// suppression frames (transformer-consumed containers and backward-extended
        /// compounds), depth-keyed id fills, the target folds, and the carry tables the
        /// coverage derivation consumes.
        /// </summary>
        public List<ICompound> CoverageAncestors { get; } = new List<ICompound>();

        public List<CoverageScopeFrame> CoverageScopes { get; } = new List<CoverageScopeFrame>();

        public List<TargetTableFold> CoverageTargets { get; } = new List<TargetTableFold>();

        public List<ICompound> CoverageSuppressors { get; } = new List<ICompound>();

        /// <summary>
        /// Keyed by start offset and text together, so two anchors with the same text at different
        /// offsets get different indices.
        /// </summary>
        public Dictionary<(int Start, string Text), int> CoverageIndexByAnchor { get; } = new Dictionary<(int Start, string Text), int>();

        /// <summary>
        /// Containers that never reach the walk's translator chain because their
        /// content snapshot raised first, compared by reference.
        /// </summary>
        public HashSet<ICompound> CoverageParseFailed { get; } = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Entry indices keyed by anchor identity. A node can key more than one index.
        /// </summary>
        public Dictionary<ICompound, List<int>> CoverageIndicesByAnchor { get; } = new Dictionary<ICompound, List<int>>(ReferenceEqualityComparer.Instance);
    }

    /// <summary>
    /// A pending pair's Stack frame: the expression construct and the span
    /// it covers. <see cref="IsTransformerConsumed"/> and
    /// <see cref="HasNarrowerStatement"/> are folded in from each child that
    /// closes while the frame is on top.
    /// </summary>
    internal sealed class PassThroughFrame
    {
        /// <summary>
        /// Start and End are the span this frame's pair would cover; the two flags start from the
        /// constructor value and grow only through FoldChild.
        /// </summary>
        public PassThroughFrame(ICompound node, int start, int end, bool isTransformerConsumed)
        {
            Node = node;
            Start = start;
            End = end;
            IsTransformerConsumed = isTransformerConsumed;
        }

        public ICompound Node { get; }

        public int Start { get; }

        public int End { get; }

        /// <summary>
        /// True when this frame or any folded descendant was consumed by a transformer.
        /// Or-accumulated over each closing child.
        /// </summary>
        public bool IsTransformerConsumed { get; private set; }

        /// <summary>
        /// True when an emittable descendant frame with a narrower range closed under this
        /// frame, directly or through a nested child.
        /// </summary>
        public bool HasNarrowerStatement { get; private set; }

        /// <summary>
        /// The pair archetype this frame emits as.
        /// </summary>
        public string PairKind { get; set; }

        /// <summary>
        /// The frame a duplicate successor folded into. Null for frames that pended normally.
        /// </summary>
        public PassThroughFrame CoincidentClaimant { get; set; }

        /// <summary>
        /// Both ends must match; sharing only a start or an end is not the same range.
        /// </summary>
        public bool HasSameRange(PassThroughFrame other) => Start == other.Start && End == other.End;

        /// <summary>
        /// Folds a just-popped child frame's shape records into this frame.
        /// </summary>
        /// <param name="child">The popped child frame.</param>
        /// <param name="childIsEmittable">
        /// True when the child would emit.
        /// </param>
        public void FoldChild(PassThroughFrame child, bool childIsEmittable)
        {
            // Or-accumulated, so consumption anywhere below marks every enclosing frame once the
            // children close.
            IsTransformerConsumed |= child.IsTransformerConsumed;
            // A child counts as narrower only when it would emit, starts at offset 1 or later and
            // differs from this frame's span. A child spanning 10..40 under a frame spanning
            // 10..40 sets nothing, while 12..20 sets the flag. Once true, the flag stays true.
            HasNarrowerStatement = HasNarrowerStatement || child.HasNarrowerStatement || (childIsEmittable && child.Start >= 1 && !HasSameRange(child));
        }
    }
}
