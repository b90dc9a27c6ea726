/*
 * Recursive-descent rules for the GP parser's table options, distribution clauses, format-option
 * keywords, parenthesised literal lists and the PROTOCOL privilege object type, added on top of
 * the PgParser base. Each rule takes a token fragment and allocates a cursor over it, remembering
 * the start index. It then either calls SyncParent and returns a token or node, or calls
 * Reset(start) and returns null, and null is the failure signal callers test with the fail ops. A
 * sub-rule is run on a child fragment opened after Save, followed by Rollback when it fails or
 * Sync and Commit when it succeeds. CreateTableOptions and PrivilegedObjectType try the rules here
 * in a fixed order before handing the fragment to the base class, and Distributed chains into
 * DistributedOptions and DistributedByBody.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Parser;
using Miberia.GP.Sql.Ast;
using System.Collections.Generic;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.GP.Sql.Parser;

public partial class GPParser : PgParser
{

    /// <summary>
    /// Reads one token and returns it when it matches DELIMITER, NULL, ESCAPE, NEWLINE or QUOTE,
    /// tested in that order; otherwise it rewinds and returns null. Every branch compares the same
    /// consumed token, so a NULL token fails the DELIMITER test, is reported through MλFailed, then
    /// matches in the second branch and is returned.
    /// </summary>
    protected virtual Token FormatOptionsKeywords(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        // Bitmask of alternatives already attempted: bit 1 is NULL, 2 is ESCAPE, 4 is NEWLINE and
        // 8 is QUOTE; DELIMITER is tested first with no bit of its own.
        uint tried = 0u;
        int start = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // An empty fragment has no token to compare, so the rule fails before any keyword
            // test.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            // These masks clear bits 8, 4, 2 and 1; tried starts at zero, so it stays zero and
            // each later branch is entered unless an earlier one has already returned.
            tried &= 4294967287u;
            tried &= 4294967291u;
            tried &= 4294967293u;
            tried &= 4294967294u;
            bool isDelimiter;
            // A null current token counts as no match; the discarded read of the token constant
            // has no effect on the result.
            if (cursor.c.Value == null)
            {
                _ = Miberia.Pg.Sql.Parser.Tokens._DELIMITER;
                isDelimiter = false;
            }
            else
            {
                isDelimiter = cursor.c.Value.MλMatch<RObjectType>(Miberia.Pg.Sql.Parser.Tokens._DELIMITER, this);
            }
            if (isDelimiter)
            {
                // Success path, shared by every rule in this file: report the match, keep the
                // token, call SyncParent, then return.
                MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return keyword;
            }
            // The failure is reported and control falls through to the next branch, which still
            // looks at the same token.
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if ((tried & 1u) == 0u)
        {
            tried |= 1u;
            bool isNull;
            if (cursor.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._NULL;
                isNull = false;
            }
            else
            {
                isNull = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL, this);
            }
            if (isNull)
            {
                MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return keyword;
            }
            MλFailed(cursor.c.Value);
        }
        if ((tried & 2u) == 0u)
        {
            tried |= 2u;
            bool isEscape;
            if (cursor.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._ESCAPE;
                isEscape = false;
            }
            else
            {
                isEscape = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ESCAPE, this);
            }
            if (isEscape)
            {
                MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return keyword;
            }
            MλFailed(cursor.c.Value);
        }
        if ((tried & 4u) == 0u)
        {
            tried |= 4u;
            bool isNewline;
            if (cursor.c.Value == null)
            {
                // NEWLINE comes from the unqualified Tokens class, while the other branches name
                // the AnsiSql or Pg token classes explicitly.
                _ = Tokens._NEWLINE;
                isNewline = false;
            }
            else
            {
                isNewline = cursor.c.Value.MλMatch<RObjectType>(Tokens._NEWLINE, this);
            }
            if (isNewline)
            {
                MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return keyword;
            }
            MλFailed(cursor.c.Value);
        }
        if ((tried & 8u) == 0u)
        {
            tried |= 8u;
            bool isQuote;
            if (cursor.c.Value == null)
            {
                _ = Miberia.Pg.Sql.Parser.Tokens._QUOTE;
                isQuote = false;
            }
            else
            {
                isQuote = cursor.c.Value.MλMatch<RObjectType>(Miberia.Pg.Sql.Parser.Tokens._QUOTE, this);
            }
            if (isQuote)
            {
                MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return keyword;
            }
            MλFailed(cursor.c.Value);
        }
        // No keyword matched: Rollback pairs with the Save taken after MoveNext, and Reset(start)
        // rewinds before null is returned.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses a parenthesised, comma-separated list of literal expressions into a GPLiteralExprList
    /// built from the opening parenthesis, the expressions, the separators and the closing
    /// parenthesis. For (1, 'x', 2), items holds three expressions and commas holds two tokens. A
    /// failure at any step lands on the single Reset and null return at the end.
    /// </summary>
    protected virtual GPLiteralExprList LiteralExprList(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token open = null;
        IList<SqlExpr> items = null;
        IList<Token> commas = null;
        Token close = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // MoveNext takes the first token; an empty fragment goes straight to the failure exit.
            if (cursor.c.MoveNext())
            {
                bool isOpen;
                if (cursor.c.Value == null)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
                    isOpen = false;
                }
                else
                {
                    isOpen = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this);
                }
                if (!isOpen)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    open = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // Seq runs LiteralExpression on the child fragment with COMMA as the
                    // separator, filling items and commas by ref, with the bounds 1 and
                    // int.MaxValue; the nullable fail test detects a failed sequence.
                    if (NullableFailOps.MλIsFail<bool>(Seq<SqlExpr, GPParser>(this, ref fragment, (GPParser parser, Fragment<Token> element) => parser.LiteralExpression(in element), Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref commas, false, 1, int.MaxValue)))
                    {
                        // Rollback returns to the Save taken after the parenthesis; the rule still
                        // ends with Reset(start), so the opening parenthesis is given back as
                        // well.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        // Sync then Commit accepts what the list consumed, so the next MoveNext
                        // reads the token after the last expression, which must be the closing
                        // parenthesis.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext())
                        {
                            bool isClose;
                            if (cursor.c.Value == null)
                            {
                                _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
                                isClose = false;
                            }
                            else
                            {
                                isClose = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this);
                            }
                            // A list that parses but is not followed by ')', as in (1, 2 followed
                            // by another token, still fails the whole rule.
                            if (!isClose)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                close = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateLiteralExprList(open, items, commas, close);
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches the DISTRIBUTED keyword followed by a distribution option and builds a GPDistributed
    /// from both. If either part fails, the rule rewinds to start and returns null, so DISTRIBUTED
    /// on its own is not accepted.
    /// </summary>
    protected virtual GPDistributed Distributed(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token keyword = null;
        GPDistributedOptions options = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isDistributed;
                if (cursor.c.Value == null)
                {
                    _ = Tokens._DISTRIBUTED;
                    isDistributed = false;
                }
                else
                {
                    isDistributed = cursor.c.Value.MλMatch<RObjectType>(Tokens._DISTRIBUTED, this);
                }
                if (!isDistributed)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // DistributedOptions receives a child fragment that begins right after the
                    // keyword; a null result is the failure tested next.
                    GPDistributedOptions parsed = DistributedOptions(in fragment);
                    if (FailOps.MλIsFail(parsed))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        options = parsed;
                        cursor.c.SyncParent();
                        return CreateDistributed(keyword, options);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Tries two forms in order. The first is BY followed by a parenthesised comma list of
    /// DistributedByBody entries, built with CreateDistributedBy; the second is a single RANDOMLY
    /// or REPLICATED keyword, built with CreateRandomlyOrReplicated. For BY (a, b) the first form
    /// yields two bodies and one comma; for REPLICATED the first form fails at BY and the second
    /// returns the keyword.
    /// </summary>
    protected virtual GPDistributedOptions DistributedOptions(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        uint tried = 0u;
        int start = 0;
        Token by = null;
        Token open = null;
        IList<GPDistributedByBody> bodies = null;
        IList<Token> commas = null;
        Token close = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isBy;
                if (cursor.c.Value == null)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._BY;
                    isBy = false;
                }
                else
                {
                    isBy = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this);
                }
                if (!isBy)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    by = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool isOpen;
                        if (cursor.c.Value == null)
                        {
                            _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
                            isOpen = false;
                        }
                        else
                        {
                            isOpen = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this);
                        }
                        if (!isOpen)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            open = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // Same Seq pattern as LiteralExprList, with DistributedByBody as the
                            // element rule and COMMA as the separator.
                            if (NullableFailOps.MλIsFail<bool>(Seq<GPDistributedByBody, GPParser>(this, ref fragment, (GPParser parser, Fragment<Token> element) => parser.DistributedByBody(in element), Miberia.AnsiSql.Parser.Tokens._COMMA, ref bodies, ref commas, false, 1, int.MaxValue)))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    bool isClose;
                                    if (cursor.c.Value == null)
                                    {
                                        _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
                                        isClose = false;
                                    }
                                    else
                                    {
                                        isClose = cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this);
                                    }
                                    if (!isClose)
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        close = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateDistributedBy(by, open, bodies, commas, close);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The BY form failed, so Reset rewinds to start and the cursor is allocated again from s;
        // the keyword form then starts on the same first token.
        cursor.c.Reset(start);

        Token kind = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // No token at all means the keyword form cannot match either, so the rule fails here.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            // tried is already zero, so this mask changes nothing; the REPLICATED branch below is
            // reached unless RANDOMLY has already returned.
            tried &= 4294967294u;
            bool isRandomly;
            if (cursor.c.Value == null)
            {
                _ = Tokens._RANDOMLY;
                isRandomly = false;
            }
            else
            {
                isRandomly = cursor.c.Value.MλMatch<RObjectType>(Tokens._RANDOMLY, this);
            }
            if (isRandomly)
            {
                MλMatched(cursor.c.Value);
                kind = cursor.c.Value;
                cursor.c.SyncParent();
                // RANDOMLY and REPLICATED share CreateRandomlyOrReplicated, which receives the
                // matched token as kind.
                return CreateRandomlyOrReplicated(kind);
            }
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if ((tried & 1u) == 0u)
        {
            tried |= 1u;
            bool isReplicated;
            if (cursor.c.Value == null)
            {
                _ = Tokens._REPLICATED;
                isReplicated = false;
            }
            else
            {
                isReplicated = cursor.c.Value.MλMatch<RObjectType>(Tokens._REPLICATED, this);
            }
            if (isReplicated)
            {
                MλMatched(cursor.c.Value);
                kind = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateRandomlyOrReplicated(kind);
            }
            MλFailed(cursor.c.Value);
        }
        // Neither keyword matched: Rollback pairs with the Save after MoveNext, Reset rewinds, and
        // null reports failure.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Extends the base rule with the PROTOCOL object type. ProtocolPrivilege is tried first on a
    /// child fragment, and only when it fails does the cursor rewind and the fragment go to
    /// base.PrivilegedObjectType. A leading PROTOCOL token is therefore taken here before the base
    /// rule sees it.
    /// </summary>
    protected override ISqlPrivilegedObjectType PrivilegedObjectType(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            GPProtocolPrivilege privilege = ProtocolPrivilege(in fragment);
            if (FailOps.MλIsFail(privilege))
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
        // Rewinding before the base call lets the base rule start from the fragment's first token.
        cursor.c.Reset(start);
        return base.PrivilegedObjectType(in s);
    }

    /// <summary>
    /// Accepts a single PROTOCOL keyword and wraps it with CreatProtocolPrivilege; any other token,
    /// or an empty fragment, rewinds and returns null.
    /// </summary>
    protected virtual GPProtocolPrivilege ProtocolPrivilege(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isProtocol;
                if (cursor.c.Value == null)
                {
                    _ = Tokens._PROTOCOL;
                    isProtocol = false;
                }
                else
                {
                    isProtocol = cursor.c.Value.MλMatch<RObjectType>(Tokens._PROTOCOL, this);
                }
                if (!isProtocol)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreatProtocolPrivilege(keyword);
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses one entry of a BY list: a required Name followed by an optional second Name, both
    /// passed to CreateDistributedByBody. For "a b" the result has first a and second b. For "a"
    /// alone, or "a" followed by a comma, the second Name fails and the body is built with second
    /// null, leaving the comma for the enclosing Seq.
    /// </summary>
    protected virtual GPDistributedByBody DistributedByBody(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        uint tried = 0u;
        int start = 0;
        SqlName first = null;
        SqlName second = null;
        // Holds the value second had before the optional part so the fallback can restore it;
        // second is null at both assignments, so the backup is null here.
        SqlName secondBackup = second;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlName name = Name(in fragment);
            // The first name is mandatory; without it the rule fails at once.
            if (FailOps.MλIsFail(name))
            {
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            first = name;
            // Marks the point after the first name and pairs with the Restore in the fallback
            // below, which is used when the optional second name fails.
            cursor.c.Save();
            tried &= 4294967294u;
            secondBackup = second;
            // A second Save brackets the attempt at the optional name itself and is undone by the
            // Rollback when that attempt fails.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName next = Name(in fragment);
            if (FailOps.MλIsFail(next))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                second = next;
                cursor.c.SyncParent();
                return CreateDistributedByBody(first, second);
            }
        }
        // Fallback for the optional name: tried is still zero, so this branch runs after the
        // second Name fails and builds the body from the first name alone.
        if ((tried & 1u) == 0u)
        {
            tried |= 1u;
            cursor.c.Restore();
            second = secondBackup;
            cursor.c.SyncParent();
            return CreateDistributedByBody(first, second);
        }
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Tries each GP table-option rule in a fixed order and returns the first result that is not a
    /// failure; only when all of them fail is the fragment passed to base.CreateTableOptions. Each
    /// attempt allocates the cursor from s again after Reset(start), so every rule starts on the
    /// same first token. enableRecovery is used only in the base call.
    /// </summary>
    protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableFormat format = ExternalTableFormat(in fragment);
            if (FailOps.MλIsFail(format))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return format;
            }
        }
        // Rewind after a failed attempt so the next rule starts at the fragment's first token.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableLocation location = ExternalTableLocation(in fragment);
            if (FailOps.MλIsFail(location))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return location;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableOnOption onOption = ExternalTableOn(in fragment);
            if (FailOps.MλIsFail(onOption))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return onOption;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableExecute execute = ExternalTableExecute(in fragment);
            if (FailOps.MλIsFail(execute))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return execute;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableEncoding encoding = ExternalTableEncoding(in fragment);
            if (FailOps.MλIsFail(encoding))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return encoding;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            GPExternalTableSegmentReject segmentReject = ExternalTableSegmentReject(in fragment);
            if (FailOps.MλIsFail(segmentReject))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return segmentReject;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // A DISTRIBUTED clause is recognised here; for example, DISTRIBUTED RANDOMLY returns a
            // GPDistributed without reaching the base rules.
            GPDistributed distributed = Distributed(in fragment);
            if (FailOps.MλIsFail(distributed))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return distributed;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // KeyValueOption is tried after every GP-specific form, so input that an earlier rule
            // also matches is taken by that earlier rule.
            ISqlCreateTableOption keyValue = KeyValueOption(in fragment);
            if (FailOps.MλIsFail(keyValue))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return keyValue;
            }
        }
        cursor.c.Reset(start);

        // Reached only after every rule above has failed; the base parser gets s and the recovery
        // flag unchanged.
        return base.CreateTableOptions(in s, enableRecovery);
    }
}
