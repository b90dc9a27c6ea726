/*
 * Parses two small clauses: a retention-period unit keyword, and an AUTO_CLEANUP = ON/OFF setting.
 * Each method allocates a cursor over its incoming token fragment and records the root index it
 * started at. It then either builds a node through a To or Create helper, or resets the cursor to
 * that index and returns null. AutoCleanup gives the tokens after the equals sign to OnOffKeyword
 * through a child fragment. It saves the cursor first, so a failed sub-parse can be rolled back
 * and a successful one synced and committed before SyncParent.
 */
namespace Miberia.Transact.Parser;

using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.Parser;


using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class TSqlParser
{
    /// <summary>
    /// Reads one token and accepts it if it matches HOURS, then MINUTES, then DAYS, in that order.
    /// The first match becomes a node through ToRetentionPeriodKeyword. For the input DAYS, the
    /// HOURS and MINUTES tests each report a failure through MλFailed before the DAYS test
    /// succeeds.
    /// </summary>
    protected virtual TSqlRetentionPeriodKeyword RetentionPeriodKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        Token unit = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            // An empty fragment has no token to test, so the cursor goes back to its starting
            // index and the method returns null.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(firstConsumed);
                return null;
            }
            cursor.c.Save();
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._HOURS, this, default))
            {
                this.MλMatched(cursor.c.Value);
                unit = cursor.c.Value;
                cursor.c.SyncParent();
                return ToRetentionPeriodKeyword(unit);
            }
            this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        // No MoveNext comes before this test, so MINUTES is checked against the same token that
        // just failed the HOURS test.
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MINUTES, this, default))
        {
            this.MλMatched(cursor.c.Value);
            unit = cursor.c.Value;
            cursor.c.SyncParent();
            return ToRetentionPeriodKeyword(unit);
        }
        this.MλFailed(cursor.c.Value);
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DAYS, this, default))
        {
            this.MλMatched(cursor.c.Value);
            unit = cursor.c.Value;
            cursor.c.SyncParent();
            return ToRetentionPeriodKeyword(unit);
        }
        this.MλFailed(cursor.c.Value);
        // None of the three units matched, so the save point is rolled back and the cursor is
        // reset to where it started.
        cursor.c.Rollback();
        cursor.c.Reset(firstConsumed);
        return null;
    }
    /// <summary>
    /// Matches the AUTO_CLEANUP token, an equals token and an ON/OFF keyword in strict sequence,
    /// and passes all three to CreateAutoCleanup.
    /// </summary>
    protected virtual TSqlAutoCleanup AutoCleanup(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        Token autoCleanup = null;
        Token equalsToken = null;
        Miberia.AnsiSql.AST.SqlOnOffKeyword onOffResult = null;
        Miberia.AnsiSql.AST.SqlOnOffKeyword onOff = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AUTO_CLEANUP, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    autoCleanup = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            equalsToken = cursor.c.Value;
                            // Saving before the child fragment is made lets Rollback undo whatever
                            // OnOffKeyword consumed if it fails. On success, Sync and Commit keep
                            // that position instead.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            onOffResult = OnOffKeyword(ref fragment);
                            if (AnyTypeFail.MλIsFail(onOffResult))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                onOff = onOffResult;
                                cursor.c.SyncParent();
                                return CreateAutoCleanup(autoCleanup, equalsToken, onOff);
                            }
                        }
                    }
                }
            }
        }
        // Every mismatch in the nested steps ends here and yields null, including a missing token
        // after AUTO_CLEANUP or after the equals sign.
        cursor.c.Reset(firstConsumed);
        return null;
    }
}
