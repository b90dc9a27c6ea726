/*
 * Parses T-SQL OPTIMIZE FOR query hints, correlation names and routine arguments from a token
 * fragment, as ordered alternatives with backtracking. OptimizeForQueryHint matches OPTIMIZE and
 * FOR and then OptimizeForValue. That rule tries OptimizeForUnknown first and then a
 * parenthesized, comma-separated list of OptimizeForVariableItem. Each item is an AtName, an
 * optional '=' and then OptimizeForVariableItemExpr. Every rule allocates a cursor from its
 * fragment, records RootIndex, calls Save before a sub-rule, Rollback when it fails, Sync and
 * Commit when it succeeds, and SyncParent before returning a node. Before a null return or the
 * next alternative it calls Reset(rootIndex); a null or default result means the rule did not
 * match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Parses one item of the OPTIMIZE FOR list: an AtName, then an optional '=' token, then an
    /// OptimizeForVariableItemExpr. Bit 1 of num records whether the form without the '=' has been
    /// tried. The first pass keeps the '=' if it matched. If that pass fails, a second pass
    /// restores the cursor to the Save taken after the name and parses the expression with no '='
    /// token. Trace: for name '=' expr, the first pass returns an item built with the '=' token.
    /// For name expr, '=' fails to match, so the loop restores and retries, and the item is built
    /// with a null token.
    /// </summary>
    protected virtual TSqlOptimizeForVariableItem OptimizeForVariableItem(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint num = 0u;
        int rootIndex = 0;
        SqlName atName = null;
        SqlName name = null;
        Token token = null;
        Choice<TSqlOptimizeForUnknown, SqlExpr> exprResult = default(Choice<TSqlOptimizeForUnknown, SqlExpr>);
        Choice<TSqlOptimizeForUnknown, SqlExpr> choice = default(Choice<TSqlOptimizeForUnknown, SqlExpr>);
        // Keeps the token value from before the optional '=' (null here), so a retry can clear any
        // '=' matched on the first pass.
        Token savedToken = token;
        bool parseExpr = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // If the leading name fails, nothing else is attempted and the cursor is reset to
            // where this rule started.
            atName = AtName(cursor.c.CreateFragment());
            if (atName.MλIsFail())
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            name = atName;
            // This Save marks the position right after the name, which the retry in the loop
            // restores to.
            cursor.c.Save();
            // With no token after the name, there is no '=' to try, so the bit is set at once and
            // the only pass parses the expression directly.
            if (!cursor.c.MoveNext())
            {
                num |= 1u;
                parseExpr = true;
            }
            else
            {
                // Clearing the bit leaves one retry without '=' available if this pass fails.
                num &= 0xFFFFFFFEu;
                savedToken = token;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    token = cursor.c.Value;
                    parseExpr = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        // Runs at most twice: once with the '=' consumed when it matched, and once more after
        // Restore without it. The second pass sets the bit, so a second failure falls through to
        // the final reset.
        while (true)
        {
            if (parseExpr)
            {
                cursor.c.Save();
                exprResult = OptimizeForVariableItemExpr(cursor.c.CreateFragment());
                if (exprResult.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    choice = exprResult;
                    // A default Choice has neither side set. In that case the result is not
                    // returned and control falls through to the retry check.
                    if (choice.HasValue1 || choice.HasValue2)
                    {
                        cursor.c.SyncParent();
                        return CreateOptimizeForVariableItem(name, token, choice);
                    }
                }
            }
            // Reached when the '=' did not match or the expression after it failed, provided the
            // no-'=' form has not been tried yet.
            if ((num & 1u) == 0)
            {
                cursor.c.Restore();
                num |= 1u;
                token = savedToken;
                parseExpr = true;
                continue;
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }

    /// <summary>
    /// Chooses between the OptimizeForUnknown alternative and a general Expression, in that order.
    /// The first alternative that succeeds is returned wrapped in the Choice. Because
    /// OptimizeForUnknown is tried first, input it accepts is never read as an expression.
    /// </summary>
    protected virtual Choice<TSqlOptimizeForUnknown, SqlExpr> OptimizeForVariableItemExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        TSqlOptimizeForUnknown optimizeForUnknown = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            optimizeForUnknown = OptimizeForUnknown(fragment);
            if (optimizeForUnknown.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return optimizeForUnknown;
            }
        }
        // Resetting to rootIndex makes Expression start from the same token as the failed first
        // alternative.
        cursor.c.Reset(rootIndex);
        SqlExpr sqlExpr = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            sqlExpr = Expression(ref fragment);
            if (sqlExpr.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sqlExpr;
            }
        }
        cursor.c.Reset(rootIndex);
        // If both alternatives fail, the default Choice returned has neither value, which callers
        // such as OptimizeForVariableItem treat as failure.
        return default(Choice<TSqlOptimizeForUnknown, SqlExpr>);
    }

    /// <summary>
    /// Parses '(' item, item, ... ')' for OPTIMIZE FOR. The opening token is kept as item, the
    /// parsed items and the comma tokens between them fill commaSeparatedList and separators, and
    /// the closing token is kept as item2. All four go to CreateOptimizeForVariable.
    /// </summary>
    protected virtual TSqlOptimizeForVariable OptimizeForVariable(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token item = null;
        IList<TSqlOptimizeForVariableItem> commaSeparatedList = null;
        IList<Token> separators = null;
        Token item2 = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // Seq repeatedly applies OptimizeForVariableItem through the lambda, using
                    // Tokens._COMMA as the separator. It is passed the bounds 1 and int.MaxValue
                    // and fills both lists by ref. Its failure result is checked with the Nullable
                    // MatcherOps overload.
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TSqlOptimizeForVariableItem, TSqlParser>(this, ref fragment, (TSqlParser p, Fragment<Token> s2) => p.OptimizeForVariableItem(in s2), Tokens._COMMA, ref commaSeparatedList, ref separators, false, 1, int.MaxValue)))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The list is already committed at this point, so a missing or wrong
                        // closing token leads straight to Reset(rootIndex) and a null result.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                item2 = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateOptimizeForVariable(item, commaSeparatedList, separators, item2);
                            }
                        }
                    }
                    else
                    {
                        cursor.c.Rollback();
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Gives the value part of OPTIMIZE FOR. The OptimizeForUnknown alternative is tried first,
    /// then the parenthesized variable list; the first match is returned as a TSqlOptimizeForValue,
    /// and null is returned if neither matches.
    /// </summary>
    protected virtual TSqlOptimizeForValue OptimizeForValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        TSqlOptimizeForUnknown optimizeForUnknown = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            optimizeForUnknown = OptimizeForUnknown(fragment);
            if (optimizeForUnknown.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return optimizeForUnknown;
            }
        }
        // Reset makes the variable-list alternative start at the same token as the failed first
        // attempt.
        cursor.c.Reset(rootIndex);
        TSqlOptimizeForVariable optimizeForVariable = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            optimizeForVariable = OptimizeForVariable(fragment);
            if (optimizeForVariable.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return optimizeForVariable;
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches the OPTIMIZE token, then FOR, then an OptimizeForValue, and builds the hint from the
    /// two keyword tokens and the value. A mismatch at any of the three steps ends at
    /// Reset(rootIndex) and returns null; only the value step adds a Rollback first.
    /// </summary>
    protected virtual TSqlOptimizeForQueryHint OptimizeForQueryHint(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token first = null;
        Token second = null;
        TSqlOptimizeForValue optimizeForValue = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._OPTIMIZE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    first = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            second = cursor.c.Value;
                            // Save is taken only after both keywords have matched, so a Rollback
                            // here undoes just the failed value parse.
                            cursor.c.Save();
                            Fragment<Token> s2 = cursor.c.CreateFragment();
                            optimizeForValue = OptimizeForValue(s2);
                            if (optimizeForValue.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateOptimizeForQueryHint(first, second, optimizeForValue);
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries three alternatives in order. The first two match LIMIT followed by an integer
    /// constant, and WINDOW followed by an identifier and AS. When either of them matches, the
    /// method returns null, so input that starts with one of these sequences gives no correlation
    /// name. The third alternative is an optional AS followed by a Name. It uses the same two-pass
    /// optional-token scheme as OptimizeForVariableItem.
    /// </summary>
    protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint num = 0u;
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // LIMIT followed by an integer constant is matched here and leads to the null
                // return below.
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._LIMIT, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            cursor.c.SyncParent();
                            return null;
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        // The second alternative reuses the same cursor variable after Reset, starting again from
        // this rule's start.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._WINDOW, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._AS, this, default(RObjectType)))
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    cursor.c.SyncParent();
                                    return null;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Only reached when neither excluded sequence matched. From here on, the code parses the
        // actual correlation name.
        cursor.c.Reset(rootIndex);
        Token token = null;
        SqlName parsedName = null;
        SqlName name = null;
        Token savedToken = token;
        bool parseName = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // With no token available, there is no AS to try, so only the bare-name pass runs.
            if (!cursor.c.MoveNext())
            {
                num |= 1u;
                parseName = true;
            }
            else
            {
                // Clearing the bit allows one retry without AS if the first pass fails.
                num &= 0xFFFFFFFEu;
                savedToken = token;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._AS, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    token = cursor.c.Value;
                    parseName = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        // At most two passes: first with AS consumed if it matched, then after Restore without it.
        // So both "AS alias" and a bare "alias" are accepted.
        while (true)
        {
            if (parseName)
            {
                cursor.c.Save();
                Fragment<Token> s2 = cursor.c.CreateFragment();
                // The name is parsed with NamesValidation from this parser, so which identifiers
                // count as names depends on that setting.
                parsedName = Name(ref s2, NamesValidation);
                if (parsedName.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.SyncParent();
                    return CreateAsCorrelationName(token, name);
                }
            }
            // A retry restores the cursor to the Save taken before the AS check and resets token
            // to null.
            if ((num & 1u) == 0)
            {
                cursor.c.Restore();
                num |= 1u;
                token = savedToken;
                parseName = true;
                continue;
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }

    /// <summary>
    /// Always returns null in this parser, whatever left and s are, so this rule never produces an
    /// OUT expression.
    /// </summary>
    protected override SqlExprOut OutExpr(SqlExpr left, in Fragment<Token> s)
    {
        return null;
    }

    /// <summary>
    /// Tries argument forms in a fixed order, and the first one that succeeds wins: LANGUAGE
    /// expression, DEFAULT, BaseArgument (the inherited rule), DataTypeArgument, and finally the
    /// inherited rule once more on the original fragment. Because the keyword forms come first,
    /// LANGUAGE and DEFAULT are taken as T-SQL arguments before the inherited rule sees them.
    /// </summary>
    protected override SqlArgumentBase ArgumentRule(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        SqlArgumentBase languageArgument = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            languageArgument = LanguageArgument(in fragment);
            if (languageArgument.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return languageArgument;
            }
        }
        // Each Reset brings the cursor back to this rule's start, so every alternative begins at
        // the same token.
        cursor.c.Reset(rootIndex);
        SqlArgumentBase defaultArgument = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            defaultArgument = DefaultTSqlArgument(in fragment);
            if (defaultArgument.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return defaultArgument;
            }
        }
        cursor.c.Reset(rootIndex);
        SqlArgumentBase baseArgument = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            baseArgument = BaseArgument(in fragment);
            if (baseArgument.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return baseArgument;
            }
        }
        cursor.c.Reset(rootIndex);
        TSqlDataTypeArgument dataTypeArgument = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            dataTypeArgument = DataTypeArgument(in fragment);
            if (dataTypeArgument.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dataTypeArgument;
            }
        }
        cursor.c.Reset(rootIndex);
        // When all four alternatives fail, the result comes entirely from the base implementation.
        return base.ArgumentRule(in s);
    }

    /// <summary>
    /// Matches the LANGUAGE token and then an Expression, and builds the argument from both. If
    /// LANGUAGE is missing or the expression fails, the rule resets and returns null.
    /// </summary>
    protected virtual SqlArgumentBase LanguageArgument(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token item = null;
        SqlExpr sqlExpr = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._LANGUAGE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    sqlExpr = Expression(ref fragment);
                    if (sqlExpr.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateLanguageArgument(item, sqlExpr);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches a single DEFAULT token. It has no sub-rule, so no Save or Rollback is needed; a
    /// mismatch goes straight to Reset and null.
    /// </summary>
    protected virtual SqlArgumentBase DefaultTSqlArgument(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token token = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._DEFAULT, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    token = cursor.c.Value;
                    cursor.c.SyncParent();
                    // The DEFAULT token becomes an atom inside a TSqlSingleNameExpr, and a null
                    // first argument is passed to CreateArgument.
                    return CreateArgument(null, new TSqlSingleNameExpr(ToAtom(token)));
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Gives the inherited argument rule a named slot in ArgumentRule's chain, so it is tried
    /// before DataTypeArgument. A subclass can override it separately from ArgumentRule.
    /// </summary>
    protected virtual SqlArgumentBase BaseArgument(in Fragment<Token> s)
    {
        return base.ArgumentRule(in s);
    }
}
