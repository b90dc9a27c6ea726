/*
 * Recursive-descent rules for CREATE SYNONYM and for PIVOT/UNPIVOT table operations with their
 * FOR, IN and WITH sub-clauses, added to the partial SqlParser. The rules match keyword tokens one
 * at a time with MλMatch and hand a fresh fragment to a sub-rule such as Name or ForClause. Each
 * sub-rule call is bracketed by Save, then either Rollback on failure or Sync and Commit on
 * success. A rule that completes calls SyncParent and builds its node through a Create… factory;
 * when a match fails after the cursor is opened, it calls Reset with the root index it recorded
 * and returns null. PivotUnpivotClause calls ForClause, which calls PivotColumnList and
 * PivotInClause, passing an isUnpivot flag down to ItemSequenceOrSubquery.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Token = Zenletia.Parsers.Coco.Token;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
{
    /// <summary>
    /// Parses CREATE SYNONYM name FOR name. For tokens CREATE SYNONYM a FOR b, the two Name calls
    /// yield a and b, and all five parts go to CreateCreateSynonym. A missing FOR or a failed
    /// second Name ends at the Reset below with null.
    /// </summary>
    protected virtual SqlCreateSynonym CreateSynonym(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        // If no cursor can be allocated over s, the rule fails at once, without recording root or
        // calling Reset.
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        // root is captured before any MoveNext so the final Reset can return to where this attempt
        // began, whichever branch failed.
        var root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            // A null Value is treated as a mismatch and reported through MλFailed, the same as a
            // token of the wrong kind.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                // Matched tokens are kept so the factory can place the exact source tokens in the
                // node.
                var createToken = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SYNONYM, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var synonymToken = cursor.c.Value;
                        // Save marks the position before Name runs on a fragment created from the
                        // cursor. In this rule, each such mark is closed either by Rollback on
                        // failure or by Sync plus Commit on success.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var synonymName = Name(in fragment);
                        if (MatcherOps.MλIsFail(synonymName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // Sync and Commit accept the Name result before the FOR keyword is
                            // read; the result itself is passed unchanged to the factory.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default))
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    var forToken = cursor.c.Value;
                                    cursor.c.Save();
                                    // The fragment variable is reused, but a new fragment is
                                    // created at the cursor's current position for the target
                                    // name.
                                    fragment = cursor.c.CreateFragment();
                                    var targetName = Name(in fragment);
                                    if (MatcherOps.MλIsFail(targetName))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        // SyncParent runs only on the success path, just before
                                        // the node is built; failing paths skip it and reach Reset
                                        // instead.
                                        cursor.c.SyncParent();
                                        return CreateCreateSynonym(createToken, synonymToken, synonymName, forToken, targetName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every failing branch of this rule ends here, returning the cursor to the root index
        // recorded at the start.
        cursor.c.Reset(root);
        return null;
    }
    
    protected virtual SqlPivotUnpivotClause PivotUnpivotClause(SqlTableReference tableReference, in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        // These locals are written by the local functions below, which capture them, and carry the
        // results of MatchPivotRightParen and MatchUnpivotColumns out to the factory calls.
        Token pivotRightParen = null;
        Token unpivotLeftParen = null;
        var valueColumns = default(Choice<SqlName, SqlColumnNameList>);
        SqlPivotForClause unpivotFor = null;
        Token unpivotRightParen = null;

        // Matches the closing parenthesis of PIVOT ( … ). It is a local function because it may be
        // tried twice, once after a WITH list and once without one. It sets pivotRightParen only
        // when the token matches.
        bool MatchPivotRightParen()
        {
            if (!cursor.c.MoveNext())
            {
                return false;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
            {
                MλFailed(cursor.c.Value);
                return false;
            }
            MλMatched(cursor.c.Value);
            pivotRightParen = cursor.c.Value;
            return true;
        }

        // Matches the parenthesized column, FOR and closing-parenthesis part of UNPIVOT. Returns
        // after a keyword mismatch do no cleanup themselves; the caller handles that with Restore
        // or Rollback. A successful run assigns all four captured locals, so values left by a
        // failed first attempt never reach CreateUnpivotOperation.
        bool MatchUnpivotColumns()
        {
            if (!cursor.c.MoveNext())
            {
                return false;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
            {
                MλFailed(cursor.c.Value);
                return false;
            }
            MλMatched(cursor.c.Value);
            unpivotLeftParen = cursor.c.Value;
            cursor.c.Save();
            var columnFragment = cursor.c.CreateFragment();
            var parsedColumns = NameOrNameList(in columnFragment);
            if (MatcherOps.MλIsFail(parsedColumns))
            {
                cursor.c.Rollback();
                return false;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            valueColumns = parsedColumns;
            // A non-failing result that holds neither alternative of the Choice is still treated
            // as a failure.
            if (!valueColumns.HasValue1 && !valueColumns.HasValue2)
            {
                return false;
            }
            cursor.c.Save();
            columnFragment = cursor.c.CreateFragment();
            // true selects the UNPIVOT form of the FOR clause, which ForClause forwards to
            // PivotInClause and on to ItemSequenceOrSubquery.
            var parsedFor = ForClause(in columnFragment, true);
            if (MatcherOps.MλIsFail(parsedFor))
            {
                cursor.c.Rollback();
                return false;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            unpivotFor = parsedFor;
            if (!cursor.c.MoveNext())
            {
                return false;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
            {
                MλFailed(cursor.c.Value);
                return false;
            }
            MλMatched(cursor.c.Value);
            unpivotRightParen = cursor.c.Value;
            return true;
        }

        // First alternative: PIVOT ( aggregates FOR … [WITH …] ) [AS alias [columns]].
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        var root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PIVOT, this, default))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                var pivotToken = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var leftParen = cursor.c.Value;
                        IList<SqlAggregateExpressionAs> aggregates = null;
                        IList<Token> separators = null;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Seq parses AggregateExpressionAs items with Tokens._COMMA between them,
                        // filling aggregates with the items and separators with the commas through
                        // ref. Its result is tested with the nullable variant of MλIsFail.
                        if (NullableMatcherOps.MλIsFail(Seq<SqlAggregateExpressionAs, SqlParser>(this, ref fragment, (p, s2) => p.AggregateExpressionAs(in s2), Tokens._COMMA, ref aggregates, ref separators, 
                            false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // false selects the PIVOT form of the FOR clause.
                            var forClause = ForClause(in fragment, false);
                            if (MatcherOps.MλIsFail(forClause))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // Two marks are set. The inner one is closed by the WITH attempt
                                // below; the outer one is what Restore returns to if the WITH path
                                // cannot be completed.
                                cursor.c.Save();
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                var withList = WithAggregateFunctionList(in fragment);
                                var withParsed = !MatcherOps.MλIsFail(withList);
                                if (withParsed)
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                }
                                else
                                {
                                    cursor.c.Rollback();
                                    withList = null;
                                }

                                // The closing parenthesis is tried after the WITH list only when
                                // the list parsed. For input ending WITH … ), both steps succeed.
                                // For input ending just ), the WITH parse fails, closed stays
                                // false, and the retry below matches the parenthesis with withList
                                // null.
                                var closed = withParsed && MatchPivotRightParen();
                                if (!closed)
                                {
                                    // Restore returns to the outer mark so the right parenthesis
                                    // is retried right after the FOR clause. Any WITH list that
                                    // was found is dropped, because the parenthesis did not follow
                                    // it.
                                    cursor.c.Restore();
                                    withList = null;
                                    closed = MatchPivotRightParen();
                                }

                                if (!closed)
                                {
                                    // Neither path found the right parenthesis, so the PIVOT
                                    // attempt fails and falls through to Reset.
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    // The AS clause and column list are optional: a failure here
                                    // still builds the pivot, with alias or columns left null.
                                    SqlAsClause alias = null;
                                    SqlColumnNameList columns = null;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var parsedAlias = AsClause(in fragment);
                                    if (MatcherOps.MλIsFail(parsedAlias))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        alias = parsedAlias;
                                        // As with WITH, two marks are set. On failure, Rollback
                                        // closes the inner mark and Restore returns to the outer
                                        // one, so a column list is kept only when it directly
                                        // follows a parsed alias.
                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var parsedColumns = ColumnNameList(in fragment);
                                        if (MatcherOps.MλIsFail(parsedColumns))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            columns = parsedColumns;
                                        }
                                    }
                                    cursor.c.SyncParent();
                                    return CreatePivotOperation(pivotToken, leftParen, aggregates, separators, forClause, withList, pivotRightParen, alias, columns);
                                }
                            }
                        }
                    }
                }
            }
        }
        // The PIVOT attempt failed, so the cursor is reset to root and a new cursor is allocated
        // over the same s. Both alternatives therefore start at the same token.
        cursor.c.Reset(root);

        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            // Second alternative: UNPIVOT [nulls clause] ( columns FOR … ) [AS alias [columns]].
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._UNPIVOT, this, default))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                var unpivotToken = cursor.c.Value;
                // Same double mark as the WITH list in PIVOT: IncludeExcludeNulls is optional, and
                // the columns are retried without it.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var nulls = IncludeExcludeNulls(in fragment);
                var nullsParsed = !MatcherOps.MλIsFail(nulls);
                if (nullsParsed)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
                else
                {
                    cursor.c.Rollback();
                    nulls = null;
                }

                // When a nulls clause parsed, the columns are tried after it; if that fails,
                // Restore goes back before the nulls clause and MatchUnpivotColumns runs again
                // with nulls set to null. For UNPIVOT ( v FOR … ), IncludeExcludeNulls fails, the
                // short-circuit skips the first call, and only the retry runs.
                var columnsParsed = nullsParsed && MatchUnpivotColumns();
                if (!columnsParsed)
                {
                    cursor.c.Restore();
                    nulls = null;
                    columnsParsed = MatchUnpivotColumns();
                }

                if (!columnsParsed)
                {
                    // No attempt produced the parenthesized column part, so UNPIVOT fails too, and
                    // the method returns null after Reset.
                    cursor.c.Rollback();
                }
                else
                {
                    SqlAsClause alias = null;
                    SqlColumnNameList columns = null;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedAlias = AsClause(in fragment);
                    if (MatcherOps.MλIsFail(parsedAlias))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        alias = parsedAlias;
                        cursor.c.Save();
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var parsedColumns = ColumnNameList(in fragment);
                        if (MatcherOps.MλIsFail(parsedColumns))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            columns = parsedColumns;
                        }
                    }
                    cursor.c.SyncParent();
                    // unpivotLeftParen, valueColumns, unpivotFor and unpivotRightParen hold the
                    // values from the last, successful run of MatchUnpivotColumns.
                    return CreateUnpivotOperation(unpivotToken, nulls, unpivotLeftParen, valueColumns, unpivotFor, unpivotRightParen, alias, columns);
                }
            }
        }
        cursor.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses FOR, pivot columns, then the IN clause. isUnpivot is not interpreted here, only
    /// forwarded to PivotInClause.
    /// </summary>
    protected virtual SqlPivotForClause ForClause(in Fragment<Token> s, bool isUnpivot)
    {
        var cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        var root = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default)) {
                MλFailed(cursor.c.Value);
            } else {
                MλMatched(cursor.c.Value);
                var forToken = cursor.c.Value;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // PivotColumnList reads the columns after FOR; its result is passed unchanged to
                // CreatePivotForClause.
                var pivotColumns = PivotColumnList(in fragment);
                if (MatcherOps.MλIsFail(pivotColumns)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var inClause = PivotInClause(in fragment, isUnpivot);
                    if (MatcherOps.MλIsFail(inClause)) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreatePivotForClause(forToken, pivotColumns, inClause);
                    }
                }
            }
        }
        cursor.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Wraps NameOrNameList without matching any keyword. A Choice holding neither HasValue1 nor
    /// HasValue2 falls through to Reset and returns null, the same as a failed parse.
    /// </summary>
    protected virtual ISqlPivotColumn PivotColumnList(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        var root = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        var names = NameOrNameList(in fragment);
        if (MatcherOps.MλIsFail(names)) {
            cursor.c.Rollback();
        } else {
            cursor.c.Sync();
            cursor.c.Commit();
            if (names.HasValue1 || names.HasValue2) {
                cursor.c.SyncParent();
                return CreatePivotNameColumnList(names);
            }
        }
        cursor.c.Reset(root);
        return null;
    }
    
    /// <summary>
    /// Parses WITH followed by comma-separated AliasedAggregateFunction items through Seq. Seq
    /// fills functions and separators by ref, and both go to CreateWithAggregateFunctionList.
    /// </summary>
    protected virtual SqlWithAggregateFunctionList WithAggregateFunctionList(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        var root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                var withToken = cursor.c.Value;
                IList<SqlAliasedAggregateFunction> functions = null;
                IList<Token> separators = null;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                if (!NullableMatcherOps.MλIsFail(Seq<SqlAliasedAggregateFunction, SqlParser>(this, ref fragment, (p, s2) => p.
                        AliasedAggregateFunction(in s2), Tokens._COMMA, ref functions, ref separators, 
                        false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateWithAggregateFunctionList(withToken, functions, separators);
                }
                
                // Seq failed, so Rollback closes the mark and the method falls through to Reset,
                // leaving the WITH token unconsumed for the caller.
                cursor.c.Rollback();
            }
        }
        cursor.c.Reset(root);
        return null;
    }
    
    /// <summary>
    /// Parses IN ( items ), where the items come from ItemSequenceOrSubquery, which receives
    /// isUnpivot. The IN token and both parenthesis tokens are kept for CreatePivotInClause.
    /// </summary>
    protected virtual SqlPivotInClause PivotInClause(in Fragment<Token> s, bool isUnpivot)
    {
        var cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
        {
            return null;
        }

        var root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._IN, this, default))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                var inToken = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var leftParen = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var items = ItemSequenceOrSubquery(in fragment, isUnpivot);
                        if (MatcherOps.MλIsFail(items))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    var rightParen = cursor.c.Value;
                                    // No sub-rule follows the right parenthesis, so SyncParent is
                                    // the only step before the node is built.
                                    cursor.c.SyncParent();
                                    return CreatePivotInClause(inToken, leftParen, items, rightParen);
                                }
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(root);
        return null;
    }
}
