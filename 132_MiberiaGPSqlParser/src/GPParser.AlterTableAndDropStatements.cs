/*
 * Extends the parser with extra grammar rules for three areas: routine characteristics of the form
 * WITH ( DESCRIBE = name, ... ), ALTER TABLE actions built from SET with a WITH clause and/or a
 * distribution clause or from ALTER PARTITION chains followed by a partition action, and DROP
 * EXTERNAL [WEB] TABLE. The rules share one pattern. Each allocates a cursor from the incoming
 * fragment, remembers its root index as mark, and matches tokens with MoveNext plus MλMatch. Each
 * sub-rule runs in its own fragment, bracketed by Save and then either Rollback on failure or Sync
 * and Commit on success. A rule that succeeds calls SyncParent and returns a node from a Create...
 * factory, while a rule that fails calls Reset(mark) and returns null. The overridden entry points
 * try the new rules first, each from a freshly allocated cursor, and fall back to the base parser;
 * optional parts are parsed greedily and, if what follows fails, the cursor is restored and the
 * rest is tried as if they were absent.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.GP.Sql.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Bindings = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser
    {
        #region GP4 CREATE FUNCTION DESCRIBE / WITH DESCRIBE clauses

        /// <summary>
        /// Matches DESCRIBE, then =, then a name (for example DESCRIBE = f) and builds the node
        /// from the two tokens and the parsed name. Any mismatch or missing token falls through to
        /// Reset(mark) and a null result.
        /// </summary>
        protected virtual GPDescribeFunction DescribeFunction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            // If MλAlloc fails, mark stays 0 and control drops straight to the reset at the end.
            if (s.MλAlloc(ref c))
            {
                // Root index recorded so every failure path can Reset the cursor to where this
                // rule began.
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null token counts as a mismatch; MλFailed reports it and control falls
                    // through to the reset.
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._DESCRIBE, this, default(RObjectType))) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        var tkDescribe = c.c.Value;
                        // Running out of tokens after DESCRIBE also falls through to the reset,
                        // since there is no else branch.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType))) MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                var tkEq = c.c.Value;
                                // The name is parsed in its own fragment after Save, so a failed
                                // Name is undone with Rollback before the method resets and
                                // returns null.
                                c.c.Save();
                                var fName = c.c.CreateFragment();
                                var name = Name(ref fName);
                                if (AnyFail.MλIsFail(name))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // Sync, Commit and SyncParent run in this order on each
                                    // success path in this file before a node is returned.
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateDescribeFunction(tkDescribe, tkEq, name);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Matches WITH ( item [, item ...] ), where each item is a DescribeFunction, for example
        /// WITH (DESCRIBE = f, DESCRIBE = g). The closing parenthesis is required, so input lacking
        /// ) after the last item returns null even when every item parsed.
        /// </summary>
        protected virtual GPWithDescribeFunctionClause WithDescribeFunctionClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            // Both stay null until Seq fills them by ref; items and the commas between them are
            // handed to the factory as collected.
            IList<GPDescribeFunction> flist = null;
            IList<Zenletia.Parsers.Coco.Token> comaList = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType))) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        var tkWith = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))) MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                var tkLpar = c.c.Value;
                                c.c.Save();
                                var foo = c.c.CreateFragment();
                                // Seq calls DescribeFunction for each item with Tokens._COMMA as
                                // separator and a count from 1 to int.MaxValue, so WITH () with no
                                // item fails here.
                                if (NullableFail.MλIsFail(base.Seq<GPDescribeFunction, GPParser>(this, ref foo, (p, s2) => p.DescribeFunction(in s2), Tokens._COMMA, ref flist, ref comaList, false, 1, int.MaxValue)))
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The closing parenthesis is read from this method's cursor
                                    // after the list's fragment has been committed.
                                    if (c.c.MoveNext())
                                    {
                                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))) MλFailed(c.c.Value);
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            var tkRpar = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateWithDescribeFunctionClause(tkWith, tkLpar, flist, comaList, tkRpar);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Tries ExecuteOnClause, then WithDescribeFunctionClause, then the base rules, and the
        /// first success wins, so input both new rules could accept is taken by ExecuteOnClause.
        /// enableRecovery is passed only to the base call.
        /// </summary>
        protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Zenletia.Parsers.Coco.Token> s, bool enableRecovery)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                var foo = c.c.CreateFragment();
                var r1 = ExecuteOnClause(in foo);
                if (AnyFail.MλIsFail(r1))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r1;
                }
            }
            c.c.Reset(mark);

            // Only reached when ExecuteOnClause failed; the cursor was reset to mark and is
            // allocated again from s, so this alternative starts at the same token.
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                var foo = c.c.CreateFragment();
                var r2 = WithDescribeFunctionClause(in foo);
                if (AnyFail.MλIsFail(r2))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r2;
                }
            }
            c.c.Reset(mark);
            // Falls back to the base rules with the original fragment s when neither extra
            // alternative matched.
            return base.RoutineCharacteristics(in s, enableRecovery);
        }

        #endregion

        #region GP4 ALTER TABLE ... ALTER PARTITION / SET WITH

        /// <summary>
        /// Tries AlterTableSetWith, then AlterTableAlterPartition, then the base ALTER TABLE
        /// actions, in that order; both extra node types are returned through the nullable
        /// SqlAlterTableAction? result.
        /// </summary>
        protected override SqlAlterTableAction? AlterTableAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                var foo = c.c.CreateFragment();
                var r1 = AlterTableSetWith(in foo);
                if (AnyFail.MλIsFail(r1))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r1;
                }
            }
            c.c.Reset(mark);

            // Reached only after the SET-based rule failed and the cursor was reset; allocation
            // restarts from s for the partition rule.
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                var foo = c.c.CreateFragment();
                var r2 = AlterTableAlterPartition(in foo);
                if (AnyFail.MλIsFail(r2))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r2;
                }
            }
            c.c.Reset(mark);
            // Only reached when both extra alternatives failed; the base rule receives the
            // original fragment s.
            return base.AlterTableAction(in s);
        }

        #endregion

        #region GP4 DROP EXTERNAL TABLE

        /// <summary>
        /// Parses DROP EXTERNAL [WEB] TABLE [IF EXISTS-style clause] name [, name ...]
        /// [options...]. The DROP token is already consumed and passed in. Two optional parts are
        /// handled by backtracking instead of lookahead. The first pass keeps a WEB token after
        /// EXTERNAL as tkWeb and the optional clause after TABLE. On failure, each choice is undone
        /// at most once, controlled by webRetried and ifNotExistsRetried.
        /// </summary>
        protected virtual GPDropExternalTableStatement DropExternalTableStatement(Zenletia.Parsers.Coco.Token drop, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            // Each flag records that its optional part has already been tried both ways; once set,
            // the next failure ends that level of search instead of retrying.
            var webRetried = false;
            var ifNotExistsRetried = false;
            Zenletia.Parsers.Coco.Token tkExternal = null;
            Zenletia.Parsers.Coco.Token tkWeb = null;
            // Keeps the value tkWeb had before WEB was matched (null), copied back into tkWeb when
            // the retry without WEB begins.
            Zenletia.Parsers.Coco.Token savedTkWeb = null;
            Zenletia.Parsers.Coco.Token tkTable = null;
            SqlIfNotExists ifNotExists = null;
            // Snapshot of ifNotExists taken before the optional clause is tried, copied back when
            // names are retried without the clause.
            SqlIfNotExists rifNotExists = ifNotExists;
            IList<SqlName> qualifiedNameList = null;
            IList<Zenletia.Parsers.Coco.Token> comaList = null;
            IList<ISqlDropTableOption> tableOptionsList = null;

            // proceed turns false when no token follows or it is not EXTERNAL, which skips the
            // loop and returns null.
            var proceed = true;
            var matchTable = true;
            if (!s.MλAlloc(ref c))
                matchTable = false;
            else
            {
                mark = c.c.RootIndex;
                if (!c.c.MoveNext())
                    proceed = false;
                else if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._EXTERNAL, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    proceed = false;
                }
                else
                {
                    MλMatched(c.c.Value);
                    tkExternal = c.c.Value;
                    // Marks the position just after EXTERNAL; the Restore near the end of the
                    // outer loop returns here to retry with WEB treated as absent.
                    c.c.Save();
                    // With no token after EXTERNAL, or a token other than WEB, there is no WEB
                    // choice to undo, so webRetried is set at once and a later failure ends the
                    // statement.
                    if (!c.c.MoveNext())
                        webRetried = true;
                    else if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._WEB, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        // The non-WEB token was already read by MoveNext, so Restore steps back
                        // before TABLE is matched against it.
                        c.c.Restore();
                        webRetried = true;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        savedTkWeb = tkWeb;
                        tkWeb = c.c.Value;
                    }
                }
            }

            // Runs at most twice: once with the WEB decision made above and, if that fails after
            // WEB matched, once more with WEB dropped. Example: for DROP EXTERNAL WEB TABLE t the
            // first pass succeeds with tkWeb set; if it failed, the second pass would match TABLE
            // at the position WEB occupied.
            while (proceed)
            {
                var enterNames = !matchTable;
                var tryNames = false;
                // A token other than TABLE leaves enterNames false, so the name stage is skipped
                // and only the WEB retry remains.
                if (matchTable && c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType))) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        tkTable = c.c.Value;
                        // Of the two Saves, the second brackets the IfNotExists attempt and is
                        // closed by Rollback or Commit; the first marks the point just after TABLE
                        // that the retry without the clause returns to.
                        c.c.Save();
                        // Cleared on each outer pass, so the pass without WEB again gets both
                        // choices for the optional clause.
                        ifNotExistsRetried = false;
                        rifNotExists = ifNotExists;
                        c.c.Save();
                        var fIfNotExists = c.c.CreateFragment();
                        var rIfNotExists = IfNotExists(ref fIfNotExists);
                        if (AnyFail.MλIsFail(rIfNotExists))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            ifNotExists = rIfNotExists;
                            // Names are tried at once only when the clause matched; otherwise
                            // tryNames stays false and the first inner pass goes straight to the
                            // retry branch, which then parses names with ifNotExists restored.
                            tryNames = true;
                        }
                        enterNames = true;
                    }
                }

                if (enterNames)
                {
                    // At most two name attempts: one after the clause as parsed and, after
                    // Restore, one from just after TABLE with the clause dropped, so its tokens
                    // may be read as names instead.
                    while (true)
                    {
                        if (tryNames)
                        {
                            c.c.Save();
                            var foo = c.c.CreateFragment();
                            // One or more SqlName items separated by commas, collected by ref into
                            // qualifiedNameList and comaList; for example t1, t2 yields two names
                            // and one comma.
                            if (!NullableFail.MλIsFail(base.Seq<SqlName, GPParser>(this, ref foo, (p, s2) => p.Name(ref s2), Tokens._COMMA, ref qualifiedNameList, ref comaList, false, 1, int.MaxValue)))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // Count before any option is parsed, 0 while the list is still
                                // null.
                                var tableOptionsLength = tableOptionsList?.Count ?? 0;
                                // Zero or more DropTableOption entries follow the names; the first
                                // failing one is rolled back and ends the loop, so options are
                                // never required.
                                while (true)
                                {
                                    c.c.Save();
                                    var foo2 = c.c.CreateFragment();
                                    var r1 = DropTableOption(ref foo2);
                                    if (AnyFail.MλIsFail(r1))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    Bindings.AddBinding(ref tableOptionsList, r1);
                                    tableOptionsLength = tableOptionsList?.Count ?? 0;
                                }
                                // The length passed is the count after the last successful
                                // AddBinding, equal to the number of options kept; with no options
                                // the list is still null and the length is 0.
                                Bindings.SetLength(tableOptionsList, tableOptionsLength);
                                c.c.SyncParent();
                                return CreateGpDropExternalTableStatement(drop, tkExternal, tkWeb, tkTable, ifNotExists, qualifiedNameList, comaList, tableOptionsList);
                            }
                            c.c.Rollback();
                        }
                        // Second failure of the names under this TABLE: leave the inner loop and
                        // fall through to the WEB retry check.
                        if (ifNotExistsRetried)
                        {
                            c.c.Rollback();
                            break;
                        }
                        ifNotExistsRetried = true;
                        // Returns to just after TABLE and puts back the clause value from before
                        // it was parsed, so the next names attempt carries no clause.
                        c.c.Restore();
                        ifNotExists = rifNotExists;
                        tryNames = true;
                    }
                }

                // Both WEB choices have been tried, or WEB was never present, so the statement
                // fails.
                if (webRetried)
                {
                    c.c.Rollback();
                    break;
                }
                // Retry from just after EXTERNAL with WEB dropped; matchTable set to true makes
                // the next pass read TABLE again.
                c.c.Restore();
                webRetried = true;
                tkWeb = savedTkWeb;
                matchTable = true;
            }
            // All failure paths end here with a null result, which makes DropStatement fall back
            // to the base rule.
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Tries DROP EXTERNAL [WEB] TABLE first with the DROP token the caller already consumed,
        /// and only if that yields no node defers to the base DROP rules with the same token and
        /// the original fragment.
        /// </summary>
        protected override SqlDataDefinitionLanguage DropStatement(Zenletia.Parsers.Coco.Token drop, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                var foo = c.c.CreateFragment();
                // drop is passed through so the resulting statement node keeps the DROP token
                // consumed by the caller.
                var r1 = DropExternalTableStatement(drop, in foo);
                if (AnyFail.MλIsFail(r1))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r1;
                }
            }
            c.c.Reset(mark);
            return base.DropStatement(drop, in s);
        }

		#endregion

		#region GP4 ALTER TABLE ... SET WITH / SET WITH DISTRIBUTED BY

		/// <summary>
		/// Three shapes are tried in order: SET, a WITH clause, then a distribution clause; SET
		/// followed directly by a distribution clause; and SET with only a WITH clause, returned
		/// with a null distribution. Trying the pair before the lone WITH clause keeps a following
		/// distribution clause from being left unparsed. Example: SET WITH (...) followed by a
		/// distribution clause is taken by the first shape, while SET WITH (...) alone fails both
		/// Distributed attempts and is taken by the third.
		/// </summary>
		protected virtual GPAlterTableSetWith AlterTableSetWith(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            // Limits the Distributed search to two attempts: after the parsed WITH clause and,
            // after Restore, directly after SET.
            var retried = false;
            Zenletia.Parsers.Coco.Token tkSet = null;
            PgWithClause withClause = null;
            PgWithClause savedWithClause = withClause;

            var proceed = true;
            var tryDistributed = false;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (!c.c.MoveNext())
                    proceed = false;
                else if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    proceed = false;
                }
                else
                {
                    MλMatched(c.c.Value);
                    tkSet = c.c.Value;
                    // The first Save marks the point after SET that Restore returns to; the second
                    // brackets the With attempt.
                    c.c.Save();
                    savedWithClause = withClause;
                    c.c.Save();
                    var fWithClause = c.c.CreateFragment();
                    var rWithClause = With(ref fWithClause);
                    if (AnyFail.MλIsFail(rWithClause))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        withClause = rWithClause;
                        // Set only when With succeeded; otherwise the loop's first pass skips
                        // straight to the retry that tries Distributed right after SET.
                        tryDistributed = true;
                    }
                }
            }

            if (proceed)
            {
                while (true)
                {
                    if (tryDistributed)
                    {
                        c.c.Save();
                        var foo = c.c.CreateFragment();
                        var r1 = Distributed(in foo);
                        if (!AnyFail.MλIsFail(r1))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateAlterTableSetWith(tkSet, withClause, r1);
                        }
                        c.c.Rollback();
                    }
                    if (retried)
                    {
                        c.c.Rollback();
                        break;
                    }
                    retried = true;
                    c.c.Restore();
                    // Puts the WITH clause back to its initial null so a node built by the retry
                    // has no WITH part.
                    withClause = savedWithClause;
                    tryDistributed = true;
                }
            }
            // Both two-part attempts failed, or SET was missing; the cursor is reset and allocated
            // again for the WITH-only shape.
            c.c.Reset(mark);

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType))) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        var tkSetOnly = c.c.Value;
                        c.c.Save();
                        var foo = c.c.CreateFragment();
                        var setWithClause = With(ref foo);
                        if (AnyFail.MλIsFail(setWithClause)) c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            // A null distribution marks the WITH-only form.
                            return CreateAlterTableSetWith(tkSetOnly, setWithClause, null);
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
		}

		#endregion

		#region GP4 ALTER TABLE ... ALTER PARTITION

		/// <summary>
		/// Parses an optional AlterPartition prefix followed by a required PartitionAction. The
		/// prefix is tried greedily; if the action then fails, the cursor is restored to the start
		/// and the action is tried alone, so the result may carry a null alterPartition. At most
		/// two action attempts are made.
		/// </summary>
		protected virtual GPAlterTableAlterPartition AlterTableAlterPartition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            var retried = false;
            GPAlterPartition alterPartition = null;
            GPAlterPartition savedAlterPartition = alterPartition;

            var tryAction = false;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                // The first Save marks the fragment start for the retry; the second brackets the
                // AlterPartition attempt.
                c.c.Save();
                savedAlterPartition = alterPartition;
                c.c.Save();
                var fAlterPartition = c.c.CreateFragment();
                var rAlterPartition = AlterPartition(in fAlterPartition);
                if (AnyFail.MλIsFail(rAlterPartition))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    alterPartition = rAlterPartition;
                    // If AlterPartition failed, tryAction stays false and the first loop pass
                    // moves directly to the retry without the prefix.
                    tryAction = true;
                }
            }

            while (true)
            {
                if (tryAction)
                {
                    c.c.Save();
                    var foo = c.c.CreateFragment();
                    var r1 = PartitionAction(in foo);
                    if (!AnyFail.MλIsFail(r1))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateAlterTableAlterPartition(alterPartition, r1);
                    }
                    c.c.Rollback();
                }
                // The second failed action attempt ends the search; the code after the loop rolls
                // back and resets to mark.
                if (retried)
                    break;
                retried = true;
                c.c.Restore();
                // Puts the prefix back to its initial null so the retry's node has no prefix.
                alterPartition = savedAlterPartition;
                tryAction = true;
            }
            c.c.Rollback();
            c.c.Reset(mark);
            return null;
		}

		/// <summary>
		/// Matches ALTER PARTITION followed by one or more AlterPartitionChoiceValue items,
		/// collected in order into choiceValues. When no item follows, matchedAny stays false and
		/// the rule returns null after Reset, even though both keywords matched.
		/// </summary>
		protected virtual GPAlterPartition AlterPartition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mark = 0;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ALTER, this, default(RObjectType))) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        var tkAlter = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PARTITION, this, default(RObjectType))) MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                var tkPartition = c.c.Value;

                                var matchedAny = false;
                                IList<GPAlterPartitionChoiceValue> choiceValues = null;
                                // Starts at 0 because choiceValues is still null here.
                                var choiceValuesLength = choiceValues?.Count ?? 0;
                                while (true)
                                {
                                    c.c.Save();
                                    var foo = c.c.CreateFragment();
                                    var r1 = AlterPartitionChoiceValue(in foo);
                                    // The first failing item ends the list; its tokens are rolled
                                    // back and the loop exits.
                                    if (AnyFail.MλIsFail(r1))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    Bindings.AddBinding(ref choiceValues, r1);
                                    matchedAny = true;
                                    choiceValuesLength = choiceValues?.Count ?? 0;
                                }
                                if (matchedAny)
                                {
                                    // The length equals the number of items added, since it is
                                    // updated after each AddBinding.
                                    Bindings.SetLength(choiceValues, choiceValuesLength);
                                    c.c.SyncParent();
                                    return CreateAlterPartition(tkAlter, tkPartition, choiceValues);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
		}

		#endregion
    }
}
