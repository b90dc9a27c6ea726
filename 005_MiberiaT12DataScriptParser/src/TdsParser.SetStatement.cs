/*
 * Parses the body of a set-style top-level statement by trying a fixed, ordered list of
 * sub-parsers and returning the first result that is not a failure. For each alternative,
 * SetStatement opens a cursor over the input fragment and records its root index. It then saves,
 * runs one sub-parser on a fresh fragment, and either rolls back or commits. A failed attempt is
 * rolled back and the cursor is reset before the next one begins, so every attempt starts from the
 * same input. When all fifty-five alternatives fail, null is returned.
 */
namespace Miberia.T12Data.Script.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Parsers.Coco;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<TdsSource>, IScriptParser
    {
        ITdsScriptTopLevelStatement SetStatement(in Fragment<Token> s, Token point, Token @set)
        {
            // Declared without a value because each block assigns it through the out argument of
            // MλAlloc. The same variable is reused for all fifty-five attempts, and the Reset
            // after each block acts on whatever cursor the latest MλAlloc call produced.
            CursorForFragment<Token> cursor;
            // Holds the root index recorded at the start of the most recent attempt, which the
            // Reset after that attempt is given. It starts at 0 and is overwritten only inside a
            // block whose MλAlloc call returned true.
            var queryStartIndex = 0;
            // Each alternative is guarded by MλAlloc, and the sub-parser runs only when this call
            // returns true. When it returns false the block is skipped entirely: nothing is saved,
            // rolled back or committed, and control goes straight to the Reset that follows.
            if (s.MλAlloc(out cursor))
            {
                // RootIndex is captured before anything is parsed, so it marks where this attempt
                // begins in the root token sequence. The Reset after the block is given this
                // value.
                queryStartIndex = cursor.RootIndex;
                // Every Save in this method is followed by exactly one of Rollback or Commit, one
                // pair per attempt. Keep that pairing when adding an alternative.
                cursor.Save();
                // The sub-parser receives a fragment created from this attempt's cursor rather
                // than s itself, so a fresh fragment is built for every alternative.
                var fragment = cursor.CreateFragment();
                // First alternative. The three arguments have the same shape in every block: only
                // the fragment is new, while point and @set are the caller's tokens passed through
                // unchanged.
                var m_error_level_statement = this.ErrorLevelStatement(fragment, point, @set);
                // A sub-parser's miss is detected with MλIsFail. This method reports its own miss
                // differently, by returning null at the end rather than a fail value.
                if (m_error_level_statement.MλIsFail())
                {
                    // On failure the saved state is rolled back and execution leaves the block
                    // without returning. It falls through to the Reset and then to the next
                    // alternative.
                    cursor.Rollback();
                }
                else
                {
                    // On success three calls run in a fixed order, Sync, Commit and then
                    // SyncParent, and the same order appears in every block. A new alternative
                    // should copy it unchanged so that all branches leave the cursor in the same
                    // way.
                    cursor.Sync();
                    cursor.Commit();
                    // The sub-parser's value is returned as it is, with no wrapping, so its type
                    // must be usable as ITdsScriptTopLevelStatement. It is taken into result
                    // before SyncParent, which makes SyncParent the last call on the cursor on the
                    // success path.
                    var result = m_error_level_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            // Runs after every attempt that did not return, whether the sub-parser failed or
            // MλAlloc returned false. It resets the cursor to the recorded index so the next
            // alternative starts from the same place as this one.
            cursor.Reset(queryStartIndex);
            // Second attempt, reached only when the first did not return. Worked trace: if the
            // input is accepted only by the fourth alternative, attempts one to three each end in
            // Rollback and Reset. The fourth ends in Sync, Commit and SyncParent and returns, and
            // the remaining fifty-one are never called.
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // RecordModeStatement is tried here, while RecordLengthStatement is the last
                // alternative. If this one succeeds on input the other could also parse, the later
                // one is never reached, because the first success returns at once.
                var m_record_mode_statement = this.RecordModeStatement(fragment, point, @set);
                if (m_record_mode_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_record_mode_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Third alternative. Each attempt reparses from the start position, so input that
                // only the final alternative accepts is visited by all fifty-five sub-parsers
                // before a result comes back.
                var m_encryption_statement = this.EncryptionStatement(fragment, point, @set);
                if (m_encryption_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_encryption_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fourth alternative; in the trace given for the second attempt, this is the one
                // that returns.
                var m_export_eject_statement = this.ExportEjectStatement(fragment, point, @set);
                if (m_export_eject_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_export_eject_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifth alternative. The block body is the same as the others apart from the
                // sub-parser called and the local name for its result. fragment and result are
                // scoped to each block, so the names can repeat.
                var m_large_data_mode_statement = this.LargeDataModeStatement(fragment, point, @set);
                if (m_large_data_mode_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_large_data_mode_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Sixth alternative. Moving a block earlier or later changes which sub-parser wins
                // whenever two of them accept the same tokens, so the order of blocks is part of
                // the grammar.
                var m_width_statement = this.WidthStatement(fragment, point, @set);
                if (m_width_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_width_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Seventh alternative, tried only after the six above have each failed or been
                // skipped; forty-eight more follow it.
                var m_auto_key_ret_statement = this.AutoKeyRetStatement(fragment, point, @set);
                if (m_auto_key_ret_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_auto_key_ret_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Eighth alternative. RetCancelStatement comes well ahead of RetLimitStatement at
                // the thirty-ninth position, so any input both accept is parsed by this one.
                var m_ret_cancel_statement = this.RetCancelStatement(fragment, point, @set);
                if (m_ret_cancel_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_ret_cancel_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Ninth alternative. Like every other, it is handed the same point and @set tokens
                // and a cursor reset to the recorded index, so it does not start from wherever an
                // earlier failed attempt stopped.
                var m_repeat_stop_statement = this.RepeatStopStatement(fragment, point, @set);
                if (m_repeat_stop_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_repeat_stop_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Tenth alternative. Nothing from a failed sub-parser is kept: its saved state is
                // rolled back, its result is dropped, and only the index in queryStartIndex
                // carries over to the Reset.
                var m_statement_independence_statement = this.StatementIndependenceStatement(fragment, point, @set);
                if (m_statement_independence_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_statement_independence_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Eleventh alternative. A failure here costs one Rollback and one Reset, and
                // parsing continues with the next block.
                var m_retry_statement = this.RetryStatement(fragment, point, @set);
                if (m_retry_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_retry_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twelfth alternative; if it fails, forty-three more remain to be tried.
                var m_echoreq_statement = this.EchoreqStatement(fragment, point, @set);
                if (m_echoreq_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_echoreq_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirteenth alternative. ErrorOnDBSWarningStatement sits after
                // ErrorLevelStatement, the first alternative, and before ErrorOutStatement and
                // MaxErrorStatement at forty-seven and forty-eight, so input accepted by more than
                // one of these goes to the earliest.
                var m_error_on_dbs_warning_statement = this.ErrorOnDBSWarningStatement(fragment, point, @set);
                if (m_error_on_dbs_warning_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_error_on_dbs_warning_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fourteenth alternative, reached after thirteen rollbacks or skips at the same
                // start position.
                var m_fold_line_statement = this.FoldLineStatement(fragment, point, @set);
                if (m_fold_line_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_fold_line_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifteenth alternative; forty alternatives follow it.
                var m_format_statement = this.FormatStatement(fragment, point, @set);
                if (m_format_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_format_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Sixteenth alternative, the last of the first sixteen tried before
                // IndicatorModeStatement.
                var m_fullyear_statement = this.FullyearStatement(fragment, point, @set);
                if (m_fullyear_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_fullyear_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Seventeenth alternative. IndicatorModeStatement is tried directly before
                // IndicDataStatement, so the second of the pair sees input only after the first
                // has failed on it.
                var m_indicator_mode_statement = this.IndicatorModeStatement(fragment, point, @set);
                if (m_indicator_mode_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_indicator_mode_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Eighteenth alternative; it runs only when IndicatorModeStatement in the block
                // above did not return.
                var m_indic_data_statement = this.IndicDataStatement(fragment, point, @set);
                if (m_indic_data_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_indic_data_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Nineteenth alternative; thirty-six follow.
                var m_logon_prompt_statement = this.LogonPromptStatement(fragment, point, @set);
                if (m_logon_prompt_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_logon_prompt_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twentieth alternative, still handed the caller's original point and @set tokens.
                var m_omit_statement = this.OmitStatement(fragment, point, @set);
                if (m_omit_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_omit_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-first alternative; a success here returns before the remaining
                // thirty-four are tried.
                var m_underline_statement = this.UnderLineStatement(fragment, point, @set);
                if (m_underline_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_underline_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-second alternative. SkipDoubleStatement precedes SkipLineStatement at
                // position thirty-two, so shared input goes to this one.
                var m_skip_double_statement = this.SkipDoubleStatement(fragment, point, @set);
                if (m_skip_double_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_skip_double_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-third alternative. PageBreakStatement precedes PageLengthStatement at
                // forty-nine.
                var m_page_break_statement = this.PageBreakStatement(fragment, point, @set);
                if (m_page_break_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_page_break_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-fourth alternative, the one just before the run of session-named
                // sub-parsers.
                var m_quiet_statement = this.QuietStatement(fragment, point, @set);
                if (m_quiet_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_quiet_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-fifth alternative. Sessions is tried before the five session-named
                // sub-parsers in the next blocks; if it succeeds on input one of them could also
                // parse, they are never reached for that input.
                var m_sessions = this.Sessions(fragment, point, @set);
                if (m_sessions.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_sessions;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-sixth alternative, reached only when Sessions has just failed or been
                // skipped at the same start position.
                var m_session_sqlflag = this.SessionSqlFlag(fragment, point, @set);
                if (m_session_sqlflag.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_session_sqlflag;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-seventh alternative; it runs after both Sessions and SessionSqlFlag have
                // not returned.
                var m_session_transaction = this.SessionTransaction(fragment, point, @set);
                if (m_session_transaction.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_session_transaction;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-eighth alternative, the fourth of the six session-named attempts.
                var m_session_charset = this.SessionCharset(fragment, point, @set);
                if (m_session_charset.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_session_charset;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Twenty-ninth alternative, the fifth of the six session-named attempts.
                var m_session_respbuflen = this.SessionRespbuflen(fragment, point, @set);
                if (m_session_respbuflen.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_session_respbuflen;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirtieth alternative, the last of the six consecutive session-named attempts
                // that began with Sessions.
                var m_session_tworespbufs_statement = this.SessionTworespbufsStatement(fragment, point, @set);
                if (m_session_tworespbufs_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_session_tworespbufs_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-first alternative. SideTitlesStatement is the first of the title-named
                // sub-parsers; TitleDashesStatement, RTitleStatement and TitlesStatement follow at
                // thirty-six, forty and fifty-three.
                var m_side_titles_statement = this.SideTitlesStatement(fragment, point, @set);
                if (m_side_titles_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_side_titles_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-second alternative, reached only after SkipDoubleStatement at twenty-two
                // has not returned.
                var m_skip_line_statement = this.SkipLineStatement(fragment, point, @set);
                if (m_skip_line_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_skip_line_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-third alternative; twenty-two remain after it.
                var m_suppress_statement = this.SuppressStatement(fragment, point, @set);
                if (m_suppress_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_suppress_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-fourth alternative, run from the same start index as the first.
                var m_trim_trailing_spaces_statement = this.TrimTrailingSpacesStatement(fragment, point, @set);
                if (m_trim_trailing_spaces_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_trim_trailing_spaces_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-fifth alternative; a success here skips the last twenty.
                var m_pack_statement = this.PackStatement(fragment, point, @set);
                if (m_pack_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_pack_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-sixth alternative, the second title-named attempt, after
                // SideTitlesStatement.
                var m_title_dashes_statement = this.TitleDashesStatement(fragment, point, @set);
                if (m_title_dashes_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_title_dashes_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-seventh alternative; eighteen follow.
                var m_decimal_digits_statement = this.DecimalDigitsStatement(fragment, point, @set);
                if (m_decimal_digits_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_decimal_digits_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-eighth alternative, tried from the index recorded by the attempt before
                // it.
                var m_report_align_statement = this.ReportAlignStatement(fragment, point, @set);
                if (m_report_align_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_report_align_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Thirty-ninth alternative. RetLimitStatement sees input only after
                // RetCancelStatement at eight has not returned on it.
                var m_ret_limit_statement = this.RetLimitStatement(fragment, point, @set);
                if (m_ret_limit_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_ret_limit_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fortieth alternative. The result here is stored under the shorter name m_rtitle,
                // but it is handled the same way as in every other block.
                var m_rtitle = this.RTitleStatement(fragment, point, @set);
                if (m_rtitle.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_rtitle;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-first alternative; fourteen remain if it fails.
                var m_timemsg_statement = this.TimemsgStatement(fragment, point, @set);
                if (m_timemsg_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_timemsg_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-second alternative, reached after forty-one rollbacks or skips.
                var m_notify_statement = this.NotifyStatement(fragment, point, @set);
                if (m_notify_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_notify_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-third alternative; twelve follow.
                var m_formchar_statement = this.FormcharStatement(fragment, point, @set);
                if (m_formchar_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_formchar_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-fourth alternative. FootingStatement is tried before HeadingStatement at
                // fifty-two.
                var m_footing_statement = this.FootingStatement(fragment, point, @set);
                if (m_footing_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_footing_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-fifth alternative; ten more follow it.
                var m_exit_on_delay_statement = this.ExitOnDelayStatement(fragment, point, @set);
                if (m_exit_on_delay_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_exit_on_delay_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-sixth alternative, tried just before the pair ErrorOutStatement and
                // MaxErrorStatement.
                var m_separator_statement = this.SeparatorStatement(fragment, point, @set);
                if (m_separator_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_separator_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-seventh alternative, the third error-named attempt after
                // ErrorLevelStatement and ErrorOnDBSWarningStatement.
                var m_error_out_statement = this.ErrorOutStatement(fragment, point, @set);
                if (m_error_out_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_error_out_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-eighth alternative, directly after ErrorOutStatement; either can win only
                // if no earlier alternative has returned.
                var m_max_error_statement = this.MaxErrorStatement(fragment, point, @set);
                if (m_max_error_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_max_error_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Forty-ninth alternative, reached only after PageBreakStatement at twenty-three
                // has not returned.
                var m_page_length_statement = this.PageLengthStatement(fragment, point, @set);
                if (m_page_length_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_page_length_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fiftieth alternative; five remain after it.
                var m_defaults_statement = this.DefaultsStatement(fragment, point, @set);
                if (m_defaults_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_defaults_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifty-first alternative. The local m_null_statement holds whatever NullStatement
                // returns, and like every other result it is judged by MλIsFail, not by comparing
                // it with null.
                var m_null_statement = this.NullStatement(fragment, point, @set);
                if (m_null_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_null_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifty-second alternative, tried after FootingStatement at forty-four.
                var m_heading_statement = this.HeadingStatement(fragment, point, @set);
                if (m_heading_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_heading_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifty-third alternative, the last title-named attempt; it runs only if the three
                // title-named sub-parsers before it did not return.
                var m_titles_statement = this.TitlesStatement(fragment, point, @set);
                if (m_titles_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_titles_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifty-fourth alternative, the second to last.
                var m_tdp_statement = this.TdpStatement(fragment, point, @set);
                if (m_tdp_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_tdp_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            cursor.Reset(queryStartIndex);
            if (s.MλAlloc(out cursor))
            {
                queryStartIndex = cursor.RootIndex;
                cursor.Save();
                var fragment = cursor.CreateFragment();
                // Fifty-fifth and last alternative. If it fails, no sub-parser in this method has
                // matched.
                var m_record_length_statement = this.RecordLengthStatement(fragment, point, @set);
                if (m_record_length_statement.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    var result = m_record_length_statement;
                    cursor.SyncParent();
                    return result;
                }
            }
            // Reset after the last attempt, so when null is returned the cursor has been reset to
            // the index recorded for the final attempt.
            cursor.Reset(queryStartIndex);
            // Null is the only no-match result of this method. It is reached only after all
            // fifty-five blocks have either failed or been skipped by MλAlloc.
            return null;
        }
    }
}
