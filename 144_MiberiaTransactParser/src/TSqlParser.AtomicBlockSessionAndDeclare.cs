/*
 * Recognises a T-SQL atomic-block WITH clause and its settings, plus local variable declarations,
 * compound assignment options and ODBC brace escapes, as rules of a backtracking token parser.
 * Each rule takes a cursor from its input fragment with MλAlloc and records the root index. It
 * tests tokens with MoveNext and MλMatch, or calls a sub-rule on a fragment created after a Save.
 * A failed sub-rule is undone with Rollback, while success runs Sync, Commit and finally
 * SyncParent before a Create factory builds the node. Any failure rewinds with Reset to the root
 * index and returns default, which calling rules detect with MλIsFail.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Transact.Sql.Ast;
using ObjectMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses WITH followed by a parenthesised settings list, returning the node from
        /// CreateAtomicBlockWith or default when either part is missing.
        /// </summary>
        protected virtual TSqlAtomicBlockWith AtomicBlockWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            Token _0_with = default;
            TSqlSessionSettings _0_settings = default;
            TSqlSessionSettings _1_sessionSettings = default;
            // MλAlloc fills the cursor from the fragment; when it yields nothing the method falls
            // straight through to the reset and returns default.
            if (s.MλAlloc(ref _))
            {
                // The root index is the rewind point that every failure path passes to Reset, so a
                // failed rule consumes no tokens.
                yield_location_in_current_method = _.c.RootIndex;
                if (_.c.MoveNext())
                {
                    if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._WITH, this))
                    {
                        MλFailed(_.c.Value);
                    }
                    else
                    {
                        MλMatched(_.c.Value);
                        _0_with = _.c.Value;
                        // The Save taken before the sub-rule is what Rollback returns to when
                        // SessionSettings fails, leaving the cursor just after WITH.
                        _.c.Save();

                        Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                        _0_settings = this.SessionSettings(in parsedElement_in_current_method);
                        if (ObjectMatcherOps.MλIsFail<TSqlSessionSettings>(_0_settings))
                        {
                            _.c.Rollback();
                        }
                        else
                        {
                            // Sync takes over the sub-rule's position and Commit drops the save;
                            // SyncParent then hands the final position to the caller's cursor
                            // before the node is built.
                            _.c.Sync();
                            _.c.Commit();
                            _1_sessionSettings = _0_settings;
                            _.c.SyncParent();
                            return CreateAtomicBlockWith(_0_with, _1_sessionSettings);
                        }
                    }
                }
            }
            // Reached on every failure: no token, a token other than WITH, or settings that did
            // not parse.
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Parses "(" argument { "," argument } ")" and passes the bracket tokens, the argument
        /// list and the separating commas to CreateSessionSettings.
        /// </summary>
        protected virtual TSqlSessionSettings SessionSettings(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            Token _0_lpar = default;
            IList<TSqlSessionSettingsArgument> _0_items = default;
            IList<Token> _0_commas = default;
            Token _0_rpar = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                if (_.c.MoveNext())
                {
                    if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this))
                    {
                        MλFailed(_.c.Value);
                    }
                    else
                    {
                        MλMatched(_.c.Value);
                        _0_lpar = _.c.Value;
                        _.c.Save();

                        Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                        // Seq calls SessionSettingsArgument repeatedly with COMMA as the
                        // separator, filling _0_items and _0_commas; 1 and int.MaxValue are passed
                        // as the bounds, and its result is tested as a nullable bool.
                        if (NullableMatcherOps.MλIsFail<bool>(this.Seq<TSqlSessionSettingsArgument, TSqlParser>(this, ref parsedElement_in_current_method, static delegate (TSqlParser p, Fragment<Token> s2)
                        {
                            return p.SessionSettingsArgument(in s2);
                        }, Tokens._COMMA, ref _0_items, ref _0_commas, false, 1, int.MaxValue)))
                        {
                            _.c.Rollback();
                        }
                        else
                        {
                            _.c.Sync();
                            _.c.Commit();
                            // The closing parenthesis is read only after the list is committed, so
                            // a missing RPAR drops through to the reset and the whole rule fails.
                            if (_.c.MoveNext())
                            {
                                if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this))
                                {
                                    MλFailed(_.c.Value);
                                }
                                else
                                {
                                    MλMatched(_.c.Value);
                                    _0_rpar = _.c.Value;
                                    _.c.SyncParent();
                                    return CreateSessionSettings(_0_lpar, _0_items, _0_commas, _0_rpar);
                                }
                            }
                        }
                    }
                }
            }
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Parses one "setting = expression" pair, where the setting comes from RequiredSetting and
        /// the value from Expression.
        /// </summary>
        protected virtual TSqlSessionSettingsArgument SessionSettingsArgument(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            TSqlRequiredAtomicBlockSetting _0_setting = default;
            TSqlRequiredAtomicBlockSetting _1_requiredSetting = default;
            Token _0_eq = default;
            SqlExpr _0_value = default;
            SqlExpr _1_sqlExpr = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                // No MoveNext here because the first element is a sub-rule, so the Save is taken
                // directly at the root position.
                _.c.Save();

                Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                _0_setting = this.RequiredSetting(in parsedElement_in_current_method);
                if (ObjectMatcherOps.MλIsFail<TSqlRequiredAtomicBlockSetting>(_0_setting))
                {
                    _.c.Rollback();
                }
                else
                {
                    _.c.Sync();
                    _.c.Commit();
                    _1_requiredSetting = _0_setting;
                    if (_.c.MoveNext())
                    {
                        if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._EQ, this))
                        {
                            MλFailed(_.c.Value);
                        }
                        else
                        {
                            MλMatched(_.c.Value);
                            _0_eq = _.c.Value;
                            _.c.Save();

                            parsedElement_in_current_method = _.c.CreateFragment();
                            // Expression takes its fragment by ref, unlike the in-parameter rules,
                            // so the same local is reused for the second sub-rule.
                            _0_value = this.Expression(ref parsedElement_in_current_method);
                            if (ObjectMatcherOps.MλIsFail<SqlExpr>(_0_value))
                            {
                                _.c.Rollback();
                            }
                            else
                            {
                                _.c.Sync();
                                _.c.Commit();
                                _1_sqlExpr = _0_value;
                                _.c.SyncParent();
                                // The committed setting, the EQ token and the committed expression
                                // go to the factory in source order.
                                return CreateSessionSettingsArgument(_1_requiredSetting, _0_eq, _1_sqlExpr);
                            }
                        }
                    }
                }
            }
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Tries two alternatives in turn: a lone LANGUAGE keyword, or TRANSACTION or TRAN followed
        /// by ISOLATION LEVEL. For example "TRAN ISOLATION LEVEL" fails the LANGUAGE test, fails
        /// the TRANSACTION test, then matches TRAN on the loop's second pass.
        /// </summary>
        protected virtual TSqlRequiredAtomicBlockSetting RequiredSetting(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            uint parsed_productions = 0U;
            int yield_location_in_current_method = default;
            Token _0_language = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                if (_.c.MoveNext())
                {
                    // LANGUAGE alone forms a complete setting, so a match returns at once from
                    // CreateAtomicLanguage.
                    if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._LANGUAGE, this))
                    {
                        MλFailed(_.c.Value);
                    }
                    else
                    {
                        MλMatched(_.c.Value);
                        _0_language = _.c.Value;
                        _.c.SyncParent();
                        return CreateAtomicLanguage(_0_language);
                    }
                }
            }
            // The first alternative is rewound before the second one allocates a fresh cursor from
            // the same fragment.
            _.c.Reset(yield_location_in_current_method);

            Token _0_transaction = default;
            Token _0_isolation = default;
            Token _0_level = default;
            bool matchedKeyword;
            // When the second allocation yields nothing, matchedKeyword stays false and the loop
            // only tries the TRAN test before breaking.
            if (!s.MλAlloc(ref _))
            {
                _.c.Restore();
                matchedKeyword = false;
            }
            else
            {
                yield_location_in_current_method = _.c.RootIndex;
                // With no token at all neither keyword can match, so the rule resets and fails at
                // once.
                if (!_.c.MoveNext())
                {
                    _.c.Reset(yield_location_in_current_method);
                    return default;
                }
                // This Save marks the position before the keyword; Restore in the loop comes back
                // to it so TRAN can be tried after a TRANSACTION attempt fails.
                _.c.Save();
                // Bit 0 of parsed_productions records that the TRAN spelling has already been
                // tried; clearing it lets the loop run its second pass.
                parsed_productions &= ~0b1U;
                matchedKeyword = _.c.Value != null && _.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this);
                if (matchedKeyword)
                {
                    MλMatched(_.c.Value);
                }
                else
                {
                    MλFailed(_.c.Value);
                }
            }
            // Runs at most twice: first with the TRANSACTION result, then with the TRAN result,
            // after which bit 0 is set and the loop breaks.
            while (true)
            {
                if (matchedKeyword)
                {
                    // _0_transaction keeps whichever spelling matched, so the node holds either a
                    // TRANSACTION or a TRAN token.
                    _0_transaction = _.c.Value;
                    if (_.c.MoveNext())
                    {
                        if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._ISOLATION, this))
                        {
                            MλFailed(_.c.Value);
                        }
                        else
                        {
                            MλMatched(_.c.Value);
                            _0_isolation = _.c.Value;
                            if (_.c.MoveNext())
                            {
                                if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._LEVEL, this))
                                {
                                    MλFailed(_.c.Value);
                                }
                                else
                                {
                                    MλMatched(_.c.Value);
                                    _0_level = _.c.Value;
                                    _.c.SyncParent();
                                    return CreateTransactionIsolationLevel(_0_transaction, _0_isolation, _0_level);
                                }
                            }
                        }
                    }
                    // A keyword that was not followed by both ISOLATION and LEVEL is undone here
                    // before the next alternative is tried.
                    _.c.Restore();
                }
                // The check comes after the keyword branch, so the TRAN match set on the previous
                // pass still gets its chance to build the node.
                if ((parsed_productions & 0b1U) != 0)
                {
                    break;
                }
                parsed_productions |= 0b1U;
                // The TRAN test reads the cursor's current value instead of calling MoveNext, so
                // it examines the same token the TRANSACTION test saw.
                matchedKeyword = _.c.Value != null && _.c.Value.MλMatch<RObjectType>(Tokens._TRAN, this);
                if (matchedKeyword)
                {
                    MλMatched(_.c.Value);
                }
                else
                {
                    MλFailed(_.c.Value);
                }
            }
            // Both spellings failed: the Save is rolled back and the cursor rewound to the root.
            _.c.Rollback();
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Parses one or more declaration items separated by commas and builds the statement body
        /// from the items and the comma tokens.
        /// </summary>
        protected override SqlDeclareStatementBody DeclarationItemList(in Fragment<Token> s)
        {
            // Here the cursor is named yield_location_in_current_method and the root index is held
            // in _, the reverse of the other rules.
            CursorForFragment<Token> yield_location_in_current_method = default;
            int _ = default;
            IList<ISqlDeclarationItem> _0_items = default;
            IList<Token> _0_commas = default;
            if (s.MλAlloc(ref yield_location_in_current_method))
            {
                _ = yield_location_in_current_method.c.RootIndex;
                yield_location_in_current_method.c.Save();

                Fragment<Token> parsedElement_in_current_method = yield_location_in_current_method.c.CreateFragment();
                // Each element comes from DeclareItemComma, with COMMA as the separator and bounds
                // of 1 and int.MaxValue.
                if (!NullableMatcherOps.MλIsFail<bool>(this.Seq<ISqlDeclarationItem, TSqlParser>(this, ref parsedElement_in_current_method, static delegate (TSqlParser p, Fragment<Token> s2)
                {
                    return p.DeclareItemComma(in s2);
                }, Tokens._COMMA, ref _0_items, ref _0_commas, false, 1, int.MaxValue)))
                {
                    yield_location_in_current_method.c.Sync();
                    yield_location_in_current_method.c.Commit();
                    yield_location_in_current_method.c.SyncParent();
                    return CreateDeclarationItemCommaList(_0_items, _0_commas);
                }
                else
                {
                    yield_location_in_current_method.c.Rollback();
                }
            }
            // Reset uses _, the saved root index, so a failed list leaves the caller's position
            // unchanged.
            yield_location_in_current_method.c.Reset(_);
            return default;
        }
        /// <summary>
        /// Delegates to LocalVariableDeclare and returns its item unchanged when it parses, or
        /// default after a reset when it does not.
        /// </summary>
        protected virtual ISqlDeclarationItem DeclareItemComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            ISqlDeclarationItem _0_item = default;
            ISqlDeclarationItem _1_declaration = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                _.c.Save();

                Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                _0_item = this.LocalVariableDeclare(in parsedElement_in_current_method);
                if (ObjectMatcherOps.MλIsFail<ISqlDeclarationItem>(_0_item))
                {
                    _.c.Rollback();
                }
                else
                {
                    _.c.Sync();
                    _.c.Commit();
                    _1_declaration = _0_item;
                    _.c.SyncParent();
                    return _1_declaration;
                }
            }
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        protected override ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            uint parsed_productions = 0U;
            int yield_location_in_current_method = default;
            SqlNameList _0_names = default;
            SqlNameList _1_nameslist = default;
            Token _0_as = default;
            SqlTypeAttribute _0_type = default;
            SqlTypeAttribute _1_typeattribute = default;
            SqlLocalVariableAssignExpression _0_value = default;
            SqlLocalVariableAssignExpression _1_assignment = default(SqlLocalVariableAssignExpression);
            // These two locals keep the default assignment and default AS token so that the retry
            // without AS and a missing assignment can put them back.
            SqlLocalVariableAssignExpression _parsedElement_in_current_method_or_tackleErrorTokenElement = _1_assignment;
            Token _parsedElement_in_current_method_or_tackleErrorTokenDelimiter = _0_as;
            // When allocation fails, no declaration node is built and the rule reports failure.
            if (!s.MλAlloc(ref _))
            {
                parsed_productions |= 0b1U;
                _.c.Restore();
                _1_assignment = _parsedElement_in_current_method_or_tackleErrorTokenElement;
                _.c.Reset(yield_location_in_current_method);
                return default;
            }
            yield_location_in_current_method = _.c.RootIndex;
            _.c.Save();

            Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
            _0_names = this.DeclareNameList(in parsedElement_in_current_method);
            if (ObjectMatcherOps.MλIsFail<SqlNameList>(_0_names))
            {
                _.c.Rollback();
                _.c.Reset(yield_location_in_current_method);
                return default;
            }
            _.c.Sync();
            _.c.Commit();
            _1_nameslist = _0_names;
            // The Save before the optional AS lets Restore return here when the type cannot be
            // parsed after AS.
            _.c.Save();
            bool asFailed = false;
            // Bit 1 means the path without AS has been taken; it is set at once when no token
            // follows the names, so the loop runs only one type attempt.
            if (!_.c.MoveNext())
            {
                parsed_productions |= 0b10U;
            }
            else
            {
                parsed_productions &= ~0b10U;
                // The fallback AS is captured before the match, so it stays default and the retry
                // pass builds a node with no AS token.
                _parsedElement_in_current_method_or_tackleErrorTokenDelimiter = _0_as;
                if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._AS, this))
                {
                    MλFailed(_.c.Value);
                    asFailed = true;
                }
                else
                {
                    MλMatched(_.c.Value);
                    _0_as = _.c.Value;
                }
            }
            // The first pass uses the AS outcome; a second pass, with AS treated as absent, runs
            // only when bit 1 is still clear.
            while (true)
            {
                if (!asFailed)
                {
                    _.c.Save();

                    parsedElement_in_current_method = _.c.CreateFragment();
                    // TypeAttribute reads from the cursor's current position, which is after AS
                    // when AS matched and directly after the names on the retry.
                    _0_type = this.TypeAttribute(ref parsedElement_in_current_method);
                    if (ObjectMatcherOps.MλIsFail<SqlTypeAttribute>(_0_type))
                    {
                        _.c.Rollback();
                    }
                    else
                    {
                        _.c.Sync();
                        _.c.Commit();
                        _1_typeattribute = _0_type;
                        _.c.Save();
                        // Bit 0 tracks whether the optional assignment was absent; either way the
                        // declaration is built, with _1_assignment default when no assignment
                        // parsed.
                        parsed_productions &= ~0b1U;
                        _parsedElement_in_current_method_or_tackleErrorTokenElement = _1_assignment;
                        _.c.Save();

                        parsedElement_in_current_method = _.c.CreateFragment();
                        _0_value = this.LocalVariableAssignExpression(ref parsedElement_in_current_method);
                        if (ObjectMatcherOps.MλIsFail<SqlLocalVariableAssignExpression>(_0_value))
                        {
                            // A failed assignment is rolled back and restored, so the tokens after
                            // the type are left for the caller.
                            _.c.Rollback();
                            parsed_productions |= 0b1U;
                            _.c.Restore();
                            _1_assignment = _parsedElement_in_current_method_or_tackleErrorTokenElement;
                        }
                        else
                        {
                            _.c.Sync();
                            _.c.Commit();
                            _1_assignment = _0_value;
                        }
                        _.c.SyncParent();
                        return CreateLocalVariableDeclare(_1_nameslist, _0_as, _1_typeattribute, _1_assignment);
                    }
                }
                // With bit 1 already set both paths have failed, so the loop ends and the whole
                // declaration fails.
                if ((parsed_productions & 0b10U) != 0)
                {
                    break;
                }
                // Restore goes back to the position after the names, and the AS token and asFailed
                // flag are cleared for the pass without AS.
                _.c.Restore();
                parsed_productions |= 0b10U;
                _0_as = _parsedElement_in_current_method_or_tackleErrorTokenDelimiter;
                asFailed = false;
            }
            // The name list committed earlier is undone along with everything else, so the caller
            // sees no tokens consumed.
            _.c.Rollback();
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Builds a name list from AtNameOrName elements separated by COMMA.
        /// </summary>
        protected virtual SqlNameList DeclareNameList(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            IList<SqlName> _0_items = default;
            IList<Token> _0_commas = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                _.c.Save();

                Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                // Here the bounds are 1 and 1 rather than 1 and int.MaxValue as in the other Seq
                // calls.
                if (!NullableMatcherOps.MλIsFail<bool>(this.Seq<SqlName, TSqlParser>(this, ref parsedElement_in_current_method, static delegate (TSqlParser p, Fragment<Token> s2)
                {
                    return p.AtNameOrName(in s2);
                }, Tokens._COMMA, ref _0_items, ref _0_commas, false, 1, 1)))
                {
                    _.c.Sync();
                    _.c.Commit();
                    _.c.SyncParent();
                    return CreateNameList(_0_items, _0_commas);
                }
                else
                {
                    _.c.Rollback();
                }
            }
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
        /// <summary>
        /// Tries the T-SQL compound assignment operator first and falls back to the base rule when
        /// it does not match.
        /// </summary>
        protected override ISqlColumnDefinitionOption AssignmentOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            Token _0_assigOp = default;
            Token _1_assigOpSimple = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                _.c.Save();
                Fragment<Token> parsedElement_in_current_method2 = _.c.CreateFragment();
                // The selector returns the operator token itself, which is wrapped by
                // CreateAssigmentOperator.
                _0_assigOp = this.CompoundAssignmentOperatorSelector(in parsedElement_in_current_method2);
                if (ObjectMatcherOps.MλIsFail<Token>(_0_assigOp))
                {
                    _.c.Rollback();
                }
                else
                {
                    _.c.Sync();
                    _.c.Commit();
                    _1_assigOpSimple = _0_assigOp;
                    _.c.SyncParent();
                    return CreateAssigmentOperator(_1_assigOpSimple);
                }
            }
            // The reset must come before the base call so the inherited rule parses from the same
            // starting token.
            _.c.Reset(yield_location_in_current_method);
            return base.AssignmentOption(in s);
        }
        /// <summary>
        /// Parses a brace-delimited escape of the form "{ name expression }" into an ODBC scalar
        /// function node.
        /// </summary>
        protected virtual TSqlOdbcScalarFunction OdbcEscapeSequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ = default;
            int yield_location_in_current_method = default;
            Token _0_lbrace = default;
            SqlName _0_name = default;
            SqlName _1_funName = default;
            SqlExpr _0_value = default;
            SqlExpr _1_sqlExpr = default(SqlExpr);
            Token _2_rbrace = default;
            if (s.MλAlloc(ref _))
            {
                yield_location_in_current_method = _.c.RootIndex;
                if (_.c.MoveNext())
                {
                    if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this))
                    {
                        MλFailed(_.c.Value);
                    }
                    else
                    {
                        MλMatched(_.c.Value);
                        _0_lbrace = _.c.Value;
                        _.c.Save();

                        Fragment<Token> parsedElement_in_current_method = _.c.CreateFragment();
                        // The function name accepts either form handled by AtNameOrName.
                        _0_name = this.AtNameOrName(in parsedElement_in_current_method);
                        if (ObjectMatcherOps.MλIsFail<SqlName>(_0_name))
                        {
                            _.c.Rollback();
                        }
                        else
                        {
                            _.c.Sync();
                            _.c.Commit();
                            _1_funName = _0_name;
                            _.c.Save();

                            parsedElement_in_current_method = _.c.CreateFragment();
                            _0_value = this.Expression(ref parsedElement_in_current_method);
                            if (ObjectMatcherOps.MλIsFail<SqlExpr>(_0_value))
                            {
                                _.c.Rollback();
                            }
                            else
                            {
                                _.c.Sync();
                                _.c.Commit();
                                _1_sqlExpr = _0_value;
                                // The closing brace is checked only after the expression is
                                // committed; a missing RBRACE falls through to the reset,
                                // discarding the name and expression.
                                if (_.c.MoveNext())
                                {
                                    if (_.c.Value == null || !_.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this))
                                    {
                                        MλFailed(_.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(_.c.Value);
                                        _2_rbrace = _.c.Value;
                                        _.c.SyncParent();
                                        return CreateOdbcScalarFunction(_0_lbrace, _1_funName, _1_sqlExpr, _2_rbrace);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            _.c.Reset(yield_location_in_current_method);
            return default;
        }
    }
}
