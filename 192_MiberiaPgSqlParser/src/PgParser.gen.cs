/*
 * Parses PostgreSQL DEALLOCATE and ALTER TABLE statements by backtracking over a token fragment,
 * overriding hooks of the ANSI SQL parser. Each method allocates a cursor over its fragment and
 * marks positions with Save. After a nested rule such as Name or IfNotExists, it either rolls back
 * or syncs and commits. A full match ends in SyncParent and a Create call, while a miss usually
 * resets the cursor to its root index and returns null. Optional tokens are tracked by bits in a
 * flags word: a set bit means that item has already been skipped, so a later failure falls through
 * to the next alternative. AlterTableStatement loops over AlterTableActionElement, which consumes
 * one action and an optional comma.
 */
#pragma warning disable 162
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using CocoToken = Zenletia.Parsers.Coco.Token;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
namespace Miberia.Pg.Sql.Parser
{
	using Miberia.Pg.Sql.Ast;

	public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
	{
	    /// <summary>
	    /// Tries two forms in order, DEALLOCATE [PREPARE] ALL and then DEALLOCATE [PREPARE] name,
	    /// each with its own cursor allocation and flag bit; the DEALLOCATE token itself arrives
	    /// already consumed as tkDeallocate. For "DEALLOCATE stmt1" the first form fails on
	    /// PREPARE, retries without it, and fails on ALL. The cursor is reset, and the second form
	    /// fails PREPARE, retries, and parses stmt1 as the name, giving CreateDeallocatePrepared
	    /// with a null prepare token.
	    /// </summary>
	    protected override SqlDeallocatePrepared Deallocate
	         (CocoToken tkDeallocate, in Fragment<CocoToken> s)
	    {
	        var cursor = default(CursorForFragment<CocoToken>);
	        // Bit 1 records that the ALL form has been tried without PREPARE, and bit 2 the same
	        // for the name form; once a bit is set, the next failure of that form is final.
	        uint flags = 0U;
	        int rootIndex = 0;

	        // DEALLOCATE [PREPARE] ALL
	        CocoToken prepare = null;
	        CocoToken all = null;
	        // Holds prepare as it was before the optional PREPARE was tried, so a retry without
	        // PREPARE starts with it null again.
	        CocoToken savedPrepare = prepare;
	        bool tryNext = s.MλAlloc(ref cursor);
	        if (tryNext)
	        {
	            rootIndex = cursor.c.RootIndex;
	            // Marks the position before the optional PREPARE; Restore returns here when the
	            // form is retried without it.
	            cursor.c.Save();
	            if (cursor.c.MoveNext() == false)
	            {
	                // With no token left there is nothing to skip, so the form counts as already
	                // tried without PREPARE and its next failure ends it.
	                flags |= 1U;
	            }
	            else
	            {
	                flags &= ~1U;
	                savedPrepare = prepare;
	                if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                    Miberia.AnsiSql.Parser.Tokens._PREPARE, this, default(RObjectType)) == false))
	                {
	                    // A token other than PREPARE stops this attempt; the loop below then
	                    // restores and retries from the saved position as if PREPARE were absent.
	                    this.MλFailed(cursor.c.Value);
	                    tryNext = false;
	                }
	                else
	                {
	                    this.MλMatched(cursor.c.Value);
	                    prepare = cursor.c.Value;
	                }
	            }
	        }
	        while (true)
	        {
	            // MoveNext runs only while tryNext holds, so a failed PREPARE does not consume
	            // another token before the retry.
	            if (tryNext && cursor.c.MoveNext())
	            {
	                if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                    Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)) == false))
	                {
	                    this.MλFailed(cursor.c.Value);
	                }
	                else
	                {
	                    this.MλMatched(cursor.c.Value);
	                    all = cursor.c.Value;
	                    // Reached only on a full match; SyncParent hands the consumed position
	                    // back to the enclosing fragment before the node is built.
	                    cursor.c.SyncParent();
	                    return CreateDeallocatePreparedAll(tkDeallocate, prepare, all);
	                }
	            }
	            // Second failure of this form: undo and reset to the root so the name form starts
	            // again from the token after DEALLOCATE.
	            if ((flags & 1U) != 0U)
	            {
	                cursor.c.Rollback();
	                cursor.c.Reset(rootIndex);
	                break;
	            }
	            // First failure: go back to before PREPARE, mark it skipped and look for ALL at
	            // that position.
	            cursor.c.Restore();
	            flags |= 1U;
	            prepare = savedPrepare;
	            tryNext = true;
	        }

	        // DEALLOCATE [PREPARE] name
	        CocoToken prepareToken = null;
	        SqlName name = null;
	        CocoToken savedPrepareToken = prepareToken;
	        tryNext = s.MλAlloc(ref cursor);
	        if (tryNext)
	        {
	            rootIndex = cursor.c.RootIndex;
	            cursor.c.Save();
	            if (cursor.c.MoveNext() == false)
	            {
	                flags |= 2U;
	            }
	            else
	            {
	                flags &= ~2U;
	                savedPrepareToken = prepareToken;
	                if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                    Miberia.AnsiSql.Parser.Tokens._PREPARE, this, default(RObjectType)) == false))
	                {
	                    this.MλFailed(cursor.c.Value);
	                    tryNext = false;
	                }
	                else
	                {
	                    this.MλMatched(cursor.c.Value);
	                    prepareToken = cursor.c.Value;
	                }
	            }
	        }
	        while (true)
	        {
	            if (tryNext)
	            {
	                cursor.c.Save();
	                // Name gets its own sub-fragment; on failure Rollback pairs with the Save
	                // above, and on success Sync and Commit carry its consumed tokens into this
	                // cursor.
	                Fragment<CocoToken> fragment = cursor.c.CreateFragment();
	                SqlName parsedName = Name(ref fragment);
	                if (FailOps.MλIsFail(parsedName))
	                {
	                    cursor.c.Rollback();
	                }
	                else
	                {
	                    cursor.c.Sync();
	                    cursor.c.Commit();
	                    name = parsedName;
	                    cursor.c.SyncParent();
	                    return CreateDeallocatePrepared(tkDeallocate, prepareToken, name);
	                }
	            }
	            // Both with and without PREPARE have failed, so neither form applies and null
	            // signals no match.
	            if ((flags & 2U) != 0U)
	            {
	                cursor.c.Rollback();
	                cursor.c.Reset(rootIndex);
	                return null;
	            }
	            cursor.c.Restore();
	            flags |= 2U;
	            prepareToken = savedPrepareToken;
	            tryNext = true;
	        }
	    }

	    /// <summary>
	    /// Matches TABLE [IF NOT EXISTS] [ONLY] name [TIMES] followed by one or more actions, with
	    /// the ALTER token passed in. A step variable drives a loop that backtracks through the
	    /// optional parts from right to left. When the actions fail it drops TIMES, then ONLY, then
	    /// IF NOT EXISTS, each only once, guarded by flag bits 2, 4 and 8, and bit 1 records that
	    /// an action matched. If nothing fits after TABLE was seen, a recovery parse is tried.
	    /// </summary>
	    protected override SqlAlterTableStatement AlterTableStatement
	         (CocoToken alter, in Fragment<CocoToken> s)
	    {
	        const int StepOnly = 0;
	        const int StepName = 1;
	        const int StepActions = 2;
	        const int StepRetryWithoutTimes = 3;
	        const int StepRetryWithoutOnly = 4;
	        const int StepRetryWithoutIfNotExists = 5;
	        const int StepFailed = 6;
	        const int StepMatched = 7;

	        bool pgParse = false;   // Executes PostgreSQL specific parsing if true
	        var cursor = default(CursorForFragment<CocoToken>);
	        uint flags = 0U;
	        int rootIndex = 0;
	        CocoToken table = null;
	        SqlIfNotExists ifNotExists = null;
	        CocoToken only = null;
	        SqlName name = null;
	        CocoToken times = null;
	        IList<SqlAlterTableAction> actions = null;
	        int actionCount = 0;
	        // Values of the optional tokens before they were tried, put back when a retry skips
	        // that token.
	        CocoToken savedTimes = times;
	        CocoToken savedOnly = only;
	        SqlIfNotExists savedIfNotExists = ifNotExists;
	        Fragment<CocoToken> fragment;
	        int step;

	        if (s.MλAlloc(ref cursor) == false)
	        {
	            return null;
	        }
	        else
	        {
	            rootIndex = cursor.c.RootIndex;
	            // Stays StepFailed unless TABLE matches, in which case the loop below never runs.
	            step = StepFailed;
	            if (cursor.c.MoveNext())
	            {
	                if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                    Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)) == false))
	                {
	                    this.MλFailed(cursor.c.Value);
	                }
	                else
	                {
	                    this.MλMatched(cursor.c.Value);
	                    table = cursor.c.Value;
	                    pgParse = true;
	                    // The first Save marks the point that StepRetryWithoutIfNotExists restores
	                    // to; the second pairs with the Rollback or Commit of the IfNotExists
	                    // sub-parse.
	                    cursor.c.Save();
	                    flags &= ~8U;
	                    savedIfNotExists = ifNotExists;
	                    cursor.c.Save();
	                    fragment = cursor.c.CreateFragment();
	                    SqlIfNotExists parsedIfNotExists = IfNotExists(ref fragment);
	                    if (FailOps.MλIsFail(parsedIfNotExists))
	                    {
	                        cursor.c.Rollback();
	                        step = StepRetryWithoutIfNotExists;
	                    }
	                    else
	                    {
	                        cursor.c.Sync();
	                        cursor.c.Commit();
	                        ifNotExists = parsedIfNotExists;
	                        step = StepOnly;
	                    }
	                }
	            }
	        }

	        // For "TABLE ONLY t ADD ..." IfNotExists fails, so StepRetryWithoutIfNotExists sets
	        // bit 8, restores and goes to StepOnly. ONLY matches and t is parsed, but ADD is not
	        // TIMES, so StepRetryWithoutTimes sets bit 2, restores and the actions parse from ADD.
	        while (step != StepFailed && step != StepMatched)
	        {
	            switch (step)
	            {
	                case StepOnly:
	                    // Saves the start of the optional ONLY so StepRetryWithoutOnly can restore
	                    // here and go on without it.
	                    cursor.c.Save();
	                    step = StepName;
	                    if (cursor.c.MoveNext() == false)
	                    {
	                        // No token left, so ONLY counts as already skipped and a later failure
	                        // moves on to the IF NOT EXISTS choice.
	                        flags |= 4U;
	                    }
	                    else
	                    {
	                        flags &= ~4U;
	                        savedOnly = only;
	                        if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                            Miberia.AnsiSql.Parser.Tokens._ONLY, this, default(RObjectType)) == false))
	                        {
	                            this.MλFailed(cursor.c.Value);
	                            step = StepRetryWithoutOnly;
	                        }
	                        else
	                        {
	                            this.MλMatched(cursor.c.Value);
	                            only = cursor.c.Value;
	                        }
	                    }
	                    break;

	                case StepName:
	                    cursor.c.Save();
	                    fragment = cursor.c.CreateFragment();
	                    SqlName parsedName = Name(ref fragment);
	                    if (FailOps.MλIsFail(parsedName))
	                    {
	                        cursor.c.Rollback();
	                        // A missing name cannot be fixed by dropping TIMES, so this backtracks
	                        // straight to the ONLY choice.
	                        step = StepRetryWithoutOnly;
	                        break;
	                    }
	                    cursor.c.Sync();
	                    cursor.c.Commit();
	                    name = parsedName;
	                    cursor.c.Save();
	                    step = StepActions;
	                    if (cursor.c.MoveNext() == false)
	                    {
	                        flags |= 2U;
	                    }
	                    else
	                    {
	                        flags &= ~2U;
	                        savedTimes = times;
	                        if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                            Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(RObjectType)) == false))
	                        {
	                            this.MλFailed(cursor.c.Value);
	                            // The token may begin an action, so TIMES is skipped by restoring
	                            // to before it and parsing actions there.
	                            step = StepRetryWithoutTimes;
	                        }
	                        else
	                        {
	                            this.MλMatched(cursor.c.Value);
	                            times = cursor.c.Value;
	                        }
	                    }
	                    break;

	                case StepActions:
	                    flags &= ~1U;
	                    // Taken before the loop so SetLength can trim actions back to the count
	                    // recorded after the last committed action.
	                    actionCount = (actions == null ? 0 : actions.Count);
	                    while (true)
	                    {
	                        cursor.c.Save();
	                        fragment = cursor.c.CreateFragment();
	                        SqlAlterTableAction action = AlterTableActionElement(in fragment);
	                        if (FailOps.MλIsFail(action))
	                        {
	                            cursor.c.Rollback();
	                            break;
	                        }
	                        cursor.c.Sync();
	                        cursor.c.Commit();
	                        // Actions are added one per pass until AlterTableActionElement fails;
	                        // bit 1 notes that at least one was added, which the statement needs.
	                        MatcherOps.AddBinding<SqlAlterTableAction, SqlAlterTableAction>(ref actions, action);
	                        flags |= 1U;
	                        actionCount = (actions == null ? 0 : actions.Count);
	                    }
	                    if ((flags & 1U) != 0U)
	                    {
	                        MatcherOps.SetLength(actions, actionCount);
	                        step = StepMatched;
	                    }
	                    else
	                    {
	                        // No action parsed, so the current layout does not fit; backtracking
	                        // starts with the TIMES choice.
	                        step = StepRetryWithoutTimes;
	                    }
	                    break;

	                // Bit 2 clear means TIMES was consumed, so restore and retry the actions
	                // without it; if set, TIMES was already skipped, so undo and move on to ONLY.
	                case StepRetryWithoutTimes:
	                    if ((flags & 2U) == 0U)
	                    {
	                        cursor.c.Restore();
	                        flags |= 2U;
	                        times = savedTimes;
	                        step = StepActions;
	                    }
	                    else
	                    {
	                        cursor.c.Rollback();
	                        step = StepRetryWithoutOnly;
	                    }
	                    break;

	                case StepRetryWithoutOnly:
	                    if ((flags & 4U) == 0U)
	                    {
	                        cursor.c.Restore();
	                        flags |= 4U;
	                        only = savedOnly;
	                        step = StepName;
	                    }
	                    else
	                    {
	                        cursor.c.Rollback();
	                        step = StepRetryWithoutIfNotExists;
	                    }
	                    break;

	                // Last fallback; once IF NOT EXISTS has also been skipped, the whole form
	                // fails.
	                case StepRetryWithoutIfNotExists:
	                    if ((flags & 8U) == 0U)
	                    {
	                        flags |= 8U;
	                        cursor.c.Restore();
	                        ifNotExists = savedIfNotExists;
	                        step = StepOnly;
	                    }
	                    else
	                    {
	                        cursor.c.Rollback();
	                        step = StepFailed;
	                    }
	                    break;
	            }
	        }

	        if (step == StepMatched)
	        {
	            cursor.c.SyncParent();
	            return CreateAlterTableStatement(alter, table, ifNotExists, only, name, times, actions);
	        }
	        // On failure the cursor goes back to its root so that recovery or the caller sees the
	        // fragment unconsumed.
	        cursor.c.Reset(rootIndex);

	        // Recovery runs only once TABLE matched; TryRecover uses AlterTableRecovery and
	        // PgAlterTableStatement.Factory, and its result is returned unless it is a fail value.
	        if (pgParse)
	        {
	            PgAlterTableStatement recovered = TryRecover<PgAlterTableStatement>(
	                in s, AlterTableRecovery, PgAlterTableStatement.Factory);
	            if (!FailOps.MλIsFail(recovered))
	            {
	                return recovered;
	            }
	        }
	        return null;
	    }

	    /// <summary>
	    /// Parses one ALTER TABLE action and an optional trailing comma, returning null when no
	    /// action parses. It returns the bare action when no comma follows, or a node from
	    /// CreateAlterTableActionElement pairing the action with its comma. For two comma-separated
	    /// actions, the first call returns the first action with its comma and the second call
	    /// returns the last action alone.
	    /// </summary>
	    protected virtual SqlAlterTableAction AlterTableActionElement
	         (in Fragment<CocoToken> s)
	    {
	        var cursor = default(CursorForFragment<CocoToken>);
	        int rootIndex = 0;
	        SqlAlterTableAction action = null;
	        CocoToken comma = null;
	        CocoToken savedComma = comma;
	        bool matched = false;
	        if (s.MλAlloc(ref cursor))
	        {
	            rootIndex = cursor.c.RootIndex;
	            cursor.c.Save();
	            Fragment<CocoToken> fragment = cursor.c.CreateFragment();
	            SqlAlterTableAction parsed = AlterTableAction(ref fragment);
	            if (FailOps.MλIsFail(parsed))
	            {
	                cursor.c.Rollback();
	                cursor.c.Reset(rootIndex);
	                return null;
	            }
	            cursor.c.Sync();
	            cursor.c.Commit();
	            action = parsed;
	            cursor.c.Save();
	            // The end of the fragment right after the action counts as a match with no comma.
	            if (cursor.c.MoveNext() == false)
	            {
	                matched = true;
	            }
	            else
	            {
	                savedComma = comma;
	                if (cursor.c.Value == null || (cursor.c.Value.MλMatch<RObjectType>(
	                    Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)) == false))
	                {
	                    this.MλFailed(cursor.c.Value);
	                }
	                else
	                {
	                    this.MλMatched(cursor.c.Value);
	                    comma = cursor.c.Value;
	                    matched = true;
	                }
	            }
	        }
	        // A token other than a comma is left unconsumed: Restore returns to just after the
	        // action, so the caller's next action parse starts at that token.
	        if (!matched)
	        {
	            // The trailing comma is optional
	            cursor.c.Restore();
	            comma = savedComma;
	        }
	        cursor.c.SyncParent();
	        if (comma == null)
	        {
	            return action;
	        }
	        return CreateAlterTableActionElement(action, comma);
	    }
	}
}
