/*
 * Parses the query-logging statements REPLACE QUERY LOGGING, SHOW QUERY LOGGING and END QUERY
 * LOGGING, the END QUERY CAPTURE statement, and the WITH option list used by REPLACE, turning a
 * token fragment into AST nodes through the Create* factory methods. Each method allocates a
 * cursor over its fragment and matches fixed keywords one token at a time. Sub-clauses are handed
 * to helper parsers through child fragments created after a cursor Save. A success ends with
 * SyncParent and a node; any mismatch resets the cursor to its root index and returns null.
 * ReplaceQueryLogging adds a small state machine that backtracks over its three optional clauses.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using StructMatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatchOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser {
    public partial class TdParser : AnsiSql.Parser.SqlParser {
        
        /// <summary>
        /// States of the ReplaceQueryLogging state machine. The first four try the clauses in
        /// source order. Each Fallback state either skips its clause or, if the clause was already
        /// skipped at this position, backtracks to the clause before it. WithOptionsFallback is
        /// reached through the switch's default branch.
        /// </summary>
        private enum ReplaceLoggingStep {
            WithOptions,
            Mode,
            Limit,
            On,
            LimitFallback,
            ModeFallback,
            WithOptionsFallback
        }
        
        /// <summary>
        /// Matches REPLACE QUERY LOGGING, then an optional WITH option list, an optional mode, an
        /// optional limit and a required ON clause, in that order. Each optional clause is first
        /// tried as present; if anything after it fails, it is retried as absent from the same
        /// position. The method returns the node built by CreateReplaceQueryLogging, or null with
        /// the cursor reset when no combination lets ON match.
        /// </summary>
        protected virtual ISqlTopLevelStatement ReplaceQueryLogging(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // Bit flags recording which optional clauses have already been skipped at the current
            // attempt: 4 is the WITH options, 2 is the mode and 1 is the limit. A set bit means
            // the clause's fallback has used its one retry and must backtrack further instead.
            uint skipped = 0u;
            // Position the cursor returns to through Reset on every failing exit, so a failed
            // attempt consumes no tokens.
            int rootIndex = 0;
            Token replaceToken = null;
            Token queryToken = null;
            Token loggingToken = null;
            TdBegingQueryLoggingWithOptions parsedWithOptions = null;
            TdBegingQueryLoggingWithOptions withOptions = null;
            TdQueryLoggingMode parsedMode = null;
            TdQueryLoggingMode mode = null;
            TdQueryLoggingLimit parsedLimit = null;
            TdQueryLoggingLimit limit = null;
            TdQueryLoggingOn parsedOn = null;
            TdQueryLoggingOn on = null;
            // Values restored when a clause is skipped, so a clause parsed on an abandoned path
            // does not reach the final node. All start as null because their clauses start
            // unparsed.
            TdQueryLoggingLimit savedLimit = limit;
            TdQueryLoggingMode savedMode = mode;
            TdBegingQueryLoggingWithOptions savedWithOptions = withOptions;
            Fragment<Token> fragment;
            ReplaceLoggingStep step;
            // The keyword prefix must match fully. A missing token or a wrong keyword leaves
            // keywordsMatched false and exits below.
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // Set only after LOGGING matches. If MoveNext fails partway, no MλFailed call is
                // made and the flag alone signals failure.
                bool keywordsMatched = false;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null 
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._REPLACE, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        replaceToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value != null 
                                        && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                queryToken = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if (cursor.c.Value != null 
                                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default(RObjectType))) {
                                        this.MλMatched(cursor.c.Value);
                                        loggingToken = cursor.c.Value;
                                        keywordsMatched = true;
                                    }
                                    else {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                            else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!keywordsMatched) {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Starts the clause state machine at the first optional clause once all three
                // keywords are consumed.
                step = ReplaceLoggingStep.WithOptions;
            }
            else {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Each case either moves to another step or returns, so the loop ends only through a
            // return. Every path ends with all three skip bits set and the full rollback in the
            // default branch, or with ON matching.
            while (true) {
                switch (step) {
                    case ReplaceLoggingStep.WithOptions:
                        // Outer checkpoint for this clause. The WithOptionsFallback branch goes
                        // back to it through Restore to retry with the clause absent, or drops it
                        // through Rollback when backtracking past the clause.
                        cursor.c.Save();
                        // Clearing the bit when the clause is reached again re-arms its skip retry
                        // for the new position. For example, after WITH options are later skipped,
                        // Mode is tried fresh rather than treated as already skipped.
                        skipped &= ~4u;
                        savedWithOptions = withOptions;
                        // Inner checkpoint around the sub-parse alone. On failure it is rolled
                        // back before the fallback acts on the outer checkpoint.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedWithOptions = QueryLoggingWithOptions(in fragment);
                        // A failed WITH list goes straight to its fallback, which retries with the
                        // clause absent or, if already skipped, gives up on the whole statement.
                        if (StructMatchOps.MλIsFail<TdBegingQueryLoggingWithOptions>(parsedWithOptions)) {
                            cursor.c.Rollback();
                            step = ReplaceLoggingStep.WithOptionsFallback;
                            break;
                        }
                        // Success moves the cursor to where the sub-parser stopped and commits the
                        // inner checkpoint, leaving the outer one for a later fallback.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        withOptions = parsedWithOptions;
                        step = ReplaceLoggingStep.Mode;
                        break;
                    // Same pattern as WithOptions, using skip bit 2. A failure falls back through
                    // ModeFallback.
                    case ReplaceLoggingStep.Mode:
                        cursor.c.Save();
                        skipped &= ~2u;
                        savedMode = mode;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedMode = QueryLoggingMode(in fragment);
                        if (StructMatchOps.MλIsFail<TdQueryLoggingMode>(parsedMode)) {
                            cursor.c.Rollback();
                            step = ReplaceLoggingStep.ModeFallback;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        mode = parsedMode;
                        step = ReplaceLoggingStep.Limit;
                        break;
                    // Same pattern using skip bit 1. Limit is the last optional clause before ON.
                    case ReplaceLoggingStep.Limit:
                        cursor.c.Save();
                        skipped &= ~1u;
                        savedLimit = limit;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedLimit = QueryLoggingLimit(in fragment);
                        if (StructMatchOps.MλIsFail<TdQueryLoggingLimit>(parsedLimit)) {
                            cursor.c.Rollback();
                            step = ReplaceLoggingStep.LimitFallback;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        limit = parsedLimit;
                        step = ReplaceLoggingStep.On;
                        break;
                    // ON is required and has no skip bit. Its only checkpoint is the one for the
                    // sub-parse.
                    case ReplaceLoggingStep.On:
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedOn = QueryLoggingOn(in fragment);
                        if (StructMatchOps.MλIsFail<TdQueryLoggingOn>(parsedOn)) {
                            cursor.c.Rollback();
                            // A failing ON backtracks into the limit's fallback, so the clauses
                            // are reconsidered from the last one backward. For example, in REPLACE
                            // QUERY LOGGING ON ALL, each optional clause fails, is skipped in turn
                            // and ON is then tried at the same token.
                            step = ReplaceLoggingStep.LimitFallback;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        on = parsedOn;
                        // Propagates the consumed position to the fragment passed in, so the
                        // caller sees all tokens this statement used.
                        cursor.c.SyncParent();
                        return CreateReplaceQueryLogging(replaceToken, queryToken, loggingToken, withOptions, mode, limit, on);
                    case ReplaceLoggingStep.LimitFallback:
                        // First visit for this clause: mark it skipped, return to its outer
                        // checkpoint, discard any value parsed on the abandoned path and try the
                        // next clause without it.
                        if ((skipped & 1u) == 0u) {
                            skipped |= 1u;
                            cursor.c.Restore();
                            limit = savedLimit;
                            step = ReplaceLoggingStep.On;
                            break;
                        }
                        // Already skipped here, so every option for the limit is used up. Drop its
                        // checkpoint and backtrack to the mode.
                        cursor.c.Rollback();
                        step = ReplaceLoggingStep.ModeFallback;
                        break;
                    case ReplaceLoggingStep.ModeFallback:
                        // Skipping the mode resumes at Limit, which clears bit 1 so the limit gets
                        // both of its attempts again from the new position.
                        if ((skipped & 2u) == 0u) {
                            skipped |= 2u;
                            cursor.c.Restore();
                            mode = savedMode;
                            step = ReplaceLoggingStep.Limit;
                            break;
                        }
                        cursor.c.Rollback();
                        step = ReplaceLoggingStep.WithOptionsFallback;
                        break;
                    // Fallback for the WITH options, reached as WithOptionsFallback. Skipping them
                    // resumes at Mode, which re-arms the later clauses.
                    default:
                        if ((skipped & 4u) == 0u) {
                            skipped |= 4u;
                            cursor.c.Restore();
                            withOptions = savedWithOptions;
                            step = ReplaceLoggingStep.Mode;
                            break;
                        }
                        // All combinations are used up: drop the last checkpoint, undo the keyword
                        // tokens and report no match.
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                }
            }
        }
        
        /// <summary>
        /// Matches SHOW QUERY LOGGING followed by a required ON clause and builds the node with
        /// CreateShowQueryLogging. There is no backtracking because nothing is optional. A mismatch
        /// at any token, or a failed ON clause, ends at the shared reset below.
        /// </summary>
        protected virtual ISqlTopLevelStatement ShowQueryLogging(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token showToken = null;
            Token queryToken = null;
            Token loggingToken = null;
            TdQueryLoggingOn parsedOn = null;
            TdQueryLoggingOn on = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null 
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._SHOW, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        showToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value != null 
                                        && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                queryToken = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if (cursor.c.Value != null 
                                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default(RObjectType))) {
                                        this.MλMatched(cursor.c.Value);
                                        loggingToken = cursor.c.Value;
                                        // Checkpoint before the sub-parse so a failed ON clause
                                        // can be undone with Rollback before the reset.
                                        cursor.c.Save();
                                        Fragment<Token> fragment = cursor.c.CreateFragment();
                                        parsedOn = QueryLoggingOn(in fragment);
                                        if (!StructMatchOps.MλIsFail<TdQueryLoggingOn>(parsedOn)) {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            on = parsedOn;
                                            cursor.c.SyncParent();
                                            return CreateShowQueryLogging(showToken, queryToken, loggingToken, on);
                                        }
                                        cursor.c.Rollback();
                                    }
                                    else {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                            else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Common exit for every failure path, including an exhausted token stream, undoing all
            // tokens consumed by this attempt.
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Same structure as ShowQueryLogging, but the first keyword is END and the node comes from
        /// CreateEndQueryLogging. Both share QueryLoggingOn for the trailing clause.
        /// </summary>
        protected virtual ISqlTopLevelStatement EndQueryLogging(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token endToken = null;
            Token queryToken = null;
            Token loggingToken = null;
            TdQueryLoggingOn parsedOn = null;
            TdQueryLoggingOn on = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null 
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._END_, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        endToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value != null 
                                        && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                queryToken = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if (cursor.c.Value != null 
                                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default(RObjectType))) {
                                        this.MλMatched(cursor.c.Value);
                                        loggingToken = cursor.c.Value;
                                        cursor.c.Save();
                                        Fragment<Token> fragment = cursor.c.CreateFragment();
                                        parsedOn = QueryLoggingOn(in fragment);
                                        if (!StructMatchOps.MλIsFail<TdQueryLoggingOn>(parsedOn)) {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            on = parsedOn;
                                            cursor.c.SyncParent();
                                            return CreateEndQueryLogging(endToken, queryToken, loggingToken, on);
                                        }
                                        cursor.c.Rollback();
                                    }
                                    else {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                            else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Matches exactly the three keywords END QUERY CAPTURE with no trailing clause, so no
        /// checkpoint is needed. When tried on the same input, this method and EndQueryLogging
        /// differ only at the third token.
        /// </summary>
        protected virtual ISqlTopLevelStatement EndQueryCapture(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token endToken = null;
            Token queryToken = null;
            Token captureToken = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null 
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._END_, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        endToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value != null 
                                        && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                queryToken = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if (cursor.c.Value != null 
                                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._CAPTURE, this, default(RObjectType))) {
                                        this.MλMatched(cursor.c.Value);
                                        captureToken = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateEndQueryCapture(endToken, queryToken, captureToken);
                                    }
                                    // Reached only when CAPTURE fails to match, because the
                                    // matching branch returns.
                                    this.MλFailed(cursor.c.Value);
                                }
                            }
                            else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses WITH followed by one or more QueryLoggingOption items separated by commas. The
        /// items and separator tokens are collected into options and commas for
        /// CreateQueryLoggingWithOptions. This is the optional clause ReplaceQueryLogging tries
        /// first, and null tells it the clause is absent.
        /// </summary>
        protected virtual TdBegingQueryLoggingWithOptions QueryLoggingWithOptions(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token withToken = null;
            IList<TdBeginQueryLoggingOption> options = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null 
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        withToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Seq is called with a minimum of 1 and a maximum of int.MaxValue items,
                        // so WITH with no option fails. Each item is parsed by QueryLoggingOption
                        // on the delegate's fragment, and the list is separated by comma tokens.
                        if (!NullableMatchOps.MλIsFail<bool>(base.Seq<TdBeginQueryLoggingOption, TdParser>(this, ref fragment, new BaseParser.SequenceElementParser<TdBeginQueryLoggingOption, TdParser>(
                                    delegate (TdParser p, Fragment<Token> s2) {
                                        return p.QueryLoggingOption(in s2);
                                    }), AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue))) {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateQueryLoggingWithOptions(withToken, options, commas);
                        }
                        // WITH matched but the list did not, so the list checkpoint is undone. The
                        // reset below also gives back the WITH token.
                        cursor.c.Rollback();
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Returning null with the cursor at its root lets ReplaceQueryLogging's fallback retry
            // from the same position.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
