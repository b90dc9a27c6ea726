/*
 * Parses the tokens after a CURRENT keyword that the caller has already consumed, recognising the
 * DB2 special-register names and building an expression for the first one that fits.
 * SpecialRegisterWithCurrent tries a fixed list of keyword sequences in order. Each attempt
 * allocates a cursor over the fragment, records its start index and advances one token at a time.
 * On a full match it syncs the cursor back to its parent and passes CURRENT plus the matched
 * keyword tokens to the matching Create factory, while a failed attempt rewinds to the recorded
 * start so the next alternative sees the same tokens. The TEMPORAL form hands the rest of the
 * parse to SpecialRegisterWithCurrentTemporal, and when no alternative matches the method returns
 * null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {            
        /// <summary>
        /// Returns the first expression built from the list of forms, or null if none fits.
        /// tkcurrent is never matched here; it is only passed through to the factories. Order
        /// matters where forms share a leading keyword: EXPLAIN MODE is tried before EXPLAIN
        /// SNAPSHOT, and both match EXPLAIN from the same start after a rewind. Because the method
        /// is virtual, a derived parser can replace the whole list.
        /// </summary>
        protected virtual SqlExpr SpecialRegisterWithCurrent(Token tkcurrent, in Fragment<Token> s)
        {
            // One cursor shared by every alternative; each alternative passes it to MλAlloc again
            // before reading any token.
            CursorForFragment<Token> c = default;
            // Bit set recording which choice alternatives have already been tried since the last
            // Save. Bits 1, 2 and 4 cover the CLIENT_ keywords after CLIENT_ACCTNG, and bit 8
            // covers LC_TIME after LC_MESSAGES.
            uint l = 0;
            // Root index recorded at the start of each alternative; every failed attempt rewinds
            // to it.
            Int32 p = 0;
            // Holds the TIMEZONE token for the factory once it has matched.
            Token r = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Single-token form CURRENT TIMEZONE. MoveNext is tested first, so an exhausted
                // fragment fails through the short-circuit and MλMatch is not called on a missing
                // token.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TIMEZONE, this, default(RObjectType))))
                {
                    // Every matched keyword is reported through MλMatched before it is stored, and
                    // every mismatch is reported through MλFailed, as in all the blocks below.
                    MλMatched(c.c.Value);
                    r = c.c.Value;
                    goto L0;
                }
                else
                {
                    // Failure is reported with whatever Value holds at this point, which can be
                    // null at end of input, before the shared rewind below.
                    MλFailed(c.c.Value);
                }
            }
            // Rewinds to p so the next alternative starts again at the token right after CURRENT.
            // Without this step DBPARTITIONNUM would be tested against the token after the failed
            // one.
            c.c.Reset(p);
            goto L1;
        // Every success path calls SyncParent before building the node, and every failure path
        // uses Reset instead. Only a complete match therefore carries its consumed tokens back to
        // the caller's fragment.
        L0:
            c.c.SyncParent();
            return CreateCurrentTimezone(tkcurrent, r);
        L1:
            Token w = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // CURRENT DBPARTITIONNUM, with the same single-token pattern as TIMEZONE.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._DBPARTITIONNUM, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    w = c.c.Value;
                    goto L2;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L3;
        L2:
            c.c.SyncParent();
            // The factory receives CURRENT and the DBPARTITIONNUM token as separate arguments.
            return CreateCurrentDbpartitionnum(tkcurrent, w);
        L3:
            Token _as = null;
            // The CLIENT_ group is a four-way choice on a single token. Unlike the plain blocks, a
            // failed allocation here jumps to L7.
            if (!s.MλAlloc(ref c))
            {
                goto L7;
            }
            p = c.c.RootIndex;
            // When no token follows CURRENT, control goes straight to the rewind at L6, before any
            // Save has been made.
            if (!c.c.MoveNext())
            {
                goto L6;
            }
            // Save marks the candidate token and the three try bits are cleared. Each of the four
            // CLIENT_ keywords is then tested against the same token at most once.
            c.c.Save();
            l &= ~4u;
            l &= ~2u;
            l &= ~1u;
            // CLIENT_ACCTNG is tried first; on a mismatch L5 tries the other three in fixed order.
            if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._CLIENT_ACCTNG, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto L5;
            }
            MλMatched(c.c.Value);
        // Shared success target for all four choices. _as keeps whichever keyword matched, so the
        // factory receives one token whichever CLIENT_ form was written.
        L4:
            _as = c.c.Value;
            goto L8;
        L5:
            if ((l & 1u) == 0)
            {
                // The bit is set before the test, so this choice is skipped if control enters L5
                // again.
                l |= 1u;
                if ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._CLIENT_APPLNAME, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L4;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Example with CURRENT CLIENT_USERID: ACCTNG fails, bit 1 is set and APPLNAME fails,
            // then bit 2 is set and USERID matches, jumping to L4 with _as holding the
            // CLIENT_USERID token.
            if ((l & 2u) == 0)
            {
                l |= 2u;
                if ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._CLIENT_USERID, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L4;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // CLIENT_WRKSTNNAME is the last choice; after its bit is set, every path out of L5
            // either succeeds or reaches the Rollback.
            if ((l & 4u) == 0)
            {
                l |= 4u;
                if ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._CLIENT_WRKSTNNAME, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L4;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // All four choices failed. Rollback pairs with the Save above, and L6 then rewinds to
            // p for the DECFLOAT alternative.
            c.c.Rollback();
        L6:
            c.c.Reset(p);
            goto L9;
        // Reached only from the failed MλAlloc at the top of the CLIENT_ group; it restores the
        // cursor and enters the choice sequence at L5.
        L7:
            c.c.Restore();
            goto L5;
        L8:
            c.c.SyncParent();
            // One factory serves all four CLIENT_ registers; the matched keyword token tells them
            // apart.
            return CreateCurrentClientKeyword(tkcurrent, _as);
        L9:
            Token by = null;
            Token cd = null;
            Token ch = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Three-keyword form DECFLOAT ROUNDING MODE. Each nested MoveNext runs only after
                // the previous keyword matched, so a mismatch at any depth falls through to the
                // shared rewind. DECFLOAT, DEFAULT, TRANSFORM, GROUP, ISOLATION and a few others
                // come from the base SQL token set, and the rest from this dialect's Tokens.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DECFLOAT, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    by = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._ROUNDING, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        cd = c.c.Value;
                        if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MODE, this, default(RObjectType))))
                        {
                            MλMatched(c.c.Value);
                            ch = c.c.Value;
                            goto L10;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Example with CURRENT DECFLOAT PRECISION: DECFLOAT matches and ROUNDING fails. This
            // Reset returns to p, so DEFAULT is then tested against the DECFLOAT token.
            c.c.Reset(p);
            goto L11;
        L10:
            c.c.SyncParent();
            // All three keyword tokens are passed along with CURRENT, in source order.
            return CreateCurrentDecfloatRoundingMode(tkcurrent, by, cd, ch);
        L11:
            Token _do = null;
            Token en = null;
            Token fd = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Three-keyword form DEFAULT TRANSFORM GROUP.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    _do = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRANSFORM, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        en = c.c.Value;
                        if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GROUP, this, default(RObjectType))))
                        {
                            MλMatched(c.c.Value);
                            fd = c.c.Value;
                            goto L12;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L13;
        L12:
            c.c.SyncParent();
            return CreateCurrentDefaultTransformGroup(tkcurrent, _do, en, fd);
        L13:
            Token fl = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Single-token form CURRENT DEGREE.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._DEGREE, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fl = c.c.Value;
                    goto L14;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L15;
        L14:
            c.c.SyncParent();
            return CreateCurrentDegree(tkcurrent, fl);
        L15:
            Token fm = null;
            Token fn = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // EXPLAIN MODE. It shares its first keyword with the next block, and MODE also
                // ends the DECFLOAT and MDC forms.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._EXPLAIN, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fm = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MODE, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        fn = c.c.Value;
                        goto L16;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Example with CURRENT EXPLAIN SNAPSHOT: EXPLAIN matches and MODE fails on SNAPSHOT.
            // This Reset returns to p, and the next block matches EXPLAIN again before accepting
            // SNAPSHOT.
            c.c.Reset(p);
            goto L17;
        L16:
            c.c.SyncParent();
            return CreateCurrentExplainMode(tkcurrent, fm, fn);
        L17:
            Token fo = null;
            Token fp = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Matches EXPLAIN again from p; this block succeeds only for EXPLAIN SNAPSHOT.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._EXPLAIN, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fo = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._SNAPSHOT, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        fp = c.c.Value;
                        goto L18;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L19;
        L18:
            c.c.SyncParent();
            return CreateCurrentExplainSnapshot(tkcurrent, fo, fp);
        L19:
            Token fq = null;
            Token fr = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Two-keyword form FEDERATED ASYNCHRONY.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._FEDERATED, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fq = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._ASYNCHRONY, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        fr = c.c.Value;
                        goto L20;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L21;
        L20:
            c.c.SyncParent();
            return CreateCurrentFederatedAsynchrony(tkcurrent, fq, fr);
        L21:
            Token fs = null;
            Token ft = null;
            Token fu = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Three-keyword form IMPLICIT XMLPARSE OPTION.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._IMPLICIT, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fs = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._XMLPARSE, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        ft = c.c.Value;
                        if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPTION, this, default(RObjectType))))
                        {
                            MλMatched(c.c.Value);
                            fu = c.c.Value;
                            goto L22;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L23;
        L22:
            c.c.SyncParent();
            return CreateCurrentImplicitXmlparseOption(tkcurrent, fs, ft, fu);
        L23:
            Token fv = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Single-token form CURRENT ISOLATION.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ISOLATION, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fv = c.c.Value;
                    goto L24;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L25;
        L24:
            c.c.SyncParent();
            return CreateCurrentIsolation(tkcurrent, fv);
        L25:
            Token fw = null;
            Token fx = null;
            // LOCALE group: a fixed LOCALE keyword followed by a choice between LC_MESSAGES and
            // LC_TIME, using the same Save and bit pattern as the CLIENT_ group.
            if (!s.MλAlloc(ref c))
            {
                goto L29;
            }
            p = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L28;
            }
            // LOCALE must match before the choice starts. Failing here goes straight to the rewind
            // at L28 with no Rollback, because no Save has been made yet.
            if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._LOCALE, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto L28;
            }
            MλMatched(c.c.Value);
            fw = c.c.Value;
            // A LOCALE with nothing after it also rewinds to p, so the LOCK alternative still sees
            // the LOCALE token.
            if (!c.c.MoveNext())
            {
                goto L28;
            }
            // Saves the position of the token after LOCALE and clears bit 8; LC_MESSAGES is tested
            // first and LC_TIME second.
            c.c.Save();
            l &= ~8u;
            if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._LC_MESSAGES, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto L27;
            }
            MλMatched(c.c.Value);
        // fx holds whichever LC_ keyword matched; fw still holds LOCALE.
        L26:
            fx = c.c.Value;
            goto L30;
        L27:
            if ((l & 8u) == 0)
            {
                // The bit is set before the test, so LC_TIME is tried at most once per Save.
                l |= 8u;
                if ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._LC_TIME, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L26;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Both LC_ choices failed. Rollback pairs with the Save, and L28 then rewinds past
            // LOCALE back to p.
            c.c.Rollback();
        L28:
            c.c.Reset(p);
            goto L31;
        // Reached only from the failed MλAlloc at the top of the LOCALE group; it restores the
        // cursor and enters the choice at L27.
        L29:
            c.c.Restore();
            goto L27;
        L30:
            c.c.SyncParent();
            return CreateCurrentLocaleLcKeyword(tkcurrent, fw, fx);
        L31:
            Token fy = null;
            Token fz = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Two-keyword form LOCK TIMEOUT.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._LOCK, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    fy = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TIMEOUT, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        fz = c.c.Value;
                        goto L32;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L33;
        L32:
            c.c.SyncParent();
            return CreateCurrentLockTimeout(tkcurrent, fy, fz);
        L33:
            Token ga = null;
            Token gb = null;
            Token gc = null;
            Token gd = null;
            Token ge = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // The longest form, MAINTAINED TABLE TYPES FOR OPTIMIZATION, with five keywords.
                // Failing at any of them rewinds all the way to p.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MAINTAINED, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    ga = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        gb = c.c.Value;
                        if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TYPES, this, default(RObjectType))))
                        {
                            MλMatched(c.c.Value);
                            gc = c.c.Value;
                            if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType))))
                            {
                                MλMatched(c.c.Value);
                                gd = c.c.Value;
                                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._OPTIMIZATION, this, default(RObjectType))))
                                {
                                    MλMatched(c.c.Value);
                                    ge = c.c.Value;
                                    goto L34;
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L35;
        L34:
            c.c.SyncParent();
            // All five keyword tokens are passed in source order after CURRENT.
            return CreateCurrentMaintainedTable(tkcurrent, ga, gb, gc, gd, ge);
        L35:
            Token gf = null;
            Token gg = null;
            Token gh = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Three-keyword form MDC ROLLOUT MODE.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MDC, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gf = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._ROLLOUT, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        gg = c.c.Value;
                        if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MODE, this, default(RObjectType))))
                        {
                            MλMatched(c.c.Value);
                            gh = c.c.Value;
                            goto L36;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L37;
        L36:
            c.c.SyncParent();
            return CreateCurrentMdcRolloutMode(tkcurrent, gf, gg, gh);
        L37:
            Token gi = null;
            Token gj = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // OPTIMIZATION PROFILE. OPTIMIZATION leads here but ends the MAINTAINED and QUERY
                // forms, and a match there never reaches this block.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._OPTIMIZATION, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gi = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROFILE, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        gj = c.c.Value;
                        goto L38;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L39;
        L38:
            c.c.SyncParent();
            return CreateCurrentOptimizationProfile(tkcurrent, gi, gj);
        L39:
            Token gk = null;
            Token gl = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // PACKAGE PATH is tried before PATH. The two start with different keywords, so
                // their order does not change which form wins.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._PACKAGE, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gk = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PATH, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        gl = c.c.Value;
                        goto L40;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L41;
        L40:
            c.c.SyncParent();
            return CreateCurrentPackagePath(tkcurrent, gk, gl);
        L41:
            Token gm = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Single-token form CURRENT PATH.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PATH, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gm = c.c.Value;
                    goto L42;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L43;
        L42:
            c.c.SyncParent();
            return CreateCurrentPath(tkcurrent, gm);
        L43:
            Token gn = null;
            Token go = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Two-keyword form QUERY OPTIMIZATION.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gn = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._OPTIMIZATION, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        go = c.c.Value;
                        goto L44;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L45;
        L44:
            c.c.SyncParent();
            return CreateCurrentQueryOptimization(tkcurrent, gn, go);
        L45:
            Token gp = null;
            Token gq = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Two-keyword form REFRESH AGE.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REFRESH, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gp = c.c.Value;
                    if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._AGE, this, default(RObjectType))))
                    {
                        MλMatched(c.c.Value);
                        gq = c.c.Value;
                        goto L46;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L47;
        L46:
            c.c.SyncParent();
            return CreateCurrentRefreshAge(tkcurrent, gp, gq);
        L47:
            Token gr = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Single-token form CURRENT SQL_CCFLAGS.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._SQL_CCFLAGS, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gr = c.c.Value;
                    goto L48;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L49;
        L48:
            c.c.SyncParent();
            return CreateCurrentSqlCcflags(tkcurrent, gr);
        L49:
            Token gs = null;
            // gt receives the delegate's result and gu keeps it only after a successful commit.
            SqlExpr gt = null;
            SqlExpr gu = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // TEMPORAL is matched here, and the tokens after it are parsed by another method
                // rather than by keywords in this one.
                if (c.c.MoveNext() && ((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TEMPORAL, this, default(RObjectType))))
                {
                    MλMatched(c.c.Value);
                    gs = c.c.Value;
                    // Save before delegating, so a failed sub-parse can be undone with Rollback.
                    c.c.Save();
                    Db2Parser self = this;
                    // The sub-fragment is created at the cursor's current point, just after
                    // TEMPORAL. The delegate gets both CURRENT and TEMPORAL and parses what
                    // follows.
                    var gv = c.c.CreateFragment();
                    gt = self.SpecialRegisterWithCurrentTemporal(tkcurrent, gs, in gv);
                    // MλIsFail decides the outcome. On failure Rollback undoes the Save, control
                    // falls through to the Reset and the method returns null.
                    if (MλIsFail(gt))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        // Sync and then Commit keep the tokens the delegate consumed and close the
                        // saved point. The delegate's expression is returned as it is, not wrapped
                        // by another factory.
                        c.c.Sync();
                        c.c.Commit();
                        gu = gt;
                        goto L50;
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(p);
            goto L51;
        L50:
            c.c.SyncParent();
            return gu;
        // No form matched: the cursor has been rewound to p and null is returned to the caller.
        L51:
            return null;
        }
    }
}
