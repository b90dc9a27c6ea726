/*
 * Extends the ANSI CREATE TABLE grammar with PostgreSQL-specific rules: inheritance, an
 * access-method USING clause, PARTITION BY with its strategy and key elements, the With/WithOut
 * table options and the TableSpace rule, plus a DROP commit action and partition bound values.
 * Most methods follow the same shape. They allocate a cursor over the incoming token fragment and
 * record its root index as start. They then match tokens one by one, running each sub-rule on a
 * fragment created from the cursor: after a Save, a success is settled by Sync and Commit and a
 * failure by Rollback. On success they call SyncParent and pass the matched tokens and nodes to a
 * Create… factory. On failure they Reset to start and return null, so the caller can try its next
 * alternative on the same tokens.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Parses a partition bound value as three ordered alternatives: MINVALUE with an optional
    /// literal, MAXVALUE with an optional literal, or a bare literal. maxValueTried and
    /// noKeywordTried mark alternatives already spent, so the loop runs at most three times.
    /// parseLiteral and tryEmptyExpression choose which step runs next. A node is built whenever a
    /// keyword or a literal was found, so MINVALUE alone yields a node with a null expression. A
    /// bare attempt with no literal resets to start and returns null.
    /// </summary>
    protected virtual PgBoundExpr BoundExpr(in Fragment<Token> s)
    {
        var maxValueTried = false;
        var noKeywordTried = false;
        var start = 0;
        var sliceStart = 0;
        Token keyword = null;
        var slice = default(Slice<Token>);
        SqlExpr expression = null;
        // These are the fallbacks used when an optional literal fails or the keyword alternative
        // is abandoned. savedKeyword is never reassigned and stays null, so restoring it clears
        // any MINVALUE or MAXVALUE token.
        SqlExpr savedExpression = expression;
        Token savedKeyword = keyword;
        bool parseLiteral;
        bool tryEmptyExpression;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            // This Save marks the point before the first token. The bare-literal alternative later
            // Restores to it, so the literal is read from the first token.
            cursor.c.Save();
            // On an empty fragment both keyword alternatives are skipped. noKeywordTried is set,
            // so a failed literal ends the method with null instead of looping again.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                noKeywordTried = true;
                parseLiteral = true;
            }
            else
            {
                var minValue = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._MINVALUE, this, default(RObjectType));
                if (minValue)
                {
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    parseLiteral = true;
                }
                else
                {
                    // The non-MINVALUE token stays current, because the MAXVALUE test below checks
                    // this same token without advancing.
                    MλFailed(cursor.c.Value);
                    parseLiteral = false;
                }
            }
            tryEmptyExpression = false;
        }
        else
        {
            parseLiteral = false;
            tryEmptyExpression = true;
        }

        while (true)
        {
            if (parseLiteral)
            {
                // Records where the literal begins, one past the current root index; both slice
                // creations below start from it.
                sliceStart = cursor.c.RootIndex + 1;
                // Two Saves are taken. The inner one is settled by Commit or Rollback around
                // LiteralExpression. The outer one is what the empty-expression step Restores to
                // when the literal is treated as absent.
                cursor.c.Save();
                savedExpression = expression;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var literal = LiteralExpression(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expression = literal;
                    cursor.c.CreateSlice(sliceStart, out slice);
                    // For example, MINVALUE 5 arrives here with both parts set, while a bare
                    // literal arrives with keyword null.
                    if (keyword != null || expression != null)
                    {
                        cursor.c.SyncParent();
                        return CreateBoundExpr(keyword, expression);
                    }
                }
                // Reached when the literal failed, or parsed yet left both parts null; the next
                // step decides whether the keyword alone is enough.
                tryEmptyExpression = true;
            }

            if (tryEmptyExpression)
            {
                // Returns to the point before the literal attempt and puts back the expression
                // held before it, dropping anything the attempt consumed.
                cursor.c.Restore();
                expression = savedExpression;
                cursor.c.CreateSlice(sliceStart, out slice);
                // For example, MAXVALUE followed by a token that is not a literal returns a node
                // holding MAXVALUE with a null expression.
                if (keyword != null || expression != null)
                {
                    cursor.c.SyncParent();
                    return CreateBoundExpr(keyword, expression);
                }
                cursor.c.Rollback();
                // The bare-literal alternative is the last one, so its failure means nothing is
                // left to try.
                if (noKeywordTried)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Restore();
            }

            // Whichever alternative is chosen below, the next pass starts with the literal
            // attempt.
            parseLiteral = true;
            tryEmptyExpression = false;
            if (!maxValueTried)
            {
                maxValueTried = true;
                // Tests the token that just failed MINVALUE. There is no MoveNext here, so after a
                // match the literal is read from the following token.
                var maxValue = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._MAXVALUE, this, default(RObjectType));
                if (maxValue)
                {
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    continue;
                }
                MλFailed(cursor.c.Value);
            }
            // Third alternative: rewind to before the first token and clear the keyword, so the
            // whole input is parsed as a plain literal.
            if (!noKeywordTried)
            {
                noKeywordTried = true;
                cursor.c.Restore();
                keyword = savedKeyword;
                continue;
            }
            // Every alternative has been spent, so the cursor is undone and no match is reported.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
    }

    /// <summary>
    /// Override to support PostgreSQL inheritance, USING clause and PARTITION BY clause.
    /// </summary>
    protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
    {
        // start is shared by all attempts; each attempt sets it to its own cursor's root index
        // before it may need to reset.
        var start = 0;
        Fragment<Token> fragment;

        // Alternatives are tried in a fixed order: inheritance, USING, PARTITION BY, With/WithOut,
        // then TableSpace. The first one that succeeds is returned and the rest are never tried,
        // so the order decides which rule wins when two could start at the same token.
        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var inherits = Inherits(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(inherits))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return inherits;
            }
        }
        // Rewinds so the next alternative starts from the same token as this one did.
        cursor.c.Reset(start);

        if (s.MλAlloc(out cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var usingOption = UsingOption(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingOption))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return usingOption;
            }
        }
        cursor.c.Reset(start);

        // PARTITION BY is tried before the base options, so a leading PARTITION token is claimed
        // here first.
        if (s.MλAlloc(out cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var partitionBy = PartitionBy(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionBy))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return partitionBy;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(out cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var withTableOption = WithTableOption(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(withTableOption))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return withTableOption;
            }
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(out cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var tableSpace = TableSpace(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tableSpace))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return tableSpace;
            }
        }
        cursor.c.Reset(start);

        // When no PostgreSQL option matches, the inherited ANSI options are tried on the unchanged
        // fragment s. enableRecovery is used only by this fallback.
        return base.CreateTableOptions(in s, enableRecovery);
    }

    /// <summary>
    /// Override to support PostgreSQL DROP commit action.
    /// </summary>
    protected override ISqlCommitAction CommitAction(in Fragment<Token> s)
    {
        var start = 0;

        // Matches a single DROP token. Any other token, or an empty fragment, rewinds and falls
        // back to the inherited commit actions.
        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                var matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var drop = cursor.c.Value;
                    // DROP is complete on its own, so the node is built straight from that one
                    // token.
                    cursor.c.SyncParent();
                    return CreateDropCommitAction(drop);
                }
            }
        }
        cursor.c.Reset(start);
        return base.CommitAction(in s);
    }

    /// <summary>
    /// Parses INHERITS ( name [, name ...] ) into a node that keeps every token, including the
    /// keyword, both parentheses and the separating commas.
    /// </summary>
    protected virtual PgInherits Inherits(in Fragment<Token> s)
    {
        var start = 0;
        Token inheritsKeyword = null;
        Token leftParen = null;
        IList<SqlName> names = null;
        IList<Token> commas = null;
        Token rightParen = null;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                var inheritsMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._INHERITS, this, default(RObjectType));
                if (!inheritsMatched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    inheritsKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        var leftParenMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                        if (!leftParenMatched)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            leftParen = cursor.c.Value;
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            // Seq reads Name elements separated by commas into names and commas,
                            // needing at least one and allowing up to int.MaxValue. For example,
                            // INHERITS (a, b) yields names [a, b] and one comma.
                            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlName, PgParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, PgParser>((parser, element) => parser.Name(element)), AnsiTokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                            {
                                // A failed name list fails the whole clause at once; the cursor is
                                // rewound to start rather than falling through.
                                cursor.c.Rollback();
                                cursor.c.Reset(start);
                                return null;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                var rightParenMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                if (!rightParenMatched)
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    rightParen = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateInherits(inheritsKeyword, leftParen, names, commas, rightParen);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached when INHERITS, either parenthesis or a token is missing; the cursor goes back to
        // where it started.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses USING followed by exactly one name, kept as accessMethod. A USING without a valid
    /// name rewinds and returns null, so CreateTableOptions moves on to PARTITION BY.
    /// </summary>
    protected virtual PgUsing UsingOption(in Fragment<Token> s)
    {
        var start = 0;
        Token usingKeyword = null;
        SqlName accessMethod = null;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                var usingMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._USING, this, default(RObjectType));
                if (!usingMatched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    usingKeyword = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var name = Name(fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        accessMethod = name;
                        cursor.c.SyncParent();
                        return CreateUsing(usingKeyword, accessMethod);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses PARTITION BY strategy ( element [, element ...] ). The strategy comes from
    /// ListOrRangeOrHashKeyword and each element comes from DeclareElement.
    /// </summary>
    protected virtual PgPartitionBy PartitionBy(in Fragment<Token> s)
    {
        var start = 0;
        Token partitionKeyword = null;
        Token byKeyword = null;
        PgRangeOrListOrHashKeyword strategy = null;
        Token leftParen = null;
        IList<ISqlPartitionByElement> elements = null;
        IList<Token> commas = null;
        Token rightParen = null;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                var partitionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType));
                if (!partitionMatched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    partitionKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        var byMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._BY, this, default(RObjectType));
                        if (!byMatched)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            byKeyword = cursor.c.Value;
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            var parsedStrategy = ListOrRangeOrHashKeyword(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedStrategy))
                            {
                                // A missing strategy keyword only rolls back this sub-parse;
                                // control then reaches the final reset and null is returned.
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                strategy = parsedStrategy;
                                if (cursor.c.MoveNext())
                                {
                                    var leftParenMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                                    if (!leftParenMatched)
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        leftParen = cursor.c.Value;
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        // At least one key element is required. For example,
                                        // PARTITION BY RANGE (a, b) gives elements [a, b] and one
                                        // comma.
                                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<ISqlPartitionByElement, PgParser>(this, ref fragment, new BaseParser.SequenceElementParser<ISqlPartitionByElement, PgParser>((parser, element) => parser.DeclareElement(in element)), AnsiTokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                                        {
                                            // A bad element list ends the clause at once with the
                                            // cursor rewound to start.
                                            cursor.c.Rollback();
                                            cursor.c.Reset(start);
                                            return null;
                                        }
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        if (cursor.c.MoveNext())
                                        {
                                            var rightParenMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                            if (!rightParenMatched)
                                            {
                                                MλFailed(cursor.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(cursor.c.Value);
                                                rightParen = cursor.c.Value;
                                                cursor.c.SyncParent();
                                                return CreatePartitionBy(partitionKeyword, byKeyword, strategy, leftParen, elements, commas, rightParen);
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
    /// Tests one token against RANGE, then LIST, then HASH. All three checks look at the same
    /// current token, and the first match is handed to ToRangeOrListOrHash.
    /// </summary>
    protected virtual PgRangeOrListOrHashKeyword ListOrRangeOrHashKeyword(in Fragment<Token> s)
    {
        var start = 0;
        bool matched;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            // No token at all means no strategy, so the method rewinds and returns null before any
            // keyword test.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RANGE, this, default(RObjectType));
            if (matched)
            {
                MλMatched(cursor.c.Value);
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        else
        {
            cursor.c.Restore();
            matched = false;
        }

        if (!matched)
        {
            // LIST is taken from the PostgreSQL token set, while RANGE and HASH come from the ANSI
            // tokens.
            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LIST, this, default(RObjectType));
            if (matched)
            {
                MλMatched(cursor.c.Value);
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }

        if (!matched)
        {
            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._HASH, this, default(RObjectType));
            if (matched)
            {
                MλMatched(cursor.c.Value);
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }

        // None of the three keywords matched, so the Save taken before the tests is rolled back
        // and the cursor reset.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        var keyword = cursor.c.Value;
        cursor.c.SyncParent();
        return ToRangeOrListOrHash(keyword);
    }

    /// <summary>
    /// Parses one partition key element: a required expression, then an optional Collate clause,
    /// then an optional trailing name. Only a failed expression makes the element fail; the other
    /// two parts stay null when absent.
    /// </summary>
    protected virtual PgPartitionByElement DeclareElement(in Fragment<Token> s)
    {
        var start = 0;
        SqlExpr expression = null;
        SqlCollate collation = null;
        SqlCollate savedCollation = collation;
        SqlName name = null;
        SqlName savedName = name;

        if (!s.MλAlloc(out var cursor))
        {
            cursor.c.Restore();
            name = savedName;
            cursor.c.SyncParent();
            return CreatePartitionByElement(expression, collation, name);
        }

        start = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        var parsedExpression = Expression(fragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedExpression))
        {
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        expression = parsedExpression;

        // For this optional part, a failed Collate is undone by Rollback, then Restore to the
        // outer Save. That puts the cursor back just after the expression, and collation keeps its
        // previous null value.
        cursor.c.Save();
        savedCollation = collation;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var parsedCollation = Collate(fragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedCollation))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
            collation = savedCollation;
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            collation = parsedCollation;
        }

        // Same pattern for the trailing name: on failure the cursor returns to just after the
        // collation, or after the expression if there was no collation.
        cursor.c.Save();
        savedName = name;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var parsedName = Name(fragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
            name = savedName;
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            name = parsedName;
        }

        // For example, an element made of a bare expression produces a node with collation and
        // name both null.
        cursor.c.SyncParent();
        return CreatePartitionByElement(expression, collation, name);
    }

    /// <summary>
    /// Tries the With rule first, then WithOut, each from the same start position. It returns null
    /// if neither matches, so CreateTableOptions goes on to TableSpace.
    /// </summary>
    protected virtual PgWithTableOption WithTableOption(in Fragment<Token> s)
    {
        var start = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(out var cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var withClause = With(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(withClause))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return withClause;
            }
        }
        // Rewinds so WithOut sees the same first token that With rejected.
        cursor.c.Reset(start);

        if (s.MλAlloc(out cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var withOutClause = WithOut(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(withOutClause))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return withOutClause;
            }
        }
        // Neither form matched; the cursor is back at start for the caller's next alternative.
        cursor.c.Reset(start);
        return null;
    }
}
