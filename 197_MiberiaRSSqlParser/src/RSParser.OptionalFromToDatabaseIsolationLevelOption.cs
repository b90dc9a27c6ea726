/*
 * RSParser adds grammar productions on top of PgParser: an optional FROM list, a TOP literal,
 * PIVOT/UNPIVOT after a table reference, extra column definition options and a database isolation
 * level. Each method allocates a cursor over its fragment and tries its alternatives in order. For
 * each child production it saves the position, builds a fragment there, and on success runs Sync
 * and Commit; on failure it runs Rollback. Success ends with SyncParent and a node from a Create*
 * call; failure resets to rootIndex and returns null, which callers test with the AnyFail or
 * NullableFail matchers. AfterTableReference calls PivotUnPivotQuery, which in turn uses
 * IncludeExcludeNulls and SeqTableFactorOption.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.RS.Sql.Parser;

/// <summary>
/// Redshift overrides of parser production methods.
/// Includes PIVOT/UNPIVOT table reference parsing, TOP clause,
/// and encoding/distkey/sortkey column attributes.
/// </summary>
public partial class RSParser : PgParser
{
    /// <summary>
    /// OptionalFrom = FROM? FromElement {',' FromElement}
    /// </summary>
    protected virtual SqlFromClause OptionalFrom(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Tries the element list after a FROM keyword first, then the same list with no keyword
        // from the saved start. For "FROM a, b" the node gets the FROM token, elements [a, b] and
        // one comma separator. For "a, b" the first token fails the FROM test, the loop restores
        // to before "a" and parses keywordless, so fromToken is null.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        // Set once the keywordless attempt is under way, so the loop makes at most two attempts
        // before giving up.
        var withoutFromTried = false;
        var parseElements = false;
        Zenletia.Parsers.Coco.Token fromToken = null;
        IList<SqlFromElement> elements = null;
        IList<Zenletia.Parsers.Coco.Token> separators = null;
        if (s.MλAlloc(ref cursor))
        {
            // rootIndex is the position the failure path resets to before returning null.
            rootIndex = cursor.c.RootIndex;
            // This position, before the first token, is what Restore returns to for the
            // keywordless retry.
            cursor.c.Save();
            // With no token at all, the FROM test is skipped and the keywordless attempt is the
            // only one made.
            if (!cursor.c.MoveNext())
            {
                withoutFromTried = true;
                parseElements = true;
            }
            else if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType)) ?? false)
            {
                MλMatched(cursor.c.Value);
                fromToken = cursor.c.Value;
                parseElements = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }

        while (true)
        {
            if (parseElements)
            {
                cursor.c.Save();
                var elementsFragment = cursor.c.CreateFragment();
                // Seq parses FromElement items separated by commas, needing at least one and
                // allowing up to int.MaxValue, and fills elements and separators through ref.
                if (!NullableFail.MλIsFail(Seq<SqlFromElement, RSParser>(this, ref elementsFragment, (parser, fragment) => parser.FromElement(in fragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref separators, false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateFrom(fromToken, elements, separators);
                }

                // The failed attempt is dropped before either the keywordless retry or the final
                // failure path.
                cursor.c.Rollback();
            }

            if (withoutFromTried)
                break;

            // Back to before the first token. fromToken is cleared so a keywordless result never
            // carries the FROM token from the attempt that failed.
            cursor.c.Restore();
            withoutFromTried = true;
            fromToken = null;
            parseElements = true;
        }

        // Both attempts failed; the cursor goes back to rootIndex so the caller sees nothing
        // consumed.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// TopClause = TOP LiteralExpression
    /// </summary>
    protected virtual RSTopClause TopClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Matches TOP, then parses a LiteralExpression on a child fragment. A node is built only
        // when that expression is an SqlLiteralExpr. An expression of another type is committed,
        // but control then drops to the reset and the method returns null.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(Tokens._TOP, this, default(RObjectType)) ?? false)
                {
                    MλMatched(cursor.c.Value);
                    var topToken = cursor.c.Value;
                    cursor.c.Save();
                    var literalFragment = cursor.c.CreateFragment();
                    var expression = LiteralExpression(in literalFragment);
                    if (AnyFail.MλIsFail(expression))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (expression is SqlLiteralExpr literal)
                        {
                            cursor.c.SyncParent();
                            return CreateRSTopClause(topToken, literal);
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// After parsing a table reference, tries to parse PIVOT/UNPIVOT.
    /// </summary>
    protected override SqlTableReference AfterTableReference(SqlTableReference tr, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // A PIVOT or UNPIVOT suffix takes priority. The base override runs only when that attempt
        // fails, and it is handed the original fragment s rather than this cursor.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // Runs on a fragment of this cursor, from the same start as the base call. The pivot attempt has to leave the
            // position unchanged on failure so base.AfterTableReference starts at the same place.
            cursor.c.Save();
            var pivotFragment = cursor.c.CreateFragment();
            var pivotQuery = PivotUnPivotQuery(tr, in pivotFragment);
            if (!AnyFail.MλIsFail(pivotQuery))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return pivotQuery;
            }

            cursor.c.Rollback();
        }

        // Returning to rootIndex before delegating keeps the base call from starting after any
        // token the failed pivot attempt looked at.
        cursor.c.Reset(rootIndex);
        return base.AfterTableReference(tr, in s);
    }

    /// <summary>
    /// PivotUnPivotQuery = (PIVOT | UNPIVOT) IncludeExcludeNulls? TableFactorOptions
    /// </summary>
    protected virtual RSPivotUnPivotQuery PivotUnPivotQuery(SqlTableReference tr, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Tries PIVOT, then UNPIVOT on the same first token. Under each keyword it first tries the
        // null-handling clause followed by table factor options, then the options alone. The first
        // combination whose SeqTableFactorOption succeeds is returned, wrapping tr. Worst case is
        // two keywords times two shapes, four option parses in total.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        // Marks that the retry without IncludeExcludeNulls has started for the current keyword; it
        // is cleared again when the next keyword's attempt begins.
        var nullsSkipped = false;
        // Limits the outer loop to the PIVOT pass plus a single UNPIVOT pass.
        var unpivotTried = false;
        var keywordMatched = false;
        var startWithoutKeyword = false;
        Zenletia.Parsers.Coco.Token keyword = null;
        SqlIncludeExcludeNulls includeExcludeNulls = null;
        IList<ISqlTableFactorOption> options = null;
        // Holds the null-clause value from before the current keyword's attempt, so the retry
        // without the clause can put it back.
        var savedNulls = includeExcludeNulls;
        if (!s.MλAlloc(ref cursor))
        {
            startWithoutKeyword = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment has no keyword to test, so the method fails at once.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            // Saved with the first token current. The Restore after a failed keyword pass returns
            // here, so that same token is then tested against UNPIVOT.
            cursor.c.Save();
            if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PIVOT, this, default(RObjectType)) ?? false)
            {
                MλMatched(cursor.c.Value);
                keywordMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }

        while (true)
        {
            if (keywordMatched || startWithoutKeyword)
            {
                var tryOptions = false;
                if (keywordMatched)
                {
                    // Records whichever of PIVOT or UNPIVOT matched; it becomes part of the
                    // returned node.
                    keyword = cursor.c.Value;
                    // The outer of the two saves marks the spot right after the keyword, which the
                    // retry without the null clause restores to.
                    cursor.c.Save();
                    nullsSkipped = false;
                    savedNulls = includeExcludeNulls;
                    cursor.c.Save();
                    var nullsFragment = cursor.c.CreateFragment();
                    var nulls = IncludeExcludeNulls(in nullsFragment);
                    // On failure tryOptions stays false, so the inner loop's first pass skips the
                    // options and goes straight to the retry without the clause.
                    if (AnyFail.MλIsFail(nulls))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        includeExcludeNulls = nulls;
                        tryOptions = true;
                    }
                }

                while (true)
                {
                    if (tryOptions)
                    {
                        cursor.c.Save();
                        var optionsFragment = cursor.c.CreateFragment();
                        // SeqTableFactorOption fills options through its out parameter; success
                        // completes the whole production. If the null clause parsed but the
                        // options then fail, the retry restores to just after the keyword and
                        // parses options from there.
                        if (!AnyFail.MλIsFail(SeqTableFactorOption(in optionsFragment, out options)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreatePivotUnpivotQuery(tr, keyword, includeExcludeNulls, options);
                        }

                        cursor.c.Rollback();
                    }

                    // Both shapes failed under this keyword, so the inner loop ends.
                    if (nullsSkipped)
                        break;

                    nullsSkipped = true;
                    cursor.c.Restore();
                    // A null clause parsed in the failed first shape must not appear in the result
                    // of the shape without it, so the earlier value is restored.
                    includeExcludeNulls = savedNulls;
                    tryOptions = true;
                }

                // Drops the keyword attempt and returns the cursor to the first token for the
                // UNPIVOT test.
                cursor.c.Rollback();
                cursor.c.Restore();
                // Cleared so the next outer pass enters the option block only if UNPIVOT matches.
                keywordMatched = false;
                startWithoutKeyword = false;
            }

            if (unpivotTried)
                break;

            unpivotTried = true;
            // Value is the first token again here. This is the same token that was tested against
            // PIVOT, whether that test failed or the PIVOT pass failed later.
            if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNPIVOT, this, default(RObjectType)) ?? false)
            {
                MλMatched(cursor.c.Value);
                keywordMatched = true;
                continue;
            }

            MλFailed(cursor.c.Value);
            break;
        }

        // Neither keyword led to a full parse; the cursor goes back to rootIndex.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// PivotUnpivotBody = '(' Expr [AS alias] PivotForClause PivotInClause ')'
    /// </summary>
    protected virtual RSPivotUnpivotBody PivotUnpivotBody(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Matches '(' and then three child productions in order, each on a fragment made at the
        // current position: the expression with optional alias, the FOR clause and the IN clause.
        // It ends with ')'. No step is optional. Any failure rolls back that step and falls
        // through to the reset and null.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) ?? false)
                {
                    MλMatched(cursor.c.Value);
                    var leftParen = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var expression = ExpressionWithOptionalAsClause(in fragment, false);
                    if (AnyFail.MλIsFail(expression))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var forClause = PivotForClause(in fragment);
                        if (AnyFail.MλIsFail(forClause))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var inClause = PivotInClause(in fragment);
                            if (AnyFail.MλIsFail(inClause))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // The closing parenthesis is read directly from this cursor after
                                // the IN clause. Running out of tokens here also fails the whole
                                // body.
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) ?? false)
                                    {
                                        MλMatched(cursor.c.Value);
                                        var rightParen = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreatePivotUnpivotBody(leftParen, expression, forClause, inClause, rightParen);
                                    }

                                    MλFailed(cursor.c.Value);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// PivotForClause = FOR Name
    /// </summary>
    protected virtual RSPivotingForClause PivotForClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Needs FOR followed by a Name parsed on a child fragment. The node keeps both the FOR
        // token and the name; anything else resets to rootIndex and returns null.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)) ?? false)
                {
                    MλMatched(cursor.c.Value);
                    var forToken = cursor.c.Value;
                    cursor.c.Save();
                    var nameFragment = cursor.c.CreateFragment();
                    var name = Name(in nameFragment);
                    if (AnyFail.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreatePivotForClause(forToken, name);
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// PivotInClause = IN '(' Expr {',' Expr} ')'
    /// </summary>
    protected virtual RSPivotingInClause PivotInClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Needs IN and '(' read directly from the cursor, then a comma-separated list, then ')'.
        // For "IN (x, y)" the node gets expressions [x, y], one comma in separators, and both
        // parenthesis tokens.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        IList<SqlExpr> expressions = null;
        IList<Zenletia.Parsers.Coco.Token> separators = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)) ?? false)
                {
                    MλMatched(cursor.c.Value);
                    var inToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(cursor.c.Value);
                            var leftParen = cursor.c.Value;
                            cursor.c.Save();
                            var listFragment = cursor.c.CreateFragment();
                            // At least one item is required. Each item goes through
                            // ExpressionWithOptionalAsClause, so an item may carry an alias, and
                            // Seq fills expressions and separators through ref.
                            if (NullableFail.MλIsFail(Seq<SqlExpr, RSParser>(this, ref listFragment, (parser, fragment) => parser.ExpressionWithOptionalAsClause(in fragment, false), Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref separators, false, 1, int.MaxValue)))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) ?? false)
                                    {
                                        MλMatched(cursor.c.Value);
                                        var rightParen = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreatePivotInClause(inToken, leftParen, expressions, separators, rightParen);
                                    }

                                    // A list not followed by ')' fails the whole clause, even
                                    // though the list itself was committed.
                                    MλFailed(cursor.c.Value);
                                }
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    // -- Encoding and distribution attributes --

    /// <summary>
    /// Overrides base column definition options to add encoding, distkey,
    /// sortkey, and collate attributes for Redshift.
    /// </summary>
    protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Tries encoding, distkey, sortkey and collate options in that fixed order, each on a
        // fresh cursor from s, and returns the first that parses. The base options are tried last
        // with the untouched s. Because the first success wins, input that more than one child
        // accepts goes to the earlier one.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        Fragment<Zenletia.Parsers.Coco.Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var encode = EncodeOption(in fragment);
            if (AnyFail.MλIsFail(encode))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return encode;
            }
        }

        // Each alternative starts with a reset to rootIndex and a new MλAlloc from s, so it begins
        // at the start of s.
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var distkey = DistkeyColumnAttribute(in fragment);
            if (AnyFail.MλIsFail(distkey))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return distkey;
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var sortkey = SortkeyColumnAttribute(in fragment);
            if (AnyFail.MλIsFail(sortkey))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sortkey;
            }
        }

        cursor.c.Reset(rootIndex);

        // Collate is tried here before the base options, so a collate option is matched by this
        // override.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var collate = CollateOption(in fragment);
            if (AnyFail.MλIsFail(collate))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return collate;
            }
        }

        cursor.c.Reset(rootIndex);
        // None of the four alternatives parsed, so the inherited column options get the unchanged
        // fragment.
        return base.ColumnDefinitionOption(in s);
    }

    /// <summary>
    /// Parses database isolation level attributes:
    /// ISOLATION LEVEL (SERIALIZABLE | SNAPSHOT).
    /// </summary>
    protected virtual IPgDatabaseAttribute DatabaseIsolationLevelOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Matches ISOLATION, then LEVEL, then one level word, testing SERIALIZABLE before
        // SNAPSHOT. The node holds all three tokens. SNAPSHOT is compared with the same token that
        // failed SERIALIZABLE, without moving the cursor.
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var rootIndex = 0;
        // Set once the token after LEVEL has failed SERIALIZABLE, which sends control to the
        // SNAPSHOT test.
        var trySnapshot = false;
        Zenletia.Parsers.Coco.Token isolationToken = null;
        Zenletia.Parsers.Coco.Token levelToken = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            trySnapshot = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ISOLATION, this, default(RObjectType)) ?? false)
                {
                    MλMatched(cursor.c.Value);
                    isolationToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEVEL, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(cursor.c.Value);
                            levelToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                // Saved before the level word is compared; the SNAPSHOT failure
                                // path rolls this back.
                                cursor.c.Save();
                                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._SERIALIZABLE, this, default(RObjectType)) ?? false)
                                {
                                    MλMatched(cursor.c.Value);
                                    var serializableToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateDatabaseIsolationLevelOption(isolationToken, levelToken, serializableToken);
                                }

                                MλFailed(cursor.c.Value);
                                // Reached only when a token follows LEVEL. A missing ISOLATION, a
                                // missing LEVEL or no token after LEVEL leaves trySnapshot false,
                                // and control goes straight to the reset.
                                trySnapshot = true;
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }

        if (trySnapshot)
        {
            // Unlike the other keywords in this method, SNAPSHOT is looked up through the
            // unqualified Tokens class.
            if (cursor.c.Value?.MλMatch(Tokens._SNAPSHOT, this, default(RObjectType)) ?? false)
            {
                MλMatched(cursor.c.Value);
                var snapshotToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateDatabaseIsolationLevelOption(isolationToken, levelToken, snapshotToken);
            }

            MλFailed(cursor.c.Value);
            // Neither level word matched, so the saved position is dropped before the reset to
            // rootIndex.
            cursor.c.Rollback();
        }

        cursor.c.Reset(rootIndex);
        return null;
    }
}
