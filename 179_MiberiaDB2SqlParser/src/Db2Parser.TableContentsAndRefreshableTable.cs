/*
 * Recursive-descent DB2 rules for table contents sources, LIKE clauses, staging and refreshable
 * tables, DATA INITIALLY DEFERRED, REFRESH DEFERRED or IMMEDIATE, and exception handlers. Each
 * rule allocates a cursor over its token fragment, records the root index, matches keywords
 * directly and sub-rules through fragments cut from the cursor. On success it calls SyncParent and
 * a Create factory; on failure it resets the cursor to the root index and returns default, or
 * defers to the SqlParser base rule. Every sub-rule attempt is bracketed by Save, then Rollback on
 * failure or Sync and Commit on success. TableContentsSource tries its alternatives in a fixed
 * order and reaches LikeClause through the override here.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Parser;

public partial class Db2Parser : SqlParser
{
    /// <summary>
    /// Matches LIKE, a Name and any number of LikeClauseOption items, and builds the clause from
    /// the LIKE token, the name and the option list. Any failure before the options, including LIKE
    /// with no valid name after it, resets to the root index and hands the whole fragment to
    /// base.LikeClause, so the SqlParser grammar still gets its own attempt.
    /// </summary>
    protected override SqlTableLikeClause? LikeClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
       
        //>>+> [Xor]
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;

            {
                int l = default(int);
                Zenletia.Parsers.Coco.Token? p = default(Zenletia.Parsers.Coco.Token);
                SqlName? r = default(SqlName);
                SqlName? t = default(SqlName);
                SqlTableLikeClauseOption? w = default(SqlTableLikeClauseOption);
                // Stays null when no option follows the name, and that null is what
                // CreateLikeClause receives.
                IList<SqlTableLikeClauseOption>? @as = default(IList<SqlTableLikeClauseOption>);
                int by = 0;

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;

                    if (c.MoveNext())
                    {
                        if (c.Value is {} MλVar1 && MλVar1.MλMatch(Tokens._LIKE, this))
                        {
                            MλMatched(c.Value);
                            p = (c.Value);
                            c.Save();

                            r = (Name(c.CreateFragment()));
                            if (r.MλFailure())
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();
                                t = r;
                                by = (@as is null ? 0 : @as.Count);
                                // Options repeat until one fails to parse; the failed attempt is
                                // rolled back so the cursor stays after the last accepted option,
                                // and zero options still counts as success.
                                while (true)
                                {
                                    c.Save();

                                    w = (LikeClauseOption(c.CreateFragment()));
                                    if (w.MλFailure())
                                    {
                                        c.Rollback();

                                        break;
                                    }

                                    c.Sync();
                                    c.Commit();
                                    MatcherOps.AddBinding(ref @as, w);
                                    by = (@as is null ? 0 : @as.Count);
                                }

                                // by is recomputed after each AddBinding, so the length set here
                                // equals the number of options committed in the loop.
                                MatcherOps.SetLength(@as, by);
                                goto EBLOCK0;
                            }
                        }
                        else
                            MλFailed(c.Value);
                    }

                }

                // Reached when the cursor cannot be allocated, the input ends before LIKE, the
                // token is not LIKE, or the name fails.
                c.Reset(l);
                goto LB0009;

            EBLOCK0: c.SyncParent();
                return CreateLikeClause(p!, t!, @as!);
            }

        LB0009:
            return base.LikeClause(s); ;
        }

        //<<-< [Xor]

    }

    /// <summary>
    /// Ordered choice among staging definition, OF type name, LIKE clause and subquery definition,
    /// with base.TableContentsSource as the last resort. Each alternative starts from a fresh
    /// MλAlloc on the same fragment; a failed one is rolled back and reset to its root index before
    /// the next runs. The first success is returned, so input that two rules both accept is read by
    /// the earlier one.
    /// </summary>
    protected override ISqlTableContentsSource? TableContentsSource(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {

        //>>+> [Xor]
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Cursor and root index are shared by all four alternatives; each reassigns them after
            // its own allocation.
            int l = default(int);

            {
                Db2StagingTableDefinition? p = default(Db2StagingTableDefinition);
                Db2StagingTableDefinition? r = default(Db2StagingTableDefinition);

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;
                    c.Save();

                    p = (StagingTableDefinition(c.CreateFragment()));
                    if (p.MλFailure())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        r = p;
                        goto EBLOCK0;
                    }

                }

                c.Reset(l);
                goto LB0005;

            EBLOCK0: c.SyncParent();
                return r;
            }

        LB0005: ;
            {

                Db2OfTypeName? w = default(Db2OfTypeName);
                Db2OfTypeName? @as = default(Db2OfTypeName);

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;
                    c.Save();

                    w = (OfTypeName(c.CreateFragment()));
                    if (w.MλFailure())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        @as = w;
                        goto EBLOCK1;
                    }

                }

                c.Reset(l);
                goto LB0006;

            EBLOCK1: c.SyncParent();
                return @as;
            }

        LB0006: ;
            {

                SqlTableLikeClause? by = default(SqlTableLikeClause);
                SqlTableLikeClause? cd = default(SqlTableLikeClause);

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;
                    // The LikeClause called next is this class's override, so a clause that fails
                    // the DB2 form has already been tried by base.LikeClause before this
                    // alternative gives up.
                    c.Save();

                    by = (LikeClause(c.CreateFragment()));
                    if (by.MλFailure())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        cd = by;
                        goto EBLOCK2;
                    }

                }

                c.Reset(l);
                goto LB0007;

            EBLOCK2: c.SyncParent();
                return cd;
            }

        LB0007: ;
            {

                Db2SubqueryTableDefinition? ch = default(Db2SubqueryTableDefinition);
                Db2SubqueryTableDefinition? @do = default(Db2SubqueryTableDefinition);

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;
                    c.Save();

                    ch = (SubqueryTableDefinition(c.CreateFragment()));
                    if (ch.MλFailure())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        @do = ch;
                        goto EBLOCK3;
                    }

                }

                c.Reset(l);
                goto LB0008;

            EBLOCK3: c.SyncParent();
                return @do;
            }

        // Only reached after all four DB2 alternatives fail.
        LB0008:
            return base.TableContentsSource(s); ;
        }

        //<<-< [Xor]

    }

    /// <summary>
    /// Matches an optional column name list, then FOR, a Name, PROPAGATE and IMMEDIATE, and passes
    /// t (the list or null), the FOR token, the name and the two keyword tokens to
    /// CreateStagingTableDefinition. It first tries with a column list; if the list or anything
    /// after it fails, it returns to the outer save point and retries once with t back at null.
    /// Example: for "(A, B) FOR T PROPAGATE IMMEDIATE" the first pass succeeds with t holding the
    /// list; when no list parses, the second pass reads FOR from the start.
    /// </summary>
    protected virtual Db2StagingTableDefinition? StagingTableDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;

        // Bit 0 of l marks that the pass without a column list has begun, so LB0040 restarts at
        // most once.
        uint l = default(uint);
        int p = default(int);
        SqlColumnNameList? r = default(SqlColumnNameList);
        SqlColumnNameList? t = default(SqlColumnNameList);
        Zenletia.Parsers.Coco.Token? w = default(Zenletia.Parsers.Coco.Token);
        SqlName? @as = default(SqlName);
        SqlName? by = default(SqlName);
        Zenletia.Parsers.Coco.Token? cd = default(Zenletia.Parsers.Coco.Token);
        Zenletia.Parsers.Coco.Token? ch = default(Zenletia.Parsers.Coco.Token);
        // @do keeps the value t has before any list is parsed, null here, and t is reset to it for
        // the retry.
        SqlColumnNameList? @do = t;

        if (!s.MλAlloc(ref c)) goto LB0040;
        p = c.RootIndex;
        // Outer save point: Restore at LB0040 returns the cursor here, in front of the column
        // list, for the second pass.
        c.Save();

        l &= 4294967294U;
        @do = t;
        // Inner save point around the ColumnNameList attempt, consumed by Rollback on failure or
        // by Sync and Commit on success.
        c.Save();

        r = ColumnNameList(c.CreateFragment());
        if (r.MλFailure())
        {
            c.Rollback();
            goto LB0040;
        }

        c.Sync();
        c.Commit();
        t = r;

    // Both passes enter here: the first after a parsed column list, the second straight after
    // Restore with no list.
    LB0020: if (c.MoveNext())
        {
            if (c.Value is {} MλVar7 && MλVar7.MλMatch(Tokens._FOR, this))
            {
                MλMatched(c.Value);
                w = (c.Value);
                c.Save();

                @as = (Name(c.CreateFragment()));
                if (@as.MλFailure())
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    by = @as;
                    // A mismatch or end of input on PROPAGATE or IMMEDIATE falls through to LB0040
                    // instead of returning.
                    if (c.MoveNext())
                    {
                        if (c.Value is {} MλVar8 && MλVar8.MλMatch(Tokens._PROPAGATE, this))
                        {
                            MλMatched(c.Value);
                            cd = (c.Value);
                            if (c.MoveNext())
                            {
                                if (c.Value is {} MλVar9 && MλVar9.MλMatch(Tokens._IMMEDIATE, this))
                                {
                                    MλMatched(c.Value);
                                    ch = (c.Value);
                                    goto EBLOCK20;
                                }
                                else
                                    MλFailed(c.Value);
                            }
                        }
                        else
                            MλFailed(c.Value);
                    }

                }
            }
            else
                MλFailed(c.Value);
        }

    // Shared failure point for both passes: the first failure sets the bit and retries without the
    // list; the second drops the outer save, resets to the root index and returns default.
    LB0040: if ((l & 1U) == 0U)
        {
            l |= 1U;
            c.Restore();
            t = @do;
            goto LB0020;
        }


        c.Rollback();
        c.Reset(p);
        goto LB0050;

    EBLOCK20: c.SyncParent();
        return CreateStagingTableDefinition(t, w!, by!, cd!, ch!);

    LB0050:
        return default(Db2StagingTableDefinition);
    }

    /// <summary>
    /// Matches one or more RefreshableTableOption items and builds the table from their list. Bit 0
    /// of l is set on each committed option, so after the loop it tells whether at least one
    /// matched; with none the cursor is reset and default returned.
    /// </summary>
    protected virtual Db2RefreshableTable? RefreshableTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;

        uint l = default(uint);
        int p = default(int);
        Db2RefreshableTableOption? r = default(Db2RefreshableTableOption);
        IList<Db2RefreshableTableOption>? t = default(IList<Db2RefreshableTableOption>);
        int w = 0;

        if (!s.MλAlloc(ref c)) goto LB0051;
        p = c.RootIndex;
        l &= 4294967294U;
        w = (t is null ? 0 : t.Count);
    LB0035: while (true)
        {
            // A failing option is rolled back and ends the loop, leaving the cursor after the last
            // accepted option.
            c.Save();

            r = (RefreshableTableOption(c.CreateFragment()));
            if (r.MλFailure())
            {
                c.Rollback();
                break;
            }

            c.Sync();
            c.Commit();
            MatcherOps.AddBinding(ref t, r);
            l |= 1U;
            w = (t is null ? 0 : t.Count);
        }


        if ((l & 1U) == 0U)
        {
            goto LB0051;
        }

        // w follows the list count after every AddBinding, so this keeps exactly the committed
        // options.
        MatcherOps.SetLength(t, w);
        goto EBLOCK35;

    LB0051: c.Reset(p);
        goto LB0060;

    EBLOCK35: c.SyncParent();
        return CreateRefreshableTable(t!);

    LB0060:
        return default(Db2RefreshableTable);
    }

    /// <summary>
    /// Matches DATA, INITIALLY and DEFERRED in that order and passes their three tokens to
    /// CreateDataInitiallyDeferred. A wrong token is reported through MλFailed while running out of
    /// tokens is not; both cases reset to the root index and return default.
    /// </summary>
    protected virtual Db2DataInitiallyDeferred? DataInitiallyDeferred(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;

        {
            int l = default(int);
            Zenletia.Parsers.Coco.Token? p = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token? r = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token? t = default(Zenletia.Parsers.Coco.Token);

            if (s.MλAlloc(ref c))
            {
                l = c.RootIndex;
                if (c.MoveNext())
                {
                    if (c.Value is {} MλVar12 && MλVar12.MλMatch(Tokens._DATA, this))
                    {
                        MλMatched(c.Value);
                        p = (c.Value);
                        if (c.MoveNext())
                        {
                            if (c.Value is {} MλVar13 && MλVar13.MλMatch(Tokens._INITIALLY, this))
                            {
                                MλMatched(c.Value);
                                r = (c.Value);
                                if (c.MoveNext())
                                {
                                    if (c.Value is {} MλVar14 && MλVar14.MλMatch(Tokens._DEFERRED, this))
                                    {
                                        MλMatched(c.Value);
                                        t = (c.Value);
                                        goto EBLOCK0;
                                    }
                                    else
                                        MλFailed(c.Value);
                                }
                            }
                            else
                                MλFailed(c.Value);
                        }
                    }
                    else
                        MλFailed(c.Value);
                }

            }

            c.Reset(l);
            goto LB0004;

        EBLOCK0: c.SyncParent();
            return CreateDataInitiallyDeferred(p!, r!, t!);
        }

    LB0004:
        return default(Db2DataInitiallyDeferred);
    }

    /// <summary>
    /// Two alternatives in order: WHEN, a comma-separated condition list, THEN and zero or more
    /// language statements; otherwise a bare condition list followed by exactly one
    /// RoutineBodyStat. The second form passes default tokens for WHEN and THEN and wraps its
    /// single statement in a list, so both give CreateExceptionHandler the same shape. If neither
    /// matches it returns default and, unlike LikeClause, does not call the base rule.
    /// </summary>
    protected override SqlExceptionHandler? ExceptionHandler(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {

        //>>+> [Xor]
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int l = default(int);
            // Fragment variable reused for every sub-rule and Seq call in both alternatives.
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> @do;

            {
                Zenletia.Parsers.Coco.Token? r = default(Zenletia.Parsers.Coco.Token);
                IList<SqlExceptionCondition>? t = default(IList<SqlExceptionCondition>);
                IList<Zenletia.Parsers.Coco.Token>? w = default(IList<Zenletia.Parsers.Coco.Token>);
                Zenletia.Parsers.Coco.Token? @as = default(Zenletia.Parsers.Coco.Token);
                ISqlStatement? by = default(ISqlStatement);
                IList<ISqlStatement>? cd = default(IList<ISqlStatement>);
                int ch = 0;

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;

                    if (c.MoveNext())
                    {
                        if (c.Value is {} MλVar15 && MλVar15.MλMatch(Tokens._WHEN, this))
                        {
                            MλMatched(c.Value);
                            r = (c.Value);
                            c.Save();

                            @do = c.CreateFragment();
                            // Seq parses ExceptionCondition items separated by COMMA into t and
                            // the token list w, with 1 and int.MaxValue passed as the count
                            // bounds. On failure LB0021 rolls back the Save above, then the cursor
                            // is reset for the second alternative.
                            if (base.Seq(this, @do, (Db2Parser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ExceptionCondition(s2), Tokens._COMMA, ref t, ref w, false, 1, int.MaxValue).MλFailure())
                            {
                                goto LB0021;
                            }

                            c.Sync();
                            c.Commit();

                            if (c.MoveNext())
                            {
                                if (c.Value is {} MλVar16 && MλVar16.MλMatch(Tokens._THEN, this))
                                {
                                    MλMatched(c.Value);
                                    @as = (c.Value);
                                    ch = (cd is null ? 0 : cd.Count);
                                    // Statements are parsed with SemicolonFollow and collected
                                    // until one fails; THEN with no statements still succeeds, and
                                    // cd stays null in that case.
                                    while (true)
                                    {
                                        c.Save();

                                        @do = c.CreateFragment();
                                        by = LanguageStatement(@do, SemicolonFollow);
                                        if (by.MλFailure())
                                        {
                                            c.Rollback();

                                            break;
                                        }

                                        c.Sync();
                                        c.Commit();
                                        MatcherOps.AddBinding(ref cd, by);
                                        ch = (cd is null ? 0 : cd.Count);
                                    }

                                    MatcherOps.SetLength(cd, ch);
                                    goto EBLOCK23;
                                }
                                else
                                    MλFailed(c.Value);
                            }

                            // Reached when input ends after the conditions or the next token is
                            // not THEN; the cursor is reset to its root index before the second
                            // alternative.
                            goto LB0020;

                        LB0021: c.Rollback();
                            goto LB0020;

                        EBLOCK23: c.SyncParent();
                            return CreateExceptionHandler(r!, t!, w!, @as!, cd!);
                        }
                        else
                            MλFailed(c.Value);
                    }

                }

            LB0020: c.Reset(l);
                goto LB0024;
            }

        LB0024: ;
            {

                IList<SqlExceptionCondition>? dl = default(IList<SqlExceptionCondition>);
                IList<Zenletia.Parsers.Coco.Token>? el = default(IList<Zenletia.Parsers.Coco.Token>);
                ISqlStatement? fl = default(ISqlStatement);
                IList<ISqlStatement>? gl = default(IList<ISqlStatement>);

                if (s.MλAlloc(ref c))
                {
                    l = c.RootIndex;
                    c.Save();

                    @do = c.CreateFragment();
                    // Same condition list as the first alternative, but read from the fragment's
                    // first token with no WHEN keyword.
                    if (base.Seq(this, @do, (Db2Parser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ExceptionCondition(s2), Tokens._COMMA, ref dl, ref el, false, 1, int.MaxValue).MλFailure())
                    {
                        goto LB0025;
                    }

                    c.Sync();
                    c.Commit();
                    c.Save();

                    @do = c.CreateFragment();
                    // Exactly one statement is taken here; gl is assigned only by the AddBinding
                    // on success.
                    fl = RoutineBodyStat(@do);
                    if (fl.MλFailure())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        MatcherOps.AddBinding(ref gl, fl);
                        goto EBLOCK25;
                    }

                }

            // Reached when allocation fails or the statement does not parse; LB0025 handles a
            // failed condition list by rolling back first.
            LB0023: c.Reset(l);
                goto LB0026;

            LB0025: c.Rollback();
                goto LB0023;

            EBLOCK25: c.SyncParent();
                return CreateExceptionHandler(default(Zenletia.Parsers.Coco.Token), dl!, el!, default(Zenletia.Parsers.Coco.Token), gl!);
            }

        LB0026:
            return default(SqlExceptionHandler);
        }

        //<<-< [Xor]

    }

    /// <summary>
    /// Matches REFRESH followed by DEFERRED or IMMEDIATE and passes both tokens to
    /// CreateRefreshDeferredImmediate. The second token is checked against DEFERRED first and, if
    /// that fails, against IMMEDIATE without advancing the cursor. Example: for "REFRESH
    /// IMMEDIATE", the DEFERRED test reports the IMMEDIATE token through MλFailed, then the
    /// IMMEDIATE test matches that same token and t receives it.
    /// </summary>
    protected virtual Db2RefreshDeferredImmediate? RefreshDeferredImmediate(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;

        uint l = default(uint);
        int p = default(int);
        Zenletia.Parsers.Coco.Token? r = default(Zenletia.Parsers.Coco.Token);
        Zenletia.Parsers.Coco.Token? t = default(Zenletia.Parsers.Coco.Token);

        if (!s.MλAlloc(ref c)) goto LB0062;
        p = c.RootIndex;
        if (!c.MoveNext()) goto LB0060;
        if (c.Value is {} MλVar17 && MλVar17.MλMatch(Tokens._REFRESH, this))
        {
            MλMatched(c.Value);
        }
        else
        {
            MλFailed(c.Value);
            goto LB0060;
        }

        r = (c.Value);
        if (!c.MoveNext()) goto LB0060;
        c.Save();

        // Bit 0 of l records that the IMMEDIATE choice has been tried, so LB0061 tests it only
        // once.
        l &= 4294967294U;
        if (c.Value is {} MλVar18 && MλVar18.MλMatch(Tokens._DEFERRED, this))
        {
            MλMatched(c.Value);
        }
        else
        {
            MλFailed(c.Value);
            goto LB0061;
        }


    // Both choices arrive here with c.Value on the matched keyword, so t holds whichever one was
    // found.
    LB0063: t = (c.Value);
        goto EBLOCK63;

    LB0061: if ((l & 1U) == 0U)
        {
            l |= 1U;
            if (c.Value is {} MλVar19 && MλVar19.MλMatch(Tokens._IMMEDIATE, this))
            {
                MλMatched(c.Value);
                goto LB0063;
            }
            else
                MλFailed(c.Value);
        }


        // Neither keyword matched: drop the save point taken before the choice, then reset to the
        // root index and return default.
        c.Rollback();

    LB0060: c.Reset(p);
        goto LB0064;

    LB0062: c.Restore();
        goto LB0061;

    EBLOCK63: c.SyncParent();
        return CreateRefreshDeferredImmediate(r!, t!);

    LB0064:
        return default(Db2RefreshDeferredImmediate);
    }
}
