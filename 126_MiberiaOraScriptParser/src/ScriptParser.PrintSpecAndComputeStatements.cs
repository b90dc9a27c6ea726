/*
 * Parses the print-spec options and the WHENEVER, CHANGE and COMPUTE script commands by
 * hand-written backtracking over a token cursor. Each method allocates a cursor from its fragment,
 * remembers the root index and brackets every tentative step with Save. A failed step ends in
 * Rollback, and a successful one in Sync followed by Commit. Sub-rules receive child fragments
 * through CreateFragment, and a successful rule calls SyncParent before building its AST node
 * through a Create method. Keyword rules use a bitmask `m` to record which alternative tokens have
 * been tried, so that a jump back into the rule resumes with the untried alternatives.
 */
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Miberia.Ora.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Ora.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Token = Zenletia.Parsers.Coco.Token;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Common.Tools.Parser;


namespace Miberia.Ora.Script.Parser
{
    public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
    {
        #region Parameter statements

        /// <summary>
        /// Tries two alternatives in order. The first is a plain keyword followed by zero or more
        /// literals. The second is a precision keyword followed by one required literal and then
        /// zero or more further literals. For example, BOLD followed by two literals yields (BOLD,
        /// null, [lit, lit]). COL followed by one literal fails the first alternative and yields
        /// (COL, lit, null). Returns null when neither alternative matches.
        /// </summary>
        protected virtual OrasPrintSpecFormatOption PrintSpecOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            
            // The first alternative succeeds as soon as its keyword matches, because the literal
            // list after it may be empty.
            if(s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var r_39_40 = PrintSpecKeyword(c.c.CreateFragment());
                if(FailOps.MλIsFail(r_39_40))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var f_36_40 = r_39_40;
                    // The list starts as null and is passed by ref to AddBinding, so it remains
                    // null when no literal follows the keyword.
                    IList<OrasLiteralExpr> s__1 = null;
                    // `_end_1` records the list length after the last committed literal, and
                    // SetLength later trims the list to that length.
                    var _end_1 = s__1?.Count ?? 0;
                    while(true)
                    {
                        // Each loop pass saves the position, so a failed literal attempt rolls
                        // back only its own tokens and then ends the loop.
                        c.c.Save();
                        var r_41_42= LiteralExpr(c.c.CreateFragment());
                        if(FailOps.MλIsFail(r_41_42))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        RuntimeOps.AddBinding(ref s__1, r_41_42);
                        _end_1 = s__1?.Count ?? 0;
                    }
                    RuntimeOps.SetLength(s__1, _end_1);
                    c.c.SyncParent();
                    return CreatePrintSpecOption(f_36_40, null, s__1);
                }
            }

            // Returns the cursor to the start of the fragment, so that the second alternative
            // reads the same tokens the first one rejected.
            c.c.Reset(root);
            if(s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var r_42_50 = PrintSpecPrecisionKeyword(c.c.CreateFragment());
                if(FailOps.MλIsFail(r_42_50))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var f_36_50 = r_42_50;
                    c.c.Save();
                    // In this alternative the first literal is mandatory and becomes the separate
                    // middle argument, while any further literals go into the list.
                    var r_42_52 = LiteralExpr(c.c.CreateFragment());
                    if(FailOps.MλIsFail(r_42_52))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var f_38_50 = r_42_52;
                        IList<OrasLiteralExpr> s__1 = null;
                        var _end_1 = s__1?.Count ?? 0;
                        while(true)
                        {
                            c.c.Save();
                            var r_43_42= LiteralExpr(c.c.CreateFragment());
                            if(FailOps.MλIsFail(r_43_42))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            RuntimeOps.AddBinding(ref s__1, r_43_42);
                            _end_1 = s__1?.Count ?? 0;
                        }
                        RuntimeOps.SetLength(s__1, _end_1);
                        c.c.SyncParent();
                        return CreatePrintSpecOption(f_36_50, f_38_50, s__1);
                    }
                }
            }
            // Reached when both alternatives fail; resets to the root so the caller sees no tokens
            // consumed.
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches exactly one token from the set BOLD, CE, CENTER, LE, LEFT, R or RIGHT, tried in
        /// that order. Each rejected candidate is reported through MλFailed. Returns null if the
        /// fragment is empty or no candidate matches.
        /// </summary>
        protected virtual OrasPrintSpecKeyword PrintSpecKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = default;
            int root = 0;
            Token f_2540 = null;
            
            if(!s.MλAlloc(ref c))
            {
                goto RESTART;
            }

            root = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                goto FAIL;
            }
            
            c.c.Save();
            // Clears the "tried" bits for the guarded alternatives before the first attempt, so
            // that each of them gets one try.
            m &= ~(1u << 0);
            m &= ~(1u << 4);
            m &= ~(1u << 1);
            m &= ~(1u << 2);
            m &= ~(1u << 3);
            m &= ~(1u << 5);
            // BOLD is the entry attempt and has no bit. Re-entry through RESTART skips it and
            // starts at the guarded alternatives.
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._BOLD, this) : false))
            {
                this.MλMatched(c.c.Value);
                goto OK;
            }
            this.MλFailed(c.c.Value);
            // Each guarded alternative first sets its bit and then tests the token. A later jump
            // back to this label therefore skips every alternative that was already tried.
            qm_0:
            if((m & (1 << 0)) == 0)
            {
                m |= (1 << 0);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._CE, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 1)) == 0)
            {
                m |= (1 << 1);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._CENTER, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 2)) == 0)
            {
                m |= (1 << 2);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._LE, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 3)) == 0)
            {
                m |= (1 << 3);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._LEFT, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 4)) == 0)
            {
                m |= (1 << 4);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._R, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 5)) == 0)
            {
                m |= (1 << 5);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._RIGHT, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            
            // No candidate matched; undoes the Save taken before the first attempt and falls
            // through to reset to the root.
            c.c.Rollback();
            FAIL:
            c.c.Reset(root);
            goto END;

            // Taken when MλAlloc fails. The cursor is restored and the guarded alternatives are
            // tried against the restored token.
            RESTART:
            c.c.Restore();
            goto qm_0;

            // The matched keyword is the current cursor value, which is captured before the parent
            // is synced.
            OK:
            f_2540 = c.c.Value;
            c.c.SyncParent();
            return CreatePrintSpecKeyword(f_2540);
            END:
            return null;
        }

        /// <summary>
        /// Matches one token from the set COL, FORMAT, S, SKIP or TAB in that order, with the same
        /// bitmask resume scheme as PrintSpecKeyword. The guarded alternatives use bits 0, 6, 7 and
        /// 8 instead of consecutive bits.
        /// </summary>
        protected virtual OrasPrintSpecKeyword PrintSpecPrecisionKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = default;
            int root = 0;
            Token f_2550 = null;
            
            if(!s.MλAlloc(ref c))
            {
                goto RESTART;
            }

            root = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                goto FAIL;
            }
            
            c.c.Save();
            // Only the bits of the guarded alternatives are cleared; COL is the unguarded entry
            // attempt.
            m &= ~(1u << 8);
            m &= ~(1u << 0);
            m &= ~(1u << 7);
            m &= ~(1u << 6);
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._COL, this) : false))
            {
                this.MλMatched(c.c.Value);
                goto OK;
            }
            this.MλFailed(c.c.Value);
            qp_0:
            if((m & (1 << 0)) == 0)
            {
                m |= (1 << 0);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._FORMAT, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 6)) == 0)
            {
                m |= (1 << 6);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._S, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 7)) == 0)
            {
                m |= (1 << 7);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._SKIP, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            if((m & (1 << 8)) == 0)
            {
                m |= (1 << 8);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._TAB, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            
            c.c.Rollback();
            FAIL:
            c.c.Reset(root);
            goto END;

            RESTART:
            c.c.Restore();
            goto qp_0;

            OK:
            f_2550 = c.c.Value;
            c.c.SyncParent();
            return CreatePrintSpecKeyword(f_2550);
            END:
            return null;
        }

        /// <summary>
        /// Parses WHENEVER, then SQLERROR or OSERROR, then an optional exit clause and an optional
        /// continue clause. The command is accepted only when exactly one of the two clauses is
        /// present. The parser searches the choices in order: SQLERROR before OSERROR, the clause
        /// parsed before the clause omitted. It uses bit 2 for OSERROR, bit 1 for omitting the exit
        /// clause and bit 0 for omitting the continue clause.
        /// </summary>
        protected IOrasScriptTopLevelCommand WheneverErrorStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = default;
            int root = 0;
            int l = 0;
            Token f_2557 = null;
            Token f_2558 = null;
            OrasExitClause f_2559 = null;
            OrasExitClause ol = null;
            Slice<Token> f_2563 = default;
            OrasContinueClause f_2560 = null;
            OrasContinueClause oc = null;
            // `bc` and `br` hold each clause's value from before an attempt, and are restored when
            // the search backtracks to the "clause omitted" choice.
            OrasContinueClause bc = oc;
            OrasExitClause br = ol;
            if(!s.MλAlloc(ref c))
            {
                goto FAIL_CONTINUE;
            }

            root = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                goto FAIL;
            }
            
            // WHENEVER is mandatory and has no alternative, so a mismatch fails the whole rule at
            // once.
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._WHENEVER, this) : false))
            {
                this.MλMatched(c.c.Value);
                f_2557 = c.c.Value;
                goto B;
            }
            this.MλFailed(c.c.Value);
            goto FAIL;
            
            B:
            if(!c.c.MoveNext())
            {
                goto FAIL;
            }
            
            // Clears the OSERROR bit for the first visit, so that the error keyword can still fall
            // back to OSERROR if SQLERROR or everything after it fails.
            c.c.Save();
            m &= ~(1u << 2);
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._SQLERROR, this) : false))
            {
                this.MλMatched(c.c.Value);
                goto OK;
            }
            this.MλFailed(c.c.Value);
            goto FAIL_2;
            
            // Entered after SQLERROR or OSERROR matches. The bit for omitting the exit clause is
            // cleared here, so each error keyword gets its own pair of exit choices.
            OK:
            f_2558 = c.c.Value;
            c.c.Save();
            m &= ~(1u << 1);
            br = ol;
            c.c.Save();
            // First choice: parse an exit clause. On failure the search jumps to FAIL_3, which
            // retries with the exit clause omitted.
            f_2559 = ExitClause(c.c.CreateFragment());
            if(FailOps.MλIsFail(f_2559))
            {
                c.c.Rollback();
                goto FAIL_3;
            }
            c.c.Sync();
            c.c.Commit();
            ol = f_2559;
            
            // Entered after each exit choice. Clearing bit 0 lets the continue clause be both
            // parsed and omitted again for that exit choice.
            EXIT_DONE:
            l = c.c.RootIndex + 1;
            c.c.Save();
            m &= ~(1u << 0);
            bc = oc;
            c.c.Save();
            f_2560 = ContinueClause(c.c.CreateFragment());
            if(FailOps.MλIsFail(f_2560))
            {
                c.c.Rollback();
                goto FAIL_CONTINUE;
            }
            c.c.Sync();
            c.c.Commit();
            oc = f_2560;
            
            // Acceptance test: exactly one clause must be present. For example, WHENEVER SQLERROR
            // EXIT has an exit clause, the continue clause fails, the continue clause is omitted,
            // and the statement is accepted. If both clauses parse, the test fails and the search
            // moves on to omitting one of them.
            CONTINUE_DONE:
            c.c.CreateSlice(l, ref f_2563);
            if((ol is not null && oc is null) || (oc is not null && ol is null))
            {
                c.c.SyncParent();
                return CreateWheneverError(f_2557, f_2558, ol, oc);
            }
            
            // Backtracks the continue clause. The first time, the clause is restored to its prior
            // value and the acceptance test is repeated; the second time, control falls to the
            // exit-clause level.
            FAIL_CONTINUE:
            if((m & (1 << 0)) == 0)
            {
                m |= (1 << 0);
                c.c.Restore();
                oc = bc;
                goto CONTINUE_DONE;
            }
            c.c.Rollback();
            
            // Backtracks the exit clause. The clause is restored and execution resumes at
            // EXIT_DONE with the clause absent, which then retries both continue choices.
            FAIL_3:
            if((m & (1 << 1)) == 0)
            {
                m |= (1 << 1);
                c.c.Restore();
                ol = br;
                goto EXIT_DONE;
            }
            c.c.Rollback();
            c.c.Restore();
            
            // Last level: try OSERROR in place of SQLERROR, then rerun the whole clause search
            // from OK. If OSERROR is already tried or fails, the rule fails.
            FAIL_2:
            if((m & (1 << 2)) == 0)
            {
                m |= (1 << 2);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._OSERROR, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            
            c.c.Rollback();
            // Resets to the root so that a failed WHENEVER consumes no tokens.
            FAIL:
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses CHANGE, or its short form C, followed by a single text argument token, and builds
        /// the node from both tokens. If CHANGE matches but no text argument follows, control falls
        /// through to try C against the restored token. Returns null otherwise.
        /// </summary>
        protected IOrasScriptTopLevelCommand ChangeStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = default;
            int root = 0;
            Token f_2569 = null;
            Token f_2570 = null;
            
            if(!s.MλAlloc(ref c))
            {
                goto RESTART;
            }

            root = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                goto FAIL_1;
            }
            
            c.c.Save();
            m &= ~(1u << 0);
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._CHANGE, this) : false))
            {
                this.MλMatched(c.c.Value);
                goto OK;
            }
            this.MλFailed(c.c.Value);
            goto FAIL;
            
            OK:
            f_2569 = c.c.Value;
            // A missing next token or a token that is not a text argument does not return; control
            // falls into RESTART and the remaining keyword alternative.
            if(c.c.MoveNext())
            {
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._TEXTARGUMENT, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    f_2570 = c.c.Value;
                    c.c.SyncParent();
                    return CreateChange(f_2569, f_2570);
                }
                this.MλFailed(c.c.Value);
            }
            
            RESTART:
            c.c.Restore();
            
            // Bit 0 makes the C alternative run at most once. A second failure after C falls
            // through to rollback and reset.
            FAIL:
            if((m & (1 << 0)) == 0)
            {
                m |= (1 << 0);
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._C, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            
            c.c.Rollback();
            FAIL_1:
            c.c.Reset(root);
            goto END;
            
            END:
            return null;
        }

        /// <summary>
        /// Parses COMPUTE or its short form COMP, then repeatedly calls CreateComputeOption until
        /// it fails. Once the keyword matches the statement succeeds, even with no options. The
        /// option passed to CreateCompute is the last one parsed, or null if none parsed.
        /// </summary>
        protected IOrasScriptTopLevelCommand ComputeStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m = default;
            int root = 0;
            Token f_2573 = null;
            OrasComputeOption f_2574 = null;
            OrasComputeOption s__1 = null;
            OrasComputeOption se = s__1;
            
            if(!s.MλAlloc(ref c))
            {
                goto RESTART;
            }

            root = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                goto FAIL_1;
            }
            
            c.c.Save();
            m &= ~(1u << 0);
            if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._COMPUTE, this) : false))
            {
                this.MλMatched(c.c.Value);
                goto OK;
            }
            this.MλFailed(c.c.Value);
            goto FAIL;
            
            OK:
            f_2573 = c.c.Value;
            se = s__1;
            // Each successful option overwrites `s__1`, so only the most recent option survives
            // the loop.
            while(true)
            {
                c.c.Save();
                var r_52_52= CreateComputeOption(c.c.CreateFragment());
                if(FailOps.MλIsFail(r_52_52))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                s__1= r_52_52;
                se= r_52_52;
            }
            f_2574 = s__1;
            c.c.SyncParent();
            return CreateCompute(f_2573, f_2574);
            
            FAIL:
            if((m & (1 << 0)) == 0)
            {
                m |= (1 << 0);
                // Fallback keyword, tried once through the bit-0 guard when COMPUTE does not
                // match.
                if((c.c.Value is not null ? c.c.Value.MλMatch(Tokens._COMP, this) : false))
                {
                    this.MλMatched(c.c.Value);
                    goto OK;
                }
                this.MλFailed(c.c.Value);
            }
            
            
            c.c.Rollback();
            FAIL_1:
            c.c.Reset(root);
            goto END;

            RESTART:
            c.c.Restore();
            goto FAIL;
            
            END:
            return null;
        }

        /// <summary>
        /// Collects one or more compute function options followed by an OF option and then an ON
        /// option. After each function option it tries OF and then ON. If either fails, those
        /// tokens are rolled back and one more function option is parsed. For example, with
        /// function, function, OF, ON, the first OF attempt sees the second function and fails. The
        /// second function is then parsed, OF and ON succeed, and the result holds a list of two.
        /// </summary>
        protected OrasComputeOption CreateComputeOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            IList<OrasComputeFunctionOption> s__0 = null;
            // The list starts null, so `end_0` is 0 and the final SetLength trims the list back to
            // empty when the rule fails.
            var end_0 = 0;
            
            if(s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                end_0 = s__0?.Count ?? 0;
            }
            else
            {
                c.c.Rollback();
            }
            // The loop ends only through a failed function option, which means no OF and ON pair
            // was found, or through the successful return.
            while(true)
            {
                c.c.Save();
                var r_54_27= CreateComputeFunctionOption(c.c.CreateFragment());
                if(FailOps.MλIsFail(r_54_27))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // The function option is kept in the list across iterations, because a failed
                // OF/ON attempt rolls back only the tokens that follow it.
                RuntimeOps.AddBinding(ref s__0, r_54_27);
                // The outer Save marks the position right after the function option. The inner
                // Save covers only the OF attempt.
                c.c.Save();
                c.c.Save();
                var r_16_29 = CreateComputeOfOption(c.c.CreateFragment());
                if(FailOps.MλIsFail(r_16_29))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var ofOption = r_16_29;
                    c.c.Save();
                    // ON is attempted only after OF has committed; a failed ON rolls back just its
                    // own attempt here.
                    var r_54_58 = CreateComputeOnOption(c.c.CreateFragment());
                    if(FailOps.MλIsFail(r_54_58))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var onOption = r_54_58;
                        c.c.SyncParent();
                        return CreateComputeOption(s__0, ofOption, onOption);
                    }
                }
                // Pops the outer Save. This undoes an OF that was consumed before ON failed, so
                // the next function option is read from right after the previous one.
                c.c.Rollback();
            }
            // Reached only when no OF and ON pair follows the function options; trims the list and
            // resets the cursor to the root before returning null.
            RuntimeOps.SetLength(s__0, end_0);
            c.c.Reset(root);
            return null;
        }
        #endregion
    }
}
