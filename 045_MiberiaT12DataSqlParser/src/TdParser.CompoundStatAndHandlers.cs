/*
 * Parses procedural SQL from a token stream: SET assignments, BEGIN ... END blocks, DECLARE ...
 * handler sections with their conditions, and the query part of a cursor FOR loop. Five of the six
 * rules override SqlParser members. Each rule allocates a cursor on its fragment, notes the root
 * index, matches keywords token by token and passes sub-fragments to other rules, bracketing each
 * call with Save, then Sync and Commit or Rollback. A match ends in SyncParent and a Create
 * factory; otherwise the rule resets and returns null, recovers, or defers to the base rule. Bits
 * in _altId make each fallback run once.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Parses SET name = expression into a TdAssignmentStat, handing the SET and = tokens to
        /// CreateAssignmentStat along with the name and expression. If any piece fails, the cursor
        /// is reset to where it started and TryRecover is called on the original fragment with
        /// AssigmentRecovery and TdAssignmentStat.Factory; null comes back only when that recovery
        /// fails too.
        /// </summary>
        protected TdAssignmentStat AssignStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            // When MλAlloc yields no cursor, the whole parse section is skipped and recovery is
            // attempted at once.
            if (s.MλAlloc(out _fragId))
            {
                // Root index at entry; Reset returns the cursor here after any mismatch, before
                // recovery or a null return.
                int cur_fragId_index = _fragId.c.RootIndex;
                if (_fragId.c.MoveNext())
                {
                    // Nothing is committed until SET matches; any other first token, or no token
                    // at all, goes straight to the reset and recovery.
                    if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))
                    {
                        this.MλFailed(_fragId.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_fragId.c.Value);
                        Token _cId = _fragId.c.Value;
                        _fragId.c.Save();
                        SqlName _cA;
                        // The target name is parsed in its own sub-fragment; on failure Rollback
                        // closes the Save above and control drops to the reset.
                        if (((_cA = Name(_fragId.c.CreateFragment())).MλIsFail()) != true)
                        {
                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            var _cAId = _cA;
                            if (_fragId.c.MoveNext())
                            {
                                if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                                {
                                    this.MλFailed(_fragId.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(_fragId.c.Value);
                                    Token _cB = _fragId.c.Value;
                                    _fragId.c.Save();
                                    SqlExpr _cC;
                                    // The right-hand side is a full Expression; only after it
                                    // succeeds is the statement known to match.
                                    if (((_cC = Expression(_fragId.c.CreateFragment())).MλIsFail()) != true)
                                    {
                                        _fragId.c.Sync();
                                        _fragId.c.Commit();
                                        var _cCId = _cC;
                                        // SyncParent carries the consumed position back to the
                                        // caller's fragment before the node is built, as every
                                        // Create-built return in this class does.
                                        _fragId.c.SyncParent();
                                        return CreateAssignmentStat(_cId, _cAId, _cB, _cCId);
                                    }
                                    else
                                    {
                                        _fragId.c.Rollback();
                                    }
                                }
                            }
                        }
                        else
                        {
                            _fragId.c.Rollback();
                        }
                    }
                }
                _fragId.c.Reset(cur_fragId_index);
            }

            TdAssignmentStat _ret_value = null;
            // A result that passes the MλIsFail test is returned as the statement even though the
            // normal SET parse did not match.
            if ((((_ret_value = TryRecover<TdAssignmentStat>(in s, AssigmentRecovery, TdAssignmentStat.Factory)).MλIsFail()) != true))
            {
                TdAssignmentStat _tmp_ret_value = _ret_value;
                return _tmp_ret_value;
            }
            return null;
        }

        /// <summary>
        /// Parses BEGIN, a body, END and an optional end label into a SqlCompoundStat. The body is
        /// one flat list built from four groups tried in fixed order: declarations, cursor
        /// declarations, handler declarations, then language statements. Each group loop takes as
        /// many items as it can and stops at its first failure, and an earlier group is not looked
        /// for again once a later one has begun. Any failure before the label resets to the root
        /// index and returns null.
        /// </summary>
        protected override SqlCompoundStat CompoundStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            uint _altId = 0U;
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                if (_fragId.c.MoveNext())
                {
                    // A block must open with BEGIN; otherwise null is returned with no recovery
                    // attempt.
                    if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._BEGIN, this, default(RObjectType)))
                    {
                        this.MλFailed(_fragId.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_fragId.c.Value);
                        Token _cr_sBEGIN = _fragId.c.Value;
                        // One list shared by all four groups; it stays null until the first add,
                        // and every count below treats null as 0.
                        IList<ISqlStatement> _cr_sStatement = null;
                        var _cr_sStatement_curr_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        while (true)
                        {
                            _fragId.c.Save();
                            SqlDeclareStatement _tmpSqlDeclareStatement;
                            // Each pass tries one declaration in a fresh sub-fragment; a failure
                            // rolls back to this pass's Save and ends the group, keeping items
                            // already added.
                            if (((_tmpSqlDeclareStatement = DeclareStatement(_fragId.c.CreateFragment())).MλIsFail()) == true)
                            {
                                _fragId.c.Rollback();
                                break;
                            }

                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            ISqlStatement _tmpISqlStatement = _tmpSqlDeclareStatement;
                            // A result that passed the failure test but is null also ends the
                            // group without being added.
                            if ((_tmpISqlStatement == null))
                            {
                                break;
                            }

                            MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref _cr_sStatement, _tmpISqlStatement);
                            _cr_sStatement_curr_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        }

                        // SetLength trims to the count taken after the last successful add; since
                        // the count is refreshed on each add, every item of this group is kept. If
                        // nothing was added, null and 0 are passed.
                        MatcherOps.SetLength<ISqlStatement>(_cr_sStatement, _cr_sStatement_curr_count);

                        // Each later group starts from the current list size, so a group that adds
                        // nothing leaves the earlier items untouched when its SetLength runs.
                        var _cr_Level1_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        while (true)
                        {
                            _fragId.c.Save();
                            ISqlStatement _tmpCursorDeclare;
                            // Cursor declarations are appended to the same list, after all the
                            // plain declarations.
                            if (((_tmpCursorDeclare = CursorDeclareSColon(_fragId.c.CreateFragment())).MλIsFail()) == true)
                            {
                                _fragId.c.Rollback();
                                break;
                            }

                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref _cr_sStatement, _tmpCursorDeclare);
                            _cr_Level1_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        }

                        MatcherOps.SetLength<ISqlStatement>(_cr_sStatement, _cr_Level1_sStatement_match_count);

                        var _cr_Level2_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        while (true)
                        {
                            _fragId.c.Save();
                            SqlExceptionHandlerSection _tmpSqlExceptionHandlerSection;
                            // Handler sections, parsed by DeclareExceptionHandler below, are
                            // stored in the list as ISqlStatement.
                            if (((_tmpSqlExceptionHandlerSection = DeclareExceptionHandler(_fragId.c.CreateFragment())).MλIsFail()) == true)
                            {
                                _fragId.c.Rollback();
                                break;
                            }

                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            MatcherOps.AddBinding<ISqlStatement, SqlExceptionHandlerSection>(ref _cr_sStatement, _tmpSqlExceptionHandlerSection);
                            _cr_Level2_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        }

                        MatcherOps.SetLength<ISqlStatement>(_cr_sStatement, _cr_Level2_sStatement_match_count);

                        var _cr_Level3_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        while (true)
                        {
                            _fragId.c.Save();
                            ISqlStatement _tmpISqlStatement2_;
                            // Any remaining statements are taken as language statements; the loop
                            // ends at the first token that does not start one, after which END is
                            // expected.
                            if (((_tmpISqlStatement2_ = LanguageStatement(_fragId.c.CreateFragment())).MλIsFail()) == true)
                            {
                                _fragId.c.Rollback();
                                break;
                            }

                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref _cr_sStatement, _tmpISqlStatement2_);
                            _cr_Level3_sStatement_match_count = _cr_sStatement == null ? 0 : _cr_sStatement.Count;
                        }

                        MatcherOps.SetLength<ISqlStatement>(_cr_sStatement, _cr_Level3_sStatement_match_count);

                        // If no token remains or it is not END, control falls to the reset and
                        // null is returned, discarding the collected body.
                        if (_fragId.c.MoveNext())
                        {
                            if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
                            {
                                this.MλFailed(_fragId.c.Value);
                            }
                            else
                            {
                                this.MλMatched(_fragId.c.Value);
                                Token _cr_sEND = _fragId.c.Value;
                                // Optional end label. It is taken when a name is not followed by a
                                // colon; a name followed by a colon is
                                // treated as the start of something else and the label is dropped.
                                SqlName _cr_Opt_cId = null;
                                Token _cr_Opt_cColon = null;
                                bool _keepName = false;
                                _fragId.c.Save();
                                // Clears bit 2 of _altId (the mask keeps every bit but 2), so the
                                // check after the label attempt always takes its restore branch on
                                // this single pass.
                                _altId &= ((System.UInt32)4294967293L);
                                // Copy of the label before the attempt, always null here;
                                // restoring from it clears any name parsed below.
                                SqlName _cr_Opt_cId2_ = _cr_Opt_cId;
                                // Second mark, bracketing the Name call; the outer mark just above
                                // stays at the point after END that Restore returns to.
                                _fragId.c.Save();
                                SqlName _tmpSqlName;
                                if (((_tmpSqlName = Name(_fragId.c.CreateFragment())).MλIsFail()) != true)
                                {
                                    _fragId.c.Sync();
                                    _fragId.c.Commit();
                                    var _tmpSqlName2_ = _tmpSqlName;
                                    _cr_Opt_cId = _tmpSqlName2_;
                                    // Fetches the token one position after the cursor, that is
                                    // after the name. Example: with END lbl ; the token is ; so
                                    // the label is kept; with END lbl : the colon matches, the
                                    // label is dropped and the cursor goes back to just after END,
                                    // leaving lbl : for whatever follows the block. The colon is
                                    // never stored in the node.
                                    if (MatcherOps.GetRelativeItem<Token>(ref _fragId.c, 1, ref _cr_Opt_cColon))
                                    {
                                        _altId &= ((System.UInt32)4294967294L);
                                        if (_cr_Opt_cColon is null || !_cr_Opt_cColon.MλMatch(Tokens._COLON, this, default(RObjectType)))
                                        {
                                            this.MλFailed(_cr_Opt_cColon);
                                            _keepName = true;
                                        }
                                        else
                                        {
                                            this.MλMatched(_cr_Opt_cColon);
                                        }
                                    }
                                    else
                                    {
                                        // No token follows the name, so it is the END label.
                                        _keepName = true;
                                    }
                                }
                                else
                                {
                                    _fragId.c.Rollback();
                                }

                                // Reached when there was no name, or the
                                // name was followed by a colon. The first time, the cursor
                                // restores to the point just after END and the label is cleared;
                                // since bit 2 starts clear here, the return null branch is not
                                // reached in a single pass.
                                if (!_keepName)
                                {
                                    if ((((_altId & ((System.UInt32)2L))) == 0U))
                                    {
                                        _altId |= ((System.UInt32)2L);
                                        _fragId.c.Restore();
                                        _cr_Opt_cId = _cr_Opt_cId2_;
                                    }
                                    else
                                    {
                                        _fragId.c.Rollback();
                                        _fragId.c.Reset(cur_fragId_index);
                                        return null;
                                    }
                                }

                                _fragId.c.SyncParent();
                                // The third argument is null here; the body list is still null
                                // when END directly follows BEGIN.
                                return CreateCompoundStat(_cr_sBEGIN, _cr_sStatement, null, _cr_sEND, _cr_Opt_cId);
                            }
                        }
                    }
                }
                _fragId.c.Reset(cur_fragId_index);
            }

            return null;
        }

        /// <summary>
        /// Parses DECLARE, the result of ContinueOrExitHandler, an optional FOR and exactly one
        /// ExceptionHandler into a SqlExceptionHandlerSection. FOR is tried first when present; if
        /// the handler then fails, the cursor returns to the mark before FOR and the handler is
        /// tried once more with no FOR. Example: with DECLARE X FOR Y the first pass parses the
        /// handler at Y; with DECLARE X Y the first pass skips the attempt and the retry parses it
        /// at Y. Two failed passes give null.
        /// </summary>
        protected override SqlExceptionHandlerSection DeclareExceptionHandler(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            uint _altId = 0U;
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                if (_fragId.c.MoveNext())
                {
                    if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._DECLARE, this, default(RObjectType)))
                    {
                        this.MλFailed(_fragId.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_fragId.c.Value);
                        Token _cId_2 = _fragId.c.Value;
                        _fragId.c.Save();
                        ISqlExceptionActionHandler _cA;
                        if (((_cA = ContinueOrExitHandler(_fragId.c.CreateFragment())).MλIsFail()) != true)
                        {
                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            var _cAId = _cA;
                            // _cForId stays null throughout, so resetting _cFor from it on the
                            // retry drops any FOR token kept on the first pass.
                            Token _cFor = null;
                            var _cForId = _cFor;
                            IList<SqlExceptionHandler> _cr_sCondition = null;
                            bool _tryHandler;
                            // Mark before the optional FOR; the retry Restores to it so the
                            // handler is parsed from this point.
                            _fragId.c.Save();
                            // With no token left, bit 1 is set right away, so the single handler
                            // attempt below is never retried.
                            if (!_fragId.c.MoveNext())
                            {
                                _altId |= ((System.UInt32)1L);
                                _tryHandler = true;
                            }
                            else
                            {
                                _altId &= ((System.UInt32)4294967294L);
                                _cForId = _cFor;
                                // A token other than FOR skips the handler attempt on this pass;
                                // the retry then parses the handler starting at that token.
                                if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType)))
                                {
                                    this.MλFailed(_fragId.c.Value);
                                    _tryHandler = false;
                                }
                                else
                                {
                                    this.MλMatched(_fragId.c.Value);
                                    _cFor = _fragId.c.Value;
                                    _tryHandler = true;
                                }
                            }

                            while (true)
                            {
                                if (_tryHandler)
                                {
                                    // Size before the attempt, used to trim the list back if the
                                    // handler fails.
                                    var _cr_sCondition_match_count = _cr_sCondition == null ? 0 : _cr_sCondition.Count;
                                    _fragId.c.Save();
                                    SqlExceptionHandler _cr_sCondition2_;
                                    if (((_cr_sCondition2_ = ExceptionHandler(_fragId.c.CreateFragment())).MλIsFail()) != true)
                                    {
                                        _fragId.c.Sync();
                                        _fragId.c.Commit();
                                        var _cr_sCondition3_ = _cr_sCondition2_;
                                        MatcherOps.AddBinding<SqlExceptionHandler, SqlExceptionHandler>(ref _cr_sCondition, _cr_sCondition3_);
                                        _fragId.c.SyncParent();
                                        // Only one handler is ever added, since the section is
                                        // returned as soon as it parses; _cFor is null when FOR
                                        // was absent or dropped on the retry.
                                        return CreateExceptionHandlerSection(_cId_2, _cAId, _cFor, _cr_sCondition);
                                    }
                                    else
                                    {
                                        _fragId.c.Rollback();
                                    }

                                    // After a failed attempt the list is trimmed to its earlier
                                    // size; nothing had been added yet, so it is still null here.
                                    MatcherOps.SetLength<SqlExceptionHandler>(_cr_sCondition, _cr_sCondition_match_count);
                                }

                                // Bit 1 clear means no retry has run; Restore returns to the mark
                                // before FOR, bit 1 is set, and the loop tries the handler once
                                // more without FOR.
                                if ((((_altId & ((System.UInt32)1L))) == 0U))
                                {
                                    _fragId.c.Restore();
                                    _altId |= ((System.UInt32)1L);
                                    _cFor = _cForId;
                                    _tryHandler = true;
                                    continue;
                                }

                                // Both passes failed: the FOR mark is rolled back and the loop
                                // exits to the reset and a null return.
                                _fragId.c.Rollback();
                                break;
                            }
                        }
                        else
                        {
                            _fragId.c.Rollback();
                        }
                    }
                }
                _fragId.c.Reset(cur_fragId_index);
            }

            return null;
        }

        /// <summary>
        /// Parses the query of a cursor FOR loop in two alternatives, each with an optional leading
        /// CursorCall. The first wants ( query ) and accepts it only when some token follows the
        /// closing parenthesis and is none of MINUSSET, UNION, INTERSECT or EXCEPT. The second
        /// takes a bare Query and passes null for both parentheses. Each alternative tries first
        /// with the cursor call and then once without it, so up to four attempts come before null
        /// is returned.
        /// </summary>
        protected override SqlForQueryBody ForQueryBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            uint _altId = 0U;
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                // Cursor call for this alternative; _cAlias2_ below keeps its null starting value
                // for the retry.
                SqlCursorCall _cAlias = null;
                Token _cB = null;
                bool _tryBody;
                _fragId.c.Save();
                // Clears bit 16 (the mask keeps every bit but 16), the retry flag of the first
                // alternative.
                _altId &= ((System.UInt32)4294967279L);
                SqlCursorCall _cAlias2_ = _cAlias;
                _fragId.c.Save();
                SqlCursorCall _tmpSqlCursorCall;
                // When the cursor call fails, _tryBody is false and the first pass is skipped; the
                // retry then tries the parenthesised body from the mark before the cursor call.
                if (((_tmpSqlCursorCall = CursorCall(_fragId.c.CreateFragment())).MλIsFail()) != true)
                {
                    _fragId.c.Sync();
                    _fragId.c.Commit();
                    var _tmpSqlCursorCall2_ = _tmpSqlCursorCall;
                    _cAlias = _tmpSqlCursorCall2_;
                    _tryBody = true;
                }
                else
                {
                    _fragId.c.Rollback();
                    _tryBody = false;
                }

                while (true)
                {
                    // _tryBody short-circuits MoveNext, so a skipped pass reads no token.
                    if (_tryBody && _fragId.c.MoveNext())
                    {
                        if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                        {
                            this.MλFailed(_fragId.c.Value);
                        }
                        else
                        {
                            this.MλMatched(_fragId.c.Value);
                            Token _cLP = _fragId.c.Value;
                            _fragId.c.Save();
                            ISqlQuery _cI;
                            // The query inside the parentheses gets its own fragment; on failure
                            // it is rolled back and the pass ends without a node.
                            if (((_cI = Query(_fragId.c.CreateFragment())).MλIsFail()) != true)
                            {
                                _fragId.c.Sync();
                                _fragId.c.Commit();
                                var _cIId = _cI;
                                if (_fragId.c.MoveNext())
                                {
                                    if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(_fragId.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(_fragId.c.Value);
                                        // Reads the token after the closing parenthesis into _cB.
                                        // When there is none, this pass does not return, and
                                        // control falls to the retry and then to the second
                                        // alternative.
                                        if (MatcherOps.GetRelativeItem<Token>(ref _fragId.c, 1, ref _cB))
                                        {
                                            // Clears bits 8, 4, 2 and 1 so each of the UNION,
                                            // INTERSECT and EXCEPT checks below runs exactly once
                                            // on this pass.
                                            _altId &= ((System.UInt32)4294967287L);
                                            _altId &= ((System.UInt32)4294967291L);
                                            _altId &= ((System.UInt32)4294967293L);
                                            _altId &= ((System.UInt32)4294967294L);
                                            // A MINUSSET token after the parenthesis is matched
                                            // but not returned: control leaves this chain and
                                            // reaches the retry, so that form is left to the
                                            // second alternative.
                                            if (_cB is null || !_cB.MλMatch(Tokens._MINUSSET, this, default(RObjectType)))
                                            {
                                                this.MλFailed(_cB);
                                                bool _isSetOperator = false;
                                                // The three set-operator checks run in order, and
                                                // _isSetOperator skips the rest after the first
                                                // match.
                                                if ((((_altId & ((System.UInt32)1L))) == 0U))
                                                {
                                                    _altId |= ((System.UInt32)1L);
                                                    if (_cB is not null && _cB.MλMatch(Tokens._UNION, this, default(RObjectType)))
                                                    {
                                                        this.MλMatched(_cB);
                                                        _isSetOperator = true;
                                                    }
                                                    else
                                                    {
                                                        this.MλFailed(_cB);
                                                    }
                                                }

                                                if (!_isSetOperator && (((_altId & ((System.UInt32)2L))) == 0U))
                                                {
                                                    _altId |= ((System.UInt32)2L);
                                                    if (_cB is not null && _cB.MλMatch(Tokens._INTERSECT, this, default(RObjectType)))
                                                    {
                                                        this.MλMatched(_cB);
                                                        _isSetOperator = true;
                                                    }
                                                    else
                                                    {
                                                        this.MλFailed(_cB);
                                                    }
                                                }

                                                if (!_isSetOperator && (((_altId & ((System.UInt32)4L))) == 0U))
                                                {
                                                    _altId |= ((System.UInt32)4L);
                                                    if (_cB is not null && _cB.MλMatch(Tokens._EXCEPT, this, default(RObjectType)))
                                                    {
                                                        this.MλMatched(_cB);
                                                        _isSetOperator = true;
                                                    }
                                                    else
                                                    {
                                                        this.MλFailed(_cB);
                                                    }
                                                }

                                                // Example: ( query ) followed by any token other
                                                // than the four set operators returns here with the
                                                // parenthesised body; ( query ) UNION ... falls
                                                // through, so the whole set operation is tried by
                                                // the bare-Query alternative.
                                                if (!_isSetOperator)
                                                {
                                                    Token _cRP = _fragId.c.Value;
                                                    _fragId.c.SyncParent();
                                                    // Nodes from this alternative carry both parenthesis
                                                    // tokens; the first argument is null in both
                                                    // alternatives.
                                                    return CreateForQueryBody(null, _cAlias, _cLP, _cIId, _cRP);
                                                }
                                            }
                                            else
                                            {
                                                this.MλMatched(_cB);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _fragId.c.Rollback();
                            }
                        }
                    }

                    // First pass over: set bit 16, Restore the mark taken before the cursor call,
                    // drop the alias and try the body once more with no cursor call.
                    if ((((_altId & ((System.UInt32)16L))) == 0U))
                    {
                        _altId |= ((System.UInt32)16L);
                        _fragId.c.Restore();
                        _cAlias = _cAlias2_;
                        _tryBody = true;
                        continue;
                    }

                    // Both passes failed; after the reset to the root index the second alternative
                    // runs on a fresh cursor.
                    _fragId.c.Rollback();
                    _fragId.c.Reset(cur_fragId_index);
                    break;
                }
            }

            // Second alternative: an optional cursor call followed by a Query with no surrounding
            // parentheses.
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                SqlCursorCall _cCursor = null;
                bool _tryQuery;
                _fragId.c.Save();
                // Clears bit 32, this alternative's retry flag; _altId carries over from the first
                // alternative, but only bit 32 is read below.
                _altId &= ((System.UInt32)4294967263L);
                SqlCursorCall _cCursor2_ = _cCursor;
                _fragId.c.Save();
                SqlCursorCall _tmpSqlCursorCall;
                if (((_tmpSqlCursorCall = CursorCall(_fragId.c.CreateFragment())).MλIsFail()) != true)
                {
                    _fragId.c.Sync();
                    _fragId.c.Commit();
                    _cCursor = _tmpSqlCursorCall;
                    _tryQuery = true;
                }
                else
                {
                    _fragId.c.Rollback();
                    _tryQuery = false;
                }

                while (true)
                {
                    // _tryQuery is false on the first pass when the cursor call did not parse, so
                    // the query is tried only on the retry.
                    if (_tryQuery)
                    {
                        _fragId.c.Save();
                        ISqlQuery _tmpISqlQuery;
                        if (((_tmpISqlQuery = Query(_fragId.c.CreateFragment())).MλIsFail()) != true)
                        {
                            _fragId.c.Sync();
                            _fragId.c.Commit();
                            var _tmpISqlQuery2_ = _tmpISqlQuery;
                            _fragId.c.SyncParent();
                            // A bare query has no parenthesis tokens, so both are passed as null.
                            return CreateForQueryBody(null, _cCursor, null, _tmpISqlQuery2_, null);
                        }
                        else
                        {
                            _fragId.c.Rollback();
                        }
                    }

                    // Same single retry as the first alternative, keyed on bit 32: restore to
                    // before the cursor call and parse the query alone.
                    if ((((_altId & ((System.UInt32)32L))) == 0U))
                    {
                        _altId |= ((System.UInt32)32L);
                        _fragId.c.Restore();
                        _cCursor = _cCursor2_;
                        _tryQuery = true;
                        continue;
                    }

                    _fragId.c.Rollback();
                    _fragId.c.Reset(cur_fragId_index);
                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a comma-separated list of exception conditions followed by one handler statement
        /// into a SqlExceptionHandler. Seq fills both the condition list and the list of comma
        /// tokens; ConditionHandlerStatement supplies the statement, which is wrapped in a
        /// one-element list. A failure of either part resets to the root index and returns null.
        /// </summary>
        protected override SqlExceptionHandler ExceptionHandler(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                _fragId.c.Save();
                IList<SqlExceptionCondition> _cr_sConditionId = null;
                IList<Token> _cr_sCondition_Comma = null;
                // Seq gets ExceptionCondition as the element parser, COMMA as the separator and 1
                // and Int32.MaxValue as its last two arguments, so at least one condition is
                // needed. Example: A , B gives two conditions and one comma token.
                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<SqlExceptionCondition, TdParser>(this, _fragId.c.CreateFragment(), new BaseParser.SequenceElementParser<SqlExceptionCondition, TdParser>((TdParser p, Fragment<Token> s2) => p.ExceptionCondition(s2)), Tokens._COMMA, ref _cr_sConditionId, ref _cr_sCondition_Comma, false, 1, System.Int32.MaxValue)) == true)
                {
                    _fragId.c.Rollback();
                }
                else
                {
                    _fragId.c.Sync();
                    _fragId.c.Commit();
                    _fragId.c.Save();
                    ISqlStatement _tmpISqlStatement;
                    // The single handler statement must follow the last condition directly; if it
                    // fails, the conditions already committed are discarded by the reset below.
                    if (((_tmpISqlStatement = ConditionHandlerStatement(_fragId.c.CreateFragment())).MλIsFail()) != true)
                    {
                        _fragId.c.Sync();
                        _fragId.c.Commit();
                        var _tmpISqlStatement2_ = _tmpISqlStatement;
                        IList<ISqlStatement> _cr_sStatement = null;
                        // The list starts null and receives exactly this one statement.
                        MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref _cr_sStatement, _tmpISqlStatement2_);
                        _fragId.c.SyncParent();
                        // The first and fourth arguments are null; the comma tokens are passed on
                        // alongside the conditions.
                        return CreateExceptionHandler(null, _cr_sConditionId, _cr_sCondition_Comma, null, _cr_sStatement);
                    }
                    else
                    {
                        _fragId.c.Rollback();
                    }
                }

                _fragId.c.Reset(cur_fragId_index);
            }

            return null;
        }

        /// <summary>
        /// Accepts name CONDITION as a condition handler built by CreateConditionHandler. Any other
        /// input, including a name not followed by CONDITION, is reset to the root index and handed
        /// to the base rule with the original fragment s. Because DeclareExceptionHandler calls
        /// this rule right after DECLARE, DECLARE name CONDITION goes down the same path as the
        /// base rule's handlers.
        /// </summary>
        protected override ISqlExceptionActionHandler ContinueOrExitHandler(in Fragment<Token> s)
        {
            CursorForFragment<Token> _fragId;
            if (s.MλAlloc(out _fragId))
            {
                int cur_fragId_index = _fragId.c.RootIndex;
                SqlName _tmpSqlName;
                _fragId.c.Save();
                if (((_tmpSqlName = Name(_fragId.c.CreateFragment())).MλIsFail()) != true)
                {
                    _fragId.c.Sync();
                    _fragId.c.Commit();
                    var _tmpSqlName2_ = _tmpSqlName;
                    if (_fragId.c.MoveNext())
                    {
                        // The name alone is not enough; without CONDITION next, control falls to
                        // the reset and the base rule.
                        if (_fragId.c.Value is null || !_fragId.c.Value.MλMatch(Tokens._CONDITION, this, default(RObjectType)))
                        {
                            this.MλFailed(_fragId.c.Value);
                        }
                        else
                        {
                            this.MλMatched(_fragId.c.Value);
                            Token _cr_aCONDITION = _fragId.c.Value;
                            _fragId.c.SyncParent();
                            return CreateConditionHandler(_tmpSqlName2_, _cr_aCONDITION);
                        }
                    }
                }
                else
                {
                    _fragId.c.Rollback();
                }

                _fragId.c.Reset(cur_fragId_index);
            }

            // Reached after any failure above and whenever MλAlloc yields no cursor; the base rule
            // gets s, not the cursor.
            return base.ContinueOrExitHandler(s);
        }
    }
}
