/*
 * Recursive-descent rules for part of an ANSI SQL grammar over a token stream: comma-separated
 * expression lists, search conditions, EXISTS and UNIQUE predicates, the LIKE, LIKE_REGEX, RLIKE
 * and ILIKE operators, and their ESCAPE and FLAG clauses. Each rule opens a cursor on the fragment
 * it is given, tests keywords with MλMatch, and calls sub-rules such as Expression, SubQuery or
 * UnaryExpression. On success it builds its node through a Create method; ExpressionList fills two
 * out lists instead. On failure it resets to the root position recorded on entry and returns null.
 * Every sub-rule call sits between a Save and either Rollback (failed) or Sync plus Commit
 * (matched), and every successful rule calls SyncParent before returning. The operator rules
 * receive the already-parsed left operand and only parse what follows it.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Generic;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
        /// <summary>
        /// Matches one expression followed by any number of comma-expression pairs, collecting the
        /// expressions in listExpr and the separating commas in commas, so n expressions give n-1
        /// commas. For example, 'a, b, c' yields listExpr [a, b, c] and two commas. Returns true on
        /// success and null when even the first expression fails; it never returns false. commas is
        /// only passed to AddBinding inside the loop, so with a single expression it stays null.
        /// </summary>
        protected virtual bool? ExpressionList(in Fragment<Token> s, out IList<SqlExpr> listExpr, out IList<Token> commas)
        {
            // Both outputs start null, so a failed match returns null with both out parameters
            // still null.
            listExpr = null;
            commas = null;
            CursorForFragment<Token> c = default;
            // Root position recorded on entry; the failure path at the end resets to it.
            int marker1 = 0;
            Token comma = null;
            (int commasSize, int listExprSize, Token comma) marker3 = default;
            if (s.MλAlloc(ref c))
            {
                marker1 = c.c.RootIndex;
                // Checkpoint for the first expression: Rollback on failure, Sync and Commit on
                // success.
                c.c.Save();
                SqlExpr expression = this.Expression(c.c.CreateFragment());
                if (FailTest.MλIsFail(expression))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The first expression is added before any comma is looked for, so listExpr is
                    // non-empty on every successful return.
                    MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref listExpr, expression);
                    bool exhausted = false;
                    while (true)
                    {
                        // Checkpoint for one ', expression' round. A complete round commits it at
                        // the end. On every exit from the loop it is still open, and the Rollback
                        // after the loop closes it.
                        c.c.Save();
                        // Running out of tokens ends the list normally; exhausted records that no
                        // partial round needs undoing.
                        if (!c.c.MoveNext())
                        {
                            exhausted = true;
                            break;
                        }
                        // Sizes are recorded before this round adds anything. The null checks are
                        // needed because commas is still null in the first round; after 'a, b'
                        // this records (1, 2, that comma).
                        marker3 = (commas?.Count ?? 0, listExpr?.Count ?? 0, comma);
                        bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType));
                        // Any token other than a comma ends the list without making the whole rule
                        // fail.
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            break;
                        }
                        this.MλMatched(c.c.Value);
                        comma = c.c.Value;
                        c.c.Save();
                        SqlExpr next = this.Expression(c.c.CreateFragment());
                        // A comma with no expression after it, as in 'a, b,', ends the list. That
                        // comma is never added, because commas is only extended after the
                        // following expression parses.
                        if (FailTest.MλIsFail(next))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        // The expression is added before its comma, so both lists grow together
                        // only when a round completes.
                        MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref listExpr, next);
                        // If the comma tests as a fail value, the round stops after its expression
                        // has already been added. The truncation after the loop then removes that
                        // expression.
                        if (FailTest.MλIsFail(comma))
                        {
                            break;
                        }
                        MatcherOps.AddBinding<Token, Token>(ref commas, comma);
                        c.c.Commit();
                    }
                    // When the loop stopped mid-round, both lists are cut back to the sizes
                    // recorded at that round's start. For a round that added nothing, this leaves
                    // them unchanged.
                    if (!exhausted)
                    {
                        MatcherOps.SetLength<Token>(commas, marker3.commasSize);
                        MatcherOps.SetLength<SqlExpr>(listExpr, marker3.listExprSize);
                        comma = marker3.comma;
                    }
                    // Closes the checkpoint from the top of the final round, which is still open
                    // on every way out of the loop.
                    c.c.Rollback();
                    c.c.SyncParent();
                    return true;
                }
            }
            // Reached when MλAlloc fails or the first expression does not parse.
            c.c.Reset(marker1);
            return null;
        }

        /// <summary>
        /// Wraps any expression that Expression accepts in a search condition node; this rule reads
        /// no tokens of its own.
        /// </summary>
        protected virtual SqlSearchCondition SearchCondition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int marker1 = 0;
            if (s.MλAlloc(ref c))
            {
                marker1 = c.c.RootIndex;
                // Checkpoint for the expression: Rollback on failure, Sync and Commit on success.
                c.c.Save();
                SqlExpr expression = this.Expression(c.c.CreateFragment());
                if (FailTest.MλIsFail(expression))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateSearchCondition(expression);
                }
            }
            c.c.Reset(marker1);
            return null;
        }

        /// <summary>
        /// Matches the EXISTS keyword followed by a subquery. Both the keyword token and the
        /// subquery go to CreateExistsPredicate.
        /// </summary>
        protected virtual SqlExistsPredicate ExistsPredicate(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int marker1 = 0;
            if (s.MλAlloc(ref c))
            {
                // Recorded before the keyword is read, so the Reset at the end returns to before
                // EXISTS when the keyword or subquery fails.
                marker1 = c.c.RootIndex;
                // No Save precedes the keyword test; a missing or wrong token is handled only by
                // the Reset at the end.
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._EXISTS, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token exists = c.c.Value;
                        c.c.Save();
                        SqlSubQuery subQuery = this.SubQuery(c.c.CreateFragment());
                        if (FailTest.MλIsFail(subQuery))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateExistsPredicate(exists, subQuery);
                        }
                    }
                }
            }
            c.c.Reset(marker1);
            return null;
        }

        /// <summary>
        /// Same shape as ExistsPredicate but for the UNIQUE keyword; the keyword token and the
        /// subquery go to CreateUniquePredicate.
        /// </summary>
        protected virtual SqlUniquePredicate UniquePredicate(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int marker1 = 0;
            if (s.MλAlloc(ref c))
            {
                // Recorded before UNIQUE is read, so the final Reset also covers the keyword.
                marker1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._UNIQUE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token unique = c.c.Value;
                        c.c.Save();
                        SqlSubQuery subQuery = this.SubQuery(c.c.CreateFragment());
                        if (FailTest.MλIsFail(subQuery))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateUniquePredicate(unique, subQuery);
                        }
                    }
                }
            }
            c.c.Reset(marker1);
            return null;
        }

        /// <summary>
        /// Parses what follows a left operand l: an optional NOT, the LIKE keyword, a pattern and
        /// an optional ESCAPE clause. l is passed unchanged to the factory. The optional NOT is
        /// handled by at most two attempts. The first expects NOT then LIKE. If any step fails, the
        /// second restarts from the checkpoint before NOT and expects LIKE directly. Returns null
        /// if both attempts fail.
        /// </summary>
        protected virtual SqlExpr LikeExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Set once the single retry without NOT has been used, or when there is nothing to
            // retry.
            bool retried = false;
            int marker1 = 0;
            Token not = null;
            Token like = null;
            SqlExpr addExpression = null;
            SqlEscapeSpecifier escapeSpecifier = null;
            // Value of not before the first attempt. It is put back when the retry starts, so a
            // NOT matched in a failed first attempt does not reach the result.
            Token not2 = not;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateLikeExpression(l, not, like, addExpression, escapeSpecifier);
            }
            marker1 = c.c.RootIndex;
            c.c.Save();
            // Becomes false when the first token is not NOT, which skips the first attempt and
            // goes straight to the retry.
            bool proceed = true;
            // With no token at all, retried is set so no retry is made, and the one attempt fails
            // and returns null.
            if (!c.c.MoveNext())
            {
                retried = true;
            }
            else
            {
                not2 = not;
                bool matchedNot = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType));
                if (!matchedNot)
                {
                    this.MλFailed(c.c.Value);
                    proceed = false;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    not = c.c.Value;
                }
            }
            // Trace for 'NOT LIKE p': the first pass matches NOT then LIKE. For 'LIKE p': NOT
            // fails, proceed is false, the first pass is skipped, and the retry restores, clears
            // not and matches LIKE. For 'NOT x': LIKE fails after NOT, the retry sees NOT where
            // LIKE is expected, and the method returns null.
            while (true)
            {
                if (proceed && c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._LIKE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        like = c.c.Value;
                        c.c.Save();
                        // The pattern starts as a unary expression and is then given to
                        // AddExpression as its left operand. Only the AddExpression result is
                        // stored, and right itself never reaches the factory.
                        SqlExpr right = this.UnaryExpression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(right))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.Save();
                            SqlExpr expression = this.AddExpression(right, c.c.CreateFragment());
                            if (FailTest.MλIsFail(expression))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                addExpression = expression;
                                // ESCAPE is optional. The extra checkpoint and the saved
                                // escapeSpecifier2 let a failed EscapeSpecifier be undone with
                                // Rollback then Restore, leaving escapeSpecifier at its prior null
                                // value. Both outcomes return a node.
                                c.c.Save();
                                SqlEscapeSpecifier escapeSpecifier2 = escapeSpecifier;
                                c.c.Save();
                                SqlEscapeSpecifier escape = this.EscapeSpecifier(c.c.CreateFragment());
                                if (FailTest.MλIsFail(escape))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    escapeSpecifier = escapeSpecifier2;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    escapeSpecifier = escape;
                                }
                                // Only reached after LIKE and the pattern both matched; the escape
                                // clause cannot make the rule fail.
                                c.c.SyncParent();
                                return CreateLikeExpression(l, not, like, addExpression, escapeSpecifier);
                            }
                        }
                    }
                }
                // Any failed step falls through to here. The first time, the cursor is restored
                // and the pass is repeated without NOT.
                if (!retried)
                {
                    c.c.Restore();
                    retried = true;
                    not = not2;
                    proceed = true;
                    continue;
                }
                // The second failure closes the checkpoint from before NOT and resets to the entry
                // position.
                c.c.Rollback();
                c.c.Reset(marker1);
                return null;
            }
        }

        /// <summary>
        /// Same two-attempt NOT handling as LikeExpression, but for the LIKE_REGEX keyword. The
        /// pattern is a unary expression passed straight to the factory without AddExpression, and
        /// the optional trailer is a FLAG clause parsed by RegexFlag.
        /// </summary>
        protected virtual SqlExpr LikeRegexExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool retried = false;
            int marker1 = 0;
            Token not = null;
            Token like = null;
            SqlRegexFlag regexFlag = null;
            Token not2 = not;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateLikeRegexExpression(l, not, like, null, regexFlag);
            }
            marker1 = c.c.RootIndex;
            c.c.Save();
            bool proceed = true;
            // No token means no retry, so the single attempt fails and returns null.
            if (!c.c.MoveNext())
            {
                retried = true;
            }
            else
            {
                not2 = not;
                bool matchedNot = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType));
                if (!matchedNot)
                {
                    this.MλFailed(c.c.Value);
                    proceed = false;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    not = c.c.Value;
                }
            }
            while (true)
            {
                if (proceed && c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._LIKE_REGEX, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        like = c.c.Value;
                        c.c.Save();
                        // Unlike LIKE and ILIKE, this unary pattern is not extended by
                        // AddExpression.
                        SqlExpr right = this.UnaryExpression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(right))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.Save();
                            // The flag clause is optional: on failure Rollback then Restore undo
                            // it, regexFlag keeps its prior null value, and the node is still
                            // returned.
                            SqlRegexFlag regexFlag2 = regexFlag;
                            c.c.Save();
                            SqlRegexFlag flag = this.RegexFlag(c.c.CreateFragment());
                            if (FailTest.MλIsFail(flag))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                regexFlag = regexFlag2;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                regexFlag = flag;
                            }
                            c.c.SyncParent();
                            return CreateLikeRegexExpression(l, not, like, right, regexFlag);
                        }
                    }
                }
                // First failure: restore the checkpoint before NOT, clear not and try RLIKE-less
                // order again, this time without NOT.
                if (!retried)
                {
                    c.c.Restore();
                    retried = true;
                    not = not2;
                    proceed = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(marker1);
                return null;
            }
        }

        /// <summary>
        /// Optional NOT, the RLIKE keyword and a unary-expression pattern, with no trailing clause.
        /// Here proceed starts false and is set true only when NOT matched or no token exists. The
        /// outcome matches the other LIKE rules: one attempt with NOT, then one retry without it.
        /// </summary>
        protected virtual SqlExpr Rlike(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool retried = false;
            int marker1 = 0;
            Token not = null;
            Token rLike = null;
            Token not2 = not;
            // Starting false means a first token other than NOT skips directly to the retry.
            bool proceed = false;
            if (s.MλAlloc(ref c))
            {
                marker1 = c.c.RootIndex;
                c.c.Save();
                // With no token, retried and proceed are both set, so the loop makes its only
                // attempt at once instead of a retry.
                if (!c.c.MoveNext())
                {
                    retried = true;
                    proceed = true;
                }
                else
                {
                    not2 = not;
                    bool matchedNot = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType));
                    // proceed stays false here, sending the loop directly to the retry without
                    // NOT.
                    if (!matchedNot)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        not = c.c.Value;
                        proceed = true;
                    }
                }
            }
            // Same retry pattern as LikeExpression: the first pass needs NOT then RLIKE, and the
            // second pass needs RLIKE alone.
            while (true)
            {
                if (proceed && c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._RLIKE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        rLike = c.c.Value;
                        c.c.Save();
                        SqlExpr right = this.UnaryExpression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(right))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateRlike(l, not, rLike, right);
                        }
                    }
                }
                if (!retried)
                {
                    c.c.Restore();
                    retried = true;
                    not = not2;
                    proceed = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(marker1);
                return null;
            }
        }

        /// <summary>
        /// Mirror of LikeExpression for ILIKE: an optional NOT, the ILIKE keyword, a unary pattern
        /// extended by AddExpression, and an optional ESCAPE clause. CreateILikeExpression receives
        /// null in its fourth position and the AddExpression result in its fifth.
        /// </summary>
        protected virtual SqlExpr ILikeExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool retried = false;
            int marker1 = 0;
            Token not = null;
            Token iLike = null;
            SqlExpr addExpression = null;
            SqlEscapeSpecifier escapeSpecifier = null;
            // Value of not before the first attempt, put back when the retry without NOT begins.
            Token not2 = not;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateILikeExpression(l, not, iLike, null, addExpression, escapeSpecifier);
            }
            marker1 = c.c.RootIndex;
            c.c.Save();
            bool proceed = true;
            if (!c.c.MoveNext())
            {
                retried = true;
            }
            else
            {
                not2 = not;
                bool matchedNot = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType));
                if (!matchedNot)
                {
                    this.MλFailed(c.c.Value);
                    proceed = false;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    not = c.c.Value;
                }
            }
            while (true)
            {
                if (proceed && c.c.MoveNext())
                {
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ILIKE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        iLike = c.c.Value;
                        c.c.Save();
                        // The unary pattern becomes the left operand of AddExpression below, and
                        // only that result is passed on.
                        SqlExpr right = this.UnaryExpression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(right))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.Save();
                            // A failed AddExpression rolls back and falls through to the retry or
                            // to failure.
                            SqlExpr expression = this.AddExpression(right, c.c.CreateFragment());
                            if (FailTest.MλIsFail(expression))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                addExpression = expression;
                                // The escape clause is optional and is undone with Rollback then
                                // Restore when absent, leaving escapeSpecifier null.
                                c.c.Save();
                                SqlEscapeSpecifier escapeSpecifier2 = escapeSpecifier;
                                c.c.Save();
                                SqlEscapeSpecifier escape = this.EscapeSpecifier(c.c.CreateFragment());
                                if (FailTest.MλIsFail(escape))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    escapeSpecifier = escapeSpecifier2;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    escapeSpecifier = escape;
                                }
                                c.c.SyncParent();
                                return CreateILikeExpression(l, not, iLike, null, addExpression, escapeSpecifier);
                            }
                        }
                    }
                }
                // The single retry starts again from the checkpoint before NOT, with not cleared.
                if (!retried)
                {
                    c.c.Restore();
                    retried = true;
                    not = not2;
                    proceed = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(marker1);
                return null;
            }
        }

        /// <summary>
        /// Matches the FLAG keyword followed by an expression. LikeRegexExpression treats a null
        /// result as an absent flag clause.
        /// </summary>
        protected virtual SqlRegexFlag RegexFlag(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int marker1 = 0;
            if (s.MλAlloc(ref c))
            {
                marker1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A token other than FLAG fails the rule, and the caller then undoes this
                    // optional clause.
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._FLAG, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token flag = c.c.Value;
                        c.c.Save();
                        SqlExpr expression = this.Expression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(expression))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateRegexFlag(flag, expression);
                        }
                    }
                }
            }
            c.c.Reset(marker1);
            return null;
        }

        /// <summary>
        /// Matches the ESCAPE keyword followed by an expression. LikeExpression and ILikeExpression
        /// treat a null result as an absent clause, so a failure here never makes them fail.
        /// </summary>
        protected virtual SqlEscapeSpecifier EscapeSpecifier(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int marker1 = 0;
            if (s.MλAlloc(ref c))
            {
                marker1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A token other than ESCAPE makes this rule return null after resetting to the
                    // entry position.
                    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ESCAPE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token escape = c.c.Value;
                        c.c.Save();
                        SqlExpr expression = this.Expression(c.c.CreateFragment());
                        if (FailTest.MλIsFail(expression))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateEscapeSpecifier(escape, expression);
                        }
                    }
                }
            }
            // Reached when MλAlloc fails, there is no token, the keyword does not match, or the
            // expression fails.
            c.c.Reset(marker1);
            return null;
        }
    }
}
