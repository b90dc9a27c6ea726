/*
 * Tags each read of the @@CURSOR_ROWS global in a Transact routine body with the value it can be
 * shown to hold, and marks the OPEN statements those tagged reads depend on. A first scan collects
 * cursor declarations by name and gives up when the body has GOTO or labels, or never reads
 * @@CURSOR_ROWS. A walker then runs through the statements in order, carrying which named cursor
 * was last opened as a CursorState. IF branches are merged, and WHILE loops use a memoized Summary
 * of what their body may leave behind. Each read is tagged from the class of the tracked cursor's
 * declarations. After the walk, each OPEN of a cursor with a CountAtOpen read is marked.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Analyzes routine bodies for Transact cursor row counts consumed through
/// @@CURSOR_ROWS.
/// </summary>
public static class TSqlCursorRowsAnalyzer
{
    private const string CursorRowsGlobalVariable = "@@CURSOR_ROWS";
    private const string VariablePrefix = "@";
    /// <summary>
    /// Every dictionary, set and merge here keys and compares cursor names through this comparer,
    /// so two spellings it treats as equal count as one cursor.
    /// </summary>
    private static readonly IdentifierNameComparer TransactNames = IdentifierNameComparerFactory.Create("Transact", null);

    /// <summary>
    /// Only checks the name text, ignoring case; DecorateReads separately checks whether the read
    /// is the session global.
    /// </summary>
    public static bool IsCursorRows(TSqlAtNameExpr node)
    {
        return node.GetName().Equals(CursorRowsGlobalVariable, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Does nothing when TryScan fails. The walk starts from Unknown, so reads before any OPEN stay
    /// untagged. MarkCapturedOpens must follow the walk, because countedCursors fills only while
    /// walking.
    /// </summary>
    public static void Analyze(TSqlRoutineBody body, TSqlPreProcessContext ctx)
    {
        if (!TryScan(body, out var declarations))
        {
            return;
        }

        var walker = new CursorStateWalker(declarations, ctx);
        walker.ProcessList(body.Statements, CursorState.Unknown);
        walker.MarkCapturedOpens();
    }

    private static bool TryScan(
        TSqlRoutineBody body,
        out Dictionary<string, List<SqlCursorDeclare>> declarations)
    {
        var found = false;
        declarations = new Dictionary<string, List<SqlCursorDeclare>>(TransactNames);

        foreach (var node in body.Descendants())
        {
            if (node is SqlGoto or SqlLabeledStat or TSqlLabeledMultiStat)
            {
                return false;
            }

            if (node is TSqlAtNameExpr atName && IsCursorRows(atName))
            {
                found = true;
            }

            if (node is SqlCursorDeclare declaration)
            {
                var name = GetCursorName(declaration.CursorName);
                if (!string.IsNullOrEmpty(name))
                {
                    if (!declarations.TryGetValue(name, out var value))
                    {
                        value = [];
                        declarations[name] = value;
                    }

                    value.Add(declaration);
                }
            }
        }

        return found;
    }

    private static TSqlCursorRowsValue ClassifyDeclaration(SqlCursorDeclare declaration)
    {
        if (!declaration.CursorProperties.HasValue ||
            declaration.UpdatabilityClause.HasValue)
        {
            return TSqlCursorRowsValue.Unproven;
        }

        var property = declaration.CursorProperties.Value;
        var insensitive = false;
        if (property.Sensitivity.HasValue &&
            property.Sensitivity.Value is not SqlInsensitiveCursor)
        {
            return TSqlCursorRowsValue.Unproven;
        }

        insensitive = property.Sensitivity.HasValue;
        var explicitScrollability = property.Scrollability.HasValue;
        var hasForwardOnly = false;
        var hasScroll = false;
        // An insensitive sensitivity on its own already turns on the at-open count.
        var countAtOpen = insensitive;
        var keyset = false;

        // LOCAL is ignored; every other option either sets one flag or ends the classification.
        foreach (var option in property.CursorOptions)
        {
            if (option is TSqlCursorLocal)
            {
                continue;
            }

            if (option is TSqlCursorForwardScroll forwardScroll)
            {
                hasForwardOnly |= forwardScroll.Forward_Only.HasValue;
                explicitScrollability |= forwardScroll.Scroll.HasValue;
                continue;
            }

            if (option is TSqlCursorDynamism dynamism)
            {
                // Static or Keyset turns on the count, Fast_Forward sets the keyset flag instead,
                // and any other dynamism is Unproven.
                if (dynamism.Static.HasValue || dynamism.Keyset.HasValue)
                {
                    countAtOpen = true;
                }
                else if (dynamism.Fast_Forward.HasValue)
                {
                    keyset = true;
                }
                else
                {
                    return TSqlCursorRowsValue.Unproven;
                }

                continue;
            }

            if (option is TSqlCursorReadOnly)
            {
                hasScroll = true;
                continue;
            }

            return TSqlCursorRowsValue.Unproven;
        }

        // Example: insensitive with Static gives countAtOpen true and keyset false, so
        // CountAtOpen. Insensitive with Fast_Forward sets keyset, falls through, and ends Unproven
        // because countAtOpen is true.
        if (countAtOpen && !keyset)
        {
            return TSqlCursorRowsValue.CountAtOpen;
        }

        // Example: Fast_Forward alone gives MinusOne, and so does Forward_Only together with the
        // read-only option. Adding Scroll, or a Scrollability property, makes either case
        // Unproven.
        if (!countAtOpen && !explicitScrollability && (keyset || hasForwardOnly && hasScroll))
        {
            return TSqlCursorRowsValue.MinusOne;
        }

        return TSqlCursorRowsValue.Unproven;
    }

    /// <summary>
    /// An OPEN that is GLOBAL, unnamed, or names something starting with @ cannot be tied to a
    /// declaration, so it gives Unknown. Any other OPEN makes its name the tracked cursor.
    /// </summary>
    private static CursorState OpenedState(TSqlOpen open)
    {
        var name = open.CursorName.GetName();
        if (open.Global.HasValue ||
            string.IsNullOrEmpty(name) ||
            name.StartsWith(VariablePrefix, StringComparison.OrdinalIgnoreCase))
        {
            return CursorState.Unknown;
        }

        return CursorState.Known(name);
    }

    private static string GetCursorName(SqlName? name)
    {
        return name?.GetName() ?? string.Empty;
    }

    private static bool HasCursorEvent(Compound statement)
    {
        return statement.DescendentCompounds()
            .Prepend(statement)
            .Any(node => node is TSqlOpen or TSqlClose or TSqlDeallocate or SqlExecute);
    }

    /// <summary>
    /// Strips one TSqlStat wrapper so the type patterns below see the inner statement.
    /// </summary>
    private static ISqlStatement Unwrap(ISqlStatement statement)
    {
        return statement is TSqlStat readStatement ? readStatement.Stat : statement;
    }

    /// <summary>
    /// The tracked cursor at one point in the walk. A Name means that cursor was the last one
    /// opened. Unknown means no cursor can be assumed. None means no path has reached this point
    /// yet, and it acts as the neutral element of Merge.
    /// </summary>
    private readonly record struct CursorState(string? Name, bool IsNone)
    {
        public static CursorState Unknown => new(null, false);
        public static CursorState None => new(null, true);
        public static CursorState Known(string name) => new(name, false);
        public bool IsKnown => Name != null;

        /// <summary>
        /// Joins two paths. None yields the other side, and two Known states stay only when the
        /// comparer deems their names equal. Example: Known c1 merged with Known c1 stays c1, while
        /// Known c1 merged with Known c2 becomes Unknown.
        /// </summary>
        public CursorState Merge(CursorState other)
        {
            if (IsNone)
            {
                return other;
            }

            if (other.IsNone)
            {
                return this;
            }

            return IsKnown && other.IsKnown &&
                TransactNames.Equals(Name, other.Name)
                    ? this
                    : Unknown;
        }
    }

    /// <summary>
    /// The effect of a statement list on the tracked cursor. PassesInput says whether some path
    /// leaves the incoming state untouched. Leaves merges the states set along the paths that do
    /// change it.
    /// </summary>
    private readonly record struct Summary(bool PassesInput, CursorState Leaves)
    {
        public static Summary Identity => new(true, CursorState.None);
        public static Summary Sets(CursorState state) => new(false, state);

        /// <summary>
        /// Sequencing: a next step that always overwrites wins outright; otherwise this step's
        /// state is merged with whatever next may set. Example: Sets(Known c) then Identity gives
        /// PassesInput false and Leaves Known c, because merging with None is a no-op.
        /// </summary>
        public Summary Then(Summary next)
        {
            if (!next.PassesInput)
            {
                return next;
            }

            return new Summary(PassesInput, Leaves.Merge(next.Leaves));
        }

        /// <summary>
        /// Branch choice: the input passes if either branch lets it through, and the states left
        /// behind are merged.
        /// </summary>
        public Summary Or(Summary other)
        {
            return new Summary(PassesInput || other.PassesInput,
                Leaves.Merge(other.Leaves));
        }
    }

    /// <summary>
    /// Carries the CursorState forward through the statements in execution order and tags reads. It
    /// also records each OPEN of a named cursor and which cursors had CountAtOpen reads.
    /// </summary>
    private sealed class CursorStateWalker(
        Dictionary<string, List<SqlCursorDeclare>> declarations,
        TSqlPreProcessContext ctx)
    {
        private readonly record struct IfBranch(
            Compound? Condition,
            IEnumerable<ISqlStatement> Statements);

        private readonly TSqlPreProcessContext ctx = ctx;
        private readonly Dictionary<string, List<SqlCursorDeclare>> declarations = declarations;
        private readonly Dictionary<string, List<TSqlOpen>> opens =
            new(TransactNames);
        private readonly HashSet<string> countedCursors = new(TransactNames);
        /// <summary>
        /// Keyed by loop node, so a nested loop reached both from its outer loop's summary and from
        /// its own visit is summarized only once.
        /// </summary>
        private readonly Dictionary<SqlWhile, Summary> loopSummaries = [];

        public CursorState ProcessList(
            IEnumerable<ISqlStatement> statements,
            CursorState state)
        {
            foreach (var statement in statements)
            {
                state = Process(statement, state);
            }

            return state;
        }

        /// <summary>
        /// Marks every recorded OPEN of each counted cursor so the count is taken at that OPEN.
        /// Counted cursors that were never opened by name are skipped.
        /// </summary>
        public void MarkCapturedOpens()
        {
            foreach (var name in countedCursors)
            {
                if (!opens.TryGetValue(name, out var values))
                {
                    continue;
                }

                foreach (var open in values)
                {
                    TSqlDecorations.MarkCursorRowsCapturedAtOpen(open,
                        ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Returns the state after the statement. A block with an exception part, any unrecognized
        /// statement, and a compound containing a cursor event all reset the state to Unknown. Only
        /// a compound without such events is tagged with the current state and passes it on.
        /// </summary>
        private CursorState Process(ISqlStatement statement, CursorState state)
        {
            statement = Unwrap(statement);
            switch (statement)
            {
                case TSqlOpen open:
                    var opened = OpenedState(open);
                    var openName = opened.Name;
                    if (openName != null)
                    {
                        RecordOpen(openName, open);
                    }

                    return opened;

                case TSqlClose or TSqlDeallocate:
                    return CursorState.Unknown;

                // A block without an Exception part is entered inline, and the state flows
                // straight through its statements.
                case SqlCompoundStat { Exception.HasValue: false } guarded:
                    return ProcessList(guarded.Statements, state);

                case SqlBaseIf ifStatement:
                    return ProcessIf(ifStatement, state);

                case SqlWhile loop when loop.Body is not null:
                    return ProcessWhile(loop, state);

                case Compound leaf when HasCursorEvent(leaf):
                    return CursorState.Unknown;

                case Compound readNode:
                    DecorateReads(readNode, state);
                    return state;

                default:
                    return CursorState.Unknown;
            }
        }

        /// <summary>
        /// Yields the IF, each ELSE IF, and the ELSE. When there is no ELSE, an empty branch stands
        /// for the fall-through path, so the incoming state also takes part in the merge.
        /// </summary>
        private static IEnumerable<IfBranch> IfBranches(SqlBaseIf ifStatement)
        {
            yield return new IfBranch(ifStatement.ConditionalExpression,
                ifStatement.Statements);
            foreach (var alternative in ifStatement.ElseIf)
            {
                yield return new IfBranch(alternative.ConditionalExpression,
                    alternative.Statements);
            }

            if (ifStatement.Else.HasValue)
            {
                yield return new IfBranch(null, ifStatement.Else.Value.Statements);
            }
            else
            {
                yield return new IfBranch(null, []);
            }
        }

        /// <summary>
        /// Every condition is tagged with the incoming state, and the branch end states are merged.
        /// Example: with incoming Unknown, a branch opening c1 merged with the implicit empty ELSE
        /// gives Unknown.
        /// </summary>
        private CursorState ProcessIf(SqlBaseIf ifStatement, CursorState state)
        {
            CursorState? result = null;
            foreach (var branch in IfBranches(ifStatement))
            {
                if (branch.Condition is { } condition)
                {
                    DecorateReads(condition, state);
                }

                var branchResult = ProcessList(branch.Statements, state);
                result = result is { } existing
                    ? existing.Merge(branchResult)
                    : branchResult;
            }

            return result ?? state;
        }

        /// <summary>
        /// The entry state is the incoming state merged with whatever the body may leave, so tags
        /// hold on every iteration. Example: incoming Known c with a body that never opens gives
        /// None leftovers and stays Known c. The body's final state is dropped, and the loop
        /// returns its entry state.
        /// </summary>
        private CursorState ProcessWhile(SqlWhile loop, CursorState state)
        {
            var summary = SummarizeLoopBody(loop);
            var inner = state.Merge(summary.Leaves);
            DecorateReads(loop.Condition, inner);
            ProcessList(loop.Body.Statements, inner);
            return inner;
        }

        /// <summary>
        /// If the body can set a cursor and also contains a flow interruption, a jump could leave
        /// partway through, so the summary widens to always setting Unknown.
        /// </summary>
        private Summary SummarizeLoopBody(SqlWhile loop)
        {
            if (loopSummaries.TryGetValue(loop, out var memoized))
            {
                return memoized;
            }

            var summary = SummarizeList(loop.Body.Statements);
            if (!summary.Leaves.IsNone &&
                loop.Body.Descendants().Any(
                    node => node is SqlFlowInterruptionStatement))
            {
                summary = Summary.Sets(CursorState.Unknown);
            }

            loopSummaries[loop] = summary;
            return summary;
        }

        private Summary SummarizeList(
            IEnumerable<ISqlStatement> statements)
        {
            var result = Summary.Identity;
            foreach (var statement in statements)
            {
                result = result.Then(Summarize(statement));
            }

            return result;
        }

        private Summary Summarize(ISqlStatement statement)
        {
            statement = Unwrap(statement);
            switch (statement)
            {
                case TSqlOpen open:
                    return Summary.Sets(OpenedState(open));

                case TSqlClose or TSqlDeallocate:
                    return Summary.Sets(CursorState.Unknown);

                case SqlCompoundStat { Exception.HasValue: false } guarded:
                    return SummarizeList(guarded.Statements);

                case SqlBaseIf ifStatement:
                    Summary? branchResult = null;
                    foreach (var branch in IfBranches(ifStatement))
                    {
                        var candidate = SummarizeList(branch.Statements);
                        branchResult = branchResult is { } existing
                            ? existing.Or(candidate)
                            : candidate;
                    }

                    return branchResult ?? Summary.Identity;

                case SqlWhile loop when loop.Body is not null:
                    // A nested loop may run zero times, so the input always passes and only the
                    // body's leftovers are added.
                    return new Summary(true, SummarizeLoopBody(loop).Leaves);

                case Compound leaf when HasCursorEvent(leaf):
                    return Summary.Sets(CursorState.Unknown);

                // A compound with no cursor event leaves the state unchanged.
                case Compound when true:
                    return Summary.Identity;

                default:
                    return Summary.Sets(CursorState.Unknown);
            }
        }

        private void RecordOpen(string name, TSqlOpen open)
        {
            if (!opens.TryGetValue(name, out var values))
            {
                values = [];
                opens[name] = values;
            }

            values.Add(open);
        }

        private void DecorateReads(Compound node, CursorState state)
        {
            if (node is null || state.Name is not { } cursorName)
            {
                return;
            }

            var value = Classify(cursorName);
            if (value == TSqlCursorRowsValue.Unproven)
            {
                return;
            }

            // Uses an explicit stack instead of recursion, and the children of a tagged read are
            // not visited.
            var stack = new Stack<Compound>();
            stack.Push(node);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                if (current is SqlCursorDeclare or TSqlSetCursor
                    or SqlDynamicSqlBlockExpr)
                {
                    continue;
                }

                if (current is TSqlAtNameExpr atName &&
                    IsCursorRows(atName) &&
                    TSqlSystemVariableUtils.IsSessionGlobal(atName, ctx))
                {
                    TSqlDecorations.SetCursorRowsValue(atName, ctx.ItemInstance,
                        value);
                    if (value == TSqlCursorRowsValue.CountAtOpen)
                    {
                        countedCursors.Add(cursorName);
                    }

                    continue;
                }

                foreach (var child in current.Children())
                {
                    stack.Push(child);
                }
            }
        }

        /// <summary>
        /// Every declaration sharing the name must classify the same way; an undeclared name or
        /// declarations that disagree give Unproven. Example: one Static and one Fast_Forward
        /// declaration of c give CountAtOpen and MinusOne, so the result is Unproven.
        /// </summary>
        private TSqlCursorRowsValue Classify(string name)
        {
            if (!declarations.TryGetValue(name, out var values))
            {
                return TSqlCursorRowsValue.Unproven;
            }

            var results = values.Select(ClassifyDeclaration).Distinct().ToList();
            return results.Count == 1 ? results[0] : TSqlCursorRowsValue.Unproven;
        }
    }
}
