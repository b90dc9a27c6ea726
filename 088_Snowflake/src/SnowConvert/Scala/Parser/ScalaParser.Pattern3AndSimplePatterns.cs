/*
 * Parses pattern syntax from a token Fragment by recursive descent, where each method is one
 * grammar rule that returns an AST node on success or null on failure. Every rule allocates a
 * cursor from its fragment and remembers the start index. It parses sub-rules on child fragments
 * inside Save, then either Rollback on failure or Sync and Commit on success. A match ends with
 * SyncParent and a Create* factory call, and a miss resets the cursor to the start. Optional parts
 * are tracked by a bit in a local flag word and a snapshot of their result, so a rule can rewind
 * and retry without the part. SimplePattern is an ordered choice: the first alternative that
 * succeeds is returned.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        private SclPattern2Id Pattern2Id(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = 0;
            int p = 0;
            SclIdent t = null;
            SclIdent x = null;
            Token @as = null;
            SclPattern3 at = null;
            SclPattern3 by = null;
            PatternTokenPair<SclPattern3, Token> ch = null;
            // p keeps the cursor's root index so every failure path can Reset to where this rule
            // began.
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Sub-rules run on a child fragment bracketed by Save. A failed sub-rule is undone
                // with Rollback, and a successful one is taken with Sync and Commit.
                c.c.Save();
                var rule = c.c.CreateFragment();
                t = this.Ident(rule);
                if (t.MλIsFail())
                {
                    c.c.Rollback();
                    // Without an identifier the whole rule fails, so the optional-part fallback is
                    // skipped and the cursor is reset to p.
                    goto L_γ1;
                }
                {
                    c.c.Sync();
                    c.c.Commit();
                    x = t;
                    // This Save marks the position just after the identifier, which is where the
                    // fallback rewinds to if the AT part does not complete.
                    c.c.Save();
                    // When no token follows the identifier, the optional part is simply absent:
                    // bit 0 is set so no retry happens, and the node is built from the identifier
                    // alone.
                    if (!c.c.MoveNext())
                    {
                        m |= 1;
                        goto L_γ2;
                    }
                    // 4294967294 is 0xFFFFFFFE, which clears bit 0 of m, meaning the optional part
                    // is being attempted and a retry without it is still available.
                    m &= 4294967294;
                    // Snapshot of by and @as, both still null here, so the fallback can put them
                    // back after a partial match such as an AT token with no valid Pattern3.
                    ch = new PatternTokenPair<SclPattern3, Token>(by, @as);
                    if (!c.c.Value.MλMatch(Tokens._AT, this))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        @as = c.c.Value;
                        {
                            c.c.Save();
                            rule = c.c.CreateFragment();
                            at = this.Pattern3(rule);
                            // A Pattern3 failure after the AT token is rolled back, and control
                            // falls through to the fallback, which also discards the AT token
                            // stored in @as.
                            if (at.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                by = at;
                                goto L_γ2;
                            }
                        }
                    }
                }
            }
            // This is the fallback for the optional part: rewind to just after the identifier,
            // mark the retry as used, restore the snapshot, and succeed with the identifier alone.
            // A trailing AT therefore never makes the whole rule fail once the identifier has
            // matched.
            if ((m & 1L) == 0)
            {
                c.c.Restore();
                m |= 1;
                by = ch.pt3;
                @as = ch.at;
                goto L_γ2;
            }
            c.c.Rollback();
L_γ1:
            c.c.Reset(p);
            goto L_γ3;
L_γ2:
            c.c.SyncParent();
            return this.CreatePattern2Id(x, @as, by);
L_γ3:
            return null;
        }

        /// <summary>
        /// Wraps a single Pattern3 with the same cursor handling as the other rules, and returns
        /// null when Pattern3 fails.
        /// </summary>
        private SclPattern2Pattern3 Pattern2Pattern3(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclPattern3 p = null;
            SclPattern3 t = null;
            if (s.MλAlloc(ref c))
            {
                // Here m holds the start index for Reset, not a flag word as it does in the rules
                // with optional parts.
                m = c.c.RootIndex;
                c.c.Save();
                var rule = c.c.CreateFragment();
                p = this.Pattern3(rule);
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t = p;
                        goto L_γ2;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ3;
L_γ2:
            c.c.SyncParent();
            return this.CreatePattern2Pattern3(t);
L_γ3:
            return null;
        }

        private SclPattern3 Pattern3(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclSimplePattern p = null;
            SclSimplePattern t = null;
            SclIdSimplePattern x = null;
            IList<SclIdSimplePattern> @as = null;
            int at = 0;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                var rule = c.c.CreateFragment();
                p = this.SimplePattern(rule);

                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t = p;
                        // at is 0 at this point because @as is still null; afterwards it is
                        // updated only after an item has been committed.
                        at = (@as == null) ? 0 : @as.Count; 

                        // while*
                        while (true)
                        {
                            // Each repetition has its own Save, and the attempt that fails is
                            // rolled back. The cursor is left just after the last committed item,
                            // and the loop ends without failing the rule.
                            c.c.Save();
                            rule = c.c.CreateFragment();
                            x = this.IdSimplePattern(rule);

                            if (x.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref @as, x);
                            // With a SimplePattern, then identifier-plus-SimplePattern twice, then
                            // any other token, two items are committed and at ends as 2.
                            at = ((@as == null) ? 0 : @as.Count);
                        }
                        ;
                        // SetLength is passed at, the count recorded after the last committed
                        // item.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(@as, at);
                        goto L_γ2;

                    }
                }
            }

            c.c.Reset(m);
            goto L_γ3;

            L_γ2:
            c.c.SyncParent();
            return this.CreatePattern3(t, @as);

            L_γ3:
            return null;
        }

        /// <summary>
        /// Both the identifier and the following SimplePattern are required. If the SimplePattern
        /// fails, the identifier is given up as well and the cursor is reset to m.
        /// </summary>
        private SclIdSimplePattern IdSimplePattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclIdent p = null;
            SclIdent t = null;
            SclSimplePattern x = null;
            SclSimplePattern @as = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                var rule = c.c.CreateFragment();
                p = this.Ident(rule);

                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t = p;
                        c.c.Save();
                        rule = c.c.CreateFragment();
                        x = this.SimplePattern(rule);

                        if (x.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            {
                                c.c.Sync();
                                c.c.Commit();
                                @as = x;
                                goto L_γ2;
                            }
                        }
                    }
                }
            }

            c.c.Reset(m);
            goto L_γ3;

            L_γ2:
            c.c.SyncParent();
            return this.CreateIdSimplePattern(t, @as);

            L_γ3:
            return null;
        }

        /// <summary>
        /// This is an ordered choice: each alternative reallocates the cursor from s, tries one
        /// form, and either returns it or resets to the start and moves to the next label. Because
        /// the first success returns, a form that could succeed on a prefix of another's input must
        /// come after that form. When every alternative fails, the rule returns null.
        /// </summary>
        private SclSimplePattern SimplePattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            SclIdent p = null;
            Fragment<Token> rule;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                // The first alternative is an identifier immediately followed by an AT token. If
                // the identifier fails, no token follows, or the next token is not AT, the cursor
                // is reset to m and the underscore form is tried.
                rule = c.c.CreateFragment();
                p = this.Ident(rule);

                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext())
                        {
                            if (!c.c.Value.MλMatch(Tokens._AT, this))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                goto L_γ2;
                            }
                        }
                    }
                }
            }

            c.c.Reset(m);
            goto L_γ3;

            L_γ2:
            c.c.SyncParent();
            return null;

            L_γ3:
            SclSimplePatternUnderscore v1 = null;
            SclSimplePatternUnderscore v2 = null;
            // c and m are shared by all the alternatives, so each attempt reinitialises them from
            // s before parsing.
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v1 = this.SimplePatternUnderscore(rule);

                if (v1.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v2 = v1;
                        goto L_γ4;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ5;
        L_γ4:
            c.c.SyncParent();
            return v2;

        L_γ5:
            SclSimplePatternLiteral v3 = null;
            SclSimplePatternLiteral v4 = null;
            // The literal form is tried third, after the underscore form.
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v3 = this.SimplePatternLiteral(rule);

                if (v3.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v4 = v3;
                        goto L_γ6;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ7;
        L_γ6:
            c.c.SyncParent();
            return v4;

        L_γ7:
            SclSimplePatternPatterns v5 = null;
            SclSimplePatternPatterns v6 = null;
            // The parenthesised patterns form comes before the forms that start with a StableId.
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v5 = this.SimplePatternPatterns(rule);

                if (v5.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v6 = v5;
                        goto L_γ8;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ9;
        L_γ8:
            c.c.SyncParent();
            return v6;

        L_γ9:
            SclSimplePatternStableIdPatternsWildcard v7 = null;
            SclSimplePatternStableIdPatternsWildcard v8 = null;
            // Of the three forms that start with a StableId, the one with the trailing wildcard is
            // tried first, and the bare StableId is tried last.
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v7 = this.SimplePatternStableIdPatternsWildcard(rule);

                if (v7.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v8 = v7;
                        goto L_γ10;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ11;
        L_γ10:
            c.c.SyncParent();
            return v8;

        L_γ11:
            SclSimplePatternStableIdPatterns v9 = null;
            SclSimplePatternStableIdPatterns v10 = null;
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v9 = this.SimplePatternStableIdPatterns(rule);

                if (v9.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v10 = v9;
                        goto L_γ12;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ13;
        L_γ12:
            c.c.SyncParent();
            return v10;

        L_γ13:
            SclSimplePatternStableId v11 = null;
            SclSimplePatternStableId v12 = null;
            // This is the last alternative; if it fails, the rule returns null.
            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                rule = c.c.CreateFragment();
                v11 = this.SimplePatternStableId(rule);

                if (v11.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v12 = v11;
                        goto L_γ14;
                    }
                }
            }
            c.c.Reset(m);
            goto L_γ15;
        L_γ14:
            c.c.SyncParent();
            return v12;

        L_γ15:
            return null;
        }

        /// <summary>
        /// Matches exactly one _UNDERSCORE token. No sub-rule is parsed, so there is no Save to
        /// undo, and any other token or an empty input resets to m.
        /// </summary>
        private SclSimplePatternUnderscore SimplePatternUnderscore(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token p = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(Tokens._UNDERSCORE, this))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        goto L_γ2;
                    }
                }
            }

            c.c.Reset(m);
            goto L_γ3;

            L_γ2:
            c.c.SyncParent();
            return this.CreateSimplePatternUnderscore(p);

            L_γ3:
            return null;
        }

        /// <summary>
        /// Wraps the Literal sub-rule as a simple pattern; when Literal fails, the cursor is reset
        /// and null is returned.
        /// </summary>
        private SclSimplePatternLiteral SimplePatternLiteral(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int m = 0;
            Token p = null;
            Token t = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex;
                c.c.Save();

                var rule = c.c.CreateFragment(); p = this.Literal(rule);

                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t = p;
                        goto L_γ2;
                    }
                }
            }

            c.c.Reset(m);
            goto L_γ3;

            L_γ2:
            c.c.SyncParent();
            return this.CreateSimplePatternLiteral(t);

            L_γ3:
            return null;
        }

        private SclSimplePatternPatterns SimplePatternPatterns(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = 0;
            int p = 0;
            Token t = null; SclPatterns x = null;
            SclPatterns @as = null;
            Token at = null;
            SclPatterns @by = @as;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // An empty fragment or a first token other than LPAR fails at once, without any
                // retry.
                if (!c.c.MoveNext())
                {
                    goto L_γ2;
                }
                if (!c.c.Value.MλMatch(Tokens._LPAR, this))
                {
                    this.MλFailed(c.c.Value);
                    goto L_γ2;
                }
                this.MλMatched(c.c.Value);
                t = c.c.Value;
                // This is the position just after LPAR, which the retry without Patterns comes
                // back to.
                c.c.Save();

                // Clearing bit 0 leaves the retry without Patterns available, and @by keeps the
                // null snapshot of @as for that retry.
                m &= 4294967294;
                @by = @as;
                {
                    c.c.Save();
                    var rule = c.c.CreateFragment();
                    x = this.Patterns(rule);

                    if (x.MλIsFail())
                    {
                        c.c.Rollback();
                        goto L_γ1;
                    }
                    {
                        c.c.Sync();
                        c.c.Commit();
                        @as = x;
                        goto L_γ0;
                    }
                }
            }
            goto L_γ1;
L_γ0:
            {
                // The closing parenthesis is checked after Patterns succeeds, and again on the
                // retry without Patterns.
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(Tokens._RPAR, this))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        at = c.c.Value;
                        goto L_γ3;
                    }
                }
            }
L_γ1:
            if ((m & 1L) == 0)
            {
                m |= 1;
                c.c.Restore();
                @as = @by;
                goto L_γ0;
            }
            c.c.Rollback();
L_γ2:
            c.c.Reset(p);
            goto L_γ4;
L_γ3:
            c.c.SyncParent();
            return this.CreateSimplePatternPatterns(t, @as, at);
L_γ4:
            return null;
        }

        /// <summary>
        /// Parses StableId and LPAR, then an optional PatternsComma and an optional IdAt, then
        /// exactly UNDERSCORE, ASTERISK and RPAR. Each optional part has its own bit in m (bit 1
        /// for PatternsComma, bit 0 for IdAt) and a snapshot (dr, dq) that is put back when the
        /// part is dropped.
        /// </summary>
        private SclSimplePatternStableIdPatternsWildcard SimplePatternStableIdPatternsWildcard(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = 0;
            int p = 0;
            SclStableId t = null; SclStableId x = null;
            Token @as = null;
            SclPatternsComma at = null; SclPatternsComma @by = null;
            SclIdAt ch = null; SclIdAt cl = null;
            Token df = null; Token @do = null; Token dp = null;
            SclIdAt dq = cl;
            SclPatternsComma dr = @by;
            Fragment<Token> rule;
            if (!s.MλAlloc(ref c))
            {
                goto L_γ2;
            }
            // StableId and LPAR are required, and a failure on either goes straight to Reset and
            // null, with no retries.
            p = c.c.RootIndex;
            c.c.Save();
            rule = c.c.CreateFragment();
            t = this.StableId(rule);

            if (t.MλIsFail())
            {
                c.c.Rollback();
                goto L_γ4;
            }
            c.c.Sync();
            c.c.Commit();
            x = t;
            if (!c.c.MoveNext())
            {
                goto L_γ4;
            }

            if (!c.c.Value.MλMatch(Tokens._LPAR, this))
            {
                this.MλFailed(c.c.Value);
                goto L_γ4;
            }
            this.MλMatched(c.c.Value);
            @as = c.c.Value;
            c.c.Save();

            // 4294967293 is 0xFFFFFFFD, which clears bit 1 so that dropping PatternsComma can
            // still be tried. dr holds the null value to restore when it is dropped.
            m &= 4294967293;
            @dr = @by;
            c.c.Save();
            rule = c.c.CreateFragment();
            at = this.PatternsComma(rule);

            if (at.MλIsFail())
            {
                c.c.Rollback();
                // A failed PatternsComma goes to the L_γ3 handler, which drops it and continues at
                // L_γ0 with the IdAt attempt.
                goto L_γ3;
            }
            c.c.Sync();
            c.c.Commit();
            @by = at;
        // L_γ0 is entered both after PatternsComma matched and after it was dropped. Each entry
        // clears bit 0, so IdAt gets its own drop-and-retry on both paths.
        L_γ0:
            c.c.Save();
            m &= 4294967294;
            dq = cl;
            c.c.Save();
            rule = c.c.CreateFragment();
            ch = this.IdAt(rule);

            if (ch.MλIsFail())
            {
                c.c.Rollback();
                // A failed IdAt goes to the L_γ2 handler, which drops it and tries the fixed tail.
                goto L_γ2;
            }

            c.c.Sync();
            c.c.Commit();
            cl = ch;
        // The fixed tail is UNDERSCORE, ASTERISK and RPAR in that order. Any mismatch, or running
        // out of tokens, falls through to L_γ2.
        L_γ1:
            if (c.c.MoveNext())
            {
                if (!c.c.Value.MλMatch(Tokens._UNDERSCORE, this))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    df = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!c.c.Value.MλMatch(Tokens._ASTERISK, this))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            @do = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!c.c.Value.MλMatch(Tokens._RPAR, this))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    dp = c.c.Value;
                                    goto L_γ5;
                                }
                            }
                        }
                    }
                }
            }
        // Traced backtracking order: when both optional parts matched and the tail fails, L_γ2
        // retries without IdAt. If that fails, L_γ3 drops PatternsComma and L_γ0 tries with IdAt,
        // then without it. The combinations are therefore tried as both, PatternsComma only, IdAt
        // only, then neither.
        L_γ2:
            if ((m & 1L) == 0)
            {
                m |= 1;
                c.c.Restore();
                cl = dq;
                goto L_γ1;
            }
            c.c.Rollback();
        L_γ3:
            if ((m & 2L) == 0)
            {
                m |= 2;
                c.c.Restore();
                @by = @dr;
                goto L_γ0;
            }
            c.c.Rollback();
        L_γ4:
            c.c.Reset(p);
            goto L_γ6;
        L_γ5:
            c.c.SyncParent();
            // by and cl are null when their optional part was dropped on the path whose tail
            // finally matched.
            return this.CreateSimplePatternStableIdPatternsWildcard(x, @as, @by, cl, df, @do, dp);
        L_γ6:
            return null;
        }
    }
}
