/*
 * Recognises DB2-specific pieces of SQL: CCSID encoding clauses, SECURITY POLICY names, the CREATE
 * TABLE OPTIONS list, the parenthesised table element list, FOR ... DATA string subtypes and the
 * GRAPHIC data type. Each rule is a recursive-descent step over a token fragment. It takes a
 * cursor, remembers the root index, and advances one token at a time, reporting each keyword hit
 * or miss through MλMatched or MλFailed. On a mismatch it resets to the remembered index and
 * returns null. Nested rules run on a sub-fragment taken after a save point, which is then
 * committed or rolled back. On success the cursor is synced to its parent and the tokens go to a
 * matching Create factory. CreateTableOptionsClause drives CreateTableOptionsElement through the
 * base Seq helper, and GraphicType calls CcssiClause.
 */
namespace Miberia.DB2.Sql.Parser;

#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlParser = Miberia.AnsiSql.Parser.SqlParser;

/// <summary>
/// A class for parsing DB2 SQL input
/// </summary>
public partial class Db2Parser : SqlParser
{
    /// <summary>
    /// Matches CCSID followed by exactly one of ASCII, UNICODE or EBCDIC. For the input "CCSID
    /// EBCDIC", the CCSID token and the EBCDIC token are passed to CreateCcsidAsciiUnicode. Any
    /// other input returns null with the cursor back where it started.
    /// </summary>
    protected virtual Db2CcsidAsciiUnicode CcsidAsciiUnicode(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token ccsid = null;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            // Every failure path resets to mp, so the caller sees no tokens consumed after a
            // failed match.
            mp = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            bool isCcsid = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CCSID, this, default(RObjectType));
            if (!isCcsid)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(mp);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            ccsid = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            // The save point marks the encoding token. ASCII, UNICODE and EBCDIC are then each
            // tested against this same current token without advancing, in that order. The first
            // match wins and the later tests are skipped.
            cursor.c.Save();
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ASCII, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (!matched)
        {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNICODE, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched)
        {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EBCDIC, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched)
        {
            // No encoding keyword matched. Rollback discards the save point taken before the
            // alternatives, then Reset returns to the start.
            cursor.c.Rollback();
            cursor.c.Reset(mp);
            return null;
        }
        // The cursor still rests on whichever keyword matched, so that token becomes the encoding.
        Token encoding = cursor.c.Value;
        cursor.c.SyncParent();
        return this.CreateCcsidAsciiUnicode(ccsid, encoding);
    }

    /// <summary>
    /// Matches SECURITY POLICY followed by a name; all three parts are required. A missing keyword
    /// or a failed name falls through to the shared reset and null return at the end.
    /// </summary>
    protected virtual Db2SecurityPolicy SecurityPolicy(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token security = null;
        Token policy = null;
        SqlName name = null;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isSecurity = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SECURITY, this, default(RObjectType));
                if (!isSecurity)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    security = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool isPolicy = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType));
                        if (!isPolicy)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            policy = cursor.c.Value;
                            // The name is parsed on a sub-fragment that starts after POLICY. On
                            // failure, Rollback undoes the save point. On success, Sync brings the
                            // sub-fragment's position back into this cursor and Commit drops the
                            // save point before the result is built.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            name = Name(ref fragment);
                            if (MatcherOps.MλIsFail<SqlName>(name))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return this.CreateSecurityPolicy(security, policy, name);
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(mp);
        return null;
    }

    /// <summary>
    /// Matches OPTIONS followed by a parenthesised, comma-separated list of option elements. An
    /// example is "OPTIONS ( a 1, ADD b 'x' )", where each element is parsed by
    /// CreateTableOptionsElement.
    /// </summary>
    protected virtual Db2CreateTableOptionsClause CreateTableOptionsClause(
      in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token options = null;
        Token lpar = null;
        IList<Db2CreateTableOptionsElement> elements = null;
        IList<Token> commas = null;
        Token rpar = null;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isOptions = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTIONS, this, default(RObjectType));
                if (!isOptions)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    options = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool isLpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                        if (!isLpar)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            lpar = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            // Seq alternates elements and COMMA separators, filling elements and
                            // commas through the ref arguments. The minimum count of 1 means
                            // "OPTIONS ()" fails here and the method returns null.
                            if (NullableMatcherOps.MλIsFail<bool>(base.Seq<Db2CreateTableOptionsElement, Db2Parser>(this, ref fragment, new BaseParser.SequenceElementParser<Db2CreateTableOptionsElement, Db2Parser>((p, s2) => p.CreateTableOptionsElement(in s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // After the list has been committed, the closing parenthesis is
                                // tested as a plain token. If it is missing, the whole clause
                                // still fails and is reset.
                                if (cursor.c.MoveNext())
                                {
                                    bool isRpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                                    if (!isRpar)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        rpar = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return this.CreateCreateTableOptionsClause(options, lpar, elements, commas, rpar);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(mp);
        return null;
    }

    /// <summary>
    /// Matches an option element: an optional ADD keyword, then a name, then an expression that
    /// must be a literal. For "ADD x 5", add is the ADD token, the name is x and the literal is 5.
    /// </summary>
    protected virtual Db2CreateTableOptionsElement CreateTableOptionsElement(
      in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token add = null;
        SqlName name = null;
        bool addSkipped = false;
        bool parseBody = false;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            // This save point sits before the possible ADD, so the loop below can return here and
            // try again without it.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // There is no token to read, so the body is tried directly without ADD. Setting
                // addSkipped means no second pass follows.
                addSkipped = true;
                parseBody = true;
            }
            else
            {
                bool isAdd = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType));
                if (isAdd)
                {
                    this.MλMatched(cursor.c.Value);
                    add = cursor.c.Value;
                    parseBody = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        // The loop runs at most twice. The first pass parses the body after a matched ADD. If ADD
        // was absent or that body failed, the cursor is restored to before ADD and a second pass
        // reads from that point with add cleared. Tracing "ADD 5": the first pass fails on the
        // name, and the second pass then tries ADD itself as the start of the name.
        while (true)
        {
            if (parseBody)
            {
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlName parsedName = Name(ref fragment);
                if (MatcherOps.MλIsFail<SqlName>(parsedName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlExpr sqlExpr = LiteralExpression(ref fragment);
                    if (MatcherOps.MλIsFail<SqlExpr>(sqlExpr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // An expression that parses but is not a literal is not returned. Control
                        // falls through to the retry without ADD, or to failure if the retry was
                        // already made.
                        if (sqlExpr is SqlLiteralExpr literal)
                        {
                            cursor.c.SyncParent();
                            return this.CreateCreateTableOptionsElement(add, name, literal);
                        }
                    }
                }
            }
            if (addSkipped)
                break;
            // Restore goes back to the save point taken before ADD, so the next pass re-reads that
            // token as the start of the name.
            cursor.c.Restore();
            addSkipped = true;
            add = null;
            parseBody = true;
        }
        // Both passes failed. Rollback discards the initial save point before resetting to the
        // start.
        cursor.c.Rollback();
        cursor.c.Reset(mp);
        return null;
    }

    /// <summary>
    /// Overrides the base rule for a parenthesised table element list. It reads an opening
    /// parenthesis, zero or more comma-separated elements parsed by FirstTableElement, then a
    /// closing parenthesis obtained through EXPECT.
    /// </summary>
    protected override SqlTableElementList TableElementList(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token lpar = null;
        IList<ISqlTableElement> elements = null;
        IList<Token> commas = null;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool isLpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                if (!isLpar)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    lpar = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The minimum count of 0 means "()" is accepted with empty lists.
                    // ColumnDefinitionRecovery and SqlColumnDefinition.Factory are handed to Seq
                    // alongside the element parser.
                    if (NullableMatcherOps.MλIsFail<bool>(base.Seq<ISqlTableElement, Db2Parser, SqlColumnDefinition>(this, ref fragment, new BaseParser.SequenceElementParser<ISqlTableElement, Db2Parser>((p, s2) => p.FirstTableElement(ref s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, SqlParser.ColumnDefinitionRecovery, SqlColumnDefinition.Factory, ref elements, ref commas, false, 0, int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        // The filled element list is checked for failure separately from Seq's own
                        // result; a failed list rolls back as well.
                        if (MatcherOps.MλIsFail<IList<ISqlTableElement>>(elements))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Commit();
                            // The closing parenthesis goes through EXPECT with RParExpect rather
                            // than a direct token test. Only a non-failing result lets the list be
                            // built.
                            Token token = base.EXPECT(ref cursor.c, RParExpect);
                            if (!MatcherOps.MλIsFail<Token>(token))
                            {
                                cursor.c.SyncParent();
                                return this.CreateSqlTableElementList(lpar, elements, commas, token);
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(mp);
        return null;
    }

    /// <summary>
    /// Matches CCSID followed by UNICODE, ASCII or an integer constant, e.g. "CCSID UNICODE" or
    /// CCSID with a number. GraphicType uses this for its optional trailing clause.
    /// </summary>
    protected virtual Db2CcsiClause CcssiClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token ccsid = null;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            bool isCcsid = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CCSID, this, default(RObjectType));
            if (!isCcsid)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(mp);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            ccsid = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            cursor.c.Save();
            // As in CcsidAsciiUnicode, the alternatives are all tested on the same token after one
            // save point, in the order UNICODE, ASCII, then integer constant.
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNICODE, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (!matched)
        {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ASCII, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched)
        {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(mp);
            return null;
        }
        // The value is the matched keyword or integer token under the cursor.
        Token value = cursor.c.Value;
        cursor.c.SyncParent();
        return this.CreateCcsiClause(ccsid, value);
    }

    /// <summary>
    /// Matches FOR, then one subtype keyword (BIT, SBCS or MIXED), then DATA, as in "FOR MIXED
    /// DATA".
    /// </summary>
    protected virtual Db2ForStringSubtypeData ForStringSubtypeData(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token forToken = null;
        Token subtype = null;
        Token data = null;
        int alternative = 0;
        bool restore = false;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            bool isFor = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
            if (!isFor)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(mp);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            forToken = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            // This save point sits on the subtype token. Each alternative that consumed tokens
            // restores to it before the next one is tried.
            cursor.c.Save();
        }
        else
        {
            alternative = 1;
            restore = true;
        }
        // Tracing "FOR MIXED DATA": alternative 0 (BIT) fails and continues without moving the
        // cursor. Alternative 1 (SBCS) also fails. Alternative 2 (MIXED) matches, the next token
        // is DATA, and the result is returned.
        for (; alternative < 3; alternative++)
        {
            if (restore)
            {
                cursor.c.Restore();
                restore = false;
            }
            bool matched;
            if (alternative == 0)
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._BIT, this, default(RObjectType));
            else if (alternative == 1)
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SBCS, this, default(RObjectType));
            else
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MIXED, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(cursor.c.Value);
                continue;
            }
            this.MλMatched(cursor.c.Value);
            subtype = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
                bool isData = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType));
                if (isData)
                {
                    this.MλMatched(cursor.c.Value);
                    data = cursor.c.Value;
                    cursor.c.SyncParent();
                    return this.CreateForStringSubtypeData(forToken, subtype, data);
                }
                this.MλFailed(cursor.c.Value);
            }
            // The subtype matched but DATA did not follow, and MoveNext has moved past the
            // subtype. The next alternative must therefore restore to the saved subtype position
            // first.
            restore = true;
        }
        // If the last attempt moved the cursor, it is restored before the save point is rolled
        // back and the cursor reset to the start.
        if (restore)
            cursor.c.Restore();
        cursor.c.Rollback();
        cursor.c.Reset(mp);
        return null;
    }

    /// <summary>
    /// Matches GRAPHIC followed by an optional size and an optional CCSID clause. Once GRAPHIC
    /// matches, a Db2GraphicType is always built, with dataTypeSize and ccsiClause left null when
    /// absent.
    /// </summary>
    protected virtual Db2GraphicType GraphicType(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int mp = 0;
        Token graphic = null;
        SqlDataTypeSize dataTypeSize = null;
        Db2CcsiClause ccsiClause = null;
        if (s.MλAlloc(ref cursor))
        {
            mp = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(mp);
                return null;
            }
            bool isGraphic = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._GRAPHIC, this, default(RObjectType));
            if (!isGraphic)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(mp);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            graphic = cursor.c.Value;
            // Two save points are pushed. One is consumed by the Rollback or Commit around
            // DataTypeSize. The other is consumed by Restore when no size is present, returning
            // the cursor to just after GRAPHIC.
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlDataTypeSize parsedSize = DataTypeSize(ref fragment);
            if (MatcherOps.MλIsFail<SqlDataTypeSize>(parsedSize))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // A result that is not a failure can still be null. That case is treated as no
                // size, and the cursor is restored to the second save point.
                if (parsedSize == null)
                    cursor.c.Restore();
                else
                    dataTypeSize = parsedSize;
            }
            // The same pair of save points guards the optional CCSID clause. A failed CcssiClause
            // is rolled back and restored, leaving the cursor after GRAPHIC or after the size.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            Db2CcsiClause parsedCcsi = CcssiClause(in fragment);
            if (MatcherOps.MλIsFail<Db2CcsiClause>(parsedCcsi))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                ccsiClause = parsedCcsi;
            }
        }
        else
        {
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return this.CreateGraphicType(graphic, dataTypeSize, ccsiClause);
    }
}
