/*
 * Parses Scala single-expression forms and call-argument lists as backtracking rules over a token
 * fragment. Each rule allocates a cursor on its input fragment and records the cursor's RootIndex.
 * Before a sub-rule it saves the position and hands the sub-rule a child fragment made from the
 * cursor; on success it runs Sync and Commit, and on failure it runs Rollback. A rule that fails
 * as a whole calls Reset with the recorded RootIndex and returns null, while a rule that succeeds
 * calls SyncParent so the caller's fragment moves past the consumed tokens. ArgumentExprs tries
 * its alternatives in a fixed order and returns the first that succeeds. The parenthesised rules
 * accept an empty list by retrying ')' once, and two rules end with a recovery pass over the
 * bracketed expressions.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Collections.Immutable;
using static Snowflake.SnowConvert.Scala.Parser.Tokens;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        #region SingleExprBlockExpr
        /// <summary>
        /// Wraps BlockExpr as a single-expression node and forwards forLambda unchanged. If the
        /// block parses, it becomes the only child passed to CreateSingleExprBlockExpr; otherwise
        /// the cursor is reset and null is returned.
        /// </summary>
        private SclSingleExprBlockExpr SingleExprBlockExpr(in Fragment<Token> s, bool forLambda)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);

            // Holds the cursor's RootIndex from allocation so that every failure exit can Reset
            // back to it; it stays 0 when allocation fails.
            int mλErrorsChecked = 0;

            SclBlockExpr tailSingleExprBlockExpr = default(SclBlockExpr);
            SclBlockExpr tailBlockExpr = null;

            // When allocation fails nothing is tried, and control falls straight through to the
            // Reset and the null return.
            if (s.MλAlloc(ref c1))
            {
                mλErrorsChecked = c1.c.RootIndex;
                // Saving before the sub-rule lets a failed BlockExpr be rolled back to this token
                // position.
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                tailBlockExpr = BlockExpr(s1, forLambda);
                if ((tailBlockExpr).MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    // Sync carries the child fragment's progress into this cursor and Commit drops
                    // the saved mark; both run only after BlockExpr succeeds.
                    c1.c.Sync();
                    c1.c.Commit();
                    tailSingleExprBlockExpr = tailBlockExpr;
                    goto MλEndTest;
                }
            }
            // Reached only when BlockExpr failed or no cursor could be allocated.
            c1.c.Reset(mλErrorsChecked);

            return null;
// SyncParent hands the consumed position back to s, so the caller resumes after the block.
MλEndTest:
            c1.c.SyncParent();
            return CreateSingleExprBlockExpr(tailSingleExprBlockExpr);
        }
        #endregion SingleExprBlockExpr

        #region SingleExprPath
        /// <summary>
        /// Uses the same single-attempt wrapper pattern as SingleExprBlockExpr, but around Path.
        /// stopTokenKind is forwarded, so Path's own stopping rule decides how far the path
        /// extends.
        /// </summary>
        private SclSingleExprPath SingleExprPath(in Fragment<Token> s, int stopTokenKind)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);

            int mλErrorsChecked = 0;

            SclPath tailSingleExprPath = default(SclPath);
            SclPath tailPath = null;

            if (s.MλAlloc(ref c1))
            {
                mλErrorsChecked = c1.c.RootIndex;
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                tailPath = Path(s1, stopTokenKind);
                if ((tailPath).MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailSingleExprPath = tailPath;
                    goto MλEndTest;
                }
            }
            // Reached when Path failed or allocation failed, so the rule leaves no partial
            // progress behind.
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            return CreateSingleExprPath(tailSingleExprPath);
        }
        #endregion SingleExprPath

        #region SingleExprParExprs
        /// <summary>
        /// Matches '(' Exprs ')' or an empty '()'. If neither matches, the rule falls back to a
        /// second alternative that re-reads '(' ... ')' through error recovery.
        /// </summary>
        private SclSingleExprParExprs SingleExprParExprs(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            Token head_7_0_0_0_0 = default(Token);
            SclExprs letBodyExprs = default(SclExprs);
            Token head_7_4_0_0_0 = default(Token);
            SclExprs tailExprs = null;
            // Snapshot of tailExprs, which is null here, restored when the empty-list retry runs
            // so that a partially matched Exprs is not kept.
            SclExprs oldtailExprs = tailExprs;
            // Bit 0 records that the empty-list retry has already run; without it, a failed ')'
            // test would loop back to the retry forever.
            uint mλMatchDecisions = 0;

            int mλErrorsChecked = 0;

            if (!s.MλAlloc(ref c1))
                goto MλTryAlternative;
            mλErrorsChecked = c1.c.RootIndex;

            if (!c1.c.MoveNext())
                goto MλCatch;
            // A null current token counts as a match only when the expected token constant is
            // itself null; otherwise MλMatch decides.
            if (!(c1.c.Value == null ? _LPAR == null : c1.c.Value.MλMatch(_LPAR, this, default(RObjectType))))
            {
                // Reports the mismatched token to the parser before abandoning this alternative.
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_7_0_0_0_0 = c1.c.Value;
            // This outer Save marks the position just after '('. The retry uses Restore to return
            // here, and the final Rollback discards this mark.
            c1.c.Save();
            // Clears the retry bit so the empty-list retry is available for this attempt.
            mλMatchDecisions &= ~(1U);
            oldtailExprs = tailExprs;
            {
                // Inner mark for Exprs alone; a Rollback on failure pops only this one and leaves
                // the outer mark after '(' in place.
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                letBodyExprs = Exprs(s1, true);
                if ((letBodyExprs).MλIsFail())
                {
                    c1.c.Rollback();
                    // A failed Exprs does not fail the rule yet, because the retry may still match
                    // '()' with no expressions.
                    goto MλTryAlternative;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailExprs = letBodyExprs;
                }
            }
// Expects ')' after whatever has been consumed. A non-')' token is reported and falls into the
// retry below.
MλLoopTest:
            if (c1.c.MoveNext())
            {
                if (!(c1.c.Value == null ? _RPAR == null : c1.c.Value.MλMatch(_RPAR, this, default(RObjectType))))
                {
                    this.MλFailed(c1.c.Value);
                }
                else
                {
                    this.MλMatched(c1.c.Value);
                    head_7_4_0_0_0 = c1.c.Value;
                    goto MλEndLoop;
                }
            }
// On the first visit this sets bit 0, restores to just after '(', drops the expressions and tests
// ')' again. For "()", Exprs fails, the retry finds ')' and the node is built with null exprs. For
// "(a b", Exprs takes a and b is not ')'; the retry then sees a, and with the bit already set
// control falls through.
MλTryAlternative:
            if ((mλMatchDecisions & 1U) == 0U)
            {
                mλMatchDecisions |= (1U);
                c1.c.Restore();
                tailExprs = oldtailExprs;
                goto MλLoopTest;
            }
            // Both attempts failed, so the outer mark is discarded, the cursor is reset to its
            // root index, and control moves on to the recovery alternative.
            c1.c.Rollback();
MλCatch:
            c1.c.Reset(mλErrorsChecked);
            goto alternative_7_1;
MλEndLoop:
            c1.c.SyncParent();
            // tailExprs is null when the empty-list retry produced the match.
            return CreateSingleExprParExprs(head_7_0_0_0_0, tailExprs, head_7_4_0_0_0);

// Recovery alternative: it re-allocates c1 from s and reparses '(' body ')', with TryRecover
// wrapping the body using ParExprRecovery and SclExprs.Factory. There is no empty-list retry here,
// so any failure returns null for the whole rule.
alternative_7_1:
            {
                Token head_7_1_0_0_0 = default(Token);
                SclExprs bodyExprs = default(SclExprs);
                SclExprs tailBodyExprs = default(SclExprs);
                Token head_7_1_4_0_0 = default(Token);

                if (!(s.MλAlloc(ref c1)))
                    goto MλCatch1;
                mλErrorsChecked = c1.c.RootIndex;

                if (!(c1.c.MoveNext()))
                    goto MλCatch1;
                if (!(c1.c.Value == null ? _LPAR == null : c1.c.Value.MλMatch(_LPAR, this, default(RObjectType))))
                {
                    this.MλFailed(c1.c.Value);
                    goto MλCatch1;
                }
                this.MλMatched(c1.c.Value);
                head_7_1_0_0_0 = c1.c.Value;
                {
                    c1.c.Save();
                    Fragment<Token> s1 = c1.c.CreateFragment();
                    // TryRecover receives the child fragment by ref. A failing result is treated
                    // like any other failed sub-rule.
                    bodyExprs = base.TryRecover<SclExprs>(ref s1, ParExprRecovery, SclExprs.Factory);
                    if ((bodyExprs).MλIsFail())
                    {
                        c1.c.Rollback();
                        goto MλCatch1;
                    }
                    else
                    {
                        c1.c.Sync();
                        c1.c.Commit();
                        tailBodyExprs = bodyExprs;
                    }
                }
                if (!(c1.c.MoveNext()))
                    goto MλCatch1;
                if (!(c1.c.Value == null ? _RPAR == null : c1.c.Value.MλMatch(_RPAR, this, default(RObjectType))))
                {
                    this.MλFailed(c1.c.Value);
                    goto MλCatch1;
                }
                this.MλMatched(c1.c.Value);
                head_7_1_4_0_0 = c1.c.Value;
                goto MλEndTest;
MλCatch1:
                c1.c.Reset(mλErrorsChecked);

                return null;
MλEndTest:
                c1.c.SyncParent();
                // Builds the same node type as the first alternative, so callers cannot tell which
                // path matched from the node type.
                return CreateSingleExprParExprs(head_7_1_0_0_0, tailBodyExprs, head_7_1_4_0_0);
            }
        }
        #endregion SingleExprParExprs

        #region SingleExprBraceExprLambda
        /// <summary>
        /// Matches exactly '{' ExprLambda '}' with no recovery and no empty variant. Any mismatch
        /// resets the cursor and returns null.
        /// </summary>
        private SclSingleExprBraceExprLambda SingleExprBraceExprLambda(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            Token head_11_0_0_0_0 = default(Token);
            SclExprLambda args = default(SclExprLambda);
            SclExprLambda tailArgs = null;
            Token head_11_1_0_0_0 = default(Token);

            int mλErrorsChecked = 0;
            if (!s.MλAlloc(ref c1))
                goto MλCatch;
            mλErrorsChecked = c1.c.RootIndex;

            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _LBRACE == null : c1.c.Value.MλMatch(_LBRACE, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_11_0_0_0_0 = c1.c.Value;
            {
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                // ExprLambda is always called with true here; its result becomes the middle child
                // of the node.
                args = ExprLambda(s1, true);
                if ((args).MλIsFail())
                {
                    c1.c.Rollback();
                    goto MλCatch;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailArgs = args;
                }
            }
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _RBRACE == null : c1.c.Value.MλMatch(_RBRACE, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_11_1_0_0_0 = c1.c.Value;
            goto MλEndTest;
MλCatch:
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            // The node keeps both brace tokens together with the lambda between them.
            return CreateSingleExprBraceExprLambda(head_11_0_0_0_0, tailArgs, head_11_1_0_0_0);
        }
        #endregion SingleExprBraceExprLambda

        /// <summary>
        /// Defaults allowBrace to true, so both brace-based alternatives of ArgumentExprs are
        /// tried.
        /// </summary>
        private SclArgumentExprs ArgumentExprs(in Fragment<Token> s)
        {
            return ArgumentExprs(s, true);
        }

        #region ArgumentExprs
        /// <summary>
        /// Tries the alternatives in order and returns the first that succeeds: BlockExpr, the "(
        /// PostfixExpr : _ * )" form, ParArgumentExprs, BraceArgumentExprs, and finally '(' Exprs
        /// ')' under recovery. When allowBrace is false, the first and fourth alternatives are
        /// skipped. Because of this order, the order decides which node type a given input yields.
        /// </summary>
        private SclArgumentExprs ArgumentExprs(in Fragment<Token> s, bool allowBrace)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);

            int mλErrorsChecked = 0;

            SclArgumentExprsBlockExpr tailArgumentExprsBlockExpr1 = default(SclArgumentExprsBlockExpr);
            SclArgumentExprsBlockExpr tailArgumentExprsBlockExpr = null;

            if (allowBrace)
            {
                if (s.MλAlloc(ref c1))
                {
                    mλErrorsChecked = c1.c.RootIndex;
                    c1.c.Save();
                    Fragment<Token> s2 = c1.c.CreateFragment();
                    tailArgumentExprsBlockExpr = ArgumentExprsBlockExpr(s2);
                    if ((tailArgumentExprsBlockExpr).MλIsFail())
                    {
                        c1.c.Rollback();
                    }
                    else
                    {
                        c1.c.Sync();
                        c1.c.Commit();
                        tailArgumentExprsBlockExpr1 = tailArgumentExprsBlockExpr;
                        goto MλEndTest;
                    }
                }
                // Resetting after a failed alternative makes the next alternative start from the
                // same token.
                c1.c.Reset(mλErrorsChecked);
            }

            SclArgumentExprsPostfixExpr tailArgumentExprsPostfixExpr1 = default(SclArgumentExprsPostfixExpr);
            SclArgumentExprsPostfixExpr tailArgumentExprsPostfixExpr = null;

            // Second alternative, the sequence-argument form; each alternative re-allocates c1
            // from s.
            if (s.MλAlloc(ref c1))
            {
                mλErrorsChecked = c1.c.RootIndex;
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                tailArgumentExprsPostfixExpr = ArgumentExprsPostfixExpr(s1);
                if ((tailArgumentExprsPostfixExpr).MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailArgumentExprsPostfixExpr1 = tailArgumentExprsPostfixExpr;
                    goto MλEndTest1;
                }
            }
            c1.c.Reset(mλErrorsChecked);

            SclParArgumentExprs tailParArgumentExprs1 = default(SclParArgumentExprs);
            SclParArgumentExprs tailParArgumentExprs = null;

            // Third alternative: a parenthesised list, possibly empty, with no recovery.
            if (s.MλAlloc(ref c1))
            {
                mλErrorsChecked = c1.c.RootIndex;
                c1.c.Save();
                Fragment<Token> s3 = c1.c.CreateFragment();
                tailParArgumentExprs = ParArgumentExprs(s3);
                if ((tailParArgumentExprs).MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailParArgumentExprs1 = tailParArgumentExprs;
                    goto MλEndTest2;
                }
            }
            c1.c.Reset(mλErrorsChecked);

            SclBraceArgumentExprs tailBraceArgumentExprs1 = default(SclBraceArgumentExprs);
            SclBraceArgumentExprs tailBraceArgumentExprs = null;

            // Fourth alternative, gated like the first on allowBrace.
            if (allowBrace)
            {
                if (s.MλAlloc(ref c1))
                {
                    mλErrorsChecked = c1.c.RootIndex;
                    c1.c.Save();
                    Fragment<Token> s4 = c1.c.CreateFragment();
                    tailBraceArgumentExprs = BraceArgumentExprs(s4);
                    if ((tailBraceArgumentExprs).MλIsFail())
                    {
                        c1.c.Rollback();
                    }
                    else
                    {
                        c1.c.Sync();
                        c1.c.Commit();
                        tailBraceArgumentExprs1 = tailBraceArgumentExprs;
                        goto MλEndTest3;
                    }
                }
                c1.c.Reset(mλErrorsChecked);
            }

            // Last resort, reached only when every earlier alternative failed: '(' followed by
            // expressions parsed through TryRecover with ParArgsRecovery, then ')'.
            Token head_32_0_0_0_0 = default(Token);
            SclExprs exprs = default(SclExprs);
            SclExprs tailExprs = null;
            Token head_32_2_0_0_0 = default(Token);

            if (!s.MλAlloc(ref c1))
                goto MλCatch;
            mλErrorsChecked = c1.c.RootIndex;

            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _LPAR == null : c1.c.Value.MλMatch(_LPAR, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_32_0_0_0_0 = c1.c.Value;
            {
                c1.c.Save();
                Fragment<Token> s5 = c1.c.CreateFragment();
                exprs = base.TryRecover<SclExprs>(ref s5, ParArgsRecovery, SclExprs.Factory);
                if ((exprs).MλIsFail())
                {
                    c1.c.Rollback();
                    goto MλCatch;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailExprs = exprs;
                }
            }
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _RPAR == null : c1.c.Value.MλMatch(_RPAR, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_32_2_0_0_0 = c1.c.Value;
            goto MλEndTest4;
// Every failure of the last alternative ends here, so ArgumentExprs as a whole returns null.
MλCatch:
            c1.c.Reset(mλErrorsChecked);

            return null;
// Each alternative has its own success label that runs SyncParent and returns that alternative's
// node as SclArgumentExprs.
MλEndTest:
            c1.c.SyncParent();
            return tailArgumentExprsBlockExpr1;
MλEndTest1:
            c1.c.SyncParent();
            return tailArgumentExprsPostfixExpr1;
MλEndTest2:
            c1.c.SyncParent();
            return tailParArgumentExprs1;
MλEndTest3:
            c1.c.SyncParent();
            return tailBraceArgumentExprs1;
MλEndTest4:
            c1.c.SyncParent();
            // The recovery branch builds a ParArgumentExprs node. Its newline sequence is null
            // because this branch never reads newline tokens.
            return CreateParArgumentExprs(head_32_0_0_0_0, tailExprs, head_32_2_0_0_0, null);
        }
        #endregion ArgumentExprs

        #region ArgumentExprsPostfixExpr
        /// <summary>
        /// Matches the six-part sequence '(' PostfixExpr ':' '_' '*' ')' in that exact order. Any
        /// token out of place resets the cursor and returns null.
        /// </summary>
        private SclArgumentExprsPostfixExpr ArgumentExprsPostfixExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            Token head_67_0_0_0_0 = default(Token);
            SclPostfixExpr core = default(SclPostfixExpr);
            SclPostfixExpr tailCore = null;
            Token head_67_2_0_0_0 = default(Token);
            Token head_67_3_0_0_0 = default(Token);
            Token head_67_4_0_0_0 = default(Token);
            Token head_67_5_0_0_0 = default(Token);

            int mλErrorsChecked = 0;
            if (!s.MλAlloc(ref c1))
                goto MλCatch;
            mλErrorsChecked = c1.c.RootIndex;

            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _LPAR == null : c1.c.Value.MλMatch(_LPAR, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_67_0_0_0_0 = c1.c.Value;
            {
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                core = PostfixExpr(s1);
                if ((core).MλIsFail())
                {
                    c1.c.Rollback();
                    goto MλCatch;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailCore = core;
                }
            }
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _COLON == null : c1.c.Value.MλMatch(_COLON, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_67_2_0_0_0 = c1.c.Value;
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _UNDERSCORE == null : c1.c.Value.MλMatch(_UNDERSCORE, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_67_3_0_0_0 = c1.c.Value;
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _ASTERISK == null : c1.c.Value.MλMatch(_ASTERISK, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_67_4_0_0_0 = c1.c.Value;
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _RPAR == null : c1.c.Value.MλMatch(_RPAR, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_67_5_0_0_0 = c1.c.Value;
            goto MλEndTest;
MλCatch:
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            // The second argument is always null here; the remaining arguments are the tokens and
            // the expression in source order.
            return CreateArgumentExprsPostfixExpr(head_67_0_0_0_0, null, tailCore, head_67_2_0_0_0, head_67_3_0_0_0, head_67_4_0_0_0, head_67_5_0_0_0);
        }
        #endregion ArgumentExprsPostfixExpr

        #region ExprsComma
        /// <summary>
        /// Matches Exprs followed by a comma. Exprs is called with true, and the rule fails if the
        /// comma is missing.
        /// </summary>
        private SclExprsComma ExprsComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            SclExprs e = default(SclExprs);
            SclExprs tailE = null;
            Token head_92_3_0_0_0 = default(Token);

            int mλErrorsChecked = 0;
            if (!s.MλAlloc(ref c1))
                goto MλCatch;
            mλErrorsChecked = c1.c.RootIndex;

            {
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                e = Exprs(s1, true);
                if ((e).MλIsFail())
                {
                    c1.c.Rollback();
                    goto MλCatch;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailE = e;
                }
            }
            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _COMMA == null : c1.c.Value.MλMatch(_COMMA, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_92_3_0_0_0 = c1.c.Value;
            goto MλEndTest;
MλCatch:
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            // The node keeps the expressions and the comma token that followed them.
            return CreateExprsComma(tailE, head_92_3_0_0_0);
        }
        #endregion ExprsComma

        /// <summary>
        /// Follows the same wrapper pattern as SingleExprBlockExpr but calls BlockExpr without a
        /// forLambda argument. The result is wrapped through CreateArgumentExprsBlockExpr.
        /// </summary>
        private SclArgumentExprsBlockExpr ArgumentExprsBlockExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            int mλErrorsChecked = 0;

            SclBlockExpr tailBlockExpr1 = default(SclBlockExpr);
            SclBlockExpr tailBlockExpr = null;

            if (s.MλAlloc(ref c1))
            {
                mλErrorsChecked = c1.c.RootIndex;
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                tailBlockExpr = BlockExpr(s1);
                if ((tailBlockExpr).MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailBlockExpr1 = tailBlockExpr;
                    goto MλEndTest;
                }
            }
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            return CreateArgumentExprsBlockExpr(tailBlockExpr1);
        }

        #region ParArgumentExprs
        /// <summary>
        /// Parses '(' then any newline tokens, then an optional Exprs, then ')'. The empty-list
        /// retry works as in SingleExprParExprs, but there is no recovery alternative here.
        /// </summary>
        private SclParArgumentExprs ParArgumentExprs(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
            Token head_31_0_0_0_0 = default(Token);
            IList<Token> h = default(IList<Token>);
            IList<Token> headNewlineSeq = default(IList<Token>);
            SclExprs exprs = default(SclExprs);
            SclExprs tailExprs = null;
            Token head_31_2_0_0_0 = default(Token);
            SclExprs oldtailExprs = tailExprs;
            uint mλMatchDecisions = 0;

            int mλErrorsChecked = 0;
            if (!s.MλAlloc(ref c1))
                goto MλTryAlternative;
            mλErrorsChecked = c1.c.RootIndex;

            if (!c1.c.MoveNext())
                goto MλCatch;
            if (!(c1.c.Value == null ? _LPAR == null : c1.c.Value.MλMatch(_LPAR, this, default(RObjectType))))
            {
                this.MλFailed(c1.c.Value);
                goto MλCatch;
            }
            this.MλMatched(c1.c.Value);
            head_31_0_0_0_0 = c1.c.Value;
            // NewLineSeqAsToken reads newline tokens directly from the cursor by ref, without a
            // Save or child fragment. A failing result ends the rule; otherwise the tokens are
            // kept for the node.
            h = NewLineSeqAsToken(ref c1.c);
            if ((h).MλIsFail())
                goto MλCatch;
            headNewlineSeq = h;
            // The outer mark is taken after the newline tokens, so the empty-list retry restores
            // to the position following them rather than to '('.
            c1.c.Save();
            mλMatchDecisions &= ~(1U);
            oldtailExprs = tailExprs;
            {
                c1.c.Save();
                Fragment<Token> s1 = c1.c.CreateFragment();
                exprs = Exprs(s1, true);
                if ((exprs).MλIsFail())
                {
                    c1.c.Rollback();
                    // A failed Exprs falls into the retry, which allows "(\n)" style empty
                    // argument lists.
                    goto MλTryAlternative;
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    tailExprs = exprs;
                }
            }
MλLoopTest:
            if (c1.c.MoveNext())
            {
                if (!(c1.c.Value == null ? _RPAR == null : c1.c.Value.MλMatch(_RPAR, this, default(RObjectType))))
                {
                    this.MλFailed(c1.c.Value);
                }
                else
                {
                    this.MλMatched(c1.c.Value);
                    head_31_2_0_0_0 = c1.c.Value;
                    goto MλEndTest;
                }
            }
// Runs at most once per call, as in SingleExprParExprs; after that the outer mark is discarded and
// the rule fails.
MλTryAlternative:
            if ((mλMatchDecisions & 1U) == 0U)
            {
                mλMatchDecisions |= (1U);
                c1.c.Restore();
                tailExprs = oldtailExprs;
                goto MλLoopTest;
            }
            c1.c.Rollback();
MλCatch:
            c1.c.Reset(mλErrorsChecked);

            return null;
MλEndTest:
            c1.c.SyncParent();
            // headNewlineSeq carries the newline tokens read after '('. tailExprs is null when the
            // empty retry matched.
            return CreateParArgumentExprs(head_31_0_0_0_0, tailExprs, head_31_2_0_0_0, headNewlineSeq);
        }
        #endregion ParArgumentExprs
    }
}
