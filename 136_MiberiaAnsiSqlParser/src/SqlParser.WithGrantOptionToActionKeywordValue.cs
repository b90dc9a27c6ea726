/*
 * Parses the keyword clauses of SQL GRANT and REVOKE: WITH GRANT OPTION, WITH HIERARCHY OPTION,
 * GRANTED BY with its grantor, CASCADE/RESTRICT, ALL [PRIVILEGES], and the privilege action list.
 * Each rule allocates a cursor over the fragment it receives, records the starting index, and
 * matches tokens one at a time with MoveNext and MλMatch, reporting each outcome through MλMatched
 * or MλFailed. A nested rule runs on a child fragment made by CreateFragment between Save and
 * either Commit or Rollback; callers detect its failure with MλIsFail. On success a rule calls
 * SyncParent and builds its node with a Create method. On most failure paths it calls Reset(start)
 * and returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser: BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// Matches WITH, GRANT and OPTION as three consecutive tokens and passes all three to
    /// CreateWithGrantOption. A wrong token or running out of tokens at any step skips to the
    /// Reset(start) at the end, so a partial match such as WITH GRANT followed by another keyword
    /// returns null with the cursor back at the start.
    /// </summary>
    protected virtual SqlWithGrantOption WithGrantOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            // The starting index is kept so that every failure path can rewind the cursor with
            // Reset(start) to where this rule began.
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // The null check comes before MλMatch so that no match is attempted on an absent
                // token; a null Value goes to the MλFailed branch instead.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token withToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._GRANT, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            Token grantToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTION, this, default(RObjectType)))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    Token optionToken = cursor.c.Value;
                                    // SyncParent runs only after the last keyword has matched, so
                                    // the enclosing fragment sees the consumed tokens only on a
                                    // full match.
                                    cursor.c.SyncParent();
                                    return CreateWithGrantOption(withToken, grantToken, optionToken);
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
        // Every path that does not return a node reaches this point.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Ordered choice over a single token: CURRENT_USER, then CURRENT_ROLE, then IDENT. The same
    /// token is tested against each alternative in turn without advancing, and the first match
    /// wins.
    /// </summary>
    protected virtual SqlGrantedByBody GrantedByBody(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            // The save point set here is the one that Rollback discards below when none of the
            // three alternatives matches.
            cursor.c.Save();
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CURRENT_USER, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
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
        // This alternative tests the same token as the previous one. MoveNext is not called again,
        // so all alternatives compete for the one position.
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CURRENT_ROLE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        // A token that is none of the three alternatives produces three MλFailed reports, one for
        // each alternative, before the rollback and reset.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
        // The grantor node holds whichever token matched. The alternative can be told only from
        // that token's kind, because no separate flag records which branch succeeded.
        Token grantor = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateGrantedByDefaultOption(grantor);
    }

    /// <summary>
    /// Same single-token ordered choice as GrantedByBody, over CASCADE then RESTRICT. The matching
    /// token is handed to CreateRevokeOperation.
    /// </summary>
    protected virtual SqlRevokeOperationOption RevokeOperation(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CASCADE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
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
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RESTRICT, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        if (!matched)
        {
            // Rollback drops the save point taken before the alternatives, and Reset(start)
            // rewinds to where the rule began. On this path the rule consumes nothing.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
        Token operation = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateRevokeOperation(operation);
    }

    /// <summary>
    /// Matches GRANTED and BY, then delegates the grantor to GrantedByBody on a child fragment. If
    /// the grantor fails, the GRANTED and BY tokens already matched are given up too, and the whole
    /// rule returns null.
    /// </summary>
    protected virtual SqlGrantedByGrantor GrantedByGrantor(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._GRANTED, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token grantedToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            Token byToken = cursor.c.Value;
                            // Save comes before the child fragment is created, so a failed
                            // GrantedByBody can be undone with Rollback without disturbing this
                            // rule's cursor.
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            SqlGrantedByBody body = GrantedByBody(in fragment);
                            if (ReferenceFail.MλIsFail<SqlGrantedByBody>(body))
                            {
                                // After Rollback, control falls through to Reset(start), so the
                                // rule rewinds past GRANTED BY as well as past the failed body.
                                cursor.c.Rollback();
                            }
                            else
                            {
                                // On success the order is Sync, then Commit, then SyncParent. This
                                // takes the position reached by the child rule, drops the save
                                // point, and then publishes the position outward before the node
                                // is built.
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateGrantedByGrantor(grantedToken, byToken, body);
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
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Mirrors WithGrantOption with HIERARCHY in the middle position. Both rules start with WITH,
    /// and a failure here rewinds to start, so the same position can still be tried against the
    /// other rule.
    /// </summary>
    protected virtual SqlWithHierarchyOption WithHierarchyOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token withToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HIERARCHY, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            Token hierarchyToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTION, this, default(RObjectType)))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    Token optionToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateWithHierarchyOption(withToken, hierarchyToken, optionToken);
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
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// ALL is required and PRIVILEGES is optional. Input with ALL alone still yields a node, with
    /// privilegesToken left null.
    /// </summary>
    protected virtual SqlAllPrivileges AllPrivileges(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        Token allToken = null;
        Token privilegesToken = null;
        if (s.MλAlloc(ref cursor))
        {
            int start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            // A missing or non-ALL first token is the only case, once a cursor is allocated, in
            // which this rule returns null.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(start);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            allToken = cursor.c.Value;
            // This save point marks the position just after ALL. It is the point Restore returns
            // to if the next token is not PRIVILEGES.
            cursor.c.Save();
            // ALL at the end of the input is accepted as a complete match without PRIVILEGES.
            if (!cursor.c.MoveNext())
            {
                cursor.c.SyncParent();
                return CreateAllPrivileges(allToken, privilegesToken);
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PRIVILEGES, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                privilegesToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateAllPrivileges(allToken, privilegesToken);
            }
            // A token that follows ALL but is not PRIVILEGES is reported as failed here. It is not
            // consumed: the Restore below puts the cursor back after ALL, leaving that token for
            // the caller, and the node is built with a null privilegesToken.
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateAllPrivileges(allToken, privilegesToken);
    }

    /// <summary>
    /// Matches a left parenthesis, a NameList parsed on a child fragment, and a right parenthesis.
    /// Failure of the inner list or a missing closing parenthesis returns null with the cursor
    /// reset to start.
    /// </summary>
    protected virtual SqlParenthesizedNameList ParenthesizedNameList(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token leftParenthesis = cursor.c.Value;
                    // The save point lets a failed NameList be rolled back before the rule gives
                    // up.
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    SqlNameList names = NameList(in fragment);
                    if (ReferenceFail.MλIsFail<SqlNameList>(names))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The closing parenthesis is looked for only after the name list has been
                        // committed. Running out of tokens here therefore still ends in
                        // Reset(start) and null.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                Token rightParenthesis = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateParenthesizedNameList(leftParenthesis, names, rightParenthesis);
                            }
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
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Ordered choice among three action forms: ActionSelectMethodList, then GrantedPrivilege, then
    /// ActionKeywordValue. The first one that succeeds is returned directly, so input matching an
    /// earlier form never reaches a later one. Null is returned only when all three fail.
    /// </summary>
    protected virtual ISqlAction Action(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            SqlActionSelectMethodList selectMethodList = ActionSelectMethodList(in fragment);
            if (ReferenceFail.MλIsFail<SqlActionSelectMethodList>(selectMethodList))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return selectMethodList;
            }
        }
        // Resetting to start between alternatives makes the next attempt begin at the same token
        // as the failed one. The cursor is then allocated again from the same incoming fragment.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            SqlGrantedPrivilege privilege = GrantedPrivilege(in fragment);
            if (ReferenceFail.MλIsFail<SqlGrantedPrivilege>(privilege))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return privilege;
            }
        }
        cursor.c.Reset(start);

        // ActionKeywordValue is tried last. Its result is already an ISqlAction and is returned as
        // is.
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            ISqlAction keywordAction = ActionKeywordValue(in fragment);
            if (ReferenceFail.MλIsFail<ISqlAction>(keywordAction))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return keywordAction;
            }
        }
        cursor.c.Reset(start);
        // Reached only when all three alternatives have failed and the cursor has been reset.
        return null;
    }

    /// <summary>
    /// Matches SELECT, a left parenthesis, one or more routine designators separated by commas, and
    /// a right parenthesis. The designators and the separator tokens are gathered into two lists
    /// that are passed to CreateActionSelectMethodList.
    /// </summary>
    protected virtual SqlActionSelectMethodList ActionSelectMethodList(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        // Both lists start as null and are filled through the ref arguments of Seq.
        IList<SqlRoutineDesignator> designators = null;
        IList<Token> separators = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SELECT, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token selectToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            Token leftParenthesis = cursor.c.Value;
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            // Seq repeatedly applies RoutineDesignator, with COMMA as the
                            // separator and the bounds 1 and int.MaxValue passed in. For two
                            // designators separated by one comma, designators would hold two
                            // entries and separators one. A failed sequence is signalled through
                            // the nullable bool result.
                            bool? sequenceResult = Seq<SqlRoutineDesignator, SqlParser>(
                                this,
                                ref fragment,
                                new BaseParser.SequenceElementParser<SqlRoutineDesignator, SqlParser>((SqlParser parser, Fragment<Token> elementFragment) => parser.RoutineDesignator(in elementFragment)),
                                Tokens._COMMA,
                                ref designators,
                                ref separators,
                                false,
                                1,
                                int.MaxValue);
                            if (NullableFail.MλIsFail<bool>(sequenceResult))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                // The sequence is committed before the closing parenthesis is
                                // checked. If RPAR is missing, control still reaches Reset(start),
                                // which rewinds past SELECT as well.
                                cursor.c.Sync();
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        Token rightParenthesis = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateActionSelectMethodList(selectToken, leftParenthesis, designators, separators, rightParenthesis);
                                    }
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
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches one keyword out of ALL, USAGE, UNDER and ALTER, tried in that order on the same
    /// token, optionally followed by a parenthesized name list. A keyword without a list still
    /// yields a node, with nameList left null.
    /// </summary>
    protected virtual ISqlAction ActionKeywordValue(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        Token keyword = null;
        SqlParenthesizedNameList nameList = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateActionKeywordValue(keyword, nameList);
        }
        int start = cursor.c.RootIndex;
        // An empty fragment returns null here, because a keyword is required.
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(start);
            return null;
        }
        cursor.c.Save();
        bool matched = false;
        // Each keyword test that fails is reported through MλFailed before the next keyword is
        // tried, so a token matching none of them is reported four times.
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)))
        {
            this.MλMatched(cursor.c.Value);
            matched = true;
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._USAGE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNDER, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        if (!matched)
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALTER, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        // With no keyword matched, the save point is discarded and the cursor rewinds, so nothing
        // is consumed.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
        // The matched keyword token is captured before ParenthesizedNameList advances the cursor.
        keyword = cursor.c.Value;
        // Two save points are pushed here. On failure, Rollback and Restore each act on one of
        // them; on success, Commit handles the inner save point taken for the child fragment.
        cursor.c.Save();
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        SqlParenthesizedNameList parsedList = ParenthesizedNameList(in fragment);
        // A failed or absent name list is not an error for this rule. The cursor goes back to just
        // after the keyword, and nameList stays null.
        if (ReferenceFail.MλIsFail<SqlParenthesizedNameList>(parsedList))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            nameList = parsedList;
        }
        // SyncParent is reached whether or not the name list matched, so the keyword is always
        // published as consumed once it has been accepted.
        cursor.c.SyncParent();
        return CreateActionKeywordValue(keyword, nameList);
    }
}
