/*
 * Parses the predicate tails that follow an already parsed left operand: IS [NOT] NULL, IS [NOT]
 * TRUE/FALSE, [NOT] BETWEEN ... AND ..., [NOT] IN, and the period comparisons EQUALS, CONTAINS and
 * [IMMEDIATELY] PRECEDES/SUCCEEDS. Each rule takes the left expression l and a token fragment s,
 * allocates a cursor over s, records its root index, and walks the tokens one at a time, reporting
 * each comparison through MλMatched or MλFailed. Sub-rules (TrueFalseKeyword, UnaryExpression,
 * AddExpression) run on a fragment made from the cursor, bracketed by Save and then either
 * Rollback or Sync plus Commit. A rule returns a node built by a Create factory after SyncParent,
 * or null after rewinding to the root index.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Recognises IS [NOT] NULL after l. The optional NOT is handled as two attempts over the
        /// same position: first with NOT consumed, then, through the loop, from the point saved
        /// just after IS without it. For "x IS NULL", NOT fails against NULL, the loop restores to
        /// just after IS, clears notToken and matches NULL, so the factory receives a null
        /// notToken.
        /// </summary>
        protected virtual SqlNullPredicate NullPredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // The 1 bit of flags marks that the attempt without NOT has already been made, or that
            // there is nothing left to try, so the retry loop runs at most twice.
            uint flags = 0u;
            int rootIndex = 0;

            Token isToken = null;
            Token notToken = null;
            // savedNot holds the value notToken is set back to when the loop falls back to the
            // attempt without NOT; it is still null whenever it is assigned, so the retry always
            // drops a matched NOT.
            Token savedNot = notToken;
            bool proceed = false;

            if (s.MλAlloc(ref cursor))
            {
                // rootIndex is the position every failure path resets to, taken right after
                // allocation so that nothing this rule reads stays consumed when it fails.
                rootIndex = cursor.c.RootIndex;
                // An empty fragment cannot hold IS; no Save has been made yet, so only Reset is
                // needed, not Rollback.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                // IS is mandatory: on any other token the rule rewinds to the root index and
                // returns null without entering the retry loop.
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IS, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                this.MλMatched(cursor.c.Value);
                isToken = cursor.c.Value;
                // Save marks the position right after IS; the retry branch Restores to it, and the
                // final Rollback pairs with it.
                cursor.c.Save();
                // With no token after IS there is no NOT to try, so the 1 bit is set at once and
                // the loop makes a single attempt, whose MoveNext then fails and ends the rule
                // with null.
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    proceed = true;
                }
                else
                {
                    // The mask keeps every bit except the 1 bit, so clearing it lets a failed
                    // attempt with NOT fall through to the retry without it.
                    flags &= 4294967294u;
                    savedNot = notToken;
                    // When the token after IS is not NOT, proceed stays false, so the first loop
                    // pass skips matching and goes straight to the retry, which re-reads that same
                    // token as the NULL candidate.
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            // Each pass tries to read NULL at the current position; a pass that does not return
            // either breaks, because the flag is already set, or restores to just after IS, drops
            // NOT and tries once more.
            while (true)
            {
                // proceed is false only after NOT failed on the first pass; a MoveNext that finds
                // no more tokens also ends the pass without a match.
                if (proceed && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token nullToken = cursor.c.Value;
                        // The factory result is itself tested with MλIsFail, so a rejected node
                        // counts as a failed attempt and can still lead to the retry without NOT.
                        SqlNullPredicateIsNotNull isNotNull = CreateNullPredicateIsNotNull(isToken, notToken, nullToken);
                        if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(isNotNull))
                        {
                            // SyncParent is the last cursor step on every successful path in this
                            // class; callers such as IsTrueFalsePredicate follow a successful
                            // sub-rule call with Sync and Commit.
                            cursor.c.SyncParent();
                            return CreateNullPredicate(l, isNotNull);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }

                if ((flags & 1u) != 0u)
                    break;

                // Rewinds to the mark saved just after IS and puts back the saved NOT value before
                // the second attempt, setting the flag so there is no third.
                cursor.c.Restore();
                flags |= 1u;
                notToken = savedNot;
                proceed = true;
            }

            // Both attempts failed: Rollback releases the Save made after IS, and Reset returns
            // the cursor to the fragment's root index before null signals failure.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a single TRUE or FALSE keyword as an ordered choice: TRUE is tried first and, if
        /// it fails, FALSE is tested against the same current token, since no MoveNext happens
        /// between the two checks. On success the keyword token is wrapped by
        /// CreateTrueFalseKeyword; otherwise the cursor is rolled back and reset, and null is
        /// returned.
        /// </summary>
        protected virtual SqlTrueFalseKeyword TrueFalseKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            bool matched;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails at once with only a Reset, as no Save has been made.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                // Save comes before the keyword checks so that the Rollback on failure has a
                // matching mark.
                cursor.c.Save();
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TRUE, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Restore();
                matched = false;
            }

            if (!matched)
            {
                // Reads cursor.c.Value again rather than advancing, so FALSE is accepted in the
                // same slot where TRUE was rejected; each check reports its own MλMatched or
                // MλFailed.
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FALSE, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
            }

            if (matched)
            {
                // The matched token is captured before SyncParent and passed unchanged to the
                // factory.
                Token keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateTrueFalseKeyword(keyword);
            }

            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognises IS [NOT] TRUE or IS [NOT] FALSE after l, with the same IS check and
        /// two-attempt NOT handling as NullPredicate, but the final keyword comes from the
        /// TrueFalseKeyword sub-rule instead of a single token match. The resulting node carries l,
        /// the IS token, the optional NOT token and the keyword node.
        /// </summary>
        protected virtual SqlIsTrueFalsePredicate IsTrueFalsePredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;

            Token isToken = null;
            Token notToken = null;
            Token savedNot = notToken;
            bool proceed = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IS, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                this.MλMatched(cursor.c.Value);
                isToken = cursor.c.Value;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    proceed = true;
                }
                else
                {
                    flags &= 4294967294u;
                    savedNot = notToken;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                // Unlike NullPredicate there is no MoveNext here; TrueFalseKeyword makes its own
                // first MoveNext on the fragment created from the cursor's current position, after
                // NOT or, on the retry, after IS.
                if (proceed)
                {
                    // Save before the sub-rule lets a failed TrueFalseKeyword be undone with
                    // Rollback, leaving the cursor where the flag test and Restore that follow
                    // expect it.
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlTrueFalseKeyword keyword = TrueFalseKeyword(in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(keyword))
                        cursor.c.Rollback();
                    else
                    {
                        // Sync followed by Commit accepts the sub-rule's result and settles the
                        // Save mark; the same pattern of Save, sub-rule call, then Sync plus
                        // Commit or Rollback surrounds every sub-rule call in this class.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateTrueFalsePredicate(l, isToken, notToken, keyword);
                    }
                }

                if ((flags & 1u) != 0u)
                    break;

                cursor.c.Restore();
                flags |= 1u;
                notToken = savedNot;
                proceed = true;
            }

            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognises [NOT] BETWEEN lower AND upper after l. Unlike the IS rules, NOT is the very
        /// first token, so the Save for the retry is taken at the root before anything is read.
        /// Each bound is a UnaryExpression passed as the left operand to AddExpression; both bounds
        /// and the NOT, BETWEEN and AND tokens go into CreateBetweenPredicatePart2, whose result is
        /// combined with l. For "BETWEEN 1 AND 5", BETWEEN fails as NOT, the retry restores to the
        /// root and matches BETWEEN, and notToken stays null.
        /// </summary>
        protected virtual SqlBetweenPredicate BetweenPredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;

            Token notToken = null;
            Token savedNot = notToken;
            bool proceed = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // An empty fragment sets the 1 bit, so the single loop attempt fails on
                    // MoveNext and the rule returns null.
                    flags |= 1u;
                    proceed = true;
                }
                else
                {
                    flags &= 4294967294u;
                    savedNot = notToken;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                if (proceed && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BETWEEN, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token betweenToken = cursor.c.Value;
                        // Each bound is parsed in two steps, each with its own Save and Sync plus
                        // Commit: first a UnaryExpression, then AddExpression continuing from that
                        // result, so a bound can extend past a single unary term into whatever
                        // AddExpression accepts.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlExpr lowerUnary = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(lowerUnary))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlExpr lower = AddExpression(lowerUnary, in fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(lower))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // After the lower bound the next token must be AND; a missing
                                // token or any other token ends this attempt, and the flag test
                                // below decides whether to try again without NOT.
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._AND, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        Token andToken = cursor.c.Value;
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        SqlExpr upperUnary = UnaryExpression(in fragment);
                                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(upperUnary))
                                            cursor.c.Rollback();
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlExpr upper = AddExpression(upperUnary, in fragment);
                                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(upper))
                                                cursor.c.Rollback();
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                // Any failure between BETWEEN and here falls through
                                                // to the flag test, so a NOT BETWEEN whose bounds
                                                // fail to parse is retried once from the root
                                                // without NOT, where the NOT token then fails to
                                                // match BETWEEN and the rule returns null.
                                                SqlBetweenPredicatePart2 part = CreateBetweenPredicatePart2(notToken, betweenToken, lower, andToken, upper);
                                                if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(part))
                                                {
                                                    cursor.c.SyncParent();
                                                    return CreateBetweenPredicate(l, part);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }

                if ((flags & 1u) != 0u)
                    break;

                cursor.c.Restore();
                flags |= 1u;
                notToken = savedNot;
                proceed = true;
            }

            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognises [NOT] IN operand after l, with NOT handled exactly as in BetweenPredicate;
        /// the operand is a single UnaryExpression with no AddExpression step, and l, the optional
        /// NOT, the IN token and the operand are passed to CreateInPredicate.
        /// </summary>
        protected virtual SqlInPredicate InPredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;

            Token notToken = null;
            Token savedNot = notToken;
            bool proceed = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    proceed = true;
                }
                else
                {
                    flags &= 4294967294u;
                    savedNot = notToken;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                if (proceed && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IN, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token inToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // The entire right side is whatever one UnaryExpression call accepts; a
                        // failure rolls back to just after IN and falls to the retry logic.
                        SqlExpr operand = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateInPredicate(l, notToken, inToken, operand);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }

                if ((flags & 1u) != 0u)
                    break;

                cursor.c.Restore();
                flags |= 1u;
                notToken = savedNot;
                proceed = true;
            }

            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries four period comparisons in fixed order on the same fragment and returns the first
        /// that succeeds: EQUALS with a unary operand, CONTAINS with a unary operand extended by
        /// AddExpression, and [IMMEDIATELY] PRECEDES and [IMMEDIATELY] SUCCEEDS with unary
        /// operands. Each alternative allocates a fresh cursor from s after the previous one is
        /// reset to its root index. The optional IMMEDIATELY uses the same two-attempt scheme as
        /// NOT elsewhere, with the 1 bit of flags for PRECEDES and the 2 bit for SUCCEEDS. For "p
        /// PRECEDES q", EQUALS and CONTAINS fail on the first token, IMMEDIATELY fails, the retry
        /// matches PRECEDES, and CreatePeriodPrecedes receives l and q.
        /// </summary>
        protected virtual SqlExpr PeriodExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;
            Fragment<Token> fragment;

            // The first two alternatives have no optional token, so they need no Save before
            // reading and no retry loop; a mismatch only reports MλFailed and falls through to the
            // reset.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EQUALS, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token equalsToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr operand = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreatePeriodEqualsExpression(l, equalsToken, operand);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            // Reset returns the cursor to the root before the next alternative reallocates from s,
            // so the next alternative reads the same leading token again.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONTAINS, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token containsToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr unary = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(unary))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // CONTAINS is the only period form whose operand also runs through
                            // AddExpression after UnaryExpression; the other three stop at the
                            // unary operand.
                            SqlExpr operand = AddExpression(unary, in fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreatePeriodContainsExpression(l, containsToken, operand);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(rootIndex);

            // precedesImmediately serves both as the optional IMMEDIATELY token and as the switch
            // between the plain and the IMMEDIATELY PRECEDES node.
            Token precedesImmediately = null;
            Token savedPrecedesImmediately = precedesImmediately;
            bool proceed = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Saved at the root, since IMMEDIATELY would be the first token; the retry
                // restores here and reads that same token as the PRECEDES candidate.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    proceed = true;
                }
                else
                {
                    flags &= 4294967294u;
                    savedPrecedesImmediately = precedesImmediately;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IMMEDIATELY, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        precedesImmediately = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                if (proceed && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PRECEDES, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token precedesToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr operand = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // A null precedesImmediately means the attempt without IMMEDIATELY
                            // succeeded, so the plain node is built; otherwise the IMMEDIATELY
                            // token is passed to the separate factory.
                            if (precedesImmediately is null)
                                return CreatePeriodPrecedes(l, precedesToken, operand);
                            return CreatePeriodImPrecedes(l, precedesImmediately, precedesToken, operand);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }

                if ((flags & 1u) != 0u)
                    break;

                cursor.c.Restore();
                flags |= 1u;
                precedesImmediately = savedPrecedesImmediately;
                proceed = true;
            }

            // Rollback pairs with the Save at the root of this alternative before the reset; the 1
            // bit left set here does not affect the SUCCEEDS alternative, which tracks its state
            // in the 2 bit.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);

            Token succeedsImmediately = null;
            Token savedSucceedsImmediately = succeedsImmediately;
            proceed = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    flags |= 2u;
                    proceed = true;
                }
                else
                {
                    // This mask clears only the 2 bit, leaving the 1 bit from the PRECEDES
                    // alternative untouched.
                    flags &= 4294967293u;
                    savedSucceedsImmediately = succeedsImmediately;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IMMEDIATELY, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        succeedsImmediately = cursor.c.Value;
                        proceed = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                if (proceed && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SUCCEEDS, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token succeedsToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr operand = UnaryExpression(in fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            if (succeedsImmediately is null)
                                return CreatePeriodSucceeds(l, succeedsToken, operand);
                            return CreatePeriodImSucceeds(l, succeedsImmediately, succeedsToken, operand);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }

                // The same retry test as above on the 2 bit: stop after the attempt without
                // IMMEDIATELY, otherwise restore to the root and try SUCCEEDS without IMMEDIATELY.
                if ((flags & 2u) != 0u)
                    break;

                cursor.c.Restore();
                flags |= 2u;
                succeedsImmediately = savedSucceedsImmediately;
                proceed = true;
            }

            // All four alternatives failed; the cursor is rolled back and reset to the root index,
            // and null tells the caller that no period expression follows l.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
