/*
 * Matches SnowFlake column policy clauses and routine characteristics over a token fragment,
 * returning an AST node from the matching Create factory or null when the tokens do not fit. The
 * four column matchers share one shape: an optional WITH, two fixed keywords, then a Name or an
 * Expression. The masking and tokenization matchers also take an optional trailing clause parsed
 * by Using. The optional WITH is handled by a first pass that includes it and, if that pass fails,
 * a second pass from the same start that leaves it out. RoutineCharacteristics tries five
 * sub-rules in a fixed order and returns the first success, MemoizableClause being the last of
 * them. Each matcher takes a cursor with MλAlloc, records its root index for a final Reset,
 * brackets each sub-rule call with Save and then Rollback on failure or Sync and Commit on
 * success, and calls SyncParent before returning a node.
 */
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
    /// <summary>
    /// Matcher component class to specify matching handler
    /// </summary>
    public partial class SfParser : SqlParser
    {
        #region Match Handlers

        /// <summary>
        /// Matches [WITH] MASKING POLICY Name [Using] and builds the node from the tokens and parts
        /// it found. For example, for MASKING POLICY p the first token fails the WITH test, so the
        /// first loop pass is skipped. The cursor is restored to before that token, which is then
        /// read again as MASKING, and the result has a null WITH token.
        /// </summary>
        private SfColumnWithMaskingPolicy ColumnMaskingPolicy(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // m1.s1: handles ColumnWithMaskingPolicy for options
            Fragment<Zenletia.Parsers.Coco.Token> f0;
            // Flag word for the two optional parts: bit 2 is set once the pass without WITH has
            // been used up, so the loop runs at most twice, and bit 1 is cleared while the
            // optional Using tail is open.
            uint s_m1s1 = 0U;
            // Root index of the allocated cursor, the target of Reset when both passes fail.
            int s_m1s1_MRI = 0;
            // When true, the next loop pass skips matching and goes straight to the fallback that
            // retries without WITH; it is set when the first token is not WITH.
            bool retry = false;
            Zenletia.Parsers.Coco.Token t_m1s1_WITH1 = null;
            Zenletia.Parsers.Coco.Token t_m1s1_MASKING2 = null;
            Zenletia.Parsers.Coco.Token t_m1s1_POLICY3 = null;
            SqlName m_m1s1_Name4 = null;
            SqlUsing m_m1s1_Using5 = null;
            // Holds the Using result passed to the factory; it stays null unless Using succeeds.
            SqlUsing n__m1s1_Using15 = null;
            // Copy taken before Using runs, put back when the tail is absent so the factory
            // receives the value from before the attempt.
            SqlUsing saved_m1s1_Using15 = n__m1s1_Using15;
            // Lets the second pass clear a WITH token matched on a failed first pass, so that
            // token is not passed to the factory when the match succeeds without it.
            Zenletia.Parsers.Coco.Token saved_m1s1_WITH1 = t_m1s1_WITH1;

            if (!s.MλAlloc(ref c))
            {
                s_m1s1 |= 1U;
                c.c.Restore();
                n__m1s1_Using15 = saved_m1s1_Using15;
                c.c.SyncParent();
                return CreateColumnMaskingPolicy(t_m1s1_WITH1, t_m1s1_MASKING2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
            }
            // Save marks the position before the WITH token; the fallback's Restore returns there
            // for the second pass.
            s_m1s1_MRI = c.c.RootIndex;
            c.c.Save();
            // With no token at all, bit 2 is set up front, so no second pass is tried: the loop's
            // MoveNext also fails and the method resets and returns null.
            if (!c.c.MoveNext())
            {
                s_m1s1 |= 2U;
            }
            else
            {
                // A token is present, so the pass without WITH stays available in case the pass
                // with WITH fails later.
                s_m1s1 &= ~2U;
                saved_m1s1_WITH1 = t_m1s1_WITH1;
                // WITH is tested first; on a mismatch the failure is reported and retry makes the
                // loop reread this same token as MASKING.
                if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default))
                {
                    MλMatched(c.c.Value);
                    t_m1s1_WITH1 = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    retry = true;
                }
            }

            // Runs at most two passes, the first with the optional WITH and the second without it,
            // as bounded by bit 2.
            while (true)
            {
                if (!retry && c.c.MoveNext())
                {
                    // The keyword after the optional WITH; a mismatch here or at POLICY falls
                    // through to the fallback below.
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MASKING, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1s1_MASKING2 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default))
                            {
                                MλMatched(c.c.Value);
                                t_m1s1_POLICY3 = c.c.Value;
                                // Save brackets the Name call: Rollback undoes it on failure, and
                                // Sync with Commit keeps what Name consumed.
                                c.c.Save();
                                f0 = c.c.CreateFragment();
                                m_m1s1_Name4 = Name(in f0);
                                // A failed Name also ends this pass and leads to the fallback.
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(m_m1s1_Name4))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The first Save marks the point just after the name, which
                                    // Restore returns to when the Using tail is absent. The second
                                    // Save brackets the Using call itself.
                                    c.c.Save();
                                    // Opens the optional tail; the check after a failed Using
                                    // depends on this bit being clear.
                                    s_m1s1 &= ~1U;
                                    saved_m1s1_Using15 = n__m1s1_Using15;
                                    c.c.Save();
                                    f0 = c.c.CreateFragment();
                                    m_m1s1_Using5 = Using(in f0);
                                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUsing>(m_m1s1_Using5))
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        n__m1s1_Using15 = m_m1s1_Using5;
                                        c.c.SyncParent();
                                        // Full match with the tail present, e.g. WITH MASKING
                                        // POLICY p followed by tokens that Using accepts.
                                        return CreateColumnMaskingPolicy(t_m1s1_WITH1, t_m1s1_MASKING2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
                                    }
                                    c.c.Rollback();
                                    // Because bit 1 was cleared just above, a failed Using takes
                                    // this branch. A clause ending after the name still yields a
                                    // node, with a null Using part.
                                    if ((s_m1s1 & 1U) == 0U)
                                    {
                                        s_m1s1 |= 1U;
                                        c.c.Restore();
                                        n__m1s1_Using15 = saved_m1s1_Using15;
                                        c.c.SyncParent();
                                        return CreateColumnMaskingPolicy(t_m1s1_WITH1, t_m1s1_MASKING2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
                                    }
                                    c.c.Rollback();
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                // Fallback after a failed pass: if the no-WITH pass is still available, the cursor
                // goes back to before WITH and the tokens are tried once more without it.
                retry = false;
                if ((s_m1s1 & 2U) == 0U)
                {
                    c.c.Restore();
                    s_m1s1 |= 2U;
                    // Drops any WITH token kept from the failed pass.
                    t_m1s1_WITH1 = saved_m1s1_WITH1;
                    continue;
                }
                // Both passes failed: Rollback undoes the first Save, Reset returns the cursor to
                // its root index, and null signals no match to the caller.
                c.c.Rollback();
                c.c.Reset(s_m1s1_MRI);
                return null;
            }
        }

        /// <summary>
        /// Matches [WITH] PROJECTION POLICY Name, with the same two-pass handling of WITH as
        /// ColumnMaskingPolicy but no optional tail. Its single flag bit 1 plays the role that bit
        /// 2 plays there. For example, WITH PROJECTION POLICY p returns on the first pass, and
        /// PROJECTION POLICY p returns on the second.
        /// </summary>
        private SfColumnWithProjectionPolicy ColumnProjectionPolicy(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // m1.i0: Matcher for Options
            Fragment<Zenletia.Parsers.Coco.Token> f0;
            // Bit 1 set means the pass without WITH is used up or was never possible because the
            // fragment was empty.
            uint s_m1i0 = 0U;
            int s_m1i0_MRI = 0;
            bool retry = false;
            Zenletia.Parsers.Coco.Token t_m1i0_WITH0 = null;
            Zenletia.Parsers.Coco.Token t_m1i0__PROJECTION1 = null;
            Zenletia.Parsers.Coco.Token t_m1i0__POLICY2 = null;
            SqlName m_m1i0_Name3 = null;
            Zenletia.Parsers.Coco.Token saved_m1i0_WITH0 = t_m1i0_WITH0;

            if (!s.MλAlloc(ref c))
            {
                retry = true;
            }
            else
            {
                // Root index for the final Reset, then a Save before the WITH token as the return
                // point for the second pass.
                s_m1i0_MRI = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    s_m1i0 |= 1U;
                }
                else
                {
                    s_m1i0 &= ~1U;
                    saved_m1i0_WITH0 = t_m1i0_WITH0;
                    // On a mismatch, retry sends the first loop pass straight to the fallback,
                    // which rereads this token as PROJECTION.
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1i0_WITH0 = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        retry = true;
                    }
                }
            }

            while (true)
            {
                if (!retry && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PROJECTION, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1i0__PROJECTION1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default))
                            {
                                MλMatched(c.c.Value);
                                t_m1i0__POLICY2 = c.c.Value;
                                // Save before Name; on success the node is returned at once, since
                                // nothing may follow the name.
                                c.c.Save();
                                f0 = c.c.CreateFragment();
                                m_m1i0_Name3 = Name(in f0);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(m_m1i0_Name3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateColumnProjectionPolicy(t_m1i0_WITH0, t_m1i0__PROJECTION1, t_m1i0__POLICY2, m_m1i0_Name3);
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                // Fallback: the first time, restore to before WITH, clear the WITH token and try
                // again; otherwise undo, reset and return null.
                retry = false;
                if ((s_m1i0 & 1U) == 0U)
                {
                    c.c.Restore();
                    s_m1i0 |= 1U;
                    t_m1i0_WITH0 = saved_m1i0_WITH0;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(s_m1i0_MRI);
                return null;
            }
        }

        /// <summary>
        /// Matches [WITH] TOKENIZATION POLICY Name [Using] with the same control flow as
        /// ColumnMaskingPolicy; the two differ only in the keyword token tested and the factory
        /// called.
        /// </summary>
        private SfColumnWithTokenizationPolicy ColumnTokenizationPolicy(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // m1.s1: handles ColumnWithTokenizationPolicy for options
            Fragment<Zenletia.Parsers.Coco.Token> f0;
            // Bit 2 bounds the loop to a WITH pass and a no-WITH pass; bit 1 opens the optional
            // Using tail after the name.
            uint s_m1s1 = 0U;
            int s_m1s1_MRI = 0;
            bool retry = false;
            Zenletia.Parsers.Coco.Token t_m1s1_WITH1 = null;
            Zenletia.Parsers.Coco.Token t_m1s1_TOKENIZATION2 = null;
            Zenletia.Parsers.Coco.Token t_m1s1_POLICY3 = null;
            SqlName m_m1s1_Name4 = null;
            SqlUsing m_m1s1_Using5 = null;
            SqlUsing n__m1s1_Using15 = null;
            SqlUsing saved_m1s1_Using15 = n__m1s1_Using15;
            Zenletia.Parsers.Coco.Token saved_m1s1_WITH1 = t_m1s1_WITH1;

            if (!s.MλAlloc(ref c))
            {
                s_m1s1 |= 1U;
                c.c.Restore();
                n__m1s1_Using15 = saved_m1s1_Using15;
                c.c.SyncParent();
                return CreateColumnTokenizationPolicy(t_m1s1_WITH1, t_m1s1_TOKENIZATION2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
            }
            s_m1s1_MRI = c.c.RootIndex;
            // Marks the position before WITH that the second pass restores to.
            c.c.Save();
            // An empty fragment sets bit 2, so the method fails after one loop pass without
            // retrying.
            if (!c.c.MoveNext())
            {
                s_m1s1 |= 2U;
            }
            else
            {
                s_m1s1 &= ~2U;
                saved_m1s1_WITH1 = t_m1s1_WITH1;
                // A non-WITH first token makes the loop reread it as TOKENIZATION on the no-WITH
                // pass.
                if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default))
                {
                    MλMatched(c.c.Value);
                    t_m1s1_WITH1 = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    retry = true;
                }
            }

            while (true)
            {
                if (!retry && c.c.MoveNext())
                {
                    // Keyword check after the optional WITH; a mismatch leads to the fallback.
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TOKENIZATION, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1s1_TOKENIZATION2 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default))
                            {
                                MλMatched(c.c.Value);
                                t_m1s1_POLICY3 = c.c.Value;
                                // Save brackets the Name call, as in the other matchers in this
                                // file.
                                c.c.Save();
                                f0 = c.c.CreateFragment();
                                m_m1s1_Name4 = Name(in f0);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(m_m1s1_Name4))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The first Save is the return point for a missing tail; the
                                    // second brackets the Using call.
                                    c.c.Save();
                                    s_m1s1 &= ~1U;
                                    saved_m1s1_Using15 = n__m1s1_Using15;
                                    c.c.Save();
                                    f0 = c.c.CreateFragment();
                                    m_m1s1_Using5 = Using(in f0);
                                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUsing>(m_m1s1_Using5))
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        n__m1s1_Using15 = m_m1s1_Using5;
                                        c.c.SyncParent();
                                        // Returns the node including the Using result when the
                                        // tail matched.
                                        return CreateColumnTokenizationPolicy(t_m1s1_WITH1, t_m1s1_TOKENIZATION2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
                                    }
                                    c.c.Rollback();
                                    // Reached whenever Using fails, since bit 1 was just cleared.
                                    // The cursor returns to just after the name and the node is
                                    // built with a null Using part.
                                    if ((s_m1s1 & 1U) == 0U)
                                    {
                                        s_m1s1 |= 1U;
                                        c.c.Restore();
                                        n__m1s1_Using15 = saved_m1s1_Using15;
                                        c.c.SyncParent();
                                        return CreateColumnTokenizationPolicy(t_m1s1_WITH1, t_m1s1_TOKENIZATION2, t_m1s1_POLICY3, m_m1s1_Name4, n__m1s1_Using15);
                                    }
                                    c.c.Rollback();
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                retry = false;
                // Fallback: retry once without WITH, then fail with Reset to the root index and
                // null.
                if ((s_m1s1 & 2U) == 0U)
                {
                    c.c.Restore();
                    s_m1s1 |= 2U;
                    t_m1s1_WITH1 = saved_m1s1_WITH1;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(s_m1s1_MRI);
                return null;
            }
        }

        /// <summary>
        /// Matches [WITH] PRIVACY DOMAIN Expression, with the same two-pass WITH handling and
        /// single flag bit as ColumnProjectionPolicy. The difference is that the part after the
        /// keywords is parsed by Expression rather than Name.
        /// </summary>
        private SfWithPrivacyDomain ColumnPrivacyDomain(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // m1.i0: Matcher for Options
            Fragment<Zenletia.Parsers.Coco.Token> f0;
            // Bit 1 set means the pass without WITH is used up, or that no token was present.
            uint s_m1i0 = 0U;
            int s_m1i0_MRI = 0;
            bool retry = false;
            Zenletia.Parsers.Coco.Token t_m1i0_WITH0 = null;
            Zenletia.Parsers.Coco.Token t_m1i0__PRIVACY1 = null;
            Zenletia.Parsers.Coco.Token t_m1i0__DOMAIN2 = null;
            SqlExpr m_m1i0_Expression3 = null;
            Zenletia.Parsers.Coco.Token saved_m1i0_WITH0 = t_m1i0_WITH0;

            if (!s.MλAlloc(ref c))
            {
                retry = true;
            }
            else
            {
                // Root index kept for the final Reset; Save marks the position before WITH for the
                // second pass.
                s_m1i0_MRI = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    s_m1i0 |= 1U;
                }
                else
                {
                    s_m1i0 &= ~1U;
                    saved_m1i0_WITH0 = t_m1i0_WITH0;
                    // WITH is optional: a mismatch sets retry so the same token is tried as
                    // PRIVACY after the restore.
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1i0_WITH0 = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        retry = true;
                    }
                }
            }

            while (true)
            {
                if (!retry && c.c.MoveNext())
                {
                    // The keyword pair after the optional WITH must appear in this order; any
                    // mismatch ends the pass.
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PRIVACY, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1i0__PRIVACY1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOMAIN, this, default))
                            {
                                MλMatched(c.c.Value);
                                t_m1i0__DOMAIN2 = c.c.Value;
                                // Save brackets the Expression call; Rollback undoes it on
                                // failure, and Sync with Commit keeps it on success.
                                c.c.Save();
                                f0 = c.c.CreateFragment();
                                m_m1i0_Expression3 = Expression(in f0);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(m_m1i0_Expression3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    // Nothing may follow the expression, so success returns at
                                    // once.
                                    return CreateColumnPrivacyDomain(t_m1i0_WITH0, t_m1i0__PRIVACY1, t_m1i0__DOMAIN2, m_m1i0_Expression3);
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                retry = false;
                // Fallback: the first failure restores to before WITH and retries without it; the
                // second undoes the Save, resets and returns null.
                if ((s_m1i0 & 1U) == 0U)
                {
                    c.c.Restore();
                    s_m1i0 |= 1U;
                    t_m1i0_WITH0 = saved_m1i0_WITH0;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(s_m1i0_MRI);
                return null;
            }
        }

        /// <summary>
        /// RoutineCharacteristics : LanguageClause  |  NotNull  |  NullClauseRoutine  |  ReturnBehaviorClause  |  Memoizable
        /// </summary>
        /// <returns>the first routine characteristic that matches, or null</returns>
        protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // The same cursor variable is reallocated from the fragment for each alternative, so
            // every alternative starts from the fragment's first token.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Root index of the latest allocation; Reset(mri) after a failed alternative rewinds
            // before the next one is tried.
            int mri = 0;
            Fragment<Zenletia.Parsers.Coco.Token> f0;
            // prod:0
            if (s.MλAlloc(ref c))
            {
                // Each alternative follows the same bracket: Save, a fresh fragment for the
                // sub-rule, then Rollback on failure or Sync, Commit and SyncParent on success.
                mri = c.c.RootIndex;
                c.c.Save();
                f0 = c.c.CreateFragment();
                // LanguageClause is tried first; since the first success wins, the order of these
                // blocks decides the result when more than one sub-rule could match.
                SqlLanguageClause r_LanguageClause = LanguageClause(in f0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlLanguageClause>(r_LanguageClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return r_LanguageClause;
                }
            }
            // Rewinds after a failed LanguageClause so NotNull sees the same tokens.
            c.c.Reset(mri);
            // prod:1
            if (s.MλAlloc(ref c))
            {
                mri = c.c.RootIndex;
                c.c.Save();
                f0 = c.c.CreateFragment();
                // NotNull is tried before NullClauseRoutine; moving either block changes which
                // node comes back when both accept the input.
                SfNotNull r_NotNull = NotNull(in f0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SfNotNull>(r_NotNull))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return r_NotNull;
                }
            }
            // Rewinds before the third alternative.
            c.c.Reset(mri);
            // prod:2
            if (s.MλAlloc(ref c))
            {
                mri = c.c.RootIndex;
                c.c.Save();
                f0 = c.c.CreateFragment();
                // Third alternative; it returns a node only if LanguageClause and NotNull both
                // failed.
                SqlNullClauseRoutine r_NullClauseRoutine = NullClauseRoutine(in f0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlNullClauseRoutine>(r_NullClauseRoutine))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return r_NullClauseRoutine;
                }
            }
            c.c.Reset(mri);
            // prod:3
            if (s.MλAlloc(ref c))
            {
                mri = c.c.RootIndex;
                c.c.Save();
                f0 = c.c.CreateFragment();
                // Fourth alternative, reached only after the first three fail.
                SqlReturnBehaviorClause r_ReturnBehaviorClause = ReturnBehaviorClause(in f0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlReturnBehaviorClause>(r_ReturnBehaviorClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return r_ReturnBehaviorClause;
                }
            }
            c.c.Reset(mri);
            // prod:4
            if (s.MλAlloc(ref c))
            {
                mri = c.c.RootIndex;
                c.c.Save();
                f0 = c.c.CreateFragment();
                // Memoizable is tried last, through MemoizableClause.
                SfMemoizable r_Memoizable = MemoizableClause(in f0);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SfMemoizable>(r_Memoizable))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return r_Memoizable;
                }
            }
            c.c.Reset(mri);
            // Null when none of the five sub-rules accepts the tokens.
            return null;
        }

        /// <summary>
        /// Matches the single MEMOIZABLE keyword. Only one token is read and no sub-rule is called,
        /// so no Save bracket is used. A mismatch resets the cursor to its root index and returns
        /// null.
        /// </summary>
        private SfMemoizable MemoizableClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // m1.i0: Matcher for Options
            int s_m1i0_MRI = 0;
            Zenletia.Parsers.Coco.Token t_m1i0__MEMOIZABLE0 = null;
            if (s.MλAlloc(ref c))
            {
                s_m1i0_MRI = c.c.RootIndex;
                // An empty fragment skips the test and ends in the Reset and null below.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MEMOIZABLE, this, default))
                    {
                        MλMatched(c.c.Value);
                        t_m1i0__MEMOIZABLE0 = c.c.Value;
                        // SyncParent precedes the return, as on every successful path in this
                        // file.
                        c.c.SyncParent();
                        return CreateMemoizable(t_m1i0__MEMOIZABLE0);
                    }
                    MλFailed(c.c.Value);
                }
            }
            // Failure path: rewinds to the root index so the caller can try its next alternative
            // from the same token.
            c.c.Reset(s_m1i0_MRI);
            return null;
        }

        #endregion //Match handlers
    }
}
