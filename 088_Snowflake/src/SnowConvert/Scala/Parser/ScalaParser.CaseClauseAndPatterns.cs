/*
 * Parses Scala `case` clauses, `return` expressions and the first layers of the pattern grammar
 * for a backtracking recursive-descent parser over token fragments. Each rule allocates a cursor
 * on its fragment, remembers the root index, and tries its alternatives in a fixed order.
 * Sub-rules run on child fragments created after a Save; the parent cursor takes the child's
 * position through Sync and Commit only when the child succeeds, and uses Rollback otherwise. A
 * matched rule calls SyncParent and builds its node through a Create factory, while a failed rule
 * calls Reset back to the root index and returns null so the caller can try something else. The
 * isCaseClause flag travels from CaseClause through Pattern, Pattern1 and Pattern1Id into Type.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Tries three forms, each starting with `case` and a pattern: first pattern, optional
        /// guard, arrow, optional block; then pattern, `=`, expression, optional semicolon and
        /// block; and last a pattern with optional argument expressions, semicolon and block. The
        /// order matters because the third form accepts `case p` on its own and would take input
        /// meant for the arrow form.
        /// </summary>
        private SclCaseClause? CaseClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            // Bit 2 of m records that the retry without a guard has already been used, so the
            // arrow loop below runs at most twice.
            uint m = 0U;
            int p = 0;
            bool found = false;
            Token? t = null;
            SclPattern? x = null;
            SclPattern? alt_0 = null;
            SclGuard? y = null;
            SclGuard? alt_4 = y;
            Token? u = null;
            SclBlock? z = null;
            SclBlock? alt_6 = z;
            // res_136 and res_137 copy the null defaults for the guard and the block, so that
            // backtracking can put those slots back to "absent".
            SclBlock? res_137 = alt_6;
            SclGuard? res_136 = alt_4;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                alt_6 = res_137;
                found = true;
            }
            else
            {
                // p is the cursor's root index on entry; a failed form resets to it so the next
                // form starts at the same token, reusing the same cursor c.
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The first token must be the `case` keyword; any other token ends this form
                    // with found still false.
                    bool isCase = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._CASE, this, default(RObjectType));
                    if (!isCase)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t = c.c.Value;
                        // The Save before CreateFragment is balanced by the Rollback or the Sync
                        // and Commit that follow the sub-parse.
                        c.c.Save();
                        Fragment<Token> c1 = c.c.CreateFragment();
                        // Passing true marks this pattern as belonging to a case clause; the flag
                        // reaches Type through Pattern1Id.
                        x = this.Pattern(in c1, true);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync copies the child fragment's position into this cursor and
                            // Commit keeps it, so the guard parse starts after the pattern.
                            c.c.Sync();
                            c.c.Commit();
                            alt_0 = x;
                            c.c.Save();
                            // Clearing bit 2 leaves the guard-less retry available once for this
                            // clause.
                            m &= ~2U;
                            res_136 = alt_4;
                            // Two Saves are stacked: the guard's Rollback or Commit pairs with the
                            // second one, and the later Restore on the retry path goes back to the
                            // position after the pattern.
                            c.c.Save();
                            c1 = c.c.CreateFragment();
                            y = this.Guard(in c1);
                            // When the guard fails, tryArrow is cleared so the first pass skips
                            // the arrow check and goes straight to the retry without a guard.
                            bool tryArrow = true;
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(y))
                            {
                                c.c.Rollback();
                                tryArrow = false;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                alt_4 = y;
                            }
                            // Worked cases: in `case x if ok => y` the guard parses and the arrow
                            // matches on the first pass. In `case x => y` the guard fails, the
                            // first pass sets bit 2 and restores, and the second pass matches the
                            // arrow. In `case x if ok y` the guard parses but no arrow follows, so
                            // the retry looks for an arrow at `if`, fails again, and with bit 2
                            // set the loop rolls back and exits.
                            while (true)
                            {
                                if (tryArrow && c.c.MoveNext())
                                {
                                    // Only the token right after the pattern or guard is checked;
                                    // a mismatch drops to the retry or exit logic below.
                                    bool isArrow = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default(RObjectType));
                                    if (!isArrow)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        u = c.c.Value;
                                        c.c.Save();
                                        res_137 = alt_6;
                                        c.c.Save();
                                        Fragment<Token> c2 = c.c.CreateFragment();
                                        // The block is optional: on failure the cursor is rolled
                                        // back and restored and alt_6 goes back to null, so `case
                                        // x =>` with an empty body still produces a clause.
                                        z = this.Block(in c2);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(z))
                                        {
                                            c.c.Rollback();
                                            c.c.Restore();
                                            alt_6 = res_137;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            alt_6 = z;
                                        }
                                        // The clause counts as found as soon as the arrow matches,
                                        // whether or not a block followed.
                                        found = true;
                                        break;
                                    }
                                }
                                // The first failure on the arrow path rewinds to just after the
                                // pattern and sets the guard back to null, so a guard that
                                // swallowed too much is dropped and the arrow is tried again.
                                if ((m & 2U) == 0U)
                                {
                                    m |= 2U;
                                    c.c.Restore();
                                    alt_4 = res_136;
                                    tryArrow = true;
                                }
                                else
                                {
                                    // The second failure abandons this form; found stays false, so
                                    // the cursor is reset to p below.
                                    c.c.Rollback();
                                    break;
                                }
                            }
                        }
                    }
                }
                // Resetting to the root index undoes any tokens this form consumed before the next
                // form is tried.
                if (!found)
                    c.c.Reset(p);
            }
            if (found)
            {
                // SyncParent pushes the consumed position back to the caller's fragment before the
                // node is built.
                c.c.SyncParent();
                return this.CreateCaseClause(t, alt_0, alt_4, u, alt_6);
            }

            // Second form: `case` pattern `=` expression, then an optional semicolon that may
            // carry a block.
            Token? t1 = null;
            SclPattern? caseClause1_x = null;
            SclPattern? alt_1 = null;
            Token? u1 = null;
            SclExpr? caseClause1_x1 = null;
            SclExpr? alt_2 = null;
            Token? o = null;
            Token? alt_3 = o;
            SclBlock? unknown = null;
            SclBlock? alt_5 = unknown;
            SclBlock? res_139 = alt_5;
            Token? res_138 = alt_3;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                alt_5 = res_139;
                found = true;
            }
            else
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The second form re-reads the same first token after the reset and again
                    // requires `case`.
                    bool isCase = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._CASE, this, default(RObjectType));
                    if (!isCase)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t1 = c.c.Value;
                        c.c.Save();
                        Fragment<Token> c2 = c.c.CreateFragment();
                        caseClause1_x = this.Pattern(in c2, true);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClause1_x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            alt_1 = caseClause1_x;
                            // After the pattern the next token must be `=`; otherwise found stays
                            // false and the form is abandoned.
                            if (c.c.MoveNext())
                            {
                                bool isAssign = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._ASSIGN, this, default(RObjectType));
                                if (!isAssign)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    u1 = c.c.Value;
                                    c.c.Save();
                                    Fragment<Token> c3 = c.c.CreateFragment();
                                    // The expression after `=` is required; if it fails, the form
                                    // fails even though `case`, the pattern and `=` matched.
                                    caseClause1_x1 = this.Expr(in c3);
                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClause1_x1))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        alt_2 = caseClause1_x1;
                                        res_138 = alt_3;
                                        // SemiAsToken works on this cursor by reference rather
                                        // than on a child fragment, and no Save comes before it,
                                        // so a miss leaves nothing to roll back here.
                                        o = this.SemiAsToken(ref c.c);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o))
                                        {
                                            // Without a semicolon, alt_3 stays null and no block
                                            // is attempted.
                                            alt_3 = res_138;
                                        }
                                        else
                                        {
                                            alt_3 = o;
                                            c.c.Save();
                                            res_139 = alt_5;
                                            c.c.Save();
                                            c3 = c.c.CreateFragment();
                                            // The block is only tried after a semicolon; if it
                                            // fails, alt_5 returns to null and the clause still
                                            // holds the semicolon token.
                                            unknown = this.Block(in c3);
                                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unknown))
                                            {
                                                c.c.Rollback();
                                                c.c.Restore();
                                                alt_5 = res_139;
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                alt_5 = unknown;
                                            }
                                        }
                                        // Found is set once the expression has parsed, so both the
                                        // semicolon and the block are optional.
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!found)
                    c.c.Reset(p);
            }
            if (found)
            {
                c.c.SyncParent();
                return this.CreateCaseClauseWoBlockAssign(t1, alt_1, u1, alt_2, alt_3, alt_5);
            }

            // Third and most permissive form: only `case` and a pattern are required, so it must
            // come after the other two.
            Token? t2 = null;
            SclPattern? caseClauseWoBlockArgumentExprs_x = null;
            SclPattern? alt_7 = null;
            SclArgumentExprs? caseClauseWoBlockArgumentExprs_x1 = null;
            SclArgumentExprs? alt_8 = null;
            Token? u2 = null;
            Token? v = null;
            SclBlock? x1 = null;
            SclBlock? alt_9 = x1;
            SclBlock? res_142 = alt_9;
            Token? res_141 = v;
            SclArgumentExprs? res_140 = alt_8;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                alt_9 = res_142;
                found = true;
            }
            else
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isCase = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._CASE, this, default(RObjectType));
                    if (!isCase)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t2 = c.c.Value;
                        c.c.Save();
                        Fragment<Token> c4 = c.c.CreateFragment();
                        caseClauseWoBlockArgumentExprs_x = this.Pattern(in c4, true);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClauseWoBlockArgumentExprs_x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            alt_7 = caseClauseWoBlockArgumentExprs_x;
                            c.c.Save();
                            res_140 = alt_8;
                            c.c.Save();
                            c4 = c.c.CreateFragment();
                            // ArgumentExprs is optional; on failure the cursor is rolled back and
                            // restored and alt_8 goes back to null before the semicolon check.
                            caseClauseWoBlockArgumentExprs_x1 = this.ArgumentExprs(in c4);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClauseWoBlockArgumentExprs_x1))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                alt_8 = res_140;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                alt_8 = caseClauseWoBlockArgumentExprs_x1;
                            }
                            res_141 = v;
                            // The semicolon is looked for whether or not argument expressions were
                            // found, and it controls whether a block is attempted.
                            u2 = this.SemiAsToken(ref c.c);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(u2))
                            {
                                v = res_141;
                            }
                            else
                            {
                                // v holds the semicolon token, or null through res_141 when it is
                                // absent.
                                v = u2;
                                c.c.Save();
                                res_142 = alt_9;
                                c.c.Save();
                                c4 = c.c.CreateFragment();
                                // Like the other forms, a failed block is rolled back and
                                // restored, leaving alt_9 null without failing the clause.
                                x1 = this.Block(in c4);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x1))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    alt_9 = res_142;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    alt_9 = x1;
                                }
                            }
                            // Any pattern after `case` is enough for this form to succeed;
                            // everything after it is optional.
                            found = true;
                        }
                    }
                }
                if (!found)
                    c.c.Reset(p);
            }
            if (found)
            {
                c.c.SyncParent();
                return this.CreateCaseClauseWoBlockArgumentExprs(t2, alt_7, alt_8, v, alt_9);
            }
            // Null means none of the three forms matched at the current position.
            return null;
        }

        /// <summary>
        /// Parses `return` with an optional expression; `return` alone yields a node whose
        /// expression is null.
        /// </summary>
        private SclReturnExpr1? ReturnExpr1(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            // exprMissing starts true and is cleared once a cursor is allocated, then set again
            // only when `return` matched but no expression followed.
            bool exprMissing = true;
            Token? t = null;
            SclExpr? x = null;
            SclExpr? alt_0 = null;
            SclExpr? res_0 = alt_0;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                exprMissing = false;
                if (c.c.MoveNext())
                {
                    // A token other than `return` leaves exprMissing false, which leads to the
                    // reset and null result at the end.
                    bool isReturn = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RETURN, this, default(RObjectType));
                    if (!isReturn)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        t = c.c.Value;
                        c.c.Save();
                        res_0 = alt_0;
                        c.c.Save();
                        Fragment<Token> c1 = c.c.CreateFragment();
                        // The expression is tried on a child fragment so a failed attempt can be
                        // rolled back without losing the `return` token.
                        x = this.Expr(in c1);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                            // Setting exprMissing sends control to the block below that builds the
                            // node without an expression.
                            exprMissing = true;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            alt_0 = x;
                            c.c.SyncParent();
                            return this.CreateReturnExpr1(t, alt_0);
                        }
                    }
                }
            }
            if (exprMissing)
            {
                // Restore rewinds to the Save taken before the expression attempt, and alt_0 goes
                // back to null through res_0, so `return` with no expression is accepted.
                c.c.Restore();
                alt_0 = res_0;
                c.c.SyncParent();
                return this.CreateReturnExpr1(t, alt_0);
            }
            // Reached only when the `return` keyword was not matched; the cursor goes back to the
            // root index.
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Parses one or more Pattern1 alternatives separated by `|` tokens. t receives the
        /// patterns and x the separators, so `A | B` gives two patterns and one separator.
        /// </summary>
        private SclPattern? Pattern(in Fragment<Token> s, bool isCaseClause)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            IList<SclPattern1>? t = null;
            IList<Token>? x = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                // Seq is called with a minimum of 1 and a maximum of int.MaxValue elements; the
                // lambda passes isCaseClause to every element parse, and any outcome other than
                // fail counts as success.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SclPattern1, ScalaParser>(this, ref c1, new BaseParser.SequenceElementParser<SclPattern1, ScalaParser>((p, s2) => p.Pattern1(in s2, isCaseClause)), Tokens._VERTICAL, ref t, ref x, false, 1, int.MaxValue)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return this.CreatePattern(t, x);
                }
                // When the sequence fails, the child's Save is rolled back before the reset to the
                // root index.
                c.c.Rollback();
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Overload without the flag; it delegates to the two-argument Pattern1 with isCaseClause
        /// set to false and returns its result unchanged.
        /// </summary>
        private SclPattern1? Pattern1(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            SclPattern1? x = null;
            SclPattern1? x1 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                x = this.Pattern1(in c1, false);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x;
                    c.c.SyncParent();
                    return x1;
                }
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Tries a typed identifier, then a typed underscore, then a plain Pattern2 in that order;
        /// the first success is returned and each failure resets to the root index before the next
        /// attempt.
        /// </summary>
        private SclPattern1? Pattern1(in Fragment<Token> s, bool isCaseClause)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            SclPattern1Id? alt_0 = null;
            SclPattern1Id? unknown = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                // Pattern1Id is the only alternative that receives isCaseClause.
                alt_0 = this.Pattern1Id(in c1, isCaseClause);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt_0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    unknown = alt_0;
                    c.c.SyncParent();
                    return unknown;
                }
            }
            c.c.Reset(p);

            // Only `_` followed by `:` and a type matches here; a bare `_` fails this alternative
            // and is left to the Pattern2 route.
            SclPattern1Underscore? x = null;
            SclPattern1Underscore? x1 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c2 = c.c.CreateFragment();
                x = this.Pattern1Underscore(in c2);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x;
                    c.c.SyncParent();
                    return x1;
                }
            }
            c.c.Reset(p);

            // Last alternative, wrapping Pattern2, which covers patterns with no type ascription.
            SclPattern1Pattern2? x2 = null;
            SclPattern1Pattern2? x3 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c3 = c.c.CreateFragment();
                x2 = this.Pattern1Pattern2(in c3);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x3 = x2;
                    c.c.SyncParent();
                    return x3;
                }
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Matches identifier `:` type; an identifier without a following colon fails the whole
        /// rule and resets.
        /// </summary>
        private SclPattern1Id? Pattern1Id(in Fragment<Token> s, bool isCaseClause)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            SclIdent? x = null;
            SclIdent? x1 = null;
            Token? x2 = null;
            SclType? x3 = null;
            SclType? x4 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                x = this.Ident(in c1);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x;
                    // The colon must be the very next token after the identifier.
                    if (c.c.MoveNext())
                    {
                        bool isColon = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType));
                        if (!isColon)
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            x2 = c.c.Value;
                            c.c.Save();
                            Fragment<Token> c2 = c.c.CreateFragment();
                            // The case-clause flag is passed to Type here, so the type after `x:`
                            // can be parsed differently inside a case clause.
                            x3 = this.Type(in c2, isCaseClause);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x3))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                x4 = x3;
                                c.c.SyncParent();
                                return this.CreatePattern1Id(x1, x2, x4);
                            }
                        }
                    }
                }
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Matches `_` `:` type, with the underscore and colon read directly as tokens and the type
        /// on a child fragment.
        /// </summary>
        private SclPattern1Underscore? Pattern1Underscore(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            Token? x = null;
            Token? x1 = null;
            SclType? x2 = null;
            SclType? x3 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isUnderscore = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default(RObjectType));
                    if (!isUnderscore)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        x = c.c.Value;
                        // A second MoveNext is needed because the colon must directly follow the
                        // underscore.
                        if (c.c.MoveNext())
                        {
                            bool isColon = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType));
                            if (!isColon)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                x1 = c.c.Value;
                                c.c.Save();
                                Fragment<Token> c1 = c.c.CreateFragment();
                                // Unlike Pattern1Id, Type is called here without the case-clause
                                // flag.
                                x2 = this.Type(in c1);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x2))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    x3 = x2;
                                    c.c.SyncParent();
                                    return this.CreatePattern1Underscore(x, x1, x3);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Wraps a successful Pattern2 in its own node through CreatePattern1Pattern2, and fails if
        /// Pattern2 fails.
        /// </summary>
        private SclPattern1Pattern2? Pattern1Pattern2(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            SclPattern2? x = null;
            SclPattern2? x1 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                x = this.Pattern2(in c1);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x;
                    c.c.SyncParent();
                    return this.CreatePattern1Pattern2(x1);
                }
            }
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Tries Pattern2Pattern3 first and Pattern2Id second, returning the first success without
        /// wrapping it.
        /// </summary>
        private SclPattern2? Pattern2(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int p = 0;
            SclPattern2Pattern3? x = null;
            SclPattern2Pattern3? x1 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c1 = c.c.CreateFragment();
                x = this.Pattern2Pattern3(in c1);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x1 = x;
                    c.c.SyncParent();
                    return x1;
                }
            }
            c.c.Reset(p);

            // Reached only after Pattern2Pattern3 failed and the cursor was reset to the root
            // index.
            SclPattern2Id? alt_0 = null;
            SclPattern2Id? x2 = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> c2 = c.c.CreateFragment();
                alt_0 = this.Pattern2Id(in c2);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt_0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x2 = alt_0;
                    c.c.SyncParent();
                    return x2;
                }
            }
            c.c.Reset(p);
            // Null means neither Pattern2 alternative matched at this position.
            return null;
        }
    }
}
