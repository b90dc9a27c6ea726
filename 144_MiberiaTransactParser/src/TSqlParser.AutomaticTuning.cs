/*
 * Parses the AUTOMATIC_TUNING ( FORCE_LAST_GOOD_PLAN = setting ) clause, where the setting may be
 * ON, OFF or DEFAULT. AutomaticTuning walks the fixed tokens one MoveNext at a time and hands the
 * setting to DefaultOnOffKeyword through a child fragment. DefaultOnOffKeyword is an ordered
 * choice. It first tries OnOffKeyword, and only if that fails does it allocate a new cursor from
 * the same input fragment and test for the DEFAULT token. Both methods save before a sub-parse,
 * roll back on failure, sync and commit on success, and reset to the recorded start index before
 * returning a failure value.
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
    /// Requires six parts in order: AUTOMATIC_TUNING, left parenthesis, FORCE_LAST_GOOD_PLAN,
    /// equals, a setting and right parenthesis. A miss at any depth ends at the final reset with a
    /// null result.
    /// </summary>
    protected virtual TSqlAutomaticTuning AutomaticTuning(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        Token automaticTuning = null;
        Token leftParen = null;
        Token forceLastGoodPlan = null;
        Token equalsToken = null;
        Choice<SqlKeyword, SqlOnOffKeyword> settingResult = default;
        Choice<SqlKeyword, SqlOnOffKeyword> setting = default;
        Token rightParen = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AUTOMATIC_TUNING, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    automaticTuning = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            leftParen = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FORCE_LAST_GOOD_PLAN, this, default))
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    forceLastGoodPlan = cursor.c.Value;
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
                                            // The save point set here is what Rollback returns to
                                            // if DefaultOnOffKeyword fails on the tokens after the
                                            // equals sign.
                                            cursor.c.Save();
                                            Fragment<Token> fragment = cursor.c.CreateFragment();
                                            settingResult = DefaultOnOffKeyword(in fragment);
                                            // A failed setting parse rolls back to the position
                                            // saved just before it, then falls through to the
                                            // final reset. Nothing after the equals sign is kept.
                                            if (AnyTypeFail.MλIsFail(settingResult))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                setting = settingResult;
                                                // Besides passing the fail test, the setting must
                                                // carry a non-null Value before the closing
                                                // parenthesis is read. Only then does MoveNext fetch
                                                // the token that must be the right parenthesis.
                                                if (setting.Value is not null && cursor.c.MoveNext())
                                                {
                                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
                                                    {
                                                        this.MλFailed(cursor.c.Value);
                                                    }
                                                    else
                                                    {
                                                        this.MλMatched(cursor.c.Value);
                                                        rightParen = cursor.c.Value;
                                                        cursor.c.SyncParent();
                                                        // All six matched parts, including the setting in
                                                        // whichever alternative matched, are handed to
                                                        // CreateAutomaticTuning.
                                                        return CreateAutomaticTuning(automaticTuning, leftParen, forceLastGoodPlan, equalsToken, setting, rightParen);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(firstConsumed);
        return null;
    }
    /// <summary>
    /// Returns the ON/OFF node when OnOffKeyword succeeds. Otherwise it returns a DEFAULT keyword
    /// node from ToDefaultKeyword, and failing both, the default Choice value. For the input
    /// DEFAULT, the first alternative fails and is rolled back, the cursor is reset, and the second
    /// alternative reads the DEFAULT token.
    /// </summary>
    Choice<SqlKeyword, SqlOnOffKeyword> DefaultOnOffKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        SqlOnOffKeyword onOffResult = null;
        SqlOnOffKeyword onOff = null;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            // The save point lets a failed OnOffKeyword attempt be rolled back before the DEFAULT
            // alternative is tried.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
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
                return onOff;
            }
        }
        // Resetting to the first alternative's start index means the DEFAULT test begins at the
        // same token that OnOffKeyword saw.
        cursor.c.Reset(firstConsumed);

        Token defaultToken = null;
        // The second alternative allocates again from the original fragment s, not from the cursor
        // state the first attempt left behind.
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    defaultToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return ToDefaultKeyword(defaultToken);
                }
            }
        }
        cursor.c.Reset(firstConsumed);
        // Neither alternative matched, so the default Choice value is returned after the reset.
        return default;
    }
}
