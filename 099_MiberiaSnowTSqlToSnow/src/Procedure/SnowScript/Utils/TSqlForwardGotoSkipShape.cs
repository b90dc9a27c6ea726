/*
 * Finds T-SQL `goto` patterns that can be expressed as structured control flow, records their
 * labels in a claim, and then rewrites statement lists using that claim. Collect walks the
 * statement tree through blocks, labeled blocks, IF branches, WHILE bodies and TRY/CATCH lists. It
 * records candidate labels for forward skips, region tails, if/else sections, exit sections and
 * fall-through sections, limited to the shape flags it was asked for. It accepts the candidates
 * only if every `goto` and non-loop label is accounted for with the expected jump counts. Rewrite
 * replaces the recognized shapes in one list and returns null when nothing changed.
 * MarkUnconsumedJumps decorates every remaining jump or label that carries a claimed name.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using AnsiNameFormat = Miberia.AnsiSql.AST.NameFormat;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Recognizes and lowers the forward <c>goto</c> SKIP shape (<c>if COND goto LABEL</c>, the skipped
/// statements, then the <c>LABEL:</c> target) into an <c>IF (NOT COALESCE(COND, FALSE))</c> block,
/// together with the if/else, exit and fall-through section shapes.
/// </summary>
public static class TSqlForwardGotoSkipShape
{
    /// <summary>
    /// Uses only the plain forward-skip shape; the caller's loopLabels callback decides which
    /// candidate labels belong to loops.
    /// </summary>
    public static TSqlForwardGotoSkipClaim Collect(TSqlRoutineBody node, Func<HashSet<string>, Dictionary<string, int>> loopLabels)
        => Collect(node, loopLabels, TSqlStructuredGotoShapes.ForwardSkips);

    /// <summary>
    /// claimTopLevel is false, so the routine's own statement list is not scanned for shapes
    /// itself. Only lists nested below it are scanned, and blocks and labeled blocks reached by
    /// DescendInto are claimable.
    /// </summary>
    public static TSqlForwardGotoSkipClaim Collect(TSqlRoutineBody node, Func<HashSet<string>, Dictionary<string, int>> loopLabels, TSqlStructuredGotoShapes shapes)
        => Collect(node.Statements, claimTopLevel: false, loopLabels, shapes);

    /// <summary>
    /// Collects the goto shapes that are supported in function bodies.
    /// </summary>
    public static TSqlForwardGotoSkipClaim CollectFunctionBody(TSqlRoutineBody node)
        => Collect(
            node,
            static _ => new Dictionary<string, int>(),
            TSqlStructuredGotoShapes.FunctionBody);

    /// <summary>
    /// Collects structured if/else rewrites only when every claimed section is a
    /// top-level choice of at most one result set and at least one section returns rows.
    /// </summary>
    public static TSqlForwardGotoSkipClaim CollectRowReturningIfElseSections(TSqlRoutineBody node)
    {
        // Function bodies have no loop-label map here, so any region tail makes the claim fail at
        // the loop check in the private Collect.
        var claim = Collect(
            node,
            static _ => new Dictionary<string, int>(),
            TSqlStructuredGotoShapes.IfElseSections);

        // The cheap emptiness test runs first; if any condition fails, the whole claim is dropped
        // rather than partly kept.
        return !claim.IsEmpty
            && EverySectionIsATopLevelChoiceOfOneResultSet(node, claim)
            && AnySectionReturnsRows(node.Statements, claim)
            ? claim
            : TSqlForwardGotoSkipClaim.None;
    }

    /// <summary>
    /// Claims nothing unless every <c>goto</c> in the statement tree resolves to a
    /// candidate label and every candidate has the expected number of jumps.
    /// </summary>
    public static TSqlForwardGotoSkipClaim Collect(IEnumerable<ISqlStatement> statements)
        => Collect(statements, claimTopLevel: true, static _ => new Dictionary<string, int>(), TSqlStructuredGotoShapes.ForwardSkips);

    /// <summary>
    /// Returns null when no shape was rewritten, so the caller can keep the original list
    /// untouched.
    /// </summary>
    public static List<ISqlStatement>? Rewrite(IEnumerable<ISqlStatement> source, TSqlForwardGotoSkipClaim claim, IDecorable instance)
    {
        // A null or empty claim means nothing was recognized, so there is nothing to rewrite.
        if (claim is null || claim.IsEmpty) return null;

        // Materialized once because the list is indexed and sliced several times below.
        var statements = source.ToList();

        // An exit section is tried first on the whole list; consumed is the count of statements
        // before it, and only those statements go on to the ordinary rewrite.
        if (TSqlGotoExitSectionShape.TryRewrite(statements, claim, instance, out var consumed) is { } exit)
        {
            // For example, with consumed = 3, statements 0 to 2 form the prefix and the exit
            // builder has replaced everything from index 3 on.
            var prefix = statements.GetRange(0, consumed);
            var result = RewriteList(prefix, claim, instance);

            // RewriteList returns null for an unchanged prefix, so the prefix is copied here
            // instead, still passing through Append so each statement gets its terminator.
            if (result is null)
            {
                result = new List<ISqlStatement>();
                Append(result, prefix, instance);
            }

            result.Add(exit);
            return result;
        }

        // No exit section matched, so the whole list goes through the per-index shape matching.
        return RewriteList(statements, claim, instance);
    }

    /// <summary>
    /// Walks the list once and tries the shapes at each index in a fixed order: a claimed
    /// fall-through section, then a claimed if/else section, then a plain forward-skip guard, then
    /// an unwrapped region-tail label. A matched shape consumes its whole range by moving i.
    /// Returns null if no shape was rewritten.
    /// </summary>
    private static List<ISqlStatement>? RewriteList(List<ISqlStatement> statements, TSqlForwardGotoSkipClaim claim, IDecorable instance)
    {
        var rewritten = new List<ISqlStatement>();
        var changed = false;
        // Maps a section's first index to its last index, for the claimed fall-through sections
        // that start in this list.
        var fallThroughSections = TSqlGotoFallThroughSectionShape.ReadClaimedSections(statements, claim);

        for (var i = 0; i < statements.Count; i++)
        {
            if (fallThroughSections.TryGetValue(i, out var sectionLastIndex)
                && TSqlGotoFallThroughSectionShape.TryRewrite(
                    statements,
                    i,
                    sectionLastIndex,
                    instance,
                    out var sectionLabel) is { } section)
            {
                rewritten.Add(section);
                Append(rewritten, sectionLabel.Statements, instance);
                // The loop's i++ then resumes at the statement after the section.
                i = sectionLastIndex;
                changed = true;

                continue;
            }

            // The section must be claimed as if/else and every statement in it must stay in place;
            // otherwise the statements fall through to the later checks.
            if (TSqlGotoIfElseSectionShape.TryRead(statements, i, out var ifElseSection)
                && claim.IsIfElseSection(ifElseSection.ThenLabelName)
                && TSqlGotoIfElseSectionShape.StaysInPlace(ifElseSection, instance))
            {
                // The built if/else replaces the whole range. A join label's wrapper is dropped,
                // but its statements are kept after the built statements.
                Append(rewritten, TSqlGotoIfElseSectionShape.Build(ifElseSection, instance), instance);

                if (ifElseSection.JoinSection is not null)
                {
                    Append(rewritten, ifElseSection.JoinSection.Statements, instance);
                }

                i = ifElseSection.LastIndex;
                changed = true;

                continue;
            }

            // The label must be a plain forward skip: claimed, and not used by any of the section
            // shapes, which are rewritten by their own builders.
            if (IsForwardSkipGuard(statements[i], out var guard, out var guarded, out var labelName)
                && claim.ContainsLabel(labelName)
                && !claim.IsIfElseSection(labelName)
                && !claim.IsExitSection(labelName)
                && !claim.IsFallThroughSection(labelName)
                && StaysInPlace(guarded, instance))
            {
                // The label is searched only among later siblings in this same list.
                if (TryFindLabel(statements, i, labelName, out var labelIndex)
                    && statements[labelIndex] is TSqlLabeledMultiStat label)
                {
                    // For example, a guard at i = 2 with its label at index 5 gives GetRange(3,
                    // 2), which is statements 3 and 4.
                    var skipped = statements.GetRange(i + 1, labelIndex - i - 1);

                    if (StaysInPlace(skipped, instance))
                    {
                        // The IF runs the skipped statements when the condition is false or NULL,
                        // and runs the guarded statements otherwise.
                        Append(rewritten, BuildNegatedGuard(guard, skipped, guarded, instance), instance);
                        // The label wrapper is dropped because no jump targets it any more, but
                        // its statements are kept in order.
                        Append(rewritten, label.Statements, instance);
                        // Moving i to the label index makes the loop continue after the label.
                        i = labelIndex;
                        changed = true;
                        continue;
                    }
                }
                else if (claim.IsRegionTail(labelName))
                {
                    // Region tail: the label is not in this list, so the rest of the list is guarded.
                    var rest = statements.GetRange(i + 1, statements.Count - i - 1);

                    // If something here would not stay in place, the guard is kept unchanged by
                    // the final append below.
                    if (StaysInPlace(rest, instance))
                    {
                        Append(rewritten, BuildNegatedGuard(guard, rest, guarded, instance), instance);
                        // Records the rewrite on the shared claim so that the tail label, which is
                        // a sibling of this region in an outer list, can be unwrapped when that
                        // list is rewritten later with the same claim.
                        claim.MarkRegionTailRewritten(labelName);

                        // The guarded IF now holds every remaining statement of the list, so
                        // nothing is left to append.
                        return rewritten;
                    }
                }
            }

            // The label is unwrapped only if its region's inner list was already rewritten with
            // this claim.
            if (IsRewrittenRegionTailLabel(statements[i], claim, out var regionLabel))
            {
                // The region tail's label no longer has a jump, so only its statements are kept.
                Append(rewritten, regionLabel.Statements, instance);
                changed = true;
            }
            else
            {
                Append(rewritten, statements[i], instance);
            }
        }

        // Returning null instead of an unchanged copy tells callers that nothing was rewritten.
        return changed ? rewritten : null;
    }

    /// <summary>
    /// Decorates the jumps to claimed labels and the claimed labels themselves with
    /// the issues that report their deletion.
    /// </summary>
    public static void MarkUnconsumedJumps(IEnumerable<ISqlStatement> statements, IReplacerEwiProcessorContext context, IEwiProcessor processor, TSqlForwardGotoSkipClaim claim)
    {
        // A null or empty claim adds no decorations.
        if (claim is null || claim.IsEmpty) return;

        // Only compound statements and their descendants are visited; a non-compound statement
        // directly in the list is not yielded.
        foreach (var node in SelfAndDescendants(statements))
        {
            // Every `goto` still present whose label is claimed gets the deleted-jump issue, and
            // so does every claimed label, regardless of which shape claimed it.
            if (node is SqlGoto { Label: not null } gotoStatement
                && claim.ContainsLabel(gotoStatement.Label.GetName(AnsiNameFormat.Normalized)))
            {
                processor.AddEwiDecoration(
                    gotoStatement,
                    context,
                    IssueName.GotoDeletedNoComplement);
            }
            else if (node is TSqlLabeledMultiStat { Label: { } label }
                && label.LabelName?.GetName(AnsiNameFormat.Normalized) is { } labelName
                && claim.ContainsLabel(labelName))
            {
                processor.AddEwiDecoration(
                    label, context, IssueName.GotoLabelDeletedNoComplement);
            }
        }
    }

    /// <summary>
    /// Both Append overloads pass each statement through EnsureSemicolon, so every statement the
    /// rewrite emits is terminated.
    /// </summary>
    private static void Append(List<ISqlStatement> rewritten, IEnumerable<ISqlStatement> statements, IDecorable instance)
    {
        foreach (var statement in statements) Append(rewritten, statement, instance);
    }

    private static void Append(List<ISqlStatement> rewritten, ISqlStatement statement, IDecorable instance)
    {
        rewritten.Add(TSqlStatementTermination.EnsureSemicolon(statement, instance));
    }

    /// <summary>
    /// True only for a labeled block whose name was marked by MarkRegionTailRewritten; on false,
    /// label stays null.
    /// </summary>
    private static bool IsRewrittenRegionTailLabel(
        ISqlStatement statement,
        TSqlForwardGotoSkipClaim claim,
        [NotNullWhen(true)] out TSqlLabeledMultiStat? label)
    {
        label = null;

        if (statement is not TSqlLabeledMultiStat candidate
            || candidate.Label?.LabelName?.GetName(AnsiNameFormat.Normalized) is not { } labelName
            || !claim.IsRegionTailRewritten(labelName))
        {
            return false;
        }

        label = candidate;
        return true;
    }

    /// <summary>
    /// Yields each compound statement followed by all of its descendants. Statements that do not
    /// implement ICompound are neither yielded nor searched.
    /// </summary>
    public static IEnumerable<IAst> SelfAndDescendants(IEnumerable<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            if (statement is not ICompound compound) continue;

            yield return compound;

            foreach (var node in compound.Descendants())
            {
                yield return node;
            }
        }
    }

    /// <summary>
    /// Gathers candidates in one pass over the tree and then validates them as a whole. Any failed
    /// check returns None, so a unit is either fully claimed or not claimed at all.
    /// </summary>
    private static TSqlForwardGotoSkipClaim Collect(
        IEnumerable<ISqlStatement> statements,
        bool claimTopLevel,
        Func<HashSet<string>, Dictionary<string, int>> loopLabels,
        TSqlStructuredGotoShapes shapes)
    {
        var state = new CollectState(shapes, statements);

        // Fills the shared state with candidate labels and their shape sets.
        CollectFromList(statements, claimTopLevel, state);

        var candidates = state.Candidates;

        if (candidates.Count == 0) return TSqlForwardGotoSkipClaim.None;

        // The callback receives the candidate names and returns the loop labels it recognizes;
        // only its keys are used below.
        var loops = loopLabels(candidates);

        // Values of TailRegions are the enclosing region labels; each one must be a loop label the
        // callback returned.
        if (state.TailRegions.Values.Any(region => !loops.ContainsKey(region)))
        {
            // Every region tail must belong to a recognized loop.
            return TSqlForwardGotoSkipClaim.None;
        }

        // Recounts jumps over the same statements and rejects the claim if any `goto` or non-loop
        // label is unexplained, or if a jump count does not fit its shape.
        if (!AllJumpsAccountedFor(statements, candidates, state.ExitSections, state.FallThroughSections, loops))
        {
            return TSqlForwardGotoSkipClaim.None;
        }

        var claimed = candidates;
        var regionTails = new HashSet<string>();

        // The keys are the tail labels, which are the labels the rewrite later treats as region
        // tails.
        foreach (var region in state.TailRegions.Keys)
        {
            regionTails.Add(region);
        }

        return new TSqlForwardGotoSkipClaim(claimed, regionTails, state.IfElseSections, state.ExitSections)
        {
            FallThroughSectionLabels = state.FallThroughSections,
            JumpedDeclarations = state.JumpedDeclarations
        };
    }

    /// <summary>
    /// Mutable state shared by every recursive call during one collection. The jump counts and
    /// variable names are computed over the whole root, not over the list currently being scanned.
    /// </summary>
    private sealed class CollectState
    {
        /// <summary>
        /// Kept so the lazy counts below can walk the whole unit from any recursion depth.
        /// </summary>
        private readonly IEnumerable<ISqlStatement> root;

        public CollectState(TSqlStructuredGotoShapes shapes, IEnumerable<ISqlStatement> root)
        {
            Shapes = shapes;
            this.root = root;
        }

        public TSqlStructuredGotoShapes Shapes { get; }

        public HashSet<string> Candidates { get; } = TSqlForwardGotoSkipClaim.NewSet();

        /// <summary>
        /// Maps a region-tail label to the label of the region that contains its guard;
        /// case-insensitive.
        /// </summary>
        public Dictionary<string, string> TailRegions { get; } = new(StringComparer.OrdinalIgnoreCase);

        public HashSet<string> IfElseSections { get; } = TSqlForwardGotoSkipClaim.NewSet();

        public HashSet<string> ExitSections { get; } = TSqlForwardGotoSkipClaim.NewSet();

        public HashSet<string> FallThroughSections { get; } = TSqlForwardGotoSkipClaim.NewSet();

        /// <summary>
        /// Declarations collected for claimed fall-through sections; they are passed on in the
        /// claim.
        /// </summary>
        public List<TSqlLocalVariableDeclare> JumpedDeclarations { get; } = new();

        // Computed lazily on first use.
        private Dictionary<string, int>? jumpsPerLabel;
        /// <summary>
        /// Both caches stay null until first use and are then filled only once; the tree is assumed
        /// not to change during collection.
        /// </summary>
        private HashSet<string>? variableNames;

        public IReadOnlyDictionary<string, int> JumpsPerLabel
            => jumpsPerLabel ??= CountJumpsPerLabel();

        public ISet<string> VariableNames
            => variableNames ??= CollectVariableNames();

        /// <summary>
        /// Bitwise test: every flag in shape must also be set in Shapes.
        /// </summary>
        public bool Offers(TSqlStructuredGotoShapes shape) => (Shapes & shape) == shape;

        /// <summary>
        /// How many SqlGotos in the unit name each label.
        /// </summary>
        private Dictionary<string, int> CountJumpsPerLabel()
        {
            var result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            foreach (var node in SelfAndDescendants(root))
            {
                if (node is SqlGoto jump && jump.Label is not null)
                {
                    var name = jump.Label.GetName(AnsiNameFormat.Normalized);
                    // GetValueOrDefault yields 0 for an unseen name, so the first `goto` L records
                    // 1 and a second records 2.
                    result[name] = result.GetValueOrDefault(name) + 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Every name in the unit that starts with <c>@</c>, i.e. names a variable or parameter.
        /// </summary>
        private HashSet<string> CollectVariableNames()
        {
            // Built with the claim's own set factory, so it compares names the same way as the
            // candidate sets do.
            var result = TSqlForwardGotoSkipClaim.NewSet();

            foreach (var node in SelfAndDescendants(root))
            {
                if (node is SqlName name)
                {
                    var spelling = name.GetName(AnsiNameFormat.Normalized); // or null for blanks
                    // Null spellings are skipped, and only names beginning with @ are kept.
                    if (spelling is not null && spelling.StartsWith('@')) result.Add(spelling);
                }
            }

            return result;
        }
    }

    /// <summary>
    /// A claimable list is scanned for shapes first. Every statement is then descended into whether
    /// or not the list itself was claimable.
    /// </summary>
    private static void CollectFromList(IEnumerable<ISqlStatement> statements, bool claimable, CollectState state)
    {
        // Materialized because the statements are enumerated twice.
        var list = statements.ToList();

        if (claimable)
        {
            CollectFromClaimableList(list, state);
        }

        foreach (var statement in list) DescendInto(statement, state);
    }

    /// <summary>
    /// Exit and fall-through sections are found first and put in sectionLabels, so the forward-skip
    /// and if/else scans cannot claim those same labels again.
    /// </summary>
    private static void CollectFromClaimableList(List<ISqlStatement> list, CollectState state)
    {
        var sectionLabels = TSqlForwardGotoSkipClaim.NewSet();

        // The exit-section finder sees the whole-unit jump counts and variable names; it yields at
        // most one exit-section label per list.
        if (state.Offers(TSqlStructuredGotoShapes.ExitSections)
            && TSqlGotoExitSectionShape.GetExitSectionLabelName(
                list,
                state.JumpsPerLabel,
                state.VariableNames) is { } exitSection)
        {
            state.Candidates.Add(exitSection);
            state.ExitSections.Add(exitSection);
            sectionLabels.Add(exitSection);
        }

        if (state.Offers(TSqlStructuredGotoShapes.FallThroughSections))
        {
            CollectFallThroughSections(list, state, sectionLabels);
        }

        // At each index a forward skip is tried first, then a region tail, then an if/else
        // section; the first match wins for that index.
        for (var index = 0; index < list.Count; index++)
        {
            if (state.Offers(TSqlStructuredGotoShapes.ForwardSkips))
            {
                if (GetForwardSkipLabelName(list, index) is { } name
                    && !sectionLabels.Contains(name))
                {
                    state.Candidates.Add(name);

                    // A guard already claimed as a forward skip is not also read as the start of
                    // an if/else section.
                    continue;
                }

                // This applies only when the statement at index is a labeled region directly
                // followed by its labeled tail.
                if (GetRegionTailSkipLabelName(list, index, out var regionName) is { } tailName
                    && regionName is not null)
                {
                    state.Candidates.Add(tailName);
                    state.TailRegions[tailName] = regionName;

                    continue;
                }
            }

            // Neither the then label nor an existing join label may already belong to an exit or
            // fall-through section.
            if (state.Offers(TSqlStructuredGotoShapes.IfElseSections)
                && TSqlGotoIfElseSectionShape.TryRead(list, index, out var ifElseSection)
                && !sectionLabels.Contains(ifElseSection.ThenLabelName)
                && (ifElseSection.JoinLabelName is null || !sectionLabels.Contains(ifElseSection.JoinLabelName))
                && TSqlGotoIfElseSectionShape.IsGuardable(ifElseSection))
            {
                state.Candidates.Add(ifElseSection.ThenLabelName);
                state.IfElseSections.Add(ifElseSection.ThenLabelName);

                if (ifElseSection.JoinLabelName is not null)
                {
                    state.Candidates.Add(ifElseSection.JoinLabelName);
                }

                // Skipping to the section's last index keeps its inner statements from being read
                // as separate shapes.
                index = ifElseSection.LastIndex;
            }
        }
    }

    /// <summary>
    /// A fall-through section can only start at a labeled statement.
    /// </summary>
    private static void CollectFallThroughSections(
        List<ISqlStatement> list,
        CollectState state,
        HashSet<string> sectionLabels)
    {
        for (var index = 0; index < list.Count; index++)
        {
            if (list[index] is not TSqlLabeledMultiStat
                || TSqlGotoFallThroughSectionShape.GetFallThroughSectionLabelName(
                    list,
                    index,
                    state.JumpsPerLabel,
                    state.VariableNames) is not { } sectionLabel)
            {
                continue;
            }

            // HashSet.Add returns false for a label already taken, whether by the exit section or
            // by an earlier fall-through section, so no label is claimed twice.
            if (!sectionLabels.Add(sectionLabel)) continue;

            state.Candidates.Add(sectionLabel);
            state.FallThroughSections.Add(sectionLabel);
            // The declarations are taken only when the section is newly claimed.
            state.JumpedDeclarations.AddRange(
                TSqlGotoFallThroughSectionShape.GetJumpedDeclarations(list, index));
        }
    }

    /// <summary>
    /// Only plain blocks and labeled blocks open claimable lists. IF branches, WHILE bodies and
    /// TRY/CATCH lists are searched only for claimable lists nested inside them.
    /// </summary>
    private static void DescendInto(ISqlStatement statement, CollectState state)
    {
        if (GetStatement(statement) is SqlCompoundStat block)
        {
            CollectFromList(block.Statements, claimable: true, state);
        }
        else if (GetStatement(statement) is TSqlLabeledMultiStat labeled)
        {
            CollectFromList(labeled.Statements, claimable: true, state);
        }
        else if (GetStatement(statement) is SqlBaseIf conditional)
        {
            CollectFromList(conditional.Statements, claimable: false, state);

            foreach (var elseIf in conditional.ElseIf)
            {
                CollectFromList(elseIf.Statements, claimable: false, state);
            }

            if (conditional.Else is { HasValue: true } elseClause)
            {
                CollectFromList(elseClause.Value.Statements, claimable: false, state);
            }
        }
        else if (GetStatement(statement) is SqlWhile { Body: { } loopBody })
        {
            CollectFromList(loopBody.Statements, claimable: false, state);
        }
        else if (GetStatement(statement) is TSqlTryCatchStatement tryCatch)
        {
            if (tryCatch.TryStatement is not null) CollectFromList(tryCatch.TryStatement, claimable: false, state);
            if (tryCatch.CatchStatement is not null) CollectFromList(tryCatch.CatchStatement, claimable: false, state);
        }
    }

    /// <summary>
    /// The label this statement's forward-skip guard targets, or <c>null</c> when the
    /// statement is not a conforming guard: the guarded statements and every statement
    /// between the guard and the label must be guardable, and the label must follow the guard.
    /// </summary>
    private static string? GetForwardSkipLabelName(IReadOnlyList<ISqlStatement> statements, int index)
    {
        if (!IsForwardSkipGuard(
                statements[index],
                out _,
                out var guarded,
                out var labelName))
        {
            return null;
        }

        // Guarded statements are checked from index 0, so the whole list must be guardable.
        if (!AllGuardable(guarded, 0)) return null;

        // The label must be a later sibling in the same list; a backward or nested label does not
        // match.
        if (!TryFindLabel(statements, index, labelName, out var labelIndex)) return null;

        // For example, a guard at index 1 with its label at index 4 requires statements 2 and 3 to
        // be guardable.
        for (var i = index + 1; i < labelIndex; i++)
        {
            if (!IsGuardable(statements[i])) return null;
        }

        return labelName;
    }

    /// <summary>
    /// The forward-skip shape inside a labeled block that is immediately followed by the
    /// labeled block whose label the guard names. Conforming means: the guarded statements
    /// and every statement after the guard in the region are guardable.
    /// </summary>
    private static string? GetRegionTailSkipLabelName(
        IReadOnlyList<ISqlStatement> statements,
        int index,
        out string? regionName)
    {
        // Set only on success; every failure path leaves it null.
        regionName = null;

        // For example, for [A: {s1; if c goto B; s2}, B: {...}] at the index of A, the tail label
        // is B.
        if (statements[index] is not TSqlLabeledMultiStat region
            || region.Label?.LabelName?.GetName(AnsiNameFormat.Normalized) is not { } regionLabel
            || index + 1 >= statements.Count
            || statements[index + 1] is not TSqlLabeledMultiStat regionTail
            || regionTail.Label?.LabelName?.GetName(AnsiNameFormat.Normalized) is not { } tailLabel)
        {
            return null;
        }

        var regionStatements = region.Statements.ToList();

        // The first guard in the region that targets the tail, and whose following statements are
        // all guardable, wins. With that example the result is B and regionName is A.
        for (var guardIndex = 0; guardIndex < regionStatements.Count; guardIndex++)
        {
            if (!IsForwardSkipGuard(
                    regionStatements[guardIndex],
                    out _,
                    out var guarded,
                    out var labelName)
                || !string.Equals(labelName, tailLabel, StringComparison.OrdinalIgnoreCase)
                || !AllGuardable(guarded, 0)
                || !AllGuardable(regionStatements, guardIndex + 1))
            {
                continue;
            }

            regionName = regionLabel;
            return tailLabel;
        }

        return null;
    }

    /// <summary>
    /// True for an empty list and whenever fromIndex is at or past the end.
    /// </summary>
    private static bool AllGuardable(IReadOnlyList<ISqlStatement> statements, int fromIndex)
    {
        for (var i = fromIndex; i < statements.Count; i++)
        {
            if (!IsGuardable(statements[i])) return false;
        }

        return true;
    }

    /// <summary>
    /// Recognizes <c>if (COND) { guarded-statements...; goto labelName }</c> with no
    /// <c>ELSE</c>/<c>ELSE IF</c>, looking through a single unlabeled block. On success,
    /// <paramref name="guarded"/> is the guard's statement list without the final goto.
    /// </summary>
    public static bool IsForwardSkipGuard(ISqlStatement statement, [NotNullWhen(true)] out SqlBaseIf? guard, out List<ISqlStatement> guarded, out string labelName)
    {
        // These defaults are what callers see when the method returns false.
        labelName = string.Empty;
        guard = null;
        guarded = new List<ISqlStatement>();

        // An IF with an ELSE or ELSE IF branch is not a skip guard.
        if (GetStatement(statement) is not SqlBaseIf conditional
            || conditional.Else.HasValue
            || conditional.ElseIf.Count > 0)
        {
            return false;
        }

        var statements = conditional.Statements.ToList();

        // A single block without exception handler or end label is looked through.
        if (statements.Count == 1
            && GetStatement(statements[0]) is SqlCompoundStat
            {
                Exception.HasValue: false,
                EndLabelName.HasValue: false
            } blankWrapper)
        {
            // The block's own statements are used in place of the block, so `if c begin ...; goto
            // L end` matches too.
            statements = blankWrapper.Statements.ToList();
        }

        // An empty body has no final `goto`, so it cannot be a guard.
        if (statements.Count == 0) return false;

        // The last statement must be a goto with a label.
        if (GetStatement(statements[statements.Count - 1]) is not SqlGoto { Label: not null } jump) return false;

        guard = conditional;
        // For example, a body of [a, b, goto L] gives guarded = [a, b] and labelName = L.
        guarded = statements.GetRange(0, statements.Count - 1);
        labelName = jump.Label.GetName(AnsiNameFormat.Normalized);

        return true;
    }

    /// <summary>
    /// Finds the labeled statement carrying the named label, scanning forward only from
    /// the statement after <paramref name="afterIndex"/>. On failure,
    /// <paramref name="labelIndex"/> is -1.
    /// </summary>
    public static bool TryFindLabel(
        IReadOnlyList<ISqlStatement> statements,
        int afterIndex,
        string labelName,
        out int labelIndex)
    {
        // The scan starts after afterIndex, so the statement at afterIndex and every earlier
        // statement are never matched.
        labelIndex = afterIndex + 1;

        while (labelIndex < statements.Count)
        {
            // Only direct children of the list are inspected; a label nested inside a block is not
            // found.
            if (statements[labelIndex] is TSqlLabeledMultiStat label
                && TSqlForwardGotoSkipClaim.SameSpelling(label.Label?.LabelName?.GetName(AnsiNameFormat.Normalized), labelName))
            {
                return true;
            }

            labelIndex++;
        }

        // Failure is reported as -1 rather than as the scan's end position.
        labelIndex = -1;

        return false;
    }

    /// <summary>
    /// Every statement, and every statement nested inside it, must have been converted
    /// to something executable; an empty query anywhere disqualifies the rewrite.
    /// </summary>
    public static bool StaysInPlace(IReadOnlyList<ISqlStatement> converted, IDecorable instance)
    {
        // An empty list passes, so an empty skipped range still stays in place.
        foreach (var statement in converted)
        {
            foreach (var node in SelfAndNestedStatements(statement))
            {
                // The wrapper and the unwrapped statement are both tested, so an empty query
                // hidden inside a termination wrapper is still caught.
                if (node is SfEmptyQuery || GetStatement(node) is SfEmptyQuery)
                {
                    return false;
                }

                // Each node is checked alone, so any single non-executable nested statement
                // rejects the whole list.
                if (!EmptyBranchGuard.HasExecutableStatement(new[] { node }, instance))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Unlike SelfAndDescendants, this yields the statement even when it is not compound, and it
    /// yields only statement descendants.
    /// </summary>
    private static IEnumerable<ISqlStatement> SelfAndNestedStatements(ISqlStatement statement)
    {
        yield return statement;

        if (statement is not ICompound compound) yield break;

        foreach (var node in compound.Descendants())
        {
            if (node is ISqlStatement nested) yield return nested;
        }
    }

    /// <summary>Anything in the guarded tail that is not a plain executable statement (no labels,
    /// declarations or bare GOTOs anywhere in its subtree) is disqualifying: the guard
    /// could not move all of it.</summary>
    public static bool IsGuardable(ISqlStatement statement)
    {
        // The direct test uses the unwrapped statement; the subtree test below uses the statement
        // as passed.
        var statementValue = GetStatement(statement);

        if (statementValue is SqlGoto or TSqlLabeledMultiStat or SqlDeclareStatement or ISqlDeclarationItem)
            return false;

        return statement is not ICompound compound
            || !compound.Descendants().Any(child =>
                child is SqlGoto or TSqlLabeledMultiStat or SqlDeclareStatement or ISqlDeclarationItem);
    }

    /// <summary>
    /// Every <c>SqlGoto</c> and every non-loop label must name a candidate or loop label.
    /// Exit sections need at least two jumps, fall-through sections at least one, and
    /// every other candidate exactly one.
    /// </summary>
    private static bool AllJumpsAccountedFor(
        IEnumerable<ISqlStatement> statements,
        HashSet<string> candidates,
        HashSet<string> exitSections,
        HashSet<string> fallThroughSections,
        Dictionary<string, int> loops)
    {
        // The counts are taken again here, over the statements that were passed in.
        var jumpsPerLabel = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var node in SelfAndDescendants(statements))
        {
            if (node is SqlGoto jump)
            {
                var name = jump.Label?.GetName(AnsiNameFormat.Normalized);

                // A `goto` with no label, or one naming neither a candidate nor a loop label,
                // rejects the whole claim.
                if (name is null || (!candidates.Contains(name) && !loops.ContainsKey(name)))
                {
                    return false;
                }

                jumpsPerLabel[name] = jumpsPerLabel.GetValueOrDefault(name) + 1;

                continue;
            }

            // Loop labels are skipped; every other label must be a candidate or a key of loops.
            if (node is TSqlLabeledMultiStat labelContainer
                && !TSqlDecorations.IsLoopLabel(labelContainer))
            {
                var name = labelContainer.Label?.LabelName?.GetName(AnsiNameFormat.Normalized);

                if (name is null || (!candidates.Contains(name) && !loops.ContainsKey(name)))
                {
                    return false;
                }
            }
        }

        // For example, an exit section reached by one `goto` fails because it needs two. A plain
        // skip label reached twice, or never, also fails because it needs exactly one.
        return candidates.All(label =>
        {
            var jumps = jumpsPerLabel.GetValueOrDefault(label);

            return exitSections.Contains(label)
                ? jumps >= 2
                : fallThroughSections.Contains(label)
                    ? jumps >= 1
                    : jumps == 1;
        });
    }

    /// <summary>
    /// Builds <c>IF (NOT COALESCE(COND, FALSE)) THEN skipped... ELSE guarded... END IF</c>;
    /// the else branch is left out when there are no guarded statements.
    /// </summary>
    private static ISqlStatement BuildNegatedGuard(SqlBaseIf guard, List<ISqlStatement> skipped, List<ISqlStatement> guarded, IDecorable instance)
    {
        // The original condition expression is placed inside the COALESCE as it is.
        var condition = guard.ConditionalExpression;

        // COALESCE(COND, FALSE) makes a NULL condition count as false. With COND NULL, the T-SQL
        // jump is not taken, and NOT FALSE runs the skipped statements, which matches that.
        var pinned = Sql.FunctionExpr(
            Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(
                Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(new SqlArgumentBase[]
                {
                    Sql.Argument(condition),
                    Sql.Argument(Sql.LiteralExpr(false))
                })));

        // The skipped statements form the THEN branch. EnsureNonEmpty receives them before
        // termination, so an empty skipped range is passed through it too.
        return TSql.Stat(Sf.IfStatement(
            Sql.Not(pinned),
            Zenletia.Common.AST.Sequence.Create(TerminateAll(EmptyBranchGuard.EnsureNonEmpty(skipped, instance), instance)),
            null,
            BuildElse(guarded, instance)), true);
    }

    /// <summary>
    /// With no guarded statements there is no ELSE, which leaves only `IF NOT ... THEN skipped END
    /// IF`.
    /// </summary>
    private static SqlElse? BuildElse(List<ISqlStatement> guarded, IDecorable instance)
    {
        return guarded.Count == 0
            ? null
            : Sql.Else(Zenletia.Common.AST.Sequence.Create(TerminateAll(guarded, instance)));
    }

    public static ISqlStatement[] TerminateAll(IEnumerable<ISqlStatement> statements, IDecorable instance)
        => statements.Select(statement => TSqlStatementTermination.EnsureSemicolon(statement, instance)).ToArray();

    /// <summary>
    /// The statement inside a statement-with-termination wrapper, or the statement itself.
    /// </summary>
    public static ISqlStatement GetStatement(ISqlStatement statement)
        => statement is ISqlStatementWithTermination marker ? marker.GetStatement() : statement;

    /// <summary>
    /// Walks the routine's direct statements and counts result-set queries per claimed if/else
    /// section. It fails if any branch has more than one, or if a claimed section is not found at
    /// this level.
    /// </summary>
    private static bool EverySectionIsATopLevelChoiceOfOneResultSet(
        TSqlRoutineBody node,
        TSqlForwardGotoSkipClaim claim)
    {
        // A body with no statements is treated as an empty list.
        var statements = (TSqlRoutineBodyHelper.GetStatements(node) ?? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty).ToList();
        var selectedSections = TSqlForwardGotoSkipClaim.NewSet();

        for (var index = 0; index < statements.Count; index++)
        {
            if (!TSqlGotoIfElseSectionShape.TryRead(statements, index, out var section)
                || !claim.IsIfElseSection(section.ThenLabelName))
            {
                continue;
            }

            // The guarded statements and the THEN section form one branch, and the ELSE statements
            // form the other; each may produce at most one result set.
            if (CountResultSetQueries([.. section.Guarded, .. section.ThenSection.Statements]) > 1
                || CountResultSetQueries(section.ElseStatements) > 1)
            {
                return false;
            }

            selectedSections.Add(section.ThenLabelName);
            // Skipping past the section keeps its inner statements from being read as another
            // section start.
            index = section.LastIndex;
        }

        // A claimed if/else label that was not reached in this top-level scan, such as one nested
        // deeper, fails the check.
        return claim.IfElseSectionLabels.All(selectedSections.Contains);
    }

    private static bool AnySectionReturnsRows(
        IEnumerable<ISqlStatement> statements,
        TSqlForwardGotoSkipClaim claim)
    {
        // Looks at every labeled block with a claimed name, not only if/else sections, and
        // succeeds on the first one containing a result-set query.
        return SelfAndDescendants(statements)
            .OfType<TSqlLabeledMultiStat>()
            .Where(labeled => claim.ContainsLabel(labeled.Label?.LabelName?.GetName(AnsiNameFormat.Normalized)))
            .Any(labeled => CountResultSetQueries(labeled.Statements) > 0);
    }

    /// <summary>
    /// Counts only what SelfAndDescendants yields, meaning compound statements and their
    /// descendants.
    /// </summary>
    private static int CountResultSetQueries(IEnumerable<ISqlStatement> statements)
        => SelfAndDescendants(statements).Count(IsResultSetQuery);

    /// <summary>
    /// The node must wrap a set query, and the helper then decides whether that query returns a
    /// result set.
    /// </summary>
    private static bool IsResultSetQuery(IAst node)
        => node is TSqlStat { Stat: ISqlSetQuery query }
           && TSqlResultSetQueryHelper.IsResultSetQuery(query);

    /// <summary>
    /// Shorthand for the shared emitter instances that BuildNegatedGuard and BuildElse use to build
    /// nodes.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    private static TSqlEmit TSql => TSqlEmit.Instance;
}
