/*
 * Parses SET TRANSACTION statements, SET function calls and the element specifications of CREATE
 * TYPE bodies from a token fragment, each method matching the grammar rule quoted in its leading
 * comment. Every rule method allocates a cursor over its fragment and records the root index, and
 * most match tokens by advancing with MoveNext and reporting each one through MλMatched or
 * MλFailed. Sub-rules run on a child fragment created at a Save point; they are Synced and
 * Committed on success or Rolled back on failure, so a failed sub-rule leaves the cursor where it
 * was. On success a method calls SyncParent and returns its node, mostly built by a Create...
 * factory. On failure it Resets to the recorded root index and returns null, except TypeElement,
 * which hands the fragment to the base rule.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser {
    public partial class OraParser : SqlParser {
        /// <summary>
        /// Tries the rollback-segment form first and the mode form second, each on a cursor freshly
        /// allocated from the same fragment. The first form fails unless USE ROLLBACK SEGMENT and a
        /// Name follow SET TRANSACTION, so a statement such as SET TRANSACTION NAME followed by a
        /// literal fails at USE and falls through to the second form. Returns null when neither
        /// form matches.
        /// </summary>
        protected virtual OraSetTransactionStatement SetTransaction(in Fragment<Token> s) {
            // SetTransaction
            // 	:	SET TRANSACTION USE ROLLBACK SEGMENT Name [ NAME Literal ]?
            // 	|	SET TRANSACTION TransactionMode? [ NAME Literal ]?
            // 	;
            CursorForFragment<Token> c = default;
            // Bit flags for the optional groups: 0x1 for the first form's trailing NAME group, 0x2
            // for the second form's NAME group and 0x4 for its TransactionMode. The bits are
            // distinct, so the value carried over from the first form does not disturb the second.
            uint matchMask_ = 0;
            // Root index captured at the start of each form; Reset(save1) rewinds to it when that
            // form fails.
            int save1 = 0;
            bool ok;
            // Set only once a whole form, including its trailing optional group, has matched; it
            // is still false when the second form starts.
            bool succeeded = false;
            Token _1_SET_1 = null, _1_TRANSACTION_2 = null, _1_USE_3 = null, _1_ROLLBACK_4 = null, _1_SEGMENT_5 = null, _1_NAME_8 = null;
            // Each sub-rule result has two slots: the first receives the raw attempt and the
            // second keeps only a committed result, so a failed attempt never reaches the factory
            // call.
            SqlName _1_name_6 = null, _1_name_7 = null;
            SqlLiteral _1_transactionName_9 = null, _1_transactionName_10 = null;
            // Snapshots of the optional group's bindings, copied back if the group is abandoned so
            // the node is built as if the group were absent.
            SqlLiteral _1_savedTransactionName = null;
            Token _1_savedName = null;
            // If allocation fails, nothing is matched and succeeded stays false, so the form
            // counts as failed.
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	:	SET
                ok = c.c.MoveNext();
                // A missing token (MoveNext false) fails the keyword just as a mismatched one
                // does, but only a token that is present is reported through MλFailed.
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _1_SET_1 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		TRANSACTION
                if (ok) ok = c.c.MoveNext();
                // Each keyword step runs only while ok holds, so the first mismatch skips every
                // later step and the form fails.
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TRANSACTION, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _1_TRANSACTION_2 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		USE
                if (ok) ok = c.c.MoveNext();
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._USE, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _1_USE_3 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		ROLLBACK
                if (ok) ok = c.c.MoveNext();
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ROLLBACK, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _1_ROLLBACK_4 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		SEGMENT
                if (ok) ok = c.c.MoveNext();
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SEGMENT, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _1_SEGMENT_5 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		Name
                if (ok) {
                    // Name is parsed on a child fragment from a Save point; failure rolls back to
                    // that point and fails the form, success keeps the tokens Name consumed.
                    c.c.Save();
                    _1_name_6 = Name(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_1_name_6)) {
                        c.c.Rollback();
                        ok = false;
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        _1_name_7 = _1_name_6;
                    }
                }
                // 		[ NAME Literal ]?
                if (ok) {
                    // The trailing [ NAME Literal ] group is optional. Running out of tokens
                    // accepts it as empty at once. A next token that is not NAME, or a NAME
                    // without a following Literal, is also accepted as empty after Restore returns
                    // to this Save.
                    c.c.Save();
                    if (!c.c.MoveNext()) {
                        matchMask_ |= 1;
                        succeeded = true;
                    } else {
                        // Clearing bit 0x1 marks that the group has not yet fallen back to its
                        // empty branch, which lets the fallback below happen once.
                        matchMask_ &= 0xFFFFFFFE;
                        // Keep the current bindings so they can be put back if the group is
                        // abandoned.
                        _1_savedTransactionName = _1_transactionName_10;
                        _1_savedName = _1_NAME_8;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NAME, this, default)) {
                            MλMatched(c.c.Value);
                            _1_NAME_8 = c.c.Value;
                            // The Literal is parsed on a child fragment; a failure rolls back to
                            // this inner Save, and the group then falls back below.
                            c.c.Save();
                            _1_transactionName_9 = Literal(c.c.CreateFragment());
                            if (FailOps.MλIsFail(_1_transactionName_9)) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                _1_transactionName_10 = _1_transactionName_9;
                                succeeded = true;
                            }
                        } else {
                            MλFailed(c.c.Value);
                        }
                        // The NAME group failed partway. The cursor returns to before NAME and the
                        // saved bindings come back, so a segment name followed by NAME with no
                        // literal still matches, with NAME left unread for the caller.
                        if (!succeeded) {
                            if ((matchMask_ & 0x1) == 0) {
                                c.c.Restore();
                                matchMask_ |= 1;
                                _1_transactionName_10 = _1_savedTransactionName;
                                _1_NAME_8 = _1_savedName;
                                succeeded = true;
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
            }
            // The NAME token and the literal passed here are null when the group was empty.
            if (succeeded) {
                c.c.SyncParent();
                return CreateSetTransactionUsingRollbackSegment(_1_SET_1, _1_TRANSACTION_2, _1_USE_3, _1_ROLLBACK_4, _1_SEGMENT_5, _1_name_7, _1_NAME_8, _1_transactionName_10);
            }
            // Rewind so the second form starts again from the first token; the same cursor
            // variable is reallocated below.
            c.c.Reset(save1);

            // 	|	SET TRANSACTION TransactionMode? [ NAME Literal ]?
            Token _2_SET_1 = null, _2_TRANSACTION_2 = null, _2_NAME_5 = null;
            // The mode is likewise held in an attempt slot (_3) and a committed slot (_4).
            SqlTransactionMode _2_transactionMode_3 = null, _2_transactionMode_4 = null;
            SqlLiteral _2_transactionName_6 = null, _2_transactionName_7 = null;
            SqlTransactionMode _2_savedTransactionMode = null;
            SqlLiteral _2_savedTransactionName = null;
            Token _2_savedName = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	|	SET
                ok = c.c.MoveNext();
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _2_SET_1 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		TRANSACTION
                if (ok) ok = c.c.MoveNext();
                if (ok) {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TRANSACTION, this, default);
                    if (ok) {
                        MλMatched(c.c.Value);
                        _2_TRANSACTION_2 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // 		TransactionMode?
                if (ok) {
                    // TransactionMode is optional: this outer Save marks the point before it and
                    // the inner Save marks the sub-rule attempt. If the attempt fails, it is
                    // rolled back, bit 0x4 is set and Restore returns to the outer point with the
                    // mode left null, so the form goes on to the NAME group.
                    c.c.Save();
                    // Clearing bit 0x4 allows that empty-branch fallback once for this group.
                    matchMask_ &= 0xFFFFFFFB;
                    _2_savedTransactionMode = _2_transactionMode_4;
                    c.c.Save();
                    _2_transactionMode_3 = TransactionMode(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_2_transactionMode_3)) {
                        c.c.Rollback();
                        if ((matchMask_ & 0x4) == 0) {
                            matchMask_ |= 4;
                            c.c.Restore();
                            _2_transactionMode_4 = _2_savedTransactionMode;
                        } else {
                            c.c.Rollback();
                            ok = false;
                        }
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        _2_transactionMode_4 = _2_transactionMode_3;
                    }
                }
                // 		[ NAME Literal ]?
                if (ok) {
                    // The same optional NAME group as in the first form, using bit 0x2. When
                    // nothing follows, MoveNext fails here and the form succeeds with an empty
                    // name group.
                    c.c.Save();
                    if (!c.c.MoveNext()) {
                        matchMask_ |= 2;
                        succeeded = true;
                    } else {
                        matchMask_ &= 0xFFFFFFFD;
                        _2_savedTransactionName = _2_transactionName_7;
                        _2_savedName = _2_NAME_5;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NAME, this, default)) {
                            MλMatched(c.c.Value);
                            _2_NAME_5 = c.c.Value;
                            c.c.Save();
                            _2_transactionName_6 = Literal(c.c.CreateFragment());
                            if (FailOps.MλIsFail(_2_transactionName_6)) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                _2_transactionName_7 = _2_transactionName_6;
                                succeeded = true;
                            }
                        } else {
                            MλFailed(c.c.Value);
                        }
                        if (!succeeded) {
                            if ((matchMask_ & 0x2) == 0) {
                                c.c.Restore();
                                matchMask_ |= 2;
                                _2_transactionName_7 = _2_savedTransactionName;
                                _2_NAME_5 = _2_savedName;
                                succeeded = true;
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
            }
            if (succeeded) {
                c.c.SyncParent();
                // The mode, NAME token and literal are null for whichever parts were absent.
                return CreateSetTransactionMode(_2_SET_1, _2_TRANSACTION_2, _2_transactionMode_4, _2_NAME_5, _2_transactionName_7);
            }
            c.c.Reset(save1);
            // Neither form matched; the cursor has been rewound to the entry root index.
            return null;
        }

        /// <summary>
        /// Matches SET followed by an argument list, and both are required. A missing or non-SET
        /// first token, or a failed ArgumentList, rewinds to the entry root index and returns null.
        /// </summary>
        protected virtual SqlExpr SetFunction(in Fragment<Token> s) {
            // SetFunction
            // 	:	SET ArgumentList
            // 	;
            CursorForFragment<Token> c = default;
            int save1 = 0;
            bool succeeded = false;
            Token _1_SET_1 = null;
            SqlArgumentList _1_ArgumentList_2 = null, _1_ArgumentList_3 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default)) {
                        MλMatched(c.c.Value);
                        _1_SET_1 = c.c.Value;
                        // ArgumentList runs on a child fragment from a Save point, so its failure
                        // is rolled back before the rule rewinds.
                        c.c.Save();
                        _1_ArgumentList_2 = ArgumentList(c.c.CreateFragment());
                        if (FailOps.MλIsFail(_1_ArgumentList_2)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            _1_ArgumentList_3 = _1_ArgumentList_2;
                            succeeded = true;
                        }
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (succeeded) {
                c.c.SyncParent();
                return CreateSetFunction(_1_SET_1, _1_ArgumentList_3);
            }
            c.c.Reset(save1);
            return null;
        }

        /// <summary>
        /// Overrides the base rule to try a type element spec first. Only if that fails does the
        /// cursor rewind and the base class parse the same fragment s as a table element, so an
        /// input both could match is always taken as a spec.
        /// </summary>
        protected override SqlCreateTypeElement TypeElement(in Fragment<Token> s) {
            // TypeElement
            // 	:	CreateTypeElementSpec
            // 	|	TableElement
            // 	;
            CursorForFragment<Token> c = default;
            int save1 = 0;
            OraCreateTypeElementSpec _1_CreateTypeElementSpec_1 = null, _1_CreateTypeElementSpec_2 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	:	CreateTypeElementSpec
                c.c.Save();
                _1_CreateTypeElementSpec_1 = CreateTypeElementSpec(c.c.CreateFragment());
                if (FailOps.MλIsFail(_1_CreateTypeElementSpec_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    _1_CreateTypeElementSpec_2 = _1_CreateTypeElementSpec_1;
                    c.c.SyncParent();
                    // CreateTypeElement wraps the spec as the SqlCreateTypeElement result.
                    return CreateTypeElement(_1_CreateTypeElementSpec_2);
                }
            }
            c.c.Reset(save1);
            // 	|	TableElement
            return base.TypeElement(s);
        }

        protected virtual OraCreateTypeElementSpec CreateTypeElementSpec(in Fragment<Token> s) {
            // CreateTypeElementSpec
            // 	:	InheritanceClause* ElementSpecItem+ [ COMMA PRAGMA PlPragmaRestrictReferences ]?
            // 	;
            CursorForFragment<Token> c = default;
            // Bit 0x2 records that at least one ElementSpecItem matched, as the + repetition
            // requires; bit 0x1 governs the single empty-branch fallback of the trailing group.
            uint matchMask_ = 0;
            int save1 = 0;
            bool succeeded = false;
            OraCreateTypeInheritanceClause _1_InheritanceClause_1 = null;
            IList<OraCreateTypeInheritanceClause> _1_InheritanceClause_2 = null;
            OraCreateTypeElementSpecItem _1_ElementSpecItem_3 = null;
            IList<OraCreateTypeElementSpecItem> _1_ElementSpecItem_4 = null;
            Token _1_COMMA_5 = null, _1_PRAGMA_6 = null;
            OraPlPragmaRestrictReferences _1_PlPragmaRestrictReferences_7 = null, _1_PlPragmaRestrictReferences_8 = null;
            OraPlPragmaRestrictReferences _1_savedRestrictReferences = null;
            Token _1_savedPragma = null, _1_savedComma = null;
            // Tracked list lengths; both lists start null, so each begins at 0, and the final
            // count is passed to SetLength after its loop.
            int _1_k2 = 0;
            int _1_k1 = 0;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	:	InheritanceClause*
                _1_k1 = _1_InheritanceClause_2 is null ? 0 : _1_InheritanceClause_2.Count;
                // Greedy loop: each pass parses one clause on a child fragment and keeps it with
                // AddBinding on success. It stops at the first failure after rolling that attempt
                // back; with zero matches the list stays null.
                while (true) {
                    c.c.Save();
                    _1_InheritanceClause_1 = InheritanceClause(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_1_InheritanceClause_1)) {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _1_InheritanceClause_2, _1_InheritanceClause_1);
                    _1_k1 = _1_InheritanceClause_2 is null ? 0 : _1_InheritanceClause_2.Count;
                }
                MatcherOps.SetLength(_1_InheritanceClause_2, _1_k1);
                // 		ElementSpecItem+
                matchMask_ &= 0xFFFFFFFD;
                _1_k2 = _1_ElementSpecItem_4 is null ? 0 : _1_ElementSpecItem_4.Count;
                // The same loop for items, and the first success sets bit 0x2. Example: for two
                // items followed by a token no item rule accepts, the loop adds two items, rolls
                // back the third attempt and leaves k2 at 2.
                while (true) {
                    c.c.Save();
                    _1_ElementSpecItem_3 = ElementSpecItem(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_1_ElementSpecItem_3)) {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _1_ElementSpecItem_4, _1_ElementSpecItem_3);
                    matchMask_ |= 2;
                    _1_k2 = _1_ElementSpecItem_4 is null ? 0 : _1_ElementSpecItem_4.Count;
                }
                // Without any item the trailing group is skipped and succeeded stays false, so the
                // rule fails.
                if ((matchMask_ & 0x2) != 0) {
                    MatcherOps.SetLength(_1_ElementSpecItem_4, _1_k2);
                    // 		[ COMMA PRAGMA PlPragmaRestrictReferences ]?
                    c.c.Save();
                    // No more tokens accepts the optional group as empty immediately.
                    if (!c.c.MoveNext()) {
                        matchMask_ |= 1;
                        succeeded = true;
                    } else {
                        matchMask_ &= 0xFFFFFFFE;
                        _1_savedRestrictReferences = _1_PlPragmaRestrictReferences_8;
                        _1_savedPragma = _1_PRAGMA_6;
                        _1_savedComma = _1_COMMA_5;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default)) {
                            MλMatched(c.c.Value);
                            _1_COMMA_5 = c.c.Value;
                            if (c.c.MoveNext()) {
                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PRAGMA, this, default)) {
                                    MλMatched(c.c.Value);
                                    _1_PRAGMA_6 = c.c.Value;
                                    c.c.Save();
                                    _1_PlPragmaRestrictReferences_7 = PlPragmaRestrictReferences(_1_PRAGMA_6, c.c.CreateFragment());
                                    if (FailOps.MλIsFail(_1_PlPragmaRestrictReferences_7)) {
                                        c.c.Rollback();
                                    } else {
                                        c.c.Sync();
                                        c.c.Commit();
                                        _1_PlPragmaRestrictReferences_8 = _1_PlPragmaRestrictReferences_7;
                                        succeeded = true;
                                    }
                                } else {
                                    MλFailed(c.c.Value);
                                }
                            }
                        } else {
                            MλFailed(c.c.Value);
                        }
                        if (!succeeded) {
                            if ((matchMask_ & 0x1) == 0) {
                                c.c.Restore();
                                matchMask_ |= 1;
                                _1_PlPragmaRestrictReferences_8 = _1_savedRestrictReferences;
                                _1_PRAGMA_6 = _1_savedPragma;
                                _1_COMMA_5 = _1_savedComma;
                                succeeded = true;
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
            }
            if (succeeded) {
                c.c.SyncParent();
                return CreateTypeElementSpec(_1_InheritanceClause_2, _1_ElementSpecItem_4, _1_COMMA_5, _1_PlPragmaRestrictReferences_8);
            }
            c.c.Reset(save1);
            return null;
        }

        /// <summary>
        /// Matches an optional NOT and then one of OVERRIDING, FINAL or INSTANTIABLE, trying the
        /// reading with NOT first and then, from the start, the reading without it. NOT FINAL
        /// matches on the first pass. FINAL fails the NOT test, restores to the start and matches
        /// on the second pass. NOT followed by any other token fails both passes, because the
        /// second pass tests NOT itself as a keyword.
        /// </summary>
        protected virtual OraCreateTypeInheritanceClause InheritanceClause(in Fragment<Token> s) {
            // InheritanceClause
            // 	:	NOT? 
            // 		(	OVERRIDING 
            // 		|	FINAL 
            // 		|	INSTANTIABLE 
            // 		)
            // 	;
            CursorForFragment<Token> c = default;
            // Bit 0x4 records that the NOT option has settled on its empty branch, so the restart
            // without NOT happens at most once; bits 0x1 and 0x2 guard the FINAL and INSTANTIABLE
            // tries.
            uint matchMask_ = 0;
            int save1 = 0;
            bool succeeded = false;
            // False when the first token is not NOT, so the first loop pass skips the keyword read
            // and goes straight to the restart instead of reading from the wrong position.
            bool tryKeyword = true;
            Token _1_NOT_1 = null, _1_savedNot = null;
            Token _1_keyword_2 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // Outer Save before NOT; Restore in the loop returns here to retry without NOT.
                c.c.Save();
                // 	:	NOT?
                if (!c.c.MoveNext()) {
                    matchMask_ |= 4;
                } else {
                    matchMask_ &= 0xFFFFFFFB;
                    _1_savedNot = _1_NOT_1;
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default)) {
                        MλMatched(c.c.Value);
                        _1_NOT_1 = c.c.Value;
                    } else {
                        MλFailed(c.c.Value);
                        tryKeyword = false;
                    }
                }
                while (true) {
                    // 		(	OVERRIDING | FINAL | INSTANTIABLE )
                    if (tryKeyword && c.c.MoveNext()) {
                        // Inner Save so that a token matching none of the three keywords is rolled
                        // back before the retry.
                        c.c.Save();
                        matchMask_ &= 0xFFFFFFFD;
                        matchMask_ &= 0xFFFFFFFE;
                        // OVERRIDING, FINAL and INSTANTIABLE are tried in that order against the
                        // same token, and the first match is bound as the keyword.
                        bool matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._OVERRIDING, this, default);
                        if (matched) {
                            MλMatched(c.c.Value);
                        } else {
                            MλFailed(c.c.Value);
                            if ((matchMask_ & 0x1) == 0) {
                                matchMask_ |= 1;
                                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FINAL, this, default);
                                if (matched) {
                                    MλMatched(c.c.Value);
                                } else {
                                    MλFailed(c.c.Value);
                                }
                            }
                            if (!matched && (matchMask_ & 0x2) == 0) {
                                matchMask_ |= 2;
                                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INSTANTIABLE, this, default);
                                if (matched) {
                                    MλMatched(c.c.Value);
                                } else {
                                    MλFailed(c.c.Value);
                                }
                            }
                            if (!matched) {
                                c.c.Rollback();
                            }
                        }
                        if (matched) {
                            _1_keyword_2 = c.c.Value;
                            succeeded = true;
                            break;
                        }
                    }
                    // The keyword failed and NOT has not yet settled as empty: go back to the
                    // start, restore the NOT binding to null and read the keyword again from the
                    // first token.
                    if ((matchMask_ & 0x4) == 0) {
                        c.c.Restore();
                        matchMask_ |= 4;
                        _1_NOT_1 = _1_savedNot;
                        tryKeyword = true;
                        continue;
                    }
                    // Both readings failed: roll back the outer Save and fail the clause.
                    c.c.Rollback();
                    break;
                }
            }
            if (succeeded) {
                c.c.SyncParent();
                // NOT is null when the clause matched without it.
                return CreateInheritanceClause(_1_NOT_1, _1_keyword_2);
            }
            c.c.Reset(save1);
            return null;
        }

        /// <summary>
        /// Ordered choice among subprogram, constructor and map-order function specs. Each
        /// alternative gets a fresh cursor from s, and the first that succeeds is returned directly
        /// as the item, so a later alternative runs only after the earlier ones failed and rewound.
        /// Returns null when all three fail.
        /// </summary>
        protected virtual OraCreateTypeElementSpecItem ElementSpecItem(in Fragment<Token> s) {
            // ElementSpecItem
            // 	:	SubProgramSpec
            // 	|	ConstructorSpec
            // 	|	MapOrderFunctionSpec
            // 	;
            CursorForFragment<Token> c = default;
            int save1 = 0;
            OraSubProgramSpec _1_SubProgramSpec_1 = null, _1_SubProgramSpec_2 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	:	SubProgramSpec
                c.c.Save();
                _1_SubProgramSpec_1 = SubProgramSpec(c.c.CreateFragment());
                if (FailOps.MλIsFail(_1_SubProgramSpec_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    _1_SubProgramSpec_2 = _1_SubProgramSpec_1;
                    c.c.SyncParent();
                    return _1_SubProgramSpec_2;
                }
            }
            // Rewind so the next alternative starts at the same token.
            c.c.Reset(save1);

            OraConstructorSpec _2_ConstructorSpec_1 = null, _2_ConstructorSpec_2 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	|	ConstructorSpec
                c.c.Save();
                _2_ConstructorSpec_1 = ConstructorSpec(c.c.CreateFragment());
                if (FailOps.MλIsFail(_2_ConstructorSpec_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    _2_ConstructorSpec_2 = _2_ConstructorSpec_1;
                    c.c.SyncParent();
                    return _2_ConstructorSpec_2;
                }
            }
            c.c.Reset(save1);

            OraMapOrderFunctionSpec _3_MapOrderFunctionSpec_1 = null, _3_MapOrderFunctionSpec_2 = null;
            if (s.MλAlloc(ref c)) {
                save1 = c.c.RootIndex;
                // 	|	MapOrderFunctionSpec
                c.c.Save();
                _3_MapOrderFunctionSpec_1 = MapOrderFunctionSpec(c.c.CreateFragment());
                if (FailOps.MλIsFail(_3_MapOrderFunctionSpec_1)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    _3_MapOrderFunctionSpec_2 = _3_MapOrderFunctionSpec_1;
                    c.c.SyncParent();
                    return _3_MapOrderFunctionSpec_2;
                }
            }
            c.c.Reset(save1);
            return null;
        }
    }
}
