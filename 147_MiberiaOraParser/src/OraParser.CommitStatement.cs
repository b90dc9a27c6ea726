/*
 * Parses an Oracle-style COMMIT statement of the form COMMIT [WORK] [body], where the body is
 * either a COMMENT/WRITE clause or a force clause; it also parses an AS ( expression ) column
 * option. Each rule gets a token fragment, allocates a cursor over it and records the root index
 * at entry. A sub-rule runs on a fragment created after a Save; on success the parent takes over
 * its position with Sync then Commit, and on failure it calls Rollback. A rule that matches calls
 * SyncParent and builds its node through a Create method; one that fails calls Reset back to the
 * root index and returns null or a default value.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common.AST;
    using Token = Zenletia.Parsers.Coco.Token;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

    public partial class OraParser : SqlParser {

        /// <summary>
        /// Matches AS, then LPAR, then an expression, then RPAR, strictly in that order; any
        /// missing or mismatched token falls through to the reset at the end, so the result is
        /// either a full node or null.
        /// </summary>
        protected virtual OraAsExpressionColumnOption? AsExpressionColumnOption(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var tkAS = default(Token);
            var tkLPAR = default(Token);
            var expr1 = default(SqlExpr);
            var expr = default(SqlExpr);
            var tkRPAR = default(Token);
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    // AS must be the first token of the fragment; a mismatch is reported through
                    // MλFailed, and control drops straight to the final reset.
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType)))) { this.MλFailed(c.c.Value); }
                    else {
                        this.MλMatched(c.c.Value);
                        tkAS = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)))) { this.MλFailed(c.c.Value); }
                            else {
                                this.MλMatched(c.c.Value);
                                tkLPAR = c.c.Value;
                                // The checkpoint is taken before the sub-fragment is created, so a
                                // failed Expression can be rolled back to just after LPAR; on
                                // success Sync and Commit carry the cursor past the tokens the
                                // expression used.
                                c.c.Save();
                                var fragment = c.c.CreateFragment();
                                expr1 = this.Expression(ref fragment);
                                if (MatcherOps.MλIsFail(expr1)) { c.c.Rollback(); }
                                else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    expr = expr1;
                                    if (c.c.MoveNext()) {
                                        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)))) { this.MλFailed(c.c.Value); }
                                        else {
                                            this.MλMatched(c.c.Value);
                                            tkRPAR = c.c.Value;
                                            // SyncParent is reached only when all four parts
                                            // matched, so the caller's fragment moves forward only
                                            // for a complete AS ( expr ).
                                            c.c.SyncParent();
                                            return CreateAsExpressionColumnOption(tkAS, tkLPAR, expr, tkRPAR);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failing path ends here: the cursor is reset to the index recorded on entry and
            // null tells the caller the option is absent.
            c.c.Reset(cRoot);
            return null;
        }

        /// <summary>
        /// COMMIT is required, and WORK and the body are both optional, so a lone COMMIT still
        /// yields a node built with a default WORK token and a null body. The method returns null
        /// only when the fragment is empty or its first token is not COMMIT.
        /// </summary>
        protected virtual OraCommit? Commit(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var tkCOMMIT = default(Token);
            var tkWORK = default(Token);
            var body1 = default(OraCommitBody?);
            var body = default(OraCommitBody?);
            // The _bak copies keep the values to put back when an optional part fails to match;
            // here both start as defaults.
            var body_bak = body;
            var tkWORK_bak = tkWORK;
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    c.c.Reset(cRoot);
                    return null;
                }
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._COMMIT, this, default(RObjectType)))) {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(cRoot);
                    return null;
                }
                this.MλMatched(c.c.Value);
                tkCOMMIT = c.c.Value;
                // The checkpoint lets a token that is not WORK be given back through Restore, so
                // that token is still available to the body parse that follows.
                c.c.Save();
                if (c.c.MoveNext()) {
                    tkWORK_bak = tkWORK;
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WORK, this, default(RObjectType)))) {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                        tkWORK = tkWORK_bak;
                    } else {
                        this.MλMatched(c.c.Value);
                        tkWORK = c.c.Value;
                    }
                }
                // Two checkpoints are taken: the outer one covers the optional body as a whole,
                // and the inner one is the sub-rule checkpoint. On failure Rollback drops the
                // inner one, Restore returns to the outer one, and body goes back to its saved
                // null.
                c.c.Save();
                body_bak = body;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                body1 = this.CommitBody(in fragment);
                if (MatcherOps.MλIsFail(body1)) {
                    c.c.Rollback();
                    c.c.Restore();
                    body = body_bak;
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    body = body1;
                }
            } else {
                c.c.Reset(cRoot);
                return null;
            }
            // Reached whether or not WORK and the body matched; for example, COMMIT WORK with
            // nothing after it gives CreateCommit(COMMIT, WORK, null).
            c.c.SyncParent();
            return CreateCommit(tkCOMMIT, tkWORK, body);
        }

        /// <summary>
        /// Wraps CommitBodyClause and accepts its result only when the choice holds at least one
        /// value, so a default Choice with both sides null counts as no body and leads to null.
        /// </summary>
        protected virtual OraCommitBody? CommitBody(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var result = default(Choice<OraCommitCommentWriteClause, OraCommitForceClause>);
            var result1 = default(Choice<OraCommitCommentWriteClause, OraCommitForceClause>);
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                result = this.CommitBodyClause(in fragment);
                if (MatcherOps.MλIsFail(result)) { c.c.Rollback(); }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    result1 = result;
                    // The extra null check is needed because CommitBodyClause signals that neither
                    // alternative matched with a default Choice, which may not count as a fail to
                    // MλIsFail.
                    if (result1.Value1 is not null || result1.Value2 is not null) {
                        c.c.SyncParent();
                        return CreateCommitBody(result1);
                    }
                }
            }
            c.c.Reset(cRoot);
            return null;
        }

        /// <summary>
        /// Ordered choice: the comment/write clause is tried first, and the force clause only if
        /// that fails. Returning a single clause converts it implicitly to the Choice type.
        /// </summary>
        protected virtual Choice<OraCommitCommentWriteClause, OraCommitForceClause> CommitBodyClause(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var first = default(OraCommitCommentWriteClause?);
            var first1 = default(OraCommitCommentWriteClause?);
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                first = this.CommitWriteClause(in fragment);
                if (MatcherOps.MλIsFail(first)) { c.c.Rollback(); }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    first1 = first;
                    c.c.SyncParent();
                    return first1;
                }
            }
            // Resetting to the root before the second alternative makes the force clause start at
            // the same token the first alternative started from.
            c.c.Reset(cRoot);
            var force = default(OraCommitForceClause?);
            var force1 = default(OraCommitForceClause?);
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                force = this.CommitForceClause(in fragment);
                if (MatcherOps.MλIsFail(force)) { c.c.Rollback(); }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    force1 = force;
                    c.c.SyncParent();
                    return force1;
                }
            }
            c.c.Reset(cRoot);
            // A default Choice means neither alternative matched; CommitBody detects this by
            // checking that both values are null.
            return default(Choice<OraCommitCommentWriteClause, OraCommitForceClause>);
        }

        /// <summary>
        /// Parses an optional COMMENT clause followed by an optional WRITE clause, but at least one
        /// must be present. For example, COMMENT 'x' alone gives (comment, null), WRITE NOWAIT
        /// alone gives (null, write), and input with neither gives null.
        /// </summary>
        protected virtual OraCommitCommentWriteClause? CommitWriteClause(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var cStart = default(int);
            var range = default(Slice<Token>);
            var comment1 = default(OraCommentClause?);
            var comment = default(OraCommentClause?);
            var write1 = default(OraWriteClause?);
            var write = default(OraWriteClause?);
            var write_bak = write;
            var comment_bak = comment;
            // Records that the comment part has already been given up on. A second failure with
            // this flag set ends the loop with null instead of retrying.
            var commentSkipped = false;
            var tryWrite = false;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                // The outer checkpoint covers the optional comment as a whole, and the inner one
                // is the sub-rule checkpoint for CommentClause; on failure both are unwound and
                // comment returns to its saved null.
                c.c.Save();
                comment_bak = comment;
                c.c.Save();
                fragment = c.c.CreateFragment();
                comment1 = this.CommentClause(in fragment);
                if (MatcherOps.MλIsFail(comment1)) {
                    c.c.Rollback();
                    commentSkipped = true;
                    c.c.Restore();
                    comment = comment_bak;
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    comment = comment1;
                }
                tryWrite = true;
            }
            while (true) {
                if (tryWrite) {
                    // cStart marks the first token after the current position, so the slice built
                    // below spans what the WRITE attempt covered.
                    cStart = c.c.RootIndex + 1;
                    c.c.Save();
                    write_bak = write;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    write1 = this.WriteClause(in fragment);
                    if (MatcherOps.MλIsFail(write1)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        write = write1;
                        c.c.CreateSlice(cStart, ref range);
                        // After a WRITE matches, a node is built at once; the null check only
                        // guards the case where the sub-rule gave a non-fail null.
                        if (comment is not null || write is not null) {
                            c.c.SyncParent();
                            return CreateCommitCommentWriteClause(comment, write);
                        }
                    }
                }
                // Reached when WRITE did not match. The cursor goes back to before the WRITE
                // attempt, and a comment alone is still enough to build the node.
                c.c.Restore();
                write = write_bak;
                c.c.CreateSlice(cStart, ref range);
                if (comment is not null || write is not null) {
                    c.c.SyncParent();
                    return CreateCommitCommentWriteClause(comment, write);
                }
                // Nothing was produced. If the comment was already skipped, both parts are absent,
                // so the remaining checkpoint is unwound and the rule fails.
                c.c.Rollback();
                if (commentSkipped) {
                    c.c.Rollback();
                    c.c.Reset(cRoot);
                    return null;
                }
                // Otherwise the comment is dropped back to its saved value and the loop retries
                // WRITE from the restored position.
                commentSkipped = true;
                c.c.Restore();
                comment = comment_bak;
                tryWrite = true;
            }
        }

        /// <summary>
        /// Matches COMMENT followed by a literal parsed by Literal; without the literal the whole
        /// clause fails and nothing is consumed.
        /// </summary>
        protected virtual OraCommentClause? CommentClause(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var tkCOMMENT = default(Token);
            var comment = default(SqlLiteral);
            var comment1 = default(SqlLiteral);
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._COMMENT, this, default(RObjectType)))) { this.MλFailed(c.c.Value); }
                    else {
                        this.MλMatched(c.c.Value);
                        tkCOMMENT = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        comment = this.Literal(ref fragment);
                        if (MatcherOps.MλIsFail(comment)) { c.c.Rollback(); }
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            comment1 = comment;
                            c.c.SyncParent();
                            return CreateCommentClause(tkCOMMENT, comment1);
                        }
                    }
                }
            }
            c.c.Reset(cRoot);
            return null;
        }

        /// <summary>
        /// Matches the WRITE keyword and then hands the rest to WriteClauseWithOptions, passing the
        /// WRITE token along so the resulting node can carry it.
        /// </summary>
        protected virtual OraWriteClause? WriteClause(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var tkWRITE = default(Token);
            var write = default(OraWriteClause?);
            var write1 = default(OraWriteClause?);
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WRITE, this, default(RObjectType)))) { this.MλFailed(c.c.Value); }
                    else {
                        this.MλMatched(c.c.Value);
                        tkWRITE = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        write = this.WriteClauseWithOptions(tkWRITE, in fragment);
                        if (MatcherOps.MλIsFail(write)) { c.c.Rollback(); }
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            write1 = write;
                            c.c.SyncParent();
                            return write1;
                        }
                    }
                }
            }
            c.c.Reset(cRoot);
            return null;
        }

        /// <summary>
        /// Tries two orderings of the write options. The first reads WAIT or NOWAIT and then an
        /// optional IMMEDIATE or BATCH, and it returns only if a wait token was found. Otherwise
        /// everything is unwound and the second ordering reads an optional IMMEDIATE or BATCH
        /// followed by WAIT or NOWAIT.
        /// </summary>
        protected virtual OraWriteClause? WriteClauseWithOptions(Token tkw, in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var cRoot = default(int);
            var cStart = default(int);
            var range = default(Slice<Token>);
            var wait = default(Token?);
            var mode = default(Token?);
            var mode_bak = mode;
            var wait_bak = wait;
            var tryNowait = false;
            if (s.MλAlloc(ref c)) {
                cRoot = c.c.RootIndex;
                // This checkpoint is where a failed NOWAIT test below restores to, so the token
                // after WRITE can be read again by the mode step.
                c.c.Save();
                if (!c.c.MoveNext()) {
                    c.c.Restore();
                } else {
                    wait_bak = wait;
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._WAIT, this, default(RObjectType)))) {
                        this.MλFailed(c.c.Value);
                        // NOWAIT is tested against the token already fetched, without another
                        // MoveNext, because WAIT and NOWAIT fill the same slot.
                        tryNowait = true;
                    } else {
                        this.MλMatched(c.c.Value);
                        wait = c.c.Value;
                    }
                }
            } else {
                c.c.Restore();
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BATCH, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    mode = c.c.Value;
                    c.c.CreateSlice(cStart, ref range);
                    c.c.Restore();
                } else {
                    this.MλFailed(c.c.Value);
                }
                c.c.Restore();
                mode = mode_bak;
                c.c.CreateSlice(cStart, ref range);
                c.c.Rollback();
                c.c.Restore();
                tryNowait = true;
            }
            if (tryNowait) {
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._NOWAIT, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    wait = c.c.Value;
                } else {
                    this.MλFailed(c.c.Value);
                    // Neither WAIT nor NOWAIT matched: the cursor returns to the checkpoint and
                    // wait stays null, which later forces the second ordering.
                    c.c.Restore();
                    wait = wait_bak;
                }
            }
            // Checkpoint for the optional mode. If no token is left, the result depends only on
            // whether a wait token was found.
            cStart = c.c.RootIndex + 1;
            c.c.Save();
            if (!c.c.MoveNext()) {
                c.c.Restore();
                c.c.CreateSlice(cStart, ref range);
                if (wait is not null) {
                    c.c.SyncParent();
                    return CreateWriteClause(tkw, wait, mode);
                }
            } else {
                mode_bak = mode;
                // IMMEDIATE and then BATCH are tested on the same token. For example, WRITE WAIT
                // IMMEDIATE returns at the first check, and WRITE NOWAIT BATCH fails IMMEDIATE and
                // returns at the BATCH check.
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IMMEDIATE, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    mode = c.c.Value;
                    c.c.CreateSlice(cStart, ref range);
                    if (wait is not null) {
                        c.c.SyncParent();
                        return CreateWriteClause(tkw, wait, mode);
                    }
                    c.c.Restore();
                } else {
                    this.MλFailed(c.c.Value);
                }
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BATCH, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    mode = c.c.Value;
                    c.c.CreateSlice(cStart, ref range);
                    if (wait is not null) {
                        c.c.SyncParent();
                        return CreateWriteClause(tkw, wait, mode);
                    }
                    c.c.Restore();
                } else {
                    this.MλFailed(c.c.Value);
                }
                // No mode token matched, so the cursor goes back and mode is cleared; WRITE WAIT
                // followed by some other token returns here with a null mode.
                c.c.Restore();
                mode = mode_bak;
                c.c.CreateSlice(cStart, ref range);
                if (wait is not null) {
                    c.c.SyncParent();
                    return CreateWriteClause(tkw, wait, mode);
                }
            }
            // No wait token was found in the first ordering, so the checkpoints taken for the wait
            // and mode steps are unwound and the cursor is reset to the root before the second
            // ordering starts.
            c.c.Rollback();
            c.c.Rollback();
            c.c.Reset(cRoot);

            var mode2 = default(Token?);
            var wait2 = default(Token?);
            var wait2_bak = wait2;
            var mode2_bak = mode2;
            var tryNowait2 = false;
            // Second ordering, with the mode first. For example, WRITE BATCH NOWAIT fails the
            // first ordering because BATCH is not a wait token; here BATCH fills mode2, the next
            // token fails WAIT, and NOWAIT then matches as wait2.
            if (s.MλAlloc(ref c)) {
                c.c.Save();
                if (!c.c.MoveNext()) {
                    c.c.Restore();
                } else {
                    mode2_bak = mode2;
                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IMMEDIATE, this, default(RObjectType))) {
                        this.MλMatched(c.c.Value);
                        mode2 = c.c.Value;
                    } else {
                        this.MλFailed(c.c.Value);
                        // BATCH is tried on the same token only after IMMEDIATE fails; if both
                        // fail, the checkpoint is restored so that token can be read as a wait
                        // token.
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BATCH, this, default(RObjectType))) {
                            this.MλMatched(c.c.Value);
                            mode2 = c.c.Value;
                        } else {
                            this.MλFailed(c.c.Value);
                            c.c.Restore();
                            mode2 = mode2_bak;
                        }
                    }
                }
                c.c.Save();
                if (!c.c.MoveNext()) {
                    c.c.Restore();
                } else {
                    wait2_bak = wait2;
                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._WAIT, this, default(RObjectType))) {
                        this.MλMatched(c.c.Value);
                        wait2 = c.c.Value;
                    } else {
                        this.MλFailed(c.c.Value);
                        // As in the first ordering, NOWAIT is tested on the token that just failed
                        // the WAIT test.
                        tryNowait2 = true;
                    }
                }
            } else {
                c.c.Restore();
                tryNowait2 = true;
            }
            if (tryNowait2) {
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._NOWAIT, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    wait2 = c.c.Value;
                } else {
                    this.MλFailed(c.c.Value);
                    c.c.Restore();
                    wait2 = wait2_bak;
                }
            }
            // This ordering has no failure exit, so it returns a node even when no option token
            // matched; mode2 and wait2 are then null.
            c.c.SyncParent();
            return CreateWriteClause(tkw, mode2, wait2);
        }

    }
}
