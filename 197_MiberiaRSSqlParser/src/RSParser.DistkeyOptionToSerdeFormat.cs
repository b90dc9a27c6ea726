/*
 * Parses a set of table-option clauses into syntax nodes: DISTKEY with a column, several SORTKEY
 * forms, ENCODE AUTO, PARTITIONED BY, and ROW FORMAT with a delimited or serde option. Every rule
 * takes a token fragment, allocates a cursor from it, records the start index and matches keyword
 * tokens one by one with MoveNext and MλMatch, reporting each outcome through MλMatched or
 * MλFailed. Nested parts are parsed by calling another rule on a child fragment made after Save; a
 * failed child is undone with Rollback, a successful one is kept with Sync and Commit. On success
 * a rule calls SyncParent and returns a node built by a Create… factory; on failure it calls
 * Reset(start) and returns null, so the caller can try something else from the same place.
 * RowFormat calls RowFormatOption, which tries DelimitedFormat (which uses LinesOrFieldsKeyword)
 * and then SerdeFormat.
 */
namespace Miberia.RS.Sql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

public partial class RSParser : PgParser
{
    /// <summary>
    /// Matches DISTKEY, an opening parenthesis, a name parsed by Name and a closing parenthesis,
    /// and passes all four pieces to CreateDistkeyOption. A missing token, a wrong token or a
    /// failed Name drops through to the reset at the end, which returns null.
    /// </summary>
    protected virtual RSDistkeyOption DistkeyOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token distkeyToken = null;
        Token leftParen = null;
        SqlName columnName = null;
        Token rightParen = null;
        // If MλAlloc gives no cursor, none of the matching runs and the method goes straight to
        // the reset and null return.
        if (s.MλAlloc(ref cursor))
        {
            // start keeps the root index so every failure path can rewind to where this rule
            // began.
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._DISTKEY, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    distkeyToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            leftParen = cursor.c.Value;
                            // Save marks the position before Name so that Rollback can undo
                            // whatever the child rule consumed if it fails.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            SqlName parsedName = Name(ref fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                // After a successful Name, Sync and Commit keep the child's
                                // progress, and the next MoveNext looks for the closing
                                // parenthesis after the name.
                                cursor.c.Sync();
                                cursor.c.Commit();
                                columnName = parsedName;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        rightParen = cursor.c.Value;
                                        // SyncParent is called only on the success path, right
                                        // before the node is built, and every rule below keeps
                                        // this same order.
                                        cursor.c.SyncParent();
                                        return CreateDistkeyOption(distkeyToken, leftParen, columnName, rightParen);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // All failed branches of the nested ifs end here, so the method leaves no partial match
        // behind.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Tries four forms in this order: COMPOUND SORTKEY columns, INTERLEAVED SORTKEY columns,
    /// SORTKEY columns with no prefix, and then, after a reset, SORTKEY AUTO. The first three share
    /// one loop steered by flags, and the column forms return CreateSortkeyColumns with prefix set
    /// to the matched prefix token or null.
    /// </summary>
    protected virtual RSSortkeyOption SortkeyOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token prefix = null;
        Token sortkeyToken = null;
        SqlColumnNameList columns = null;
        // interleavedTried and emptyTried each let their alternative start only once, so the
        // column branch runs at most three times before the loop exits.
        bool interleavedTried = false;
        bool emptyTried = false;
        bool tryColumns = false;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // This Save is the point that each later Restore in the loop returns to, so every
            // column alternative starts from the first token.
            cursor.c.Save();
            // An empty fragment skips both prefixes: emptyTried and tryColumns are set, so the
            // loop makes one column attempt and then stops.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                emptyTried = true;
                tryColumns = true;
            }
            else if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._COMPOUND, this, default(RObjectType)))
            {
                // When the first token is not COMPOUND, tryColumns stays false, so the loop goes
                // directly to the INTERLEAVED test on that same token.
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                prefix = cursor.c.Value;
                // With COMPOUND matched, the loop's first pass reads SORTKEY from the next token.
                tryColumns = true;
            }
        }
        else
        {
            cursor.c.Restore();
        }
        while (true)
        {
            if (tryColumns)
            {
                // The column branch needs SORTKEY and then a column list from ColumnNameList on a
                // child fragment; only a successful list returns from here.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SORTKEY, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        sortkeyToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlColumnNameList parsedColumns = ColumnNameList(ref fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedColumns))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            columns = parsedColumns;
                            cursor.c.SyncParent();
                            return CreateSortkeyColumns(prefix, sortkeyToken, columns);
                        }
                    }
                }
                // Once the unprefixed form has been tried, no alternative is left, so the attempt
                // is rolled back and the loop ends.
                if (emptyTried)
                {
                    cursor.c.Rollback();
                    break;
                }
                // Otherwise Restore returns to the saved starting point so the next alternative
                // reads the input again from its first token.
                cursor.c.Restore();
            }
            if (!interleavedTried)
            {
                interleavedTried = true;
                // This test reads the cursor's current token without MoveNext. For "INTERLEAVED
                // SORTKEY (a, b)", the COMPOUND test fails on INTERLEAVED, this test matches that
                // same token, and the continue reads SORTKEY from the next token.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INTERLEAVED, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    prefix = cursor.c.Value;
                    tryColumns = true;
                    continue;
                }
                MλFailed(cursor.c.Value);
            }
            // The unprefixed form: Restore, clear prefix and try the column branch once more. For
            // "SORTKEY (a)", both prefix tests fail on SORTKEY, then this pass reads SORTKEY again
            // and parses (a).
            if (!emptyTried)
            {
                emptyTried = true;
                cursor.c.Restore();
                prefix = null;
                tryColumns = true;
                continue;
            }
            // Reached only when both flags are already set and the column branch did not run in
            // this pass.
            cursor.c.Rollback();
            break;
        }
        // Rewinds before the last alternative; "SORTKEY AUTO" gets here when ColumnNameList fails
        // on AUTO during the unprefixed attempt.
        cursor.c.Reset(start);

        Token autoSortkeyToken = null;
        Token autoToken = null;
        // The same cursor variable is allocated again from the fragment, and start is read again
        // from the new cursor.
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SORTKEY, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    autoSortkeyToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._AUTO, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            autoToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            // Only SORTKEY directly followed by AUTO builds the auto node; any
                            // other second token leads to the reset and null.
                            return CreateSortkeyAuto(autoSortkeyToken, autoToken);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches exactly two keyword tokens, ENCODE then AUTO, with no child rule, and builds the
    /// node from both tokens.
    /// </summary>
    protected virtual RSEncodeTableOption EncodeTableOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token encodeToken = null;
        Token autoToken = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._ENCODE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    encodeToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._AUTO, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            autoToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateEncodeTableOption(encodeToken, autoToken);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches PARTITIONED and BY, then parses the rest with TableElementList on a child fragment.
    /// PARTITIONED comes from this parser's token set, while BY comes from the AnsiSql token set.
    /// </summary>
    protected virtual RSPartitionedBy PartitionedBy(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token partitionedToken = null;
        Token byToken = null;
        SqlTableElementList elements = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._PARTITIONED, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    partitionedToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            byToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            SqlTableElementList parsedElements = TableElementList(ref fragment);
                            // A failed element list is rolled back, and control then falls to the
                            // reset, so PARTITIONED BY with nothing valid after it returns null.
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedElements))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                elements = parsedElements;
                                cursor.c.SyncParent();
                                return CreatePartitionedBy(partitionedToken, byToken, elements);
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
    /// Matches ROW and FORMAT, then hands the rest to RowFormatOption, whose result is stored as
    /// the clause's option.
    /// </summary>
    protected virtual RSRowFormat RowFormat(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token rowToken = null;
        Token formatToken = null;
        RSRowFormatOption option = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    rowToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            formatToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            RSRowFormatOption parsedOption = RowFormatOption(in fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOption))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                option = parsedOption;
                                cursor.c.SyncParent();
                                return CreateRowFormat(rowToken, formatToken, option);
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
    /// Tries DelimitedFormat first and SerdeFormat second, and returns the first result that is not
    /// a fail, without wrapping it in another node.
    /// </summary>
    protected virtual RSRowFormatOption RowFormatOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // The delimited result is returned as it is, typed as the shared RSRowFormatOption.
            RSRowFormatDelimited delimited = DelimitedFormat(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(delimited))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return delimited;
            }
        }
        // Rewinds to start so SerdeFormat begins at the same tokens that DelimitedFormat was
        // given.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            RSRowFormatSerde serde = SerdeFormat(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(serde))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return serde;
            }
        }
        // Reached when neither alternative matched, and the method returns null.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches DELIMITED, a LINES or FIELDS keyword from LinesOrFieldsKeyword, TERMINATED, BY and a
    /// literal, in that order, and passes all five parts to CreateRowFormatDelimited.
    /// </summary>
    protected virtual RSRowFormatDelimited DelimitedFormat(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token delimitedToken = null;
        RSLinesOrFieldsKeyword keyword = null;
        Token terminatedToken = null;
        Token byToken = null;
        SqlLiteralExpr delimiter = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._DELIMITED, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    delimitedToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The keyword rule takes its own child fragment, so a failure there is undone
                    // with Rollback before falling to the reset.
                    RSLinesOrFieldsKeyword parsedKeyword = LinesOrFieldsKeyword(in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedKeyword))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        keyword = parsedKeyword;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._TERMINATED, this, default(RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                terminatedToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        byToken = cursor.c.Value;
                                        cursor.c.Save();
                                        // The same fragment variable is reused for the second
                                        // child rule; it is created again after a fresh Save.
                                        fragment = cursor.c.CreateFragment();
                                        SqlExpr expression = LiteralExpression(ref fragment);
                                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            // LiteralExpression returns a SqlExpr; only a
                                            // SqlLiteralExpr is accepted as the delimiter, and any
                                            // other expression falls through to the reset and
                                            // null.
                                            if (expression is SqlLiteralExpr literal)
                                            {
                                                delimiter = literal;
                                                cursor.c.SyncParent();
                                                return CreateRowFormatDelimited(delimitedToken, keyword, terminatedToken, byToken, delimiter);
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
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Consumes a single token that must be LINES or FIELDS and turns it into a node with
    /// ToLinesOrFields. LINES comes from this parser's token set and FIELDS from the Pg parser's
    /// set.
    /// </summary>
    protected virtual RSLinesOrFieldsKeyword LinesOrFieldsKeyword(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token keyword = null;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // With no token to read, the rule resets and returns null before any keyword test.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            // The Save before the tests gives the FIELDS failure path a point to Rollback to.
            cursor.c.Save();
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._LINES, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                matched = true;
            }
        }
        else
        {
            cursor.c.Restore();
        }
        if (!matched)
        {
            // FIELDS is tested on the same token LINES was tested on, with no MoveNext, so either
            // keyword consumes exactly one token.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._FIELDS, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            MλMatched(cursor.c.Value);
        }
        // The current token is the matched keyword in both branches, LINES or FIELDS, so one line
        // captures it.
        keyword = cursor.c.Value;
        cursor.c.SyncParent();
        return ToLinesOrFields(keyword);
    }

    /// <summary>
    /// Matches SERDE and a literal, then an optional clause parsed by WithSerdeProperties, and
    /// builds the node with CreateRowFormatSerde, with properties left null when that clause is
    /// absent.
    /// </summary>
    protected virtual RSRowFormatSerde SerdeFormat(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token serdeToken = null;
        SqlLiteralExpr serdeClass = null;
        RSWithSerdeProperties properties = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SERDE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    serdeToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The serde argument must be a literal; a non-literal expression leaves the if
                    // below unentered and leads to the reset and null.
                    SqlExpr expression = LiteralExpression(ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (expression is SqlLiteralExpr literal)
                        {
                            serdeClass = literal;
                            // The properties clause is optional: when WithSerdeProperties fails,
                            // Rollback and Restore undo the attempt and properties stays null, so
                            // the literal alone still yields a node.
                            cursor.c.Save();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            RSWithSerdeProperties parsedProperties = WithSerdeProperties(in fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedProperties))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                properties = parsedProperties;
                            }
                            // This success path is reached whether or not the properties clause
                            // matched, so SyncParent and the node build happen in both cases.
                            cursor.c.SyncParent();
                            return CreateRowFormatSerde(serdeToken, serdeClass, properties);
                        }
                    }
                }
            }
            // Reached when SERDE or the literal is missing, so the rule rewinds and returns null.
            cursor.c.Reset(start);
            return null;
        }
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateRowFormatSerde(serdeToken, serdeClass, properties);
    }
}
