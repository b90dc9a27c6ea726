/*
 * Builds MultiLoad script syntax nodes by recursive-descent matching over a token fragment, one
 * method per rule. Each rule gets a cursor from its fragment, records the root index in start, and
 * matches keyword tokens in order. Sub-rules such as TableName, LiteralExpr and MLBeginOption get
 * a child fragment made at a cursor checkpoint. A failed sub-rule rolls the cursor back; a
 * successful one is synced and committed. Optional parts are retried through bits in a tried mask
 * and a Restore to a saved checkpoint. On success SyncParent runs before the node is built; on
 * failure the cursor resets to start and the rule returns null.
 */
#region Generated code
#pragma warning disable 0472 
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Script.Parser;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Script.Parser {
    public partial class TdsParser : BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser {
        
        /// <summary>
        /// Matches BEGIN, optional IMPORT, MLOAD, optional NODROP, TABLES, one or more
        /// comma-separated table names, then zero or more options. It backtracks over the two
        /// optional keywords with goto labels. For example, with "BEGIN MLOAD TABLES t1", IMPORT
        /// fails against MLOAD, so the rule restores and matches MLOAD at AfterImport. NODROP then
        /// fails against TABLES, so TABLES is matched at AfterNodrop.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLBeginMLoad MLBeginMLoad(in Fragment<Token> s, Token point) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            uint tried;
            tried = 0;
            int start;
            start = 0;
            Token beginToken;
            beginToken = default(Token);
            Token importToken;
            importToken = default(Token);
            Token mloadToken;
            mloadToken = default(Token);
            Token nodropToken;
            nodropToken = default(Token);
            Token tablesToken;
            tablesToken = default(Token);
            Miberia.T12Data.Script.Ast.TdsTableName firstTable;
            firstTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            IList<Miberia.T12Data.Script.Ast.TdsTableName> tableNames;
            tableNames = default(IList<Miberia.T12Data.Script.Ast.TdsTableName>);
            IList<Token> commas;
            commas = default(IList<Token>);
            Miberia.T12Data.Script.Ast.TdsTableName nextTable;
            nextTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            Miberia.T12Data.Script.Ast.TdsMLBeginOption option;
            option = default(Miberia.T12Data.Script.Ast.TdsMLBeginOption);
            IList<Miberia.T12Data.Script.Ast.TdsMLBeginOption> options;
            options = default(IList<Miberia.T12Data.Script.Ast.TdsMLBeginOption>);
            int optionCount;
            optionCount = default(int);
            // counts keeps the tableNames and commas lengths taken before each comma attempt, so a
            // dangling comma can be trimmed after the loop.
            u<int, int> counts = null;
            // The pre-attempt values of the optional tokens are kept here so a retry can put back
            // what an abandoned attempt bound.
            Token savedNodrop;
            savedNodrop = nodropToken;
            Token savedImport;
            savedImport = importToken;
            // If no cursor can be allocated, control goes straight to the retry labels rather than
            // to Fail.
            if (!s.MλAlloc(ref cursor))
                goto RetryWithoutNodrop;
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
                goto Fail;
            // The left operand is always false, so a null token never matches; only a non-null
            // token that matches _BEGIN counts.
            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._BEGIN, this, default(RObjectType)))
                this.MλMatched(cursor.c.Value);
            else {
                this.MλFailed(cursor.c.Value);
                goto Fail;
            }
            beginToken = cursor.c.Value;
            // Checkpoint before the optional IMPORT, so RetryWithoutImport can Restore to it and
            // rematch the same token as MLOAD.
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                // Clears bit value 2 (IMPORT retried), marking the IMPORT branch as live. Running
                // out of tokens instead sets the bit so that no retry happens.
                tried &= 4294967293;
                savedImport = importToken;
                if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._IMPORT, this, default(RObjectType)))
                    this.MλMatched(cursor.c.Value);
                else {
                    this.MλFailed(cursor.c.Value);
                    // A token that isn't IMPORT is not an error yet; the retry path re-reads it as
                    // MLOAD.
                    goto RetryWithoutImport;
                }
                importToken = cursor.c.Value;
            }
            else
                tried |= 2;
            // Both paths land here: IMPORT was consumed, or the cursor was restored to just after
            // BEGIN.
            AfterImport:
            if (!cursor.c.MoveNext()) {
                // A missing or wrong MLOAD first tries dropping IMPORT; if that was already tried,
                // the chain ends at Fail.
                goto RetryWithoutImport;
            }
            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._MLOAD, this, default(RObjectType)))
                this.MλMatched(cursor.c.Value);
            else {
                this.MλFailed(cursor.c.Value);
                goto RetryWithoutImport;
            }
            mloadToken = cursor.c.Value;
            // Checkpoint before the optional NODROP, the restore point for RetryWithoutNodrop.
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                // Clears bit value 1 (NODROP retried) for the same reason as the IMPORT bit.
                tried &= 4294967294;
                savedNodrop = nodropToken;
                if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._NODROP, this, default(RObjectType)))
                    this.MλMatched(cursor.c.Value);
                else {
                    this.MλFailed(cursor.c.Value);
                    goto RetryWithoutNodrop;
                }
                nodropToken = cursor.c.Value;
            }
            else
                tried |= 1;
            // TABLES is required. Either a missing token or a mismatch falls to
            // RetryWithoutNodrop, and from there possibly to RetryWithoutImport.
            AfterNodrop:
            if (cursor.c.MoveNext()) {
                if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._TABLES, this, default(RObjectType)))
                    this.MλMatched(cursor.c.Value);
                else {
                    this.MλFailed(cursor.c.Value);
                    goto RetryWithoutNodrop;
                }
                tablesToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment;
                // The sub-rule reads from a fragment starting at the current cursor position. Its
                // result is kept only after Sync and Commit move this cursor past what it
                // consumed.
                fragment = cursor.c.CreateFragment();
                firstTable = TableName(fragment);
                // If the first table name fails, the rollback falls out of this block into the
                // retry labels, so a rule with no tables never succeeds.
                if (FailOps.MλIsFail(firstTable))
                    cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding(ref tableNames, firstTable);
                    // Each pass keeps a checkpoint that is committed only after a comma and
                    // another table name both match.
                    for(; ; ) {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext()) {
                            // End of input after a table is a normal end of the list, and both
                            // lengths are already correct.
                            goto TablesDone;
                        }
                        // With "t1, t2" parsed and a third comma ahead, counts becomes (2, 1).
                        counts = new u<int,int>(tableNames?.Count ?? 0, commas?.Count ?? 0);
                        if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                            this.MλMatched(cursor.c.Value);
                        else {
                            this.MλFailed(cursor.c.Value);
                            // A non-comma token ends the list; nothing was added on this pass.
                            break;
                        }
                        BindingOps.AddBinding(ref commas, cursor.c.Value);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        nextTable = TableName(fragment);
                        // A comma with no table after it: the comma is already bound, so SetLength
                        // below trims it.
                        if (FailOps.MλIsFail(nextTable)) {
                            cursor.c.Rollback();
                            break;
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                        }
                        BindingOps.AddBinding(ref tableNames, nextTable);
                        cursor.c.Commit();
                    }
                    // Example: in "t1, x" counts is (1, 0) and commas holds one entry, so commas
                    // is cut back to zero and the dangling comma drops out.
                    BindingOps.SetLength(tableNames, counts.tablenames);
                    BindingOps.SetLength(commas, counts.commas);
                    TablesDone:
                    cursor.c.Rollback();
                    optionCount = options?.Count ?? 0;
                    // Options repeat until MLBeginOption fails, and zero options are allowed.
                    for(; ; ) {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        option = MLBeginOption(fragment);
                        if (FailOps.MλIsFail(option)) {
                            cursor.c.Rollback();
                            break;
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                        }
                        BindingOps.AddBinding(ref options, option);
                        // optionCount follows the list after each success, so the SetLength after
                        // the loop keeps exactly the matched options.
                        optionCount = options?.Count ?? 0;
                    }
                    BindingOps.SetLength(options, optionCount);
                    // SyncParent carries this cursor's final position out to the caller before the
                    // node is built.
                    cursor.c.SyncParent();
                    return this.CreateMLBeginMLoad(point, beginToken, importToken, mloadToken, nodropToken, tablesToken, tableNames, commas, options);
                }
            }
            // Tries the path without NODROP once: it restores to the checkpoint before NODROP,
            // sets bit 1, puts the saved NODROP value back and re-enters at AfterNodrop.
            RetryWithoutNodrop:
            if ((tried & 1u) == 0u) {
                cursor.c.Restore();
                tried |= 1;
                nodropToken = savedNodrop;
                goto AfterNodrop;
            }
            // With NODROP already retried, its checkpoint is dropped and control falls into the
            // IMPORT retry.
            cursor.c.Rollback();
            // Same pattern for IMPORT: one retry from the checkpoint after BEGIN, then a fall
            // through to Fail.
            RetryWithoutImport:
            if ((tried & 2u) == 0u) {
                cursor.c.Restore();
                tried |= 2;
                importToken = savedImport;
                goto AfterImport;
            }
            cursor.c.Rollback();
            // Resets the cursor to the root index recorded at entry, so a failed rule leaves the
            // caller's position unchanged.
            Fail:
            cursor.c.Reset(start);
            return null;
        }
        
        /// <summary>
        /// Matches WORKTABLES followed by one or more comma-separated table names, with the same
        /// list and dangling-comma handling as MLBeginMLoad.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLWorkTables MLWorkTables(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int start;
            start = 0;
            Token keyword;
            keyword = default(Token);
            Miberia.T12Data.Script.Ast.TdsTableName firstTable;
            firstTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            IList<Miberia.T12Data.Script.Ast.TdsTableName> tableNames;
            tableNames = default(IList<Miberia.T12Data.Script.Ast.TdsTableName>);
            IList<Token> commas;
            commas = default(IList<Token>);
            Miberia.T12Data.Script.Ast.TdsTableName nextTable;
            nextTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            u<int, int> counts = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._WORKTABLES, this, default(RObjectType)))
                        this.MλMatched(cursor.c.Value);
                    else {
                        this.MλFailed(cursor.c.Value);
                        goto Fail;
                    }
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment;
                    fragment = cursor.c.CreateFragment();
                    firstTable = TableName(fragment);
                    // If no first table name follows the keyword, control leaves the blocks and
                    // reaches Fail.
                    if (FailOps.MλIsFail(firstTable))
                        cursor.c.Rollback();
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        BindingOps.AddBinding(ref tableNames, firstTable);
                        for(; ; ) {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext()) {
                                goto TablesDone;
                            }
                            counts = new u<int,int>(tableNames?.Count ?? 0, commas?.Count ?? 0);
                            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                                this.MλMatched(cursor.c.Value);
                            else {
                                this.MλFailed(cursor.c.Value);
                                break;
                            }
                            BindingOps.AddBinding(ref commas, cursor.c.Value);
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            nextTable = TableName(fragment);
                            if (FailOps.MλIsFail(nextTable)) {
                                cursor.c.Rollback();
                                break;
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                            }
                            BindingOps.AddBinding(ref tableNames, nextTable);
                            cursor.c.Commit();
                        }
                        // Trims the lists back to the lengths taken before the last comma attempt,
                        // dropping a comma that had no table after it.
                        BindingOps.SetLength(tableNames, counts.tablenames);
                        BindingOps.SetLength(commas, counts.commas);
                        TablesDone:
                        cursor.c.Rollback();
                        cursor.c.SyncParent();
                        return this.CreateMLWorkTables(keyword, tableNames, commas);
                    }
                }
            }
            Fail:
            cursor.c.Reset(start);
            return null;
        }
        
        /// <summary>
        /// Matches ERRORTABLES followed by one or more comma-separated MLErrorTablesNames groups,
        /// each holding two table names.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLErrorTables MLErrorTables(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int start;
            start = 0;
            Token keyword;
            keyword = default(Token);
            Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames firstNames;
            firstNames = default(Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames);
            IList<Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames> tableNames;
            tableNames = default(IList<Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames>);
            IList<Token> commas;
            commas = default(IList<Token>);
            Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames nextNames;
            nextNames = default(Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames);
            u<int, int> counts = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._ERRORTABLES, this, default(RObjectType)))
                        this.MλMatched(cursor.c.Value);
                    else {
                        this.MλFailed(cursor.c.Value);
                        goto Fail;
                    }
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment;
                    fragment = cursor.c.CreateFragment();
                    // Each list element is a pair parsed by MLErrorTablesNames rather than a
                    // single table name.
                    firstNames = MLErrorTablesNames(fragment);
                    if (FailOps.MλIsFail(firstNames))
                        cursor.c.Rollback();
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        BindingOps.AddBinding(ref tableNames, firstNames);
                        for(; ; ) {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext()) {
                                goto TablesDone;
                            }
                            counts = new u<int,int>(tableNames?.Count ?? 0, commas?.Count ?? 0);
                            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                                this.MλMatched(cursor.c.Value);
                            else {
                                this.MλFailed(cursor.c.Value);
                                break;
                            }
                            BindingOps.AddBinding(ref commas, cursor.c.Value);
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            nextNames = MLErrorTablesNames(fragment);
                            if (FailOps.MλIsFail(nextNames)) {
                                cursor.c.Rollback();
                                break;
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                            }
                            BindingOps.AddBinding(ref tableNames, nextNames);
                            cursor.c.Commit();
                        }
                        // As in the other list rules, a comma without a following pair is trimmed
                        // here.
                        BindingOps.SetLength(tableNames, counts.tablenames);
                        BindingOps.SetLength(commas, counts.commas);
                        TablesDone:
                        cursor.c.Rollback();
                        cursor.c.SyncParent();
                        return this.CreateMLErrorTables(keyword, tableNames, commas);
                    }
                }
            }
            Fail:
            cursor.c.Reset(start);
            return null;
        }
        
        /// <summary>
        /// Matches two consecutive table names with no separator, and both are required. If either
        /// TableName fails, the cursor rolls back and the rule resets and returns null.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames MLErrorTablesNames(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int start;
            start = 0;
            Miberia.T12Data.Script.Ast.TdsTableName firstResult;
            firstResult = default(Miberia.T12Data.Script.Ast.TdsTableName);
            Miberia.T12Data.Script.Ast.TdsTableName firstTable;
            firstTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            Miberia.T12Data.Script.Ast.TdsTableName secondResult;
            secondResult = default(Miberia.T12Data.Script.Ast.TdsTableName);
            Miberia.T12Data.Script.Ast.TdsTableName secondTable;
            secondTable = default(Miberia.T12Data.Script.Ast.TdsTableName);
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment;
                fragment = cursor.c.CreateFragment();
                firstResult = TableName(fragment);
                if (FailOps.MλIsFail(firstResult))
                    cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    firstTable = firstResult;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    secondResult = TableName(fragment);
                    if (FailOps.MλIsFail(secondResult))
                        cursor.c.Rollback();
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        secondTable = secondResult;
                        goto Success;
                    }
                }
            }
            // Reached when allocation or either table name fails.
            cursor.c.Reset(start);
            return null;
            Success:
            cursor.c.SyncParent();
            return this.CreateMLErrorTablesNames(firstTable, secondTable);
        }
        
        /// <summary>
        /// Matches ERRLIMIT, a required literal count and an optional second literal percent. If
        /// percent fails, one retry restores the cursor to just after count and succeeds with
        /// percent left unset.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLErrLimit MLErrLimit(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            uint tried;
            tried = 0;
            int start;
            start = 0;
            Token keyword;
            keyword = default(Token);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr countResult;
            countResult = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr count;
            count = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr percent;
            percent = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr percentResult;
            percentResult = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr savedPercent;
            savedPercent = percent;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                    goto Fail;
                if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._ERRLIMIT, this, default(RObjectType)))
                    this.MλMatched(cursor.c.Value);
                else {
                    this.MλFailed(cursor.c.Value);
                    goto Fail;
                }
                keyword = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment;
                fragment = cursor.c.CreateFragment();
                countResult = LiteralExpr(fragment);
                // A missing count is fatal for the rule; there is no retry for it.
                if (FailOps.MλIsFail(countResult)) {
                    cursor.c.Rollback();
                    goto Fail;
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
                count = countResult;
                // This outer checkpoint is the restore point for the optional percent. The Save
                // just below belongs to the LiteralExpr attempt and is consumed by its Rollback or
                // Commit.
                cursor.c.Save();
                tried &= 4294967294;
                savedPercent = percent;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                percentResult = LiteralExpr(fragment);
                if (FailOps.MλIsFail(percentResult))
                    cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    percent = percentResult;
                    goto Success;
                }
            }
            else
                return null;
            // Reached only after the percent attempt fails. On the first pass bit 1 is clear, so
            // the rule still succeeds without percent.
            if ((tried & 1u) == 0u) {
                tried |= 1;
                cursor.c.Restore();
                percent = savedPercent;
                goto Success;
            }
            cursor.c.Rollback();
            Fail:
            cursor.c.Reset(start);
            return null;
            Success:
            cursor.c.SyncParent();
            return this.CreateMLErrLimit(keyword, count, percent);
        }
        
        /// <summary>
        /// Matches CHECKPOINT followed by one required literal interval; both must be present for a
        /// node.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLCheckpoint MLCheckpoint(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int start;
            start = 0;
            Token keyword;
            keyword = default(Token);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr result;
            result = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            Miberia.T12Data.Script.Ast.TdsLiteralExpr interval;
            interval = default(Miberia.T12Data.Script.Ast.TdsLiteralExpr);
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._CHECKPOINT, this, default(RObjectType)))
                        this.MλMatched(cursor.c.Value);
                    else {
                        this.MλFailed(cursor.c.Value);
                        goto Fail;
                    }
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment;
                    fragment = cursor.c.CreateFragment();
                    // The interval comes from LiteralExpr on a child fragment; a failure rolls
                    // back and resets.
                    result = LiteralExpr(fragment);
                    if (FailOps.MλIsFail(result)) {
                        cursor.c.Rollback();
                        goto Fail;
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    interval = result;
                    goto Success;
                }
            }
            Fail:
            cursor.c.Reset(start);
            return null;
            Success:
            cursor.c.SyncParent();
            return this.CreateMLCheckpoint(keyword, interval);
        }
        
        /// <summary>
        /// Matches SESSIONS, then either an integer constant or a star bound as maxToken, then an
        /// optional MLSessionsMin clause. For example, for "SESSIONS *" the INTCON test fails on
        /// the star, TryStar matches the same token, and control continues at AfterMax.
        /// </summary>
        protected Miberia.T12Data.Script.Ast.TdsMLSessions MLSessions(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            uint tried;
            tried = 0;
            int start;
            start = 0;
            Token keyword;
            keyword = default(Token);
            Token maxToken;
            maxToken = default(Token);
            Miberia.T12Data.Script.Ast.TdsMLSessionsMin min;
            min = default(Miberia.T12Data.Script.Ast.TdsMLSessionsMin);
            Miberia.T12Data.Script.Ast.TdsMLSessionsMin minResult;
            minResult = default(Miberia.T12Data.Script.Ast.TdsMLSessionsMin);
            Miberia.T12Data.Script.Ast.TdsMLSessionsMin savedMin;
            savedMin = min;
            // With no cursor, the rule fails at once and returns null.
            if (!s.MλAlloc(ref cursor))
                return null;
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
                goto Fail;
            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._SESSIONS, this, default(RObjectType)))
                this.MλMatched(cursor.c.Value);
            else {
                this.MλFailed(cursor.c.Value);
                goto Fail;
            }
            keyword = cursor.c.Value;
            // The max value is required, so running out of tokens right after SESSIONS fails the
            // rule.
            if (!cursor.c.MoveNext())
                goto Fail;
            cursor.c.Save();
            // Clears bit value 2, which guards the single STAR alternative.
            tried &= 4294967293;
            if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                this.MλMatched(cursor.c.Value);
            else {
                this.MλFailed(cursor.c.Value);
                // The cursor has not moved, so TryStar tests the same token against _STAR.
                goto TryStar;
            }
            // Both alternatives join here, and maxToken receives whichever token matched.
            AfterMax:
            maxToken = cursor.c.Value;
            cursor.c.Save();
            // Clears bit value 1 so the optional min clause gets one retry without it.
            tried &= 4294967294;
            savedMin = min;
            cursor.c.Save();
            Fragment<Token> fragment;
            fragment = cursor.c.CreateFragment();
            minResult = MLSessionsMin(fragment);
            if (FailOps.MλIsFail(minResult))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                min = minResult;
                goto Success;
            }
            // On the first failure of MLSessionsMin, restores to the checkpoint after maxToken and
            // succeeds with min unset.
            RetryWithoutMin:
            if ((tried & 1u) == 0u) {
                tried |= 1;
                cursor.c.Restore();
                min = savedMin;
                goto Success;
            }
            cursor.c.Rollback();
            cursor.c.Restore();
            // Runs only while bit 2 is clear, so STAR is tried once. A second mismatch falls
            // through to Fail.
            TryStar:
            if ((tried & 2u) == 0u) {
                tried |= 2;
                if ((cursor.c.Value == null) && false || (cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    goto AfterMax;
                }
                this.MλFailed(cursor.c.Value);
            }
            cursor.c.Rollback();
            Fail:
            cursor.c.Reset(start);
            return null;
            Success:
            cursor.c.SyncParent();
            // The node is built from the SESSIONS keyword, the integer or star token, and the
            // optional min clause.
            return this.CreateMLoadSessions(keyword, maxToken, min);
        }
    }
}
#pragma warning restore 0472
#endregion
