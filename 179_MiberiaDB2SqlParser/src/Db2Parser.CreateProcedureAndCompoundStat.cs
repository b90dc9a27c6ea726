/*
 * Parses DB2 procedure definitions, routine invocations, BEGIN…END compound statements and DECLARE
 * TYPE declarations into syntax-tree nodes. Each method takes a token fragment and opens a cursor
 * over it, then calls sub-parsers on child fragments. Each sub-parse is bracketed with Save,
 * followed by Sync/Commit on success or Rollback on failure. Optional elements are tried first. If
 * a later required element fails, the method restores the cursor to before the optional element
 * and retries without it. Bits in a local _state word record which optional elements were already
 * dropped, so each is dropped at most once and the retries end. Any failure resets the cursor to
 * the fragment's starting root index and returns null.
 */
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using ParserToken = Zenletia.Parsers.Coco.Token;
using System;
using Miberia.AnsiSql.AST;
using System.Collections;
using System.Collections.Concurrent;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.DB2.Sql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
    /// <summary>
    /// Partial class for Db2Parser.
    /// </summary>
    public partial class Db2Parser : SqlParser
    {
        #region GetMine

        /// <summary>
        /// Matches a procedure start, a name, an optional parameter list, zero or more routine
        /// characteristics and a routine body, in that order, and builds the node with
        /// CreateCreateProcedure. The start and the name must match on the first try. Only the
        /// parameter list is backtracked. So if the body fails after a parameter list was taken,
        /// the characteristics and body are parsed again from where the list began, with no
        /// parameters.
        /// </summary>
        protected override SqlCreateProcedure CreateProcedure(in Fragment<ParserToken> s, bool isNested)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            // Bit 0 is set once the pass without a parameter list has started. Seeing it set again
            // means both alternatives have failed.
            uint _state = 0;
            int _pos = 0;
            SqlProcedureStart procStartOp = null;
            SqlProcedureStart procStart = null;
            SqlName nameOp = null;
            SqlName name = null;
            SqlParameterList paramsOp = null;
            SqlParameterList @params = null;
            ISqlRoutineCharacteristic characteristic = null;
            IList<ISqlRoutineCharacteristic> chars = null;
            SqlRoutineBody bodyOp = null;
            SqlRoutineBody body = null;
            int _chars_matchCount = 0;
            // Holds the parameter value from before the optional attempt. It is restored when the
            // list is dropped, so a dropped list leaves @params null.
            SqlParameterList savedParams = @params;
            // If no cursor can be opened over the fragment, the method returns null before any
            // cursor state is touched.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            // The starting root index that every failure path resets to, so a failed call consumes
            // no tokens.
            _pos = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            // The procedure start is required. On failure the method rolls back the checkpoint,
            // resets to _pos and returns null, and nothing after it is tried.
            procStartOp = this.ProcedureStart(in fragment);
            if (FailOps.MλIsFail(procStartOp))
            {
                cursor.c.Rollback();
                cursor.c.Reset(_pos);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            procStart = procStartOp;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            nameOp = this.Name(in fragment);
            if (FailOps.MλIsFail(nameOp))
            {
                cursor.c.Rollback();
                cursor.c.Reset(_pos);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            name = nameOp;

            // The outer Save marks the point that Restore returns to when the parameter list is
            // dropped. The inner Save at the next step is the one undone by the Rollback of a
            // failed list.
            cursor.c.Save();
            _state &= 0xFFFFFFFE;
            savedParams = @params;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            paramsOp = this.ParameterList(in fragment);
            // When the list itself does not match, the flag is already true on entry to the loop.
            // The first pass then goes straight to the no-parameter alternative, and only one pass
            // is made.
            bool retryWithoutParams = FailOps.MλIsFail(paramsOp);
            if (retryWithoutParams)
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                @params = paramsOp;
            }

            // Runs at most twice: once with the parameter list, if it matched, and once without
            // it. The second failure finds bit 0 set and returns null.
            while (true)
            {
                if (retryWithoutParams)
                {
                    if ((_state & 0x1) != 0)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(_pos);
                        return null;
                    }

                    _state |= 1;
                    // Rewinds to the outer checkpoint, so the tokens the dropped list had consumed
                    // are parsed again as characteristics or body.
                    cursor.c.Restore();
                    @params = savedParams;
                }

                // Characteristics that were added on an earlier pass are cut from chars, so each
                // pass starts with an empty list and SetLength keeps only what this pass matched.
                _chars_matchCount = 0;
                BindingOps.SetLength<ISqlRoutineCharacteristic>(chars, _chars_matchCount);

                while (true)
                {
                    cursor.c.Save();

                    fragment = cursor.c.CreateFragment();
                    characteristic = this.RoutineCharacteristics(in fragment);
                    if (FailOps.MλIsFail(characteristic))
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding receives chars by reference, so the list can be created on the
                    // first match. That is why the count is read with a null check.
                    BindingOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref chars, characteristic);
                    _chars_matchCount = chars == null ? 0 : chars.Count;
                }
                // Trims the list to the number of characteristics committed in this pass. The loop
                // ends on the first characteristic that fails, whose checkpoint was already rolled
                // back.
                BindingOps.SetLength<ISqlRoutineCharacteristic>(chars, _chars_matchCount);

                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                // The body is required. It is the only step whose failure can send control back to
                // retry without the parameter list.
                bodyOp = this.RoutineBody(in fragment);
                if (!FailOps.MλIsFail(bodyOp))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    body = bodyOp;
                    // SyncParent hands the cursor's final position back to the enclosing fragment
                    // before the node is built from the matched parts.
                    cursor.c.SyncParent();
                    return base.CreateCreateProcedure(procStart, name, @params, chars, body);
                }

                // Example: the list matched but the body failed. Rollback undoes the body attempt,
                // and the flag makes the next pass set bit 0, Restore to before the list and try
                // again. A second body failure then returns null.
                cursor.c.Rollback();
                retryWithoutParams = true;
            }
        }


        #endregion

        /// <summary>
        /// Matches a left parenthesis, a comma-separated sequence of parameter declarations and a
        /// right parenthesis. It returns the node from CreateParameterList, or null with the cursor
        /// reset to its start.
        /// </summary>
        protected override SqlParameterList ParameterList(in Fragment<ParserToken> s)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            int _pos = 0;
            ParserToken leftOp = null;
            IList<SqlParameterDeclaration> declsOp = null;
            IList<ParserToken> seps = null;
            ParserToken rightOp = null;

            // (lpar:_LPAR ⊢ declsOp:list(element:parameterDecl, separator:COMMA, recovery:ParameterDeclarationRecovery, factory:SqlParameterDeclarationValue.Factory) rpar:_RPAR ⊣)
            if (s.MλAlloc(ref cursor))
            {
                _pos = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null token value counts as a mismatch, so MλMatch is only called on a real
                    // token.
                    bool leftMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                    if (!leftMatched)
                    {
                        // The mismatched token is reported through MλFailed. Control then falls to
                        // the shared reset at the end of the method instead of returning here.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        leftOp = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Base Seq parses the declarations with ParameterDeclaration, takes commas
                        // as separators and fills declsOp and seps by reference.
                        // ParameterDeclarationRecovery and SqlParameterDeclarationValue.Factory
                        // are passed through to it. If the sequence fails, the checkpoint is
                        // rolled back and the whole list fails, even though the left parenthesis
                        // had matched.
                        if (NullableFailOps.MλIsFail(base.Seq<SqlParameterDeclaration, Db2Parser, SqlParameterDeclarationValue>(this, in fragment, new SequenceElementParser<SqlParameterDeclaration, Db2Parser>((p, s2) => p.ParameterDeclaration(in s2)), AnsiTokens._COMMA, ParameterDeclarationRecovery, SqlParameterDeclarationValue.Factory, ref declsOp, ref seps, false, 0, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(_pos);
                            return null;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // A missing or mismatched right parenthesis also falls through to the
                        // reset below. The committed sequence is then not returned.
                        if (cursor.c.MoveNext())
                        {
                            bool rightMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                            if (!rightMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                rightOp = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateParameterList(leftOp, declsOp, seps, rightOp);
                            }
                        }
                    }
                }
            }

            // Shared failure exit for running out of tokens or a parenthesis mismatch. The cursor
            // goes back to _pos before null is returned.
            cursor.c.Reset(_pos);
            return null;
        }

        #region GetMine

        /// <summary>
        /// Matches a required name followed by an optional argument list. The node from
        /// CreateRoutineInvocation carries a null argument list when none matched. A failed name
        /// returns null.
        /// </summary>
        protected override SqlRoutineInvocation RoutineInvocation(in Fragment<ParserToken> s)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            int _pos = 0;
            SqlName nameOp = null;
            SqlName name = null;
            SqlArgumentList argsOp = null;
            SqlArgumentList args = null;
            SqlArgumentList savedArgs = args;
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            _pos = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            nameOp = this.Name(in fragment);
            if (FailOps.MλIsFail(nameOp))
            {
                cursor.c.Rollback();
                cursor.c.Reset(_pos);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            name = nameOp;

            // Outer checkpoint for the optional argument list. Restore returns here if the list
            // fails, so a failed attempt consumes no tokens.
            cursor.c.Save();
            savedArgs = args;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            // A failed argument list is not an error. The checkpoint is rolled back, the cursor is
            // restored and args keeps its earlier null value.
            argsOp = this.ArgumentList(in fragment);
            if (FailOps.MλIsFail(argsOp))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                args = savedArgs;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                args = argsOp;
            }

            cursor.c.SyncParent();
            return CreateRoutineInvocation(name, args);
        }


        #endregion

        #region GetMine

        /// <summary>
        /// Matches BEGIN, an optional atomic option, zero or more statements, an optional exception
        /// handler section, a required END and an optional trailing name. It then builds the node
        /// with CreateCompoundStat. If END is missing, the parser backtracks in two stages: first
        /// it drops the handler section, then it drops the atomic option and reparses the
        /// statements.
        /// </summary>
        protected override SqlCompoundStat CompoundStat(in Fragment<ParserToken> s)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            // Bit 2 (0x4) records that the atomic option has been dropped, and bit 1 (0x2) that
            // the handler section has been dropped.
            uint _state = 0;
            int _pos = 0;
            ParserToken begin = null;
            Db2AtomicOption atomicOp = null;
            Db2AtomicOption atomic = null;
            ISqlStatement statement = null;
            IList<ISqlStatement> stats = null;
            SqlExceptionHandlerSection handlerOp = null;
            SqlExceptionHandlerSection handler = null;
            ParserToken endOp = null;
            ParserToken end = null;
            SqlName nameOp = null;
            SqlName name = null;
            SqlName savedName = name;
            SqlExceptionHandlerSection savedHandler = handler;
            int _stats_matchCount = 0;
            Db2AtomicOption savedAtomic = atomic;
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            _pos = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(_pos);
                return null;
            }

            // BEGIN is matched directly on the next token. A mismatch is reported and the cursor
            // is reset before null is returned.
            bool beginMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._BEGIN, this, default(RObjectType));
            if (!beginMatched)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(_pos);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            begin = cursor.c.Value;

            cursor.c.Save();
            // Clears the atomic-dropped bit before the only attempt at the atomic option.
            _state &= 0xFFFFFFFB;
            savedAtomic = atomic;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            atomicOp = this.AtomicOption(in fragment);
            bool atomicFailed = FailOps.MλIsFail(atomicOp);
            if (atomicFailed)
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                atomic = atomicOp;
            }

            while (true)
            {
                // Dropping the atomic option a second time means every combination has failed, so
                // the method returns null. Otherwise Restore rewinds to before the option, and the
                // tokens it had consumed are offered to the statement parser.
                if (atomicFailed)
                {
                    if ((_state & 0x4) != 0)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(_pos);
                        return null;
                    }

                    _state |= 4;
                    cursor.c.Restore();
                    atomic = savedAtomic;
                }

                // Each outer pass rebuilds the statement list from empty. Statements bound on a
                // pass that included the atomic option do not carry over.
                _stats_matchCount = 0;
                BindingOps.SetLength<ISqlStatement>(stats, _stats_matchCount);

                while (true)
                {
                    cursor.c.Save();

                    fragment = cursor.c.CreateFragment();
                    // Each statement is parsed with SemicolonFollow passed to LanguageStatement.
                    // The loop stops at the first statement that fails, and that checkpoint is
                    // rolled back.
                    statement = this.LanguageStatement(in fragment, SemicolonFollow);
                    if (FailOps.MλIsFail(statement))
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref stats, statement);
                    _stats_matchCount = stats == null ? 0 : stats.Count;
                }
                BindingOps.SetLength<ISqlStatement>(stats, _stats_matchCount);

                cursor.c.Save();
                // The handler-dropped bit is cleared on every outer pass. After the atomic option
                // is dropped, the handler section gets a fresh attempt and can be dropped once
                // more.
                _state &= 0xFFFFFFFD;
                savedHandler = handler;

                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                handlerOp = this.ExceptionHandlerSection(in fragment);
                bool handlerFailed = FailOps.MλIsFail(handlerOp);
                if (handlerFailed)
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    handler = handlerOp;
                }

                // Tries END with the handler section, if it matched, and then without it. A second
                // END failure breaks out, which moves the backtracking to the atomic option.
                while (true)
                {
                    if (handlerFailed)
                    {
                        if ((_state & 0x2) != 0)
                        {
                            cursor.c.Rollback();
                            break;
                        }

                        _state |= 2;
                        cursor.c.Restore();
                        handler = savedHandler;
                    }

                    // EXPECT reads END through the cursor directly. When it fails, the handler is
                    // marked failed and the loop retries, or breaks if the handler was already
                    // dropped.
                    endOp = base.EXPECT(ref cursor.c, EndExpect);
                    if (FailOps.MλIsFail(endOp))
                    {
                        handlerFailed = true;
                        continue;
                    }

                    end = endOp;

                    cursor.c.Save();
                    savedName = name;

                    cursor.c.Save();

                    fragment = cursor.c.CreateFragment();
                    // The trailing name after END is parsed with TokenEnd and is optional. If it
                    // fails, the cursor is restored and name stays null.
                    nameOp = this.Name(in fragment, TokenEnd);
                    if (FailOps.MλIsFail(nameOp))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        name = savedName;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameOp;
                    }

                    cursor.c.SyncParent();
                    return CreateCompoundStat(begin, atomic, stats, handler, end, name);
                }

                // Example: in "BEGIN ATOMIC s; x" END fails. The handler is dropped, and END fails
                // again. The atomic option is dropped, and the statements are reparsed from
                // ATOMIC. A final END failure returns null.
                atomicFailed = true;
            }
        }


        #endregion

        #region GetMine

        /// <summary>
        /// Matches DECLARE, then a name, an optional TYPE keyword before or after the name, an
        /// optional AS, and a required data type. It builds the node with CreateTypeDeclaration.
        /// When the data type fails, the optional parts are dropped from the innermost outward:
        /// first AS, then a TYPE after the name, then a TYPE before it. The method returns null
        /// only after every combination has failed.
        /// </summary>
        protected virtual Db2TypeDeclaration TypeDeclaration(in Fragment<ParserToken> s)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            // Bit 2 (0x4) marks the TYPE before the name as dropped, bit 1 (0x2) the TYPE after
            // the name, and bit 0 (0x1) the AS keyword.
            uint _state = 0;
            int _pos = 0;
            ParserToken declareToken = null;
            ParserToken typeToken = null;
            SqlName nameOp = null;
            SqlName name = null;
            ParserToken asToken = null;
            SqlDataType dataTypeOp = null;
            SqlDataType dataType = null;
            ParserToken savedAs = asToken;
            ParserToken savedSecondType = typeToken;
            ParserToken savedType = typeToken;
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            _pos = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(_pos);
                return null;
            }

            bool declareMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._DECLARE, this, default(RObjectType));
            if (!declareMatched)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(_pos);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            declareToken = cursor.c.Value;

            cursor.c.Save();
            bool typeFailed = false;
            if (!cursor.c.MoveNext())
            {
                // At end of input the bit is set but typeFailed stays false. The name is still
                // attempted, and its failure then returns null without a second pass.
                _state |= 4;
            }
            else
            {
                _state &= 0xFFFFFFFB;
                savedType = typeToken;
                bool typeMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TYPE, this, default(RObjectType));
                if (!typeMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    typeFailed = true;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    typeToken = cursor.c.Value;
                }
            }

            // Example: in "DECLARE t TYPE AS x" the token t is not TYPE. The first pass restores
            // the cursor, sets bit 2 and parses t as the name. TYPE is then taken after the name.
            while (true)
            {
                if (typeFailed)
                {
                    if ((_state & 0x4) != 0)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(_pos);
                        return null;
                    }

                    cursor.c.Restore();
                    _state |= 4;
                    typeToken = savedType;
                }

                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                // The name is required. Its failure is handled like a failed TYPE, so the parse is
                // retried without the leading TYPE or abandoned if that TYPE was already dropped.
                nameOp = this.Name(in fragment);
                if (FailOps.MλIsFail(nameOp))
                {
                    cursor.c.Rollback();
                    typeFailed = true;
                    continue;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                name = nameOp;

                cursor.c.Save();
                bool secondTypeFailed = false;
                if (!cursor.c.MoveNext())
                {
                    _state |= 2;
                }
                else
                {
                    _state &= 0xFFFFFFFD;
                    savedSecondType = typeToken;
                    // TYPE is taken at most once. If it already matched before the name, the
                    // second slot is skipped at once, and its restore keeps the first token
                    // because savedSecondType holds it.
                    if (typeToken != null)
                    {
                        secondTypeFailed = true;
                    }
                    else
                    {
                        bool secondTypeMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TYPE, this, default(RObjectType));
                        if (!secondTypeMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                            secondTypeFailed = true;
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            typeToken = cursor.c.Value;
                        }
                    }
                }

                while (true)
                {
                    if (secondTypeFailed)
                    {
                        if ((_state & 0x2) != 0)
                        {
                            cursor.c.Rollback();
                            break;
                        }

                        cursor.c.Restore();
                        _state |= 2;
                        typeToken = savedSecondType;
                    }

                    // Checkpoint before the optional AS. Restore returns here when AS is dropped,
                    // so the data type parse then starts at the token AS had consumed.
                    cursor.c.Save();
                    bool asFailed = false;
                    if (!cursor.c.MoveNext())
                    {
                        _state |= 1;
                    }
                    else
                    {
                        _state &= 0xFFFFFFFE;
                        savedAs = asToken;
                        bool asMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._AS, this, default(RObjectType));
                        if (!asMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                            asFailed = true;
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            asToken = cursor.c.Value;
                        }
                    }

                    while (true)
                    {
                        if (asFailed)
                        {
                            if ((_state & 0x1) != 0)
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Restore();
                            _state |= 1;
                            asToken = savedAs;
                        }

                        cursor.c.Save();

                        fragment = cursor.c.CreateFragment();
                        // The data type is the required last element. Each failure drops one more
                        // optional element and retries, and the retries stop once every bit is
                        // set.
                        dataTypeOp = this.TypeDeclarationDataType(in fragment);
                        if (FailOps.MλIsFail(dataTypeOp))
                        {
                            cursor.c.Rollback();
                            asFailed = true;
                            continue;
                        }

                        cursor.c.Sync();
                        cursor.c.Commit();
                        dataType = dataTypeOp;
                        cursor.c.SyncParent();
                        // SyncParent passes the final position to the enclosing fragment. Any
                        // optional token that did not match is passed as null.
                        return CreateTypeDeclaration(declareToken, typeToken, name, asToken, dataType);
                    }

                    // Both AS alternatives failed, so the TYPE-after-name slot is dropped or, if
                    // it was already dropped, control leaves this loop.
                    secondTypeFailed = true;
                }

                // Every alternative after the name failed, so control returns to the outer loop to
                // drop the leading TYPE or return null.
                typeFailed = true;
            }
        }


        #endregion

        #region GetMine

        /// <summary>
        /// Ordered choice among an array, a distinct and a row data type. A new cursor is opened
        /// over the same fragment for each alternative, and the first one that succeeds is
        /// returned. A later alternative is never tried once an earlier one has matched, even if it
        /// would consume more tokens.
        /// </summary>
        protected virtual SqlDataType TypeDeclarationDataType(in Fragment<ParserToken> s)
        {
            Fragment<ParserToken> fragment;
            CursorForFragment<ParserToken> cursor = default(CursorForFragment<ParserToken>);
            int _pos = 0;
            Db2ArrayDataType arrayOp = null;
            Db2ArrayDataType array = null;
            if (s.MλAlloc(ref cursor))
            {
                _pos = cursor.c.RootIndex;
                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                arrayOp = this.ArrayDataType(in fragment);
                if (FailOps.MλIsFail(arrayOp))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    array = arrayOp;
                    cursor.c.SyncParent();
                    return array;
                }
            }

            // Puts the cursor back at the fragment start before the next alternative is tried, so
            // each alternative sees the same tokens.
            cursor.c.Reset(_pos);

            Db2DistinctDataType distinctOp = null;
            Db2DistinctDataType distinct = null;
            if (s.MλAlloc(ref cursor))
            {
                _pos = cursor.c.RootIndex;
                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                distinctOp = this.DistinctDataType(in fragment);
                if (FailOps.MλIsFail(distinctOp))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    distinct = distinctOp;
                    cursor.c.SyncParent();
                    return distinct;
                }
            }

            cursor.c.Reset(_pos);

            Db2RowDataType rowOp = null;
            Db2RowDataType row = null;
            if (s.MλAlloc(ref cursor))
            {
                _pos = cursor.c.RootIndex;
                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                rowOp = this.RowDataType(in fragment);
                if (FailOps.MλIsFail(rowOp))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    row = rowOp;
                    cursor.c.SyncParent();
                    return row;
                }
            }

            // All three alternatives failed. The cursor is reset and null is returned.
            cursor.c.Reset(_pos);
            return null;
        }

        #endregion
    }
}
