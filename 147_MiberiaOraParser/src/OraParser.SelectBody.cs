/*
 * Parses the body of an Oracle-style SELECT from a token fragment into a select body node, trying
 * ordered grammar alternatives with backtracking. SelectBody moves one cursor over the fragment
 * and hands each sub-parser a freshly created child fragment. The sub-parsers cover start options,
 * select list, INTO, FROM, WHERE, grouping, MODEL, WINDOW, FOR UPDATE, ORDER BY, row limiting and
 * LIMIT. Each attempt is bracketed by a Save that ends in Commit on success or Rollback on
 * failure. Parsed clauses go into one shared list, so every retry path first cuts that list back
 * to the count it had before the clause was tried. GroupOrHierarchical adds one HAVING, GROUP BY
 * or hierarchical clause per call, and SelectBody calls it repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;



namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
    {
        /// <summary>
        /// Two alternatives are tried in order on the same fragment s, each in its own block with
        /// its own lists. The first needs FOR UPDATE followed by ORDER BY, and retries with and
        /// without INTO, WHERE, MODEL and WINDOW to reach them. The second has no FOR UPDATE and
        /// treats every clause after FROM as optional, tried once.
        /// </summary>
        protected override SqlSelectBody SelectBody(in Fragment<Token> s)
        {
            // The cursor and mark are shared by both blocks. fmark keeps the root index taken
            // right after allocation, so a failed alternative can be rewound with Reset before the
            // next one starts.
            var fcursor = default(CursorForFragment<Token>);
            int fmark = 0;
            Fragment<Token> fragment;

            {
                // These lists start null and are filled by AddBinding. Every count read below uses
                // "is null ? 0", so a null list and an empty list both count as zero.
                IList<ISqlSelectBodyStartOption> startOptions = null;
                IList<SqlExpr> selectList = null;
                IList<Token> selectTokens = null;
                IList<SqlSelectBodyClause> clauses = null;

                // When s cannot supply a cursor, the method does not fail: it returns a select
                // body built from the lists as they stand, which are all still null here.
                if (!s.MλAlloc(ref fcursor))
                {
                    fcursor.c.Restore();
                    MatcherOps.SetLength(clauses, 0);
                    fcursor.c.SyncParent();
                    return CreateSelectBody(startOptions, selectList, selectTokens, clauses);
                }
                fmark = fcursor.c.RootIndex;

                var startOptionsCount = startOptions is null ? 0 : startOptions.Count;
                // Start options repeat zero or more times. Each one that parses is committed and
                // appended; the first failing attempt is rolled back, so its tokens stay
                // unconsumed, and the loop ends.
                while (true)
                {
                    fcursor.c.Save();
                    fragment = fcursor.c.CreateFragment();
                    var startOption = this.SelectBodyStartOptions(ref fragment);
                    if (AnyFail.MλIsFail(startOption)) { fcursor.c.Rollback(); break; }
                    fcursor.c.Sync(); fcursor.c.Commit();
                    MatcherOps.AddBinding(ref startOptions, startOption);
                    startOptionsCount = startOptions is null ? 0 : startOptions.Count;
                }
                MatcherOps.SetLength(startOptions, startOptionsCount);

                fcursor.c.Save();
                fragment = fcursor.c.CreateFragment();
                // SelectList reports through its return value and two out parameters. The select
                // list counts only when the returned value passes the failure test, Sync has run,
                // and the selectList out value also passes.
                var selected = !NullableFail.MλIsFail(this.SelectList(ref fragment, out selectList, out selectTokens));
                if (selected)
                {
                    fcursor.c.Sync();
                    selected = !AnyFail.MλIsFail(selectList);
                }
                // If the select list failed, the Save before it is still open and is closed by the
                // Rollback at the end of this block, which also rewinds the cursor to fmark.
                if (selected)
                {
                    fcursor.c.Commit();
                    // This Save marks the position before INTO. The second INTO attempt goes back
                    // to it with Restore, and the Rollback closing the INTO loop discards it.
                    fcursor.c.Save();
                    var intoCount = clauses is null ? 0 : clauses.Count;
                    // Attempt 0 parses with INTO, attempt 1 without it. A later required part that
                    // fails inside attempt 0 ends with continue, which lands on attempt 1; if
                    // attempt 1 also fails, control leaves the loop and this alternative is
                    // abandoned. The WHERE, MODEL and WINDOW loops nested inside use the same
                    // two-attempt pattern.
                    for (var intoAttempt = 0; intoAttempt < 2; intoAttempt++)
                    {
                        if (intoAttempt == 0)
                        {
                            fcursor.c.Save();
                            fragment = fcursor.c.CreateFragment();
                            var into = this.Into(ref fragment);
                            if (AnyFail.MλIsFail(into)) { fcursor.c.Rollback(); continue; }
                            fcursor.c.Sync(); fcursor.c.Commit();
                            // An INTO that parses but yields null is not kept. Its tokens were
                            // committed, but attempt 1 restores the cursor to before them and
                            // parses again without INTO.
                            if (into is null) continue;
                            MatcherOps.AddBinding(ref clauses, into);
                        }
                        else
                        {
                            fcursor.c.Restore();
                            // Truncating drops everything attempt 0 appended. Example: attempt 0
                            // added INTO, FROM and WHERE, giving 3 clauses, and then every deeper
                            // retry failed. intoCount is 0, so the list is emptied before FROM is
                            // parsed again.
                            MatcherOps.SetLength(clauses, intoCount);
                        }

                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var from = this.From(ref fragment);
                        // FROM is required; failing it gives up the current INTO attempt.
                        if (AnyFail.MλIsFail(from)) { fcursor.c.Rollback(); continue; }
                        fcursor.c.Sync(); fcursor.c.Commit();
                        MatcherOps.AddBinding(ref clauses, from);

                        fcursor.c.Save();
                        var whereCount = clauses is null ? 0 : clauses.Count;
                        // WHERE is tried first present, then absent. whereCount was read after
                        // FROM, so the FROM clause survives the truncation in the second attempt.
                        for (var whereAttempt = 0; whereAttempt < 2; whereAttempt++)
                        {
                            if (whereAttempt == 0)
                            {
                                fcursor.c.Save();
                                fragment = fcursor.c.CreateFragment();
                                var whereClause = this.WhereClause(ref fragment);
                                if (AnyFail.MλIsFail(whereClause)) { fcursor.c.Rollback(); continue; }
                                fcursor.c.Sync(); fcursor.c.Commit();
                                MatcherOps.AddBinding(ref clauses, whereClause);
                            }
                            else
                            {
                                fcursor.c.Restore();
                                MatcherOps.SetLength(clauses, whereCount);
                            }

                            // Grouping clauses repeat zero or more times in any order. Each call
                            // to GroupOrHierarchical returns the list with one more HAVING, GROUP
                            // BY or hierarchical clause, and that list replaces clauses. For
                            // example, GROUP BY followed by HAVING takes two passes, and the third
                            // pass is rolled back. The loop is greedy: only the WHERE and INTO
                            // retries run it again.
                            while (true)
                            {
                                fcursor.c.Save();
                                fragment = fcursor.c.CreateFragment();
                                // clauses is passed in so that the returned list already holds
                                // every clause parsed so far plus the new one.
                                var groupClauses = this.GroupOrHierarchical(clauses, in fragment);
                                if (AnyFail.MλIsFail(groupClauses)) { fcursor.c.Rollback(); break; }
                                fcursor.c.Sync(); fcursor.c.Commit();
                                clauses = groupClauses;
                            }

                            fcursor.c.Save();
                            var modelCount = clauses is null ? 0 : clauses.Count;
                            // modelCount is read after the grouping loop, so grouping clauses are
                            // kept when the second attempt parses without MODEL.
                            for (var modelAttempt = 0; modelAttempt < 2; modelAttempt++)
                            {
                                if (modelAttempt == 0)
                                {
                                    fcursor.c.Save();
                                    fragment = fcursor.c.CreateFragment();
                                    var model = this.ModelClause(in fragment);
                                    if (AnyFail.MλIsFail(model)) { fcursor.c.Rollback(); continue; }
                                    fcursor.c.Sync(); fcursor.c.Commit();
                                    MatcherOps.AddBinding(ref clauses, model);
                                }
                                else
                                {
                                    fcursor.c.Restore();
                                    MatcherOps.SetLength(clauses, modelCount);
                                }

                                fcursor.c.Save();
                                var windowCount = clauses is null ? 0 : clauses.Count;
                                // WINDOW is the innermost retry level, so its second attempt is
                                // the first fallback taken when FOR UPDATE or ORDER BY fails.
                                for (var windowAttempt = 0; windowAttempt < 2; windowAttempt++)
                                {
                                    if (windowAttempt == 0)
                                    {
                                        fcursor.c.Save();
                                        fragment = fcursor.c.CreateFragment();
                                        var window = this.WindowClause(ref fragment);
                                        if (AnyFail.MλIsFail(window)) { fcursor.c.Rollback(); continue; }
                                        fcursor.c.Sync(); fcursor.c.Commit();
                                        MatcherOps.AddBinding(ref clauses, window);
                                    }
                                    else
                                    {
                                        fcursor.c.Restore();
                                        MatcherOps.SetLength(clauses, windowCount);
                                    }

                                    fcursor.c.Save();
                                    fragment = fcursor.c.CreateFragment();
                                    // In this alternative, FOR UPDATE and then ORDER BY are both
                                    // required, in that order. Failing either falls back to the
                                    // next WINDOW attempt, then MODEL, WHERE and INTO in turn.
                                    // With two attempts at each of the four levels, up to 16
                                    // combinations reach this point before the alternative gives
                                    // up.
                                    var forUpdate = this.ForUpdate(ref fragment);
                                    if (AnyFail.MλIsFail(forUpdate)) { fcursor.c.Rollback(); continue; }
                                    fcursor.c.Sync(); fcursor.c.Commit();
                                    MatcherOps.AddBinding(ref clauses, forUpdate);

                                    fcursor.c.Save();
                                    fragment = fcursor.c.CreateFragment();
                                    var orderBy = this.OrderBy(ref fragment);
                                    if (AnyFail.MλIsFail(orderBy)) { fcursor.c.Rollback(); continue; }
                                    fcursor.c.Sync(); fcursor.c.Commit();
                                    MatcherOps.AddBinding(ref clauses, orderBy);

                                    fcursor.c.Save();
                                    var rowLimitingCount = clauses is null ? 0 : clauses.Count;
                                    fcursor.c.Save();
                                    fragment = fcursor.c.CreateFragment();
                                    // Row limiting is optional and tried once. On failure the
                                    // inner Save is rolled back, Restore returns to the Save taken
                                    // just before it, and the list is cut back to
                                    // rowLimitingCount, so this clause never forces a retry.
                                    var rowLimiting = RowLimitingClause(in fragment);
                                    if (AnyFail.MλIsFail(rowLimiting))
                                    {
                                        fcursor.c.Rollback();
                                        fcursor.c.Restore();
                                        MatcherOps.SetLength(clauses, rowLimitingCount);
                                    }
                                    else
                                    {
                                        fcursor.c.Sync(); fcursor.c.Commit();
                                        MatcherOps.AddBinding(ref clauses, rowLimiting);
                                    }

                                    fcursor.c.Save();
                                    var limitCount = clauses is null ? 0 : clauses.Count;
                                    fcursor.c.Save();
                                    fragment = fcursor.c.CreateFragment();
                                    // LIMIT follows the same optional pattern and is tried after
                                    // row limiting, so both may appear.
                                    var limit = this.LimitClause(ref fragment);
                                    if (AnyFail.MλIsFail(limit))
                                    {
                                        fcursor.c.Rollback();
                                        fcursor.c.Restore();
                                        MatcherOps.SetLength(clauses, limitCount);
                                    }
                                    else
                                    {
                                        fcursor.c.Sync(); fcursor.c.Commit();
                                        MatcherOps.AddBinding(ref clauses, limit);
                                    }

                                    // Reached only once FOR UPDATE and ORDER BY have both parsed.
                                    // The result carries the INTO, WHERE, MODEL and WINDOW choices
                                    // of whichever attempt got here.
                                    fcursor.c.SyncParent();
                                    return CreateSelectBody(startOptions, selectList, selectTokens, clauses);
                                }
                                // Both WINDOW attempts failed; this closes the Save taken before
                                // them so the next MODEL attempt starts from the earlier position.
                                fcursor.c.Rollback();
                            }
                            fcursor.c.Rollback();
                        }
                        fcursor.c.Rollback();
                    }
                }
                // Reached when the select list failed or every INTO attempt ran out. Rolling back
                // and resetting to fmark lets the next alternative start again from the beginning
                // of s.
                fcursor.c.Rollback();
                fcursor.c.Reset(fmark);
            }

            {
                // The second alternative starts every list from null again and reparses the start
                // options and the select list from the beginning of s.
                IList<ISqlSelectBodyStartOption> startOptions = null;
                IList<SqlExpr> selectList = null;
                IList<Token> selectTokens = null;
                IList<SqlSelectBodyClause> clauses = null;

                // Same allocation fallback as in the first alternative: a body built from the null
                // lists is returned instead of a failure.
                if (!s.MλAlloc(ref fcursor))
                {
                    fcursor.c.Restore();
                    MatcherOps.SetLength(clauses, 0);
                    fcursor.c.SyncParent();
                    return CreateSelectBody(startOptions, selectList, selectTokens, clauses);
                }
                fmark = fcursor.c.RootIndex;

                var startOptionsCount = startOptions is null ? 0 : startOptions.Count;
                while (true)
                {
                    fcursor.c.Save();
                    fragment = fcursor.c.CreateFragment();
                    var startOption = this.SelectBodyStartOptions(ref fragment);
                    if (AnyFail.MλIsFail(startOption)) { fcursor.c.Rollback(); break; }
                    fcursor.c.Sync(); fcursor.c.Commit();
                    MatcherOps.AddBinding(ref startOptions, startOption);
                    startOptionsCount = startOptions is null ? 0 : startOptions.Count;
                }
                MatcherOps.SetLength(startOptions, startOptionsCount);

                fcursor.c.Save();
                fragment = fcursor.c.CreateFragment();
                var selected = !NullableFail.MλIsFail(this.SelectList(ref fragment, out selectList, out selectTokens));
                if (selected)
                {
                    fcursor.c.Sync();
                    selected = !AnyFail.MλIsFail(selectList);
                }
                if (selected)
                {
                    fcursor.c.Commit();
                    fcursor.c.Save();
                    var intoCount = clauses is null ? 0 : clauses.Count;
                    // Only INTO keeps the two-attempt retry here, because FROM is the only
                    // required part after it. FROM failing after INTO falls back to parsing FROM
                    // without INTO.
                    for (var intoAttempt = 0; intoAttempt < 2; intoAttempt++)
                    {
                        if (intoAttempt == 0)
                        {
                            fcursor.c.Save();
                            fragment = fcursor.c.CreateFragment();
                            var into = this.Into(ref fragment);
                            if (AnyFail.MλIsFail(into)) { fcursor.c.Rollback(); continue; }
                            fcursor.c.Sync(); fcursor.c.Commit();
                            if (into is null) continue;
                            MatcherOps.AddBinding(ref clauses, into);
                        }
                        else
                        {
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, intoCount);
                        }

                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var from = this.From(ref fragment);
                        if (AnyFail.MλIsFail(from)) { fcursor.c.Rollback(); continue; }
                        fcursor.c.Sync(); fcursor.c.Commit();
                        MatcherOps.AddBinding(ref clauses, from);

                        // WHERE, MODEL, WINDOW, ORDER BY, row limiting and LIMIT are each optional
                        // and tried once in this order. Each uses the same save, try,
                        // truncate-on-failure steps and never triggers a retry, so this path
                        // succeeds whenever FROM does.
                        fcursor.c.Save();
                        var whereCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var whereClause = this.WhereClause(ref fragment);
                        if (AnyFail.MλIsFail(whereClause))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, whereCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, whereClause);
                        }

                        // Grouping clauses are collected greedily here too, after the optional
                        // WHERE and before MODEL.
                        while (true)
                        {
                            fcursor.c.Save();
                            fragment = fcursor.c.CreateFragment();
                            var groupClauses = this.GroupOrHierarchical(clauses, in fragment);
                            if (AnyFail.MλIsFail(groupClauses)) { fcursor.c.Rollback(); break; }
                            fcursor.c.Sync(); fcursor.c.Commit();
                            clauses = groupClauses;
                        }

                        fcursor.c.Save();
                        var modelCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var model = this.ModelClause(in fragment);
                        if (AnyFail.MλIsFail(model))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, modelCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, model);
                        }

                        fcursor.c.Save();
                        var windowCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var window = this.WindowClause(ref fragment);
                        if (AnyFail.MλIsFail(window))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, windowCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, window);
                        }

                        fcursor.c.Save();
                        var orderByCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var orderBy = this.OrderBy(ref fragment);
                        if (AnyFail.MλIsFail(orderBy))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, orderByCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, orderBy);
                        }

                        fcursor.c.Save();
                        var rowLimitingCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var rowLimiting = RowLimitingClause(in fragment);
                        if (AnyFail.MλIsFail(rowLimiting))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, rowLimitingCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, rowLimiting);
                        }

                        fcursor.c.Save();
                        var limitCount = clauses is null ? 0 : clauses.Count;
                        fcursor.c.Save();
                        fragment = fcursor.c.CreateFragment();
                        var limit = this.LimitClause(ref fragment);
                        if (AnyFail.MλIsFail(limit))
                        {
                            fcursor.c.Rollback();
                            fcursor.c.Restore();
                            MatcherOps.SetLength(clauses, limitCount);
                        }
                        else
                        {
                            fcursor.c.Sync(); fcursor.c.Commit();
                            MatcherOps.AddBinding(ref clauses, limit);
                        }

                        // Reached once FROM has parsed on either INTO attempt. Unlike the first
                        // alternative, no FOR UPDATE clause is parsed on this path.
                        fcursor.c.SyncParent();
                        return CreateSelectBody(startOptions, selectList, selectTokens, clauses);
                    }
                }
                // Reached only when the select list fails, or FROM fails both with and without
                // INTO.
                fcursor.c.Rollback();
                fcursor.c.Reset(fmark);
            }
            // Null is returned when neither alternative matched s.
            return null;
        }

        /// <summary>
        /// Tries HAVING, then GROUP BY, then a hierarchical query clause, each from a freshly
        /// allocated cursor on s. The first one that parses is appended to selectBodyClauses, and
        /// that list is returned. SelectBody passes its running clause list and replaces it with
        /// the result.
        /// </summary>
        protected virtual IList<SqlSelectBodyClause> GroupOrHierarchical(IList<SqlSelectBodyClause> selectBodyClauses, in Fragment<Token> s)
        {
            var fcursor = default(CursorForFragment<Token>);
            int fmark = 0;
            Fragment<Token> fragment;

            // If the cursor cannot be allocated, this alternative is skipped and fmark keeps its
            // earlier value for the Reset below.
            if (s.MλAlloc(ref fcursor))
            {
                fmark = fcursor.c.RootIndex;
                fcursor.c.Save();
                fragment = fcursor.c.CreateFragment();
                var having = this.Having(ref fragment);
                // A failed alternative is rolled back; Reset to fmark then rewinds the cursor
                // before the next alternative is tried.
                if (AnyFail.MλIsFail(having)) fcursor.c.Rollback();
                else
                {
                    fcursor.c.Sync();
                    fcursor.c.Commit();
                    MatcherOps.AddBinding(ref selectBodyClauses, having);
                    fcursor.c.SyncParent();
                    return selectBodyClauses;
                }
            }
            // Rewinds before GROUP BY is tried, so each alternative starts from the same position
            // in s.
            fcursor.c.Reset(fmark);

            if (s.MλAlloc(ref fcursor))
            {
                fmark = fcursor.c.RootIndex;
                fcursor.c.Save();
                fragment = fcursor.c.CreateFragment();
                var groupBy = this.GroupBy(ref fragment);
                if (AnyFail.MλIsFail(groupBy)) fcursor.c.Rollback();
                else
                {
                    fcursor.c.Sync();
                    fcursor.c.Commit();
                    MatcherOps.AddBinding(ref selectBodyClauses, groupBy);
                    fcursor.c.SyncParent();
                    return selectBodyClauses;
                }
            }
            fcursor.c.Reset(fmark);

            // The hierarchical query clause is tried last, after HAVING and GROUP BY have both
            // failed.
            if (s.MλAlloc(ref fcursor))
            {
                fmark = fcursor.c.RootIndex;
                fcursor.c.Save();
                fragment = fcursor.c.CreateFragment();
                var hierarchical = this.HierarchicalQueryClause(ref fragment);
                if (AnyFail.MλIsFail(hierarchical)) fcursor.c.Rollback();
                else
                {
                    fcursor.c.Sync();
                    fcursor.c.Commit();
                    MatcherOps.AddBinding(ref selectBodyClauses, hierarchical);
                    fcursor.c.SyncParent();
                    return selectBodyClauses;
                }
            }
            fcursor.c.Reset(fmark);

            // None of the three matched. SelectBody's grouping loop ends on this result and keeps
            // the list it already had.
            return null;
        }
    }
}
