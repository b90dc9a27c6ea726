/*
 * Matches parts of a JSON_TABLE column clause from SQL token fragments: the ON EMPTY or ON ERROR
 * behaviour, KEEP or OMIT QUOTES, the WITH or WITHOUT wrapper behaviour, and a FOR ORDINALITY
 * column. Each method allocates a cursor over its fragment and records the root index, then
 * matches keywords with MoveNext and the guarded MλMatch tests. Nested rules run in child
 * fragments made with CreateFragment and are checked with MatcherOps.MλIsFail. On success the
 * cursor is synced to its parent and the matched tokens or sub-results go to a Create factory. On
 * failure the cursor is reset to the recorded index and default is returned. Optional parts and
 * second alternatives use Save and Restore plus bits in a local Memo mask, so each fallback runs
 * at most once.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.Parser;
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches "&lt;behaviour&gt; ON EMPTY" or "&lt;behaviour&gt; ON ERROR", with the behaviour
        /// taken from JsonTableFormattedColumnBehaviorStart. For example, "NULL ON EMPTY" sets y to
        /// the null-behaviour result, tk1 to ON and tk2 to EMPTY. If any part fails, the method
        /// returns default.
        /// </summary>
        protected virtual SqlJsonTableBehavior JsonTableFormattedColumnBehavior(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            // Bit 0 records that the ERROR alternative after ON has already been tried, so the
            // fallback at Λ1 runs at most once.
            uint Memo = 0x0;  /* 1 bit */
            // Root index recorded at entry; the failure exit resets the cursor here before
            // returning default.
            int Memo_ss = 0;
            SqlJsonTableBehaviorStart x = default;
            SqlJsonTableBehaviorStart y = default;
            Token tk1 = null;
            Token tk2 = null;

            if (!s.MλAlloc(ref tokenCursor)) goto Λ2;
            Memo_ss = tokenCursor.c.RootIndex;
            // The sub-rule runs in a child fragment between Save and either Rollback or
            // Sync/Commit, so a failed sub-rule does not move this cursor.
            tokenCursor.c.Save();
            x = JsonTableFormattedColumnBehaviorStart(tokenCursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(x))
            {
                tokenCursor.c.Rollback();
                goto Λ0;
            }
            // The sub-rule's result and position are kept only after it succeeds; the next token
            // read must be ON.
            tokenCursor.c.Sync(); tokenCursor.c.Commit();
            y = x;
            if (!tokenCursor.c.MoveNext()) goto Λ0;
            // A null current token counts as a mismatch; the same guarded test is used for every
            // keyword in this file.
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value);
                goto Λ0;
            }
            MλMatched(tokenCursor.c.Value);
            tk1 = tokenCursor.c.Value;
            if (!tokenCursor.c.MoveNext()) goto Λ0;
            // Save marks the EMPTY/ERROR position and clearing bit 0 arms the ERROR fallback. A
            // failure jumps to Λ1 without advancing, so ERROR is tested against the same token.
            tokenCursor.c.Save(); Memo &= ~0x0000001U; var Choice1 = tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._EMPTY, this, default(RObjectType)) : false;
            if (!Choice1)
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ1;
            }
            MλMatched(tokenCursor.c.Value);
            // The EMPTY branch and the ERROR branch both arrive here, so tk2 holds whichever
            // keyword matched.
            λ0:;
            tk2 = tokenCursor.c.Value;
            goto Λ3;
            Λ1:;
            // This is the second alternative: "ERROR ON ERROR" reaches here after EMPTY fails on
            // the final token. The bit is set before the test, so a second arrival skips the test
            // and falls through to failure.
            if ((Memo & 0x00000001U) == 0x0) { Memo |= 0x00000001U; if (tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ERROR, this, default(RObjectType)) : false) { MλMatched(tokenCursor.c.Value); goto λ0; } else { MλFailed(tokenCursor.c.Value); } };
            // Neither EMPTY nor ERROR matched, so the saved position is dropped and control falls
            // into the common failure exit.
            tokenCursor.c.Rollback();
            Λ0:;
            tokenCursor.c.Reset(Memo_ss);
            goto Λ4;
            Λ2: tokenCursor.c.Restore(); goto Λ1;
            // SyncParent runs only on the success path; failures reach Λ4 through the reset
            // instead.
            Λ3: tokenCursor.c.SyncParent();
            return this.CreateJsonTableBehavior(y, tk1, tk2);
            Λ4: return default;  
        }

        /// <summary>
        /// Tries four ordered alternatives on the same fragment: ERROR, NULL, EMPTY ARRAY, then
        /// EMPTY OBJECT. The first one that matches decides which factory is called. Each
        /// alternative allocates the cursor from s again, so it starts at the fragment's beginning
        /// however far a failed one advanced. For "EMPTY OBJECT", the third alternative matches
        /// EMPTY, fails on OBJECT and is reset, and then the fourth matches both tokens.
        /// </summary>
        protected virtual SqlJsonTableBehaviorStart JsonTableFormattedColumnBehaviorStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            int Memo_ss = default;
            Token tk11 = null;
            Token tk21 = null;
            Token tk1 = null;
            Token tk2 = null;
            Token tk3 = null;
            Token tk4 = null;
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                if (tokenCursor.c.MoveNext())
                {
                    if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ERROR, this, default(RObjectType)) : false))
                    {
                        MλFailed(tokenCursor.c.Value);
                    }
                    else
                    {
                        MλMatched(tokenCursor.c.Value);
                        tk11 = tokenCursor.c.Value;
                        goto Λ0;
                    }
                };
            }
            // Reached when no token remains or the token is not ERROR. Resetting to the recorded
            // root index undoes the MoveNext before the NULL alternative is tried.
            tokenCursor.c.Reset(Memo_ss); goto λ1;
            Λ0: tokenCursor.c.SyncParent();
            return this.CreateErrorBehavior(tk11);
            λ1: 
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                if (tokenCursor.c.MoveNext())
                {
                    if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType)) : false))
                    {
                        MλFailed(tokenCursor.c.Value);
                    }
                    else
                    {
                        MλMatched(tokenCursor.c.Value);
                        tk21 = tokenCursor.c.Value;
                        goto λ3;
                    }
                };
            }
            tokenCursor.c.Reset(Memo_ss); goto λ5;
            λ3: tokenCursor.c.SyncParent();
            return this.CreateNullBehavior(tk21);
            λ5: 
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                if (tokenCursor.c.MoveNext())
                {
                    if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._EMPTY, this, default(RObjectType)) : false))
                    {
                        MλFailed(tokenCursor.c.Value);
                    }
                    else
                    {
                        MλMatched(tokenCursor.c.Value);
                        tk1 = tokenCursor.c.Value;
                        if (tokenCursor.c.MoveNext())
                        {
                            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType)) : false))
                            {
                                MλFailed(tokenCursor.c.Value);
                            }
                            else
                            {
                                MλMatched(tokenCursor.c.Value);
                                tk2 = tokenCursor.c.Value;
                                goto λ7;
                            }
                        }
                    }
                };
            }
            // EMPTY followed by anything other than ARRAY lands here, so the OBJECT alternative
            // can match EMPTY again from the start.
            tokenCursor.c.Reset(Memo_ss); goto λ8;
            λ7: tokenCursor.c.SyncParent();
            return this.CreateEmptyArrayBehavior(tk1, tk2);
            λ8: 
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                if (tokenCursor.c.MoveNext())
                {
                    if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._EMPTY, this, default(RObjectType)) : false))
                    {
                        MλFailed(tokenCursor.c.Value);
                    }
                    else
                    {
                        MλMatched(tokenCursor.c.Value);
                        tk3 = tokenCursor.c.Value;
                        if (tokenCursor.c.MoveNext())
                        {
                            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._OBJECT, this, default(RObjectType)) : false))
                            {
                                MλFailed(tokenCursor.c.Value);
                            }
                            else
                            {
                                MλMatched(tokenCursor.c.Value);
                                tk4 = tokenCursor.c.Value;
                                goto λ10;
                            }
                        }
                    }
                };
            }
            tokenCursor.c.Reset(Memo_ss); goto λ11;
            λ10: tokenCursor.c.SyncParent();
            return this.CreateEmptyObject(tk3, tk4);
            // All four alternatives failed; callers detect the default result with MλIsFail.
            λ11: ;
            return default;  
        }

        /// <summary>
        /// Matches KEEP or OMIT, then QUOTES, with an optional "ON SCALAR STRING" suffix. tk holds
        /// KEEP or OMIT, tk1 holds QUOTES, and tk2 to tk4 hold the suffix tokens or null. "OMIT
        /// QUOTES ON SCALAR STRING" fills all five. "KEEP QUOTES ON EMPTY" matches ON, fails at
        /// SCALAR, and still succeeds with tk2 to tk4 null.
        /// </summary>
        protected virtual SqlJsonQuotesBehavior JsonQuotesBehavior(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            // Bit 1 marks that OMIT has been tried as the alternative to KEEP. Bit 0 marks that
            // the optional suffix has been given up, or that no token followed QUOTES.
            uint Memo = 0x0;  /* 2 bits */
            int Memo_ss = 0;
            Token tk = null;
            Token tk1 = null;
            Token tk2 = null;
            Token tk3 = null;
            Token tk4 = null;
            // Snapshot of the suffix tokens, taken before the suffix is tried. Restoring from it
            // sets tk2 to tk4 back to null when the suffix matches only in part.
            var withtkon = new { tkstr = default(Token), tks = default(Token), tkon = default(Token) };

            if (!s.MλAlloc(ref tokenCursor)) goto Λ1;
            Memo_ss = tokenCursor.c.RootIndex;
            if (!tokenCursor.c.MoveNext()) goto Λ4;
            // Save comes before the first keyword, and clearing bit 1 lets Λ3 test OMIT once at
            // the token where KEEP failed.
            tokenCursor.c.Save(); Memo &= ~0x0000002U; 
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._KEEP, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ3;
            }
            MλMatched(tokenCursor.c.Value);
            // The KEEP and OMIT branches both continue from here.
            λ0:;
            tk = tokenCursor.c.Value;
            // A missing QUOTES goes through Λ2 to Λ3, where OMIT gets its single try if it has not
            // had one. Otherwise the rule fails.
            if (!tokenCursor.c.MoveNext()) goto Λ2;
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._QUOTES, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ2;
            }
            MλMatched(tokenCursor.c.Value);
            tk1 = tokenCursor.c.Value;
            // Save comes before the optional suffix; if no token remains, the suffix is absent and
            // the rule succeeds at λ1.
            tokenCursor.c.Save(); 
            if (!tokenCursor.c.MoveNext()) 
            {
                Memo |= 0x00000001U; 
                goto λ1;
            }
            // Clearing bit 0 arms the one-time fallback at Λ1, which drops a suffix that matched
            // only in part.
            Memo &= ~0x0000001U; withtkon = new { tkstr = tk4, tks = tk3, tkon = tk2 }; 
            var Choice1 = tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)) : false;
            if (!Choice1)
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ1;
            }
            MλMatched(tokenCursor.c.Value);
            tk2 = tokenCursor.c.Value;
            if (!tokenCursor.c.MoveNext()) goto Λ1;
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._SCALAR, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ1;
            }
            MλMatched(tokenCursor.c.Value);
            tk3 = tokenCursor.c.Value;
            if (!tokenCursor.c.MoveNext()) goto Λ1;
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._STRING, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ1;
            }
            MλMatched(tokenCursor.c.Value);
            tk4 = tokenCursor.c.Value;
            goto λ1;
            // On the first arrival, restores the position saved after QUOTES, resets tk2 to tk4
            // from the snapshot and succeeds without the suffix. The unmatched tokens stay for the
            // caller.
            Λ1: if ((Memo & 0x00000001U) == 0x0) { tokenCursor.c.Restore(); Memo |= 0x00000001U; tk4 = withtkon.tkstr; tk3 = withtkon.tks; tk2 = withtkon.tkon; goto λ1; }
            tokenCursor.c.Rollback();
            Λ2: tokenCursor.c.Restore();
            // OMIT is tried once, at the token where KEEP failed; if it matches, parsing resumes
            // at λ0 to look for QUOTES.
            Λ3: if ((Memo & 0x00000002U) == 0x0) { Memo |= 0x00000002U; if (tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._OMIT, this, default(RObjectType)) : false) { MλMatched(tokenCursor.c.Value); goto λ0; } else { MλFailed(tokenCursor.c.Value); } }; tokenCursor.c.Rollback();
            // Common failure exit: reset to the root index and return default.
            Λ4: tokenCursor.c.Reset(Memo_ss);
            goto Λ5;
            λ1: tokenCursor.c.SyncParent();
            return this.CreateJsonQuotesBehavior(tk, tk1, tk2, tk3, tk4);
            Λ5: return default;  
        }

        /// <summary>
        /// Matches a wrapper behaviour followed by WRAPPER, as in "WITH CONDITIONAL ARRAY WRAPPER"
        /// or "WITHOUT WRAPPER". The sub-rule result and the WRAPPER token go to the factory. Any
        /// failure, including a missing WRAPPER, resets to the recorded root index and returns
        /// default.
        /// </summary>
        protected virtual SqlJsonColumnWrapperBehavior JsonColumnWrapperBehavior(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            int Memo_ss = default;
            SqlWrapperBehavior x = default;
            SqlWrapperBehavior y = default;
            Token tk = null;
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                tokenCursor.c.Save();
                // The sub-rules leave an unmatched trailing token unconsumed, so WRAPPER is the
                // next token read here even when ARRAY was absent.
                x = WrapperBehavior(tokenCursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(x))
                {
                    tokenCursor.c.Rollback();
                }
                else
                {
                    tokenCursor.c.Sync(); tokenCursor.c.Commit();
                    y = x;
                    if (tokenCursor.c.MoveNext())
                    {
                        if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._WRAPPER, this, default(RObjectType)) : false))
                        {
                            MλFailed(tokenCursor.c.Value);
                        }
                        else
                        {
                            MλMatched(tokenCursor.c.Value);
                            tk = tokenCursor.c.Value;
                            goto Λ0;
                        }
                    };
                }
            }
            tokenCursor.c.Reset(Memo_ss);    goto λ1;
            Λ0: tokenCursor.c.SyncParent();
            return this.CreateJsonColumnWrapperBehavior(y, tk);
            λ1:  return default;  
        }

        /// <summary>
        /// Tries WithoutArray first and WithConditionalUnconditionalArray second, each from a
        /// freshly allocated cursor over s. The first successful result is returned unchanged.
        /// WithoutArray needs a leading WITHOUT, so input that starts with WITH fails it and
        /// reaches the second alternative. If both fail, the method returns default.
        /// </summary>
        protected virtual SqlWrapperBehavior WrapperBehavior(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            int Memo_ss = default;
            SqlWithoutArray x = default;
            SqlWithoutArray z = default;
            SqlWithConditionalUnconditionalArray xx = default;
            SqlWithConditionalUnconditionalArray zz = default;
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                tokenCursor.c.Save();
                x = WithoutArray(tokenCursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(x))
                {
                    tokenCursor.c.Rollback();
                }
                else
                {
                    tokenCursor.c.Sync(); tokenCursor.c.Commit();
                    z = x;
                    goto Λ0;
                }
            }
            // The first alternative failed; reset to the recorded root index before trying the
            // second.
            tokenCursor.c.Reset(Memo_ss);    goto λ1;
            Λ0: tokenCursor.c.SyncParent();
            return z;
            λ1: 
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                tokenCursor.c.Save();
                xx = WithConditionalUnconditionalArray(tokenCursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(xx))
                {
                    tokenCursor.c.Rollback();
                }
                else
                {
                    tokenCursor.c.Sync(); tokenCursor.c.Commit();
                    zz = xx;
                    goto Λ1;
                }
            }
            tokenCursor.c.Reset(Memo_ss);    goto λ2;
            Λ1: tokenCursor.c.SyncParent();
            return zz;
            λ2:  return default;  
        }

        /// <summary>
        /// Matches WITH, then an optional CONDITIONAL or UNCONDITIONAL, then an optional ARRAY;
        /// only WITH is required. "WITH UNCONDITIONAL ARRAY" gives tk1 = WITH, tk2 = UNCONDITIONAL
        /// and tk3 = ARRAY. For "WITH WRAPPER", both qualifiers and ARRAY fail on WRAPPER and are
        /// skipped. The rule then succeeds with tk2 and tk3 null and leaves WRAPPER unconsumed.
        /// </summary>
        protected virtual SqlWithConditionalUnconditionalArray WithConditionalUnconditionalArray(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            // Bit 0 means the optional ARRAY has been given up. Bit 1 means UNCONDITIONAL has been
            // tried after CONDITIONAL. Bit 2 means the qualifier has been skipped.
            uint Memo = 0x0;  /* 3 bits */
            int Memo_ss = 0;
            Token tk1 = null;
            Token tk2 = null;
            Token tk3 = null;
            // tk and tk0 are snapshots of tk3 and tk2, used to undo an option that failed; both
            // start null.
            Token tk = tk3;
            Token tk0 = tk2;
            if (!s.MλAlloc(ref tokenCursor)) goto Λ3;
            Memo_ss = tokenCursor.c.RootIndex;
            if (!tokenCursor.c.MoveNext()) goto Λ4;
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ4;
            }
            MλMatched(tokenCursor.c.Value);
            tk1 = tokenCursor.c.Value;
            // Save comes before the qualifier. When WITH is the last token, the qualifier is
            // skipped and the ARRAY check at λ1 finds no token and succeeds.
            tokenCursor.c.Save(); 
            if (!tokenCursor.c.MoveNext())
            {
                tokenCursor.c.Restore();
                Memo |= 0x00000004U; 
                goto λ1;
            }
            // Arms the qualifier fallbacks and snapshots tk2 before CONDITIONAL is tested.
            Memo &= ~0x0000004U; tk0 = tk2; Memo &= ~0x0000002U; 
            var Choice1 = tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._CONDITIONAL, this, default(RObjectType)) : false;
            if (!Choice1)
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ5;
            }
            MλMatched(tokenCursor.c.Value);
            // CONDITIONAL and UNCONDITIONAL both land here, so tk2 holds whichever matched.
            λ0:;
            tk2 = tokenCursor.c.Value;
            // The ARRAY check starts here whether the qualifier matched or was skipped.
            λ1: 
            tokenCursor.c.Save(); 
            if (!tokenCursor.c.MoveNext()) 
            {
                Memo |= 0x00000001U; 
                goto λ2;
            }
            // Snapshots tk3, which is null at this point, so that a failed ARRAY can restore it.
            Memo &= ~0x0000001U; tk = tk3; 
            if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType)) : false))
            {
                MλFailed(tokenCursor.c.Value); 
                goto Λ3;
            }
            MλMatched(tokenCursor.c.Value);
            tk3 = tokenCursor.c.Value;
            goto λ2;
            // When ARRAY fails, the cursor returns to the position saved before the test and tk3
            // is restored. The rule still succeeds, since ARRAY is optional.
            Λ3: if ((Memo & 0x00000001U) == 0x0) { tokenCursor.c.Restore(); Memo |= 0x00000001U; tk3 = tk; goto λ2; }
            tokenCursor.c.Rollback();
            if ((Memo & 0x00000004U) != 0x0) { tokenCursor.c.Rollback(); goto Λ4; }
            tokenCursor.c.Restore();
            // UNCONDITIONAL is tested once, against the same token where CONDITIONAL failed.
            Λ5: if ((Memo & 0x00000002U) == 0x0) { Memo |= 0x00000002U; if (tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._UNCONDITIONAL, this, default(RObjectType)) : false) { MλMatched(tokenCursor.c.Value); goto λ0; } else { MλFailed(tokenCursor.c.Value); } }; 
            // Neither qualifier matched: restore to just after WITH, set tk2 back from its
            // snapshot, and run the ARRAY check on that same token. Bit 2 stops this step from
            // repeating.
            if ((Memo & 0x00000004U) == 0x0) { Memo |= 0x00000004U; tokenCursor.c.Restore(); tk2 = tk0; goto λ1; }
            tokenCursor.c.Rollback();
            // Failure exit: reset to the recorded root index and return default.
            Λ4: tokenCursor.c.Reset(Memo_ss);
            goto λ5;
            λ2: tokenCursor.c.SyncParent();
            return this.CreateWithConditionalUnconditionalArray(tk1, tk2, tk3);
            λ5: return default;  
        }

        /// <summary>
        /// Matches WITHOUT followed by an optional ARRAY. "WITHOUT ARRAY" gives tk = WITHOUT and
        /// tk11 = ARRAY. "WITHOUT WRAPPER" succeeds with tk11 null, and the cursor is restored so
        /// WRAPPER stays for the caller.
        /// </summary>
        protected virtual SqlWithoutArray WithoutArray(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            uint Memo = 0x0;  /* 1 bit */
            int Memo_ss = 0;
            Token tk = null;
            Token tk11 = null;
            Token tk0 = tk11;
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                if (!tokenCursor.c.MoveNext()) goto Λ0;
                if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._WITHOUT, this, default(RObjectType)) : false))
                {
                    MλFailed(tokenCursor.c.Value); 
                    goto Λ0;
                }
                MλMatched(tokenCursor.c.Value);
                tk = tokenCursor.c.Value;
                // Save comes before the optional ARRAY; if no token follows WITHOUT, the rule
                // succeeds right away.
                tokenCursor.c.Save(); 
                if (!tokenCursor.c.MoveNext()) 
                {
                    Memo |= 0x00000001U; 
                    goto λ0;
                }
                Memo &= ~0x0000001U; tk0 = tk11; 
                var Choice0 = tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType)) : false;
                if (!Choice0)
                {
                    MλFailed(tokenCursor.c.Value); 
                    goto Λ1;
                }
                MλMatched(tokenCursor.c.Value);
                tk11 = tokenCursor.c.Value;
                goto λ0;
            }
            // When ARRAY fails, the first time through restores the cursor, sets tk11 back from
            // its snapshot and succeeds without ARRAY. Bit 0 limits this fallback to one use.
            Λ1: if ((Memo & 0x00000001U) == 0x0) { Memo |= 0x00000001U; tokenCursor.c.Restore(); tk11 = tk0; goto λ0; } tokenCursor.c.Rollback();
            // Reached when the fragment is empty or its first token is not WITHOUT: reset to the
            // root index and return default.
            Λ0: tokenCursor.c.Reset(Memo_ss);
            goto λ2;
            λ0: tokenCursor.c.SyncParent();
            return this.CreateWithoutArray(tk, tk11);
            λ2: ;
            return default;  
        }

        /// <summary>
        /// Matches "&lt;name&gt; FOR ORDINALITY". For "seq FOR ORDINALITY", y is the result of
        /// Name, tk1 is FOR and tk2 is ORDINALITY. The name is parsed in a child fragment. Any
        /// failure, including a missing keyword, resets to the recorded root index and returns
        /// default.
        /// </summary>
        protected virtual SqlJsonTableOrdinalityColumnDefinition JSONTableOrdinalityColumnDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> tokenCursor = default(CursorForFragment<Token>);
            int Memo_ss = default;
            SqlName x = default;
            SqlName y = default;
            Token tk1 = null;
            Token tk2 = null;
            if (s.MλAlloc(ref tokenCursor))
            {
                Memo_ss = tokenCursor.c.RootIndex;
                tokenCursor.c.Save();
                x = Name(tokenCursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(x))
                {
                    tokenCursor.c.Rollback();
                }
                else
                {
                    tokenCursor.c.Sync(); tokenCursor.c.Commit();
                    y = x;
                    if (tokenCursor.c.MoveNext())
                    {
                        if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)) : false))
                        {
                            MλFailed(tokenCursor.c.Value);
                        }
                        else
                        {
                            MλMatched(tokenCursor.c.Value);
                            tk1 = tokenCursor.c.Value;
                            if (tokenCursor.c.MoveNext())
                            {
                                if (!(tokenCursor.c.Value != null ? tokenCursor.c.Value.MλMatch<RObjectType>(Tokens._ORDINALITY, this, default(RObjectType)) : false))
                                {
                                    MλFailed(tokenCursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(tokenCursor.c.Value);
                                    tk2 = tokenCursor.c.Value;
                                    goto Λ0;
                                }
                            }
                        }
                    };
                }
            }
            tokenCursor.c.Reset(Memo_ss);    goto λ1;
            Λ0: tokenCursor.c.SyncParent();
            return this.CreateJsonTableOrdinalityColumnDefinition(y, tk1, tk2);
            λ1:  return default;  
        }
    }
}
