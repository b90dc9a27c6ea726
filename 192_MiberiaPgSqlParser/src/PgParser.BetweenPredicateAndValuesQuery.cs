/*
 * Extends the base SQL parser with more grammar: extra prefix operator tokens, an IS [NOT]
 * FALSE/TRUE/UNKNOWN test tried before LIKE, the BETWEEN SYMMETRIC form, and a VALUES query with
 * trailing ORDER BY, LIMIT, OFFSET and FETCH FIRST clauses. Each method binds a cursor to the
 * incoming token fragment with MλAlloc and marks positions with Save. On success it runs Sync,
 * Commit and SyncParent before returning a node; on failure it runs Rollback or Restore and then
 * Reset to the recorded root index. Sub-rules such as DropBehavior, UnaryExpression or OrderBy are
 * parsed on a fresh fragment from CreateFragment, and a result is accepted only when
 * AnyTypeFail.MλIsFail does not report it as a failure. ExpressionPrefix, PredicateRightValues and
 * BetweenPredicate end by calling the base-class rule with the reset input, so they only widen
 * what the base grammar accepts, while CreateDropMaterializedOptions and ValuesQuery return null
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime.Matcher;
using BaseParser = Zenletia.Common.Tools.Parser.BaseParser;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Miberia.Pg.Sql.Ast;


namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Tests the next token against a fixed list of extra prefix operator tokens; the first
        /// match is returned in oper with true, and if none match the cursor is reset to the root
        /// index so the base rule still parses every prefix operator it knows.
        /// </summary>
        protected override bool? ExpressionPrefix(in Fragment<Token> s, out Token oper)
        {
            oper = null;
            CursorForFragment<Token> cursor = default;
            int rootPosition = 0;
            bool matched = false;
            bool alternatives = true;

            // rootPosition records where this rule began so that Reset at the end can undo
            // everything read here before the base rule runs.
            if (s.MλAlloc(ref cursor))
            {
                rootPosition = cursor.c.RootIndex;

                // With no token left, alternatives is cleared, no operator comparison runs and
                // control goes straight to the base rule.
                if (cursor.c.MoveNext())
                {
                    // Save marks the position at the candidate token so that Rollback below can
                    // drop it when no operator matches.
                    cursor.c.Save();

                    // The first alternative is compared here; the chain below reuses the same
                    // current token, so every operator in the list is tested against one token,
                    // not successive ones.
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._SQUAREROOT, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                else
                {
                    alternatives = false;
                }
            }
            else
            {
                // When allocation fails the cursor is restored instead of advanced, and the chain
                // below still runs against its current value, beginning at the second alternative
                // because matched is still false.
                cursor.c.Restore();
            }

            // Each if (!matched) block runs only while all earlier ones failed, so list order
            // decides which token type wins if one token could pass more than one MλMatch test;
            // MλMatched or MλFailed is reported for each comparison actually made.
            if (alternatives)
            {
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._CUBEROOT, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._TOTALLENGTH, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._ISHORIZONTAL, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._ANYTOPKEY, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._PATHCHECK, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._EXCLUSIVEOR, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }
                if (!matched)
                {
                    matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._NEGATESQUERY, this, default(RObjectType)) == true;
                    if (matched) MλMatched(cursor.c.Value);
                    else MλFailed(cursor.c.Value);
                }

                // The operator token is kept as oper, and SyncParent runs before the successful
                // return, as on every success path in this file.
                if (matched)
                {
                    oper = cursor.c.Value;
                    cursor.c.SyncParent();
                    return true;
                }

                // Rollback undoes the Save made at the candidate token before the cursor is reset
                // and the base rule receives the same input.
                cursor.c.Rollback();
            }

            cursor.c.Reset(rootPosition);
            return base.ExpressionPrefix(in s, out oper);
        }


        /// <summary>
        /// Accepts only a drop behavior and returns the parsed SqlDropBehavior itself as the
        /// option. A failed match returns null rather than asking the base class.
        /// </summary>
        protected override ISqlDropMaterializedViewOption CreateDropMaterializedOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootPosition = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootPosition = cursor.c.RootIndex;

                cursor.c.Save();
                SqlDropBehavior temp0 = this.DropBehavior(cursor.c.CreateFragment());
                // A failed DropBehavior result rolls back the Save just above, so this rule ends
                // having consumed nothing.
                if (AnyTypeFail.MλIsFail(temp0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // Sync, Commit and SyncParent form the success sequence used after sub-rule
                    // calls throughout this file; Rollback is its failure counterpart.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return temp0;
                }
            }

            cursor.c.Reset(rootPosition);
            return null;
        }

        /// <summary>
        /// Parses what may follow a left operand l: first IS [NOT] FALSE, TRUE or UNKNOWN, then a
        /// LIKE predicate, then whatever the base class accepts. For IS NOT TRUE, the first pass
        /// takes NOT as notToken and TRUE as b, and CreatePredicate receives l, the IS token, the
        /// NOT token and the TRUE token.
        /// </summary>
        protected override SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootPosition = 0;
            Token testToken = null;
            Token notToken = null;
            Token b = null;
            // optNot holds the empty notToken so that the retry without NOT can clear any NOT
            // recorded on the first pass.
            Token optNot = notToken;
            bool notSkipped = false;
            bool inRule = false;
            bool readValue = false;
            bool alternativesOnly = false;
            bool matched = false;

            if (s.MλAlloc(ref cursor))
            {
                rootPosition = cursor.c.RootIndex;

                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType)) == true)
                    {
                        MλMatched(cursor.c.Value);
                        testToken = cursor.c.Value;
                        // Save marks the position right after IS; Restore in the loop returns here
                        // to reread the next token as the value instead of as NOT.
                        cursor.c.Save();
                        inRule = true;

                        // When IS is the last token, notSkipped makes the loop try a value once,
                        // fail on the missing token and stop.
                        if (!cursor.c.MoveNext())
                        {
                            notSkipped = true;
                            readValue = true;
                        }
                        else
                        {
                            optNot = notToken;
                            if (cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)) == true)
                            {
                                MλMatched(cursor.c.Value);
                                notToken = cursor.c.Value;
                                readValue = true;
                            }
                            else
                            {
                                // A token other than NOT leaves readValue false, so the first loop
                                // pass only restores to after IS and the second pass reads this
                                // same token as the value.
                                MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            else
            {
                // Without an allocated cursor the loop starts in alternativesOnly mode: it skips
                // MoveNext and the FALSE test and checks TRUE and UNKNOWN against the restored
                // current value.
                cursor.c.Restore();
                inRule = true;
                readValue = true;
                alternativesOnly = true;
            }

            // Runs at most two passes, one with NOT taken and one without; notSkipped shows the
            // second pass has begun, so its failure breaks out. If IS never matched, inRule is
            // false and the loop is skipped.
            while (inRule)
            {
                if (readValue)
                {
                    if (alternativesOnly || cursor.c.MoveNext())
                    {
                        if (!alternativesOnly)
                        {
                            cursor.c.Save();

                            matched = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FALSE, this, default(RObjectType)) == true;
                            if (matched) MλMatched(cursor.c.Value);
                            else MλFailed(cursor.c.Value);
                        }
                        if (!matched)
                        {
                            matched = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TRUE, this, default(RObjectType)) == true;
                            if (matched) MλMatched(cursor.c.Value);
                            else MλFailed(cursor.c.Value);
                        }
                        if (!matched)
                        {
                            matched = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._UNKNOWN, this, default(RObjectType)) == true;
                            if (matched) MλMatched(cursor.c.Value);
                            else MλFailed(cursor.c.Value);
                        }

                        // Only a matched value ends the IS form; the predicate is built from the
                        // IS token, the optional NOT and the value token.
                        if (matched)
                        {
                            b = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreatePredicate(l, testToken, notToken, b);
                        }

                        cursor.c.Rollback();
                    }
                    alternativesOnly = false;
                }

                // The pass without NOT failed too, so the mark saved after IS is rolled back and
                // the IS form is abandoned.
                if (notSkipped)
                {
                    cursor.c.Rollback();
                    break;
                }

                // Retry from just after IS with notToken cleared, so that IS followed directly by
                // a value is still parsed.
                cursor.c.Restore();
                notSkipped = true;
                notToken = optNot;
                readValue = true;
            }

            // The IS attempt is undone before LIKE is tried, so LikePredicate starts from the
            // fragment's first token.
            cursor.c.Reset(rootPosition);

            // A second MλAlloc starts a fresh attempt on the same fragment s for the LIKE form.
            if (s.MλAlloc(ref cursor))
            {
                rootPosition = cursor.c.RootIndex;

                cursor.c.Save();
                SqlExpr temp0 = this.LikePredicate(l, cursor.c.CreateFragment());
                if (AnyTypeFail.MλIsFail(temp0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return temp0;
                }
            }

            cursor.c.Reset(rootPosition);
            // Neither form matched; the cursor is back at the root and the base class parses the
            // remaining predicate kinds.
            return base.PredicateRightValues(l, in s);
        }

        /// <summary>
        /// Accepts only [NOT] BETWEEN SYMMETRIC low AND high, since a missing SYMMETRIC fails the
        /// chain like any other token; other BETWEEN forms reach the base class. For a BETWEEN
        /// SYMMETRIC 1 + 2 AND 5, rightLimit1 is the unary 1 and rightLimit2, the lower bound
        /// passed on, is what AddExpression builds from it over 1 + 2.
        /// </summary>
        protected override SqlBetweenPredicate BetweenPredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootPosition = 0;
            Token notToken = null;
            Token betweenToken = null;
            Token symToken = null;
            Token andToken = null;
            // optBegNot holds the empty notToken so the retry pass can forget a NOT taken on the
            // first pass.
            Token optBegNot = notToken;
            bool notSkipped = false;
            bool attempt = false;

            if (s.MλAlloc(ref cursor))
            {
                rootPosition = cursor.c.RootIndex;
                // Save marks the very start of the fragment; Restore in the loop returns here for
                // the pass without NOT.
                cursor.c.Save();

                // An empty fragment sets notSkipped, so the single loop pass fails at MoveNext and
                // exits.
                if (!cursor.c.MoveNext())
                {
                    notSkipped = true;
                    attempt = true;
                }
                else
                {
                    optBegNot = notToken;
                    // A leading NOT is taken on the first pass; any other token leaves attempt
                    // false, so the first pass reads nothing and the loop restores and rereads
                    // this token as BETWEEN.
                    if (cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)) == true)
                    {
                        MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        attempt = true;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            // Runs at most twice, first after a leading NOT if one was read and then from the
            // saved start without it; ok short-circuits the chain, so after the first failing step
            // no further tokens are read in that pass.
            while (true)
            {
                SqlExpr rightLimit1 = null;
                SqlExpr rightLimit2 = null;
                SqlExpr rightLimit3 = null;
                SqlExpr rightLimit4 = null;

                bool ok = attempt && cursor.c.MoveNext();
                if (ok)
                {
                    ok = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BETWEEN, this, default(RObjectType)) == true;
                    if (ok)
                    {
                        MλMatched(cursor.c.Value);
                        betweenToken = cursor.c.Value;
                    }
                    else MλFailed(cursor.c.Value);
                }

                ok = ok && cursor.c.MoveNext();
                if (ok)
                {
                    ok = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYMMETRIC, this, default(RObjectType)) == true;
                    if (ok)
                    {
                        MλMatched(cursor.c.Value);
                        symToken = cursor.c.Value;
                    }
                    else MλFailed(cursor.c.Value);
                }

                if (ok)
                {
                    cursor.c.Save();
                    rightLimit1 = this.UnaryExpression(cursor.c.CreateFragment());
                    ok = !AnyTypeFail.MλIsFail(rightLimit1);
                    if (ok)
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    else cursor.c.Rollback();
                }

                if (ok)
                {
                    cursor.c.Save();
                    // AddExpression receives the unary result as its left operand, so the lower
                    // bound can extend over an additive expression; rightLimit2, not rightLimit1,
                    // becomes the bound.
                    rightLimit2 = this.AddExpression(rightLimit1, cursor.c.CreateFragment());
                    ok = !AnyTypeFail.MλIsFail(rightLimit2);
                    if (ok)
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    else cursor.c.Rollback();
                }

                // AND is read only after the lower bound has been parsed in full, and it separates
                // the two bounds.
                ok = ok && cursor.c.MoveNext();
                if (ok)
                {
                    ok = cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AND, this, default(RObjectType)) == true;
                    if (ok)
                    {
                        MλMatched(cursor.c.Value);
                        andToken = cursor.c.Value;
                    }
                    else MλFailed(cursor.c.Value);
                }

                if (ok)
                {
                    cursor.c.Save();
                    rightLimit3 = this.UnaryExpression(cursor.c.CreateFragment());
                    ok = !AnyTypeFail.MλIsFail(rightLimit3);
                    if (ok)
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    else cursor.c.Rollback();
                }

                if (ok)
                {
                    cursor.c.Save();
                    rightLimit4 = this.AddExpression(rightLimit3, cursor.c.CreateFragment());
                    ok = !AnyTypeFail.MλIsFail(rightLimit4);
                    if (ok)
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    else cursor.c.Rollback();
                }

                // The part-two node is checked for failure too; if CreateBetweenPredicatePart2
                // reports one, the pass fails like a token mismatch and may retry without NOT.
                if (ok)
                {
                    SqlBetweenPredicatePart2 option0 = CreateBetweenPredicatePart2(notToken, betweenToken, symToken, rightLimit2, andToken, rightLimit4);
                    if (!AnyTypeFail.MλIsFail(option0))
                    {
                        cursor.c.SyncParent();
                        return CreateBetweenPredicate(l, option0);
                    }
                }

                // After the pass without NOT there is nothing left to try.
                if (notSkipped)
                    break;

                // Restore returns to the start mark and optBegNot clears any NOT, so the next pass
                // expects BETWEEN as the first token.
                cursor.c.Restore();
                notSkipped = true;
                notToken = optBegNot;
                attempt = true;
            }

            // Both passes failed: the start mark is rolled back, the cursor reset to the root, and
            // the base class gets the unchanged input.
            cursor.c.Rollback();
            cursor.c.Reset(rootPosition);
            return base.BetweenPredicate(l, in s);
        }

        /// <summary>
        /// Parses VALUES followed by comma-separated expressions, then optional ORDER BY, LIMIT,
        /// OFFSET and FETCH FIRST clauses, each tried once in that fixed order. There is no base
        /// fallback; a failure before the optional clauses returns null.
        /// </summary>
        protected virtual PgValuesQuery ValuesQuery(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootPosition = 0;
            Token valuesToken = null;
            IList<SqlExpr> rows = null;
            IList<Token> rowCommas = null;
            SqlOrderBy orderBy = null;
            SqlLimitClause limitClause = null;
            SqlResultOffsetClause offsetClause = null;
            SqlFetchFirstClause fetchFirstClause = null;

            // If the cursor cannot be allocated, no query is built and null is returned.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.Reset(rootPosition);
                return null;
            }
            rootPosition = cursor.c.RootIndex;

            // An empty fragment, or a first token other than VALUES, ends the rule with null and
            // the cursor reset to its root.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootPosition);
                return null;
            }
            if (cursor.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType)) != true)
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootPosition);
                return null;
            }
            MλMatched(cursor.c.Value);
            valuesToken = cursor.c.Value;

            cursor.c.Save();
            Fragment<Token> rowsFragment = cursor.c.CreateFragment();
            // Seq is given Expression as the item parser and COMMA as the separator and fills rows
            // and rowCommas by reference; a failure result rolls back the rows fragment and
            // returns null.
            if (NullableFail.MλIsFail<bool>(base.Seq<SqlExpr, PgParser>(this, ref rowsFragment,
                new BaseParser.SequenceElementParser<SqlExpr, PgParser>((PgParser p, Fragment<Token> s2) => p.Expression(in s2)),
                Miberia.AnsiSql.Parser.Tokens._COMMA, ref rows, ref rowCommas, false, 1, int.MaxValue)))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootPosition);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();

            // Each optional clause is wrapped in two Saves; on failure both Rollback and Restore
            // are applied, on success Sync and Commit, and in either case the next clause is still
            // tried.
            cursor.c.Save();
            cursor.c.Save();
            SqlOrderBy temp1 = this.OrderBy(cursor.c.CreateFragment());
            if (AnyTypeFail.MλIsFail(temp1))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                orderBy = temp1;
            }

            // Because the order is fixed, for VALUES 1 LIMIT 5 ORDER BY x OrderBy fails at LIMIT,
            // LimitClause takes LIMIT 5, and ORDER BY x is not read by any later step here.
            cursor.c.Save();
            cursor.c.Save();
            SqlLimitClause temp2 = this.LimitClause(cursor.c.CreateFragment());
            if (AnyTypeFail.MλIsFail(temp2))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                limitClause = temp2;
            }

            cursor.c.Save();
            cursor.c.Save();
            SqlResultOffsetClause temp3 = this.ResultOffsetClause(cursor.c.CreateFragment());
            if (AnyTypeFail.MλIsFail(temp3))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                offsetClause = temp3;
            }

            cursor.c.Save();
            cursor.c.Save();
            SqlFetchFirstClause temp4 = this.FetchFirstClause(cursor.c.CreateFragment());
            if (AnyTypeFail.MλIsFail(temp4))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                fetchFirstClause = temp4;
            }

            // CreateValuesQuery receives null for each clause that was absent.
            cursor.c.SyncParent();
            return CreateValuesQuery(valuesToken, rows, rowCommas, orderBy, limitClause, offsetClause, fetchFirstClause);
        }


    }
}
