using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using A = global::Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTestOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Cursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
        /// <summary>
        /// Parses the firing event as one of three alternatives tried in order: INSERT, DELETE, or
        /// UPDATE with an optional OF column list. Each failed alternative rewinds to the same root
        /// level before the next is tried. The method returns null when none matches.
        /// </summary>
        protected virtual A.SqlTriggerEvent TriggerEvent(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            Zenletia.Parsers.Coco.Token insert_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool insert_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._INSERT, this, default(RObjectType));
                    if (!insert_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        insert_value = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateInsertTriggerEvent(insert_value);
                    }
                }
            }
            // Rewind to the start so DELETE is tested against the same first token that INSERT
            // rejected.
            cursor.c.Reset(level);

            ////// End of Alternative /////

            Zenletia.Parsers.Coco.Token delete_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool delete_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._DELETE, this, default(RObjectType));
                    if (!delete_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        delete_value = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateDeleteTriggerEvent(delete_value);
                    }
                }
            }
            cursor.c.Reset(level);

            ////// End of Alternative /////

            Zenletia.Parsers.Coco.Token update_value = null;
            A.SqlOfColumns update_of = null;
            A.SqlOfColumns update_of_value = null;
            A.SqlOfColumns update_position = update_of_value;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                bool update_success_result = false;
                if (cursor.c.MoveNext())
                {
                    update_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._UPDATE, this, default(RObjectType));
                    if (!update_success_result) this.MλFailed(cursor.c.Value);
                }
                if (!update_success_result)
                {
                    // UPDATE is the last alternative, so a non-matching token ends the whole rule
                    // with null.
                    cursor.c.Reset(level);
                    return null;
                }

                this.MλMatched(cursor.c.Value);

                update_value = cursor.c.Value;
                cursor.c.Save();

                // Clearing bit 0 arms a one-time fallback. If the OF column list below fails, the
                // check after this block restores the checkpoint saved just before, so a bare
                // UPDATE still succeeds.
                failures &= 4294967294u;
                update_position = update_of_value;

                // This inner checkpoint covers only the OF attempt. It is rolled back on failure,
                // so the outer one from the Save above is what Restore returns to.
                cursor.c.Save();
                // The OF column list is optional. Success returns an UPDATE event that carries the
                // columns. Failure drops to the fallback with no columns.
                update_of = this.UpdateOfTriggerEvent(cursor.c.CreateFragment());
                if (FailTestOps.MλIsFail(update_of))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    update_of_value = update_of;
                    cursor.c.SyncParent();
                    return this.CreateUpdateTriggerEvent(update_value, update_of_value);
                }
            }
            // Reached when the OF list did not parse. On the first pass bit 0 is still clear, so
            // the method returns an UPDATE event with update_of_value reset to its saved position,
            // which is null.
            if ((failures & 0x1) == 0)
            {
                // CP0 + Rollback to CP0
                failures |= 0x1;
                cursor.c.Restore();
                // update_position was captured before the OF attempt, so this discards any partial
                // column list and yields a null column list.
                update_of_value = update_position;
                cursor.c.SyncParent();
                return this.CreateUpdateTriggerEvent(update_value, update_of_value);
            }
            // Only reached if the fallback has already been used. The checkpoint is dropped and
            // the cursor rewound so the caller sees no tokens consumed.
            cursor.c.Rollback();
            cursor.c.Reset(level);

            ////// End of Alternative /////

            return null;
        }
        /// <summary>
        /// Parses OF followed by one or more names separated by commas. The limits 1 and
        /// int.MaxValue passed to Seq require at least one name, so OF alone fails and the caller
        /// falls back to a bare UPDATE.
        /// </summary>
        protected virtual A.SqlOfColumns UpdateOfTriggerEvent(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);

            int level = 0;

            Zenletia.Parsers.Coco.Token of_value = null;
            IList<A.SqlName> name_1 = null;
            IList<Zenletia.Parsers.Coco.Token> comma_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool of_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType));
                    if (!of_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        of_value = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> name_fragment = cursor.c.CreateFragment();
                        // The separator tokens are gathered into comma_value alongside the names.
                        // Both lists go into the node, presumably so the original token layout can
                        // be kept.
                        if (!NullableFailTestOps.MλIsFail(base.Seq<A.SqlName, SqlParser>(this, ref name_fragment, static (p, s2)
                                        => p.Name(in s2), Tokens._COMMA, ref name_1, ref comma_value, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return this.CreateSqlOfColumns(of_value, null, name_1, comma_value, null);
                        }
                        else
                        {
                            cursor.c.Rollback();
                        }

                    }
                }
            }
            cursor.c.Reset(level);
            return null;
        }
        /// <summary>
        /// Parses REFERENCING followed by one or more transition entries. With zero entries, bit 0
        /// never gets set and the method returns null, even though REFERENCING itself matched.
        /// </summary>
        protected virtual A.SqlTriggerReferencing TriggerReferencing(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            Zenletia.Parsers.Coco.Token value = null;
            A.SqlTransitionTableOrVariable transitionTableOrVariable = null;
            IList<A.SqlTransitionTableOrVariable> tableOrVariable = null;
            int count = 0;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool value_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._REFERENCING, this, default(RObjectType));
                    if (!value_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        value = cursor.c.Value;
                        // Bit 0 records whether at least one entry was parsed. It is cleared here
                        // and set after each success.
                        failures &= 4294967294u;
                        count = tableOrVariable == null ? 0 : tableOrVariable.Count;

                        while (true)
                        {
                            // Each entry is attempted behind its own checkpoint. The first failure
                            // rolls it back and ends the loop, leaving the cursor right after the
                            // last good entry.
                            cursor.c.Save();
                            transitionTableOrVariable = this.TransitionTableOrVariable(cursor.c.CreateFragment());
                            if (FailTestOps.MλIsFail(transitionTableOrVariable))
                            {
                                cursor.c.Rollback();
                                //// End of Loop ////
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();

                            MatcherOps.AddBinding(ref tableOrVariable, transitionTableOrVariable);
                            failures |= 0x1;
                            // count tracks the list length after the last committed entry, and
                            // SetLength below trims the list to that length.
                            count = tableOrVariable == null ? 0 : tableOrVariable.Count;
                        }
                        if ((failures & 0x1) != 0)
                        {
                            MatcherOps.SetLength(tableOrVariable, count);
                            cursor.c.SyncParent();
                            return this.CreateTriggerReferencing(value, tableOrVariable);
                        }
                    }
                }
            }
            cursor.c.Reset(level);
            return null;
        }
        /// <summary>
        /// Parses a transition alias in two shapes. The first is NEW|OLD TABLE followed by an AS
        /// clause. If that fails, it tries NEW|OLD, then optional ROW, then an AS clause. The table
        /// shape goes first because both shapes begin with the same keyword.
        /// </summary>
        protected virtual A.SqlTransitionTableOrVariable TransitionTableOrVariable(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            A.SqlNewOldKeyword k = null;
            A.SqlNewOldKeyword k_value = null;
            Zenletia.Parsers.Coco.Token table_value = null;
            A.SqlAsClause name = null;
            A.SqlAsClause name_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                cursor.c.Save();
                k = this.NewOrOldKeyword(cursor.c.CreateFragment());
                if (FailTestOps.MλIsFail(k))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    k_value = k;
                    if (cursor.c.MoveNext())
                    {
                        bool table_result = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType));
                        if (!table_result) this.MλFailed(cursor.c.Value);
                        else
                        {
                            this.MλMatched(cursor.c.Value);

                            table_value = cursor.c.Value;
                            cursor.c.Save();
                            name = this.AsClause(cursor.c.CreateFragment());
                            if (FailTestOps.MλIsFail(name))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name_value = name;
                                cursor.c.SyncParent();
                                return this.CreateTableTransition(k_value, table_value, name_value);
                            }

                        }
                    }
                }
            }
            // Rewinds past the keyword consumed by the table attempt so the row form can re-read
            // it.
            cursor.c.Reset(level);

            ////// End of Alternative /////

            A.SqlNewOldKeyword k_0 = null;
            A.SqlNewOldKeyword k_1 = null;
            Zenletia.Parsers.Coco.Token row_value = null;
            A.SqlAsClause name_0 = null;
            A.SqlAsClause name_value_0 = null;
            Zenletia.Parsers.Coco.Token row_position = row_value;
            bool parse_as_clause = false;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                cursor.c.Save();
                k_0 = this.NewOrOldKeyword(cursor.c.CreateFragment());
                if (FailTestOps.MλIsFail(k_0))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(level);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                k_1 = k_0;
                // This checkpoint sits right after the keyword. The fallback below restores to it
                // when ROW is absent, so the AS clause is then parsed straight after NEW or OLD.
                cursor.c.Save();
                // With no token left after the keyword, the fallback is marked as used and only a
                // single AS clause attempt is made. That attempt fails at the end of input.
                if (!cursor.c.MoveNext())
                {
                    failures |= 0x1;
                    parse_as_clause = true;
                }
                else
                {
                    // Bit 0 clear means the path without ROW is still available if ROW or the AS
                    // clause fails.
                    failures &= 4294967294u;
                    row_position = row_value;

                    bool row_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType));
                    if (!row_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        row_value = cursor.c.Value;
                        parse_as_clause = true;
                    }
                }
            }
            while (true)
            {
                if (parse_as_clause)
                {
                    cursor.c.Save();
                    name_0 = this.AsClause(cursor.c.CreateFragment());
                    if (!FailTestOps.MλIsFail(name_0))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name_value_0 = name_0;
                        cursor.c.SyncParent();
                        return this.CreateRowTransitionVariable(k_1, row_value, name_value_0);
                    }
                    cursor.c.Rollback();
                }
                // First failure: restore to just after the keyword, null out row_value, and retry
                // the AS clause without ROW. The second failure falls through to a full rewind and
                // null.
                if ((failures & 0x1) == 0)
                {
                    // CP0 + Rollback to CP0

                    cursor.c.Restore();
                    failures |= 0x1;
                    row_value = row_position;
                    parse_as_clause = true;
                    continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(level);
                return null;
            }
        }
        /// <summary>
        /// Accepts NEW or OLD as a single token. The same token is tested against NEW first and
        /// then OLD, without moving the cursor between the two checks.
        /// </summary>
        protected virtual A.SqlNewOldKeyword NewOrOldKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            Zenletia.Parsers.Coco.Token new_value = null;
            bool matched;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                matched = false;
            }
            else
            {
                level = cursor.c.RootIndex;
                // An empty fragment cannot hold either keyword, so the method returns null at
                // once.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(level);
                    return null;
                }
                cursor.c.Save();
                failures &= 4294967294u;

                matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._NEW, this, default(RObjectType));
                if (!matched) this.MλFailed(cursor.c.Value);
                else this.MλMatched(cursor.c.Value);
            }
            // Bit 0 makes sure the OLD check runs at most once. On success, the matched token from
            // either keyword becomes the node's token.
            if (!matched && (failures & 0x1) == 0)
            {
                failures |= 0x1;
                matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._OLD, this, default(RObjectType));
                if (matched) this.MλMatched(cursor.c.Value);
                else this.MλFailed(cursor.c.Value);
            }
            if (matched)
            {
                new_value = cursor.c.Value;
                cursor.c.SyncParent();
                return this.CreateNewOldKeyword(new_value);
            }
            cursor.c.Rollback();
            cursor.c.Reset(level);
            return null;
        }
        /// <summary>
        /// Parses an optional FOR EACH clause, an optional WHEN condition, and a required
        /// statement. Backtracking tries the combinations in this order: for-each with when,
        /// for-each alone, when alone, and the statement alone. Bit 1 guards the for-each fallback
        /// and bit 0 guards the when fallback.
        /// </summary>
        protected virtual A.SqlTriggeredAction TriggeredAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            A.SqlForEachTriggeredAction foreach_ = null;
            A.SqlForEachTriggeredAction foreach_value = null;
            A.SqlTriggeredWhen when = null;
            A.SqlTriggeredWhen when_value = null;
            A.SqlTriggeredStatement statement = null;
            A.SqlTriggeredStatement statement_value = null;
            A.SqlTriggeredWhen when_position = when_value;
            A.SqlForEachTriggeredAction foreach_position = foreach_value;
            bool parse_when;
            bool parse_when_alternatives;
            if (!s.MλAlloc(ref cursor))
            {
                parse_when = false;
                parse_when_alternatives = true;
            }
            else
            {
                level = cursor.c.RootIndex;
                cursor.c.Save();
                // Clears bit 1 so one retry without the FOR EACH clause stays available.
                failures &= 4294967293u;
                foreach_position = foreach_value;
                cursor.c.Save();
                foreach_ = this.ForEachTriggeredAction(cursor.c.CreateFragment());
                if (FailTestOps.MλIsFail(foreach_))
                {
                    cursor.c.Rollback();
                    // When FOR EACH fails, the when/statement attempt is skipped. Control goes
                    // directly to the bit 1 fallback, which retries from the checkpoint with a
                    // null for-each clause.
                    parse_when = false;
                    parse_when_alternatives = false;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    foreach_value = foreach_;
                    parse_when = true;
                    parse_when_alternatives = true;
                }
            }
            while (true)
            {
                if (parse_when_alternatives)
                {
                    bool parse_statement = false;
                    if (parse_when)
                    {
                        cursor.c.Save();
                        // Bit 0 is cleared again on each pass of the outer loop. This lets the
                        // without-WHEN retry happen once with the for-each clause and once without
                        // it.
                        failures &= 4294967294u;
                        when_position = when_value;
                        cursor.c.Save();
                        when = this.TriggeredWhen(cursor.c.CreateFragment());
                        if (FailTestOps.MλIsFail(when))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            when_value = when;
                            // A statement is attempted only after a successful WHEN here.
                            // Otherwise the fallback below restores the checkpoint and tries the
                            // statement with no condition.
                            parse_statement = true;
                        }
                    }
                    while (true)
                    {
                        if (parse_statement)
                        {
                            cursor.c.Save();
                            statement = this.TriggeredStatement(cursor.c.CreateFragment());
                            if (!FailTestOps.MλIsFail(statement))
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                statement_value = statement;
                                cursor.c.SyncParent();
                                return this.CreateTriggeredAction(foreach_value, when_value, statement_value);
                            }
                            cursor.c.Rollback();
                        }
                        if ((failures & 0x1) == 0)
                        {
                            // CP0 + Rollback to CP0
                            failures |= 0x1;
                            cursor.c.Restore();
                            // Resets the condition to its position before the WHEN attempt, which
                            // is null, so a failed or discarded WHEN leaves nothing behind.
                            when_value = when_position;
                            parse_statement = true;
                            continue;
                        }
                        cursor.c.Rollback();
                        break;
                    }
                }
                if ((failures & 0x2) == 0)
                {
                    // CP1 + Rollback to CP1
                    failures |= 0x2;
                    cursor.c.Restore();
                    // Drops the for-each clause and restarts from the checkpoint taken before it,
                    // so the WHEN and statement are tried at the very start.
                    foreach_value = foreach_position;
                    parse_when = true;
                    parse_when_alternatives = true;
                    continue;
                }
                // Every combination has failed. The cursor rewinds to the root level so no tokens
                // count as consumed.
                cursor.c.Rollback();
                cursor.c.Reset(level);
                return null;
            }
        }
        /// <summary>
        /// Parses FOR, then EACH, then ROW or STATEMENT in strict order. A failure at any step
        /// rewinds to the root level and returns null.
        /// </summary>
        protected virtual A.SqlForEachTriggeredAction ForEachTriggeredAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);

            int level = 0;

            Zenletia.Parsers.Coco.Token for_value = null;
            Zenletia.Parsers.Coco.Token each_value = null;
            A.SqlRowStatementKeyword k = null;
            A.SqlRowStatementKeyword k_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool for_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
                    if (!for_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        for_value = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool each_success_result = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._EACH, this, default(RObjectType));
                            if (!each_success_result) this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);

                                each_value = cursor.c.Value;
                                cursor.c.Save();
                                k = this.RowOrStatementKeyword(cursor.c.CreateFragment());
                                if (FailTestOps.MλIsFail(k))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    k_value = k;
                                    cursor.c.SyncParent();
                                    return this.CreateForEachTriggeredAction(for_value, each_value, k_value);
                                }

                            }
                        }
                    }
                }
            }
            cursor.c.Reset(level);
            return null;
        }
        /// <summary>
        /// Accepts ROW or STATEMENT as a single token. It tests ROW first, then STATEMENT against
        /// the same token, following the same pattern as NewOrOldKeyword.
        /// </summary>
        protected virtual A.SqlRowStatementKeyword RowOrStatementKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);
            uint failures = 0;
            int level = 0;

            Zenletia.Parsers.Coco.Token row_value = null;
            bool matched;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                matched = false;
            }
            else
            {
                level = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(level);
                    return null;
                }
                cursor.c.Save();
                failures &= 4294967294u;

                matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType));
                if (!matched) this.MλFailed(cursor.c.Value);
                else this.MλMatched(cursor.c.Value);
            }
            // Bit 0 limits the STATEMENT check to one try.
            if (!matched && (failures & 0x1) == 0)
            {
                failures |= 0x1;
                matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._STATEMENT, this, default(RObjectType));
                if (matched) this.MλMatched(cursor.c.Value);
                else this.MλFailed(cursor.c.Value);
            }
            if (matched)
            {
                row_value = cursor.c.Value;
                cursor.c.SyncParent();
                return this.CreateRowStatementKeyword(row_value);
            }
            cursor.c.Rollback();
            cursor.c.Reset(level);
            return null;
        }
        /// <summary>
        /// Parses WHEN ( expression ). The parentheses are required. A missing closing parenthesis
        /// after a valid expression fails the whole clause, and the caller then drops the
        /// condition.
        /// </summary>
        protected virtual A.SqlTriggeredWhen TriggeredWhen(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Cursor cursor = default(Cursor);

            int level = 0;

            Zenletia.Parsers.Coco.Token when_value = null;
            Zenletia.Parsers.Coco.Token lpar_value = null;
            A.SqlExpr e = null;
            A.SqlExpr e_value = null;
            Zenletia.Parsers.Coco.Token rpar_value = null;
            if (s.MλAlloc(ref cursor))
            {
                level = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool when_success_result = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default(RObjectType));
                    if (!when_success_result) this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);

                        when_value = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool lpar_success_result = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
                            if (!lpar_success_result) this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);

                                lpar_value = cursor.c.Value;
                                cursor.c.Save();
                                // The expression is parsed behind a checkpoint so a failed
                                // expression leaves the cursor just after the opening parenthesis
                                // before the final rewind.
                                e = this.Expression(cursor.c.CreateFragment());
                                if (FailTestOps.MλIsFail(e))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    e_value = e;
                                    if (cursor.c.MoveNext())
                                    {
                                        bool rpar_success_result = cursor.c.Value is not null
                                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                                        if (!rpar_success_result) this.MλFailed(cursor.c.Value);
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);

                                            rpar_value = cursor.c.Value;
                                            cursor.c.SyncParent();
                                            return this.CreateTriggeredWhen(when_value, lpar_value, e_value, rpar_value);
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            cursor.c.Reset(level);
            return null;
        }
    }
}
