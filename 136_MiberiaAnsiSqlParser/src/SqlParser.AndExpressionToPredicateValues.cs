/*
 * Recognizes the AND level of a SQL condition and the NOT and predicate layers beneath it, as
 * recursive-descent methods that each take a token fragment and return a SqlExpr, or null when
 * nothing matches. AndExpression parses one NotExpression and then folds each following AND clause
 * into a left-nested tree through CreateGeneralAndExpression. The NOT-handling methods look at the
 * token after a leading NOT and treat the NOT as negation only when that token is not a keyword
 * such as BETWEEN, LIKE or IN; otherwise they parse the fragment again without the negation.
 * PredicateValues parses an AddExpression and then applies PredicateRightValues for as long as it
 * succeeds. All methods pair each Save with a Commit, which keeps the tokens read, or a Rollback,
 * which drops them, and a failed method resets to the root index it captured so that the caller
 * sees no tokens consumed.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using CursorOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region Recognizers

        /// <summary>
        /// Parses NotExpression operands joined by AND and returns the left-nested result; for a
        /// AND b AND c it builds the AND of (the AND of a and b) and c through two
        /// CreateGeneralAndExpression calls. l goes only to the first NotExpression, and the right
        /// operand of each AND is parsed without it. Returns null, with the cursor reset, only when
        /// the first NotExpression fails; a failing later clause just ends the chain.
        /// </summary>
        protected virtual SqlExpr AndExpression(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Stays 0 if no cursor can be allocated, and that value is what the final Reset then
            // uses.
            var cRootIndex = 0;
            // r and nd hold the latest right operand and AND token; they are copied into q so that
            // a clause abandoned part-way can be undone.
            SqlExpr r = null;
            Token nd = null;
            // When MλAlloc returns false, nothing is parsed and control goes straight to the reset
            // and the null result.
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                // NotExpression
                cursor.c.Save();
                // The leading operand is mandatory: if it fails, the Rollback drops whatever it
                // read and the method falls through to the reset.
                var first = NotExpression(l, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(first))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // Sync followed by Commit keeps the tokens the operand consumed and closes the
                    // restore point opened by the Save above.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    l = first;
                    (SqlExpr l, SqlExpr r, Token nd) q = default;
                    // Cleared only when the tokens run out; it stays true when a token is present
                    // but fails to continue the chain.
                    var restore = true;
                    while (true)
                    {
                        // Each iteration opens a restore point that covers the AND token and both
                        // operand steps. It is committed only after a complete clause, so a
                        // dangling AND is left unconsumed: for x AND y AND followed by nothing
                        // NotUnaryExpression accepts, the second AND is rolled back and the result
                        // is the AND of x and y.
                        cursor.c.Save();
                        // Running out of tokens is a normal end of the chain.
                        if (!cursor.c.MoveNext())
                        {
                            restore = false;
                            break;
                        }
                        // Snapshot of the state before this clause, put back after the loop if the
                        // clause is abandoned.
                        q = (l, r, nd);
                        // AND
                        if (!(cursor.c.Value?.MλMatch(Tokens._AND, this, default(RObjectType)) ?? false))
                        {
                            // A token other than AND ends the chain; it is reported through
                            // MλFailed, and the outer Rollback leaves it for the caller.
                            MλFailed(cursor.c.Value);
                            break;
                        }
                        MλMatched(cursor.c.Value);
                        // The AND token is kept so it can be handed to CreateGeneralAndExpression.
                        nd = cursor.c.Value;

                        // NotUnaryExpression
                        cursor.c.Save();
                        // The right operand starts with NotUnaryExpression, which takes a leading
                        // NOT as negation only when no keyword such as LIKE or BETWEEN follows it.
                        var right = NotUnaryExpression(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(right))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        r = right;

                        // NotExpression
                        cursor.c.Save();
                        // The unary operand becomes the left input of NotExpression, so whatever
                        // PredicateValues parses after it extends it. If this step fails, the
                        // whole clause, AND included, is dropped.
                        var predicate = NotExpression(r, cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(predicate))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        r = predicate;

                        // A failure from CreateGeneralAndExpression also ends the loop, and the
                        // whole clause is rolled back.
                        var expr = CreateGeneralAndExpression(l, nd, r);
                        if (FailOps.MλIsFail(expr))
                        {
                            break;
                        }
                        // The accumulated left side grows only here, so l never holds a
                        // half-parsed clause.
                        l = expr;
                        // Closes the per-iteration restore point opened at the top of the loop.
                        cursor.c.Commit();
                    }
                    // After a break caused by an abandoned clause, l, r and nd go back to their
                    // values from before that clause.
                    if (restore)
                    {
                        l = q.l;
                        r = q.r;
                        nd = q.nd;
                    }
                    // Every exit from the loop leaves that iteration's Save open, including the
                    // out-of-tokens case, so this Rollback rewinds to just after the last complete
                    // clause.
                    cursor.c.Rollback();
                    // Hands the position reached back to the caller's cursor.
                    cursor.c.SyncParent();
                    return l;
                }
            }
            // Failure path: the cursor returns to the root index captured at entry, and null
            // signals no match.
            cursor.c.Reset(cRootIndex);
            return null;
        }


        /// <summary>
        /// Recognizes NOT, then a UnaryExpression, then the PredicateValues tail that extends that
        /// operand, and wraps the result with CreateNotExpression. Unlike the overloads below, it
        /// has no keyword lookahead and no non-negated alternative, so a fragment that does not
        /// start with NOT yields null.
        /// </summary>
        protected virtual SqlExpr NotExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var cRootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                // An empty fragment fails here and reaches the reset.
                if (cursor.c.MoveNext())
                {
                    // NOT
                    if (!(cursor.c.Value?.MλMatch(Tokens._NOT, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        // The NOT token is captured before the cursor moves on, because
                        // CreateNotExpression needs it.
                        var notToken = cursor.c.Value;
                        // UnaryExpression
                        cursor.c.Save();
                        var operand = UnaryExpression(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(operand))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // PredicateValues
                            cursor.c.Save();
                            // The operand is the left input of PredicateValues, so the negation
                            // covers the operand together with any tail parsed after it, not only
                            // the operand.
                            var predicate = PredicateValues(operand, cursor.c.CreateFragment());
                            if (FailOps.MλIsFail(predicate))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // Both inner Saves are committed at this point, so the span from
                                // NOT to the end of the predicate is handed back to the caller.
                                cursor.c.SyncParent();
                                return CreateNotExpression(notToken, predicate);
                            }
                        }
                    }
                }
            }
            // Any failed step lands here, and the cursor returns to the entry root index.
            cursor.c.Reset(cRootIndex);
            return null;
        }


        /// <summary>
        /// Tries two alternatives in order: a NOT that negates a following UnaryExpression, then a
        /// plain UnaryExpression. The first is used only when the token after NOT is none of
        /// BETWEEN, LIKE, IN, SIMILAR, LIKE_REGEX, MEMBER or SUBMULTISET. So NOT x becomes a
        /// negation of x, while NOT IN falls to the second alternative, which starts over from the
        /// first token of the fragment. Returns null only when both alternatives fail.
        /// </summary>
        protected virtual SqlExpr NotUnaryExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Each bit marks one keyword test below as done: bit 0 for LIKE up to bit 5 for
            // SUBMULTISET.
            var flags = 0u;
            var cRootIndex = 0;
            Token next = null;
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NOT
                    if (!(cursor.c.Value?.MλMatch(Tokens._NOT, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        // Puts the item at relative position 1 into next for the keyword tests; if
                        // there is no such item, the NOT alternative is skipped.
                        if (CursorOps.GetRelativeItem(ref cursor.c, 1, ref next))
                        {
                            // The flag bits are cleared before the keyword tests run.
                            flags &= ~(1u << 6);
                            flags &= ~(1u << 5);
                            flags &= ~(1u << 4);
                            flags &= ~(1u << 3);
                            flags &= ~(1u << 2);
                            flags &= ~(1u << 1);
                            flags &= ~1u;
                            // BETWEEN
                            if (!(next?.MλMatch(Tokens._BETWEEN, this, default(RObjectType)) ?? false))
                            {
                                // The token after NOT is not BETWEEN, so the other keywords are
                                // tested in turn, each only while no earlier one has matched and
                                // its own flag bit is still clear.
                                MλFailed(next);
                                // Becomes true at the first listed keyword that next matches,
                                // which suppresses all later tests.
                                var excluded = false;
                                if (!excluded && (flags & 1u) == 0u)
                                {
                                    flags |= 1u;
                                    // LIKE
                                    excluded = next?.MλMatch(Tokens._LIKE, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 1)) == 0u)
                                {
                                    flags |= 1u << 1;
                                    // IN
                                    excluded = next?.MλMatch(Tokens._IN, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 2)) == 0u)
                                {
                                    flags |= 1u << 2;
                                    // SIMILAR
                                    excluded = next?.MλMatch(Tokens._SIMILAR, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 3)) == 0u)
                                {
                                    flags |= 1u << 3;
                                    // LIKE_REGEX
                                    excluded = next?.MλMatch(Tokens._LIKE_REGEX, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 4)) == 0u)
                                {
                                    flags |= 1u << 4;
                                    // MEMBER
                                    excluded = next?.MλMatch(Tokens._MEMBER, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 5)) == 0u)
                                {
                                    flags |= 1u << 5;
                                    // SUBMULTISET
                                    excluded = next?.MλMatch(Tokens._SUBMULTISET, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                // Only a NOT followed by an ordinary token is taken as negation
                                // here.
                                if (!excluded)
                                {
                                    var notToken = cursor.c.Value;
                                    // UnaryExpression
                                    cursor.c.Save();
                                    // The negated operand is a single UnaryExpression with no
                                    // predicate tail; in AndExpression, the NotExpression call
                                    // that follows adds that tail.
                                    var operand = UnaryExpression(cursor.c.CreateFragment());
                                    if (FailOps.MλIsFail(operand))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        cursor.c.SyncParent();
                                        return CreateNotExpression(notToken, operand);
                                    }
                                }
                            }
                            else
                            {
                                // A BETWEEN after NOT is recorded as matched but leaves this
                                // alternative, so control reaches the reset and the plain
                                // UnaryExpression attempt.
                                MλMatched(next);
                            }
                        }
                    }
                }
            }
            // Rewinds to the entry root so the second alternative starts at the first token of the
            // fragment again, including a NOT that was rejected above.
            cursor.c.Reset(cRootIndex);

            // Second alternative: a fresh cursor over the same fragment parses a plain
            // UnaryExpression.
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                // UnaryExpression
                cursor.c.Save();
                var operand = UnaryExpression(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(operand))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return operand;
                }
            }
            // Both alternatives failed, so the cursor is reset and null is returned.
            cursor.c.Reset(cRootIndex);
            return null;
        }


        /// <summary>
        /// Same two-alternative shape as NotUnaryExpression, but its body is PredicateValues seeded
        /// with l, and the lookahead also excludes NULL and ILIKE. A NOT followed by an ordinary
        /// token yields CreateNotExpression over the predicate parsed after it. A NOT before
        /// BETWEEN or an excluded keyword, or no leading NOT at all, leads to PredicateValues over
        /// the whole fragment with l. Returns null when both alternatives fail.
        /// </summary>
        protected virtual SqlExpr NotExpression(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bits 0 to 7 mark the eight keyword tests that follow BETWEEN; bit 8 is cleared along
            // with them.
            var flags = 0u;
            var cRootIndex = 0;
            Token next = null;
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NOT
                    if (!(cursor.c.Value?.MλMatch(Tokens._NOT, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        // next receives the item at relative position 1; without one, the negation
                        // alternative is skipped.
                        if (CursorOps.GetRelativeItem(ref cursor.c, 1, ref next))
                        {
                            flags &= ~(1u << 8);
                            flags &= ~(1u << 7);
                            flags &= ~(1u << 6);
                            flags &= ~(1u << 5);
                            flags &= ~(1u << 4);
                            flags &= ~(1u << 3);
                            flags &= ~(1u << 2);
                            flags &= ~(1u << 1);
                            flags &= ~1u;
                            // BETWEEN
                            if (!(next?.MλMatch(Tokens._BETWEEN, this, default(RObjectType)) ?? false))
                            {
                                // After BETWEEN fails, the test order is LIKE, IN, SIMILAR,
                                // LIKE_REGEX, MEMBER, SUBMULTISET, NULL and then ILIKE; the first
                                // match sets excluded and skips every later test.
                                MλFailed(next);
                                var excluded = false;
                                if (!excluded && (flags & 1u) == 0u)
                                {
                                    flags |= 1u;
                                    // LIKE
                                    excluded = next?.MλMatch(Tokens._LIKE, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 1)) == 0u)
                                {
                                    flags |= 1u << 1;
                                    // IN
                                    excluded = next?.MλMatch(Tokens._IN, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 2)) == 0u)
                                {
                                    flags |= 1u << 2;
                                    // SIMILAR
                                    excluded = next?.MλMatch(Tokens._SIMILAR, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 3)) == 0u)
                                {
                                    flags |= 1u << 3;
                                    // LIKE_REGEX
                                    excluded = next?.MλMatch(Tokens._LIKE_REGEX, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 4)) == 0u)
                                {
                                    flags |= 1u << 4;
                                    // MEMBER
                                    excluded = next?.MλMatch(Tokens._MEMBER, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 5)) == 0u)
                                {
                                    flags |= 1u << 5;
                                    // SUBMULTISET
                                    excluded = next?.MλMatch(Tokens._SUBMULTISET, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 6)) == 0u)
                                {
                                    // For NOT NULL, the six earlier tests fail and are reported
                                    // through MλFailed, this test sets excluded, ILIKE is skipped,
                                    // and the fragment is parsed again without negation.
                                    flags |= 1u << 6;
                                    // NULL
                                    excluded = next?.MλMatch(Tokens._NULL, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded && (flags & (1u << 7)) == 0u)
                                {
                                    flags |= 1u << 7;
                                    // ILIKE
                                    excluded = next?.MλMatch(Tokens._ILIKE, this, default(RObjectType)) ?? false;
                                    if (excluded)
                                    {
                                        MλMatched(next);
                                    }
                                    else
                                    {
                                        MλFailed(next);
                                    }
                                }
                                if (!excluded)
                                {
                                    var notToken = cursor.c.Value;
                                    // PredicateValues
                                    cursor.c.Save();
                                    // The predicate after NOT is built on the caller's l, and the
                                    // whole result is what CreateNotExpression wraps.
                                    var predicate = PredicateValues(l, cursor.c.CreateFragment());
                                    if (FailOps.MλIsFail(predicate))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        l = predicate;
                                        cursor.c.SyncParent();
                                        return CreateNotExpression(notToken, l);
                                    }
                                }
                            }
                            else
                            {
                                MλMatched(next);
                            }
                        }
                    }
                }
            }
            // Rewinds so the fallback sees the fragment from its first token.
            cursor.c.Reset(cRootIndex);

            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                // PredicateValues
                cursor.c.Save();
                // Fallback: the fragment is parsed as PredicateValues extending l, both when it
                // begins with an excluded NOT form and when it has no NOT.
                var predicate = PredicateValues(l, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(predicate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    l = predicate;
                    cursor.c.SyncParent();
                    return l;
                }
            }
            // Both alternatives failed, so the cursor is reset and null is returned.
            cursor.c.Reset(cRootIndex);
            return null;
        }


        /// <summary>
        /// Parses one AddExpression from l, then applies PredicateRightValues for as long as it
        /// succeeds, passing each time the latest result as the left input, so a second right part
        /// receives the result of the first. Zero right parts is valid and returns the
        /// AddExpression result. Only a failing AddExpression yields null.
        /// </summary>
        protected virtual SqlExpr PredicateValues(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var cRootIndex = 0;
            // Tracks the last successful result; the final failed attempt in the loop never
            // changes it.
            var l1 = l;
            if (s.MλAlloc(ref cursor))
            {
                cRootIndex = cursor.c.RootIndex;
                // AddExpression
                cursor.c.Save();
                var added = AddExpression(l, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(added))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    l = added;
                    l1 = l;
                    while (true)
                    {
                        // PredicateRightValues
                        cursor.c.Save();
                        // Each attempt has its own Save, so a failure rolls back only that attempt
                        // and ends the loop, and earlier right parts are kept.
                        var right = PredicateRightValues(l, cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(right))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        l = right;
                        l1 = l;
                    }
                    l = l1;
                    // Hands back the position after the last successful right part.
                    cursor.c.SyncParent();
                    return l;
                }
            }
            // AddExpression failed, so the cursor returns to the entry root and null is returned.
            cursor.c.Reset(cRootIndex);
            return null;
        }

        #endregion
    }

}
