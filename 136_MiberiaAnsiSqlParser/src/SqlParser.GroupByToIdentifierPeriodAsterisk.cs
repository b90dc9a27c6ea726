/*
 * Recursive-descent rules for the GROUP BY clause, the HAVING clause, and an identifier chain
 * followed by `.*`. The GROUP BY rules cover grouping elements, GROUPING SETS lists, the empty set
 * `()`, plain expressions and a trailing WITH ROLLUP or WITH CUBE. Every rule takes a token
 * fragment, allocates its own cursor over it with MλAlloc and keeps the cursor's RootIndex; on
 * failure it calls Reset with that index and returns null, and on success it calls SyncParent and
 * builds the node through a Create* factory. A single token is tested with MλMatch against a
 * Tokens constant and reported to this parser through MλMatched or MλFailed, while a nested rule
 * runs on a fragment taken from CreateFragment right after Save and is followed by Sync and Commit
 * when it succeeds or Rollback when MλIsFail reports failure. GroupingElement and GroupingSets
 * call each other, so grouping sets may nest.
 */
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<AST.SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses GROUP, then BY, then a comma-separated run of grouping elements, then an optional
        /// WITH strategy. For `GROUP BY a, b WITH CUBE` the node gets both keyword tokens, elements
        /// [a, b], commas [,] and the parsed strategy. For `GROUP BY a` the strategy step fails and
        /// the node is still built, with a null strategy. A missing GROUP or BY, or a failing
        /// element list, gives null.
        /// </summary>
        protected virtual AST.SqlGroupBy GroupBy(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 marks that the optional-strategy fallback below has been taken; it is cleared
            // just before the strategy is tried.
            uint backtrackMarker = 0U;
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token groupKeyword = null;
            global::Zenletia.Parsers.Coco.Token byKeyword = null;
            global::System.Collections.Generic.IList<AST.SqlGroupingElement> groupingElements = null;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = null;
            AST.SqlGroupByWithStrategy parsedStrategy = null;
            AST.SqlGroupByWithStrategy strategy = null;
            // Value given back to strategy when the optional part fails; it is null, since
            // strategy has not been set at this point.
            AST.SqlGroupByWithStrategy savedStrategy = strategy;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                // An empty fragment has no GROUP token, so the rule fails at once.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                // GROUP must be the first token of the fragment; any other token is reported with
                // MλFailed and the rule fails.
                bool groupMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._GROUP, this);
                if (!groupMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                groupKeyword = cursor.c.Value;
                // BY has to be the very next token, so `GROUP x BY` fails here.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                bool byMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BY, this);
                if (!byMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                byKeyword = cursor.c.Value;
                // The element list is read by base.Seq with p.GroupingElement as the element
                // parser and COMMA as the separator, filling groupingElements and commas through
                // their ref arguments.
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<AST.SqlGroupingElement, SqlParser>(this, ref fragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<AST.SqlGroupingElement, SqlParser>((SqlParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2) => p.GroupingElement(in s2)), Tokens._COMMA, ref groupingElements, ref commas, false, 1, int.MaxValue)))
                {
                    // A failing list ends the whole rule; the Rollback closes the Save opened for
                    // the list.
                    cursor.c.Rollback();
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                // List accepted: Sync and Commit close the Save taken for it, and a new Save is
                // opened before the optional part.
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                // Cleared so that, if the strategy below fails, the check after the if block takes
                // the fallback that returns a node without a strategy.
                backtrackMarker &= ~1U;
                savedStrategy = strategy;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Tried on the tokens that follow the last grouping element; GroupByWithStrategy
                // returns null when they are not WITH ROLLUP or WITH CUBE.
                parsedStrategy = this.GroupByWithStrategy(in fragment);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlGroupByWithStrategy>(parsedStrategy))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    strategy = parsedStrategy;
                    cursor.c.SyncParent();
                    // Strategy present: it is committed and stored, and the clause is returned
                    // with it.
                    return CreateGroupBy(groupKeyword, byKeyword, groupingElements, commas, strategy);
                }
                // No strategy: the Save opened for it is rolled back and control falls through to
                // the fallback below instead of failing the clause.
                cursor.c.Rollback();
            }

            // Reached after a strategy failure with bit 1 still clear, so the clause is built from
            // the keywords and elements already read, with strategy set back to savedStrategy,
            // which is null.
            if ((backtrackMarker & 1U) == 0U)
            {
                backtrackMarker |= 1U;
                cursor.c.Restore();
                strategy = savedStrategy;
                cursor.c.SyncParent();
                return CreateGroupBy(groupKeyword, byKeyword, groupingElements, commas, strategy);
            }

            cursor.c.Rollback();
            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Parses WITH followed by ROLLUP or CUBE. Any other first token, an empty fragment, or a
        /// WITH with no valid keyword after it gives null, which GroupBy treats as an absent
        /// strategy rather than an error.
        /// </summary>
        protected virtual AST.SqlGroupByWithStrategy GroupByWithStrategy(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token withKeyword = null;
            AST.SqlRollUpCubeKeyword parsedKeyword = null;
            AST.SqlRollUpCubeKeyword rollUpCubeKeyword = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Only WITH can start a strategy, so for any other token GroupBy falls back to
                    // a clause without one.
                    bool withMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WITH, this);
                    if (!withMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        withKeyword = cursor.c.Value;
                        cursor.c.Save();
                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // The keyword is read from a fresh fragment so RollUpCubeKeyword can try
                        // its two alternatives on the token after WITH.
                        parsedKeyword = this.RollUpCubeKeyword(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlRollUpCubeKeyword>(parsedKeyword))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            rollUpCubeKeyword = parsedKeyword;
                            cursor.c.SyncParent();
                            return CreateGroupByWithStrategy(withKeyword, rollUpCubeKeyword);
                        }
                    }
                }
            }

            // Every path that did not return a node ends here.
            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Reads one token and accepts it if it is ROLLUP or, failing that, CUBE. For `CUBE`, the
        /// ROLLUP test fails and is reported with MλFailed, then the CUBE test on the same token
        /// succeeds and that token becomes the node's keyword.
        /// </summary>
        protected virtual AST.SqlRollUpCubeKeyword RollUpCubeKeyword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint backtrackMarker = 0U;
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token kindKeyword = null;
            bool keywordMatched;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(memoIndex);
                    return null;
                }
                // Save is taken before the first alternative so that a failure of both can be
                // undone by the Rollback below.
                cursor.c.Save();
                // Bit 1 records that the CUBE alternative has been tried, so it is tried at most
                // once.
                backtrackMarker &= ~1U;
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ROLLUP, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
                keywordMatched = false;
            }

            // The CUBE test reads the current Value again without MoveNext, so both alternatives
            // look at the same token.
            if (!keywordMatched && (backtrackMarker & 1U) == 0U)
            {
                backtrackMarker |= 1U;
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CUBE, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // Neither keyword matched: the Save above is rolled back and the rule fails.
            if (!keywordMatched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(memoIndex);
                return null;
            }

            // Whichever alternative matched left its token as the current Value.
            kindKeyword = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateRollUpCubeKeyword(kindKeyword);
        }
        /// <summary>
        /// Ordered choice among three forms: GROUPING SETS (...), the empty set `()`, and a plain
        /// expression. The first that succeeds is returned, so a form earlier in the list wins
        /// whenever more than one could match the same tokens. If none match, null is returned.
        /// </summary>
        protected virtual AST.SqlGroupingElement GroupingElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            AST.SqlGroupingSets parsedGroupingSets = null;
            AST.SqlGroupingSets groupingSets = null;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // GroupingSets calls back into GroupingElement for each inner element, which is
                // how nested sets are parsed.
                parsedGroupingSets = this.GroupingSets(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlGroupingSets>(parsedGroupingSets))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    groupingSets = parsedGroupingSets;
                    cursor.c.SyncParent();
                    return groupingSets;
                }
            }

            // Before the next alternative, Reset returns to the root index and MλAlloc is called
            // again on the same input fragment s, so each alternative starts from the first token.
            cursor.c.Reset(memoIndex);
            AST.SqlEmptyGroupingSet parsedEmptySet = null;
            AST.SqlEmptyGroupingSet emptySet = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // `()` is only tried when GROUPING SETS did not match.
                parsedEmptySet = this.EmptyGroupingSet(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlEmptyGroupingSet>(parsedEmptySet))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    emptySet = parsedEmptySet;
                    cursor.c.SyncParent();
                    return emptySet;
                }
            }

            cursor.c.Reset(memoIndex);
            AST.SqlGroupingExpr parsedGroupingExpr = null;
            AST.SqlGroupingExpr groupingExpr = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Last choice: anything that Expression accepts.
                parsedGroupingExpr = this.GroupingExpr(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlGroupingExpr>(parsedGroupingExpr))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    groupingExpr = parsedGroupingExpr;
                    cursor.c.SyncParent();
                    return groupingExpr;
                }
            }

            // All three alternatives failed.
            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Accepts exactly LPAR then RPAR, the empty grouping set `()`. Any token between them, or
        /// a fragment that ends after `(`, gives null.
        /// </summary>
        protected virtual AST.SqlEmptyGroupingSet EmptyGroupingSet(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token lpKeyword = null;
            global::Zenletia.Parsers.Coco.Token rpKeyword = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool lpMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this);
                    if (!lpMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        lpKeyword = cursor.c.Value;
                        // The right parenthesis must be the very next token.
                        if (cursor.c.MoveNext())
                        {
                            bool rpMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this);
                            if (!rpMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                rpKeyword = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateEmptyGroupingSet(lpKeyword, rpKeyword);
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Wraps a successfully parsed Expression in a grouping-expression node; if Expression
        /// fails, null is returned.
        /// </summary>
        protected virtual AST.SqlGroupingExpr GroupingExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            AST.SqlExpr parsedExpression = null;
            AST.SqlExpr expression = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                parsedExpression = this.Expression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlExpr>(parsedExpression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expression = parsedExpression;
                    cursor.c.SyncParent();
                    return CreateGroupingExpr(expression);
                }
            }

            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Parses GROUPING SETS ( element {, element} ). It reads the three leading tokens in
        /// order, then one required grouping element, then a loop that takes a comma and another
        /// element as a pair, and finally RPAR. Elements and commas are gathered with AddBinding,
        /// and after every completed pair the element count is one more than the comma count.
        /// </summary>
        protected virtual AST.SqlGroupingSets GroupingSets(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token groupingKeyword = null;
            global::Zenletia.Parsers.Coco.Token setsKeyword = null;
            global::Zenletia.Parsers.Coco.Token lpKeyword = null;
            AST.SqlGroupingElement firstElement = null;
            global::System.Collections.Generic.IList<AST.SqlGroupingElement> groupingElements = null;
            global::Zenletia.Parsers.Coco.Token comma = null;
            AST.SqlGroupingElement nextElement = null;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = null;
            global::Zenletia.Parsers.Coco.Token rpKeyword = null;
            (int commas, int ge, global::Zenletia.Parsers.Coco.Token comma) mark = default;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // GROUPING and SETS are separate tokens and must come in that order, followed
                    // directly by LPAR.
                    bool groupingMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._GROUPING, this);
                    if (!groupingMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        groupingKeyword = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool setsMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SETS, this);
                            if (!setsMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                setsKeyword = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool lpMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this);
                                    if (!lpMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        lpKeyword = cursor.c.Value;
                                        cursor.c.Save();
                                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                        // At least one element must parse after `(`, otherwise the
                                        // rule returns null; `GROUPING SETS (())` passes here with
                                        // the empty set as its first element.
                                        firstElement = this.GroupingElement(in fragment);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlGroupingElement>(firstElement))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<AST.SqlGroupingElement, AST.SqlGroupingElement>(ref groupingElements, firstElement);
                                            bool atEnd = false;
                                            // Each iteration opens a Save, reads one token and
                                            // must find a comma followed by a grouping element;
                                            // only when both succeed are they added and the Save
                                            // committed.
                                            while (true)
                                            {
                                                cursor.c.Save();
                                                if (!cursor.c.MoveNext())
                                                {
                                                    // The fragment ran out right after the last element;
                                                    // no snapshot was taken in this iteration, so no
                                                    // list is cut back.
                                                    atEnd = true;
                                                    break;
                                                }
                                                // Taken before anything from this iteration is
                                                // added, so cutting back to it removes a half-read
                                                // pair.
                                                mark = (commas == null ? 0 : commas.Count, groupingElements == null ? 0 : groupingElements.Count, comma);
                                                bool commaMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this);
                                                if (!commaMatched)
                                                {
                                                    this.MλFailed(cursor.c.Value);
                                                    break;
                                                }
                                                this.MλMatched(cursor.c.Value);
                                                comma = cursor.c.Value;
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                // A comma not followed by an element ends the loop;
                                                // the inner Rollback closes the Save made for the
                                                // element, leaving the loop's own Save open.
                                                nextElement = this.GroupingElement(in fragment);
                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlGroupingElement>(nextElement))
                                                {
                                                    cursor.c.Rollback();
                                                    break;
                                                }
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                // The element is added before its comma, which keeps
                                                // elements equal to commas plus one.
                                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<AST.SqlGroupingElement, AST.SqlGroupingElement>(ref groupingElements, nextElement);
                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Zenletia.Parsers.Coco.Token>(comma))
                                                {
                                                    break;
                                                }
                                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref commas, comma);
                                                cursor.c.Commit();
                                            }
                                            // The loop stopped on a token, so the lists are cut
                                            // back to the snapshot. For `(a, )` the snapshot is
                                            // (0, 1, null), so a stays, no comma is kept and comma
                                            // is reset to null. For `(a, b)` the stop comes at `)`
                                            // with snapshot (1, 2, the comma), so nothing is
                                            // removed.
                                            if (!atEnd)
                                            {
                                                Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Zenletia.Parsers.Coco.Token>(commas, mark.commas);
                                                Zenletia.Matchine.Runtime.MatcherOps.SetLength<AST.SqlGroupingElement>(groupingElements, mark.ge);
                                                comma = mark.comma;
                                            }
                                            // This Rollback matches the Save still open from the
                                            // iteration that ended the loop, before the closing
                                            // parenthesis is read with MoveNext.
                                            cursor.c.Rollback();
                                            // A list that runs out of tokens before `)`, or that
                                            // is followed by any other token, fails the whole
                                            // rule.
                                            if (cursor.c.MoveNext())
                                            {
                                                bool rpMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this);
                                                if (!rpMatched)
                                                {
                                                    this.MλFailed(cursor.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    rpKeyword = cursor.c.Value;
                                                    cursor.c.SyncParent();
                                                    return CreateGroupingSets(groupingKeyword, setsKeyword, lpKeyword, groupingElements, commas, rpKeyword);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Parses HAVING followed by a comma-separated run of expressions read by base.Seq with
        /// p.Expression as the element parser. The expressions and commas collected through the ref
        /// arguments go to CreateHavingClause. A missing HAVING or a failing list gives null.
        /// </summary>
        protected virtual AST.SqlHavingClause Having(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            global::Zenletia.Parsers.Coco.Token havingKeyword = null;
            global::System.Collections.Generic.IList<AST.SqlExpr> expressions = null;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool havingMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._HAVING, this);
                    if (!havingMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        havingKeyword = cursor.c.Value;
                        cursor.c.Save();
                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<AST.SqlExpr, SqlParser>(this, ref fragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<AST.SqlExpr, SqlParser>((SqlParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2) => p.Expression(in s2)), Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateHavingClause(havingKeyword, expressions, commas);
                        }
                        // List failed: the Save made for it is rolled back before the common
                        // failure exit.
                        cursor.c.Rollback();
                    }
                }
            }

            cursor.c.Reset(memoIndex);
            return null;
        }
        /// <summary>
        /// Parses an asterisked identifier chain, then `.`, then `*`. The chain is parsed as a
        /// nested rule, and the dot and asterisk must be the next two tokens after it. If any part
        /// fails, null is returned.
        /// </summary>
        protected virtual AST.SqlIdentifierPeriodAsterisk IdentifierPeriodAsterisk(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int memoIndex = 0;
            AST.SqlAsteriskedIdentifierChain parsedChain = null;
            AST.SqlAsteriskedIdentifierChain chain = null;
            global::Zenletia.Parsers.Coco.Token dotKeyword = null;
            global::Zenletia.Parsers.Coco.Token asteriskKeyword = null;
            if (s.MλAlloc(ref cursor))
            {
                memoIndex = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                parsedChain = this.AsteriskedIdentifierChain(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<AST.SqlAsteriskedIdentifierChain>(parsedChain))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    chain = parsedChain;
                    // The chain must be followed immediately by DOT; a chain with nothing after it
                    // gives null.
                    if (cursor.c.MoveNext())
                    {
                        bool dotMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this);
                        if (!dotMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            dotKeyword = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                // The asterisk is matched as the TIMES token.
                                bool asteriskMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMES, this);
                                if (!asteriskMatched)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    asteriskKeyword = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateIdentifierPeriodAsterisk(chain, dotKeyword, asteriskKeyword);
                                }
                            }
                        }
                    }
                }
            }

            // Reached when the chain, the dot or the asterisk fails.
            cursor.c.Reset(memoIndex);
            return null;
        }
    }
}
