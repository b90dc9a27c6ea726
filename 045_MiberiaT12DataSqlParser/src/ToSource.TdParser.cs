/*
 * Parses the query-logging option clauses of TdParser from a fragment of Coco tokens, returning an
 * AST node (mostly built by a Create factory) or null when the input does not match. Every method
 * opens a cursor over its fragment with MλAlloc, records the root index, and matches tokens one at
 * a time with MλMatch, reporting each attempt through MλMatched or MλFailed. A nested rule is
 * called on a fragment created at the cursor and bracketed by Save, then by Sync and Commit when
 * it succeeds or by Rollback when it fails. An optional leading token is handled with one bit of a
 * state word: the first pass tries with the token, and on failure the cursor is restored, the
 * captured token is cleared and the required part is tried once more without it. On failure each
 * method resets the cursor to its recorded root before returning null or trying its next
 * alternative.
 */
using global::Zenletia.Parsers.Coco;

using global::Zenletia.Matchine.Runtime;
using global::Zenletia.Matchine.Runtime.Collections;
using global::Zenletia.Matchine.Runtime.Matcher;



using global::Zenletia.Common.Tools.Parser;
using global::Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : global::Miberia.AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Tries four alternatives in order and returns the first that matches: a single keyword
        /// (_ALL, _EXPLAIN, _NONE, _PARAMINFO, _FEATUREINFO, _SQL, _STEPINFO, _USECOUNT or
        /// _UTILITYINFO), an optional NoColumns followed by _OBJECTS, an optional _DETAILED
        /// followed by _STATSUSAGE, and an optional _VERBOSE followed by _XMLPLAN. Null is returned
        /// only after all four fail.
        /// </summary>
        protected virtual TdBeginQueryLoggingOption QueryLoggingOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // One cursor variable serves all four alternatives; each alternative calls MλAlloc on
            // the same fragment s again before reading.
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bits 0 to 7 of state_0 each mark one fallback keyword as already tried.
            var state_0 = (uint) 0;
            var root_0 = 0;
            global::Zenletia.Parsers.Coco.Token _0_opt0 = null;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_0_3;
            }
            // root_0 is where the cursor is reset if the keyword alternative fails, so the next
            // alternative starts from the same token.
            root_0 = cursor_native.c.RootIndex;
            // With no token to read, no keyword can match, and control jumps to the reset that
            // leads to the second alternative.
            if (!cursor_native.c.MoveNext())
            {
                goto PRODLBL_0_8;
            }
            cursor_native.c.Save();
            // All eight flags are cleared before the first test, so each fallback keyword gets
            // exactly one attempt.
            state_0 &= ~(1U << 7);
            state_0 &= ~(1U << 6);
            state_0 &= ~(1U << 5);
            state_0 &= ~(1U << 4);
            state_0 &= ~(1U << 3);
            state_0 &= ~(1U << 2);
            state_0 &= ~(1U << 1);
            state_0 &= ~(1U << 0);
            // _ALL is tested first without a flag. Every later keyword is tested against this same
            // current token, because the cursor is not advanced between tests. For a _STEPINFO
            // token, the _ALL, _EXPLAIN, _NONE, _PARAMINFO, _FEATUREINFO and _SQL tests fail, bit
            // 5 is set, the match succeeds and control reaches the shared success label.
            if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ALL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(cursor_native.c.Value);
            }
            else
            {
                MλFailed(cursor_native.c.Value);
                goto PRODLBL_0_7;
            }
            // All nine keywords end here on success. The matched token is captured so the node
            // records which keyword was seen.
            PRODLBL_0_13:
            _0_opt0 = cursor_native.c.Value;
            goto PRODLBL_0_4;
            PRODLBL_0_7:
            if ((state_0 & (1U << 0)) == 0U)
            {
                state_0 |= 1U << 0;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._EXPLAIN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 1)) == 0U)
            {
                state_0 |= 1U << 1;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NONE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 2)) == 0U)
            {
                state_0 |= 1U << 2;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._PARAMINFO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 3)) == 0U)
            {
                state_0 |= 1U << 3;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._FEATUREINFO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 4)) == 0U)
            {
                state_0 |= 1U << 4;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SQL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 5)) == 0U)
            {
                state_0 |= 1U << 5;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._STEPINFO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 6)) == 0U)
            {
                state_0 |= 1U << 6;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._USECOUNT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            if ((state_0 & (1U << 7)) == 0U)
            {
                state_0 |= 1U << 7;
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._UTILITYINFO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    goto PRODLBL_0_13;
                }
                MλFailed(cursor_native.c.Value);
            }
            // None of the nine keywords matched. The saved point is rolled back before the reset.
            cursor_native.c.Rollback();
            PRODLBL_0_8:
            cursor_native.c.Reset(root_0);
            goto PRODLBL_1_0;
            PRODLBL_0_3:
            cursor_native.c.Restore();
            goto PRODLBL_0_7;
            PRODLBL_0_4:
            cursor_native.c.SyncParent();
            return CreateLoggingKeywordOption(_0_opt0);
            PRODLBL_1_0: ;
            // Second alternative: an optional NoColumns prefix and then _OBJECTS. Bit 8 of state_1
            // records that the retry without the prefix has been used.
            var state_1 = (uint) 0;
            var root_1 = 0;
            TdNoColumns _1_var0 = null;
            TdNoColumns _1_var1 = null;
            global::Zenletia.Parsers.Coco.Token _1_opt1 = null;
            // _1_var2 keeps the value _1_var1 had before the prefix (null), so the retry can drop
            // a NoColumns node that was parsed.
            TdNoColumns _1_var2 = _1_var1;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_1_8;
            }
            root_1 = cursor_native.c.RootIndex;
            // This Save is the point that the retry without NoColumns restores to. The Save that
            // follows brackets only the nested NoColumns call.
            cursor_native.c.Save();
            state_1 &= ~(1U << 8);
            _1_var2 = _1_var1;
            cursor_native.c.Save();
            var _1_parser0 = this;
            var _1_parser0_input = cursor_native.c.CreateFragment();
            // NoColumns parses from a fragment made at the cursor. If it reports a fail, its Save
            // is rolled back and control takes the retry path.
            _1_var0 = _1_parser0.NoColumns(_1_parser0_input);
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_1_var0))
            {
                cursor_native.c.Rollback();
                goto PRODLBL_1_8;
            }
            // On success the nested parse's progress is kept with Sync and Commit, and its node
            // becomes the prefix.
            cursor_native.c.Sync();
            cursor_native.c.Commit();
            _1_var1 = _1_var0;
            PRODLBL_1_13:
            if (cursor_native.c.MoveNext())
            {
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._OBJECTS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    _1_opt1 = cursor_native.c.Value;
                    goto PRODLBL_1_4;
                }
                MλFailed(cursor_native.c.Value);
            }
            PRODLBL_1_8:
            if ((state_1 & (1U << 8)) == 0U)
            {
                state_1 |= 1U << 8;
                cursor_native.c.Restore();
                _1_var1 = _1_var2;
                goto PRODLBL_1_13;
            }
            // Second failure: roll back, reset to root_1 and go on to the _DETAILED / _STATSUSAGE
            // alternative.
            cursor_native.c.Rollback();
            cursor_native.c.Reset(root_1);
            goto PRODLBL_2_0;
            PRODLBL_1_4:
            cursor_native.c.SyncParent();
            // _1_var1 is null when _OBJECTS matched without a NoColumns prefix.
            return CreateLoggingObjectsOption(_1_var1, _1_opt1);
            PRODLBL_2_0: ;
            // Third alternative: an optional _DETAILED and then _STATSUSAGE. Bit 9 of state_2
            // marks the retry without _DETAILED as used.
            var state_2 = (uint) 0;
            var root_2 = 0;
            global::Zenletia.Parsers.Coco.Token _2_opt0 = null;
            global::Zenletia.Parsers.Coco.Token _2_opt1 = null;
            global::Zenletia.Parsers.Coco.Token _2_var1 = _2_opt0;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_2_8;
            }
            root_2 = cursor_native.c.RootIndex;
            cursor_native.c.Save();
            // With no first token, bit 9 is set at once, so no retry follows and the _STATSUSAGE
            // read that comes next decides the result.
            if (!cursor_native.c.MoveNext())
            {
                state_2 |= 1U << 9;
            }
            else
            {
                state_2 &= ~(1U << 9);
                _2_var1 = _2_opt0;
                // A token other than _DETAILED sends control to the retry, which restores the
                // saved point so that this same token is then tested as _STATSUSAGE.
                if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._DETAILED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor_native.c.Value);
                    goto PRODLBL_2_8;
                }
                MλMatched(cursor_native.c.Value);
                _2_opt0 = cursor_native.c.Value;
            }
            PRODLBL_2_13:
            if (cursor_native.c.MoveNext())
            {
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._STATSUSAGE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    _2_opt1 = cursor_native.c.Value;
                    goto PRODLBL_2_4;
                }
                MλFailed(cursor_native.c.Value);
            }
            PRODLBL_2_8:
            if (state_2 == 0U)
            {
                cursor_native.c.Restore();
                state_2 |= 1U << 9;
                // _2_var1 holds the null value from before _DETAILED was read, so a token captured
                // on the failed path is not kept.
                _2_opt0 = _2_var1;
                goto PRODLBL_2_13;
            }
            cursor_native.c.Rollback();
            // Resetting to root_2 lets the last alternative start from the same token.
            cursor_native.c.Reset(root_2);
            goto PRODLBL_3_0;
            PRODLBL_2_4:
            cursor_native.c.SyncParent();
            // _2_opt0 is null when _STATSUSAGE appeared without _DETAILED.
            return CreateLoggingStatUsageOption(_2_opt0, _2_opt1);
            PRODLBL_3_0: ;
            // The fourth alternative has the same shape as the third, using _VERBOSE, _XMLPLAN and
            // bit 10. It is the only alternative whose failure makes the method return null.
            var state_3 = (uint) 0;
            var root_3 = 0;
            global::Zenletia.Parsers.Coco.Token _3_opt0 = null;
            global::Zenletia.Parsers.Coco.Token _3_opt1 = null;
            global::Zenletia.Parsers.Coco.Token _3_var1 = _3_opt0;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_3_8;
            }
            root_3 = cursor_native.c.RootIndex;
            cursor_native.c.Save();
            if (!cursor_native.c.MoveNext())
            {
                // Input with no tokens sets bit 10 at once, so no retry without _VERBOSE is
                // attempted.
                state_3 |= 1U << 10;
            }
            else
            {
                state_3 &= ~(1U << 10);
                _3_var1 = _3_opt0;
                if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._VERBOSE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor_native.c.Value);
                    goto PRODLBL_3_8;
                }
                MλMatched(cursor_native.c.Value);
                _3_opt0 = cursor_native.c.Value;
            }
            PRODLBL_3_13:
            if (cursor_native.c.MoveNext())
            {
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._XMLPLAN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    _3_opt1 = cursor_native.c.Value;
                    goto PRODLBL_3_4;
                }
                MλFailed(cursor_native.c.Value);
            }
            PRODLBL_3_8:
            if (state_3 == 0U)
            {
                cursor_native.c.Restore();
                state_3 |= 1U << 10;
                _3_opt0 = _3_var1;
                goto PRODLBL_3_13;
            }
            cursor_native.c.Rollback();
            cursor_native.c.Reset(root_3);
            // Null tells the caller that no query-logging option begins at this position.
            return null;
            PRODLBL_3_4:
            cursor_native.c.SyncParent();
            // _3_opt0 is null when _XMLPLAN appeared without _VERBOSE.
            return CreateLoggingXmlPlanOption(_3_opt0, _3_opt1);
        }

        /// <summary>
        /// Parses an optional _NO followed by _COLUMNS and returns CreateNoColumns(noToken or null,
        /// columnsToken), or null. With input "NO COLUMNS" both tokens are captured. With "COLUMNS"
        /// the _NO test fails, the cursor is restored and _COLUMNS matches with a null first
        /// argument. With "NO OBJECTS", _NO matches and _COLUMNS fails; on the retry the first
        /// token _NO is tested as _COLUMNS and fails, so null is returned.
        /// </summary>
        protected virtual TdNoColumns NoColumns(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var state_0 = (uint) 0;
            var root_0 = 0;
            global::Zenletia.Parsers.Coco.Token _0_opt0 = null;
            global::Zenletia.Parsers.Coco.Token _0_opt1 = null;
            global::Zenletia.Parsers.Coco.Token _0_var2 = _0_opt0;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_0_8;
            }
            root_0 = cursor_native.c.RootIndex;
            cursor_native.c.Save();
            // At the end of input bit 0 is set, so the failure path returns null and does not
            // retry.
            if (!cursor_native.c.MoveNext())
            {
                state_0 |= 1U << 0;
            }
            else
            {
                state_0 &= ~(1U << 0);
                _0_var2 = _0_opt0;
                if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor_native.c.Value);
                    goto PRODLBL_0_8;
                }
                MλMatched(cursor_native.c.Value);
                // The captured _NO token stays set only if _COLUMNS also matches on this pass.
                _0_opt0 = cursor_native.c.Value;
            }
            PRODLBL_0_13:
            if (cursor_native.c.MoveNext())
            {
                if (cursor_native.c.Value != null && cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor_native.c.Value);
                    _0_opt1 = cursor_native.c.Value;
                    goto PRODLBL_0_4;
                }
                MλFailed(cursor_native.c.Value);
            }
            PRODLBL_0_8:
            if (state_0 == 0U)
            {
                cursor_native.c.Restore();
                state_0 |= 1U << 0;
                // _0_var2 holds the null value from before _NO was read, so the node carries no
                // _NO token after the retry.
                _0_opt0 = _0_var2;
                goto PRODLBL_0_13;
            }
            cursor_native.c.Rollback();
            // Resetting to root_0 leaves the cursor where the caller's fragment began before null
            // is returned.
            cursor_native.c.Reset(root_0);
            return null;
            PRODLBL_0_4:
            cursor_native.c.SyncParent();
            return CreateNoColumns(_0_opt0, _0_opt1);
        }

        /// <summary>
        /// Parses _MODE followed by a required AssignNumber and returns
        /// CreateQueryLoggingMode(modeToken, assignNode), or null. Neither part is optional, so no
        /// retry state is kept.
        /// </summary>
        protected virtual TdQueryLoggingMode QueryLoggingMode(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var root_0 = 0;
            global::Zenletia.Parsers.Coco.Token _0_var1 = null;
            TdAssignNumber _0_opt0 = null;
            TdAssignNumber _0_var2 = null;
            if (s.MλAlloc(ref cursor_native))
            {
                root_0 = cursor_native.c.RootIndex;
                if (cursor_native.c.MoveNext())
                {
                    if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._MODE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor_native.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor_native.c.Value);
                        _0_var1 = cursor_native.c.Value;
                        // The Save brackets AssignNumber so that a failed nested parse can be
                        // rolled back.
                        cursor_native.c.Save();
                        var _0_parser0 = this;
                        var _0_parser0_input = cursor_native.c.CreateFragment();
                        _0_opt0 = _0_parser0.AssignNumber(_0_parser0_input);
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_0_opt0))
                        {
                            // After the rollback, control falls through to the shared reset and
                            // null.
                            cursor_native.c.Rollback();
                        }
                        else
                        {
                            cursor_native.c.Sync();
                            cursor_native.c.Commit();
                            _0_var2 = _0_opt0;
                            goto PRODLBL_0_3;
                        }
                    }
                }
            }
            // Every failure path ends here: no allocation, no token, a token other than _MODE, or
            // a failed AssignNumber.
            cursor_native.c.Reset(root_0);
            return null;
            PRODLBL_0_3:
            cursor_native.c.SyncParent();
            return CreateQueryLoggingMode(_0_var1, _0_var2);
        }

        /// <summary>
        /// Parses _EQ followed by _INTCON; for input "= 5" it returns CreateAssignNumber(eqToken,
        /// intToken). Both tokens are required. A wrong token or running out of tokens resets to
        /// the root and returns null.
        /// </summary>
        protected virtual TdAssignNumber AssignNumber(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var root_0 = 0;
            global::Zenletia.Parsers.Coco.Token _0_var0 = null;
            global::Zenletia.Parsers.Coco.Token _0_var1 = null;
            if (s.MλAlloc(ref cursor_native))
            {
                root_0 = cursor_native.c.RootIndex;
                if (cursor_native.c.MoveNext())
                {
                    if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor_native.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor_native.c.Value);
                        _0_var0 = cursor_native.c.Value;
                        if (cursor_native.c.MoveNext())
                        {
                            if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                MλFailed(cursor_native.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor_native.c.Value);
                                _0_var1 = cursor_native.c.Value;
                                goto PRODLBL_0_3;
                            }
                        }
                    }
                }
            }
            // Reached whenever either token is missing or is the wrong token.
            cursor_native.c.Reset(root_0);
            return null;
            PRODLBL_0_3:
            cursor_native.c.SyncParent();
            return CreateAssignNumber(_0_var0, _0_var1);
        }

        /// <summary>
        /// Parses _LIMIT, then a required condition with withAnd false, then an optional second
        /// condition with withAnd true. It returns CreateQueryLoggingLimit(limitToken, first,
        /// second or null), or null.
        /// </summary>
        protected virtual TdQueryLoggingLimit QueryLoggingLimit(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var state_0 = (uint) 0;
            var root_0 = 0;
            global::Zenletia.Parsers.Coco.Token _0_var1 = null;
            TdQueryLoggingLimitCondition _0_opt0 = null;
            TdQueryLoggingLimitCondition _0_var2 = null;
            TdQueryLoggingLimitCondition _0_opt1 = null;
            TdQueryLoggingLimitCondition _0_var3 = null;
            TdQueryLoggingLimitCondition _0_var4 = _0_var3;
            if (s.MλAlloc(ref cursor_native))
            {
                root_0 = cursor_native.c.RootIndex;
                // If there is no token, or the token is not _LIMIT, control goes straight to the
                // reset and null.
                if (!cursor_native.c.MoveNext())
                {
                    goto PRODLBL_0_4;
                }
                if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LIMIT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor_native.c.Value);
                    goto PRODLBL_0_4;
                }
                MλMatched(cursor_native.c.Value);
                _0_var1 = cursor_native.c.Value;
                cursor_native.c.Save();
                var _0_parser0 = this;
                var _0_parser0_input = cursor_native.c.CreateFragment();
                // withAnd false makes QueryLoggingLimitCondition accept only a condition with no
                // leading _AND.
                _0_opt0 = _0_parser0.QueryLoggingLimitCondition(_0_parser0_input, false);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_0_opt0))
                {
                    cursor_native.c.Rollback();
                    goto PRODLBL_0_4;
                }
                cursor_native.c.Sync();
                cursor_native.c.Commit();
                _0_var2 = _0_opt0;
                // This Save is the point restored when the optional second condition fails. The
                // Save after it brackets the nested call itself.
                cursor_native.c.Save();
                state_0 &= ~(1U << 0);
                _0_var4 = _0_var3;
                cursor_native.c.Save();
                var _0_parser1 = this;
                var _0_parser1_input = cursor_native.c.CreateFragment();
                // withAnd true accepts only a condition that begins with _AND, so the second
                // condition is the part introduced by _AND after the first.
                _0_opt1 = _0_parser1.QueryLoggingLimitCondition(_0_parser1_input, true);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_0_opt1))
                {
                    // After the rollback, control falls through to the retry block, which drops
                    // the second condition.
                    cursor_native.c.Rollback();
                }
                else
                {
                    cursor_native.c.Sync();
                    cursor_native.c.Commit();
                    _0_var3 = _0_opt1;
                    goto PRODLBL_0_3;
                }
            }
            else
            {
                goto PRODLBL_0_4;
            }
            if ((state_0 & (1U << 0)) == 0U)
            {
                state_0 |= 1U << 0;
                cursor_native.c.Restore();
                _0_var3 = _0_var4;
                goto PRODLBL_0_3;
            }
            cursor_native.c.Rollback();
            PRODLBL_0_4:
            cursor_native.c.Reset(root_0);
            return null;
            PRODLBL_0_3:
            cursor_native.c.SyncParent();
            return CreateQueryLoggingLimit(_0_var1, _0_var2, _0_var3);
        }

        /// <summary>
        /// Accepts an optional _AND token and then QueryLoggingLimitConditions, which receives that
        /// token (or null) as its first argument. withAnd selects the form that is accepted: with
        /// _AND when true, without it when false. Returns the result of
        /// QueryLoggingLimitConditions, or null.
        /// </summary>
        protected virtual TdQueryLoggingLimitCondition QueryLoggingLimitCondition(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, bool withAnd)
        {
            var cursor_native = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var state_0 = (uint) 0;
            var root_0 = 0;
            var index_0 = 0;
            global::Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token> _0_loc0;
            _0_loc0 = default(global::Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token _0_opt0 = null;
            TdQueryLoggingLimitCondition _0_opt1 = null;
            TdQueryLoggingLimitCondition _0_var2 = null;
            global::Zenletia.Parsers.Coco.Token _0_var3 = _0_opt0;
            if (!s.MλAlloc(ref cursor_native))
            {
                goto PRODLBL_0_9;
            }
            // index_0 is the recorded root used for the final reset. root_0, one past it, is the
            // start passed to CreateSlice.
            index_0 = cursor_native.c.RootIndex;
            root_0 = cursor_native.c.RootIndex + 1;
            cursor_native.c.Save();
            // At the end of input bit 0 is set, so a later failure does not retry.
            if (!cursor_native.c.MoveNext())
            {
                state_0 |= 1U << 0;
            }
            else
            {
                state_0 &= ~(1U << 0);
                _0_var3 = _0_opt0;
                // A first token other than _AND triggers the retry without _AND from the saved
                // point.
                if (cursor_native.c.Value == null || !cursor_native.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AND, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor_native.c.Value);
                    goto PRODLBL_0_9;
                }
                MλMatched(cursor_native.c.Value);
                _0_opt0 = cursor_native.c.Value;
            }
            PRODLBL_0_10:
            cursor_native.c.CreateSlice(root_0, ref _0_loc0);
            // The guard rejects the form withAnd does not allow. With withAnd true and no leading
            // _AND, the _AND test fails, the retry sets _0_opt0 to null, the guard is false, bit 0
            // is already set, and null is returned. With withAnd false and input starting with
            // _AND, _AND matches, the guard is false, and the retry restores and calls
            // QueryLoggingLimitConditions with null from the restored point.
            if (withAnd && _0_opt0 != null || !withAnd && _0_opt0 == null)
            {
                cursor_native.c.Save();
                var _0_parser0 = this;
                var _0_parser0_param0 = _0_opt0;
                var _0_parser0_input = cursor_native.c.CreateFragment();
                // The captured _AND token (or null) is passed together with a fragment made at the
                // cursor.
                _0_opt1 = _0_parser0.QueryLoggingLimitConditions(_0_parser0_param0, _0_parser0_input);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_0_opt1))
                {
                    cursor_native.c.Rollback();
                }
                else
                {
                    cursor_native.c.Sync();
                    cursor_native.c.Commit();
                    _0_var2 = _0_opt1;
                    goto PRODLBL_0_3;
                }
            }
            PRODLBL_0_9:
            if ((state_0 & (1U << 0)) == 0U)
            {
                cursor_native.c.Restore();
                state_0 |= 1U << 0;
                _0_opt0 = _0_var3;
                goto PRODLBL_0_10;
            }
            cursor_native.c.Rollback();
            // The reset uses index_0, the recorded root, not root_0.
            cursor_native.c.Reset(index_0);
            return null;
            PRODLBL_0_3:
            cursor_native.c.SyncParent();
            // The node from QueryLoggingLimitConditions is returned as it is, with no wrapping
            // node.
            return _0_var2;
        }

    }
}
