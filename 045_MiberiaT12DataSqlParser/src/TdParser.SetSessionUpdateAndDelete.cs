/*
 * Parses several dialect-specific statement forms from a fragment of tokens: a set-session
 * dot-notation clause, a set-session FOR ... ISOLATED LOADING clause, an update statement, and a
 * delete statement opened by either DELETE or DEL. Each method allocates a cursor over its
 * fragment, then reads tokens or calls sub-rule methods. On success it calls SyncParent before
 * returning. Optional pieces are handled by backtracking: Save marks a position, and a bit in the
 * local attempts mask records that the form without that piece has been tried, so each retry runs
 * at most once per pass. On failure the cursor is Reset to its root index and null is returned,
 * except that UpdateStatement first tries recovery and UpdateStart defers to the base parser.
 */
namespace Miberia.T12Data.Sql.Parser {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    
    
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
        
        /// <summary>
        /// Matches _DOTKEYWORD, _NOTATION, then one of DEFAULT, LIST, NULL or ERROR as kind, then
        /// ON and ERROR, and builds the statement from ssOrSetSession and the captured tokens. The
        /// variable list holds the ON token and err holds the final ERROR token.
        /// </summary>
        protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionDotNotation(Miberia.AnsiSql.AST.SqlSetSessionAbstract ssOrSetSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint attempts;
            attempts = 0u;
            int root;
            root = 0;
            Zenletia.Parsers.Coco.Token dot;
            dot = null;
            Zenletia.Parsers.Coco.Token notation;
            notation = null;
            Zenletia.Parsers.Coco.Token kind;
            kind = null;
            Zenletia.Parsers.Coco.Token list;
            list = null;
            Zenletia.Parsers.Coco.Token err;
            err = null;
            if (!s.MλAlloc(ref cursor)) {
                goto restore_alternatives;
            }
            // root is the cursor index before any token is read, and every failing path ends in
            // Reset(root).
            root = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                goto reset;
            }
            // The first two tokens have no alternatives, so a null token or any token other than
            // _DOTKEYWORD fails the rule at once.
            if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._DOTKEYWORD, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this .MλFailed(cursor.c.Value);
                goto reset;
            }
            this .MλMatched(cursor.c.Value);
            dot = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                goto reset;
            }
            if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._NOTATION, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this .MλFailed(cursor.c.Value);
                goto reset;
            }
            this .MλMatched(cursor.c.Value);
            notation = cursor.c.Value;
            // The kind token must exist; if input ends after NOTATION, the rule fails without
            // trying any alternative.
            if (!cursor.c.MoveNext()) {
                goto reset;
            }
            // Save marks the position of the kind token, and restore_alternatives returns here so
            // each remaining alternative is tested against that same token.
            cursor.c.Save();
            // The three masks clear bits 4, 2 and 1, marking the ERROR, NULL and LIST alternatives
            // as untried. DEFAULT is always tried first and needs no bit.
            attempts = ((attempts & 4294967291u) & 4294967293u) & 4294967294u;
            // If DEFAULT does not match, control jumps straight to alternatives without Restore,
            // because the cursor is still on the kind token.
            if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._DEFAULT, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this .MλFailed(cursor.c.Value);
                goto alternatives;
            }
            this .MλMatched(cursor.c.Value);
            // Every matching alternative jumps here, so kind holds whichever of DEFAULT, LIST,
            // NULL or ERROR was seen, and ON ERROR must follow in every case.
            kind_matched:
            kind = cursor.c.Value;
            // If ON or ERROR is missing or input ends, control falls through to
            // restore_alternatives instead of failing, so the kind alternatives not yet used still
            // get their turn.
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._ON, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    list = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._ERROR, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                            this .MλFailed(cursor.c.Value);
                        }
                        else {
                            this .MλMatched(cursor.c.Value);
                            err = cursor.c.Value;
                            goto success;
                        }
                    }
                }
            }
            // This is reached when the tail after a kind match fails. The cursor is put back on
            // the kind token before the next untried alternative is tested.
            restore_alternatives:
            cursor.c.Restore();
            alternatives:
            if ((attempts & 1u) == 0u) {
                attempts |= 1u;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._LIST, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    goto kind_matched;
                }
            }
            if ((attempts & 2u) == 0u) {
                attempts |= 2u;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._NULL, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    goto kind_matched;
                }
            }
            if ((attempts & 4u) == 0u) {
                attempts |= 4u;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._ERROR, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    goto kind_matched;
                }
            }
            // All alternatives have been used, so the kind save point is dropped with Rollback and
            // the cursor is reset to root.
            cursor.c.Rollback();
            reset:
            cursor.c.Reset(root);
            goto failure;
            // Only a full match reaches this point. The factory then receives ssOrSetSession
            // together with all five captured tokens.
            success:
            cursor.c.SyncParent();
            return CreateSetSessionDotNotation(ssOrSetSession, dot, notation, kind, list, err);
            failure:
            return null;
        }
        
        /// <summary>
        /// Matches FOR, an optional NO, an optional CONCURRENT, then ISOLATED and LOADING, and
        /// builds the statement from setSession and the tokens. Absent optional tokens stay null.
        /// </summary>
        protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionForIsolatedLoading(Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint attempts;
            attempts = 0u;
            int root;
            root = 0;
            Zenletia.Parsers.Coco.Token forToken;
            forToken = null;
            Zenletia.Parsers.Coco.Token no;
            no = null;
            Zenletia.Parsers.Coco.Token concurrent;
            concurrent = null;
            Zenletia.Parsers.Coco.Token isolated;
            isolated = null;
            Zenletia.Parsers.Coco.Token loading;
            loading = null;
            // savedConcurrent and savedNo hold each optional token's value from before it was
            // attempted, so a retry that skips the token can put the variable back.
            Zenletia.Parsers.Coco.Token savedConcurrent = concurrent;
            Zenletia.Parsers.Coco.Token savedNo = no;
            if (!s.MλAlloc(ref cursor)) {
                goto concurrent_retry;
            }
            root = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                goto reset;
            }
            if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._FOR, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this .MλFailed(cursor.c.Value);
                goto reset;
            }
            this .MλMatched(cursor.c.Value);
            forToken = cursor.c.Value;
            // This save point lies just after FOR, and no_retry returns the cursor here to run the
            // rest without NO.
            cursor.c.Save();
            // If input ends right after FOR, bit 2 is set so no_retry offers no skip. The
            // CONCURRENT step also sees end of input, and every retry is then passed over until
            // the rule fails.
            if (cursor.c.MoveNext()) {
                // Clearing bit 2 makes the skip-NO retry available again for this attempt.
                attempts &= 4294967293u;
                savedNo = no;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._NO, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                    // A token other than NO does not fail the rule: no_retry rewinds to the save
                    // point and continues at no_done as if NO were absent. Example: FOR CONCURRENT
                    // ISOLATED LOADING fails NO on CONCURRENT, rewinds, then matches CONCURRENT,
                    // ISOLATED and LOADING.
                    goto no_retry;
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    no = cursor.c.Value;
                }
            }
            else {
                attempts |= 2u;
            }
            no_done:
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                attempts &= 4294967294u;
                savedConcurrent = concurrent;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._CONCURRENT, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                    // A token other than CONCURRENT causes the same position to be retried with
                    // concurrent left at its saved value.
                    goto concurrent_retry;
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    concurrent = cursor.c.Value;
                }
            }
            else {
                attempts |= 1u;
            }
            // ISOLATED and LOADING are required. If either is missing, control falls to
            // concurrent_retry and then no_retry, undoing the optional steps latest first.
            // Example: FOR NO ISOLATED LOADING fails CONCURRENT on ISOLATED, retries without it,
            // and succeeds.
            concurrent_done:
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._ISOLATED, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    isolated = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._LOADING, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                            this .MλFailed(cursor.c.Value);
                        }
                        else {
                            this .MλMatched(cursor.c.Value);
                            loading = cursor.c.Value;
                            goto success;
                        }
                    }
                }
            }
            concurrent_retry:
            if ((attempts & 1u) == 0u) {
                cursor.c.Restore();
                attempts |= 1u;
                concurrent = savedConcurrent;
                goto concurrent_done;
            }
            // Both forms of the CONCURRENT step have failed, so its save point is dropped before
            // the NO step is retried.
            cursor.c.Rollback();
            no_retry:
            if ((attempts & 2u) == 0u) {
                cursor.c.Restore();
                attempts |= 2u;
                no = savedNo;
                goto no_done;
            }
            // Every combination of the optional tokens has failed, so the NO save point is dropped
            // and the cursor goes back to root.
            cursor.c.Rollback();
            reset:
            cursor.c.Reset(root);
            goto failure;
            success:
            cursor.c.SyncParent();
            return CreateSetSessionForIsolatedLoading(setSession, forToken, no, concurrent, isolated, loading);
            failure:
            return null;
        }
        
        /// <summary>
        /// Parses UpdateStart, an optional WithIsolatedLoading, UpdateTarget, an optional From,
        /// UpdateSetClause and zero or more UpdateOption items, then builds the result with
        /// CreateUpdateStatement. If no arrangement fits, TryRecover is tried on the original
        /// fragment before null is returned.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlDml UpdateStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint attempts;
            attempts = 0u;
            int root;
            root = 0;
            Miberia.AnsiSql.AST.SqlUpdateStart start;
            start = null;
            Miberia.AnsiSql.AST.SqlUpdateStart current;
            current = null;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading loading;
            loading = null;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading currentLoading;
            currentLoading = null;
            Miberia.AnsiSql.AST.ISqlUpdateTarget target;
            target = null;
            Miberia.AnsiSql.AST.ISqlUpdateTarget currentTarget;
            currentTarget = null;
            Miberia.AnsiSql.AST.SqlFromClause fromClause;
            fromClause = null;
            Miberia.AnsiSql.AST.SqlFromClause currentFrom;
            currentFrom = null;
            Miberia.AnsiSql.AST.SqlUpdateSetClause setClause;
            setClause = null;
            Miberia.AnsiSql.AST.SqlUpdateSetClause currentSetClause;
            currentSetClause = null;
            Miberia.AnsiSql.AST.SqlUpdateOption updateOption;
            updateOption = null;
            IList<Miberia.AnsiSql.AST.SqlUpdateOption> updateOptionList;
            updateOptionList = null;
            int count;
            count = 0;
            // savedFrom and savedLoading hold the values put back when a retry skips the From
            // clause or the isolated-loading clause.
            Miberia.AnsiSql.AST.SqlFromClause savedFrom = currentFrom;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading savedLoading = currentLoading;
            if (!s.MλAlloc(ref cursor)) {
                goto from_retry;
            }
            root = cursor.c.RootIndex;
            // Each sub-rule call uses the same protocol: Save, call the rule on a fragment from
            // the current position, then Rollback on failure, or Sync and Commit on success so the
            // cursor moves past what the rule consumed.
            cursor.c.Save();
            start=UpdateStart(cursor.c.CreateFragment());
            // UpdateStart has no alternative, so its failure resets the cursor and goes straight
            // to recovery.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(start)) {
                cursor.c.Rollback();
                goto reset;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                current = start;
            }
            // This save point comes before the optional isolated-loading clause, and clearing bit
            // 2 allows one retry from here without that clause.
            cursor.c.Save();
            attempts &= 4294967293u;
            savedLoading = currentLoading;
            cursor.c.Save();
            // Example: when WithIsolatedLoading fails, loading_retry sets bit 2, restores the
            // cursor and parses the target from the same position with currentLoading left null.
            loading=WithIsolatedLoading(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(loading)) {
                cursor.c.Rollback();
                goto loading_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentLoading = loading;
            }
            loading_done:
            cursor.c.Save();
            // A failed target does not end the rule while the loading retry is unused; the target
            // is parsed again from the position before the loading clause, with that clause
            // skipped.
            target=UpdateTarget(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(target)) {
                cursor.c.Rollback();
                goto loading_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentTarget = target;
            }
            // This save point comes before the optional From clause, and bit 1 records whether
            // from_retry has already skipped it.
            cursor.c.Save();
            attempts &= 4294967294u;
            savedFrom = currentFrom;
            cursor.c.Save();
            fromClause=From(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fromClause)) {
                cursor.c.Rollback();
                goto from_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentFrom = fromClause;
            }
            from_done:
            cursor.c.Save();
            // If the set clause fails, control falls to from_retry, which first retries without
            // From and then, through loading_retry, without the isolated-loading clause. Only when
            // both retries are used up does the rule fail.
            setClause=UpdateSetClause(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setClause)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentSetClause = setClause;
                // count starts at the current list length, which is 0 while the list is still
                // null.
                count = ((updateOptionList == null)?0:updateOptionList.Count);
                // Options are consumed greedily. The first one that fails ends the loop with its
                // save point rolled back; it never fails the statement.
                for (; ; ) {
                    cursor.c.Save();
                    updateOption=UpdateOption(cursor.c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(updateOption)) {
                        cursor.c.Rollback();
                        break;
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // updateOptionList is passed by ref. It is still null if no option
                        // matched, and CreateUpdateStatement then receives null.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding< Miberia.AnsiSql.AST.SqlUpdateOption,Miberia.AnsiSql.AST.SqlUpdateOption>(ref updateOptionList, updateOption);
                    }
                    count = ((updateOptionList == null)?0:updateOptionList.Count);
                }
                // SetLength is applied with count, the list length after the last option that
                // matched.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlUpdateOption>(updateOptionList, count);
                goto success;
            }
            // This is reached when From fails or the set clause fails. Skipping From is tried
            // once, then the From save point is dropped and the loading retry follows.
            from_retry:
            if ((attempts & 1u) == 0u) {
                attempts |= 1u;
                cursor.c.Restore();
                currentFrom = savedFrom;
                goto from_done;
            }
            cursor.c.Rollback();
            loading_retry:
            if ((attempts & 2u) == 0u) {
                attempts |= 2u;
                cursor.c.Restore();
                currentLoading = savedLoading;
                goto loading_done;
            }
            cursor.c.Rollback();
            reset:
            cursor.c.Reset(root);
            goto failure;
            success:
            cursor.c.SyncParent();
            return CreateUpdateStatement(current, currentLoading, currentTarget, currentFrom, currentSetClause, updateOptionList);
            // Recovery works on the original fragment s, because the cursor has already been reset
            // to root. A recovered statement that is not a failure is returned instead of null.
            failure:
            Miberia.T12Data.Sql.Ast.TdUpdateStatement recovered;
            recovered = null;
            recovered = TryRecover<Miberia.T12Data.Sql.Ast.TdUpdateStatement>(in s, UpdateRecovery, Miberia.T12Data.Sql.Ast.TdUpdateStatement.Factory);
            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered)) {
                return recovered;
            }
            return null;
        }
        
        /// <summary>
        /// Tries a single _UPD token and builds the start with CreateUpdKeywordStart. Any other
        /// first token, a null token or end of input resets the cursor and hands the same fragment
        /// s to base.UpdateStart.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlUpdateStart UpdateStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root;
            root = 0;
            Zenletia.Parsers.Coco.Token upd;
            upd = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._UPD, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this .MλFailed(cursor.c.Value);
                    }
                    else {
                        this .MλMatched(cursor.c.Value);
                        upd = cursor.c.Value;
                        goto success;
                    }
                }
            }
            cursor.c.Reset(root);
            goto failure;
            success:
            cursor.c.SyncParent();
            return CreateUpdKeywordStart(upd);
            failure:
            return base.UpdateStart(in s);
        }
        
        /// <summary>
        /// Parses the delete body after its keyword init: optional WithIsolatedLoading, table Name,
        /// From, ALL, WhereClause and Using, each of which can be skipped. Bits 32, 16, 8, 4, 2 and
        /// 1 of attempts record, for each part in that order, that the form without it has been
        /// tried. The body is accepted only if some part other than the isolated-loading clause was
        /// found.
        /// </summary>
        protected Miberia.AnsiSql.AST.ISqlDml DeleteTable(Zenletia.Parsers.Coco.Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint attempts;
            attempts = 0u;
            int sliceStart;
            sliceStart = 0;
            int root;
            root = 0;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading loading;
            loading = null;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading currentLoading;
            currentLoading = null;
            Miberia.AnsiSql.AST.SqlName targetTable;
            targetTable = null;
            Miberia.AnsiSql.AST.SqlName currentTarget;
            currentTarget = null;
            Miberia.AnsiSql.AST.SqlFromClause fromClause;
            fromClause = null;
            Miberia.AnsiSql.AST.SqlFromClause currentFrom;
            currentFrom = null;
            Zenletia.Parsers.Coco.Token all;
            all = null;
            Miberia.AnsiSql.AST.SqlWhereClause where;
            where = null;
            Miberia.AnsiSql.AST.SqlWhereClause currentWhere;
            currentWhere = null;
            Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> pos;
            pos = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.AnsiSql.AST.SqlUsing usingClause;
            usingClause = null;
            Miberia.AnsiSql.AST.SqlUsing currentUsing;
            currentUsing = null;
            Miberia.AnsiSql.AST.SqlUsing savedUsing = currentUsing;
            Miberia.AnsiSql.AST.SqlWhereClause savedWhere = currentWhere;
            Zenletia.Parsers.Coco.Token savedAll = all;
            Miberia.AnsiSql.AST.SqlFromClause savedFrom = currentFrom;
            Miberia.AnsiSql.AST.SqlName savedTarget = currentTarget;
            Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading savedLoading = currentLoading;
            if (!s.MλAlloc(ref cursor)) {
                goto using_retry;
            }
            root = cursor.c.RootIndex;
            cursor.c.Save();
            // Clearing bit 32 allows one retry without the isolated-loading clause. Each later
            // part clears its own bit on entry, so its skip-retry becomes available again whenever
            // an earlier part is parsed anew.
            attempts &= 4294967263u;
            savedLoading = currentLoading;
            cursor.c.Save();
            loading=WithIsolatedLoading(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(loading)) {
                cursor.c.Rollback();
                goto loading_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentLoading = loading;
            }
            loading_done:
            cursor.c.Save();
            attempts &= 4294967279u;
            savedTarget = currentTarget;
            cursor.c.Save();
            // A failed target Name jumps to target_retry, which rewinds and continues with
            // currentTarget at its saved value, null on the first pass.
            targetTable=Name(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(targetTable)) {
                cursor.c.Rollback();
                goto target_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentTarget = targetTable;
            }
            target_done:
            cursor.c.Save();
            attempts &= 4294967287u;
            savedFrom = currentFrom;
            cursor.c.Save();
            fromClause=From(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fromClause)) {
                cursor.c.Rollback();
                goto from_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentFrom = fromClause;
            }
            from_done:
            cursor.c.Save();
            // ALL is a single optional token. At end of input, bit 4 is set so no skip-retry is
            // offered for it.
            if (cursor.c.MoveNext()) {
                attempts &= 4294967291u;
                savedAll = all;
                if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._ALL, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this .MλFailed(cursor.c.Value);
                    goto all_retry;
                }
                else {
                    this .MλMatched(cursor.c.Value);
                    all = cursor.c.Value;
                }
            }
            else {
                attempts |= 4u;
            }
            all_done:
            cursor.c.Save();
            attempts &= 4294967293u;
            savedWhere = currentWhere;
            cursor.c.Save();
            where=WhereClause(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(where)) {
                cursor.c.Rollback();
                goto where_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentWhere = where;
            }
            where_done:
            sliceStart = (cursor.c.RootIndex+1);
            cursor.c.Save();
            attempts &= 4294967294u;
            savedUsing = currentUsing;
            cursor.c.Save();
            usingClause=Using(cursor.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingClause)) {
                cursor.c.Rollback();
                goto using_retry;
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                currentUsing = usingClause;
            }
            using_done:
            cursor.c.CreateSlice(sliceStart, ref pos);
            // The isolated-loading clause alone is not enough: if target, From, ALL, Where and
            // Using are all null, the retry chain runs, and the rule fails once every skip has
            // been tried. Example: if only the name and where clause match, the loading, From, ALL
            // and Using steps each fail once, their retries skip them, and the non-null target
            // lets the rule succeed.
            if (currentTarget != null || currentFrom != null || all != null || currentWhere != null || currentUsing != null) {
                goto success;
            }
            // Retries run from the latest optional part backwards: Using, Where, ALL, From,
            // target, loading. Each one rewinds to its own save point and runs every later part
            // again.
            using_retry:
            if ((attempts & 1u) == 0u) {
                attempts |= 1u;
                cursor.c.Restore();
                currentUsing = savedUsing;
                goto using_done;
            }
            cursor.c.Rollback();
            where_retry:
            if ((attempts & 2u) == 0u) {
                attempts |= 2u;
                cursor.c.Restore();
                currentWhere = savedWhere;
                goto where_done;
            }
            cursor.c.Rollback();
            all_retry:
            if ((attempts & 4u) == 0u) {
                cursor.c.Restore();
                attempts |= 4u;
                all = savedAll;
                goto all_done;
            }
            cursor.c.Rollback();
            from_retry:
            if ((attempts & 8u) == 0u) {
                attempts |= 8u;
                cursor.c.Restore();
                currentFrom = savedFrom;
                goto from_done;
            }
            cursor.c.Rollback();
            target_retry:
            if ((attempts & 16u) == 0u) {
                attempts |= 16u;
                cursor.c.Restore();
                currentTarget = savedTarget;
                goto target_done;
            }
            cursor.c.Rollback();
            loading_retry:
            if ((attempts & 32u) == 0u) {
                attempts |= 32u;
                cursor.c.Restore();
                currentLoading = savedLoading;
                goto loading_done;
            }
            // Every skip has been used, so the last save point is dropped and the cursor returns
            // to root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            goto failure;
            // CreateDelete receives init as the keyword token together with whichever parts were
            // kept.
            success:
            cursor.c.SyncParent();
            return CreateDelete(init, currentLoading, currentTarget, currentFrom, all, currentWhere, currentUsing, null, null);
            failure:
            return null;
        }
        
        /// <summary>
        /// First tries DELETE followed by the body parsed by DeleteTable(init, s); if that fails,
        /// it tries the same body after a DEL token. The keyword token is passed to the body as
        /// init, and null is returned when neither form matches.
        /// </summary>
        protected Miberia.AnsiSql.AST.ISqlTopLevelStatement DeleteTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root;
            root = 0;
            Zenletia.Parsers.Coco.Token delete;
            delete = null;
            Miberia.AnsiSql.AST.ISqlDml result;
            result = null;
            Miberia.AnsiSql.AST.ISqlDml current;
            current = null;
            Zenletia.Parsers.Coco.Token del;
            del = null;
            Miberia.AnsiSql.AST.ISqlDml delResult;
            delResult = null;
            Miberia.AnsiSql.AST.ISqlDml delCurrent;
            delCurrent = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Miberia.AnsiSql.Parser.Tokens._DELETE, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this .MλFailed(cursor.c.Value);
                    }
                    else {
                        this .MλMatched(cursor.c.Value);
                        delete = cursor.c.Value;
                        cursor.c.Save();
                        // The body gets a fragment that starts after DELETE. A failed body is
                        // rolled back, so the DEL attempt starts again from root.
                        result=DeleteTable(delete, cursor.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            current = result;
                            goto deleteSuccess;
                        }
                    }
                }
            }
            // The DELETE form failed, and resetting to root lets the DEL form read the first token
            // afresh.
            cursor.c.Reset(root);
            goto deleteFailure;
            deleteSuccess:
            cursor.c.SyncParent();
            return current;
            deleteFailure:
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value == null || !cursor.c.Value .MλMatch< Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._DEL, (Zenletia.Common.Tools.Parser.BaseParser)(object)this, default( Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this .MλFailed(cursor.c.Value);
                    }
                    else {
                        this .MλMatched(cursor.c.Value);
                        del = cursor.c.Value;
                        cursor.c.Save();
                        delResult=DeleteTable(del, cursor.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(delResult)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            delCurrent = delResult;
                            goto delSuccess;
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            goto delFailure;
            delSuccess:
            cursor.c.SyncParent();
            return delCurrent;
            delFailure:
            return null;
        }
    }
}
