/*
 * Adds dialect-specific grammar rules to the inherited parser and overrides several base rules so
 * that an extra alternative is tried first, with the inherited rule run only when that alternative
 * fails. Every rule uses the same cursor protocol. It allocates a cursor over the input fragment
 * and remembers the start index. It saves before each sub-rule and rolls back if the sub-rule
 * fails. On success it calls Sync, Commit and SyncParent before building the node through a Create
 * method. A failed rule resets the cursor to its start and then returns null or defers to the base
 * rule. AnalyzeStatement runs in three stages: a keyword followed by a semicolon, then a full form
 * with options and clauses, then error recovery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using System.Collections.Immutable;


namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : Miberia.Pg.Sql.Parser.PgParser
    {
        /// <summary>
        /// Tries UnpivotObjectClause before every inherited table factor, so input that both could
        /// parse is taken as an unpivot; only when the unpivot attempt fails does the base PgParser
        /// rule get the original fragment.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTableFactor TableFactorElements(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            // MλAlloc returning false skips the unpivot attempt entirely, leaving only the reset
            // and the base rule.
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                // The savepoint lets a failed unpivot attempt be undone before the base rule runs,
                // so tokens it read are not treated as consumed.
                cursor.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.RS.Sql.Ast.RSUnpivotObjectClause unpivot = this.UnpivotObjectClause(in fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unpivot)) {
                    cursor.c.Rollback();
                }
                else {
                    // Success sequence repeated throughout the file: Sync, then Commit, then
                    // SyncParent, in that order, before the node is returned to the caller.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return unpivot;
                }
            }
            // Returns the cursor to the index recorded before the attempt, so the base rule starts
            // from the same token the unpivot attempt did.
            cursor.c.Reset(start);
            return base.TableFactorElements(in s);
        }
        /// <summary>
        /// Parses the PRIOR keyword followed by a name and builds the node through
        /// CreatePriorColumnExpr; unlike the overrides in this file it has no base rule to fall
        /// back on and returns null on failure.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSPriorColumnExpr PriorColumnExpr(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                // An empty fragment makes MoveNext false, which goes straight to the reset and the
                // null result.
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIOR, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        // The PRIOR token is kept in a local because the cursor moves on while
                        // Name runs and the factory needs both pieces.
                        Zenletia.Parsers.Coco.Token prior = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // Name receives the sub-fragment by ref, whereas the rules defined here
                        // take theirs as in.
                        Miberia.AnsiSql.AST.SqlName name = this.Name(ref fragment);
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreatePriorColumnExpr(prior, name);
                        }
                    }
                    else {
                        // Any first token other than PRIOR is reported through MλFailed before the
                        // rule gives up.
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Every failure path, including a PRIOR not followed by a valid name, ends here with
            // the cursor back at the start.
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Gives a query that begins with a WITH clause priority over the inherited primary forms;
        /// WithClause already yields an ISqlSetQuery, so its result is returned unchanged.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlSetQuery QueryExpressionPrimary(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.ISqlSetQuery query = this.WithClause(ref fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return query;
                }
            }
            cursor.c.Reset(start);
            // Reached when WithClause fails or no cursor could be allocated; the base rule sees
            // the input from the original start index.
            return base.QueryExpressionPrimary(in s);
        }
        /// <summary>
        /// Parses the APPROXIMATE keyword, then COUNT, then whatever ArgumentList accepts, and
        /// passes all three pieces to CreateApproximateCountFunction; any mismatch yields null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr ApproximateCountFunction(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._APPROXIMATE, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token approximate = cursor.c.Value;
                        // If APPROXIMATE is the last token, MoveNext fails and nothing is
                        // reported; the rule just resets and returns null.
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COUNT, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                Zenletia.Parsers.Coco.Token count = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // Only the argument list gets a savepoint, because the two
                                // keywords were read with MoveNext on this cursor and are undone
                                // by the final reset.
                                Miberia.AnsiSql.AST.SqlArgumentList arguments = this.ArgumentList(ref fragment);
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(arguments)) {
                                    cursor.c.Rollback();
                                }
                                else {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateApproximateCountFunction(approximate, count, arguments);
                                }
                            }
                            else {
                                // A token after APPROXIMATE that is not COUNT is reported here;
                                // the caller may then try another rule on the same start index.
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Parses APPROXIMATE, PERCENTILE_DISC, an argument list and a WITHIN GROUP part; all four
        /// must match, otherwise the cursor returns to the start and null is returned.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr ApproximatePercentileDiscFunction(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            // Collects the tokens of the function name; in this rule it only ever receives the
            // single PERCENTILE_DISC token.
            IList<Zenletia.Parsers.Coco.Token> nameParts = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._APPROXIMATE, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token approximate = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERCENTILE_DISC, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                // Binds the PERCENTILE_DISC token as the one name part, so the
                                // function name node is built from that token, with null passed as
                                // the second argument.
                                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref nameParts, cursor.c.Value);
                                Miberia.AnsiSql.AST.SqlExpr functionName = CreateQualifiedNameExpr(nameParts, null);
                                // If the name node cannot be built, the argument list is never
                                // tried and the rule falls through to the reset.
                                if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(functionName)) {
                                    cursor.c.Save();
                                    Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                    Miberia.AnsiSql.AST.SqlArgumentList arguments = this.ArgumentList(ref fragment);
                                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(arguments)) {
                                        cursor.c.Rollback();
                                    }
                                    else {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        // A fresh savepoint is opened after the arguments are
                                        // committed, so a failed WithinGroup rolls back only its
                                        // own attempt. The final reset still discards the
                                        // arguments as well, so no partial node is ever returned.
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        Miberia.AnsiSql.AST.SqlWithinGroup withinGroup = this.WithinGroup(ref fragment);
                                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(withinGroup)) {
                                            cursor.c.Rollback();
                                        }
                                        else {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            cursor.c.SyncParent();
                                            // The APPROXIMATE token is passed separately from the
                                            // name expression, so the factory receives both the
                                            // modifier and the function name.
                                            return CreateApproximatePercentileDiscFunction(approximate, functionName, arguments, withinGroup);
                                        }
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
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Tries the REMOVE DUPLICATES keyword pair as a match operation before the inherited WHEN
        /// MATCHED actions.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlMergeMatchOperation MergeWhenMatchedClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // Both keywords come from the Pg token set, while the node is created by this
                    // parser's CreateRemoveDuplicates.
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._REMOVE, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token remove = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._DUPLICATES, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                Zenletia.Parsers.Coco.Token duplicates = cursor.c.Value;
                                // No savepoint was opened for these two plain tokens, so success
                                // needs only SyncParent and not the Sync and Commit used
                                // elsewhere.
                                cursor.c.SyncParent();
                                return CreateRemoveDuplicates(remove, duplicates);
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
            cursor.c.Reset(start);
            // Reached when either keyword is missing; the base rule starts again from the original
            // position.
            return base.MergeWhenMatchedClause(in s);
        }
        /// <summary>
        /// Tries three stages in order. The first is a bare ANALYZE or ANALYSE directly followed by
        /// a semicolon. The second is the full form: the keyword, zero or more options, an optional
        /// table column and an optional PREDICATE COLUMNS or ALL COLUMNS clause. The third is
        /// TryRecover, and only if a statement keyword was seen.
        /// </summary>
        protected override Miberia.Pg.Sql.Ast.PgAnalyzeStatement AnalyzeStatement(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            // Set as soon as either keyword spelling matches in either stage, and then never
            // cleared; it alone decides whether recovery is attempted at the end.
            bool recoverable = false;
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bit flags that mark which alternatives have been tried. Bit 1 means ANALYSE was
            // tried in the first stage and bit 16 the same in the second. Bit 2 means ALL was
            // tried and bit 4 means the no-clause alternative was taken. Bit 8 means the
            // table-less retry was made.
            uint flags = 0;
            int start = 0;
            int statementStart = 0;
            Zenletia.Parsers.Coco.Token bareKeyword = null;
            Zenletia.Parsers.Coco.Token next = null;

            // ANALYZE (or ANALYSE) followed directly by a semicolon
            bool allocated = s.MλAlloc(ref cursor);
            bool matched = false;
            // When allocation fails this starts true, so the loop below begins with a restore
            // instead of a keyword match.
            bool restore = !allocated;
            bool exhausted = false;
            if (allocated) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    exhausted = true;
                }
                else {
                    // The savepoint is taken after moving onto the first token, so each Restore
                    // puts the cursor back on that same token for the next spelling to be tested.
                    cursor.c.Save();
                    // Clears bit 1 so that ANALYZE is tried first and ANALYSE second, with each
                    // tried exactly once.
                    flags &= ~1u;
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANALYZE, this, default(RObjectType));
                    if (matched) {
                        this.MλMatched(cursor.c.Value);
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            if (!exhausted) {
                while (true) {
                    if (matched) {
                        // The matched keyword token becomes the statement's only part when the
                        // semicolon test succeeds.
                        bareKeyword = cursor.c.Value;
                        recoverable = true;
                        // Looks one token past the keyword into next; if there is no such token
                        // the semicolon test is skipped and this alternative fails.
                        if (global::Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref cursor.c, 1, ref next)) {
                            if (next is not null && next.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType))) {
                                this.MλMatched(next);
                                cursor.c.SyncParent();
                                // For example, "ANALYZE;" returns here with options, table columns
                                // and both clause tokens all null.
                                return CreateAnalyzeStatement(bareKeyword, null, null, null, null);
                            }
                            this.MλFailed(next);
                        }
                        // Any keyword without a following semicolon marks the savepoint for
                        // restoring before the other spelling is tried.
                        restore = true;
                    }
                    if (restore) {
                        cursor.c.Restore();
                        restore = false;
                    }
                    // Bit 1 is already set on the second pass, so the loop ends after both
                    // spellings have been tried once.
                    if ((flags & 1u) != 0u) {
                        break;
                    }
                    flags |= 1u;
                    // Tests the same first token, now restored, against the alternative spelling.
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._ANALYSE, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                        break;
                    }
                    this.MλMatched(cursor.c.Value);
                }
                // Closes the first stage's savepoint, and the reset below returns the cursor to
                // the start for the full form.
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // ANALYZE [options] [table [(columns)]] [PREDICATE COLUMNS | ALL COLUMNS]
            Zenletia.Parsers.Coco.Token statementKeyword = null;
            Miberia.Pg.Sql.Ast.IPgAnalyzeOption option = null;
            IList<Miberia.Pg.Sql.Ast.IPgAnalyzeOption> options = null;
            Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn tableColumn = null;
            IList<Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn> tableColumns = null;
            Slice<global::Zenletia.Parsers.Coco.Token> slice;
            slice = default(Slice<global::Zenletia.Parsers.Coco.Token>);
            Zenletia.Parsers.Coco.Token allOrPredicate = null;
            Zenletia.Parsers.Coco.Token columns = null;
            Zenletia.Parsers.Coco.Token savedAllOrPredicate = null;
            Zenletia.Parsers.Coco.Token savedColumns = null;
            int columnCount = 0;
            int optionCount = 0;
            int sliceStart = 0;

            // Decides whether the statement parsed so far may be returned. For example, a lone
            // "ANALYZE" has no options, no table column and no clause tokens, so it is rejected.
            // "ANALYZE PREDICATE COLUMNS" has both clause tokens set and is accepted.
            bool AcceptStatement() {
                // Captures the tokens from sliceStart into slice each time acceptance is checked.
                cursor.c.CreateSlice(sliceStart, ref slice);
                return options != null || tableColumns != null || (allOrPredicate is not null && columns is not null);
            }

            // Matches the optional trailing PREDICATE COLUMNS or ALL COLUMNS clause, trying
            // PREDICATE, then ALL, then no clause. With resume true it skips the opening steps and
            // continues with whichever of those alternatives remain.
            bool MatchColumnsClause(bool resume) {
                bool keywordFound = false;
                if (resume) {
                    // When bit 4 is set, the no-clause alternative has already been used, so
                    // resuming has nothing left to try.
                    if ((flags & 4u) != 0u) {
                        cursor.c.Rollback();
                        return false;
                    }
                    cursor.c.Restore();
                }
                else {
                    // The slice starts at the token after the current root position, which is
                    // where the clause would begin.
                    sliceStart = cursor.c.RootIndex + 1;
                    cursor.c.Save();
                    // With no token left after the table part, only the no-clause alternative
                    // applies, and bit 4 is set so it is not tried again.
                    if (!cursor.c.MoveNext()) {
                        cursor.c.Restore();
                        flags |= 4u;
                        if (AcceptStatement()) {
                            return true;
                        }
                        cursor.c.Rollback();
                        return false;
                    }
                    flags &= ~4u;
                    // Keeps the clause tokens from before this attempt so the no-clause
                    // alternative can undo the values written during a failed PREDICATE or ALL
                    // attempt.
                    savedColumns = columns;
                    savedAllOrPredicate = allOrPredicate;
                    flags &= ~2u;
                    // PREDICATE is tested before ALL on the same token; bit 2 is cleared so the
                    // ALL test still happens once.
                    keywordFound = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PREDICATE, this, default(RObjectType));
                    if (keywordFound) {
                        this.MλMatched(cursor.c.Value);
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                while (true) {
                    if (keywordFound) {
                        allOrPredicate = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                columns = cursor.c.Value;
                                // Both clause tokens are now set, so AcceptStatement always
                                // succeeds at this point.
                                if (AcceptStatement()) {
                                    return true;
                                }
                                // If the no-clause alternative was already taken there is nothing
                                // left, so the savepoint is dropped and the clause fails.
                                if ((flags & 4u) != 0u) {
                                    cursor.c.Rollback();
                                    return false;
                                }
                                cursor.c.Restore();
                            }
                            else {
                                this.MλFailed(cursor.c.Value);
                                // Restoring and then stepping once puts the cursor back on the
                                // PREDICATE or ALL token, so the next alternative tests that token
                                // and not COLUMNS.
                                cursor.c.Restore();
                                cursor.c.MoveNext();
                            }
                        }
                    }
                    // ALL is tried at most once per call, on the token that PREDICATE failed to
                    // match.
                    if ((flags & 2u) == 0u) {
                        flags |= 2u;
                        keywordFound = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));
                        if (keywordFound) {
                            this.MλMatched(cursor.c.Value);
                            continue;
                        }
                        this.MλFailed(cursor.c.Value);
                    }
                    // The last alternative restores the cursor and the saved clause tokens, then
                    // asks AcceptStatement whether the statement stands without any clause.
                    if ((flags & 4u) == 0u) {
                        flags |= 4u;
                        cursor.c.Restore();
                        columns = savedColumns;
                        allOrPredicate = savedAllOrPredicate;
                        if (AcceptStatement()) {
                            return true;
                        }
                        cursor.c.Rollback();
                        return false;
                    }
                    cursor.c.Rollback();
                    return false;
                }
            }

            // The second stage allocates the cursor again on the same fragment, so it starts from
            // the first token regardless of what the first stage read.
            allocated = s.MλAlloc(ref cursor);
            matched = false;
            exhausted = false;
            // Only a failed allocation sets this, which makes the loop resume MatchColumnsClause
            // instead of parsing from the keyword.
            bool resumeClause = !allocated;
            if (allocated) {
                statementStart = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    exhausted = true;
                }
                else {
                    cursor.c.Save();
                    // Clears bit 16 so the loop tries ANALYZE first and ANALYSE once afterwards.
                    flags &= ~16u;
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANALYZE, this, default(RObjectType));
                    if (matched) {
                        this.MλMatched(cursor.c.Value);
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            if (!exhausted) {
                while (true) {
                    if (matched || resumeClause) {
                        bool clauseMatched;
                        if (resumeClause) {
                            resumeClause = false;
                            clauseMatched = MatchColumnsClause(true);
                        }
                        else {
                            statementKeyword = cursor.c.Value;
                            recoverable = true;
                            // Records the current option count so the list can be cut back to the
                            // options actually committed.
                            optionCount = (options == null ? 0 : options.Count);
                            // Reads options one at a time with a savepoint each; the first failure
                            // is rolled back and ends the loop, so zero options is allowed.
                            while (true) {
                                cursor.c.Save();
                                Fragment<global::Zenletia.Parsers.Coco.Token> optionFragment = cursor.c.CreateFragment();
                                option = this.AnalyzeOption(ref optionFragment);
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option)) {
                                    cursor.c.Rollback();
                                    break;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.Pg.Sql.Ast.IPgAnalyzeOption, Miberia.Pg.Sql.Ast.IPgAnalyzeOption>(ref options, option);
                                optionCount = (options == null ? 0 : options.Count);
                            }
                            // Trims the option list to the committed count, discarding anything
                            // beyond it.
                            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.Pg.Sql.Ast.IPgAnalyzeOption>(options, optionCount);
                            // This savepoint marks the position before the optional table column;
                            // the table-less retry restores to it.
                            cursor.c.Save();
                            flags &= ~8u;
                            // The column count before the attempt, used to drop the bound table
                            // column if the statement has to be retried without it.
                            columnCount = (tableColumns == null ? 0 : tableColumns.Count);
                            cursor.c.Save();
                            Fragment<global::Zenletia.Parsers.Coco.Token> columnFragment = cursor.c.CreateFragment();
                            tableColumn = this.AnalyzeTableColumn(ref columnFragment);
                            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tableColumn)) {
                                cursor.c.Rollback();
                                clauseMatched = false;
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn, Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn>(ref tableColumns, tableColumn);
                                // With a table column bound, the trailing clause is matched after
                                // it; if that fails, the loop below retries without the table.
                                clauseMatched = MatchColumnsClause(false);
                            }
                        }
                        // Runs at most once because bit 8 is set on entry. For example, in
                        // "ANALYZE ALL COLUMNS" the tokens after the keyword are parsed here as
                        // the clause alone, without a table column.
                        while (!clauseMatched && (flags & 8u) == 0u) {
                            flags |= 8u;
                            cursor.c.Restore();
                            // Removes the table column added by the failed attempt, so it cannot
                            // count towards AcceptStatement.
                            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn>(tableColumns, columnCount);
                            clauseMatched = MatchColumnsClause(false);
                        }
                        if (clauseMatched) {
                            cursor.c.SyncParent();
                            // Passes the keyword, options, table columns and both clause tokens to
                            // the factory; any part that was not parsed is passed as null.
                            return CreateAnalyzeStatement(statementKeyword, options, tableColumns, allOrPredicate, columns);
                        }
                        // On failure the savepoint is dropped and the cursor is restored to the
                        // keyword token so that the ANALYSE test below examines it.
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    // The second pass, after ANALYSE has been tried, exits the loop.
                    if ((flags & 16u) != 0u) {
                        break;
                    }
                    flags |= 16u;
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._ANALYSE, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                        break;
                    }
                    this.MλMatched(cursor.c.Value);
                }
                cursor.c.Rollback();
            }
            // Both stages failed, so the cursor goes back to the statement start before recovery
            // is attempted.
            cursor.c.Reset(statementStart);

            Miberia.Pg.Sql.Ast.PgAnalyzeStatement recovered = null;
            // Recovery runs only when a keyword matched. For example, a lone "ANALYZE" with no
            // semicolon and no option, table or clause gets here with recoverable set.
            if (recoverable) {
                // Recovery uses the base parser's AnalyzeStatementRecovery setting and the
                // statement node's Factory, starting from the original fragment.
                recovered = base.TryRecover<Miberia.Pg.Sql.Ast.PgAnalyzeStatement>(in s, global::Miberia.Pg.Sql.Parser.PgParser.AnalyzeStatementRecovery, Miberia.Pg.Sql.Ast.PgAnalyzeStatement.Factory);
                if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered)) {
                    return recovered;
                }
            }
            // Either no keyword matched, or recovery also failed; null tells the caller this rule
            // did not apply.
            return null;
        }
    }
}
