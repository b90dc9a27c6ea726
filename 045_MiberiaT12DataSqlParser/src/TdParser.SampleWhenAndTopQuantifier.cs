/*
 * Recursive-descent rules for comma-separated sample expression lists, WHEN … THEN … ELSE … END
 * sample blocks, NORMALIZE and TOP set quantifiers, and a time zone specifier override, each
 * building its node through a Create* factory. Most rules allocate a cursor over the incoming
 * token fragment and record its root index. For each sub-rule they save the cursor, hand a child
 * fragment to the sub-parser, then sync and commit on success or roll back on failure. A failing
 * rule resets to its root index and returns null so the caller can try another alternative, while
 * a succeeding rule calls SyncParent before returning its node. Optional tails (ELSE, ON, PERCENT)
 * are tried after a Save and undone with Restore when they don't match.
 */
#pragma warning disable

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses one or more expressions separated by commas; Seq is called with minimum 1 and
        /// maximum int.MaxValue, so a fragment without a leading expression yields null. For a, b,
        /// c Seq fills exp_s with three expressions and commas_s with the two commas, and both go
        /// to CreateSampleSequence.
        /// </summary>
        protected virtual TdSampleSequence SampleSequence(in Fragment<Token> s)
        {
            var bkt = default(CursorForFragment<Token>);
            var root0 = 0;
            IList<SqlExpr> exp_s = null;
            IList<Token> commas_s = null;
            // When MλAlloc returns false nothing is parsed and control falls through to the reset
            // and the null return.
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                // Save marks the position so Rollback can undo whatever the sequence parser
                // consumed if it fails.
                bkt.c.Save();
                var s0 = bkt.c.CreateFragment();
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlExpr, TdParser>(this, in s0, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref exp_s, ref commas_s, false, 1, int.MaxValue)))
                {
                    // Sync pulls the child fragment's progress into this cursor and Commit drops
                    // the saved mark; SyncParent then carries the advance out to the caller's
                    // fragment before the node is built.
                    bkt.c.Sync();
                    bkt.c.Commit();
                    bkt.c.SyncParent();
                    return CreateSampleSequence(exp_s, commas_s);
                }
                bkt.c.Rollback();
            }
            // Resetting to the recorded root index puts the cursor back where it started so the
            // caller can try another alternative.
            bkt.c.Reset(root0);
            return null;
        }

        /// <summary>
        /// Parses WHEN condition THEN result-list, any number of further WHEN clauses, an optional
        /// ELSE result-list and a closing END. The ELSE branch is tried first; if it or the END
        /// after it does not match, the cursor is restored to the point after the WHEN clauses and
        /// END is tried again without ELSE.
        /// </summary>
        protected virtual TdWhenElse WhenElse(in Fragment<Token> s)
        {
            // Bit recorded in choice_pending__0 once the no-ELSE path has been taken; if it is
            // already set and END still fails, there is nothing left to try.
            const uint ContinuationSeqPending_0 = 1u;
            var bkt = default(CursorForFragment<Token>);
            uint choice_pending__0 = 0u;
            var root0 = 0;
            Token tkwhen_0 = null;
            SqlExpr exp_a = null;
            SqlExpr exp_s = null;
            Token tkthen_0 = null;
            IList<SqlExpr> exp_s_1 = null;
            IList<Token> commas_s = null;
            TdSampleWhen sampleWhen_0 = null;
            IList<TdSampleWhen> when_ss = null;
            Token tkelse_ = null;
            IList<SqlExpr> exps__ = null;
            IList<Token> commas__ = null;
            Token tkend_0 = null;
            // Copies of the ELSE bindings taken before the attempt, so a failed ELSE leaves them
            // as they were when END is retried.
            Token tkelse_saved = null;
            IList<SqlExpr> exps_saved = null;
            IList<Token> commas_saved = null;
            var tryEnd = false;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                // The first token must exist and be WHEN; otherwise the rule fails without
                // consuming anything.
                if (!bkt.c.MoveNext())
                {
                    bkt.c.Reset(root0);
                    return null;
                }
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                    bkt.c.Reset(root0);
                    return null;
                }
                this.MλMatched(bkt.c.Value);
                tkwhen_0 = bkt.c.Value;
                bkt.c.Save();
                var s0 = bkt.c.CreateFragment();
                // The condition after the first WHEN is parsed in a child fragment; on failure the
                // save is rolled back before the reset to root0.
                exp_a = this.Expression(in s0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exp_a))
                {
                    bkt.c.Rollback();
                    bkt.c.Reset(root0);
                    return null;
                }
                bkt.c.Sync();
                bkt.c.Commit();
                exp_s = exp_a;

                if (!bkt.c.MoveNext())
                {
                    bkt.c.Reset(root0);
                    return null;
                }
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                    bkt.c.Reset(root0);
                    return null;
                }
                this.MλMatched(bkt.c.Value);
                tkthen_0 = bkt.c.Value;
                bkt.c.Save();
                s0 = bkt.c.CreateFragment();
                // THEN must be followed by at least one expression; a list such as THEN x, y binds
                // two expressions in exp_s_1 and one comma in commas_s.
                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlExpr, TdParser>(this, in s0, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref exp_s_1, ref commas_s, false, 1, int.MaxValue)))
                {
                    bkt.c.Rollback();
                    bkt.c.Reset(root0);
                    return null;
                }
                bkt.c.Sync();
                bkt.c.Commit();

                // Tracks the count of committed SampleWhen results; SetLength after the loop trims
                // when_ss back to that count.
                var when_ss_BoundLength = (when_ss == null ? 0 : when_ss.Count);
                // Each pass tries one more WHEN … THEN … clause; the first failure rolls back that
                // attempt's save and ends the loop, so zero extra clauses is accepted.
                while (true)
                {
                    bkt.c.Save();
                    s0 = bkt.c.CreateFragment();
                    sampleWhen_0 = this.SampleWhen(in s0);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sampleWhen_0))
                    {
                        bkt.c.Rollback();
                        break;
                    }
                    bkt.c.Sync();
                    bkt.c.Commit();
                    MatcherOps.AddBinding<TdSampleWhen, TdSampleWhen>(ref when_ss, sampleWhen_0);
                    when_ss_BoundLength = (when_ss == null ? 0 : when_ss.Count);
                }
                MatcherOps.SetLength(when_ss, when_ss_BoundLength);

                // Marks the position after all WHEN clauses; Restore in the retry loop returns
                // here when the ELSE branch does not lead to END.
                bkt.c.Save();
                if (!bkt.c.MoveNext())
                {
                    // No token is left, so ELSE is impossible and the flag is set at once; the
                    // rule then fails once END cannot be read.
                    choice_pending__0 |= ContinuationSeqPending_0;
                    tryEnd = true;
                }
                else
                {
                    choice_pending__0 &= ~ContinuationSeqPending_0;
                    // Snapshot of the ELSE bindings before matching, so the retry loop can undo a
                    // partial ELSE.
                    commas_saved = commas__;
                    exps_saved = exps__;
                    tkelse_saved = tkelse_;
                    // A non-ELSE token leaves tryEnd false, which makes the loop skip straight to
                    // the restore and retry END from the saved position.
                    if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELSE, this, default(RObjectType))))
                    {
                        this.MλFailed(bkt.c.Value);
                    }
                    else
                    {
                        this.MλMatched(bkt.c.Value);
                        tkelse_ = bkt.c.Value;
                        bkt.c.Save();
                        s0 = bkt.c.CreateFragment();
                        // ELSE needs at least one expression; if the list fails only that save is
                        // rolled back and tryEnd stays false.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlExpr, TdParser>(this, in s0, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref exps__, ref commas__, false, 1, int.MaxValue)))
                        {
                            bkt.c.Rollback();
                        }
                        else
                        {
                            bkt.c.Sync();
                            bkt.c.Commit();
                            tryEnd = true;
                        }
                    }
                }
            }

            // At most two passes: the first checks END after an ELSE, the second, after restoring,
            // checks END without one. Example: WHEN a THEN b END fails the ELSE match, restores,
            // sets the flag, and matches END on the second pass with tkelse_ and exps__ null.
            while (true)
            {
                if (tryEnd && bkt.c.MoveNext())
                {
                    if (null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType)))
                    {
                        this.MλMatched(bkt.c.Value);
                        tkend_0 = bkt.c.Value;
                        // Reaching END completes the rule; SyncParent hands the consumed tokens to
                        // the caller before the node is built.
                        bkt.c.SyncParent();
                        return CreateWhenElse(tkwhen_0, exp_s, tkthen_0, exp_s_1, commas_s, when_ss, tkelse_, exps__, commas__, tkend_0);
                    }
                    this.MλFailed(bkt.c.Value);
                }
                if ((choice_pending__0 & ContinuationSeqPending_0) != 0u)
                {
                    break;
                }
                // Restore rewinds to the mark set before ELSE, and the saved bindings replace
                // anything the failed ELSE attempt wrote.
                bkt.c.Restore();
                choice_pending__0 |= ContinuationSeqPending_0;
                commas__ = commas_saved;
                exps__ = exps_saved;
                tkelse_ = tkelse_saved;
                tryEnd = true;
            }
            // Neither pass found END, so the rule rolls back and resets to consume nothing.
            bkt.c.Rollback();
            bkt.c.Reset(root0);
            return null;
        }

        /// <summary>
        /// Parses one extra WHEN condition THEN result-list clause for the loop in WhenElse; any
        /// missing or mismatched piece falls through to the reset and null.
        /// </summary>
        protected virtual TdSampleWhen SampleWhen(in Fragment<Token> s)
        {
            var bkt = default(CursorForFragment<Token>);
            var root0 = 0;
            Token tkwhen_0 = null;
            SqlExpr exp_a = null;
            SqlExpr exp_s = null;
            Token tkthen_0 = null;
            IList<SqlExpr> exp_s_1 = null;
            IList<Token> commas_s = null;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                if (bkt.c.MoveNext())
                {
                    if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default(RObjectType))))
                    {
                        this.MλFailed(bkt.c.Value);
                    }
                    else
                    {
                        this.MλMatched(bkt.c.Value);
                        tkwhen_0 = bkt.c.Value;
                        bkt.c.Save();
                        var s0 = bkt.c.CreateFragment();
                        exp_a = this.Expression(in s0);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exp_a))
                        {
                            bkt.c.Rollback();
                        }
                        else
                        {
                            bkt.c.Sync();
                            bkt.c.Commit();
                            exp_s = exp_a;
                            if (bkt.c.MoveNext())
                            {
                                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType))))
                                {
                                    this.MλFailed(bkt.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(bkt.c.Value);
                                    tkthen_0 = bkt.c.Value;
                                    bkt.c.Save();
                                    s0 = bkt.c.CreateFragment();
                                    // The THEN list requires one or more comma-separated
                                    // expressions; only full success reaches CreateSampleWhen.
                                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlExpr, TdParser>(this, in s0, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref exp_s_1, ref commas_s, false, 1, int.MaxValue)))
                                    {
                                        bkt.c.Sync();
                                        bkt.c.Commit();
                                        bkt.c.SyncParent();
                                        return CreateSampleWhen(tkwhen_0, exp_s, tkthen_0, exp_s_1, commas_s);
                                    }
                                    bkt.c.Rollback();
                                }
                            }
                        }
                    }
                }
            }
            bkt.c.Reset(root0);
            return null;
        }

        /// <summary>
        /// Parses NORMALIZE with an optional ON clause; NORMALIZE is required, but an absent or
        /// failing ON clause still yields a node whose second argument is null.
        /// </summary>
        protected virtual TdNormalizeSetQuantifier NormalizeSetQuantifier(in Fragment<Token> s)
        {
            var bkt = default(CursorForFragment<Token>);
            var root0 = 0;
            Token tknormalize_0 = null;
            Token tkon_0 = null;
            TdOnOverlapsValues onOverlaps_a = null;
            TdOnOverlapsValues topSetValues = null;
            TdOnOverlapsValues topSetValues_saved = null;
            Token tkon_saved = null;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                if (!bkt.c.MoveNext())
                {
                    bkt.c.Reset(root0);
                    return null;
                }
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NORMALIZE, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                    bkt.c.Reset(root0);
                    return null;
                }
                this.MλMatched(bkt.c.Value);
                tknormalize_0 = bkt.c.Value;
                bkt.c.Save();
                // NORMALIZE is the last token, so the node is returned at once with no ON values.
                if (!bkt.c.MoveNext())
                {
                    bkt.c.SyncParent();
                    return CreateNormalizeSetQuantifier(tknormalize_0, topSetValues);
                }
                // Snapshot before trying ON so a failed attempt can be undone.
                topSetValues_saved = topSetValues;
                tkon_saved = tkon_0;
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                }
                else
                {
                    this.MλMatched(bkt.c.Value);
                    tkon_0 = bkt.c.Value;
                    bkt.c.Save();
                    var s0 = bkt.c.CreateFragment();
                    // OnOverlapsValues receives the ON token as well as the child fragment that
                    // follows it.
                    onOverlaps_a = this.OnOverlapsValues(tkon_0, in s0);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOverlaps_a))
                    {
                        bkt.c.Rollback();
                    }
                    else
                    {
                        bkt.c.Sync();
                        bkt.c.Commit();
                        topSetValues = onOverlaps_a;
                        bkt.c.SyncParent();
                        return CreateNormalizeSetQuantifier(tknormalize_0, topSetValues);
                    }
                }
            }
            // ON was missing or its values failed: Restore rewinds to just after NORMALIZE, the
            // saved values are put back, and the node is built from NORMALIZE alone.
            bkt.c.Restore();
            topSetValues = topSetValues_saved;
            tkon_0 = tkon_saved;
            bkt.c.SyncParent();
            return CreateNormalizeSetQuantifier(tknormalize_0, topSetValues);
        }

        /// <summary>
        /// Peeks at the first two tokens of the fragment without a cursor. Unless they are TIME
        /// followed by ZONE, the whole fragment is tried as an expression and, if that parses,
        /// wrapped by CreateTimeZoneExpression; otherwise, and for TIME ZONE, the base rule
        /// decides. Example: TIME followed by any token other than ZONE is still tried as an
        /// expression first.
        /// </summary>
        protected override SqlTimeZoneSpecifier TimezoneSpecifier(in Fragment<Token> s)
        {
            var tktimezone = Ext.Get(s, 0);
            var tkzone = Ext.Get(s, 1);
            Token tktime_0 = null;
            SqlExpr exp_a = null;
            SqlExpr exp_s = null;
            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tktimezone))
            {
                tktime_0 = tktimezone;
                // tkzone is null when the fragment holds a single token, which also sends it to
                // the expression path.
                if (tktime_0.kind != Miberia.AnsiSql.Parser.Tokens._TIME || tkzone == null || tkzone.kind != Miberia.AnsiSql.Parser.Tokens._ZONE)
                {
                    exp_a = Expression(in s);
                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exp_a))
                    {
                        exp_s = exp_a;
                        return CreateTimeZoneExpression(exp_s);
                    }
                }
            }
            return base.TimezoneSpecifier(in s);
        }

        /// <summary>
        /// Parses TOP, a required TopSetValue and an optional PERCENT. TOP followed by a value and
        /// PERCENT gives a node with all three parts; without PERCENT the third argument is null.
        /// </summary>
        protected virtual TdTopSetQuantifier TopSetQuantifier(in Fragment<Token> s)
        {
            var bkt = default(CursorForFragment<Token>);
            var root0 = 0;
            Token tktop_0 = null;
            TdTopSetValue setValue_a = null;
            TdTopSetValue setValue_s = null;
            Token tkpercent_0 = null;
            Token tkpercent_saved = tkpercent_0;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                if (!bkt.c.MoveNext())
                {
                    bkt.c.Reset(root0);
                    return null;
                }
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Tokens._TOP, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                    bkt.c.Reset(root0);
                    return null;
                }
                this.MλMatched(bkt.c.Value);
                tktop_0 = bkt.c.Value;
                bkt.c.Save();
                var s0 = bkt.c.CreateFragment();
                // A missing or invalid value after TOP fails the whole rule, rolling back and
                // resetting to root0.
                setValue_a = this.TopSetValue(in s0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setValue_a))
                {
                    bkt.c.Rollback();
                    bkt.c.Reset(root0);
                    return null;
                }
                bkt.c.Sync();
                bkt.c.Commit();
                setValue_s = setValue_a;
                // Mark after the value so a following non-PERCENT token can be given back to the
                // caller.
                bkt.c.Save();
                // The value was the last token, so there is no PERCENT to look for.
                if (!bkt.c.MoveNext())
                {
                    bkt.c.SyncParent();
                    return CreateTopSetQuantifier(tktop_0, setValue_s, tkpercent_0);
                }
                tkpercent_saved = tkpercent_0;
                if (!(null != bkt.c.Value && bkt.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PERCENT, this, default(RObjectType))))
                {
                    this.MλFailed(bkt.c.Value);
                }
                else
                {
                    this.MλMatched(bkt.c.Value);
                    tkpercent_0 = bkt.c.Value;
                    bkt.c.SyncParent();
                    return CreateTopSetQuantifier(tktop_0, setValue_s, tkpercent_0);
                }
            }
            // The next token was not PERCENT: Restore unconsumes it and the saved null PERCENT is
            // reinstated before building the node.
            bkt.c.Restore();
            tkpercent_0 = tkpercent_saved;
            bkt.c.SyncParent();
            return CreateTopSetQuantifier(tktop_0, setValue_s, tkpercent_0);
        }

        /// <summary>
        /// Tries two alternatives in order, a host parameter name and then a literal expression.
        /// Each attempt allocates its own cursor from the same fragment, so the second starts at
        /// the same token as the first.
        /// </summary>
        protected virtual TdTopSetValue TopSetValue(in Fragment<Token> s)
        {
            var bkt = default(CursorForFragment<Token>);
            var root0 = 0;
            SqlHostParameterName hostParam_a = null;
            SqlHostParameterName hostParam_s = null;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                bkt.c.Save();
                var s0 = bkt.c.CreateFragment();
                hostParam_a = this.HostParameterName(in s0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hostParam_a))
                {
                    bkt.c.Rollback();
                }
                else
                {
                    bkt.c.Sync();
                    bkt.c.Commit();
                    hostParam_s = hostParam_a;
                    bkt.c.SyncParent();
                    return CreateTopSetValueHostParameter(hostParam_s);
                }
            }
            // Rewinds before the literal alternative so it sees the same tokens as the host
            // parameter attempt.
            bkt.c.Reset(root0);

            SqlExpr expr_a = null;
            SqlLiteralExpr literalExpr_s = null;
            if (s.MλAlloc(ref bkt))
            {
                root0 = bkt.c.RootIndex;
                bkt.c.Save();
                var s1 = bkt.c.CreateFragment();
                expr_a = this.LiteralExpression(in s1);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr_a))
                {
                    bkt.c.Rollback();
                }
                else
                {
                    bkt.c.Sync();
                    bkt.c.Commit();
                    // LiteralExpression is typed as SqlExpr; only a result that is a
                    // SqlLiteralExpr is accepted, and any other result falls through to the reset
                    // and null.
                    if (expr_a is SqlLiteralExpr filtered_0)
                    {
                        literalExpr_s = filtered_0;
                        bkt.c.SyncParent();
                        return CreateTopSetValueLiteralExpr(literalExpr_s);
                    }
                }
            }
            bkt.c.Reset(root0);
            return null;
        }
    }
}
