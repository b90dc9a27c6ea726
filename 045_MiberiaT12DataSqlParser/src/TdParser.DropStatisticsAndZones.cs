/*
 * Parses T12 Data statements about statistics and zones: two forms of the DROP STATISTICS tail,
 * ALTER ZONE with its ADD/DROP action, DROP ZONE, and SHOW STATISTICS. Most rules receive the
 * leading keyword token their caller already consumed, plus a token fragment over which they
 * allocate a cursor. They match keywords directly or call sub-rules on child fragments. Every
 * sub-rule call is bracketed the same way: Save before it, Rollback on failure, Sync and Commit on
 * success. A successful rule calls SyncParent and builds its node through a Create method, while
 * every null return is preceded by Reset to the root index.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// T12 Data extension of the ANSI SQL grammar
/// </summary>
public partial class TdParser : SqlParser
{
    #region Parser Rules

    #region Statistics
    /// <summary>
    /// Parses the statistics, an optional ON, then TdTemporaryOptional and CollectExpr, all of
    /// which except ON are required. When the next token is ON, the tail is tried with it first. If
    /// that fails, the tail is tried once more without ON after restoring the cursor. Example: if
    /// the token after the statistics is not ON, MλFailed is reported and matchTail stays false, so
    /// the loop's first pass goes straight to Restore and the ON-less attempt.
    /// </summary>
    protected TdDropStatisticsIndexAtEnd DropStatisticsColumnAfter(Token drop, in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        // Set once the ON-less attempt is underway or no token follows the statistics; after that,
        // a failed tail ends the loop instead of retrying.
        bool onSkipped = false;
        int rootIndex = default;
        TdStatisticsStat statistics = default;
        Token on = default;
        TdTemporary temporary = default;
        TdCollectExpr collect = default;
        // savedOn keeps on's value from before ON is tried, so the retry can clear the ON token
        // again.
        Token savedOn = on;
        Fragment<Token> fragment;
        // Tells the loop whether the temporary/collect tail should be attempted on the current
        // pass.
        bool matchTail = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var statisticsResult = StatisticsStat(in fragment);
            // The statistics part is mandatory, so its failure aborts at once without trying the
            // tail.
            if (MatcherOps.MλIsFail(statisticsResult))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            statistics = statisticsResult;
            // This Save is the point that Restore returns to before the ON-less retry.
            cursor.c.Save();
            // With no token left, ON cannot be present, so the tail is tried once in the
            // already-skipped state and no retry follows.
            if (!cursor.c.MoveNext())
            {
                onSkipped = true;
                matchTail = true;
            }
            else
            {
                savedOn = on;
                // A null current value makes the match expression null, which the != true test
                // counts as a mismatch.
                if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) != true)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    on = cursor.c.Value;
                    matchTail = true;
                }
            }
        }
        // Runs at most two passes: one with ON if it matched, and one without.
        while (true)
        {
            if (matchTail)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var temporaryResult = TdTemporaryOptional(in fragment);
                if (MatcherOps.MλIsFail(temporaryResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    temporary = temporaryResult;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var collectResult = CollectExpr(in fragment);
                    if (MatcherOps.MλIsFail(collectResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        collect = collectResult;
                        // SyncParent is reached only on full success, right before the node is
                        // built.
                        cursor.c.SyncParent();
                        return CreateDropStatisticsIndexAtEnd(drop, statistics, on, temporary, collect);
                    }
                }
            }
            // A failure after ON was already skipped ends the loop, and the rule returns null.
            if (onSkipped)
            {
                break;
            }
            // Returns the cursor to the point after the statistics and drops the ON token before
            // the tail is retried.
            cursor.c.Restore();
            onSkipped = true;
            on = savedOn;
            matchTail = true;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Requires the statistics followed by TdTemporaryOptional, with no ON or collect part. Either
    /// one failing leads to Reset and null, and there is no retry like the one in
    /// DropStatisticsColumnAfter.
    /// </summary>
    protected TdDropStatisticsIndexAtEnd DropStatisticsWithoutCollectExpr(Token drop, in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = default;
        TdStatisticsStat statistics = default;
        TdTemporary temporary = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var statisticsResult = StatisticsStat(in fragment);
            if (MatcherOps.MλIsFail(statisticsResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                statistics = statisticsResult;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var temporaryResult = TdTemporaryOptional(in fragment);
                if (MatcherOps.MλIsFail(temporaryResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    temporary = temporaryResult;
                    cursor.c.SyncParent();
                    return CreateDropStatisticsWithoutCollectExpr(drop, statistics, temporary);
                }
            }
        }
        // Only failure paths reach this point, because success returns early above.
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion
    #region Zone
    /// <summary>
    /// Matches ZONE, a Name, then an optional AlterZoneAction. A missing or mismatched ZONE, or a
    /// failed Name, returns null. A failed action does not fail the rule: the cursor is restored
    /// and the node is built with action at its earlier value.
    /// </summary>
    protected virtual TdAlterZone AlterZone(Token tk, in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = default;
        Token zone = default;
        SqlName name = default;
        TdAlterZoneAction action = default;
        TdAlterZoneAction savedAction = action;
        bool actionMatched = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ZONE, this, default(RObjectType)) != true)
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            zone = cursor.c.Value;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // Name takes the fragment by ref, unlike the in-parameters the other sub-rules take.
            var nameResult = Name(ref fragment);
            if (MatcherOps.MλIsFail(nameResult))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            name = nameResult;
            // This Save, made before the action attempt, is the point Restore returns to when no
            // action is found.
            cursor.c.Save();
            savedAction = action;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var actionResult = AlterZoneAction(in fragment);
            if (MatcherOps.MλIsFail(actionResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                action = actionResult;
                actionMatched = true;
            }
        }
        // When no action matched, the cursor goes back to the point saved after the name, so the
        // name stays the last element consumed.
        if (!actionMatched)
        {
            cursor.c.Restore();
            action = savedAction;
        }
        cursor.c.SyncParent();
        return CreateAlterZone(tk, zone, name, action);
    }

    /// <summary>
    /// Parses ADD or DROP followed by a ZoneRoot and passes the matched keyword token and the root
    /// to CreateAlterZoneAction. The DROP branch runs when ADD does not match, or when ADD matched
    /// but ZoneRoot failed; in that second case it tests cursor.c.Value after the Restore. Each
    /// keyword gets at most one ZoneRoot attempt, and null is returned when neither path completes.
    /// </summary>
    protected virtual TdAlterZoneAction AlterZoneAction(in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = default;
        Token keyword = default;
        TdZoneRoot zoneRoot = default;
        // Ensures the DROP alternative is attempted only once, which ends the loop on the
        // following pass.
        bool dropTried = false;
        bool keywordMatched = false;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Saved before keyword matching, so a failed ADD path can be restored before DROP is
            // checked.
            cursor.c.Save();
            if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType)) != true)
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                keywordMatched = true;
            }
        }
        while (true)
        {
            if (keywordMatched)
            {
                // Records whichever of ADD or DROP matched, since the same loop body serves both
                // keywords.
                keyword = cursor.c.Value;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var zoneRootResult = ZoneRoot(in fragment);
                if (MatcherOps.MλIsFail(zoneRootResult))
                {
                    // Rollback drops the ZoneRoot attempt, and Restore goes back to the keyword
                    // save point before DROP is checked.
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    zoneRoot = zoneRootResult;
                    cursor.c.SyncParent();
                    return CreateAlterZoneAction(keyword, zoneRoot);
                }
            }
            if (dropTried)
            {
                break;
            }
            dropTried = true;
            // A DROP mismatch exits immediately instead of looping again.
            if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType)) == true)
            {
                MλMatched(cursor.c.Value);
                keywordMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
                break;
            }
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Requires ZONE followed by a Name. A missing token, a mismatch or a Name failure leads to
    /// Reset and null; otherwise CreateDropZone receives the leading token, the ZONE token and the
    /// name.
    /// </summary>
    protected virtual TdDropZone DropZone(Token tk, in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = default;
        Token zone = default;
        SqlName name = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ZONE, this, default(RObjectType)) != true)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    zone = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var nameResult = Name(ref fragment);
                    if (MatcherOps.MλIsFail(nameResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameResult;
                        cursor.c.SyncParent();
                        return CreateDropZone(tk, zone, name);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion
    #region ShowStatistics
    /// <summary>
    /// Runs a state machine over an optional InXmlOption, optional SUMMARY, optional CURRENT,
    /// required StatisticsStat, optional ValuesSequence, optional CollectExpr, then a required ON
    /// followed by TdTemporaryOptional. Forward steps advance on success. On failure, control jumps
    /// to the retry state of the nearest earlier optional element, which reruns the rest without
    /// that element or falls back further. Null is returned only after the XML option retry is used
    /// up.
    /// </summary>
    protected TdShowStatistics ShowStatistics(Token show, in Fragment<Token> s)
    {
        // Step values drive the forward parse, and Retry values undo the most recent optional
        // element; RetryXmlOption has no case of its own and is handled by the default branch.
        const int StepXmlOption = 0;
        const int StepSummary = 1;
        const int StepCurrent = 2;
        const int StepStatistics = 3;
        const int StepCollect = 4;
        const int StepOn = 5;
        const int RetryOn = 6;
        const int RetryValues = 7;
        const int RetryCurrent = 8;
        const int RetrySummary = 9;
        const int RetryXmlOption = 10;

        var cursor = new CursorForFragment<Token>();
        // Bit mask of the optional elements being omitted: 16 for the XML option, 8 for SUMMARY, 4
        // for CURRENT, 2 for values, 1 for collect. A Retry state sets its bit to skip that
        // element, or moves to the next earlier Retry state if the bit is already set.
        uint skipped = 0u;
        int rootIndex = default;
        TdInXmlOption xmlOption = default;
        Token summary = default;
        Token current = default;
        TdStatisticsStat statistics = default;
        TdValuesSequence values = default;
        TdCollectExpr collect = default;
        Token on = default;
        TdTemporary temporary = default;
        // Each saved local holds an optional value from before its attempt, so a retry can put
        // that value back.
        TdCollectExpr savedCollect = collect;
        TdValuesSequence savedValues = values;
        Token savedCurrent = current;
        Token savedSummary = summary;
        TdInXmlOption savedXmlOption = xmlOption;
        Fragment<Token> fragment;

        int step = s.MλAlloc(ref cursor) ? StepXmlOption : RetryOn;
        while (true)
        {
            switch (step)
            {
                case StepXmlOption:
                {
                    rootIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    // Bit 16 starts clear for the attempt that includes the XML option; only the
                    // default case sets it.
                    skipped &= ~16u;
                    savedXmlOption = xmlOption;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var xmlOptionResult = InXmlOption(in fragment);
                    if (MatcherOps.MλIsFail(xmlOptionResult))
                    {
                        cursor.c.Rollback();
                        step = RetryXmlOption;
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    xmlOption = xmlOptionResult;
                    step = StepSummary;
                    break;
                }
                case StepSummary:
                {
                    cursor.c.Save();
                    // Running out of tokens counts as SUMMARY being skipped, so its bit is set and
                    // parsing continues to CURRENT with no separate retry for it.
                    if (!cursor.c.MoveNext())
                    {
                        skipped |= 8u;
                    }
                    else
                    {
                        skipped &= ~8u;
                        savedSummary = summary;
                        // A token other than SUMMARY fails this optional element; RetrySummary
                        // then finds bit 8 clear, since it was just cleared, and resumes at
                        // CURRENT with SUMMARY skipped.
                        if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._SUMMARY, this, default(RObjectType)) != true)
                        {
                            MλFailed(cursor.c.Value);
                            step = RetrySummary;
                            break;
                        }
                        MλMatched(cursor.c.Value);
                        summary = cursor.c.Value;
                    }
                    step = StepCurrent;
                    break;
                }
                case StepCurrent:
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        skipped |= 4u;
                    }
                    else
                    {
                        skipped &= ~4u;
                        savedCurrent = current;
                        if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._CURRENT, this, default(RObjectType)) != true)
                        {
                            MλFailed(cursor.c.Value);
                            step = RetryCurrent;
                            break;
                        }
                        MλMatched(cursor.c.Value);
                        current = cursor.c.Value;
                    }
                    step = StepStatistics;
                    break;
                }
                case StepStatistics:
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var statisticsResult = StatisticsStat(in fragment);
                    if (MatcherOps.MλIsFail(statisticsResult))
                    {
                        cursor.c.Rollback();
                        // No optional element sits between CURRENT and the statistics, so a
                        // statistics failure backs up to the CURRENT retry.
                        step = RetryCurrent;
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    statistics = statisticsResult;
                    cursor.c.Save();
                    // Bit 2 is cleared because the values element is about to be attempted.
                    skipped &= ~2u;
                    savedValues = values;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var valuesResult = ValuesSequence(in fragment);
                    if (MatcherOps.MλIsFail(valuesResult))
                    {
                        cursor.c.Rollback();
                        step = RetryValues;
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    values = valuesResult;
                    step = StepCollect;
                    break;
                }
                case StepCollect:
                {
                    cursor.c.Save();
                    // Entering from RetryValues clears bit 1, so collect is attempted again in the
                    // branch without values. Example: ON fails, RetryOn skips collect, ON fails
                    // again, RetryValues skips values, and StepCollect tries collect once more.
                    skipped &= ~1u;
                    savedCollect = collect;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var collectResult = CollectExpr(in fragment);
                    if (MatcherOps.MλIsFail(collectResult))
                    {
                        cursor.c.Rollback();
                        step = RetryOn;
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    collect = collectResult;
                    step = StepOn;
                    break;
                }
                case StepOn:
                {
                    // ON is mandatory, so any shortfall here goes to RetryOn: no token, a
                    // mismatch, or a failed TdTemporaryOptional.
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) != true)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            on = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var temporaryResult = TdTemporaryOptional(in fragment);
                            if (MatcherOps.MλIsFail(temporaryResult))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                temporary = temporaryResult;
                                cursor.c.SyncParent();
                                // This is the method's only success path.
                                return CreatShowStatistics(show, xmlOption, summary, current, statistics, values, collect, on, temporary);
                            }
                        }
                    }
                    step = RetryOn;
                    break;
                }
                case RetryOn:
                {
                    // On the first visit, ON is retried with collect omitted; on the next visit,
                    // control falls back to the values retry.
                    if ((skipped & 1u) == 0u)
                    {
                        skipped |= 1u;
                        cursor.c.Restore();
                        collect = savedCollect;
                        step = StepOn;
                        break;
                    }
                    cursor.c.Rollback();
                    step = RetryValues;
                    break;
                }
                case RetryValues:
                {
                    if ((skipped & 2u) == 0u)
                    {
                        skipped |= 2u;
                        cursor.c.Restore();
                        values = savedValues;
                        step = StepCollect;
                        break;
                    }
                    cursor.c.Rollback();
                    step = RetryCurrent;
                    break;
                }
                case RetryCurrent:
                {
                    // Bit 4 may already be set because no token was available at CURRENT or
                    // because CURRENT was skipped earlier; in that case the chain continues to
                    // SUMMARY.
                    if ((skipped & 4u) == 0u)
                    {
                        cursor.c.Restore();
                        skipped |= 4u;
                        current = savedCurrent;
                        step = StepStatistics;
                        break;
                    }
                    cursor.c.Rollback();
                    step = RetrySummary;
                    break;
                }
                case RetrySummary:
                {
                    if ((skipped & 8u) == 0u)
                    {
                        cursor.c.Restore();
                        skipped |= 8u;
                        summary = savedSummary;
                        step = StepCurrent;
                        break;
                    }
                    cursor.c.Rollback();
                    step = RetryXmlOption;
                    break;
                }
                // The last retry level: once the XML option has been skipped and everything still
                // fails, the rule resets and returns null.
                default:
                {
                    if ((skipped & 16u) == 0u)
                    {
                        skipped |= 16u;
                        cursor.c.Restore();
                        xmlOption = savedXmlOption;
                        step = StepSummary;
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
            }
        }
    }
    #endregion
    #endregion
}
