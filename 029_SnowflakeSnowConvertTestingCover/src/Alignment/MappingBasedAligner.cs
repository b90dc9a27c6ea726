using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// The v6 coverage attribution (durable spec, section 4c): source nodes claim
/// converted statements through the persisted <see cref="MappingFile"/>. For
/// each paired node the `target[i]` strings - TSQL text in the state DB - are
/// parsed into the SAME fingerprints the converted file indexes into, matched
/// by position under the engine-owned concatenation contract (multi-statement
/// splice, u18a), and the matched converted statement(s) tag the source node:
/// aligned, targets-aligned, matching method and user code simply read the
/// tags or fall back to the shape join for unpaired statements.
///
/// Pairing is evidence for coverage only; the emitter is never involved and
/// the engine-owned "no override, no plugin" boundary is untouched.
/// </summary>
internal static class MappingBasedAligner
{
    private const string AbsorbedPairKind = "absorbed";
    private const string UnsupportedPairKind = "unsupported";

    private sealed class NodeClaim(
        int nodeIndex,
        MappingPair pair,
        IReadOnlyList<TargetTextParser.ParsedTarget> targets,
        int declaredTargets)
    {
        public int NodeIndex { get; } = nodeIndex;
        public MappingPair Pair { get; } = pair;
        public IReadOnlyList<TargetTextParser.ParsedTarget> Targets { get; } = targets;
        // The converter's declared target count (the 1:N obligation); a node's coverage is
        // attested only when the claimed pieces reach it, and never fabricated when they don't.
        public int DeclaredTargets { get; } = declaredTargets;
        public StatementFingerprint?[] Claimed { get; } = new StatementFingerprint?[targets.Count];
        public string?[] Methods { get; } = new string?[targets.Count];
        // The derived ALTER pieces and any engine-enumerated split companions (U4b) owed to the
        // node, kept apart from the declared targets so one failed match never invalidates the
        // rest, while still folding into the node's achieved/expected count.
        public List<StatementFingerprint> SplitPieces { get; } = [];
        public int SplitObligations { get; set; }
        // A converter-generated companion with no mapping target (u6): the node's own
        // source text stands in for its target, and its fingerprint carries the
        // generated statement's full shape before any splicing.
        public bool FromSourceText { get; init; }
    }

    public static void Align(
        List<CoverableNode> sourceNodes,
        MappingFile mapping,
        string fixedFileText,
        IScaiLogger? logger = null,
        string? deterministicFileText = null)
    {
        // Both the fixed index and the byKey buckets hold the same fingerprint instances. The
        // consumed set compares by reference, so a claim made through either view is seen by both.
        var fixedIndex = ConvertedFileIndexer.BuildIndex(fixedFileText, logger);
        var byKey = new Dictionary<string, List<StatementFingerprint>>();
        foreach (var fingerprint in fixedIndex)
        {
            // Fingerprints sharing a coarse key keep the converted file's order inside their
            // bucket. The coarse and canonical finders rely on this to pick the first candidate
            // positionally.
            if (!byKey.TryGetValue(fingerprint.Key, out var bucket))
            {
                bucket = [];
                byKey[fingerprint.Key] = bucket;
            }

            bucket.Add(fingerprint);
        }

        var pairsBySpan = new Dictionary<(int Start, int End), MappingPair>();
        foreach (var pair in mapping.Pairs)
        {
            // TryAdd keeps the first pair recorded for a given line span. Later duplicates with
            // the same start and end lines are ignored.
            pairsBySpan.TryAdd((pair.SourceLineStart, pair.SourceLineEnd), pair);
        }

        var (claims, sourceTextClaims) = ResolvePairs(sourceNodes, pairsBySpan, logger);

        // One global pass per rank, never per node: a contended coarse key must let a
        // later node's exact target outrank an earlier node's same-key target (U5).
        var consumed = new HashSet<StatementFingerprint>(ReferenceEqualityComparer.Instance);
        // Declared targets claim first in full (engine-canonical, then coarse order, then
        // identifier prefix) so no node's fabricated companions can steal an order-mate's
        // exact counterpart in the same global round.
        ClaimAll(claims, fixedIndex, byKey, consumed);
        // Split-generated fingerprints are engine-enumerated and may only claim coarse or
        // identifier-prefix matches still unconsumed, so an unmatched prefix leaves its
        // parent half-covered without capturing another node's distinct counterpart.
        ClaimAll(sourceTextClaims, fixedIndex, byKey, consumed, leftover: LeftoverClaims(claims));
        // Lazy: FAIL-state nodes are the minority, but re-indexing the deterministic deploy per
        // run would push the source-faithful run past its timeout even on PASS-only files.
        Lazy<HashSet<string>>? deterministicKeys = deterministicFileText is null
            ? null
            : new(() => ConvertedFileIndexer.BuildIndex(deterministicFileText, logger).Select(fp => fp.Key).ToHashSet(StringComparer.Ordinal));
        // Claims are applied only after every claiming round has finished, so a node's outcome
        // reflects the final consumed state.
        foreach (var claim in claims.Concat(sourceTextClaims))
        {
            ApplyClaim(sourceNodes, claim, logger,
                target => HasDeployedCounterpart(target, byKey, fixedIndex), deterministicKeys);
        }
    }

    // Pieces the converter declared are owed to nodes but found nowhere in the deploy, AND
    // belong to a node whose obligation the deploy left short. Those are the genuinely
    // unmatched (u8) - withheld from the identifier-prefix round - where a short-changed
    // node's own, engine-derived pieces (an enumerated secondary companion, a u20 ALTER split)
    // displace the prefix fallback: a structural split reconstructs its pieces exactly, where
    // prefix-matching can capture a shared column-word prefix (e.g., "DAY" of DAY_AVG..DAY_SUN).
    // A piece owed to a FULLY matched node is left claimable by prefix, so an over-declaring
    // converter (a single statement attributing all N converted parts to every strand) still
    // attests its source statement.
    private static (HashSet<string> Keys, bool AnyNode) LeftoverClaims(IReadOnlyList<NodeClaim> claims) =>
        (claims.SelectMany(claim => claim.Targets.Where((_, rank) => claim.Claimed[rank] is null))
            .Select(target => target.Fingerprint.Key).ToHashSet(StringComparer.Ordinal),
            claims.Any(claim => claim.Targets.Count < claim.DeclaredTargets));

    // One global pass per rank, never per node: a contended coarse key must let a
    // later node's exact target outrank an earlier node's same-key target (U5).
    private static void ClaimAll(
        IReadOnlyList<NodeClaim> claims,
        List<StatementFingerprint> fixedIndex,
        Dictionary<string, List<StatementFingerprint>> byKey,
        HashSet<StatementFingerprint> consumed,
        (HashSet<string> Keys, bool AnyNode)? leftover = null)
    {
        // Without a leftover argument nothing is withheld, so the first ClaimAll call lets the
        // coarse and prefix rounds see every key.
        var withheld = leftover?.Keys ?? [];
        var hasShortedNode = leftover?.AnyNode ?? false;
        // Pass one: the engine's own semantic-normalization class (`a <> b` → `a != b`)
        // before engine-verbatim and before the coarse key, so a node's exact counterpart
        // (even a shared address, like an `id IS NULL..=..123..`) can't be stolen (u19).
        ClaimByRank(claims, consumed,
            target => FindCanonicalMatch(byKey, consumed, target), "engine_canonical");
        // When any node declared more targets than parsed, only the canonical pass runs for this
        // set of claims. The ALTER, coarse and prefix rounds are skipped entirely, so the
        // engine-derived pieces are not exposed to a shared-prefix capture.
        if (hasShortedNode)
        {
            return;
        }

        // Pass two: ALTER's split-keyed output (u20). Engine-preserved companions the
        // coarse first-word join would stack on one file line: match each piece to the
        // converted ALTER pieces one-each.
        ClaimAlterSplits(claims, byKey, consumed);

        // Two order-sensitive candidate rounds, per durable spec 4c step 6:
        // exact token span first (every node's multi-statement output is
        // source-faithfully interleaved), the positional pick for the rest.
        var contended = ContendedCoarseKeys(claims, byKey, consumed);
        // Contended or withheld keys return null here, which leaves those slots open for the
        // prefix round, or leaves them unresolved.
        ClaimByRank(claims, consumed,
            target => contended.Contains(target.Fingerprint.Key) || withheld.Contains(target.Fingerprint.Key)
                ? null
                : FindCoarseMatch(byKey, consumed, target), "coarse_order");

        // Pass three: identifier-prefix fallback (u8), claimed evenly across nodes -
        // most specific wins, a strand's strongest counterpart never moves to a weaker
        // claim, a converted prefix serves at most one exact target. Converter-obligated
        // split pieces stay withheld, above.
        var strongestPrefixClaim = BuildPrefixClaims(fixedIndex, claims);
        // The prefix strengths are computed after the coarse round, so only targets still
        // unclaimed compete for a converted statement.
        ClaimByRank(claims, consumed,
            target => withheld.Contains(target.Fingerprint.Key)
                ? null
                : FindPrefixMatch(fixedIndex, consumed, strongestPrefixClaim, target), "identifier_prefix");
    }

    private static void ClaimByRank(
        IReadOnlyList<NodeClaim> claims,
        HashSet<StatementFingerprint> consumed,
        Func<TargetTextParser.ParsedTarget, StatementFingerprint?> findMatch,
        string method)
    {
        // Rank is the position within a node's target list. Walking rank-major means every node's
        // first target is tried before any node's second, so no single node drains a shared key.
        // With no claims the loop never runs.
        var maxRank = claims.Count == 0 ? 0 : claims.Max(claim => claim.Targets.Count);
        for (var rank = 0; rank < maxRank; rank++)
        {
            foreach (var claim in claims)
            {
                // A slot filled by an earlier pass is skipped, so later, weaker passes only see
                // the gaps the stronger ones left.
                if (rank >= claim.Targets.Count || claim.Claimed[rank] is not null)
                {
                    continue;
                }

                var match = findMatch(claim.Targets[rank]);
                if (match is not null)
                {
                    // Each rank slot holds at most one converted statement, and adding it to
                    // consumed keeps any later node or pass from claiming the same statement.
                    claim.Claimed[rank] = match;
                    // An engine_canonical hit is upgraded to engine_exact only when both exact
                    // keys are non-null and equal. A null exact key on either side keeps the
                    // canonical label.
                    claim.Methods[rank] = method == "engine_canonical" && match.ExactKey is not null
                        && match.ExactKey == claim.Targets[rank].Fingerprint.ExactKey
                        ? "engine_exact"
                        : method;
                    consumed.Add(match);
                }
            }
        }
    }

    // ALTER's zero-raw-code splitting (u20, refined): a pure-ALTER declared target that no
    // FIXED statement matched is rebuilt from converted ALTER pieces - each of its add-part
    // pieces claims the single unconsumed converted ALTER piece of the same part, one-each;
    // the first found piece takes the target's rank, the rest ride along as split pieces.
    private static void ClaimAlterSplits(
        IReadOnlyList<NodeClaim> claims,
        Dictionary<string, List<StatementFingerprint>> byKey,
        HashSet<StatementFingerprint> consumed)
    {
        foreach (var claim in claims)
        {
            for (var rank = 0; rank < claim.Targets.Count; rank++)
            {
                var target = claim.Targets[rank].Fingerprint;
                // Only a target with two or more ALTER add-parts is split. A single-part ALTER is
                // already handled by the ordinary coarse match.
                if (claim.Claimed[rank] is not null || target.AlterAddParts is not { Count: > 1 } parts
                    || !byKey.TryGetValue(target.Key, out var atKey))
                {
                    continue;
                }

                var pieces = new List<StatementFingerprint>();
                foreach (var part in parts)
                {
                    // A part is taken only when exactly one unconsumed one-part ALTER piece
                    // carries it. With zero or several candidates the part is skipped rather than
                    // guessed, and the node is then left short by that part.
                    var onePart = atKey.Where(fp => !consumed.Contains(fp) && fp.AlterAddParts is { Count: 1 } p
                        && p[0] == part).ToList();
                    if (onePart.Count == 1)
                    {
                        pieces.Add(onePart[0]);
                    }
                }

                if (pieces.Count > 0)
                {
                    // Methods is set to coarse_order, so a node aligned through an ALTER split
                    // never reports an engine method.
                    claim.Claimed[rank] = pieces[0];
                    claim.Methods[rank] = "coarse_order";
                    claim.SplitPieces.AddRange(pieces.Skip(1));
                    // The obligation grows by parts minus one even when fewer pieces were found.
                    // For example, three parts with two pieces found gives a rank claim plus one
                    // split piece: three expected, two achieved.
                    claim.SplitObligations += parts.Count - 1;
                    consumed.UnionWith(pieces);
                }
            }
        }
    }

    // Coarse keys where the claimed targets outnumber the unconsumed candidates: the
    // order-sensitive pass must not decide these. Converter chains (ZEROIFNULL over a
    // double DIV0NULL) stack exact targets on one key where the converted statement
    // exists exactly once; the strands the positional pick resolves correctly are
    // exactly the uncontended keys. That holds
    // for the ON CLAUSE source-derived claims too - an ON target and a user WHERE
    // target share the coarse key of their one converted join, and only engine-verbatim
    // evidence (the node's very text, via the canonical pass) may match such a key.
    private static HashSet<string> ContendedCoarseKeys(
        IReadOnlyList<NodeClaim> claims,
        Dictionary<string, List<StatementFingerprint>> byKey,
        HashSet<StatementFingerprint> consumed) =>
        claims.SelectMany(claim => claim.Targets.Where((_, rank) => claim.Claimed[rank] is null))
            .GroupBy(target => target.Fingerprint.Key, StringComparer.Ordinal)
            .Where(group => group.Count() > (byKey.TryGetValue(group.Key, out var atKey)
                ? atKey.Count(fp => !consumed.Contains(fp))
                : 0))
            .Select(group => group.Key)
            .ToHashSet(StringComparer.Ordinal);

    private static void ApplyClaim(
        List<CoverableNode> sourceNodes,
        NodeClaim claim,
        IScaiLogger? logger,
        Func<TargetTextParser.ParsedTarget, bool> hasDeployedCounterpart,
        Lazy<HashSet<string>>? deterministicKeys)
    {
        var node = sourceNodes[claim.NodeIndex];
        var matched = claim.Claimed.OfType<StatementFingerprint>().Concat(claim.SplitPieces).ToList();
        var expected = claim.DeclaredTargets + claim.SplitObligations;
        // The removed-by-fix check is considered only for a node that matched nothing and is not a
        // source-text claim.
        if (matched.Count == 0 && !claim.FromSourceText && IsRemovedByFix(claim, hasDeployedCounterpart, deterministicKeys))
        {
            // The deterministic build provides each declared target, but the applied
            // fix removed the whole statement - its counterparts were folded into other code
            // statements. Nothing pending: the node's code is consumed and attested.
            sourceNodes[claim.NodeIndex] = node with { AlignmentConfidence = "Removed" };
            return;
        }

        if (matched.Count == 0)
        {
            // Unresolved keeps the ACHIEVED/EXPECTED split for unpaired statements; the
            // paired-node demotion reasons (absorbed / unmapped) keep their display text.
            sourceNodes[claim.NodeIndex] = UnmatchedNode(node, claim.Pair, claim.FromSourceText
                ? ParseTargets(claim.Pair, logger).ExpectedCount
                : expected);
            return;
        }

        // A partial match is still attested. The shortfall is logged and recorded in
        // UnalignedTargets below.
        if (matched.Count < expected && logger is not null)
        {
            logger.Warning($"Source statement at lines {node.StartLine}-{node.EndLine} aligned " +
                           $"{matched.Count} of {expected} converted statements; its coverage reflects only those.");
        }

        // The declared statement obligation is authoritative - N/I/E reword it, never
        // drop or substitute pairings. Targets at [0]; every matched key currently
        // counted stays counted (engine-enumerated split companions ride the Keys too).
        var aligned = node with
        {
            TranspiledPattern = matched[0].Text,
            AlignmentConfidence = claim.FromSourceText ? "OrderedKey" : "High",
            MatchingMethod = WeakestMethod(claim)
        };
        aligned = aligned.WithMatchKeys(matched.Select(match => match.CanonicalKey).ToList());
        // Only while pending: a fully aligned node must look identical to an unpaired one.
        sourceNodes[claim.NodeIndex] = expected - matched.Count > 0
            ? aligned with { UnalignedTargets = expected - matched.Count }
            : aligned;
    }

    // True only when the node was FULLY provided by the deterministic deploy (every
    // declared target parses AND is found there) while the fixed deploy lost its counterpart.
    // Reachable only with a deterministic baseline, and only for source-faithful (u19) claims.
    private static bool IsRemovedByFix(
        NodeClaim claim,
        Func<TargetTextParser.ParsedTarget, bool> hasDeployedCounterpart,
        Lazy<HashSet<string>>? deterministicKeys) =>
        deterministicKeys is not null
        && claim.Targets.Count > 0
        && claim.Targets.Count == claim.DeclaredTargets
        && claim.Targets.All(target => !hasDeployedCounterpart(target)
            && deterministicKeys.Value.Contains(target.Fingerprint.Key));

    // A target's counterpart is present when its coarse key, or its identifier prefix, exists in the
    // fixed deploy: the fix may RENAME what a statement creates/targets, so strict equality would
    // misread "renamed, still present" as "removed". V1 limitation: a fix that DROPS part of a folded
    // line while KEEPING the rest that shares the prefix leaves the line alive, so that statement
    // reads as covered; the user code it was folded into still carries the explicit-error marker.
    private static bool HasDeployedCounterpart(
        TargetTextParser.ParsedTarget target,
        Dictionary<string, List<StatementFingerprint>> byKey,
        List<StatementFingerprint> fixedIndex) =>
        byKey.ContainsKey(target.Fingerprint.Key)
        || fixedIndex.Any(fp => fp.StatementType == target.Fingerprint.StatementType
            && PrefixMatchIdentifiers(target.Fingerprint.Identifiers, fp.Identifiers));

    // The weakest method that produced the alignment names the node's confidence.
    private static string WeakestMethod(NodeClaim claim)
    {
        if (claim.FromSourceText)
        {
            return "source_fingerprint";
        }

        // The checks run from weakest to strongest. A node with any prefix-matched slot reports
        // identifier_prefix even when its other slots matched exactly. A node whose Methods are
        // all null reports engine_exact, though ApplyClaim reaches this only after something
        // matched.
        return claim.Methods.Contains("identifier_prefix")
            ? "identifier_prefix"
            : claim.Methods.Contains("coarse_order") ? "coarse_order"
            : claim.Methods.Contains("engine_canonical") ? "engine_canonical" : "engine_exact";
    }

    // Converter-spliced code claims its own statements straight from the node's
    // source text - the canonical normalization already proves the verbatim class,
    // and the mapping file cannot pair with a single source line. Narrow by design:
    // only a source text that is byte-wise one statement of the node's own type.
    private static (List<NodeClaim> Pairs, List<NodeClaim> SourceText) ResolvePairs(
        List<CoverableNode> sourceNodes,
        Dictionary<(int Start, int End), MappingPair> pairsBySpan,
        IScaiLogger? logger)
    {
        var pairs = new List<NodeClaim>();
        var sourceText = new List<NodeClaim>();
        for (var index = 0; index < sourceNodes.Count; index++)
        {
            var node = sourceNodes[index];
            // Branch nodes take no claim and keep whatever alignment fields they already had.
            if (NodeType.IsBranch(node.NodeType))
            {
                continue;
            }

            pairsBySpan.TryGetValue((node.StartLine, node.EndLine), out var pair);
            // An absorbed pair, or one with only blank targets, that still re-parses as one
            // statement of the node's type is redirected to source-text claiming. This check runs
            // before the unmapped and absorbed reporting below.
            if (pair is not null && SourceTextClaim(index, node, pair) is { } claim)
            {
                sourceText.Add(claim);
                continue;
            }
            // A null pair is covered here as well. NotNullWhen(false) is what makes the pair! uses
            // below sound.
            if (NamesNoCounterpart(pair))
            {
                // The mapping already names the reason - report it, don't guess.
                sourceNodes[index] = UnmatchedNode(node, pair, 0);
                continue;
            }

            // The declared statement obligation: parsing drops tokens that don't form a
            // statement (a lone semicolon) and splices multi-statement targets, so the
            // node is matched - and its progress bar counted - against its DECLARED
            // obligation, never against how many statements happened to parse. Only the
            // fingerprints that parse become match candidates.
            var (parsedTargets, declaredTargets) = ParseTargets(pair!, logger);

            pairs.Add(new NodeClaim(index, pair!, parsedTargets, declaredTargets));
        }

        return (pairs, sourceText);
    }

    private static bool NamesNoCounterpart([NotNullWhen(false)] MappingPair? pair) =>
        pair is null || pair.Targets.Count == 0
            || pair.PairKind is AbsorbedPairKind or UnsupportedPairKind;

    // The declared statement obligation (N), not the parsed-statement count: a
    // multi-statement target is one splice and a dropped empty token is not an N,
    // so the matched node reports N of N - never the E the splice count would invent.
    private static (List<TargetTextParser.ParsedTarget> Parsed, int ExpectedCount) ParseTargets(
        MappingPair pair, IScaiLogger? logger)
    {
        var parsed = new List<TargetTextParser.ParsedTarget>(pair.Targets.Count);
        var expected = 0;
        foreach (var target in pair.Targets)
        {
            var fingerprints = TargetTextParser.ParseAll(target, logger);
            // An empty or non-statement target still counts as one obligation. For example,
            // targets ["A; B", ";"] parse to two fingerprints for the first and none for the
            // second, giving an expected count of 1 + 1 = 2, while parsed holds two fingerprints.
            expected += 1;
            parsed.AddRange(fingerprints);
        }

        return (parsed, expected);
    }

    private static CoverableNode UnmatchedNode(CoverableNode node, MappingPair pair, int declared) =>
        NamesNoCounterpart(pair)
            ? node with { AlignmentConfidence = UnalignedConfidence(pair) }
            // Paired but unmatched: the conversion KNOWS its counterpart (the mapping text is
            // the evidence) yet the deploy lost it - distinct from an unpaired engine
            // inference, so the reports call it out as lost alignment rather than a gap.
            : node with { AlignmentConfidence = "Unresolved", UnalignedTargets = declared };

    private static NodeClaim? SourceTextClaim(int nodeIndex, CoverableNode node, MappingPair pair)
    {
        // An unsupported kind always stays reported as Unsupported, even when its targets are
        // blank.
        if ((pair.PairKind is AbsorbedPairKind || pair.Targets.All(string.IsNullOrWhiteSpace))
            && pair.PairKind is not UnsupportedPairKind
            && SourceStatementTarget(node) is { } target)
        {
            // The declared count is 1 because the node's own text stands in for exactly one
            // statement.
            return new NodeClaim(nodeIndex, pair, [target], 1) { FromSourceText = true };
        }

        return null;
    }

    // The node's own text, iff it is exactly one statement of the node's type.
    private static TargetTextParser.ParsedTarget? SourceStatementTarget(CoverableNode node)
    {
        if (!string.IsNullOrWhiteSpace(node.SourceText)
            && TargetTextParser.ParseAll(SourceStatementSpelling.AsConverted(node.SourceText)) is
            [{ } target] && target.Fingerprint.StatementType == node.NodeType)
        {
            return target;
        }

        return null;
    }

    // The strongest prefix claim (u8) per converted fingerprint, as measured by
    // character strength - the strongest counterpart never moves to a weaker claim.
    private static Dictionary<StatementFingerprint, int> BuildPrefixClaims(
        List<StatementFingerprint> fixedIndex,
        IReadOnlyList<NodeClaim> claims)
    {
        var strongest = new Dictionary<StatementFingerprint, int>(ReferenceEqualityComparer.Instance);
        foreach (var claim in claims)
        {
            for (var rank = 0; rank < claim.Targets.Count; rank++)
            {
                if (claim.Claimed[rank] is not null)
                {
                    continue;
                }

                var target = claim.Targets[rank];
                var strength = PrefixStrength(target.Fingerprint.Identifiers);
                foreach (var candidate in fixedIndex)
                {
                    if (candidate.StatementType != target.Fingerprint.StatementType
                        || !PrefixMatchIdentifiers(target.Fingerprint.Identifiers, candidate.Identifiers))
                    {
                        continue;
                    }

                    // The map holds the maximum strength over every unclaimed target that can
                    // prefix-match the candidate. FindPrefixMatch compares against it so that a
                    // weaker target yields.
                    strongest[candidate] = strongest.TryGetValue(candidate, out var previous)
                        ? Math.Max(previous, strength)
                        : strength;
                }
            }
        }

        return strongest;
    }

    private static int PrefixStrength(HashSet<string> identifiers)
    {
        var total = 0;
        foreach (var identifier in identifiers)
        {
            // Strength is total identifier length. For example, {"DAY"} scores 3 and {"DAY","AVG"}
            // scores 6.
            total += identifier.Length;
        }

        return total;
    }

    private static string UnalignedConfidence(MappingPair? pair) => pair?.PairKind switch
    {
        UnsupportedPairKind => "Unsupported",
        AbsorbedPairKind => "Absorbed",
        _ => "Unmapped"
    };

    // Step 5: the target's canonical fingerprint against each unconsumed converted
    // fingerprint at the same coarse key in the original virtual-dump order - the
    // first whose canonical key matches. Same exactness law as body_context; the
    // identifier set is evidence, never a tie-break, and never consulted here.
    private static StatementFingerprint? FindCanonicalMatch(
        Dictionary<string, List<StatementFingerprint>> byKey,
        HashSet<StatementFingerprint> consumed,
        TargetTextParser.ParsedTarget target)
    {
        if (!byKey.TryGetValue(target.Fingerprint.Key, out var candidates))
        {
            return null;
        }

        var targetCanonical = target.ComputeCanonicalKey();
        foreach (var candidate in candidates)
        {
            // Candidates are walked in file order, and the first unconsumed one with an equal
            // canonical key wins.
            if (!consumed.Contains(candidate) && candidate.CanonicalKey == targetCanonical)
            {
                return candidate;
            }
        }

        return null;
    }

    // Step 6 (durable spec 4c): the first still-unconsumed converted statement
    // that shares the target's coarse key in the original virtual-dump order. Each
    // target claims one candidate, none twice - same source lines → same converted
    // source lines, so e.g. SnowConvert's
    // `ZEROIFNULL(X) != X AND ZEROIFNULL(Y) = Y` chain pairs with #158's
    // `IFNULL(X,0) != X AND IFNULL(Y,0) == Y` exactly as the emitter-path fallbacks
    // did, and a genuine 1:N split (nested statement, else) tags each line.
    private static StatementFingerprint? FindCoarseMatch(
        Dictionary<string, List<StatementFingerprint>> byKey,
        HashSet<StatementFingerprint> consumed,
        TargetTextParser.ParsedTarget target)
    {
        if (!byKey.TryGetValue(target.Fingerprint.Key, out var candidates))
        {
            return null;
        }

        foreach (var candidate in candidates)
        {
            if (!consumed.Contains(candidate))
            {
                return candidate;
            }
        }

        return null;
    }

    // The explicit identifier-to-prefix fallback (u8): the first unconsumed converted
    // fingerprint whose identifier set is prefix-matched by the target's. Claiming moves
    // to the NEXT unmatched node before the second pass reaches its own targets.
    private static StatementFingerprint? FindPrefixMatch(
        List<StatementFingerprint> fixedIndex,
        HashSet<StatementFingerprint> consumed,
        Dictionary<StatementFingerprint, int> strongestPrefixClaim,
        TargetTextParser.ParsedTarget target)
    {
        foreach (var candidate in fixedIndex)
        {
            if (consumed.Contains(candidate)
                || candidate.StatementType != target.Fingerprint.StatementType
                || !PrefixMatchIdentifiers(target.Fingerprint.Identifiers, candidate.Identifiers))
            {
                continue;
            }

            // The strongest counterpart never moves to a weaker claim: when another
            // unmatched target can prefix-match this same converted statement more
            // strongly (character strength, not identifier count), it claims here and
            // this target falls through to the next unmatched candidate.
            if (strongestPrefixClaim.TryGetValue(candidate, out var strongest)
                && PrefixStrength(target.Fingerprint.Identifiers) < strongest)
            {
                continue;
            }

            return candidate;
        }

        return null;
    }

    // The explicit identifier-to-prefix relation (step 6): every identifier of the
    // target must have a converted counterpart it strictly prefixes at an identifier
    // boundary ("DAY" → "DAY_AVG"). A target with no identifiers never
    // prefix-matches: an empty claim would let any same-type statement match on a
    // tie.
    private static bool PrefixMatchIdentifiers(HashSet<string> targetIds, HashSet<string> fixedIds)
    {
        // An empty identifier set on either side never matches.
        if (targetIds.Count == 0 || fixedIds.Count == 0)
        {
            return false;
        }

        foreach (var targetId in targetIds)
        {
            // Every target identifier needs some covering converted identifier. One converted
            // identifier may cover several target identifiers.
            var covered = false;
            foreach (var fixedId in fixedIds)
            {
                if (fixedId.Length > targetId.Length
                    && fixedId.StartsWith(targetId, StringComparison.Ordinal)
                    && fixedId[targetId.Length] == '_')
                {
                    covered = true;
                    break;
                }
            }

            if (!covered)
            {
                return false;
            }
        }

        return true;
    }
}
