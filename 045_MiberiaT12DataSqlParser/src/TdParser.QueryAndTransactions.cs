/*
 * Extends the base ANSI SQL parser with dialect rules for temporal-qualified statements,
 * locking-prefixed queries and single-token begin and end transaction commands. Each rule walks
 * its token fragment with a cursor. Before each sub-rule it saves a checkpoint. When the sub-rule
 * returns a fail value it rolls back; on success it syncs and commits. Every successful return
 * first calls SyncParent. A failed alternative resets to the root index captured at its start, so
 * the next alternative, or the base-class rule, starts from the same tokens.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser
    {
        #region TimeOption

        /// <summary>
        /// Tries six ordered alternatives, each a time option followed by one statement: SELECT,
        /// DELETE, INSERT, UPDATE, MERGE and abort. The first one that fully matches is built
        /// through its Create method and returned. If none match, it returns null rather than
        /// deferring to a base rule. SELECT and abort use TimeOptionExpression, while the four
        /// data-changing statements use TimeOptionValidTime, so a prefix accepted for one group may
        /// be rejected for the other.
        /// </summary>
        protected virtual ISqlTopLevelStatement TemporalQuery(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // The cursor is shared by all alternatives; each block re-allocates it from s before
            // trying its own sequence.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // TimeOptionExpression - SelectTable
            TdTimeOptionExpression TimeOpSelect = null;
            SqlSelect Select = null;
            SqlOrderBy OrderBy = null;
            SqlResultOffsetClause ResultOffsetClause = null;
            SqlFetchFirstClause FetchFirstClause = null;
            // If the allocation fails, this alternative is skipped entirely and the next block is
            // tried.
            if (s.MλAlloc(ref cursor))
            {
                // The root index is captured so the Reset at the end of the block can rewind to
                // the start of s when the time option matches but the rest of the alternative does
                // not.
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // A fail value from the time option rolls back only this sub-rule; control then
                // drops to Reset(root) and the DELETE alternative is tried next.
                TdTimeOptionExpression timeOption = this.TimeOptionExpression(in fragment);
                if (FailOps.MλIsFail(timeOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpSelect = timeOption;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Select returns ISqlQuery, but this alternative accepts only a SqlSelect; any
                    // other query type falls through to Reset(root) even though the tokens were
                    // consumed and committed.
                    ISqlQuery Query = this.Select(in fragment);
                    if (FailOps.MλIsFail(Query))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        SqlSelect select = Query as SqlSelect;
                        if (select != null)
                        {
                            Select = select;

                            // ORDER BY, result offset and FETCH FIRST are each optional and tried
                            // in that fixed order. The doubled Save is unwound by Rollback plus
                            // Restore when the clause is absent. The Outer copy is taken before
                            // the attempt, and since the locals start as null, an absent clause
                            // leaves null.
                            cursor.c.Save();
                            SqlOrderBy OuterOrderBy = OrderBy;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // Example: for a time option followed by a SELECT and an ORDER BY with
                            // no offset or fetch, orderBy is kept, while resultOffset and
                            // fetchFirst fail and stay null in the built node.
                            SqlOrderBy orderBy = this.OrderBy(in fragment);
                            if (FailOps.MλIsFail(orderBy))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                OrderBy = OuterOrderBy;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                OrderBy = orderBy;
                            }

                            cursor.c.Save();
                            SqlResultOffsetClause OuterResultOffsetClause = ResultOffsetClause;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The offset attempt begins where ORDER BY left the cursor, or at the
                            // end of the SELECT when ORDER BY was absent.
                            SqlResultOffsetClause resultOffset = this.ResultOffsetClause(in fragment);
                            if (FailOps.MλIsFail(resultOffset))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                ResultOffsetClause = OuterResultOffsetClause;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                ResultOffsetClause = resultOffset;
                            }

                            cursor.c.Save();
                            SqlFetchFirstClause OuterFetchFirstClause = FetchFirstClause;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The clause order is fixed, so a FETCH FIRST written before an offset
                            // is not picked up by these attempts.
                            SqlFetchFirstClause fetchFirst = this.FetchFirstClause(in fragment);
                            if (FailOps.MλIsFail(fetchFirst))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                FetchFirstClause = OuterFetchFirstClause;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                FetchFirstClause = fetchFirst;
                            }

                            // Once the SELECT has matched, the three optional clauses cannot make
                            // this alternative fail, so it always returns here.
                            cursor.c.SyncParent();
                            return CreateTemporalSelect(TimeOpSelect, Select, OrderBy, ResultOffsetClause, FetchFirstClause);
                        }
                    }
                }
                // Rewinds to the start of s so the next alternative sees the same tokens as this
                // one did.
                cursor.c.Reset(root);
            }

            // TimeOptionValidTime - DeleteTable
            TdTimeOptionValidTime TimeOpDelete = null;
            // The DELETE, INSERT, UPDATE and MERGE alternatives each begin by parsing a time
            // option again from the root, because the previous block's result was discarded by
            // Reset.
            SqlDelete Table = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Only TimeOptionValidTime is accepted in front of DML, unlike the SELECT and
                // abort alternatives.
                TdTimeOptionValidTime validTime = this.TimeOptionValidTime(in fragment);
                if (FailOps.MλIsFail(validTime))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpDelete = validTime;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    ISqlTopLevelStatement DeleteTable = this.DeleteTable(in fragment);
                    if (FailOps.MλIsFail(DeleteTable))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // DeleteTable returns a top-level statement; only a SqlDelete is accepted,
                        // and any other result type rewinds to the root.
                        SqlDelete delete = DeleteTable as SqlDelete;
                        if (delete != null)
                        {
                            Table = delete;
                            cursor.c.SyncParent();
                            return CreateTemporalDelete(TimeOpDelete, Table);
                        }
                    }
                }
                cursor.c.Reset(root);
            }

            // TimeOptionValidTime - InsertStatement
            TdTimeOptionValidTime TimeOpInsert = null;
            SqlInsertStatement Insert = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The INSERT alternative needs no type check, because InsertStatement already
                // returns SqlInsertStatement and any non-fail value is used directly.
                TdTimeOptionValidTime validTime = this.TimeOptionValidTime(in fragment);
                if (FailOps.MλIsFail(validTime))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpInsert = validTime;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The INSERT statement must follow the time option immediately; nothing
                    // optional is parsed after it.
                    SqlInsertStatement InsertStatement = this.InsertStatement(in fragment);
                    if (FailOps.MλIsFail(InsertStatement))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Insert = InsertStatement;
                        cursor.c.SyncParent();
                        return CreateTemporalInsert(TimeOpInsert, Insert);
                    }
                }
                cursor.c.Reset(root);
            }

            // TimeOptionValidTime - UpdateStatement
            TdTimeOptionValidTime TimeOpUpdate = null;
            SqlUpdateStatement Update = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdTimeOptionValidTime validTime = this.TimeOptionValidTime(in fragment);
                if (FailOps.MλIsFail(validTime))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpUpdate = validTime;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // UpdateStatement returns a general DML node, so the cast below restricts this
                    // alternative to SqlUpdateStatement.
                    ISqlDml UpdateStatement = this.UpdateStatement(in fragment);
                    if (FailOps.MλIsFail(UpdateStatement))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // A non-update DML result is discarded and the block rewinds, leaving the
                        // MERGE alternative to be tried on the same tokens.
                        SqlUpdateStatement updateStatement = UpdateStatement as SqlUpdateStatement;
                        if (updateStatement != null)
                        {
                            Update = updateStatement;
                            cursor.c.SyncParent();
                            return CreateTemporalUpdate(TimeOpUpdate, Update);
                        }
                    }
                }
                cursor.c.Reset(root);
            }

            // TimeOptionValidTime - Merge
            TdTimeOptionValidTime TimeOpMerge = null;
            TdMergeStatement merge = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdTimeOptionValidTime validTime = this.TimeOptionValidTime(in fragment);
                if (FailOps.MλIsFail(validTime))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpMerge = validTime;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // A non-fail but null merge result falls through to Reset(root), because of
                    // the explicit null check below.
                    TdMergeStatement Merge = this.MergeStatement(in fragment);
                    if (FailOps.MλIsFail(Merge))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (Merge != null)
                        {
                            merge = Merge;
                            cursor.c.SyncParent();
                            return CreateTemporalMerge(TimeOpMerge, merge);
                        }
                    }
                }
                cursor.c.Reset(root);
            }

            // TimeOptionExpression - TdAbort
            TdTimeOptionExpression TimeOpAbort = null;
            TdAbort Abort = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The abort alternative uses TimeOptionExpression, matching the SELECT alternative
                // rather than the DML ones.
                TdTimeOptionExpression timeOption = this.TimeOptionExpression(in fragment);
                if (FailOps.MλIsFail(timeOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpAbort = timeOption;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Abort takes the fragment by ref, unlike the other sub-rules, which receive
                    // it by in.
                    TdAbort abort = this.Abort(ref fragment);
                    if (FailOps.MλIsFail(abort))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Abort = abort;
                        cursor.c.SyncParent();
                        return CreateTemporalAbort(TimeOpAbort, Abort);
                    }
                }
                cursor.c.Reset(root);
            }
            // Null is returned when all six alternatives fail or none could allocate a cursor.
            return null;
        }
        #endregion

        /// <summary>
        /// Repeats the temporal SELECT alternative of TemporalQuery, including its three optional
        /// trailing clauses, so a time-qualified SELECT can appear wherever a query primary is
        /// expected. If it does not match, the base-class rule parses s from its original start.
        /// </summary>
        protected override ISqlSetQuery? QueryExpressionPrimary(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // TimeOptionExpression - SelectTable
            TdTimeOptionExpression TimeOpSelect = null;
            SqlSelect Select = null;
            SqlOrderBy OrderBy = null;
            SqlResultOffsetClause ResultOffsetClause = null;
            SqlFetchFirstClause FetchFirstClause = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdTimeOptionExpression timeOption = this.TimeOptionExpression(in fragment);
                if (FailOps.MλIsFail(timeOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    TimeOpSelect = timeOption;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    ISqlQuery Query = this.Select(in fragment);
                    if (FailOps.MλIsFail(Query))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        SqlSelect select = Query as SqlSelect;
                        if (select != null)
                        {
                            Select = select;

                            cursor.c.Save();
                            SqlOrderBy OuterOrderBy = OrderBy;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlOrderBy orderBy = this.OrderBy(in fragment);
                            if (FailOps.MλIsFail(orderBy))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                OrderBy = OuterOrderBy;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                OrderBy = orderBy;
                            }

                            cursor.c.Save();
                            SqlResultOffsetClause OuterResultOffsetClause = ResultOffsetClause;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlResultOffsetClause resultOffset = this.ResultOffsetClause(in fragment);
                            if (FailOps.MλIsFail(resultOffset))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                ResultOffsetClause = OuterResultOffsetClause;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                ResultOffsetClause = resultOffset;
                            }

                            cursor.c.Save();
                            SqlFetchFirstClause OuterFetchFirstClause = FetchFirstClause;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlFetchFirstClause fetchFirst = this.FetchFirstClause(in fragment);
                            if (FailOps.MλIsFail(fetchFirst))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                FetchFirstClause = OuterFetchFirstClause;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                FetchFirstClause = fetchFirst;
                            }

                            cursor.c.SyncParent();
                            // CreateTemporalSelect returns a top-level statement, and the cast
                            // asserts that it also implements ISqlSetQuery; a node that does not
                            // would throw InvalidCastException here.
                            return (ISqlSetQuery)CreateTemporalSelect(TimeOpSelect, Select, OrderBy, ResultOffsetClause, FetchFirstClause);
                        }
                    }
                }
                cursor.c.Reset(root);
            }
            // The base rule receives the untouched s, because the failed attempt rewound the
            // cursor with Reset(root).
            return base.QueryExpressionPrimary(in s);
        }

        /// <summary>
        /// Gives locking-prefixed queries priority over every other query form. Only when
        /// LockingQuery fails does the base Query rule run on the same tokens.
        /// </summary>
        protected override ISqlQuery? Query(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // LockingQuery
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            TdLockingQuery LockingClause = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                // LockingQuery returns null when no locking clause leads the tokens, and that is
                // treated here as a fail value.
                TdLockingQuery LockingQuery = this.LockingQuery(in fragment);
                if (FailOps.MλIsFail(LockingQuery))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    LockingClause = LockingQuery;
                    cursor.c.SyncParent();
                    return LockingClause;
                }
                cursor.c.Reset(root);
            }
            // Reached after a rewind to root, so the base rule sees the full fragment.
            return base.Query(in s);
        }

        #region SelectExpression
        /// <summary>
        /// Matches the SELECT keyword token itself and hands the remaining tokens, together with
        /// that keyword token, to the two-argument Select overload that parses the body. It returns
        /// null on failure and has no base-rule fallback.
        /// </summary>
        protected ISqlQuery? Select(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // "SELECT"
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Zenletia.Parsers.Coco.Token Select_Word = null;
            ISqlQuery Select_ = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                    // The keyword is checked against the ANSI token set, not the dialect's own
                    // Tokens class used by the transaction rules.
                    if (token != null && token.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(token);
                        Select_Word = token;
                        cursor.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // The keyword token is passed along so the overload can include it in the
                        // node it builds.
                        ISqlQuery query = this.Select(Select_Word, in fragment);
                        if (FailOps.MλIsFail(query))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Select_ = query;
                            cursor.c.SyncParent();
                            return Select_;
                        }
                    }
                    else
                    {
                        // A token that is not SELECT is reported through MλFailed before the
                        // cursor is rewound to root.
                        this.MλFailed(token);
                    }
                }
                cursor.c.Reset(root);
            }
            // Also reached when the fragment is empty, because MoveNext then returns false and the
            // code goes straight to the rewind.
            return null;
        }
        #endregion

        // Token End Transaction
        protected override SqlTransaction? EndTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Accepts a single _ET token from the dialect's Tokens class as the end-transaction
            // command and builds it with CreateET. Any other first token is reported as failed,
            // and parsing falls back to the base-class EndTransaction from the start of s.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Zenletia.Parsers.Coco.Token ET = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                    if (token != null && token.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(token);
                        ET = token;
                        cursor.c.SyncParent();
                        return CreateET(ET);
                    }
                    this.MλFailed(token);
                }
                cursor.c.Reset(root);
            }
            return base.EndTransaction(in s);
        }

        // Token Begin Transaction
        protected override SqlTransaction? BeginTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Mirrors EndTransaction for the single _BT token, building the result with CreateBT
            // and otherwise deferring to the base BeginTransaction on the unchanged fragment.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Zenletia.Parsers.Coco.Token BT = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                    if (token != null && token.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(token);
                        BT = token;
                        cursor.c.SyncParent();
                        return CreateBT(BT);
                    }
                    this.MλFailed(token);
                }
                cursor.c.Reset(root);
            }
            return base.BeginTransaction(in s);
        }

        /// <summary>
        /// Parses one or more locking clauses followed by an optional parenthesised or bare query.
        /// Without at least one locking clause it rewinds and returns null. An opening parenthesis
        /// requires a matching closing one, or the whole rule fails.
        /// </summary>
        protected virtual TdLockingQuery? LockingQuery(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            IList<TdLocking>? LockingClause = null;
            // '('
            Zenletia.Parsers.Coco.Token LPAR = null;
            // ValidQueriesForLocking
            ISqlStatement LockingQuery = null;
            // ')'
            Zenletia.Parsers.Coco.Token RPAR = null;
            // The clause list starts null and is created by AddBinding on the first successful
            // Locking call.
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                // Records whether the loop matched at least one clause; zero clauses means the
                // rule does not apply.
                bool anyLocking = false;
                // count tracks the list length after each successful clause and is applied through
                // SetLength once the loop ends.
                int count = LockingClause == null ? 0 : LockingClause.Count;
                // Repeats Locking until it returns a fail value. Each success is committed before
                // the next attempt, so the clauses are consumed in order.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    TdLocking locking = this.Locking(in fragment);
                    if (FailOps.MλIsFail(locking))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Example: two successive locking clauses leave LockingClause with 2 entries
                    // and count at 2 when the loop breaks.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<TdLocking, TdLocking>(ref LockingClause, locking);
                    anyLocking = true;
                    count = LockingClause == null ? 0 : LockingClause.Count;
                }
                // With no locking clause, control skips to Reset(root) and null is returned, which
                // lets Query fall back to the base rule.
                if (anyLocking)
                {
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<TdLocking>(LockingClause, count);

                    // The opening parenthesis is optional. If the next token is not '(', Restore
                    // rewinds the single token read, and LPAR keeps its previous null value.
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        Zenletia.Parsers.Coco.Token OuterLPAR = LPAR;
                        Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                        if (token != null && token.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(token);
                            LPAR = token;
                        }
                        else
                        {
                            this.MλFailed(token);
                            cursor.c.Restore();
                            LPAR = OuterLPAR;
                        }
                    }

                    // The inner query is also optional: a fail value leaves LockingQuery null, and
                    // the rule can still succeed with only the locking clauses.
                    cursor.c.Save();
                    ISqlStatement OuterLockingQuery = LockingQuery;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // This runs whether or not '(' was found, so a bare query after the locking
                    // clauses is accepted as well.
                    ISqlStatement query = this.ValidQueriesForLocking(in fragment);
                    if (FailOps.MλIsFail(query))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        LockingQuery = OuterLockingQuery;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        LockingQuery = query;
                    }

                    // A ')' is matched only when '(' was matched. With no '(', the token read here
                    // is rewound without being reported as failed.
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        Zenletia.Parsers.Coco.Token OuterRPAR = RPAR;
                        Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                        // Example: '(' followed by a query and then ')' sets both LPAR and RPAR,
                        // while '(' followed by a query and then another token leaves RPAR null.
                        if (LPAR != null && token != null && token.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(token);
                            RPAR = token;
                        }
                        else
                        {
                            // MλFailed is reported only when a closing parenthesis was actually
                            // required.
                            if (LPAR != null)
                            {
                                this.MλFailed(token);
                            }
                            cursor.c.Restore();
                            RPAR = OuterRPAR;
                        }
                    }

                    // An unbalanced '(' makes the whole locking query fail: the cursor rewinds to
                    // root and the clauses already parsed are discarded.
                    if (LPAR != null && RPAR == null)
                    {
                        cursor.c.Reset(root);
                        return null;
                    }
                    cursor.c.SyncParent();
                    // LPAR, LockingQuery and RPAR may each be null here, but RPAR is set only when
                    // LPAR is also set.
                    return CreateLockingQuery(LockingClause, LPAR, LockingQuery, RPAR);
                }
                // Reached when no locking clause matched, or when the cursor could not be
                // allocated, so the rule returns null from the original position.
                cursor.c.Reset(root);
            }
            return null;
        }
    }
}
