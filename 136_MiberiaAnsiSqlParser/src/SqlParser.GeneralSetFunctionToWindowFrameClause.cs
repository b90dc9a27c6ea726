/*
 * Parses ANSI SQL general set functions, set quantifiers and window frame clauses from a token
 * fragment, with each method walking its own CursorForFragment over the tokens. GeneralSetFunction
 * matches an aggregate keyword such as AVG or COUNT, then an opening parenthesis, an optional
 * quantifier from SetQuantifier, an expression and a closing parenthesis, and builds the node
 * through CreateGeneralSetFunction. SetQuantifier first asks IsQuantifierInvalid whether ALL or
 * DISTINCT is directly followed by a dot, and in that case returns null so the keyword is not
 * taken as a quantifier. WindowFrameClause requires units and an extent and treats the exclusion
 * as optional. Returns with a result call SyncParent first, while most failing returns reset the
 * cursor to the root index recorded at the start and yield null.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.Parser


{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser

    {
        /// <summary>
        /// Tries fifteen head keywords in order against the same first token: AVG, then MAX, MIN,
        /// SUM, EVERY, ANY_, SOME, COUNT, STDDEV_POP, STDDEV_SAMP, VAR_SAMP, VAR_POP, COLLECT,
        /// FUSION and INTERSECTION. After each matching head it attempts the parenthesised argument
        /// list, and the first complete match is returned.
        /// </summary>
        protected virtual SqlGeneralSetFunction GeneralSetFunction(in Fragment<Token> s)
        {
            var alloc = new CursorForFragment<Token>();
            // Bit 0 records that the retry of the arguments without a quantifier has been used,
            // and bits 1 to 14 record which head keywords from MAX to INTERSECTION have already
            // been tried.
            var r = default(uint);
            var tries_0 = 0;
            var p_0 = default(Token);
            var p_1 = default(Token);
            var p_2 = default(SqlSetQuantifier);
            // p_2_AR holds the quantifier accepted so far, and p_2_Accumulate keeps its value from
            // before the quantifier attempt so the retry can put it back.
            var p_2_AR = default(SqlSetQuantifier);
            var p_2_Accumulate = p_2_AR;
            var p_3 = default(SqlExpr);
            var p_4 = default(SqlExpr);
            var p_5 = default(Token);
            var headMatched = false;
            var resumeArguments = false;
            if (s.MλAlloc(ref alloc))
            {
                // Every failing path after this point resets to this root index, so the caller's
                // fragment is left where it started.
                tries_0 = alloc.c.RootIndex;
                // An empty fragment has no head token, so there is nothing to match.
                if (!alloc.c.MoveNext())
                {
                    alloc.c.Reset(tries_0);
                    return null;
                }

                // This Save is taken with the cursor on the head token, and it pairs with the
                // Restore after the argument block. That lets each later keyword alternative
                // compare the same token.
                alloc.c.Save();
                // Marks every head alternative as untried for this call.
                r &= ~(1u << 14);
                r &= ~(1u << 13);
                r &= ~(1u << 12);
                r &= ~(1u << 11);
                r &= ~(1u << 10);
                r &= ~(1u << 9);
                r &= ~(1u << 8);
                r &= ~(1u << 7);
                r &= ~(1u << 6);
                r &= ~(1u << 5);
                r &= ~(1u << 4);
                r &= ~(1u << 3);
                r &= ~(1u << 2);
                r &= ~(1u << 1);
                // AVG is checked outside the loop; the loop only tries the remaining keywords.
                headMatched = alloc.c.Value != null &&
                              alloc.c.Value.MλMatch(Tokens._AVG, this, default(RObjectType));
                if (headMatched)
                {
                    MλMatched(alloc.c.Value);
                }
                else
                {
                    MλFailed(alloc.c.Value);
                }
            }
            else
            {
                return null;
            }

            while (true)
            {
                if (headMatched || resumeArguments)
                {
                    var argumentsOpened = resumeArguments;
                    var tryExpression = false;
                    if (!resumeArguments)
                    {
                        // Keeps the head keyword token for the node before the cursor moves on to
                        // the parenthesis.
                        p_0 = alloc.c.Value;
                        if (alloc.c.MoveNext())
                        {
                            if (alloc.c.Value != null &&
                                alloc.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                            {
                                MλMatched(alloc.c.Value);
                                p_1 = alloc.c.Value;
                                // Two marks are taken here. The outer one, just after the
                                // parenthesis, is where the retry restores to, and the inner one
                                // is undone or committed by the quantifier attempt.
                                alloc.c.Save();
                                r &= ~1u;
                                p_2_Accumulate = p_2_AR;
                                alloc.c.Save();
                                p_2 = this.SetQuantifier(alloc.c.CreateFragment());
                                // When no quantifier is found, tryExpression stays false, so the
                                // expression is only parsed on the retry pass.
                                if (p_2.MλIsFail())
                                {
                                    alloc.c.Rollback();
                                }
                                else
                                {
                                    alloc.c.Sync();
                                    alloc.c.Commit();
                                    p_2_AR = p_2;
                                    tryExpression = true;
                                }

                                // The argument loop is entered once the parenthesis matched,
                                // whether or not a quantifier was found.
                                argumentsOpened = true;
                            }
                            else
                            {
                                // Without an opening parenthesis the argument loop is skipped, and
                                // the head alternatives continue after the Restore.
                                MλFailed(alloc.c.Value);
                            }
                        }
                    }

                    resumeArguments = false;
                    // Runs at most twice. For COUNT(DISTINCT x) the first pass parses x after the
                    // quantifier and returns. For AVG(x) the quantifier fails, the first pass
                    // skips the expression, and the second pass parses x from just after the
                    // parenthesis.
                    while (argumentsOpened)
                    {
                        if (tryExpression)
                        {
                            alloc.c.Save();
                            p_3 = this.Expression(alloc.c.CreateFragment());
                            if (p_3.MλIsFail())
                            {
                                alloc.c.Rollback();
                            }
                            else
                            {
                                alloc.c.Sync();
                                alloc.c.Commit();
                                // p_4 keeps the committed expression so the node can be built once
                                // the closing parenthesis is confirmed.
                                p_4 = p_3;
                                // The closing parenthesis must directly follow the expression.
                                // Anything else falls through to the retry or to failure.
                                if (alloc.c.MoveNext())
                                {
                                    if (alloc.c.Value != null &&
                                        alloc.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        MλMatched(alloc.c.Value);
                                        p_5 = alloc.c.Value;
                                        alloc.c.SyncParent();
                                        // The node receives the head, the opening parenthesis, the
                                        // accepted quantifier (possibly still default), the
                                        // expression and the closing parenthesis.
                                        return CreateGeneralSetFunction(p_0, p_1, p_2_AR, p_4, p_5);
                                    }

                                    MλFailed(alloc.c.Value);
                                }
                            }
                        }

                        // The retry returns to the position after the parenthesis and restores the
                        // quantifier to its earlier value. The expression is then parsed from
                        // there, so a failed parse after a quantifier is tried once more with the
                        // quantifier tokens read as part of the expression.
                        if ((r & 1u) == 0u)
                        {
                            r |= 1u;
                            alloc.c.Restore();
                            p_2_AR = p_2_Accumulate;
                            tryExpression = true;
                            continue;
                        }

                        // Both passes failed, so the argument attempt is abandoned for this head
                        // keyword.
                        alloc.c.Rollback();
                        argumentsOpened = false;
                    }

                    // Brings the cursor back to the mark taken on the head token, so the next
                    // alternative sees that token again.
                    alloc.c.Restore();
                }

                // Cleared so that the argument block only runs again if a later alternative
                // matches.
                headMatched = false;

                // Each alternative is guarded by its own bit, so it is tried at most once per
                // call. A match sets headMatched and continues, which re-enters the argument block
                // for that keyword.
                if ((r & (1u << 1)) == 0u)
                {
                    r |= 1u << 1;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._MAX, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 2)) == 0u)
                {
                    r |= 1u << 2;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._MIN, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 3)) == 0u)
                {
                    r |= 1u << 3;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._SUM, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 4)) == 0u)
                {
                    r |= 1u << 4;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._EVERY, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 5)) == 0u)
                {
                    r |= 1u << 5;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._ANY_, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 6)) == 0u)
                {
                    r |= 1u << 6;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._SOME, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 7)) == 0u)
                {
                    r |= 1u << 7;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._COUNT, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 8)) == 0u)
                {
                    r |= 1u << 8;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._STDDEV_POP, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 9)) == 0u)
                {
                    r |= 1u << 9;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._STDDEV_SAMP, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 10)) == 0u)
                {
                    r |= 1u << 10;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._VAR_SAMP, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 11)) == 0u)
                {
                    r |= 1u << 11;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._VAR_POP, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 12)) == 0u)
                {
                    r |= 1u << 12;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._COLLECT, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 13)) == 0u)
                {
                    r |= 1u << 13;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._FUSION, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                if ((r & (1u << 14)) == 0u)
                {
                    r |= 1u << 14;
                    if (alloc.c.Value != null && alloc.c.Value.MλMatch(Tokens._INTERSECTION, this,
                            default(RObjectType)))
                    {
                        MλMatched(alloc.c.Value);
                        headMatched = true;
                        continue;
                    }

                    MλFailed(alloc.c.Value);
                }

                // Every head alternative has been tried without a full match, so the head mark is
                // dropped and the method fails.
                alloc.c.Rollback();
                break;
            }

            alloc.c.Reset(tries_0);
            return null;
        }

        /// <summary>
        /// A lookahead that reports true when the fragment starts with ALL followed by a dot, or
        /// DISTINCT followed by a dot, and otherwise returns null. SetQuantifier uses it to refuse
        /// those keywords as quantifiers.
        /// </summary>
        protected virtual bool? IsQuantifierInvalid(in Fragment<Token> s)
        {
            var alloc = new CursorForFragment<Token>();
            var tries_0 = 0;
            var p_0 = default(Token);
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                if (alloc.c.MoveNext())
                {
                    if (!(alloc.c.Value != null &&
                          alloc.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType))))
                    {
                        MλFailed(alloc.c.Value);
                    }
                    else
                    {
                        MλMatched(alloc.c.Value);
                        // Reads the token one position after the current one into p_0 and tests it
                        // for a dot.
                        if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref alloc.c, 1, ref p_0))
                        {
                            if (!(p_0 != null &&
                                  p_0.MλMatch(Tokens._DOT, this, default(RObjectType))))
                            {
                                MλFailed(p_0);
                            }
                            else
                            {
                                MλMatched(p_0);
                                // A match syncs the parent before reporting true, just as a
                                // successful parse does.
                                alloc.c.SyncParent();
                                return true;
                            }
                        }
                    }
                }
            }

            // Resets between the two alternatives so that DISTINCT is tested from the same
            // starting token as ALL.
            alloc.c.Reset(tries_0);

            var p_1 = default(Token);
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                if (alloc.c.MoveNext())
                {
                    if (!(alloc.c.Value != null &&
                          alloc.c.Value.MλMatch(Tokens._DISTINCT, this, default(RObjectType))))
                    {
                        MλFailed(alloc.c.Value);
                    }
                    else
                    {
                        MλMatched(alloc.c.Value);
                        if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref alloc.c, 1, ref p_1))
                        {
                            if (!(p_1 != null &&
                                  p_1.MλMatch(Tokens._DOT, this, default(RObjectType))))
                            {
                                MλFailed(p_1);
                            }
                            else
                            {
                                MλMatched(p_1);
                                alloc.c.SyncParent();
                                return true;
                            }
                        }
                    }
                }
            }

            alloc.c.Reset(tries_0);
            // Neither keyword-dot pair was found, so the result is null rather than false.
            return default(bool?);
        }


        /// <summary>
        /// Returns a DISTINCT or ALL quantifier node for the first token, or null. The dot check
        /// runs first, so that DISTINCT or ALL followed by a dot yields null instead of a
        /// quantifier.
        /// </summary>
        protected virtual SqlSetQuantifier SetQuantifier(in Fragment<Token> s)
        {
            var alloc = new CursorForFragment<Token>();
            var tries_0 = 0;
            Fragment<Token> r_0;
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                alloc.c.Save();
                r_0 = alloc.c.CreateFragment();
                // When the lookahead does not test as a failure, its position is committed and
                // null is returned. That is the same result as when no quantifier keyword is
                // present at all.
                if (IsQuantifierInvalid(r_0).MλIsFail())
                {
                    alloc.c.Rollback();
                }
                else
                {
                    alloc.c.Sync();
                    alloc.c.Commit();
                    alloc.c.SyncParent();
                    return null;
                }
            }

            // Resets before each keyword alternative so that each one reads the first token of the
            // fragment.
            alloc.c.Reset(tries_0);

            var p_1 = default(Token);
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                if (alloc.c.MoveNext())
                {
                    if (!(alloc.c.Value != null &&
                          alloc.c.Value.MλMatch(Tokens._DISTINCT, this, default(RObjectType))))
                    {
                        MλFailed(alloc.c.Value);
                    }
                    else
                    {
                        MλMatched(alloc.c.Value);
                        p_1 = alloc.c.Value;
                        alloc.c.SyncParent();

                        // DISTINCT is tried before ALL. Each alternative consumes exactly one
                        // token.
                        return CreateSetQuantifierDistinct(p_1);
                    }
                }
            }

            alloc.c.Reset(tries_0);

            var p_2 = default(Token);
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                if (alloc.c.MoveNext())
                {
                    if (!(alloc.c.Value != null &&
                          alloc.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType))))
                    {
                        MλFailed(alloc.c.Value);
                    }
                    else
                    {
                        MλMatched(alloc.c.Value);
                        p_2 = alloc.c.Value;
                        alloc.c.SyncParent();

                        return CreateSetQuantifierAll(p_2);
                    }
                }
            }

            alloc.c.Reset(tries_0);
            // Neither keyword matched, so there is no quantifier and the cursor stays at its
            // start.
            return null;
        }

        /// <summary>
        /// Builds a window frame clause from required units and extent plus an optional exclusion.
        /// Missing units or a missing extent fails the whole clause.
        /// </summary>
        protected virtual SqlWindowFrameClause WindowFrameClause(in Fragment<Token> s)
        {
            // Bit 0 records that the path without an exclusion has been taken.
            var r = default(uint);
            var tries_0 = 0;
            var p_0 = default(SqlWindowFrameUnits);
            var p_1 = default(SqlWindowFrameExtent);
            var p_2 = default(SqlWindowFrameExclusion);
            var p_2_AR = default(SqlWindowFrameExclusion);
            var p_2_Accumulate = p_2_AR;
            var alloc = new CursorForFragment<Token>();
            var p_0_2 = default(SqlWindowFrameUnits);
            var p_1_2 = default(SqlWindowFrameExtent);
            if (s.MλAlloc(ref alloc))
            {
                tries_0 = alloc.c.RootIndex;
                alloc.c.Save();
                // Units come first. A failure here discards the mark and resets the cursor to its
                // start.
                p_0 = this.WindowFrameUnits(alloc.c.CreateFragment());
                if (p_0.MλIsFail())
                {
                    alloc.c.Rollback();
                    alloc.c.Reset(tries_0);
                    return null;
                }

                alloc.c.Sync();
                alloc.c.Commit();
                // The _2 copies keep the units and extent for either of the two
                // CreateWindowFrameClause calls further down.
                p_0_2 = p_0;
                alloc.c.Save();
                p_1 = this.WindowFrameExtent(alloc.c.CreateFragment());
                if (p_1.MλIsFail())
                {
                    alloc.c.Rollback();
                    alloc.c.Reset(tries_0);
                    return null;
                }

                alloc.c.Sync();
                alloc.c.Commit();
                p_1_2 = p_1;
                // The outer mark is where the path without an exclusion restores to. The inner
                // mark is undone or committed by the exclusion attempt.
                alloc.c.Save();
                r &= ~1u;
                p_2_Accumulate = p_2_AR;
                alloc.c.Save();
                p_2 = this.WindowFrameExclusion(alloc.c.CreateFragment());
                if (p_2.MλIsFail())
                {
                    // A missing exclusion is not an error. Control falls through to the optional
                    // path below.
                    alloc.c.Rollback();
                }
                else
                {
                    alloc.c.Sync();
                    alloc.c.Commit();
                    p_2_AR = p_2;
                    alloc.c.SyncParent();
                    return CreateWindowFrameClause(p_0_2, p_1_2, p_2_AR);
                }
            }
            else
            {
                return null;
            }

            // Restores to the position after the extent and puts the exclusion back to its earlier
            // default value. The clause is then built without an exclusion, so for example ROWS
            // with an extent but no exclusion still succeeds.
            if ((r & 1u) == 0u)
            {
                r |= 1u;
                alloc.c.Restore();
                p_2_AR = p_2_Accumulate;
                alloc.c.SyncParent();
                return CreateWindowFrameClause(p_0_2, p_1_2, p_2_AR);
            }

            // Drops the mark taken after the extent and resets the cursor before reporting no
            // match.
            alloc.c.Rollback();
            alloc.c.Reset(tries_0);
            return null;
        }
    }
}
