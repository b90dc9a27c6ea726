/*
 * Recognises T-SQL ALTER TABLE and ALTER INDEX fragments as backtracking recursive-descent rules
 * over a token fragment: the WITH (WAIT_AT_LOW_PRIORITY (...)) lock-wait option, PARTITION
 * clauses, REBUILD actions, CHECK/NOCHECK CONSTRAINT actions and SET (option). Every rule
 * allocates a cursor from its fragment and records the cursor's RootIndex as a checkpoint. It
 * consumes tokens with MoveNext and keyword matches, reporting each through MλMatched or MλFailed.
 * Nested pieces go to other rules on a sub-fragment created after Save; a nested failure is undone
 * with Rollback, and a success is kept with Sync then Commit. On success a rule calls SyncParent
 * and builds its node through a Create factory; on failure it resets to the checkpoint and returns
 * null (default for AllOrNames), so a caller can try another alternative at the same position.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using BaseParser = Zenletia.Common.Tools.Parser.BaseParser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Token = Zenletia.Parsers.Coco.Token;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Choice3 = Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.Transact.Sql.Ast.TSqlNameSequence>;
using Fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
namespace Miberia.Transact.Parser;

public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser {
    /// <summary>
    /// Matches WITH ( inner ), where the inner part is itself a parenthesised WAIT_AT_LOW_PRIORITY
    /// group parsed by WaitAtLowPriority, so the input carries two nested pairs of parentheses; the
    /// factory receives the WITH token, both outer parentheses and the inner node.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlWithLowPriorityLockWait WithLowPriorityLockWait(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            // The RootIndex at entry is where the failure path resets to, so a failed attempt
            // leaves the caller's position as it was for its next alternative.
            checkpoint = c.c.RootIndex;
            // Running out of tokens is a plain failure: no MλFailed is reported, and control falls
            // through to the reset at the end.
            if (c.c.MoveNext()) {
                // A null Value counts as a mismatch, and MλMatch is called only when a token
                // exists; the mismatch is then reported through MλFailed.
                bool withMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType));
                if (!withMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token withKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                        bool lparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                        if (!lparMatched) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            Token lpar = c.c.Value;
                            // Save marks the position before the nested rule so that Rollback can
                            // drop its attempt; the nested rule works on its own fragment starting
                            // after the parenthesis.
                            c.c.Save();
                            var waitFragment = c.c.CreateFragment();
                            var wait = WaitAtLowPriority(in waitFragment);
                            if (FailOps.MλIsFail(wait)) {
                                c.c.Rollback();
                            } else {
                                // Sync and Commit run only when the nested rule succeeded, so the
                                // next MoveNext continues after the tokens WaitAtLowPriority
                                // consumed and should reach the closing parenthesis.
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext()) {
                                    bool rparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                                    if (!rparMatched) {
                                        MλFailed(c.c.Value);
                                    } else {
                                        MλMatched(c.c.Value);
                                        Token rpar = c.c.Value;
                                        // SyncParent runs only on the success path, after the last
                                        // token has matched and just before the node is built.
                                        c.c.SyncParent();
                                        return CreateWithLowPriorityLockWait(withKeyword, lpar, wait, rpar);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every failure inside the nested ifs ends here, and the Reset to the checkpoint undoes
        // all tokens this rule consumed.
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Matches WAIT_AT_LOW_PRIORITY ( duration , abort-option ), with MaxDuration parsing the part
    /// before the comma and NameExprValue the part after it; the node keeps all six pieces,
    /// including the keyword, both parentheses and the comma.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlWaitAtLowPriority WaitAtLowPriority(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            if (c.c.MoveNext()) {
                // WAIT_AT_LOW_PRIORITY comes from the T-SQL token set Tokens, not AnsiTokens, and
                // is matched as a single token.
                bool waitMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._WAIT_AT_LOW_PRIORITY, this, default(RObjectType));
                if (!waitMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token waitKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                        bool lparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                        if (!lparMatched) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            Token lpar = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var maxDuration = MaxDuration(in fragment);
                            if (FailOps.MλIsFail(maxDuration)) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext()) {
                                    bool commaMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default(RObjectType));
                                    if (!commaMatched) {
                                        MλFailed(c.c.Value);
                                    } else {
                                        MλMatched(c.c.Value);
                                        Token comma = c.c.Value;
                                        c.c.Save();
                                        // The fragment variable is reused: it is replaced by a
                                        // fresh fragment created at the position after the comma,
                                        // so NameExprValue begins there and not where MaxDuration
                                        // began.
                                        fragment = c.c.CreateFragment();
                                        var abortOption = NameExprValue(in fragment);
                                        if (FailOps.MλIsFail(abortOption)) {
                                            c.c.Rollback();
                                        } else {
                                            c.c.Sync();
                                            c.c.Commit();
                                            if (c.c.MoveNext()) {
                                                bool rparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                                                if (!rparMatched) {
                                                    MλFailed(c.c.Value);
                                                } else {
                                                    MλMatched(c.c.Value);
                                                    Token rpar = c.c.Value;
                                                    c.c.SyncParent();
                                                    return CreateWaitAtLowPriority(waitKeyword, lpar, maxDuration, comma, abortOption, rpar);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The Reset to the checkpoint undoes every token matched so far, including the duration
        // when only the abort option or the closing parenthesis failed.
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Matches PARTITION followed by one expression; no closing token follows, so the clause ends
    /// wherever Expression stops consuming.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlPartitionAlterTableClause PartitionAlterTableClause(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            if (c.c.MoveNext()) {
                bool partitionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default(RObjectType));
                if (!partitionMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token partitionKeyword = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    // Expression takes its fragment by ref, unlike the in parameters of the other
                    // nested rules here, so the local fragment it receives may be changed by the
                    // callee.
                    var partition = Expression(ref fragment);
                    if (FailOps.MλIsFail(partition)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreatePartitionAlterTableClause(partitionKeyword, partition);
                    }
                }
            }
        }
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Consumes nothing itself and only wraps RebuildAlterAction, so this rule and
    /// RebuildAlterIndexAction accept exactly the same tokens and differ only in the node their
    /// factory builds.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlRebuildAlterTableAction RebuildAlterTableAction(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var rebuild = RebuildAlterAction(in fragment);
            if (FailOps.MλIsFail(rebuild)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateRebuildAlterTableAction(rebuild);
            }
        }
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Matches an optional WITH CHECK or WITH NOCHECK prefix, then CHECK or NOCHECK, then
    /// CONSTRAINT and either ALL or a comma list of names. A first pass runs with the prefix, but
    /// only if WithCheckNoCheck succeeded; if that pass fails, or no prefix parsed, the rule
    /// restores to the start and tries once more without one. For example NOCHECK CONSTRAINT c1, c2
    /// fails the prefix, so the second pass reads NOCHECK, CONSTRAINT and the two names.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlCheckConstraintAction CheckConstraintAction(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        // bit 0: NOCHECK already tried, bit 1: optional WITH prefix already skipped
        uint options = 0u;
        int checkpoint = 0;
        Miberia.Transact.Sql.Ast.TSqlWithCheckNoCheck prefix = null;
        Token checkKeyword = null;
        // savedPrefix holds the value prefix had before parsing, null here, so the no-prefix pass
        // can put it back.
        Miberia.Transact.Sql.Ast.TSqlWithCheckNoCheck savedPrefix = prefix;
        bool allocated = s.MλAlloc(ref c);
        bool parseKeyword = !allocated;
        if (allocated) {
            checkpoint = c.c.RootIndex;
            // This outer Save is the mark that the no-prefix pass restores to, and the Rollback
            // before the final reset pairs with it.
            c.c.Save();
            options &= ~2u;
            savedPrefix = prefix;
            c.c.Save();
            var prefixFragment = c.c.CreateFragment();
            var parsedPrefix = WithCheckNoCheck(in prefixFragment);
            // A failed prefix leaves parseKeyword false, so the first loop pass skips the keyword
            // work and goes straight to the no-prefix pass.
            if (FailOps.MλIsFail(parsedPrefix)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                prefix = parsedPrefix;
                parseKeyword = true;
            }
        }
        bool resumeAfterRestore = !allocated;
        // At most two passes run, one with the prefix and one without; bit 1 of options ends the
        // loop after the second pass.
        while (true) {
            if (parseKeyword) {
                bool keywordMatched = false;
                bool restorePending = resumeAfterRestore;
                bool tryAlternatives = resumeAfterRestore;
                resumeAfterRestore = false;
                // Save is taken on the keyword token so that a failed CHECK CONSTRAINT path can
                // restore to that token and test NOCHECK on it; clearing bit 0 makes NOCHECK
                // available again on each pass.
                if (!tryAlternatives && c.c.MoveNext()) {
                    c.c.Save();
                    options &= ~1u;
                    bool checkMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHECK, this, default(RObjectType));
                    if (checkMatched) {
                        MλMatched(c.c.Value);
                        keywordMatched = true;
                    } else {
                        MλFailed(c.c.Value);
                    }
                    // The inner loop runs whether or not CHECK matched: it either continues the
                    // CHECK path or moves on to the NOCHECK test.
                    tryAlternatives = true;
                }
                while (tryAlternatives) {
                    if (keywordMatched) {
                        // checkKeyword takes whichever keyword matched, CHECK or NOCHECK, because
                        // a NOCHECK match re-enters this branch through continue.
                        checkKeyword = c.c.Value;
                        if (c.c.MoveNext()) {
                            bool constraintMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CONSTRAINT, this, default(RObjectType));
                            if (!constraintMatched) {
                                MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                Token constraintKeyword = c.c.Value;
                                c.c.Save();
                                var targetsFragment = c.c.CreateFragment();
                                var targets = AllOrNames(in targetsFragment);
                                if (FailOps.MλIsFail(targets)) {
                                    c.c.Rollback();
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateCheckConstraintAction(prefix, checkKeyword, constraintKeyword, targets);
                                }
                            }
                        }
                        // Any failure after the keyword lands here, and restorePending sends the
                        // cursor back to the saved keyword position before NOCHECK is tested.
                        keywordMatched = false;
                        restorePending = true;
                    }
                    // When CHECK itself failed, restorePending is false and the cursor still sits
                    // on the same token, so NOCHECK is tested against it directly.
                    if (restorePending) {
                        c.c.Restore();
                        restorePending = false;
                    }
                    // Bit 0 allows one NOCHECK test per pass. For NOCHECK CONSTRAINT followed by a
                    // bad name list, the second visit finds bit 0 set and ends the pass instead of
                    // matching NOCHECK again.
                    if ((options & 1u) == 0u) {
                        options |= 1u;
                        bool noCheckMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NOCHECK, this, default(RObjectType));
                        if (noCheckMatched) {
                            MλMatched(c.c.Value);
                            keywordMatched = true;
                            continue;
                        }
                        MλFailed(c.c.Value);
                    }
                    // Rollback drops the keyword Save before the pass ends.
                    c.c.Rollback();
                    tryAlternatives = false;
                }
            }
            // Bit 1 set means the no-prefix pass has also failed, so the rule gives up.
            if ((options & 2u) != 0u) {
                break;
            }
            options |= 2u;
            // The cursor goes back to the point before the prefix and prefix is cleared, so the
            // next pass expects CHECK or NOCHECK as its first token.
            c.c.Restore();
            prefix = savedPrefix;
            parseKeyword = true;
        }
        // Rollback pairs with the outer Save, and Reset then returns to the entry checkpoint.
        c.c.Rollback();
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Tries the single keyword ALL first. If that fails, it resets to the checkpoint and allocates
    /// the cursor again from the same fragment for the name list, so both alternatives start on the
    /// same token. Either result is cast to the Choice of SqlKeyword and TSqlNameSequence.
    /// </summary>
    protected virtual Choice3 AllOrNames(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            if (c.c.MoveNext()) {
                bool allMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType));
                if (!allMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token allKeyword = c.c.Value;
                    // One ALL token is the whole alternative; nothing after it is checked here,
                    // and that is left to the caller.
                    c.c.SyncParent();
                    return (Choice3)(CreateAllKeyword(allKeyword));
                }
            }
        }
        c.c.Reset(checkpoint);
        // names and separators start as null and are filled by Seq through its ref parameters; for
        // c1, c2 that gives two names and one comma token.
        IList<SqlName> names = null;
        IList<Token> separators = null;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            // The bounds 1 and int.MaxValue require at least one name. The list form fails only
            // when Seq reports failure, and the result carries both the names and the comma
            // tokens.
            if (!NullableFailOps.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, ref fragment, static (TSqlParser p, Fragment s2) => p.Name(ref s2), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue))) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return (Choice3)(CreateNameSequence(names, separators));
            }
            c.c.Rollback();
        }
        c.c.Reset(checkpoint);
        return default;
    }

    /// <summary>
    /// Matches WITH followed by CHECK or NOCHECK, and both outcomes keep the WITH token. In the
    /// allocated path a leading WITH is required: tryNoCheck becomes true only after WITH matched
    /// and a further token exists, so a bare NOCHECK fails here.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlWithCheckNoCheck WithCheckNoCheck(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        Token withKeyword = null;
        bool allocated = s.MλAlloc(ref c);
        bool tryNoCheck = !allocated;
        if (allocated) {
            checkpoint = c.c.RootIndex;
            if (c.c.MoveNext()) {
                bool withMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType));
                if (!withMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    withKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                        // Save is taken before testing CHECK. If CHECK fails, NOCHECK is tested on
                        // the same token without moving, and the Rollback after a failed NOCHECK
                        // test drops this save.
                        c.c.Save();
                        bool checkMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHECK, this, default(RObjectType));
                        if (checkMatched) {
                            MλMatched(c.c.Value);
                            Token checkKeyword = c.c.Value;
                            c.c.SyncParent();
                            return CreateWithCheckNoCheck(withKeyword, checkKeyword);
                        }
                        MλFailed(c.c.Value);
                        tryNoCheck = true;
                    }
                }
            }
        } else {
            c.c.Restore();
        }
        if (tryNoCheck) {
            bool noCheckMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NOCHECK, this, default(RObjectType));
            if (noCheckMatched) {
                MλMatched(c.c.Value);
                Token noCheckKeyword = c.c.Value;
                c.c.SyncParent();
                return CreateWithCheckNoCheck(withKeyword, noCheckKeyword);
            }
            MλFailed(c.c.Value);
            c.c.Rollback();
        }
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Matches SET ( option ), where TableOption parses what lies between the parentheses and the
    /// closing parenthesis must follow directly after it.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlSetAlterTableAction SetAlterTableAction(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            if (c.c.MoveNext()) {
                bool setMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType));
                if (!setMatched) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token setKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                        bool lparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                        if (!lparMatched) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            Token lpar = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var option = TableOption(in fragment);
                            if (FailOps.MλIsFail(option)) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext()) {
                                    bool rparMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                                    if (!rparMatched) {
                                        MλFailed(c.c.Value);
                                    } else {
                                        MλMatched(c.c.Value);
                                        Token rpar = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateSetAlterTableAction(setKeyword, lpar, option, rpar);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(checkpoint);
        return null;
    }

    /// <summary>
    /// Runs the same steps as RebuildAlterTableAction over RebuildAlterAction; only the factory
    /// that builds the node differs.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlRebuildAlterIndexAction RebuildAlterIndexAction(in Fragment s) {
        var c = default(CursorForFragment<Token>);
        int checkpoint = 0;
        if (s.MλAlloc(ref c)) {
            checkpoint = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var rebuild = RebuildAlterAction(in fragment);
            if (FailOps.MλIsFail(rebuild)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateRebuildAlterIndexAction(rebuild);
            }
        }
        c.c.Reset(checkpoint);
        return null;
    }
}
