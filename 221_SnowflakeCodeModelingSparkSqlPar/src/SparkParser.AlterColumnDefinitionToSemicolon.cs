/*
 * Parses Spark SQL fragments by recursive descent: ALTER COLUMN definitions and their actions,
 * one-token keyword choices (DESC/DESCRIBE, DROP/SET, TABLES/VIEWS), PIVOT column lists and IN
 * clauses, SELECT EXCEPT clauses, and a statement followed by its semicolon. Every method takes a
 * token fragment, allocates a cursor on it and runs each sub-rule inside a checkpoint: Save before
 * the call, Rollback if the result is a failure, and Sync plus Commit if it succeeds. On success
 * SyncParent passes the consumed position back to the caller's fragment and a Create or To factory
 * builds the node. On failure the cursor is Reset to the fragment's root index and null is
 * returned, which callers detect with MλIsFail.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Snowflake.CodeModeling.Spark.Sql.AST;
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
public partial class SparkParser : SqlParser
{

#region Syntax Analysis

/// <summary>
/// Parses a change keyword, an optional COLUMN keyword, a column name and an action. The loop runs
/// at most twice: first with COLUMN consumed if it was matched, then again from the token right
/// after the change keyword with columnKeyword cleared. For tokens "COLUMN c1 …", if name plus
/// action fail after COLUMN is consumed, the second pass starts the name parse at the COLUMN token
/// itself.
/// </summary>
protected virtual SparkAlterColumnDefinition AlterColumnDefinition(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    // Set once the no-COLUMN form has been attempted, so the loop stops after that attempt.
    bool withoutColumnTried = false;
    // Gates the name and action parse; it stays false when the token after the change keyword is
    // not COLUMN, so the first loop pass skips straight to the retry without COLUMN.
    bool parseRest = false;
    int rootIndex = 0;
    SparkAlterChangeKeyword changeKeyword = null;
    Token columnKeyword = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> keywordFragment = cursor.c.CreateFragment();
        changeKeyword = AlterChangeKeyword(in keywordFragment);
        // Without a change keyword there is nothing to retry, so the method fails at once and
        // undoes the checkpoint from the Save before it.
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(changeKeyword))
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        // This checkpoint marks the position just after the change keyword; Restore in the loop
        // returns here for the retry without COLUMN.
        cursor.c.Save();
        // No token follows the keyword: the first pass is marked as the only attempt, so the name
        // parse runs once on the empty remainder and the loop then exits.
        if (!cursor.c.MoveNext())
        {
            withoutColumnTried = true;
            parseRest = true;
        }
        else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            columnKeyword = cursor.c.Value;
            parseRest = true;
        }
        else
        {
            // The token is recorded as a failed match, but the cursor is not advanced past it, so
            // it remains the first token of the retry.
            this.MλFailed(cursor.c.Value);
        }
    }
    while (true)
    {
        if (parseRest)
        {
            // Each pass takes its own checkpoint so a failed name or action parse can be undone
            // without losing the position restored for the retry.
            cursor.c.Save();
            Fragment<Token> nameFragment = cursor.c.CreateFragment();
            SqlName name = Name(in nameFragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                Fragment<Token> actionFragment = cursor.c.CreateFragment();
                SqlAlterColumnAction action = AlterColumnAction(in actionFragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(action))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // Success on either pass; columnKeyword is null here whenever the second pass
                    // was the one that matched.
                    return CreateAlterColumnDefinition(changeKeyword, columnKeyword, name, action);
                }
            }
        }
        if (withoutColumnTried)
        {
            break;
        }
        // Goes back to the checkpoint saved after the change keyword, dropping the COLUMN token
        // and anything the failed pass consumed.
        cursor.c.Restore();
        withoutColumnTried = true;
        columnKeyword = null;
        parseRest = true;
    }
    // Both forms failed: the checkpoint is dropped and the cursor returns to the fragment start.
    cursor.c.Rollback();
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Tries the Spark actions in a fixed order, each from the fragment start: comment, position,
/// SET/DROP NOT NULL, identity sync, mask set, mask drop, then tag set/unset. The first one that
/// parses is returned, so moving an alternative earlier changes which node wins when two could
/// match the same tokens. When none match, the inherited ANSI action parser gets the untouched
/// fragment.
/// </summary>
protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkAlterColumnComment comment = AlterColumnComment(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(comment))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return comment;
        }
    }
    // Reset before each new alternative so it starts from the same root position, not wherever the
    // failed attempt left the cursor.
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkPositionIdentifier position = PositionIdentifier(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(position))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return position;
        }
    }
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkSetDropNotNull setDropNotNull = SetDropNotNull(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setDropNotNull))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return setDropNotNull;
        }
    }
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkSyncIdentity syncIdentity = SyncIdentity(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(syncIdentity))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return syncIdentity;
        }
    }
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkMaskSet maskSet = MaskSet(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maskSet))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return maskSet;
        }
    }
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkMaskDrop maskDrop = MaskDrop(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maskDrop))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return maskDrop;
        }
    }
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SparkSetUnsetTags setUnsetTags = SetUnsetTags(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setUnsetTags))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return setUnsetTags;
        }
    }
    cursor.c.Reset(rootIndex);
    // Reached only after every Spark alternative has failed and the cursor has been reset to the
    // root index.
    return base.AlterColumnAction(in s);
}

/// <summary>
/// Wraps a plain comment clause as a Spark column comment action; the result is null when no
/// comment clause parses.
/// </summary>
protected SparkAlterColumnComment AlterColumnComment(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        SqlCommentClause comment = Comment(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(comment))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateAlterColumnComment(comment);
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Reads exactly one token and accepts it as either DESC or DESCRIBE; both checks look at the same
/// token, since the cursor is not moved between them.
/// </summary>
protected virtual SparkDescOrDescribeKeyword DescribeKeyword(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token keyword = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        // An empty fragment fails before any checkpoint is taken, so Reset alone is enough here.
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.Save();
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DESC, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    else
    {
        cursor.c.Restore();
    }
    // DESC did not match, so the same token is tested against DESCRIBE; if that fails too, the
    // Save taken above is rolled back.
    if (keyword == null)
    {
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DESCRIBE, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
    // Only one token was consumed, so no Commit is needed before passing the position up to the
    // caller.
    cursor.c.SyncParent();
    return ToDescribeKeyword(keyword);
}

/// <summary>
/// Accepts one token that is either DROP or SET; DROP is tested first against the token the cursor
/// has just moved to.
/// </summary>
protected virtual SparkSetDropKeyword SetDropKeyword(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token keyword = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.Save();
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    else
    {
        cursor.c.Restore();
    }
    // Falls back to SET on the same token; failure here rolls back the checkpoint and resets to
    // the root index.
    if (keyword == null)
    {
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
    cursor.c.SyncParent();
    return ToSetDropKeyword(keyword);
}

/// <summary>
/// Accepts one token that is either TABLES or VIEWS, with the same one-token, two-test structure as
/// the DESC/DESCRIBE parser.
/// </summary>
protected virtual SparkTablesViewsKeyword TablesViewsKeyword(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token keyword = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.Save();
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLES, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    else
    {
        cursor.c.Restore();
    }
    if (keyword == null)
    {
        // VIEWS is taken from the Tokens class resolved in this namespace, while the other
        // keywords are taken from the AnsiSql Tokens class.
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._VIEWS, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
    cursor.c.SyncParent();
    return ToTablesViewsKeyword(keyword);
}

/// <summary>
/// Tries a single name before a column name list, each from the fragment start; when a name parses,
/// the list form is never attempted.
/// </summary>
protected SparkPivotColumnList PivotColumnList(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SqlName name = Name(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreatePivotColumnName(name);
        }
    }
    // The single-name attempt failed, so the cursor goes back to the root index before the list
    // parse reuses the same fragment.
    cursor.c.Reset(rootIndex);
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        SqlColumnNameList nameList = ColumnNameList(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameList))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreatePivotColumnNameList(nameList);
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Expects IN, a left parenthesis, a comma-separated sequence of expressions that may each carry an
/// AS clause, and a right parenthesis. The expressions and the separating commas come back in two
/// lists filled by reference, and both go into the node together with the three delimiter tokens.
/// </summary>
protected virtual SparkPivotInClause PivotInClause(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    IList<SqlExpr> expressions = null;
    IList<Token> commas = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                Token inKeyword = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token leftParen = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> items = cursor.c.CreateFragment();
                        // Seq parses the items in a child fragment; its failure rolls back the
                        // checkpoint and abandons the whole clause.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExpr, SparkParser>(this, ref items, new SequenceElementParser<SqlExpr, SparkParser>((p, s2) => p.ExpressionWithOptionalAsClause(in s2, false)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 0, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(rootIndex);
                            return null;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // After the items are committed, a missing or wrong closing token makes
                        // the method fall through to the common Reset and return null.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                Token rightParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreatePivotInClause(inKeyword, leftParen, expressions, commas, rightParen);
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Requires the EXCEPT keyword and then an argument list; if either is missing, the cursor returns
/// to the root index and null is returned.
/// </summary>
protected SparkSelectExceptClause SelectExceptClause(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXCEPT, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                Token exceptKeyword = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlArgumentList arguments = ArgumentList(in fragment);
                // A failed argument list rolls back only its own checkpoint; the EXCEPT token is
                // then released by the Reset at the end.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(arguments))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSelectExceptClause(exceptKeyword, arguments);
                }
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

#endregion

#region AST

    /// <summary>
    /// Pairs an already parsed statement with the semicolon that must follow it, and returns a
    /// Spark statement node that holds both. The token is read with EXPECT and SemicolonExpect; if
    /// no semicolon is found, the cursor is reset to the root index and null is returned, leaving
    /// the caller to handle the bare statement.
    /// </summary>
    private SparkStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            Token semicolon = EXPECT(ref cursor.c, SemicolonExpect);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(semicolon))
            {
                // The semicolon is the only token consumed, so the caller's position is synced
                // directly, with no checkpoint to commit.
                cursor.c.SyncParent();
                return CreateLanguageStatement(stat, semicolon);
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion
}
}
