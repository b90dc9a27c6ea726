/*
 * Parsing routines for four grammar rules of the SQL parser: an IS [^|NOT] NULL suffix and a
 * [^|NOT] BETWEEN suffix that attach to an already parsed left operand, one item of a pivot or
 * unpivot list chosen by a flag, and an UNNEST call with an optional library prefix and WITH
 * ORDINALITY. Each routine allocates a cursor over its token fragment, records the entry index,
 * reads tokens with MoveNext and reports each token test to MλMatched or MλFailed. Sub-rules get a
 * fragment made at the current position inside a Save, followed by Sync and Commit on success or
 * Rollback on failure. Optional and alternative parts add another Save so the cursor can Restore
 * and retry. On success a routine calls SyncParent and builds its node through a Create method; on
 * failure it resets to the entry index and returns null, except PivotInItem, which defers to the
 * base parser.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

#pragma warning disable 1591
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {

        /// <summary>
        /// 原始文法: Is ( '^' | Not )? Null
        /// </summary>
        protected override SqlNullPredicate NullPredicate(SqlExpr l, in Fragment<Token> s)
        {
            // If MλAlloc cannot set up the cursor, the rule fails before any token is read.
            var cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            // Entry index; every failing exit after this point passes it to Reset, so failure
            // leaves the cursor where the rule started.
            var offset1 = cursor.c.RootIndex;
            // IS is mandatory and is tested before the optional prefix, so a missing IS fails the
            // rule without entering the alternation below.
            if (!cursor.c.MoveNext())// Terminal : Is
            {
                cursor.c.Reset(offset1);
                return null;
            }
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._IS, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(offset1);
                return null;
            }
            MλMatched(cursor.c.Value);
            var is_Tok = cursor.c.Value;

            // Saved point just after IS. A prefix alternative that cannot reach NULL is undone
            // with Restore to here, and Rollback discards the save once every alternative is used
            // up.
            cursor.c.Save();

            // The alternation tries '^' first, then NOT, then no prefix. notTried and emptyTried
            // record which alternatives are used up, and tryNext tells the loop to move to the
            // next alternative instead of reading NULL.
            Token prefix_Tok = null;
            var notTried = false;
            var emptyTried = false;
            bool tryNext;
            // With no token after IS neither prefix can match, so only the empty alternative is
            // left, and it is marked as tried at once.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                emptyTried = true;
                tryNext = false;
            }
            else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CIRCUMFLEX, this, default(RObjectType)))// Terminal : '^'
            {
                MλMatched(cursor.c.Value);
                prefix_Tok = cursor.c.Value;
                tryNext = false;
            }
            else
            {
                // The token that failed '^' stays current, so the NOT test in the loop examines it
                // without another MoveNext.
                MλFailed(cursor.c.Value);
                tryNext = true;
            }
            // Example IS NOT NULL: '^' fails on NOT, the loop matches NOT as prefix, reads NULL
            // and returns. Example IS NULL: '^' and then NOT both fail on the NULL token, the
            // empty alternative restores to after IS, and MoveNext reads NULL.
            while (true)
            {
                if (tryNext)
                {
                    if (!notTried)
                    {
                        notTried = true;
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))// Terminal : Not
                        {
                            MλMatched(cursor.c.Value);
                            prefix_Tok = cursor.c.Value;
                            tryNext = false;
                            continue;
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // Once NOT has been tried, the empty alternative is the last one; if it was
                    // already used, the whole alternation has failed.
                    if (emptyTried)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    // Switching to the empty alternative clears any prefix kept from an earlier
                    // attempt before NULL is read again from the saved point.
                    emptyTried = true;
                    cursor.c.Restore();
                    prefix_Tok = null;
                    tryNext = false;
                    continue;
                }
                // NULL is read after whichever prefix alternative is current; for the empty
                // alternative that is the first token after IS.
                if (cursor.c.MoveNext())// Terminal : Null
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var null1_Tok = cursor.c.Value;
                        // The factory can still reject the tokens. Its fail result is handled like
                        // a missing NULL, and the next prefix alternative is tried.
                        var o = CreateNullPredicateIsNotNull(is_Tok, prefix_Tok, null1_Tok);
                        if (!MatcherOps.MλIsFail(o))
                        {
                            cursor.c.SyncParent();
                            // l is not parsed here; it is joined to the IS part only after the
                            // whole suffix has matched.
                            return CreateNullPredicate(l, o);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
                // If the empty alternative has already been tried, nothing is left. Otherwise the
                // cursor is restored to after IS and the loop picks the next alternative.
                if (emptyTried)
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Restore();
                tryNext = true;
            }
            // Failure returns the cursor to the entry index, before IS.
            cursor.c.Reset(offset1);
            return null;
        }

        /// <summary>
        /// 原始文法: ( '^' | Not )? Between UnaryExpression PostExpression* AddExpression PostExpression* And UnaryExpression PostExpression* AddExpression PostExpression*
        /// </summary>
        protected override SqlBetweenPredicate BetweenPredicate(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            // No leading keyword comes before the prefix here, so the save for the optional '^' or
            // NOT is taken at the very start of the fragment.
            var offset3 = cursor.c.RootIndex;

            cursor.c.Save();

            // Same three-way prefix alternation as in NullPredicate, tried as '^', NOT, none; here
            // each alternative must be followed by the whole BETWEEN ... AND ... tail.
            Token prefix_Tok = null;
            var notTried = false;
            var emptyTried = false;
            bool tryNext;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                emptyTried = true;
                tryNext = false;
            }
            else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CIRCUMFLEX, this, default(RObjectType)))// Terminal : '^'
            {
                MλMatched(cursor.c.Value);
                prefix_Tok = cursor.c.Value;
                tryNext = false;
            }
            else
            {
                MλFailed(cursor.c.Value);
                tryNext = true;
            }
            while (true)
            {
                if (tryNext)
                {
                    if (!notTried)
                    {
                        notTried = true;
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))// Terminal : Not
                        {
                            MλMatched(cursor.c.Value);
                            prefix_Tok = cursor.c.Value;
                            tryNext = false;
                            continue;
                        }
                        MλFailed(cursor.c.Value);
                    }
                    if (emptyTried)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    emptyTried = true;
                    cursor.c.Restore();
                    prefix_Tok = null;
                    tryNext = false;
                    continue;
                }
                if (cursor.c.MoveNext())// Terminal : Between
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._BETWEEN, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var between_Tok = cursor.c.Value;
                        cursor.c.Save();
                        // Each bound is built in two stages: a UnaryExpression extended by zero or
                        // more PostExpression calls, each given the previous result as its left
                        // side, then an AddExpression continuing from that result, extended again
                        // by PostExpression.
                        var apply1 = UnaryExpression(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(apply1))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync(); cursor.c.Commit(); var from1 = apply1;
                            // The loop stops at the first PostExpression failure, whose Rollback
                            // undoes only that attempt; with no postfix at all, from1 stays the
                            // unary result.
                            while (true)
                            {
                                cursor.c.Save();
                                var post1 = PostExpression(from1, cursor.c.CreateFragment());
                                if (MatcherOps.MλIsFail(post1))
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                cursor.c.Sync(); cursor.c.Commit();
                                from1 = post1;
                            }
                            cursor.c.Save();
                            // AddExpression is not optional here. If it reports failure, the
                            // current prefix alternative fails even though the unary part matched.
                            var apply2 = AddExpression(from1, cursor.c.CreateFragment());
                            if (MatcherOps.MλIsFail(apply2))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync(); cursor.c.Commit(); var from2 = apply2;
                                while (true)
                                {
                                    cursor.c.Save();
                                    var post2 = PostExpression(from2, cursor.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(post2))
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync(); cursor.c.Commit();
                                    from2 = post2;
                                }
                                // AND divides the lower bound from2 from the upper bound. from1
                                // and to1 reach the result only by being passed to AddExpression.
                                if (cursor.c.MoveNext())// Terminal : And
                                {
                                    if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._AND, this, default(RObjectType)))
                                    {
                                        MλMatched(cursor.c.Value);
                                        var and_Tok = cursor.c.Value;
                                        cursor.c.Save();
                                        // The upper bound repeats the lower bound's stages with
                                        // its own Save, Commit and Rollback pairs.
                                        var apply3 = UnaryExpression(cursor.c.CreateFragment());
                                        if (MatcherOps.MλIsFail(apply3))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync(); cursor.c.Commit(); var to1 = apply3;
                                            while (true)
                                            {
                                                cursor.c.Save();
                                                var post3 = PostExpression(to1, cursor.c.CreateFragment());
                                                if (MatcherOps.MλIsFail(post3))
                                                {
                                                    cursor.c.Rollback();
                                                    break;
                                                }
                                                cursor.c.Sync(); cursor.c.Commit();
                                                to1 = post3;
                                            }
                                            cursor.c.Save();
                                            var apply4 = AddExpression(to1, cursor.c.CreateFragment());
                                            if (MatcherOps.MλIsFail(apply4))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync(); cursor.c.Commit(); var to2 = apply4;
                                                while (true)
                                                {
                                                    cursor.c.Save();
                                                    var post4 = PostExpression(to2, cursor.c.CreateFragment());
                                                    if (MatcherOps.MλIsFail(post4))
                                                    {
                                                        cursor.c.Rollback();
                                                        break;
                                                    }
                                                    cursor.c.Sync(); cursor.c.Commit();
                                                    to2 = post4;
                                                }
                                                // Example NOT BETWEEN 1 AND 10: prefix_Tok is the
                                                // NOT token, from2 is what AddExpression and
                                                // PostExpression build from 1, to2 likewise from 10,
                                                // and the factory gets these with the BETWEEN and
                                                // AND tokens.
                                                var part2 = CreateBetweenPredicatePart2(prefix_Tok, between_Tok, from2, and_Tok, to2);
                                                if (!MatcherOps.MλIsFail(part2))
                                                {
                                                    cursor.c.SyncParent();
                                                    // The left operand l is attached only after the
                                                    // prefix and both bounds have matched.
                                                    return CreateBetweenPredicate(l, part2);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
                // Any failure in the tail, at any depth, lands here and moves on to the next
                // prefix alternative from the saved start.
                if (emptyTried)
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Restore();
                tryNext = true;
            }
            // Failure returns the cursor to the entry index, before any prefix.
            cursor.c.Reset(offset3);
            return null;
        }

        /// <summary>
        /// 原始文法: ExpressionSequence AsClause? / NameOrNameList UnPivotInAsLiteral?
        /// </summary>
        protected override ISqlPivotInItem PivotInItem(in Fragment<Token> s, bool isUnpivot)
        {
            // One cursor variable serves both branches; each branch calls MλAlloc on s again
            // before reading.
            var cursor = default(CursorForFragment<Token>);
            // The flag selects the form: false parses an expression sequence with an optional AS
            // clause, true a name or name list with an optional AS literal. The flag test is
            // reported through MatchOps like a token test.
            if (!MatchOps.MλMatch<bool, TdParser>(isUnpivot, false, this, default(RStructType)))// isUnpivot == false
            {
                MatchOps.MλFailed<TdParser, bool>(this, isUnpivot);
            }
            else
            {
                MatchOps.MλMatched<TdParser, bool>(this, isUnpivot);
                if (s.MλAlloc(ref cursor))
                {
                    var offset1 = cursor.c.RootIndex;

                    cursor.c.Save();
                    var apply1 = ExpressionSequence(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(apply1))
                    {
                        // If the mandatory sequence fails, the cursor resets to the entry index
                        // and control reaches the second guard, which cannot match the same flag
                        // value, so the base implementation runs.
                        cursor.c.Rollback();
                        cursor.c.Reset(offset1);
                    }
                    else
                    {
                        cursor.c.Sync(); cursor.c.Commit(); var expressionSequence1 = apply1;

                        // Two saves bracket the optional AsClause. On failure the inner one is
                        // rolled back and the outer one restored, so the cursor returns to just
                        // after the sequence and the item is built with a null alias.
                        cursor.c.Save();
                        SqlAsClause as_As1 = null;
                        cursor.c.Save();
                        var apply2 = AsClause(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(apply2))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync(); cursor.c.Commit(); as_As1 = apply2;
                        }
                        cursor.c.SyncParent();
                        return CreateTdPivotInItem(expressionSequence1, as_As1);
                    }
                }
            }
            // Second form, taken only when the flag is true.
            if (!MatchOps.MλMatch<bool, TdParser>(isUnpivot, true, this, default(RStructType)))// isUnpivot == true
            {
                MatchOps.MλFailed<TdParser, bool>(this, isUnpivot);
            }
            else
            {
                MatchOps.MλMatched<TdParser, bool>(this, isUnpivot);
                if (s.MλAlloc(ref cursor))
                {
                    var offset2 = cursor.c.RootIndex;

                    cursor.c.Save();
                    // A failed NameOrNameList resets to the entry index and falls through to the
                    // base implementation.
                    var apply1 = NameOrNameList(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(apply1))
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(offset2);
                    }
                    else
                    {
                        cursor.c.Sync(); cursor.c.Commit(); var nameOrNameList1 = apply1;

                        cursor.c.Save();
                        TdUnPivotInAsLiteral unPivotInAsLiteral1 = null;
                        // Same optional pattern as AsClause above: an item without AS literal is
                        // still accepted, with null passed for that part.
                        cursor.c.Save();
                        var apply2 = UnPivotInAsLiteral(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(apply2))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync(); cursor.c.Commit(); unPivotInAsLiteral1 = apply2;
                        }
                        cursor.c.SyncParent();
                        return CreateUnPivotInItem(nameOrNameList1, unPivotInAsLiteral1);
                    }
                }
            }
            // Reached when the branch chosen by the flag did not match; the base parser's
            // PivotInItem then handles the same fragment.
            return base.PivotInItem(in s, isUnpivot);
        }

        /// <summary>
        /// 原始文法: As Literal
        /// </summary>
        protected virtual TdUnPivotInAsLiteral UnPivotInAsLiteral(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Both AS and the Literal are required. Any failure resets to the entry index and
            // returns null, which the optional call site in PivotInItem treats as an absent
            // clause.
            if (s.MλAlloc(ref cursor))
            {
                var offset1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())// Terminal : As
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._AS, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var as1_Tok = cursor.c.Value;
                        cursor.c.Save();
                        // Literal gets a fresh fragment at the position after AS; if it fails, the
                        // attempt is rolled back and the whole rule fails.
                        var apply1 = Literal(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(apply1))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync(); cursor.c.Commit(); var literal1 = apply1;
                            cursor.c.SyncParent();
                            return CreateUnPivotInAsLiteral(as1_Tok, literal1);
                        }
                    }
                }
                // Reached on a missing token, a token other than AS, or a failed Literal.
                cursor.c.Reset(offset1);
            }
            return null;
        }

        /// <summary>
        /// 原始文法: T12SysFnLibDot? Unnest ArgumentList WithOrdinality?
        /// </summary>
        protected virtual SqlExpr T12UnnestFunction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            var offset1 = cursor.c.RootIndex;

            // The outer save marks the position before the optional library prefix so the loop can
            // retry without it; the inner save covers the prefix attempt itself.
            cursor.c.Save();
            TdSysFnLibDot tdSysFnLibDot1 = null;
            // withoutLibDot is true when the current pass has no prefix. It limits the loop to at
            // most two passes: first with the prefix if it parsed, then without it.
            var withoutLibDot = false;
            cursor.c.Save();
            var apply1 = T12SysFnLibDot(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(apply1))
            {
                cursor.c.Rollback();
                withoutLibDot = true;
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync(); cursor.c.Commit(); tdSysFnLibDot1 = apply1;
            }
            // Example: if the prefix parses but UNNEST does not follow it, the second pass
            // restores to before the prefix and tests UNNEST against the first token; if that also
            // fails, the rule fails. With no prefix at all, a single pass is made.
            while (true)
            {
                if (cursor.c.MoveNext())// Terminal : Unnest
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._UNNEST, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var unnest_Tok = cursor.c.Value;
                        cursor.c.Save();
                        // ArgumentList is mandatory; its failure ends this pass and leads to the
                        // prefix-less retry or to failure.
                        var apply2 = ArgumentList(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(apply2))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync(); cursor.c.Commit(); var argumentList1 = apply2;

                            // WithOrdinality is optional; when it is absent, the cursor is
                            // restored to just after the argument list and null is passed to the
                            // factory.
                            cursor.c.Save();
                            SqlWithOrdinality withOrdinality1 = null;
                            cursor.c.Save();
                            var apply3 = WithOrdinality(cursor.c.CreateFragment());
                            if (MatcherOps.MλIsFail(apply3))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else
                            {
                                cursor.c.Sync(); cursor.c.Commit(); withOrdinality1 = apply3;
                            }
                            cursor.c.SyncParent();
                            return CreateT12UnnestFunction(tdSysFnLibDot1, unnest_Tok, argumentList1, withOrdinality1);
                        }
                    }
                }
                // After the prefix-less pass there is nothing left to try.
                if (withoutLibDot)
                {
                    break;
                }
                // The prefix result is dropped so the second pass cannot hand a library node from
                // the first pass to the factory.
                withoutLibDot = true;
                cursor.c.Restore();
                tdSysFnLibDot1 = null;
            }
            // Rollback discards the outer save taken before the prefix, and Reset returns the
            // cursor to the entry index.
            cursor.c.Rollback();
            cursor.c.Reset(offset1);
            return null;
        }
    }
}
#pragma warning restore 1591
