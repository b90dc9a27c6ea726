/*
 * Parses the change-tracking option grammar: an optional = ON/OFF switch, a comma-separated list
 * of options, and the two kinds of list element. Those elements are CHANGE_RETENTION = literal
 * unit and AUTO_CLEANUP = ON/OFF. ChangeTrackingOption tries the switch form first, through
 * ChangeTrackingOnOff, whose trailing list is optional, and falls back to a bare option list.
 * ChangeTrackingOptionList passes each element to ChangeTrackingOptionListElement through the base
 * Seq helper. Elements are tried as ChangeRetention first and AutoCleanup second, and
 * ChangeRetention relies on RetentionPeriodKeyword for its unit. Every method gets its own cursor
 * from the fragment it receives and saves it around each sub-parse. It resets to its recorded
 * start index whenever it returns null.
 */
namespace Miberia.Transact.Parser;

using System.Collections.Generic;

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
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

public partial class TSqlParser
{
    /// <summary>
    /// Matches CHANGE_RETENTION, an equals token, a literal expression and a retention unit, in
    /// that order. For CHANGE_RETENTION = 2 DAYS, the literal is 2 and RetentionPeriodKeyword
    /// yields the DAYS unit. All four parts then go to CreateChangeRetention.
    /// </summary>
    protected virtual TSqlChangeRetention ChangeRetention(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        Token changeRetention = null;
        Token equalsToken = null;
        SqlExpr expression = null;
        SqlLiteralExpr literal = null;
        TSqlRetentionPeriodKeyword periodResult = null;
        TSqlRetentionPeriodKeyword period = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._CHANGE_RETENTION, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    changeRetention = cursor.c.Value;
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
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            // The expression gets its own save point, so a failed
                            // LiteralExpression is rolled back before the rule gives up.
                            expression = LiteralExpression(ref fragment);
                            if (AnyTypeFail.MλIsFail(expression))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // LiteralExpression returns a SqlExpr, and only a SqlLiteralExpr
                                // is accepted here. Any other expression type falls through to the
                                // reset and a null result, even though the expression parse itself
                                // was committed.
                                if (expression is Miberia.AnsiSql.AST.SqlLiteralExpr literalExpression)
                                {
                                    literal = literalExpression;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    // The unit parse gets its own save point. A missing or unknown
                                    // unit rolls back only what RetentionPeriodKeyword consumed,
                                    // and then the whole rule fails.
                                    periodResult = RetentionPeriodKeyword(in fragment);
                                    if (AnyTypeFail.MλIsFail(periodResult))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        period = periodResult;
                                        cursor.c.SyncParent();
                                        return CreateChangeRetention(changeRetention, equalsToken, literal, period);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached when any token or sub-parse in the sequence fails. The cursor returns to the
        // index recorded on entry.
        cursor.c.Reset(firstConsumed);
        return null;
    }
    /// <summary>
    /// Ordered choice between the two element kinds. ChangeRetention is tried first, and
    /// AutoCleanup only after the cursor is reset to the same start index. A successful branch
    /// returns its node as the shared element interface, and if both branches fail the result is
    /// null.
    /// </summary>
    protected virtual ITSqlChangeTrackingOptionList ChangeTrackingOptionListElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        TSqlChangeRetention retentionResult = null;
        TSqlChangeRetention retention = null;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            retentionResult = ChangeRetention(in fragment);
            if (AnyTypeFail.MλIsFail(retentionResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                retention = retentionResult;
                cursor.c.SyncParent();
                return retention;
            }
        }
        // Resetting before the second allocation makes AutoCleanup start at the same token
        // ChangeRetention rejected.
        cursor.c.Reset(firstConsumed);

        TSqlAutoCleanup cleanupResult = null;
        TSqlAutoCleanup cleanup = null;

        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            cleanupResult = AutoCleanup(in fragment);
            if (AnyTypeFail.MλIsFail(cleanupResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cleanup = cleanupResult;
                cursor.c.SyncParent();
                return cleanup;
            }
        }
        cursor.c.Reset(firstConsumed);
        return null;
    }
    /// <summary>
    /// Builds the list node from the options and separators that the base Seq helper fills through
    /// its ref arguments. The comma token is passed as the separator, with the bounds 1 and
    /// int.MaxValue. Success is taken to be whatever NullableFail.MλIsFail does not report as a
    /// failure.
    /// </summary>
    protected virtual TSqlChangeTrackingOptionList ChangeTrackingOptionList(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        IList<ITSqlChangeTrackingOptionList> options = null;
        IList<Token> separators = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // The lambda is static and gets the parser as p, so it captures nothing. It calls back
            // into ChangeTrackingOptionListElement on each element fragment.
            if (!NullableFail.MλIsFail<bool>(base.Seq<ITSqlChangeTrackingOptionList, TSqlParser>(this, ref fragment, new SequenceElementParser<ITSqlChangeTrackingOptionList, TSqlParser>(static (p, s2) =>
            {
                return p.ChangeTrackingOptionListElement(in s2);
            }), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref separators, false, 1, int.MaxValue)))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateChangeTrackingOptionList(options, separators);
            }
            // When Seq reports failure, the save point is rolled back before the reset, so no
            // partly read list stays consumed.
            cursor.c.Rollback();
        }
        cursor.c.Reset(firstConsumed);
        return null;
    }
    /// <summary>
    /// Parses = ON|OFF with an optional parenthesised-free option list after it. Like the other
    /// parsers it returns null when the cursor cannot be allocated.
    /// </summary>
    protected virtual TSqlChangeTrackingOnOff ChangeTrackingOnOff(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        Token equalsToken = null;
        SqlOnOffKeyword onOffResult = null;
        SqlOnOffKeyword onOff = null;
        TSqlChangeTrackingOptionList optionsResult = null;
        TSqlChangeTrackingOptionList options = null;
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            // Each early exit in this method resets and returns on the spot, instead of falling
            // through to a shared reset.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(firstConsumed);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(firstConsumed);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            equalsToken = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            onOffResult = OnOffKeyword(ref fragment);
            // A missing or unrecognized ON/OFF keyword undoes the sub-parse and fails the whole
            // rule. The switch value is required even though the list after it is not.
            if (AnyTypeFail.MλIsFail(onOffResult))
            {
                cursor.c.Rollback();
                cursor.c.Reset(firstConsumed);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            onOff = onOffResult;
            // The option list is optional. If ChangeTrackingOptionList fails, the cursor is rolled
            // back and restored, options stays null, and the method still succeeds. For = OFF
            // followed by nothing that parses as an option list, CreateChangeTrackingOnOff
            // receives null options.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            optionsResult = ChangeTrackingOptionList(in fragment);
            if (AnyTypeFail.MλIsFail(optionsResult))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                options = optionsResult;
            }
        }
        else
        {
            cursor.c.Reset(firstConsumed);
            return null;
        }
        // Reached only after the equals token and the ON/OFF keyword both matched, whether or not
        // the option list did.
        cursor.c.SyncParent();
        return CreateChangeTrackingOnOff(equalsToken, onOff, options);
    }

    /// <summary>
    /// Tries the = ON/OFF form first and a bare option list second, resetting to the same start
    /// index between the two. The first success is returned as the shared option interface, and
    /// null means neither form matched.
    /// </summary>
    protected virtual ITSqlChangeTrackingOption ChangeTrackingOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int firstConsumed = 0;
        TSqlChangeTrackingOnOff onOffResult = null;
        TSqlChangeTrackingOnOff onOff = null;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            onOffResult = ChangeTrackingOnOff(in fragment);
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
        cursor.c.Reset(firstConsumed);

        TSqlChangeTrackingOptionList optionsResult = null;
        TSqlChangeTrackingOptionList options = null;

        // The fallback allocates again from the original fragment s, so the bare list is read from
        // the same starting token the switch form rejected.
        if (s.MλAlloc(ref cursor))
        {
            firstConsumed = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            optionsResult = ChangeTrackingOptionList(in fragment);
            if (AnyTypeFail.MλIsFail(optionsResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                options = optionsResult;
                cursor.c.SyncParent();
                return options;
            }
        }
        cursor.c.Reset(firstConsumed);
        return null;
    }
}
