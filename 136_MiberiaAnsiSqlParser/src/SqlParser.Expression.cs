/*
 * Parses the expression-level part of the SQL grammar from a token fragment and builds AST nodes
 * through the Create* factory methods. Each rule gets a cursor from its input fragment and records
 * the cursor's root index. It then tries its alternatives in order, so the first one that parses
 * wins. Every sub-rule call is bracketed by Save, then Sync and Commit on success or Rollback on
 * failure, so a failed attempt gives back the tokens it consumed. A rule that matches calls
 * SyncParent before returning its node, and a rule that fails resets the cursor to the root index
 * and returns null. Control runs from RightExpression through UnaryExpression to ExpressionPrefix
 * and PrimaryExpression, and cast, collate and postfix steps wrap the expression built so far.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using All = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {

        /// <summary>
        /// Parses a name, a '(' token, one or more index elements separated by commas, and a ')'
        /// token. All five parts go to CreateTableIndexDefinition, including the comma tokens
        /// collected in x4, so separator positions reach the AST. If any part fails, the cursor
        /// goes back to where the rule started and the method returns null.
        /// </summary>
        protected virtual SqlTableIndexDefinition TableIndexDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s) {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int a0 = default(int);
            SqlName x0 = null;
            SqlName x1 = null;
            Token x2 = default(Token);
            IList<SqlIndexElement> x3 = null;
            IList<Token> x4 = null;
            Token x5 = default(Token);
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (s.MλAlloc(ref c))
            {
                // The root index is kept so that any failure further down can Reset the cursor to
                // the rule's start rather than leave it mid-way.
                a0 = c.c.RootIndex;
                // Save marks the position before the sub-rule runs, so Rollback can discard
                // whatever the sub-rule consumed if it fails.
                c.c.Save();
                s1 = c.c.CreateFragment();
                x0 = this.Name(s1);
                if (All.MλIsFail(x0))
                    c.c.Rollback();
                else
                {
                    // Sync then Commit accepts the sub-rule's progress into this cursor and drops
                    // the saved mark.
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x0;

                    if (c.c.MoveNext())
                    {
                        // The next token must be '('. A mismatch is reported through MλFailed and
                        // the rule falls through to the reset path.
                        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            x2 = c.c.Value;
                            c.c.Save();
                            s1 = c.c.CreateFragment();
                            // Seq fills x3 with the IndexElement results and x4 with the comma
                            // tokens between them. It requires at least 1 element and sets no
                            // practical upper bound. For "(a, b)" it yields two elements and one
                            // comma.
                            if (NullableOps.MλIsFail(base.Seq<SqlIndexElement, SqlParser>(this, ref s1, (p, s2) => p.IndexElement(s2), Tokens._COMMA, ref x3, ref x4, false, 1, int.MaxValue)))
                                goto L2;
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    x5 = c.c.Value;
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            L1: ;
            // Common failure exit: the cursor is restored to the root index recorded on entry.
            c.c.Reset(a0);
            goto L3;
        L2: ;
            c.c.Rollback();
            goto L1;
        L0: ;
            // Success exit: the parent cursor is synced to this rule's final position before the
            // node is built.
            c.c.SyncParent();
            return CreateTableIndexDefinition(x1, x2, x3, x4, x5);
        L3: ;

            return null;
        }

        /// <summary>
        /// Ordered choice among three alternatives, each starting again from the same input
        /// fragment: an OnOffExpr, then a restricted subquery with optional cast/collate suffixes,
        /// then a unary expression. Returns null only if all three fail.
        /// </summary>
        protected virtual SqlExpr RightExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int a0 = default(int);
            SqlExpr x0 = default(SqlExpr);
            SqlExpr x1 = default(SqlExpr);
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x0 = this.OnOffExpr(s1);
                if (All.MλIsFail(x0))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x0;
                    goto L0;
                }
            }
            c.c.Reset(a0);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return x1;
        L1: ;

            // Second alternative: a restricted subquery, then any number of COLLATE or CAST
            // suffixes. Each suffix wraps the expression produced so far.
            SqlSubQuery x2 = default(SqlSubQuery);
            SqlExpr x3 = default(SqlExpr);
            SqlExpr x5 = default(SqlExpr);
            SqlExpr x6 = default(SqlExpr);
            SqlExpr x7 = null;
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x2 = this.RestrictedSubQuery(s1);
                if (All.MλIsFail(x2))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x6 = x2;

                    // The suffix loop runs only when the subquery result is non-null. Otherwise
                    // control falls to the reset and the next alternative is tried.
                    if (x6 != null)
                    {
                        x3 = x6;
                        x5 = x3;
                        // Each pass feeds the current expression x3 into ExplicitCastOrCollate.
                        // For "(SELECT ...) COLLATE c" the first pass returns a collate node
                        // around the subquery, and the next pass fails and ends the loop.
                        while (true)
                        {
                            c.c.Save();
                            s1 = c.c.CreateFragment();
                            x7 = this.ExplicitCastOrCollate(x3, s1);
                            if (All.MλIsFail(x7))
                            {
                                // Rollback gives back any tokens the failed suffix attempt
                                // consumed, so the loop stops cleanly at the last accepted suffix.
                                c.c.Rollback();
                                break;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                x3 = x7;
                                x5 = x3;
                            }
                        }
                        // x5 holds the last successfully wrapped expression, and that is what this
                        // alternative returns.
                        x3 = x5;
                        goto L2;
                    }
                }
            }
            c.c.Reset(a0);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return x3;
        L3: ;

            // Final alternative: a unary expression, that is, optional prefix operators followed
            // by a primary expression.
            SqlExpr x9 = default(SqlExpr);
            SqlExpr x10 = default(SqlExpr);
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x9 = this.UnaryExpression(s1);
                if (All.MλIsFail(x9))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x10 = x9;
                    goto L4;
                }
            }
            c.c.Reset(a0);
            goto L5;
            L4: ;
            c.c.SyncParent();
            return x10;
        L5: ;

            return null;
        }

        /// <summary>
        /// Applies one suffix to expr. A collation is tried first and wrapped with
        /// CreateExprCollate. If that fails, ExplicitCast is given expr and builds its own node.
        /// Returns null when neither suffix follows, which ends the caller's loop.
        /// </summary>
        protected virtual SqlExpr ExplicitCastOrCollate(SqlExpr expr, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int a0 = default(int);
            SqlCollate x0 = default(SqlCollate);
            SqlCollate x1 = default(SqlCollate);
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x0 = this.Collate(s1);
                if (All.MλIsFail(x0))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x0;
                    goto L0;
                }
            }
            c.c.Reset(a0);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return CreateExprCollate(expr, x1);
        L1: ;

            SqlExpr x2 = default(SqlExpr);
            SqlExpr x3 = default(SqlExpr);
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x2 = this.ExplicitCast(expr, s1);
                if (All.MλIsFail(x2))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x3 = x2;
                    goto L2;
                }
            }
            c.c.Reset(a0);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return x3;
        L3: ;

            return null;
        }

        /// <summary>
        /// Collects zero or more prefix operator tokens into x0, parses a primary expression, and
        /// passes both to CreateExpression. After the primary, the bits of a0 mark which acceptance
        /// branches have been tried, so jumps back to L4 never repeat a branch. s2 and s3 record
        /// whether the primary is a literal or an alias.
        /// </summary>
        protected virtual SqlExpr UnaryExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint a0 = 0;
            int a1 = default(int);
            Token s0 = null;
            IList<Token> x0 = null;
            SqlExpr x1 = default(SqlExpr);
            SqlExpr x2 = default(SqlExpr);
            IList<SqlLiteralExpr> s2 = null;
            SqlLiteralExpr b1 = default(SqlLiteralExpr);
            IList<SqlExprAlias> s3 = null;
            SqlExprAlias b2 = default(SqlExprAlias);
            int f1 = default(int);
            int f2 = default(int);
            aw<int, Token> t = null;
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (!s.MλAlloc(ref c))
                goto L10;
            a1 = c.c.RootIndex;
            // The count of x0 and the current prefix token are recorded here and after each
            // accepted prefix. When prefix parsing stops, x0 and s0 are restored from this record.
            t = new aw<int, Token>(ReferenceEquals(x0, null) ? 0 : x0.Count, s0);
        L0: ;
            c.c.Save();
            s1 = c.c.CreateFragment();
            // Each loop pass tries one more prefix. A failed attempt goes to L8, which rolls back
            // that attempt and moves on to the primary expression.
            if (NullableOps.MλIsFail(this.ExpressionPrefix(s1, out s0)))
                goto L8;
            c.c.Sync();
            c.c.Commit();
            if (ReferenceEquals(s0, null))
                goto L2;
            L1: ;
            // Appends the accepted prefix token to x0, creating the list on first use. Then
            // another prefix is attempted.
            MatcherOps.AddBinding(ref x0, s0);
            t = new aw<int, Token>(ReferenceEquals(x0, null) ? 0 : x0.Count, s0);
            goto L0;
        L2: ;
            if (All.MλIsFail(s0))
            {
                s0 = null;
                goto L1;
            }
        L3: ;
            // Trims x0 to the recorded count and restores s0 to the last accepted prefix. s0 is
            // null if none was found.
            MatcherOps.SetLength(x0, t.oper);
            s0 = t.oper0;
            c.c.Save();
            s1 = c.c.CreateFragment();
            // Without a primary expression the whole rule fails and the cursor resets to a1, even
            // if prefixes were consumed.
            x1 = this.PrimaryExpression(s1);
            if (All.MλIsFail(x1))
            {
                c.c.Rollback();
                goto L7;
            }

            c.c.Sync();
            c.c.Commit();
            x2 = x1;
            // Clearing bits 8 and 4 opens the literal-or-alias branches once for this primary
            // expression.
            a0 = (a0 & ~0x8U);
            a0 = (a0 & ~0x4U);
            // f2 records s2's length so SetLength can undo the literal binding if this branch does
            // not lead to acceptance.
            f2 = ReferenceEquals(s2, null) ? 0 : s2.Count;
            // If the primary is a literal it is bound into s2. Otherwise control skips ahead to
            // the alias branch at L6.
            b1 = (object) x2 as SqlLiteralExpr;
            if (ReferenceEquals(b1, null))
                goto L6;
            MatcherOps.AddBinding(ref s2, b1);
        L4: ;
            // Bits 2 and 1 are cleared on each arrival at L4, so the s0 checks run again for each
            // kind branch.
            a0 = (a0 & ~0x2U);
            a0 = (a0 & ~0x1U);
            // A prefix whose text is not ":" is accepted at once.
            if (s0 != null && s0.val != ":")
                goto L9;
        L5: ;
            if ((a0 & 0x1U) == 0U)
            {
                a0 = (a0 | 0x1U);
                // A ":" prefix is accepted only in a branch where neither the literal list s2 nor
                // the alias list s3 holds a binding.
                if (s0 != null && s0.val == ":" && s2 == null && s3 == null)
                    goto L9;
            }
            if ((a0 & 0x2U) == 0U)
            {
                a0 = (a0 | 0x2U);
                // With no prefix at all the primary is accepted, whatever its kind.
                if (s0 == null)
                    goto L9;
            }
        L6: ;
            // Undoes the literal binding before the alias branch is tried.
            MatcherOps.SetLength(s2, f2);
            if ((a0 & 0x4U) == 0U)
            {
                a0 = (a0 | 0x4U);
                f1 = ReferenceEquals(s3, null) ? 0 : s3.Count;
                // If the primary is an alias it is bound into s3 and the prefix checks at L4 run
                // again.
                b2 = (object) x2 as SqlExprAlias;
                if (!ReferenceEquals(b2, null))
                {
                    MatcherOps.AddBinding(ref s3, b2);
                    goto L4;
                }
            }
            MatcherOps.SetLength(s3, f1);
            // Last branch: a primary with no literal or alias binding goes back to L4 once more.
            // If that also fails, the rule resets and returns null.
            if ((a0 & 0x8U) == 0U)
            {
                a0 = (a0 | 0x8U);
                if (ReferenceEquals(s2, null) && ReferenceEquals(s3, null))
                    goto L4;
            }
        L7: ;
            c.c.Reset(a1);
            goto L10;
        L8: ;
            c.c.Rollback();
            goto L3;
        L9: ;
            c.c.SyncParent();
            return CreateExpression(x2, x0);
        L10: ;
            return null;
        }

        /// <summary>
        /// Reads one token and accepts it if it is '+', '-' or '~', tried in that order, and places
        /// it in oper. Returns true on a match. Otherwise it resets the cursor and returns null,
        /// never false, which the caller's fail test treats as the end of the prefix run.
        /// </summary>
        protected virtual bool? ExpressionPrefix(in Fragment<Zenletia.Parsers.Coco.Token> s, out Token oper)
        {
            oper = null;

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint a0 = 0;
            int a1 = default(int);
            if (!s.MλAlloc(ref c))
                goto L5;
            a1 = c.c.RootIndex;
            // With no token left there is nothing to Save, so the jump to L2 skips the Rollback
            // and only resets.
            if (!c.c.MoveNext())
                goto L2;
            c.c.Save();
            // The two bits make the '-' and '~' tests each run only once after '+' fails.
            a0 = (a0 & ~0x2U);
            a0 = (a0 & ~0x1U);
            if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._PLUS, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                goto L1;
            }
            this.MλMatched(c.c.Value);
        L0: ;
            oper = c.c.Value;
            goto L4;
        L1: ;
            if ((a0 & 0x1U) == 0U)
            {
                a0 = (a0 | 0x1U);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._MINUS, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if ((a0 & 0x2U) == 0U)
            {
                a0 = (a0 | 0x2U);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BITWISENOT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            // None of the three operators matched, so the Save taken after reading the token is
            // rolled back before the reset.
            c.c.Rollback();
        L2: ;
            c.c.Reset(a1);
            goto L5;
        L4: ;
            c.c.SyncParent();
            return true;
        L5: ;
            return null;
        }

        /// <summary>
        /// Parses a value expression primary, then applies postfix expressions one after another,
        /// each receiving the result so far. If two postfixes succeed, the second one wraps the
        /// first one's result. The final expression goes through ValidateExpression before it is
        /// returned.
        /// </summary>
        protected virtual SqlExpr PrimaryExpression(in Fragment<Zenletia.Parsers.Coco.Token> s) {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int a0 = default(int);
            SqlExpr x0 = default(SqlExpr);
            SqlExpr x1 = default(SqlExpr);
            SqlExpr v0 = default(SqlExpr);
            SqlExpr x2 = null;
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                c.c.Save();
                s1 = c.c.CreateFragment();
                x0 = this.ValueExpressionPrimary(s1);
                if (All.MλIsFail(x0))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x0;
                    // v0 always holds the latest successful result, so a failed postfix attempt
                    // cannot replace it.
                    v0 = x1;
                    
                    while (true)
                    {
                        c.c.Save();
                        s1 = c.c.CreateFragment();
                        x2 = this.PostfixExpression(x1, s1);
                        if (All.MλIsFail(x2))
                        {
                            // Rollback undoes the failed postfix attempt's tokens. The expression
                            // built so far stands.
                            c.c.Rollback();
                            break;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x1 = x2;
                            v0 = x1;
                        }
                    }
                    x1 = v0;
                    goto L0;
                }
            }
            c.c.Reset(a0);
            goto L1;
        L0: ;
            c.c.SyncParent();
            return ValidateExpression(x1);
        L1: ;

            return null;
        }

        /// <summary>
        /// Parses '[' expression ']'. The bracket tokens and the inner expression are passed to
        /// CreateDimsExpr. Any missing part makes the rule reset to its start and return null.
        /// </summary>
        protected virtual SqlDimsExpr DimsExpr(in Fragment<Zenletia.Parsers.Coco.Token> s) {

            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int a0 = default(int);
            Token x0 = default(Token);
            SqlExpr x1 = default(SqlExpr);
            SqlExpr x2 = default(SqlExpr);
            Token x3 = default(Token);
            Fragment<Zenletia.Parsers.Coco.Token> s1;
            if (s.MλAlloc(ref c))
            {
                a0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LBRACK, this, default(RObjectType))))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        x0 = c.c.Value;
                        c.c.Save();
                        s1 = c.c.CreateFragment();
                        x1 = this.Expression(s1);
                        if (All.MλIsFail(x1))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x2 = x1;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RBRACK, this, default(RObjectType))))
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    x3 = c.c.Value;
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(a0);
            goto L2;
        L0: ;
            c.c.SyncParent();
            return CreateDimsExpr(x0, x2, x3);
        L2: ;

            return null;
        }
    }
}
