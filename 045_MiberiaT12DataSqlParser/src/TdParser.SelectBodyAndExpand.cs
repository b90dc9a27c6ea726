/*
 * Parses the body of a SELECT statement for this SQL dialect by recursive descent with
 * backtracking over a token cursor. SelectBody reads zero or more start options, then a select
 * list, then zero or more trailing clauses, and builds the node through CreateSelectBody.
 * SelectBodyStartOptions and SelectBodyOption are ordered choices whose first matching alternative
 * wins, and EXPAND ON is handled by ExpandOn, ExpandInterval and ExpandIntervalExpression. Every
 * sub-rule runs between a Save and either a Rollback when it fails or a Sync and Commit when it
 * succeeds, so a failed attempt leaves the cursor where it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Succeeds only when a select list parses; start options and trailing clauses may be
        /// absent, in which case stpl or osb stays default and is passed to CreateSelectBody as
        /// such.
        /// </summary>
        protected override SqlSelectBody SelectBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            var bk = 0;
            ISqlSelectBodyStartOption stp = default;
            IList<ISqlSelectBodyStartOption> stpl = default;
            IList<SqlExpr> sqlSL = default;
            IList<Token> ass = default;
            SqlSelectBodyClause sb = default;
            IList<SqlSelectBodyClause> osb = default;
            var i = 0;
            var k = 0;
            // If no cursor can be allocated for the fragment, control skips straight to Reset and
            // returns default.
            if (s.MλAlloc(ref sl))
            {
                // The root index is kept in bk so the failure path can Reset the cursor to where
                // this rule began.
                bk = sl.c.RootIndex;
                k = stpl != default(IList<ISqlSelectBodyStartOption>) ? stpl.Count : 0;
                // Each pass tries one start option; the first failing attempt is rolled back and
                // ends the loop, so a run of options such as two in a row gives two passes and a
                // third that breaks.
                while (true)
                {
                    sl.c.Save();
                    var f = sl.c.CreateFragment();
                    if ((stp = this.SelectBodyStartOptions(in f)).MλIsFail())
                    {
                        sl.c.Rollback();
                        break;
                    }
                    sl.c.Sync();
                    sl.c.Commit();
                    // AddBinding receives stpl by ref, so the list it holds afterwards is what
                    // CreateSelectBody gets; k follows its count and stays 0 when no option
                    // matched.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlSelectBodyStartOption, ISqlSelectBodyStartOption>(ref stpl, stp);
                    k = stpl != default(IList<ISqlSelectBodyStartOption>) ? stpl.Count : 0;
                }
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(stpl, k);
                sl.c.Save();
                var f0 = sl.c.CreateFragment();
                // Both the returned flag and the parsed list must be non-fail before the trailing
                // clauses are read; ass is filled through the same call.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(this.SelectList(ref f0, out sqlSL, out ass)))
                {
                    sl.c.Sync();
                    if (!sqlSL.MλIsFail())
                    {
                        sl.c.Commit();
                        // Trailing clauses are read one per pass until SelectBodyOption returns
                        // default; their order and repetition are not checked here, so FROM, WHERE
                        // and ORDER BY give three passes and then a fourth that stops.
                        i = osb != default(IList<SqlSelectBodyClause>) ? osb.Count : 0;
                        while (true)
                        {
                            sl.c.Save();
                            if ((sb = this.SelectBodyOption(sl.c.CreateFragment())).MλIsFail())
                            {
                                sl.c.Rollback();
                                break;
                            }
                            sl.c.Sync();
                            sl.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlSelectBodyClause, SqlSelectBodyClause>(ref osb, sb);
                            i = osb != default(IList<SqlSelectBodyClause>) ? osb.Count : 0;
                        }
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(osb, i);
                        // Jumps to the success path only after at least the select list has been
                        // committed.
                        goto L0;
                    }
                }
                // Undoes the checkpoint taken before the select list when either check on its
                // result fails.
                sl.c.Rollback();
            }
            // Reached only on failure, whether from allocation or from the select list.
            sl.c.Reset(bk);
            goto L1;
        // SyncParent runs on the success path just before the node is built.
        L0:
            sl.c.SyncParent();
            return CreateSelectBody(stpl, sqlSL, ass, osb);
        L1:
        {
        }
            // default is the failure result that callers test for.
            return default;
        }

        /// <summary>
        /// Ordered choice over twelve clause parsers, Into first and LimitClause last; the first
        /// one that succeeds at the current position is returned, so the order decides which wins
        /// when more than one could match.
        /// </summary>
        protected virtual SqlSelectBodyClause SelectBodyOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            var bk = 0;
            SqlInto int0 = default;
            SqlInto os = default;
            // Every alternative has the same shape: allocate the cursor, remember the root index,
            // Save, call the sub-rule, and on success Sync, Commit, SyncParent and return its
            // node.
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((int0 = this.Into(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    os = int0;
                    goto L0;
                }
            }
            // Reached when Into fails or no cursor was allocated; Reset returns to the root index
            // so the next alternative starts from the same token.
            sl.c.Reset(bk);
            goto L1;
        L0:
            sl.c.SyncParent();
            return os;
        L1:
        {
        }
            SqlFromClause sfc = default;
            SqlFromClause sfc0 = default;
            // The cursor variable is allocated again from the same fragment s for each
            // alternative.
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((sfc = this.From(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    sfc0 = sfc;
                    goto L2;
                }
            }
            sl.c.Reset(bk);
            goto L3;
        L2:
            sl.c.SyncParent();
            return sfc0;
        L3:
        {
        }
            TdWithClause twc = default;
            TdWithClause twc0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                // The WITH clause for SELECT is tried after FROM and before WHERE.
                if ((twc = this.WithClauseForSelect(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    twc0 = twc;
                    goto L4;
                }
            }
            sl.c.Reset(bk);
            goto L5;
        L4:
            sl.c.SyncParent();
            return twc0;
        L5:
        {
        }
            SqlWhereClause swc = default;
            SqlWhereClause swc0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((swc = this.WhereClause(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    swc0 = swc;
                    goto L6;
                }
            }
            sl.c.Reset(bk);
            goto L7;
        L6:
            sl.c.SyncParent();
            return swc0;
        L7:
        {
        }
            TdSampleClause tsc = default;
            TdSampleClause tsc0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                if ((tsc = this.SampleClause(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    tsc0 = tsc;
                    goto L8;
                }
            }
            sl.c.Reset(bk);
            goto L9;
        L8:
            sl.c.SyncParent();
            return tsc0;
        L9:
        {
        }
            SqlGroupBy sgb = default;
            SqlGroupBy sgb0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((sgb = this.GroupBy(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    sgb0 = sgb;
                    goto L10;
                }
            }
            sl.c.Reset(bk);
            goto L11;
        L10:
            sl.c.SyncParent();
            return sgb0;
        L11:
        {
        }
            SqlSelectBodyClause ssbc = default;
            SqlSelectBodyClause ssbc0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                // HavingOrQualify already returns the common clause type, so its result is passed
                // through unchanged.
                if ((ssbc = this.HavingOrQualify(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    ssbc0 = ssbc;
                    goto L12;
                }
            }
            sl.c.Reset(bk);
            goto L13;
        L12:
            sl.c.SyncParent();
            return ssbc0;
        L13:
        {
        }
            TdExpandOn te = default;
            TdExpandOn te0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                // EXPAND ON is parsed by ExpandOn below.
                if ((te = this.ExpandOn(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    te0 = te;
                    goto L14;
                }
            }
            sl.c.Reset(bk);
            goto L15;
        L14:
            sl.c.SyncParent();
            return te0;
        L15:
        {
        }
            TdTimeOptionTransactionTime ttott = default;
            TdTimeOptionTransactionTime ttott0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                if ((ttott = this.TimeOptionTransactionTime(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    ttott0 = ttott;
                    goto L16;
                }
            }
            sl.c.Reset(bk);
            goto L17;
        L16:
            sl.c.SyncParent();
            return ttott0;
        L17:
        {
        }
            SqlOrderBy sob = default;
            SqlOrderBy sob0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((sob = this.OrderBy(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    sob0 = sob;
                    goto L18;
                }
            }
            sl.c.Reset(bk);
            goto L19;
        L18:
            sl.c.SyncParent();
            return sob0;
        L19:
        {
        }
            SqlUsing su = default;
            SqlUsing su0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((su = this.Using(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    su0 = su;
                    goto L20;
                }
            }
            sl.c.Reset(bk);
            goto L21;
        L20:
            sl.c.SyncParent();
            return su0;
        L21:
        {
        }
            SqlLimitClause slc = default;
            SqlLimitClause slc0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((slc = this.LimitClause(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    slc0 = slc;
                    goto L22;
                }
            }
            sl.c.Reset(bk);
            goto L23;
        L22:
            sl.c.SyncParent();
            return slc0;
        L23:
        {
        }
            // None of the twelve alternatives matched; the default result ends the clause loop in
            // SelectBody.
            return default;
        }

        /// <summary>
        /// Tries three dialect options, WithDeletedRows, AsClauseFull and WithTies, in that order,
        /// and only when all of them fail defers to the inherited rule.
        /// </summary>
        protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            var bk = 0;
            TdWithDeletedRows twd = default;
            TdWithDeletedRows twd0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                if ((twd = this.WithDeletedRows(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    twd0 = twd;
                    goto L0;
                }
            }
            sl.c.Reset(bk);
            goto L1;
        L0:
            sl.c.SyncParent();
            return twd0;
        L1:
        {
        }
            SqlAsClause sac = default;
            SqlAsClause sac0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                if ((sac = this.AsClauseFull(sl.c.CreateFragment())).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    sac0 = sac;
                    goto L2;
                }
            }
            sl.c.Reset(bk);
            goto L3;
        L2:
            sl.c.SyncParent();
            return sac0;
        L3:
        {
        }
            SqlWithTies swt = default;
            SqlWithTies swt0 = default;
            if (s.MλAlloc(ref sl))
            {
                bk = sl.c.RootIndex;
                sl.c.Save();
                var f = sl.c.CreateFragment();
                if ((swt = this.WithTies(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    swt0 = swt;
                    goto L4;
                }
            }
            sl.c.Reset(bk);
            goto L5;
        L4:
            sl.c.SyncParent();
            return swt0;
        L5:
        {
        }
            // The inherited rule is given the original fragment s, and each failed alternative
            // above has already Reset its cursor.
            return base.SelectBodyStartOptions(in s);
        }

        /// <summary>
        /// Matches EXPAND ON, an expression, an optional AS, a second expression and an optional
        /// ExpandInterval, backtracking over the two optional parts with the bit flags in bk.
        /// </summary>
        protected virtual TdExpandOn ExpandOn(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            // Bit 2 of bk records that the AS branch is spent and bit 1 that the interval branch
            // is spent; a clear bit means that branch may still be retried once.
            var bk = 0u;
            var i = 0;
            Token ek = default;
            Token ok = default;
            SqlExpr pe = default;
            SqlExpr pe0 = default;
            Token ak = default;
            SqlExpr pp = default;
            SqlExpr pp0 = default;
            TdExpandInterval tei = default;
            TdExpandInterval tei0 = default;
            // tei1 and ak0 hold the values to restore when an optional part is abandoned.
            var tei1 = tei0;
            var ak0 = ak;
            Fragment<Token> f;
            if (!s.MλAlloc(ref sl))
            {
                goto L1;
            }
            i = sl.c.RootIndex;
            if (!sl.c.MoveNext())
            {
                goto L3;
            }
            // Tokens here is resolved by C# name lookup, which looks in the enclosing namespace
            // before the imported one used for ON.
            if (sl.c.Value is null || !sl.c.Value.MλMatch(Tokens._EXPAND, this, default(RObjectType)))
            {
                MλFailed(sl.c.Value);
                goto L3;
            }
            MλMatched(sl.c.Value);
            ek = sl.c.Value;
            if (!sl.c.MoveNext())
            {
                goto L3;
            }
            if (sl.c.Value is null || !sl.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
            {
                MλFailed(sl.c.Value);
                goto L3;
            }
            MλMatched(sl.c.Value);
            ok = sl.c.Value;
            // The first expression is required; if it fails, the whole rule fails through L3.
            sl.c.Save();
            f = sl.c.CreateFragment();
            if ((pe = this.Expression(ref f)).MλIsFail())
            {
                sl.c.Rollback();
                goto L3;
            }
            sl.c.Sync();
            sl.c.Commit();
            pe0 = pe;
            // Checkpoint before the optional AS, so Restore can return to the token after the
            // first expression.
            sl.c.Save();
            if (!sl.c.MoveNext())
            {
                // With no token left, AS is marked as spent and parsing goes on at L0, where the
                // required second expression then fails and the rule fails.
                bk |= 2u;
            }
            else
            {
                bk &= ~2u;
                ak0 = ak;
                // A token other than AS sends control to L2, which restores the checkpoint, clears
                // ak and retries L0 with that token as the start of the second expression.
                if (sl.c.Value is null || !sl.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
                {
                    MλFailed(sl.c.Value);
                    goto L2;
                }
                MλMatched(sl.c.Value);
                ak = sl.c.Value;
            }
        // Parses the required second expression, with or without a preceding AS.
        L0:
            sl.c.Save();
            f = sl.c.CreateFragment();
            if ((pp = this.Expression(ref f)).MλIsFail())
            {
                // If the expression after AS fails and AS had been taken, L2 retries once from
                // before AS, so the AS token itself is tried as the start of the expression; a
                // second failure fails the rule.
                sl.c.Rollback();
                goto L2;
            }
            sl.c.Sync();
            sl.c.Commit();
            pp0 = pp;
            sl.c.Save();
            // Bit 1 is cleared and tei snapshotted before trying the optional interval.
            bk &= ~1u;
            tei1 = tei0;
            sl.c.Save();
            f = sl.c.CreateFragment();
            // The interval is optional; failure falls into L1 rather than failing the rule.
            if ((tei = this.ExpandInterval(in f)).MλIsFail())
            {
                sl.c.Rollback();
            }
            else
            {
                sl.c.Sync();
                sl.c.Commit();
                tei0 = tei;
                goto L4;
            }
        // Restores the checkpoint taken before the interval, keeps tei0 at its earlier value and
        // succeeds without an interval.
        L1:
            if ((bk & 1u) == 0u)
            {
                bk |= 1u;
                sl.c.Restore();
                tei0 = tei1;
                goto L4;
            }
            sl.c.Rollback();
        // Retries the AS branch once as absent; if it was already spent, the checkpoint is dropped
        // and the rule fails.
        L2:
            if ((bk & 2u) == 0u)
            {
                sl.c.Restore();
                bk |= 2u;
                ak = ak0;
                goto L0;
            }
            sl.c.Rollback();
        // Failure exit: Reset to the root index and return default.
        L3:
            sl.c.Reset(i);
            goto L5;
        L4:
            sl.c.SyncParent();
            // For EXPAND ON a AS b with nothing after b, ExpandInterval fails, so the node gets
            // EXPAND, ON, a, AS, b and a default interval; for EXPAND ON a b, ak stays default.
            return CreateExpandOn(ek, ok, pe0, ak, pp0, tei0);
        L5:
            return default;
        }

        /// <summary>
        /// Matches BY, an interval expression and an optional FOR followed by a period expression;
        /// only the FOR part can be dropped by backtracking, tracked in bit 1 of bk.
        /// </summary>
        protected virtual TdExpandInterval ExpandInterval(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            var bk = 0u;
            var i = 0;
            Token ek = default;
            TdExpandIntervalExpression te = default;
            TdExpandIntervalExpression te0 = default;
            Token sf = default;
            SqlExpr psl = default;
            SqlExpr psl0 = default;
            SqlExpr pcp = default;
            Token sfk = default;
            Fragment<Token> f;
            if (s.MλAlloc(ref sl))
            {
                i = sl.c.RootIndex;
                if (!sl.c.MoveNext())
                {
                    goto L3;
                }
                if (sl.c.Value is null || !sl.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                {
                    MλFailed(sl.c.Value);
                    goto L3;
                }
                MλMatched(sl.c.Value);
                ek = sl.c.Value;
                // The interval expression after BY is required; its failure fails the whole rule.
                sl.c.Save();
                f = sl.c.CreateFragment();
                if ((te = this.ExpandIntervalExpression(in f)).MλIsFail())
                {
                    sl.c.Rollback();
                    goto L3;
                }
                sl.c.Sync();
                sl.c.Commit();
                te0 = te;
                sl.c.Save();
                // End of input after the interval expression counts as success without a FOR part.
                if (!sl.c.MoveNext())
                {
                    bk |= 1u;
                    goto L4;
                }
                bk &= ~1u;
                // Snapshots psl0 and sf so they can be put back if the FOR part is abandoned.
                pcp = psl0;
                sfk = sf;
                // A token other than FOR, or a FOR whose period expression fails, falls through to
                // the restore step below instead of failing the rule.
                if (sl.c.Value is null || !sl.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))
                {
                    MλFailed(sl.c.Value);
                }
                else
                {
                    MλMatched(sl.c.Value);
                    sf = sl.c.Value;
                    sl.c.Save();
                    f = sl.c.CreateFragment();
                    if ((psl = this.PeriodFunctionExpr(in f)).MλIsFail())
                    {
                        sl.c.Rollback();
                    }
                    else
                    {
                        sl.c.Sync();
                        sl.c.Commit();
                        psl0 = psl;
                        goto L4;
                    }
                }
            }
            // Restores the checkpoint taken before FOR, puts back the earlier psl0 and sf, and
            // succeeds with BY and the interval expression alone.
            if ((bk & 1u) == 0u)
            {
                sl.c.Restore();
                bk |= 1u;
                psl0 = pcp;
                sf = sfk;
                goto L4;
            }
            sl.c.Rollback();
        L3:
            sl.c.Reset(i);
            goto L5;
        L4:
            sl.c.SyncParent();
            // For BY x FOR p the node gets BY, x, FOR and p; for BY x followed by any other token,
            // sf and psl0 stay default and that token is left for the caller.
            return CreateExpandInterval(ek, te0, sf, psl0);
        L5:
            return default;
        }

        /// <summary>
        /// Two alternatives: an interval literal, or ANCHOR with an optional PERIOD followed by an
        /// expression; the literal is tried first.
        /// </summary>
        protected virtual TdExpandIntervalExpression ExpandIntervalExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> sl = default;
            var bk = 0u;
            var i = 0;
            SqlIntervalLiteral psl = default;
            SqlIntervalLiteral psl0 = default;
            Fragment<Token> f;
            if (s.MλAlloc(ref sl))
            {
                i = sl.c.RootIndex;
                sl.c.Save();
                f = sl.c.CreateFragment();
                // On success the literal is wrapped by CreateExpandIntervalLiteral; on failure the
                // cursor is Reset to the root index for the second alternative.
                if ((psl = this.IntervalLiteral(ref f)).MλIsFail())
                {
                    sl.c.Rollback();
                }
                else
                {
                    sl.c.Sync();
                    sl.c.Commit();
                    psl0 = psl;
                    goto L0;
                }
            }
            sl.c.Reset(i);
            goto L1;
        L0:
            sl.c.SyncParent();
            return CreateExpandIntervalLiteral(psl0);
        L1:
        {
        }
            // Second alternative; bit 1 of bk records that the PERIOD branch is spent.
            Token ak = default;
            Token ek = default;
            SqlExpr psl00 = default;
            SqlExpr psl01 = default;
            // pse keeps the default value of ek for putting back when PERIOD is abandoned.
            var pse = ek;
            if (!s.MλAlloc(ref sl))
            {
                goto L3;
            }
            i = sl.c.RootIndex;
            if (!sl.c.MoveNext())
            {
                goto L4;
            }
            // ANCHOR is required; without it this alternative and the rule fail.
            if (sl.c.Value is null || !sl.c.Value.MλMatch(Tokens._ANCHOR, this, default(RObjectType)))
            {
                MλFailed(sl.c.Value);
                goto L4;
            }
            MλMatched(sl.c.Value);
            ak = sl.c.Value;
            sl.c.Save();
            // No token after ANCHOR: PERIOD is marked as spent, so the expression attempt that
            // follows fails without a retry.
            if (!sl.c.MoveNext())
            {
                bk |= 1u;
            }
            else
            {
                bk &= ~1u;
                pse = ek;
                // A token other than PERIOD goes to L3, which restores the checkpoint and parses
                // the expression from that token with ek left default.
                if (sl.c.Value is null || !sl.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERIOD, this, default(RObjectType)))
                {
                    MλFailed(sl.c.Value);
                    goto L3;
                }
                MλMatched(sl.c.Value);
                ek = sl.c.Value;
            }
        // Parses the required expression after ANCHOR or ANCHOR PERIOD.
        L2:
            sl.c.Save();
            f = sl.c.CreateFragment();
            if ((psl00 = this.Expression(ref f)).MλIsFail())
            {
                sl.c.Rollback();
            }
            else
            {
                sl.c.Sync();
                sl.c.Commit();
                psl01 = psl00;
                goto L5;
            }
        // If PERIOD had been taken and the expression after it failed, this retries once from
        // before PERIOD, so PERIOD itself is tried as the start of the expression.
        L3:
            if ((bk & 1u) == 0u)
            {
                sl.c.Restore();
                bk |= 1u;
                ek = pse;
                goto L2;
            }
            sl.c.Rollback();
        // Failure exit for the second alternative: Reset to the root index and return default.
        L4:
            sl.c.Reset(i);
            goto L6;
        L5:
            sl.c.SyncParent();
            // ANCHOR PERIOD x gives ANCHOR, PERIOD and x; ANCHOR x gives ANCHOR, a default ek and
            // x.
            return CreateExpanIntervalAnchor(ak, ek, psl01);
        L6:
            return default;
        }
    }
}
