/*
 * Parses three script commands from token fragments: a clear option, a COLUMN command and an EXIT
 * or QUIT clause. Each rule opens a cursor on its fragment, tries keyword alternatives in a fixed
 * order and calls sub-rules on child fragments, keeping a sub-result only when FailOps.MλIsFail
 * rejects it as a failure. A bit mask records which alternatives or optional skips have been
 * tried, so a retry label never repeats one. On success the cursor is synced to its parent and a
 * Create* factory builds the node. On failure the cursor is reset to its root index and the rule
 * returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Script.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Collections;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Script.Ast;
    using SnowFlake.Common.Script.Ast;

    public partial class ScriptParser
    {
        /// <summary>
        /// Accepts exactly one token and returns CreateClearOption for it, or null when the token
        /// is none of the thirteen keywords. BRE is tested first. The other twelve keywords are
        /// tested in the order written, from BREAKS to TIMING.
        /// </summary>
        protected virtual OrasClearOption ClearOption(in Fragment<Token> s)
        {
            // λ is the cursor over the fragment. _ind_ keeps the cursor's root index so that every
            // failure path can reset the cursor to it.
            var λ = default(CursorForFragment<Token>);
            int _ind_ = 0;
            Token option = default(Token);
            uint start_retry_1_index = 0u;

            // MλAlloc binds λ to the fragment s. Every rule in this file starts this way.
            if (!s.MλAlloc(ref λ))
            {
                goto failure_located;
            }
            _ind_ = λ.c.RootIndex;
            // An empty fragment cannot hold an option, so the rule fails at once.
            if (!λ.c.MoveNext())
            {
                goto located_failure;
            }

            // Saves the position of the candidate token. The final Rollback in the alternative
            // chain is paired with this save.
            λ.c.Save();

            // Each alternative after BRE owns one bit, from 1 for BREAKS to 2048 for TIMING. These
            // lines start every alternative as untried.
            start_retry_1_index &= ~1u;
            start_retry_1_index &= ~2u;
            start_retry_1_index &= ~4u;
            start_retry_1_index &= ~8u;
            start_retry_1_index &= ~16u;
            start_retry_1_index &= ~32u;
            start_retry_1_index &= ~64u;
            start_retry_1_index &= ~128u;
            start_retry_1_index &= ~256u;
            start_retry_1_index &= ~512u;
            start_retry_1_index &= ~1024u;
            start_retry_1_index &= ~2048u;

            // The first alternative needs no bit because it is tried directly, before the retry
            // chain. For example, a BUFFER token fails here, then fails BREAKS and BUFF, and
            // matches at the bit 4 test.
            if (!(λ.c.Value is Token _V_ && _V_.MλMatch(Tokens._BRE, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto located_retry_1;
            }
            MλMatched(λ.c.Value);

        // Every successful alternative jumps here, so option always holds the matched token,
        // whichever keyword it was.
        located_0:
            option = λ.c.Value;
            goto located;

        // Each block sets its bit before it tests the token. Re-entering this label therefore
        // skips alternatives that were already tried.
        located_retry_1:
            if ((start_retry_1_index & 1) == 0)
            {
                start_retry_1_index |= 1;
                if (λ.c.Value is Token _V_1_ && _V_1_.MλMatch(Tokens._BREAKS, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 2) == 0)
            {
                start_retry_1_index |= 2;
                if (λ.c.Value is Token _V_2_ && _V_2_.MλMatch(Tokens._BUFF, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 4) == 0)
            {
                start_retry_1_index |= 4;
                if (λ.c.Value is Token _V_3_ && _V_3_.MλMatch(Tokens._BUFFER, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 8) == 0)
            {
                start_retry_1_index |= 8;
                if (λ.c.Value is Token _V_4_ && _V_4_.MλMatch(Tokens._COL, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 16) == 0)
            {
                start_retry_1_index |= 16;
                if (λ.c.Value is Token _V_41_ && _V_41_.MλMatch(Tokens._COLUMNS, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 32) == 0)
            {
                start_retry_1_index |= 32;
                if (λ.c.Value is Token _V_5_ && _V_5_.MλMatch(Tokens._COMP, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 64) == 0)
            {
                start_retry_1_index |= 64;
                if (λ.c.Value is Token _V_6_ && _V_6_.MλMatch(Tokens._COMPUTES, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 128) == 0)
            {
                start_retry_1_index |= 128;
                if (λ.c.Value is Token _V_61_ && _V_61_.MλMatch(Tokens._SCR, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 256) == 0)
            {
                start_retry_1_index |= 256;
                if (λ.c.Value is Token _V_62_ && _V_62_.MλMatch(Tokens._SCREEN, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 512) == 0)
            {
                start_retry_1_index |= 512;
                if (λ.c.Value is Token _V_7_ && _V_7_.MλMatch(Tokens._SQL, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 1024) == 0)
            {
                start_retry_1_index |= 1024;
                if (λ.c.Value is Token _V_8_ && _V_8_.MλMatch(Tokens._TIMI, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 2048) == 0)
            {
                start_retry_1_index |= 2048;
                if (λ.c.Value is Token _V_9_ && _V_9_.MλMatch(Tokens._TIMING, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            // No keyword matched: the saved position is dropped and the cursor goes back to its
            // root before null is returned.
            λ.c.Rollback();
        located_failure:
            λ.c.Reset(_ind_);
            goto failure;
        failure_located:
            λ.c.Restore();
            goto located_retry_1;

        // SyncParent passes the consumed position back to the caller's cursor, so the caller
        // continues after the option token.
        located:
            λ.c.SyncParent();
            return CreateClearOption(option);
        failure:
            return null;
        }

        /// <summary>
        /// Parses COLUMN or COL, then a required literal, then one or more column options. It
        /// returns CreateColumn(keyword token, literal, option list), or null if any required part
        /// is missing. Bit 2 marks that the COL alternative has been tried. Bit 1 records that at
        /// least one option was parsed.
        /// </summary>
        protected IOrasScriptTopLevelCommand ColumnStatement(in Fragment<Token> s)
        {
            var λ = default(CursorForFragment<Token>);
            int _ind_ = 0;
            Token _COLUMN = default(Token);
            OrasLiteralExpr size_clause = default(OrasLiteralExpr);
            OrasColumnOption option1 = default(OrasColumnOption);
            // _arr_opt stays null until the first option is bound. _arr_Length tracks its count
            // after each addition.
            System.Collections.Generic.IList<OrasColumnOption> _arr_opt = default(System.Collections.Generic.IList<OrasColumnOption>);
            int _arr_Length = 0;
            uint start_retry_1_index = 0u;

            if (!s.MλAlloc(ref λ))
            {
                goto failure_located;
            }
            _ind_ = λ.c.RootIndex;
            if (!λ.c.MoveNext())
            {
                goto located_failure;
            }

            λ.c.Save();

            start_retry_1_index &= ~2u;

            // COLUMN is tried first. If it fails, control jumps to the retry, which tests COL on
            // the same token.
            if (!(λ.c.Value is Token _V_ && _V_.MλMatch(Tokens._COLUMN, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto located_retry_1;
            }
            MλMatched(λ.c.Value);

        // Both keyword spellings continue from here, so _COLUMN holds whichever token matched.
        located_0:
            _COLUMN = λ.c.Value;

            λ.c.Save();
            // The literal is parsed on a child fragment that starts at the cursor. Sync then moves
            // the cursor past it only on success.
            Fragment<Token> s1 = λ.c.CreateFragment();
            var λ1 = LiteralExpr(s1);
            // With no literal, the rule falls out of this if/else to the retry path. If COL was
            // already tried, the whole statement fails, so the literal is mandatory.
            if (FailOps.MλIsFail(λ1))
            {
                λ.c.Rollback();
            }
            else
            {
                λ.c.Sync();
                λ.c.Commit();
                size_clause = λ1;
                // Clearing bit 1 before the loop means the check after the loop sees only options
                // parsed in this pass.
                start_retry_1_index &= ~1u;

                // Before the first option _arr_opt is null, so the length starts at 0.
                _arr_Length = _arr_opt == null ? 0 : _arr_opt.Count;
            // Greedy loop: it keeps parsing ColumnOption on fresh child fragments until one fails.
            // A failed attempt is rolled back, so it consumes nothing.
            located_0_loop:

                λ.c.Save();
                Fragment<Token> s2 = λ.c.CreateFragment();
                var λ2 = ColumnOption(s2);
                if (FailOps.MλIsFail(λ2))
                {
                    λ.c.Rollback();
                    goto located_0_loop_ended;
                }
                λ.c.Sync();
                λ.c.Commit();
                // AddBinding appends the option to _arr_opt and creates the list on the first
                // call. option1 keeps the most recent option.
                MatcherOps.AddBinding(ref _arr_opt, option1 = λ2);
                start_retry_1_index |= 1;

                _arr_Length = _arr_opt == null ? 0 : _arr_opt.Count;

                goto located_0_loop;
            // Bit 1 is set only after a successful option. For example, COLUMN followed by a
            // literal and two options reaches here with bit 1 set and _arr_Length 2. A COLUMN with
            // a literal but no option falls through to failure.
            located_0_loop_ended:
                if ((start_retry_1_index & 1) != 0)
                {
                    // Trims the list to the count recorded after the last successful addition.
                    MatcherOps.SetLength(_arr_opt, _arr_Length);
                    goto located;
                }
            }

        failure_located:
            λ.c.Restore();

        // Reached when COLUMN does not match or the later parts fail. COL is tried once. A second
        // arrival finds bit 2 set and goes on to the failure path.
        located_retry_1:
            if ((start_retry_1_index & 2) == 0)
            {
                start_retry_1_index |= 2;
                if (λ.c.Value is Token _V_1_ && _V_1_.MλMatch(Tokens._COL, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            // Both spellings have failed: the saved keyword position is dropped and the cursor is
            // reset to its root before null is returned.
            λ.c.Rollback();

        located_failure:
            λ.c.Reset(_ind_);
            goto failure;

        // _arr_opt is the list built by the loop. It is non-empty on this path because bit 1 was
        // required.
        located:
            λ.c.SyncParent();
            return CreateColumn(_COLUMN, size_clause, _arr_opt);
        failure:
            return null;
        }

        /// <summary>
        /// Parses EXIT or QUIT in two branches that share one bit mask but use separate bits. The
        /// expression branch handles EXIT followed by anything other than SUCCESS, FAILURE, WARNING
        /// or WHENEVER: an optional SQL expression, then an optional COMMIT or ROLLBACK. The status
        /// branch, from status_start, parses the keyword again from the start of the fragment, then
        /// an optional status keyword and an optional COMMIT or ROLLBACK. Both branches return
        /// CreateExitClause(keyword, argument, commit token).
        /// </summary>
        protected OrasExitClause ExitClause(in Fragment<Token> s)
        {
            var λ = default(CursorForFragment<Token>);
            int _ind_ = 0;
            Token exit_clause = default(Token);
            Token sub_keyword = default(Token);
            OrasExitClauseArgument exit_expression = default(OrasExitClauseArgument);
            // The *1 variables are backups taken before an optional part is attempted. When that
            // part is skipped, its variable is reset from the backup.
            OrasExitClauseArgument exit_expression1 = exit_expression;
            Token _commit = default(Token);
            Token _commit1 = _commit;
            Token exit_clause1 = default(Token);
            OrasExitClauseArgument exit_status = default(OrasExitClauseArgument);
            OrasExitClauseArgument exit_status1 = exit_status;
            Token status_commit = default(Token);
            Token status_commit1 = status_commit;
            // Expression branch bits: 128 QUIT tried, 8/16/32 status words tested, 4 expression
            // skipped, 2 commit skipped or input ended, 1 ROLLBACK tried. Status branch bits: 2048
            // QUIT tried, 1024 status skipped, 512 commit skipped or input ended, 256 ROLLBACK
            // tried.
            uint start_retry_1_index = 0u;

            if (!s.MλAlloc(ref λ))
            {
                goto failure_located;
            }
            _ind_ = λ.c.RootIndex;
            if (!λ.c.MoveNext())
            {
                goto located_failure;
            }

            λ.c.Save();

            start_retry_1_index &= ~128u;

            // EXIT is tried first and QUIT is the retry. Both continue at located_0.
            if (!(λ.c.Value is Token _V_ && _V_.MλMatch(Tokens._EXIT, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto located_retry_1;
            }
            MλMatched(λ.c.Value);

        located_0:
            exit_clause = λ.c.Value;
            // Peeks at the token after the keyword. If there is no such token, control drops to
            // located_1 and the status branch handles the bare keyword.
            if (MatcherOps.GetRelativeItem(ref λ.c, 1, ref sub_keyword))
            {
                start_retry_1_index &= ~64u;
                start_retry_1_index &= ~32u;
                start_retry_1_index &= ~16u;
                start_retry_1_index &= ~8u;

                // SUCCESS, FAILURE, WARNING or WHENEVER after the keyword sends the parse to the
                // status branch. Any other token lets the expression branch try to read it as a
                // SQL expression.
                if (!(sub_keyword is Token _V_1_ && _V_1_.MλMatch(Tokens._SUCCESS, this, default(RObjectType))))
                {
                    MλFailed(sub_keyword);
                    goto located_retry_2;
                }
                MλMatched(sub_keyword);
            }

        // Leaves the expression branch. After the QUIT retry, the cursor is rolled back and reset
        // to its root, then the status branch starts.
        located_1:
            λ.c.Restore();

        located_retry_1:
            if ((start_retry_1_index & 128) == 0)
            {
                start_retry_1_index |= 128;

                if (λ.c.Value is Token _V_2_ && _V_2_.MλMatch(Tokens._QUIT, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            λ.c.Rollback();

        // The expression branch has failed completely, so the status branch is tried instead of
        // returning null.
        located_failure:
            λ.c.Reset(_ind_);
            goto status_start;

        // The first status word is SUCCESS. These three blocks test the others against the same
        // peeked token, and each match also hands over to the status branch.
        located_retry_2:
            if ((start_retry_1_index & 8) == 0)
            {
                start_retry_1_index |= 8;

                if (sub_keyword is Token _V_3_ && _V_3_.MλMatch(Tokens._FAILURE, this, default(RObjectType)))
                {
                    MλMatched(sub_keyword);
                    goto located_1;
                }
                MλFailed(sub_keyword);
            }
            if ((start_retry_1_index & 16) == 0)
            {
                start_retry_1_index |= 16;

                if (sub_keyword is Token _V_4_ && _V_4_.MλMatch(Tokens._WARNING, this, default(RObjectType)))
                {
                    MλMatched(sub_keyword);
                    goto located_1;
                }
                MλFailed(sub_keyword);
            }
            if ((start_retry_1_index & 32) == 0)
            {
                start_retry_1_index |= 32;

                if (sub_keyword is Token _V_5_ && _V_5_.MλMatch(Tokens._WHENEVER, this, default(RObjectType)))
                {
                    MλMatched(sub_keyword);
                    goto located_1;
                }
                MλFailed(sub_keyword);
            }

            // None of the four status words follows: the expression branch goes on.
            λ.c.Save();
            start_retry_1_index &= ~4u;

            // exit_expression is still unset here, so the backup lets expression_retry restore it
            // to null if the expression has to be dropped.
            exit_expression1 = exit_expression;
            λ.c.Save();
            Fragment<Token> s1 = λ.c.CreateFragment();
            var λ3 = ExitExpressionArgument(s1);
            // A failed expression is rolled back. expression_retry then makes one more attempt
            // with no expression.
            if (FailOps.MλIsFail(λ3))
            {
                λ.c.Rollback();
                goto expression_retry;
            }
            λ.c.Sync();
            λ.c.Commit();
            exit_expression = λ3;

        // Looks one token further for COMMIT or ROLLBACK. If the input ends here, bit 2 is set and
        // the clause is returned with no commit token.
        commit_0:
            λ.c.Save();
            if (!λ.c.MoveNext())
            {
                λ.c.Restore();
                start_retry_1_index |= 2u;
                goto located;
            }
            // A next token exists, so bit 2 is cleared. The omit-commit choice in commit_retry is
            // then still open.
            start_retry_1_index &= ~2u;

            _commit1 = _commit;
            start_retry_1_index &= ~1u;

            if (!(λ.c.Value is Token _V_6_ && _V_6_.MλMatch(Tokens._COMMIT, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto commit_retry;
            }
            MλMatched(λ.c.Value);

        commit_located:
            _commit = λ.c.Value;
            goto located;

        // ROLLBACK is tried once. If the token is neither COMMIT nor ROLLBACK, the next block
        // restores the cursor and returns without consuming it.
        commit_retry:
            if ((start_retry_1_index & 1) == 0)
            {
                start_retry_1_index |= 1;

                if (λ.c.Value is Token _V_7_ && _V_7_.MλMatch(Tokens._ROLLBACK, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto commit_located;
                }
                MλFailed(λ.c.Value);
            }
            // For example, EXIT followed by an expression and an unrelated keyword returns the
            // expression with a null commit token, and the unrelated keyword is left for the
            // caller.
            if ((start_retry_1_index & 2) == 0)
            {
                start_retry_1_index |= 2;
                λ.c.Restore();
                _commit = _commit1;
                goto located;
            }
            λ.c.Rollback();

        // Bit 4 allows the expression to be skipped once. The parse then continues to the commit
        // step from the saved position.
        expression_retry:
            if ((start_retry_1_index & 4) == 0)
            {
                start_retry_1_index |= 4;
                λ.c.Restore();
                exit_expression = exit_expression1;
                goto commit_0;
            }
            // Both the expression and its omission have failed: control falls back to the status
            // branch through located_1.
            λ.c.Rollback();
            goto located_1;

        failure_located:
            if ((start_retry_1_index & 2) == 0)
            {
                λ.c.Restore();
                goto commit_retry;
            }
            λ.c.Rollback();
            goto expression_retry;

        // The expression-branch result. exit_expression or _commit may be null when those optional
        // parts were skipped.
        located:
            λ.c.SyncParent();
            return CreateExitClause(exit_clause, exit_expression, _commit);

        // The status branch allocates the cursor from the same fragment again, so parsing restarts
        // at the fragment's first token.
        status_start:
            if (!s.MλAlloc(ref λ))
            {
                goto status_failure_located;
            }
            _ind_ = λ.c.RootIndex;
            if (!λ.c.MoveNext())
            {
                goto status_located_failure;
            }

            λ.c.Save();

            // Bit 2048 is reserved for the QUIT retry in this branch. It is separate from bit 128
            // because the expression branch may already have set that bit.
            start_retry_1_index &= ~2048u;

            if (!(λ.c.Value is Token _V_8_ && _V_8_.MλMatch(Tokens._EXIT, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto status_located_retry_1;
            }
            MλMatched(λ.c.Value);

        status_located_0:
            exit_clause1 = λ.c.Value;
            // Two saves are made: the outer one is used by status_retry, the inner one by the
            // argument's own Rollback or Commit.
            λ.c.Save();
            start_retry_1_index &= ~1024u;

            exit_status1 = exit_status;
            λ.c.Save();
            Fragment<Token> s2 = λ.c.CreateFragment();
            var λ4 = ExitStatusArgument(s2);
            if (FailOps.MλIsFail(λ4))
            {
                λ.c.Rollback();
                goto status_retry;
            }
            λ.c.Sync();
            λ.c.Commit();
            exit_status = λ4;

        // Same optional COMMIT/ROLLBACK step as in the expression branch, using bits 512 and 256.
        // For example, EXIT SUCCESS COMMIT returns the EXIT token, a status argument and the
        // COMMIT token.
        status_commit_0:
            λ.c.Save();
            if (!λ.c.MoveNext())
            {
                λ.c.Restore();
                start_retry_1_index |= 512u;
                goto status_located;
            }
            start_retry_1_index &= ~512u;

            status_commit1 = status_commit;
            start_retry_1_index &= ~256u;

            if (!(λ.c.Value is Token _V_9_ && _V_9_.MλMatch(Tokens._COMMIT, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto status_commit_retry;
            }
            MλMatched(λ.c.Value);

        status_commit_located:
            status_commit = λ.c.Value;
            goto status_located;

        // If the token is neither COMMIT nor ROLLBACK, the bit 512 block restores the cursor. The
        // clause is then returned with a null status_commit.
        status_commit_retry:
            if ((start_retry_1_index & 256) == 0)
            {
                start_retry_1_index |= 256;

                if (λ.c.Value is Token _V_10_ && _V_10_.MλMatch(Tokens._ROLLBACK, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto status_commit_located;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 512) == 0)
            {
                start_retry_1_index |= 512;
                λ.c.Restore();
                status_commit = status_commit1;
                goto status_located;
            }
            λ.c.Rollback();

        // Bit 1024 allows the status word to be skipped once. ExitStatusArgument accepts only
        // SUCCESS, FAILURE or WARNING, so after EXIT WHENEVER the status argument is skipped and
        // the commit step inspects WHENEVER.
        status_retry:
            if ((start_retry_1_index & 1024) == 0)
            {
                start_retry_1_index |= 1024;
                λ.c.Restore();
                exit_status = exit_status1;
                goto status_commit_0;
            }
            λ.c.Rollback();
            λ.c.Restore();

        // QUIT is retried once in this branch. If that also fails, the cursor is reset and the
        // method returns null.
        status_located_retry_1:
            if ((start_retry_1_index & 2048) == 0)
            {
                start_retry_1_index |= 2048;

                if (λ.c.Value is Token _V_11_ && _V_11_.MλMatch(Tokens._QUIT, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto status_located_0;
                }
                MλFailed(λ.c.Value);
            }
            λ.c.Rollback();

        status_located_failure:
            λ.c.Reset(_ind_);
            goto failure;

        // Chooses between the commit retry and the status retry according to bit 512.
        status_failure_located:
            if ((start_retry_1_index & 512) == 0)
            {
                λ.c.Restore();
                goto status_commit_retry;
            }
            λ.c.Rollback();
            goto status_retry;

        // The status-branch result. exit_status or status_commit may be null when those optional
        // parts were skipped.
        status_located:
            λ.c.SyncParent();
            return CreateExitClause(exit_clause1, exit_status, status_commit);
        failure:
            return null;
        }

        /// <summary>
        /// Matches a single SUCCESS, FAILURE or WARNING token, tried in that order. It wraps the
        /// token as an exit argument with no expression, or returns null.
        /// </summary>
        protected OrasExitClauseArgument ExitStatusArgument(in Fragment<Token> s)
        {
            var λ = default(CursorForFragment<Token>);
            int _ind_ = 0;
            Token _V_ = default(Token);
            uint start_retry_1_index = 0u;

            if (!s.MλAlloc(ref λ))
            {
                goto failure_located;
            }
            _ind_ = λ.c.RootIndex;
            if (!λ.c.MoveNext())
            {
                goto located_failure;
            }

            λ.c.Save();

            start_retry_1_index &= ~1u;
            start_retry_1_index &= ~2u;

            // Bits 1 and 2 belong to FAILURE and WARNING. SUCCESS is tried first without a bit.
            if (!(λ.c.Value is Token _V_1_ && _V_1_.MλMatch(Tokens._SUCCESS, this, default(RObjectType))))
            {
                MλFailed(λ.c.Value);
                goto located_retry_1;
            }
            MλMatched(λ.c.Value);

        located_0:
            _V_ = λ.c.Value;
            goto located;

        located_retry_1:
            if ((start_retry_1_index & 1) == 0)
            {
                start_retry_1_index |= 1;

                if (λ.c.Value is Token _V_2_ && _V_2_.MλMatch(Tokens._FAILURE, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            if ((start_retry_1_index & 2) == 0)
            {
                start_retry_1_index |= 2;

                if (λ.c.Value is Token _V_3_ && _V_3_.MλMatch(Tokens._WARNING, this, default(RObjectType)))
                {
                    MλMatched(λ.c.Value);
                    goto located_0;
                }
                MλFailed(λ.c.Value);
            }
            λ.c.Rollback();

        located_failure:
            λ.c.Reset(_ind_);
            goto failure;
        failure_located:
            λ.c.Restore();
            goto located_retry_1;

        located:
            λ.c.SyncParent();
            // The token form of the argument: the expression slot is null.
            return CreateExitClauseArgument(_V_, null);
        failure:
            return null;
        }

        /// <summary>
        /// Parses a SQL expression on the fragment and wraps it as an exit argument with no token.
        /// On failure it resets the cursor to the root index and returns null.
        /// </summary>
        protected OrasExitClauseArgument ExitExpressionArgument(in Fragment<Token> s)
        {
            var λ = default(CursorForFragment<Token>);
            int _ind_0_ = 0;
            if (!s.MλAlloc(ref λ))
            {
                goto failure_located;
            }
            _ind_0_ = λ.c.RootIndex;
            // SqlExpression consumes tokens through the same cursor by reference, so SyncParent
            // afterwards passes on how far it got.
            var _SqlExpr_ = SqlExpression(ref λ.c);
            if (FailOps.MλIsFail(_SqlExpr_))
            {
                goto failure_located;
            }

            λ.c.SyncParent();
            // The expression form of the argument: the token slot is null. This mirrors
            // ExitStatusArgument, so exactly one of the two slots is set.
            return CreateExitClauseArgument(null, _SqlExpr_);

        failure_located:
            λ.c.Reset(_ind_0_);
            goto failure;

        failure:
            return null;
        }
    }
}
