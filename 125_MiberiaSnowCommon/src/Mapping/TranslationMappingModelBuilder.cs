using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Configuration;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Testing.Coverage.Walkers;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Default translation-mapping builder (one artifact per converted file).
/// Wraps recorded lineage raw pairs as translation-mapping pairs, adds
/// pass-through, absorbed, unsupported and out-of-scope statement coverage,
/// and produces the final <see cref="EmittedArtifact"/> with pairs ordered by
/// source line.
/// </summary>
[Export(typeof(ITranslationMappingModelBuilder))]
internal sealed class TranslationMappingModelBuilder : ITranslationMappingModelBuilder, ICommentedNodeClassifier
{
    /// <summary>
    /// Written into every emitted artifact.
    /// </summary>
    private const string SchemaVersion = "1.1";
    private readonly ILocationService locationService;

    [ImportingConstructor]
    public TranslationMappingModelBuilder(ILocationService locationService)
    {
        this.locationService = locationService;
    }

    public EmittedArtifact? Build(MappingEmitRequest request)
    {
        var bucket = request.Bucket;
        var locator = request.Locator;
        var itemInstance = request.ItemInstance;
        var targetFile = request.TargetFile;

        var pairs = new List<TranslationMappingPair>(bucket.Pairs.Count);
        var seenRanges = new HashSet<(int Start, int End)>();
        var decorated = itemInstance as IDecorated;
        // A null set means the root had no compound, and targets are then kept unfiltered.
        var liveNodes = BuildLiveNodeSet(request.LiveRoot);
        var factory = new MappingPairFactory(locator, decorated, targetFile);

        // Walk in reverse so the last pair recorded for a source range wins.
        foreach (var (source, rawTargets, pairKind) in bucket.Pairs.Reverse())
        {
            var (start, end) = NodeExtent.Lines(source, locator);
            // Invalid lines, wrappers, top-level containers and already-seen ranges are skipped.
            // Because of the reverse walk, the first range seen is the last one recorded.
            if (start < 1
                || ConversionMappingFilter.IsWrapperStatement(source)
                || ConversionMappingFilter.IsTopLevelContainer(source)
                || !seenRanges.Add((start, end)))
            {
                continue;
            }

            // Keep only targets still present in the live AST; a pair whose
            // targets have all disappeared is absorbed.
            var targets = liveNodes is null
                ? rawTargets
                : [.. rawTargets.Where(liveNodes.Contains)];
            // A pair recorded with no targets keeps its recorded kind and is not turned into
            // "absorbed".
            if (rawTargets.Count > 0 && targets.Count == 0)
            {
                pairs.Add(factory.Build(source, "absorbed", [], start, end));
                continue;
            }

            var targetTexts = targets.Select(t => CommonUtils.PrettyPrint(t, locator, true, false, decorated));
            pairs.Add(factory.Build(source, pairKind, targetTexts, start, end));
        }

        var transformerConsumed = bucket.TransformerConsumed;

        var passThroughContext = new PassThroughContext
        {
            Covered = new HashSet<IAst>(bucket.Pairs.Select(p => p.Source), ReferenceEqualityComparer.Instance),
            TransformerConsumed = transformerConsumed,
            SeenRanges = seenRanges,
            Pairs = pairs,
            LocationService = locationService,
            Locator = locator,
            ItemInstance = itemInstance,
            Factory = factory,
            Classifier = this,
            CoverageLocator = CoverageLocatorFor(request, locator),
            IdentifierComparer = request.IdentifierComparer,
        };
        // This must run after the lineage pairs so that shared SeenRanges and Pairs block
        // duplicate ranges.
        AppendPassThroughPairs(bucket, passThroughContext, request.TransformationVisitors);
        // Pass-through pairs are checked against every other pair. This is quadratic in the number
        // of pairs.
        var deduped = DedupOverlappingPairs(pairs);

        var coverable = passThroughContext.CoverableNodes;

        // A file with no pairs and no coverable nodes produces no artifact.
        if (deduped.Count == 0 && coverable.Count == 0)
        {
            return null;
        }

        var ordered = deduped.OrderBy(p => p.SourceLineStart).ThenBy(p => p.SourceLineEnd);
        return new EmittedArtifact(SchemaVersion, "sql", request.EngineVersion, request.SourceFile, bucket.SourceChecksum, ordered, coverable);
    }

    /// <summary>
    /// A locator over <paramref name="request"/>'s source text for the
    /// coverage context, or null when no source text is available.
    /// </summary>
    private static SourceLocator? CoverageLocatorFor(MappingEmitRequest request, AstLocatorToken locator)
    {
        return request.SourceText is null
            ? null
            : new SourceLocator(request.SourceText, locator);
    }

    /// <summary>
    /// Drops pass-through pairs whose line range wholly contains another
    /// pair's range. Every other kind always stays; only pass-through
    /// coverage may be superseded.
    /// </summary>
    private static List<TranslationMappingPair> DedupOverlappingPairs(List<TranslationMappingPair> pairs)
    {
        var kept = new List<TranslationMappingPair>(pairs.Count);
        foreach (var pair in pairs)
        {
            // Only pass-through pairs can be dropped. Pairs of any other kind that overlap all
            // stay.
            var superseded = pair.PairKind == "pass_through"
                && pairs.Any(q => !ReferenceEquals(pair, q)
                    && WhollyContains(pair, q));
            if (!superseded)
            {
                kept.Add(pair);
            }
        }

        return kept;
    }

    /// <summary>
    /// Proper containment: equal ranges do not count as contained.
    /// </summary>
    private static bool WhollyContains(TranslationMappingPair outer, TranslationMappingPair inner)
    {
        // For example, 3–10 contains 5–6 and 3–9, but not another 3–10.
        return outer.SourceLineStart <= inner.SourceLineStart
            && outer.SourceLineEnd >= inner.SourceLineEnd
            && (outer.SourceLineStart != inner.SourceLineStart || outer.SourceLineEnd != inner.SourceLineEnd);
    }

    /// <summary>
    /// The live root plus all of its descendants. A null or non-compound root
    /// has no live set, and targets are then used unfiltered.
    /// </summary>
    private static HashSet<IAst>? BuildLiveNodeSet(IAst? root)
    {
        if (root is not ICompound compound)
        {
            return null;
        }

        var set = new HashSet<IAst>(ReferenceEqualityComparer.Instance) { compound };
        foreach (var descendant in compound.DescendentCompounds(false))
        {
            set.Add(descendant);
        }

        return set;
    }

    /// <summary>
    /// Runs the pass-through collector over the bucket's source root.
    /// </summary>
    private static void AppendPassThroughPairs(
        RecorderBucket bucket,
        PassThroughContext ctx,
        Zenletia.Common.Tools.Transform.TransformationVisitors transformationVisitors)
    {
        if (bucket.SourceRoot is not ICompound root)
        {
            return;
        }

        var collector = transformationVisitors.GetCollector<PassThroughContext>("CollectPassThroughPairs", Traversal.PreOrder | Traversal.PostOrder);
        collector.Execute(root, ctx, null);
    }


    /// <summary>
    /// Determines the conversion kind of a node lacking recorded lineage targets:
    /// "out_of_scope" when it carries an SC0417 ewi, "unsupported"
    /// otherwise. Returns <c>null</c> when neither the node nor a child
    /// coinciding with its range is commented.
    /// </summary>
    public string? Classify(
        ICompound node,
        IDecorable? itemInstance,
        AstLocatorToken locator,
        int parentStart,
        int parentEnd)
    {
        if (itemInstance is null)
        {
            return null;
        }

        // The node's own decoration is checked first. Only after that is a same-range direct child
        // tried.
        var commentedNode = Decorations.IsCommented(node, itemInstance)
            ? node
            : FindCoincidentCommentedDescendant(node, itemInstance, locator, parentStart, parentEnd);
        if (commentedNode is null)
        {
            return null;
        }

        var ewis = Miberia.Snow.Assessment.Decorations.AssessmentDecorations.GetDecorationEwis(commentedNode, itemInstance);
        foreach (var ewi in ewis)
        {
            // One SC0417 issue among several is enough to mark the node out of scope.
            if (ewi.IssueName == Miberia.Snow.Issues.IssueName.SC0417)
            {
                return "out_of_scope";
            }
        }

        return "unsupported";
    }

    /// <summary>
    /// Walks the direct children of <paramref name="parent"/> and returns the
    /// first one that (a) starts and ends on the same lines as the parent's
    /// full range and (b) carries a conversion decoration.
    /// </summary>
    private ICompound? FindCoincidentCommentedDescendant(
        ICompound parent,
        IDecorable itemInstance,
        AstLocatorToken locator,
        int parentStart,
        int parentEnd)
    {
        // Only direct children are searched, not deeper descendants.
        foreach (var child in parent.Children(false).OfType<ICompound>())
        {
            var (cStart, cEnd) = NodeExtent.Lines(child, locator);
            if (cStart == parentStart && cEnd == parentEnd && Decorations.IsCommented(child, itemInstance))
            {
                return child;
            }
        }

        return null;
    }
}
