/*
 * Recognizes a group of SQL grammar rules as backtracking recursive-descent methods over a token
 * fragment: NEXT VALUE FOR sequences, ARRAY_AGG calls, SET functions, qualified names, LISTAGG ON
 * OVERFLOW clauses with their ERROR/TRUNCATE choice and WITH/WITHOUT COUNT tail, and hierarchical
 * START WITH/CONNECT BY clauses. Each method allocates a cursor from its fragment and records the
 * root index; methods that test tokens themselves walk with MoveNext, check each token against a
 * token kind and report the result through MλMatched or MλFailed. Nested rules are called on a
 * child fragment between Save and either Rollback or Sync plus Commit. A successful rule calls
 * SyncParent and builds its node, mostly through a Create method. A failed one resets the cursor
 * to the root index and returns null or a default value, so callers can try another alternative
 * from the same spot.
 */
namespace Miberia.AnsiSql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    /// <seealso cref="ISqlParser"/>
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches NEXT, VALUE and FOR as three consecutive tokens followed by a name, e.g. NEXT
        /// VALUE FOR s1, and passes the three tokens and the parsed name to CreateNextValueForExpr.
        /// A mismatch or running out of tokens at any step drops through the nested ifs to the
        /// reset at the end.
        /// </summary>
        protected virtual SqlExpr NextValueForExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null current token counts as a mismatch, and MλFailed is still called with
                    // it.
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NEXT, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token nextToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._VALUE, this, new RObjectType());
                            if (!matched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token valueToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FOR, this, new RObjectType());
                                    if (!matched)
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        Token forToken = cursor.c.Value;
                                        // The save point lets a failing name rule undo whatever
                                        // its child fragment consumed; on success Sync takes over
                                        // the child's position before Commit discards the save
                                        // point.
                                        cursor.c.Save();
                                        SqlName name = Name(cursor.c.CreateFragment());
                                        if (FailOps.MλIsFail(name))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            // SyncParent hands the position after the name to the
                                            // caller's fragment, so the caller continues after the
                                            // whole expression.
                                            cursor.c.SyncParent();
                                            return CreateNextValueForExpr(nextToken, valueToken, forToken, name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failure path ends here; resetting to the root index leaves the input as it was
            // on entry, so another alternative can start from the same token.
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches ARRAY_AGG ( expression [ORDER BY ...] ) with backtracking for the optional ORDER
        /// BY part: if an ORDER BY parses but no ')' follows, the method restores to just after the
        /// expression and demands ')' there instead. The flags drive the retry loop below instead
        /// of nesting the two attempts.
        /// </summary>
        protected virtual SqlExpr ArrayAggFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // Set once the attempt without ORDER BY has started, so the loop makes at most two
            // attempts.
            bool retriedWithoutOrderBy = false;
            int rootIndex = 0;
            Token arrayAggToken = null;
            Token openToken = null;
            SqlExpr expression = null;
            SqlOrderBy orderBy = null;
            // Holds the ORDER BY value from before the optional part and is put back when that
            // part is abandoned; it is only copied from orderBy before orderBy is assigned, so the
            // retry passes null as the ORDER BY.
            SqlOrderBy savedOrderBy = orderBy;
            Token closeToken = null;
            bool tryClose = false;
            bool tryWithoutOrderBy = false;
            if (!s.MλAlloc(ref cursor))
            {
                tryWithoutOrderBy = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ARRAY_AGG, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        arrayAggToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, new RObjectType());
                            if (!matched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                openToken = cursor.c.Value;
                                cursor.c.Save();
                                // The element expression is required; if it fails, no flag is set,
                                // the loop is skipped and the method fails.
                                SqlExpr parsedExpression = Expression(cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(parsedExpression))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    expression = parsedExpression;
                                    // Outer save point marking the position right after the
                                    // expression; the retry branch restores to it when the ORDER
                                    // BY attempt leads nowhere.
                                    cursor.c.Save();
                                    savedOrderBy = orderBy;
                                    // Inner save point for the OrderBy call itself, rolled back or
                                    // committed immediately depending on its result.
                                    cursor.c.Save();
                                    SqlOrderBy parsedOrderBy = OrderBy(cursor.c.CreateFragment());
                                    if (FailOps.MλIsFail(parsedOrderBy))
                                    {
                                        cursor.c.Rollback();
                                        // No ORDER BY here: the loop goes straight to the retry
                                        // branch, which restores to the outer save point and then
                                        // looks for ')'.
                                        tryWithoutOrderBy = true;
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        orderBy = parsedOrderBy;
                                        tryClose = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Trace for ARRAY_AGG(x ORDER BY y): the first pass sees ')' after y and returns. If
            // the token after y is not ')', the pass falls to the retry branch, restores to just
            // after x, clears ORDER BY and tests for ')' again; a second miss rolls back and
            // fails.
            while (tryClose || tryWithoutOrderBy)
            {
                // MoveNext returning false (no token left) counts as a failed close, so the retry
                // still runs.
                if (tryClose && cursor.c.MoveNext())
                {
                    bool closeMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, new RObjectType());
                    if (!closeMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        closeToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateArrayAggFunction(arrayAggToken, openToken, expression, orderBy, closeToken);
                    }
                }
                // Second failure: the outer save point is dropped with Rollback and the method
                // fails.
                if (retriedWithoutOrderBy)
                {
                    cursor.c.Rollback();
                    break;
                }
                retriedWithoutOrderBy = true;
                cursor.c.Restore();
                orderBy = savedOrderBy;
                tryClose = true;
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the SET keyword followed by an argument list and builds the node from the
        /// keyword token and the arguments; SET alone without a parsable argument list fails.
        /// </summary>
        protected virtual SqlExpr SetFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token setToken = cursor.c.Value;
                        cursor.c.Save();
                        SqlArgumentList arguments = ArgumentList(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(arguments))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateSetFunction(setToken, arguments);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses a name sequence through NameSeq with no forbidden set, collecting the name tokens
        /// and separators through out parameters. After the sequence parses and is committed,
        /// AreValidNames can still reject the names, in which case control falls to the reset and
        /// the result is null.
        /// </summary>
        protected virtual SqlExpr QualifiedNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<Token> names = null;
            IList<Token> separators = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // NameSeq's result is tested with the nullable fail check rather than FailOps;
                // names and separators are used only when it succeeds.
                if (NullableFailOps.MλIsFail(NameSeq(cursor.c.CreateFragment(), out names, out separators, null)))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (AreValidNames(names))
                    {
                        cursor.c.SyncParent();
                        return CreateQualifiedNameExpr(names, separators);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Same as the overload above, but hands forbidden to NameSeq and skips the AreValidNames
        /// check, so acceptance rests entirely on NameSeq.
        /// </summary>
        protected virtual SqlExpr QualifiedNameExpr(in Fragment<Token> s
        , HashSet<int> forbidden
        )
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<Token> names = null;
            IList<Token> separators = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                if (!NullableFailOps.MλIsFail(NameSeq(cursor.c.CreateFragment(), out names, out separators, forbidden)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQualifiedNameExpr(names, separators);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches WITH COUNT or WITHOUT COUNT. The save point taken on the first token lets the
        /// loop return to it after WITH has been tried; the second pass tests that same token
        /// against WITHOUT and then needs COUNT after it.
        /// </summary>
        protected virtual SqlWithOrWithoutCount WithOrWithoutCount(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            bool withoutTried = false;
            bool restore = false;
            bool keywordMatched = false;
            int rootIndex = 0;
            Token keywordToken = null;
            Token countToken = null;
            if (!s.MλAlloc(ref cursor))
            {
                restore = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails at once; nothing has been saved yet, so there is no save
                // point to roll back.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._WITH, this, new RObjectType());
                if (!keywordMatched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                }
            }
            // Trace for WITHOUT COUNT: WITH fails without moving, so no restore is needed;
            // withoutTried becomes true, WITHOUT matches, and the next pass finds COUNT and
            // returns. For WITH followed by anything but COUNT, restore goes back to the WITH
            // token, which then fails the WITHOUT test and ends the loop.
            while (true)
            {
                if (keywordMatched)
                {
                    // The keyword token is the current value because the cursor is still on it in
                    // either pass.
                    keywordToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool countMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COUNT, this, new RObjectType());
                        if (!countMatched)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            countToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateWithOrWithoutCount(keywordToken, countToken);
                        }
                    }
                    // COUNT is missing or the input ended after the keyword: the position has
                    // moved past the keyword, so it must be restored before the other keyword is
                    // tried.
                    restore = true;
                }
                if (restore)
                {
                    cursor.c.Restore();
                }
                // Both keywords have been tried; a second failure ends the rule.
                if (withoutTried)
                {
                    break;
                }
                withoutTried = true;
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._WITHOUT, this, new RObjectType());
                if (!keywordMatched)
                {
                    MλFailed(cursor.c.Value);
                    break;
                }
                MλMatched(cursor.c.Value);
            }
            // The save point from the first token is discarded before resetting to the root index.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches TRUNCATE, an optional filler literal and a required WITH/WITHOUT COUNT part. As
        /// in ArrayAggFunction, a literal that parses but is not followed by a count part is
        /// undone: the loop restores to just after TRUNCATE and tries the count part there with a
        /// null filler.
        /// </summary>
        protected virtual SqlListaggOverflowTruncate ListaggOverflowTruncate(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            bool retriedWithoutFiller = false;
            int rootIndex = 0;
            Token truncateToken = null;
            SqlLiteral filler = null;
            SqlLiteral savedFiller = filler;
            bool tryCount = false;
            bool tryWithoutFiller = false;
            if (!s.MλAlloc(ref cursor))
            {
                tryWithoutFiller = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TRUNCATE, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        truncateToken = cursor.c.Value;
                        // Outer save point right after TRUNCATE, the restore target for the
                        // attempt without a filler.
                        cursor.c.Save();
                        savedFiller = filler;
                        cursor.c.Save();
                        SqlLiteral parsedFiller = Literal(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(parsedFiller))
                        {
                            cursor.c.Rollback();
                            // No literal: the loop goes to the retry branch, which restores to the
                            // outer save point and tries the count part with a null filler.
                            tryWithoutFiller = true;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            filler = parsedFiller;
                            tryCount = true;
                        }
                    }
                }
            }
            // At most two passes: with the filler if one parsed, then without it; the count part
            // is required in both.
            while (tryCount || tryWithoutFiller)
            {
                if (tryCount)
                {
                    cursor.c.Save();
                    // The count part is parsed on a child fragment; its failure in the first pass
                    // leads to the retry without filler, and in the second pass to failure.
                    SqlWithOrWithoutCount count = WithOrWithoutCount(cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(count))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateListaggOverflowTruncate(truncateToken, filler, count);
                    }
                }
                // Both attempts failed, so the outer save point is rolled back before the reset.
                if (retriedWithoutFiller)
                {
                    cursor.c.Rollback();
                    break;
                }
                retriedWithoutFiller = true;
                cursor.c.Restore();
                filler = savedFiller;
                tryCount = true;
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches ON OVERFLOW followed by either ERROR or a truncate clause, as chosen by
        /// ErrorOrTruncate, and builds the clause from both tokens and that choice.
        /// </summary>
        protected virtual SqlListaggOverflowClause ListaggOverflowClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token onToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OVERFLOW, this, new RObjectType());
                            if (!matched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token overflowToken = cursor.c.Value;
                                cursor.c.Save();
                                Choice<SqlKeyword, SqlListaggOverflowTruncate> behavior = ErrorOrTruncate(cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(behavior))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // ErrorOrTruncate returns a default choice with neither side
                                    // set when both alternatives fail; that case is treated as
                                    // failure here and falls to the reset.
                                    if (!(behavior.Value1 == null && behavior.Value2 == null))
                                    {
                                        cursor.c.SyncParent();
                                        return CreateListaggOverflowClause(onToken, overflowToken, behavior);
                                    }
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
        /// Ordered choice: the ERROR keyword is tried first, and only if it fails is the cursor
        /// reset and reallocated for ListaggOverflowTruncate. Each branch wraps its result into the
        /// matching side of the Choice by conversion; if both fail, the default Choice comes back
        /// instead of null.
        /// </summary>
        private Choice<SqlKeyword, SqlListaggOverflowTruncate> ErrorOrTruncate(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERROR, this, new RObjectType());
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token errorToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return (Choice<SqlKeyword, SqlListaggOverflowTruncate>)CreateErrorKeyword(errorToken);
                    }
                }
            }
            // Reset to the root index so the second alternative starts from the same token as the
            // first.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                SqlListaggOverflowTruncate truncate = ListaggOverflowTruncate(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(truncate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlKeyword, SqlListaggOverflowTruncate>)truncate;
                }
            }
            cursor.c.Reset(rootIndex);
            return default(Choice<SqlKeyword, SqlListaggOverflowTruncate>);
        }
        /// <summary>
        /// Collects one or more hierarchical query items, each a START WITH or CONNECT BY part,
        /// repeating greedily until an item fails to parse; zero items means failure. items starts
        /// null and AddBinding receives it by ref, so the list is created on the first item, and
        /// itemCount follows its length after each addition.
        /// </summary>
        protected virtual SqlHierarchicalQueryClause HierarchicalQueryClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            bool anyItem = false;
            int rootIndex = 0;
            IList<SqlHierarchicalQueryClauseItem> items = null;
            int itemCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                itemCount = items == null ? 0 : items.Count;
                while (true)
                {
                    cursor.c.Save();
                    SqlHierarchicalQueryClauseItem item = HierarchicalQueryClauseItem(cursor.c.CreateFragment());
                    // A failing item ends the repetition; its save point is rolled back so the
                    // position stays after the last good item.
                    if (FailOps.MλIsFail(item))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<SqlHierarchicalQueryClauseItem, SqlHierarchicalQueryClauseItem>(ref items, item);
                    anyItem = true;
                    itemCount = items == null ? 0 : items.Count;
                }
                if (anyItem)
                {
                    // Sets the list length to the count recorded after the last successful item
                    // before the list becomes a sequence for the node.
                    BindingOps.SetLength(items, itemCount);
                    cursor.c.SyncParent();
                    return new SqlHierarchicalQueryClause(items.ToSeq());
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Ordered choice between StartWith and ConnectBy: StartWith is tried first, and only after
        /// it fails is the cursor reset and reallocated from the same fragment for ConnectBy.
        /// Either result is returned directly as the item, so both node types are usable as
        /// SqlHierarchicalQueryClauseItem.
        /// </summary>
        protected virtual SqlHierarchicalQueryClauseItem HierarchicalQueryClauseItem(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                SqlStartWith startWith = StartWith(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(startWith))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return startWith;
                }
            }
            // Reset before the second alternative so ConnectBy starts at the same token StartWith
            // did.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                SqlConnectBy connectBy = ConnectBy(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(connectBy))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return connectBy;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
