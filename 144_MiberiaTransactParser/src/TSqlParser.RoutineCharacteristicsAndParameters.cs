/*
 * Hand-written recursive-descent rules for T-SQL extend the ANSI SqlParser grammar with ODBC
 * escape specifiers, CREATE PROCEDURE options and procedure parameter lists. Every rule follows
 * one cursor protocol: it allocates a cursor over the incoming fragment and records its RootIndex.
 * It matches tokens with MoveNext and MλMatch, reporting each one through MλMatched or MλFailed.
 * Sub-rules run on a fragment taken after Save, which is then undone with Rollback on failure or
 * kept with Sync and Commit on success. SyncParent is called before a successful return, and Reset
 * to the recorded index happens before the next alternative is tried.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser {

    #region override rules...
    /// <summary>
    /// Tries the ODBC form "{ ESCAPE expression }" first. All four parts must match in order, and
    /// the node is built from the two braces, the ESCAPE token and the parsed expression.
    /// </summary>
    protected override SqlEscapeSpecifier EscapeSpecifier(in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var co = 0;
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(SqlTokens._LBRACE, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var n = c.c.Value;
                    if (c.c.MoveNext()) {
                        var _1 = c.c.Value != null
                            && c.c.Value.MλMatch(SqlTokens._ESCAPE, this, default(RObjectType));
                        if (!_1) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            var fn = c.c.Value;
                            c.c.Save();
                            // The escape expression is parsed on a child fragment; Save before it
                            // lets Rollback undo whatever the expression rule consumed if it
                            // fails.
                            var e = Expression(c.c.CreateFragment());
                            if (e.MλIsFail()) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext()) {
                                    var _2 = c.c.Value != null
                                        && c.c.Value.MλMatch(SqlTokens._RBRACE, this, default(RObjectType));
                                    if (!_2) {
                                        MλFailed(c.c.Value);
                                    } else {
                                        MλMatched(c.c.Value);
                                        var fe = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateOdbcEscapeSpecifier(n, fn, e, fe);
                                    };
                                };
                            };
                        };
                    };
                };
            };
        };
        // Any mismatch in the brace form lands here, so the cursor is rewound to the recorded root
        // index and the inherited ANSI rule gets the same tokens unchanged.
        c.c.Reset(co);
        return base.EscapeSpecifier(s);
    }
    #endregion

#region CREATE STORED PROCEDURE options...

    /// <summary>
    /// Two alternatives are tried in order: WITH followed by a comma-separated list of
    /// ProcedureOption results, then FOR REPLICATION. Null is returned when neither matches.
    /// </summary>
    protected override ISqlRoutineCharacteristic? RoutineCharacteristics(in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var co = 0;
        IList<ISqlRoutineCharacteristic>? v1 = null;
        IList<Token>? o1 = null;
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(SqlTokens._WITH, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var n = c.c.Value;
                    c.c.Save();
                    var f1 = c.c.CreateFragment();
                    // Seq collects each parsed option into v1 and each comma into o1, called with
                    // bounds 0 and int.MaxValue. A failed Seq rolls back to just after WITH and
                    // the WITH alternative is abandoned.
                    var e1 = 
                        base.Seq(this, ref f1, 
                            (p, s) => p.ProcedureOption(s), 
                            SqlTokens._COMMA, ref v1, ref o1, false, 0, int.MaxValue);
                    if (e1.MλIsFail()) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateWithProcedureOption(n, v1, o1);
                    };
                };
            };
        };
        // The cursor is rewound to the root index, so FOR REPLICATION is matched from the first
        // token again, not from after a partly read WITH list.
        c.c.Reset(co);
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            c.c.Save();
            var e2 = ForReplication(c.c.CreateFragment());
            if (e2.MλIsFail()) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return e2;
            };
        };
        c.c.Reset(co);
        return null;
    }

    /// <summary>
    /// Alternatives are tried in a fixed order: ENCRYPTION, RECOMPILE, NATIVE_COMPILATION,
    /// SCHEMABINDING, EXECUTE or EXEC AS expression, the null-clause routine rule and INLINE. The
    /// first match wins, and null means none matched.
    /// </summary>
    protected virtual ISqlRoutineCharacteristic? ProcedureOption(in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var colIndex = 0;
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(
                        Tokens._ENCRYPTION, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var tokEncryption = c.c.Value;
                    c.c.SyncParent();
                    return CreateEncryptionOption(tokEncryption);
                };
            };
        };
        // Each failed single-keyword alternative resets to the same root index, so every
        // alternative starts at the option's first token.
        c.c.Reset(colIndex);
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(
                        Tokens._RECOMPILE, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var tokRecompile = c.c.Value;
                    c.c.SyncParent();
                    return CreateRecompileOption(tokRecompile);
                };
            };
        };
        c.c.Reset(colIndex);
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(
                        Tokens._NATIVE_COMPILATION,
                        this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var tokNativeCompilation = c.c.Value;
                    c.c.SyncParent();
                    return CreateNativeCompilationOption(tokNativeCompilation);
                };
            };
        };
        c.c.Reset(colIndex);
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(
                        Tokens._SCHEMABINDING, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var tokSchemaBinding = c.c.Value;
                    c.c.SyncParent();
                    return CreateSchemaBindingOption(tokSchemaBinding);
                };
            };
        };
        c.c.Reset(colIndex);
        // Bit 0x1 of x0 records that the second keyword, EXEC, has already been tried, which
        // limits the loop below to two passes.
        var x0 = 0x0U;
        var allocated = s.MλAlloc(ref c);
        if (allocated) {
            colIndex = c.c.RootIndex;
        };
        // The keyword loop is entered either when a token is available or when allocation failed;
        // in the latter case tryKeyword starts false, so the first pass skips matching.
        if (!allocated || c.c.MoveNext()) {
            var keyword = SqlTokens._EXECUTE;
            var tryKeyword = allocated;
            if (allocated) {
                // This saved position sits on the keyword token itself, which both passes of the
                // loop test.
                c.c.Save();
            };
            // Example: for "EXEC AS @x", the first pass tests EXECUTE against EXEC and fails. x0
            // becomes 1 and keyword becomes EXEC, so the second pass matches, then AS and the
            // expression, and CreateExecuteOption returns.
            while (true) {
                if (tryKeyword) {
                    var _ = c.c.Value != null
                        && c.c.Value.MλMatch(keyword, this, default(RObjectType));
                    if (_) {
                        MλMatched(c.c.Value);
                        var tokExec = c.c.Value;
                        if (c.c.MoveNext()) {
                            var _1 = c.c.Value != null
                                && c.c.Value.MλMatch(SqlTokens._AS, this, default(RObjectType));
                            if (!_1) {
                                MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                var tokAs = c.c.Value;
                                c.c.Save();
                                var _e = c.c.CreateFragment();
                                var e1 = Expression(_e);
                                if (e1.MλIsFail()) {
                                    c.c.Rollback();
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateExecuteOption(tokExec, tokAs, e1);
                                };
                            };
                        };
                        // Reached when the keyword matched but AS or the expression did not.
                        // Restore returns to the saved keyword position so the EXEC pass tests the
                        // same token.
                        c.c.Restore();
                    } else {
                        MλFailed(c.c.Value);
                    };
                } else {
                    c.c.Restore();
                };
                // After the EXEC pass the flag is already set, so the loop ends with at most two
                // keyword attempts.
                if ((x0 & 0x1U) != 0x0U) {
                    break;
                };
                x0 |= 0x1U;
                keyword = SqlTokens._EXEC;
                tryKeyword = true;
            };
            // Discards the position saved before the loop once neither EXECUTE nor EXEC produced
            // an option.
            c.c.Rollback();
        };
        c.c.Reset(colIndex);
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            c.c.Save();
            var e1 = NullClauseRoutine(c.c.CreateFragment());
            if (e1.MλIsFail()) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return e1;
            };
        };
        c.c.Reset(colIndex);
        if (s.MλAlloc(ref c)) {
            colIndex = c.c.RootIndex;
            c.c.Save();
            var e1 = InlineOption(c.c.CreateFragment());
            if (e1.MλIsFail()) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return e1;
            };
        };
        c.c.Reset(colIndex);
        return null;
    }

    /// <summary>
    /// Matches INLINE, then "=", then an ON or OFF value from OnOffKeyword. All three are passed to
    /// CreateInlineOption, and null is returned if any part is absent.
    /// </summary>
    protected virtual TSqlInlineOption? InlineOption(
        in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var co = 0;
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(SqlTokens._INLINE, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var t1 = c.c.Value;
                    if (c.c.MoveNext()) {
                        var _1 = c.c.Value != null
                            && c.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType));
                        if (!_1) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            var t2 = c.c.Value;
                            c.c.Save();
                            var e1 = OnOffKeyword(c.c.CreateFragment());
                            if (e1.MλIsFail()) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateInlineOption(t1, t2, e1);
                            };
                        };
                    };
                };
            };
        };
        c.c.Reset(co);
        return null;
    }
    /// <summary>
    /// Matches the two-token sequence FOR REPLICATION. FOR is a token shared with the ANSI set,
    /// while REPLICATION comes from the T-SQL token set.
    /// </summary>
    protected virtual TSqlForReplicationClause?
        ForReplication(in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var co = 0;
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            if (c.c.MoveNext()) {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(SqlTokens._FOR, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    var t1 = c.c.Value;
                    if (c.c.MoveNext()) {
                        var _1 = c.c.Value != null
                            && c.c.Value.MλMatch(Tokens._REPLICATION, this, default(RObjectType));
                        if (!_1) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            var t2 = c.c.Value;
                            c.c.SyncParent();
                            return CreateForReplicationClause(t1, t2);
                        };
                    };
                };
            };
        };
        c.c.Reset(co);
        return null;
    }
#endregion

    #region CREATE STORED PROCEDURE parameters...
    protected override SqlParameterList? ParameterList(
        in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        // Bit 2 of x0 marks that the bare pass is current or is the only pass left. The loop
        // breaks once a pass finishes with it set.
        var x0 = 0U;
        Token? tok_par1 = null;
        IList<SqlParameterDeclaration>? v1 = null;
        IList<Token>? o1 = null;
        Token? tok_par2 = null;
        if (s.MλAlloc(ref c)) {
            var co = c.c.RootIndex;
            c.c.Save();
            var skipSeq = false;
            // With no token at all, no parenthesis can be matched, so only the bare pass runs.
            if (!c.c.MoveNext()) {
                x0 |= 2U;
            } else {
                var _ = c.c.Value != null
                    && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType));
                if (!_) {
                    MλFailed(c.c.Value);
                    // When the first token is not "(", skipSeq makes the first loop iteration do
                    // nothing, and the bare pass starts right away.
                    skipSeq = true;
                } else {
                    MλMatched(c.c.Value);
                    tok_par1 = c.c.Value;
                };
            };
            while (true) {
                if (!skipSeq) {
                    c.c.Save();
                    var f0 = c.c.CreateFragment();
                    var e1 = base.Seq(this, ref f0, (p, s) => p.ParameterDeclaration(s), 
                        SqlTokens._COMMA, ref v1, ref o1, false, 0, int.MaxValue);
                    if (e1.MλIsFail()) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        // A parenthesized pass needs the closing ")" here. A bare pass needs at
                        // least one declaration to have been collected, because with neither a "("
                        // nor a declaration there is nothing to return.
                        if (tok_par1 != null || v1 != null) {
                            c.c.Save();
                            if (c.c.MoveNext()) {
                                // With an opening parenthesis, a matching ")" completes the list
                                // here. Any other token is put back by Restore and this attempt
                                // fails, so the bare form is tried next.
                                if (tok_par1 != null) {
                                    var _1 = c.c.Value != null
                                        && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType));
                                    if (!_1) {
                                        MλFailed(c.c.Value);
                                    } else {
                                        MλMatched(c.c.Value);
                                        tok_par2 = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateParameterList(tok_par1, v1, o1, tok_par2);
                                    };
                                };
                                c.c.Restore();
                            };
                            // In the bare form the token after the last declaration, for example
                            // AS in "@a int AS", is put back and left for the caller.
                            if (tok_par1 == null) {
                                c.c.SyncParent();
                                return CreateParameterList(tok_par1, v1, o1, tok_par2);
                            };
                            // An opening "(" without its closing ")" abandons the parenthesized
                            // pass; the declarations read in it are dropped.
                            c.c.Rollback();
                        };
                    };
                };
                skipSeq = false;
                if ((x0 & 2U) != 0U) {
                    break;
                };
                // Returns to the position saved before the "(" test. The parenthesis token and
                // collected lists are cleared, so the bare pass reparses from the first token.
                c.c.Restore();
                x0 |= 2U;
                tok_par1 = null;
                v1 = null;
                o1 = null;
            };
            // Both passes failed, so the outer save is discarded and the cursor is reset to its
            // root index before null is returned.
            c.c.Rollback();
            c.c.Reset(co);
            return null;
        };
        // Reached only when the fragment could not be allocated; a list is then built with all
        // four parts still null.
        c.c.Restore();
        c.c.SyncParent();
        return CreateParameterList(tok_par1, v1, o1, tok_par2);
    }
    /// <summary>
    /// Delegates entirely to ProcedureParameter, returning its node on success or resetting the
    /// cursor and returning null on failure.
    /// </summary>
    protected override SqlParameterDeclaration? ParameterDeclaration(
        in Fragment<Token> s) {
        var c = default(CursorForFragment<Token>);
        var co = 0;
        if (s.MλAlloc(ref c)) {
            co = c.c.RootIndex;
            c.c.Save();
            var e1 = ProcedureParameter(c.c.CreateFragment());
            if (e1.MλIsFail()) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return e1;
            };
        };
        c.c.Reset(co);
        return null;
    }
    #endregion
}
