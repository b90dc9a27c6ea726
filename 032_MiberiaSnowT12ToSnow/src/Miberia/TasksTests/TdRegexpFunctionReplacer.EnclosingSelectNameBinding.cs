/*
 * Traces the column names a regexp pattern reads back to the values they are bound to, and sets
 * walk.UnprovenBackslash whenever a backslash literal may reach the pattern or a binding cannot be
 * settled. PushEnclosingSelectNames follows names through the enclosing select, both its FROM
 * sources and its other projections, while PushBoundDerivedColumns follows names through derived
 * subqueries. Both use an explicit stack of enter and exit frames with a SameSelectWalk state per
 * projection. In the enclosing walk, a name that leads back to a projection still Active marks the
 * result unproven instead of looping. Projections reached this way are passed to PushOperand and
 * recorded in sameSelectItems, so RememberEnclosingRewrites can later store those that were
 * rewritten for ctx.ItemInstance. Substring slices that reproduce a bound literal are followed as
 * partial bindings rather than as whole values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.TasksTests
{
    public partial class TdRegexpFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Follows the projections of the same select that a pattern reads, marking each projection
        /// active while its own references are walked and finished once they are done.
        /// </summary>
        private static void PushEnclosingSelectNames(SqlSelect select, SqlExpr selectItem, SqlExpr pattern, PatternWalk walk, List<SqlExpr> sameSelectItems, Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver resolver)
        {
            // Returns without walking when select, its body, selectItem, pattern or walk is null;
            // sameSelectItems may be null because FollowEnclosingAlias adds to it through a
            // null-conditional call.
            if (select?.SelectBody == null || selectItem == null || pattern == null || walk == null)
                return;

            // Each frame carries an expression, the projection it belongs to, and whether it is
            // the exit marker pushed on entry; the exit pops only after every frame pushed above
            // it, which is what marks a projection Finished once its references are done.
            Stack<(SqlExpr Value, SqlExpr Projection, bool Exit)> pending = new Stack<(SqlExpr Value, SqlExpr Projection, bool Exit)>();
            // Compares by reference, so the same node reached twice is walked once, while
            // equal-looking expressions at different places are each walked.
            HashSet<SqlExpr> opened = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
            // Holds Queued, Active or Finished per projection by reference; FollowEnclosingAlias
            // reads it to spot a projection reached again while it is still being walked.
            Dictionary<SqlExpr, SameSelectWalk> active = new Dictionary<SqlExpr, SameSelectWalk>(ReferenceEqualityComparer.Instance);

            // The starting projection is Active from the outset, so an alias chain that leads back
            // to selectItem is caught as a cycle.
            active[selectItem] = SameSelectWalk.Active;

            pending.Push((pattern, selectItem, false));
            while (pending.Count > 0)
            {
                var frame = pending.Pop();

                if (frame.Value == null)
                {
                    continue;
                }

                // The exit frame of the initial pattern carries selectItem, so selectItem itself
                // ends Finished when the whole walk completes.
                if (frame.Exit)
                {
                    if (frame.Projection != null)
                    {
                        active[frame.Projection] = SameSelectWalk.Finished;
                    }

                    continue;
                }
                    // A node already entered is skipped, even when it is reached under a different
                    // projection.
                    if (!opened.Add(frame.Value))
                        continue;

                    // Projections queued by FollowEnclosingAlias become Active here; selectItem is
                    // left out because it was set Active before the loop.
                    if (frame.Projection != null && frame.Projection != selectItem)
                    {
                        active[frame.Projection] = SameSelectWalk.Active;
                    }

                    // The exit frame sits below whatever BindEnclosingNames pushes next, so it
                    // pops only after those nested frames are processed.
                    pending.Push((frame.Value, frame.Projection, true));

                    BindEnclosingNames(select, frame.Value, frame.Projection, walk, pending, active, sameSelectItems, resolver);
            }
        }

        private static void BindEnclosingNames(
            SqlSelect select,
            SqlExpr expr,
            SqlExpr current,
            PatternWalk walk,
            Stack<(SqlExpr Value, SqlExpr Projection, bool Exit)> pending,
            Dictionary<SqlExpr, SameSelectWalk> active,
            List<SqlExpr> sameSelectItems,
            Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver resolver)
        {
            if (select.SelectBody == null)
            {
                return;
            }

            SqlFromClause from = select.SelectBody.FromClause;
            // With no FROM clause a name can only be another projection of this select, so every
            // reference is followed as an alias; FollowEnclosingAlias drops qualified ones itself.
            if (from == null)
            {
                foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk))
                {
                    FollowEnclosingAlias(select, current, reference, walk, pending, active, sameSelectItems);
                }

                return;
            }

            List<DerivedColumnSource> sources = new List<DerivedColumnSource>();
            bool hasOpaqueItem = false;
            // hasOpaqueItem is set by CollectDerivedSources; only when it is set are base table
            // columns gathered through the resolver.
            CollectDerivedSources(from, sources, ref hasOpaqueItem);
            List<BaseColumnSource> baseSources = new List<BaseColumnSource>();
            if (hasOpaqueItem)
            {
                CollectBaseColumnSources(from, baseSources, resolver);
            }

            foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk))
            {
                // Empty names and qualified references are not considered against FROM sources or
                // projections here.
                if (string.IsNullOrEmpty(reference.Name) || !string.IsNullOrEmpty(reference.Qualifier))
                {
                    continue;
                }

                // A column proven in FROM takes precedence over a same-select alias of the same
                // name, so a proven name is never followed as an alias.
                FromColumnProof fromProof = ProveEnclosingFromColumn(reference.Name, sources, baseSources);
                if (fromProof == FromColumnProof.Proven)
                {
                    // The name is rebound with an empty qualifier; if it binds to a derived
                    // projection holding a backslash literal anywhere, the walk is marked
                    // unproven.
                    if (TryBindDerivedColumn(new PatternColumnReference(string.Empty, reference.Name), sources, hasOpaqueItem, out SqlSubQuery fromQuery, out SqlExpr fromProjection, out bool fromRefused) && ContainsBackslashLiteral(fromProjection))
                    {
                        walk.UnprovenBackslash = true;
                    }

                    continue;
                }

                // The name matches no readable source but some source cannot be read, so it may
                // still be a projection alias; that alias chain is searched for backslash literals
                // without adding it to the pattern walk.
                if (fromProof == FromColumnProof.Unreadable)
                {
                    if (UnreadableAliasReachesBackslash(select, current, reference.Name, walk))
                    {
                        walk.UnprovenBackslash = true;
                    }

                    continue;
                }

                // Absent from every source, the name can only be another projection of this
                // select.
                FollowEnclosingAlias(select, current, reference, walk, pending, active, sameSelectItems);
            }
        }

        /// <summary>
        /// A match in any readable source proves the column even if other sources are unreadable.
        /// Example: a derived source with columns a and b plus an unreadable source gives Proven
        /// for b and Unreadable for c; without the unreadable source, c would be Absent.
        /// </summary>
        private static FromColumnProof ProveEnclosingFromColumn(string name, List<DerivedColumnSource> derived, List<BaseColumnSource> bases)
        {
            bool proven = false;
            bool unreadable = false;

            foreach (DerivedColumnSource source in derived)
            {
                if (!source.Readable)
                {
                    unreadable = true;
                    continue;
                }

                foreach (DerivedOutputColumn column in source.Columns)
                {
                    if (NamesEqual(column.Name, name))
                    {
                        proven = true;
                    }
                }
            }

            foreach (BaseColumnSource source in bases)
            {
                if (!source.Readable)
                {
                    unreadable = true;
                    continue;
                }

                foreach (string column in source.Columns)
                {
                    if (NamesEqual(column, name))
                    {
                        proven = true;
                    }
                }
            }

            if (proven)
            {
                return FromColumnProof.Proven;
            }

            return unreadable ? FromColumnProof.Unreadable : FromColumnProof.Absent;
        }

        /// <summary>
        /// Depth-first search over all descendants that stops at the first literal
        /// LiteralContainsBackslash accepts; a null root gives false.
        /// </summary>
        private static bool ContainsBackslashLiteral(SqlExpr root)
        {
            ICompound node = root;
            if (node == null)
            {
                return false;
            }

            Stack<ICompound> pending = new Stack<ICompound>();
            // The visited set keeps a node reachable along several paths from being examined
            // twice.
            HashSet<ICompound> visited = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);

            pending.Push(node);

            while (pending.Count > 0)
            {
                node = pending.Pop();

                if (node == null || !visited.Add(node))
                {
                    continue;
                }

                if (node is SqlLiteralExpr literal && LiteralContainsBackslash(literal))
                {
                    return true;
                }

                foreach (Compound item in node.Children(false))
                {
                    pending.Push(item);
                }
            }

            return false;
        }

        /// <summary>
        /// True when a name read from an unreadable source, taken as an alias of another
        /// projection, reaches a backslash literal or a refused lookup; projections are only
        /// inspected, never pushed into the pattern walk.
        /// </summary>
        private static bool UnreadableAliasReachesBackslash(SqlSelect select, SqlExpr origin, string name, PatternWalk walk)
        {
            if (select == null || walk == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            Stack<(SqlExpr Value, bool Exit)> pending = new Stack<(SqlExpr Value, bool Exit)>();
            // Records projections by reference; only ClassifyUnreadableAlias marks them Queued.
            Dictionary<SqlExpr, SameSelectWalk> state = new Dictionary<SqlExpr, SameSelectWalk>(ReferenceEqualityComparer.Instance);

            // A refused lookup for the first name already counts as reaching a backslash.
            UnreadableAliasStep originStep = ClassifyUnreadableAlias(select, origin, name, pending, state);
            if (originStep == UnreadableAliasStep.Refuse)
            {
                return true;
            }

            while (pending.Count > 0)
            {
                var frame = pending.Pop();

                if (frame.Value == null)
                {
                    continue;
                }

                if (frame.Exit)
                {
                    state[frame.Value] = SameSelectWalk.Finished;
                    continue;
                }

                // Only Queued entries are entered; anything else, such as a projection already
                // Active or Finished, is skipped.
                if (!state.TryGetValue(frame.Value, out SameSelectWalk itemState) || itemState != SameSelectWalk.Queued)
                {
                    continue;
                }

                state[frame.Value] = SameSelectWalk.Active;

                // Any backslash literal in the projection decides at once; otherwise its
                // unqualified references are classified and may queue further projections.
                if (ContainsBackslashLiteral(frame.Value))
                {
                    return true;
                }

                // Pushed before the references are classified, so this exit pops only after the
                // projections they queue.
                pending.Push((frame.Value, true));
                foreach (PatternColumnReference reference in PatternColumnReferences(frame.Value, walk))
                {
                    if (string.IsNullOrEmpty(reference.Name) || !string.IsNullOrEmpty(reference.Qualifier))
                    {
                        continue;
                    }

                    UnreadableAliasStep step = ClassifyUnreadableAlias(select, frame.Value, reference.Name, pending, state);
                    if (step == UnreadableAliasStep.Refuse)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up another projection of select named name: a refused lookup gives Refuse; no
        /// match, a match on origin itself, or a projection with any recorded state gives Leave; a
        /// new projection is queued, pushed and gives Follow.
        /// </summary>
        private static UnreadableAliasStep ClassifyUnreadableAlias(SqlSelect select, SqlExpr origin, string name, Stack<(SqlExpr Value, bool Exit)> pending, Dictionary<SqlExpr, SameSelectWalk> state)
        {
            bool selfOutput = origin != null && TryOutputColumn(origin, out string outputName) && NamesEqual(outputName, name);

            if (!TryDifferentSelectItem(select, origin, name, out SqlExpr projection, out bool refused))
            {
                return refused ? UnreadableAliasStep.Refuse : UnreadableAliasStep.Leave;
            }

            if (projection == origin)
            {
                return UnreadableAliasStep.Leave;
            }

            if (state.TryGetValue(projection, out SameSelectWalk recorded))
            {
                if (recorded == SameSelectWalk.Active)
                {
                    return UnreadableAliasStep.Leave;
                }

                if (recorded == SameSelectWalk.Queued || recorded == SameSelectWalk.Finished)
                {
                    return UnreadableAliasStep.Leave;
                }
            }

            state[projection] = SameSelectWalk.Queued;
            pending.Push((projection, false));
            return UnreadableAliasStep.Follow;
        }

        /// <summary>
        /// For an unqualified name, reading the current projection's own output, a refused lookup,
        /// or reaching a projection still Active marks the walk unproven; a Queued or Finished
        /// projection is ignored; a new one is queued and pushed.
        /// </summary>
        private static void FollowEnclosingAlias(SqlSelect select, SqlExpr current, PatternColumnReference reference, PatternWalk walk, Stack<(SqlExpr Value, SqlExpr Projection, bool Exit)> pending, Dictionary<SqlExpr, SameSelectWalk> active, List<SqlExpr> sameSelectItems)
        {
            if (!string.IsNullOrEmpty(reference.Qualifier))
            {
                return;
            }

            // A projection that reads its own output name cannot be resolved to a value, so the
            // backslash question stays open.
            if (current != null && TryOutputColumn(current, out string outputName) && NamesEqual(outputName, reference.Name))
            {
                walk.UnprovenBackslash = true;
                return;
            }

            if (!TryDifferentSelectItem(select, current, reference.Name, out SqlExpr projection, out bool refused))
            {
                if (refused)
                {
                    walk.UnprovenBackslash = true;
                }

                return;
            }

            // Active means the projection is on the path being walked, so following it again would
            // loop.
            if (active.TryGetValue(projection, out SameSelectWalk itemState))
            {
                if (itemState == SameSelectWalk.Active)
                {
                    walk.UnprovenBackslash = true;
                    return;
                }

                if (itemState == SameSelectWalk.Queued || itemState == SameSelectWalk.Finished)
                {
                    return;
                }
            }

            active[projection] = SameSelectWalk.Queued;
            PushOperand(projection, current, walk, doubles: true);
            // The recorded projections are the ones RememberEnclosingRewrites later checks for
            // rewrites.
            sameSelectItems?.Add(projection);
            // Value and projection are the same node, so this frame's exit marks the projection
            // Finished.
            pending.Push((projection, projection, false));
        }

        /// <summary>
        /// Keeps only recorded projections whose entry in rewritten differs from the projection
        /// itself and stores them for ctx.ItemInstance; an empty map is still passed on when
        /// nothing changed.
        /// </summary>
        private static void RememberEnclosingRewrites(SqlSelect select, List<SqlExpr> sameSelectItems, Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (select == null || sameSelectItems == null || rewritten == null || ctx?.ItemInstance == null)
            {
                return;
            }

            Dictionary<SqlExpr, SqlExpr> accepted = new Dictionary<SqlExpr, SqlExpr>(ReferenceEqualityComparer.Instance);
            foreach (SqlExpr item in sameSelectItems)
            {
                if (rewritten.TryGetValue(item, out SqlExpr expr) && expr != item)
                {
                    accepted[item] = expr;
                }
            }

            TdRegexpEnclosingSelectRewrites.Remember(accepted, ctx.ItemInstance);
        }

        /// <summary>
        /// Same enter and exit walk as PushEnclosingSelectNames, but states are kept per subquery,
        /// so the state of a projection in one subquery never affects another.
        /// </summary>
        private static void PushBoundDerivedColumns(SqlSubQuery origin, SqlExpr projection, PatternWalk walk)
        {
            Stack<(SqlSubQuery Query, SqlExpr Item, bool Exit)> pending = new Stack<(SqlSubQuery Query, SqlExpr Item, bool Exit)>();
            Dictionary<SqlSubQuery, HashSet<SqlExpr>> opened = new Dictionary<SqlSubQuery, HashSet<SqlExpr>>(ReferenceEqualityComparer.Instance);
            Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState = new Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>>(ReferenceEqualityComparer.Instance);

            pending.Push((origin, projection, false));

            while (pending.Count > 0)
            {
                var frame = pending.Pop();

                if (frame.Query == null || frame.Item == null)
                {
                    continue;
                }

                if (frame.Exit)
                {
                    SetSameSelectState(aliasState, frame.Query, frame.Item, SameSelectWalk.Finished);
                    continue;
                }

                // TryEnterBoundExpression decides from opened whether this subquery and item pair
                // is walked; when it declines, the frame is dropped.
                if (!TryEnterBoundExpression(opened, frame.Query, frame.Item))
                {
                    continue;
                }

                SetSameSelectState(aliasState, frame.Query, frame.Item, SameSelectWalk.Active);
                pending.Push((frame.Query, frame.Item, true));
                BindPatternNames(frame.Query, frame.Item, walk, pending, aliasState);
            }
        }

        /// <summary>
        /// A refused binding marks the walk unproven, an unbound name is tried as another
        /// projection of the same select, a binding back into query itself is unproven, and any
        /// other binding is passed to PushOperand and queued if it has no state yet.
        /// </summary>
        private static void BindPatternNames(SqlSubQuery query, SqlExpr expr, PatternWalk walk, Stack<(SqlSubQuery Query, SqlExpr Item, bool Exit)> pending, Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState)
        {
            // Only a subquery whose expression is a select with a body can be bound; anything else
            // is left alone.
            if (!(query.QueryExpression is SqlSelect select) || select.SelectBody == null)
            {
                return;
            }

            SqlFromClause from = select.SelectBody.FromClause;
            if (from == null)
            {
                FollowSameSelectAliases(select, query, expr, walk, pending, aliasState);
                return;
            }

            List<DerivedColumnSource> sources = new List<DerivedColumnSource>();
            bool hasOpaqueItem = false;
            CollectDerivedSources(from, sources, ref hasOpaqueItem);
            // A FROM with no derived sources leaves nothing to bind to, so the pattern's names go
            // to MarkUnreadablePatternNames.
            if (sources.Count == 0)
            {
                MarkUnreadablePatternNames(expr, walk);
                return;
            }

            foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk))
            {
                if (!TryBindDerivedColumn(reference, sources, hasOpaqueItem, out SqlSubQuery boundQuery, out SqlExpr boundExpr, out bool refused))
                {
                    if (refused)
                    {
                        walk.UnprovenBackslash = true;
                        continue;
                    }

                    FollowOneSameSelectAlias(select, query, expr, reference, walk, pending, aliasState);
                    continue;
                }

                // The column resolves into the very subquery being walked, which cannot be
                // followed as a separate value.
                if (boundQuery == query)
                {
                    walk.UnprovenBackslash = true;
                    continue;
                }

                PushOperand(boundExpr, query, walk, doubles: true);
                SameSelectWalk boundState = SameSelectState(aliasState, boundQuery, boundExpr);
                // Only a pair never seen is queued; Active, Queued or Finished pairs are not
                // walked again.
                if (boundState == SameSelectWalk.None)
                {
                    pending.Push((boundQuery, boundExpr, false));
                }
            }

            // Slices are examined after whole-name binding, against the same sources.
            FollowPartialSlices(select, query, expr, walk, pending, aliasState, sources, hasOpaqueItem);
        }

        /// <summary>
        /// Binds each reference either to a derived column or, for an unqualified name, to another
        /// projection of the select, and hands each binding with its slices to ApplyPartialBinding.
        /// </summary>
        private static void FollowPartialSlices(SqlSelect select, SqlSubQuery query, SqlExpr expr, PatternWalk walk, Stack<(SqlSubQuery Query, SqlExpr Item, bool Exit)> pending, Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState, List<DerivedColumnSource> sources, bool hasOpaqueItem)
        {
            HashSet<string> complete = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk))
            {
                // Keys join qualifier and name with a newline and ignore case; a null qualifier
                // yields the same key as an empty one.
                complete.Add(reference.Qualifier + "\n" + reference.Name);
            }

            foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk))
            {
                string key = reference.Qualifier + "\n" + reference.Name;
                if (!complete.Add(key))
                {
                    continue;
                }

                if (sources != null && TryBindDerivedColumn(reference, sources, hasOpaqueItem, out SqlSubQuery boundQuery, out SqlExpr boundExpr, out _))
                {
                    ApplyPartialBinding(query, expr, reference, boundQuery, boundExpr, walk, pending, aliasState);
                    continue;
                }

                // A qualified name cannot be a projection alias; a null select or a failed lookup
                // leaves the reference unbound.
                if (select == null || !string.IsNullOrEmpty(reference.Qualifier)
                    || !TryDifferentSelectItem(select, expr, reference.Name, out SqlExpr projection, out _))
                {
                    continue;
                }

                ApplyPartialBinding(query, expr, reference, query, projection, walk, pending, aliasState);
            }
        }

        /// <summary>
        /// A bound string literal that every slice of the reference in expr reproduces is followed
        /// as a value; any other bound value only marks the walk unproven if it contains a
        /// backslash literal anywhere.
        /// </summary>
        private static void ApplyPartialBinding(SqlSubQuery query, SqlExpr expr, PatternColumnReference reference, SqlSubQuery boundQuery, SqlExpr boundExpr, PatternWalk walk, Stack<(SqlSubQuery Query, SqlExpr Item, bool Exit)> pending, Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState)
        {
            if (BoundStringLiteral(boundExpr) is SqlLiteralExpr literal && SliceCoversLiteral(expr, reference, literal))
            {
                if (boundQuery == query)
                {
                    // Bound inside the same subquery, an Active projection means a cycle and a
                    // Finished one has already been walked.
                    SameSelectWalk queryState = SameSelectState(aliasState, query, boundExpr);
                    if (queryState == SameSelectWalk.Active)
                    {
                        walk.UnprovenBackslash = true;
                        return;
                    }

                    if (queryState == SameSelectWalk.Finished)
                    {
                        return;
                    }
                }

                PushOperand(boundExpr, query, walk, doubles: true);
                if (boundQuery != null && SameSelectState(aliasState, boundQuery, boundExpr) == SameSelectWalk.None)
                {
                    pending.Push((boundQuery, boundExpr, false));
                }

                return;
            }

            if (ContainsBackslashLiteral(boundExpr))
            {
                walk.UnprovenBackslash = true;
            }
        }

        /// <summary>
        /// The literal behind a bound value, looking through aliases and a cast; null when the value
        /// is not a literal.
        /// </summary>
        private static SqlLiteralExpr BoundStringLiteral(SqlExpr expr)
        {
            // Applies ValueExpression, strips any chain of aliases, then at most one cast; a cast
            // of a cast, or an alias inside the cast, gives null.
            SqlExpr node = ValueExpression(expr);
            while (node is SqlExprAlias alias)
            {
                node = alias.Expr;
            }

            if (node is SqlCast cast)
            {
                node = CastSpecificationUtils.ObtainCastOperandExpr(cast);
            }

            return node as SqlLiteralExpr;
        }

        /// <summary>
        /// True when the expression takes at least one substring of the reference and every such
        /// substring reproduces the literal; false when no substring of the reference is found or
        /// any of them does not reproduce the literal.
        /// </summary>
        private static bool SliceCoversLiteral(SqlExpr expr, PatternColumnReference reference, SqlLiteralExpr literal)
        {
            // Depth-first by reference identity; a node matched as a substring of the reference is
            // not searched further.
            Stack<SqlExpr> pending = new Stack<SqlExpr>();
            HashSet<SqlExpr> visited = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
            bool sliceFound = false;

            pending.Push(expr);

            while (pending.Count > 0)
            {
                SqlExpr node = pending.Pop();

                if (node == null || !visited.Add(node))
                {
                    continue;
                }

                if (TrySubstringOfReference(node, reference, out SqlExpr start, out SqlExpr length))
                {
                    sliceFound = true;
                    // One slice that does not reproduce the literal ends the search with false at
                    // once.
                    if (!SubstringResultEqualsSource(start, length, literal))
                    {
                        return false;
                    }
                }
                else if (!TryPushSimplePatternChild(node, child => pending.Push(child)))
                {
                    // Nodes that TryPushSimplePatternChild does not handle fall back to
                    // PushSliceSearchChildren, which only descends through substrings, functions
                    // other than owned regexp calls, and trims.
                    PushSliceSearchChildren(node, pending);
                }
            }

            return sliceFound;
        }

        private static bool TrySubstringOfReference(SqlExpr node, PatternColumnReference reference, out SqlExpr start, out SqlExpr length)
        {
            // Outputs are cleared first so a failed match leaves both bounds null; the second part
            // from TryPatternSubstring is discarded.
            start = null;
            length = null;

            if (!TryPatternSubstring(node, out SqlExpr source, out _, out start, out length))
            {
                return false;
            }

            return SourceIsReference(source, reference);
        }

        private static bool SourceIsReference(SqlExpr source, PatternColumnReference reference)
        {
            source = ValueExpression(source);
            // Only one layer of parentheses around a single item is removed; deeper nesting is
            // compared as it stands.
            if (source is SqlParenthesizedExpr parens && parens.Expr.Count == 1 && parens.Expr.First is SqlExpr item)
            {
                source = item;
            }

            // Qualifiers are compared with null read as empty, so a null qualifier and an empty
            // one match.
            return TryPatternColumnReference(source, out PatternColumnReference node)
                && NamesEqual(node.Name, reference.Name)
                && NamesEqual(node.Qualifier ?? string.Empty, reference.Qualifier ?? string.Empty);
        }

        private static void PushSliceSearchChildren(SqlExpr node, Stack<SqlExpr> pending)
        {
            if (TryPatternSubstring(node, out SqlExpr source, out _, out _, out _))
            {
                // A substring of a composition still slices that composition.
                pending.Push(source);
                return;
            }

            // A function other than an owned regexp call contributes its reference arguments;
            // owned regexp calls are not entered.
            if (node is SqlFunctionExpr function && !IsOwnedRegexpFunction(function))
            {
                PushReferenceArguments(function, pending);
                return;
            }

            // A trim contributes only its source operand; any other node type pushes nothing,
            // ending the search along that branch.
            if (node is SqlTrimFunction trim && trim.Operands != null)
            {
                pending.Push(trim.Operands.Source);
                return;
            }
        }
    }
}
