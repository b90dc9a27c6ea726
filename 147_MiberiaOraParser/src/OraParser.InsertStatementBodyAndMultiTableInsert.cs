/*
 * Parses the parts of an Oracle-dialect INSERT statement that follow the keyword: an error-logging
 * clause and either a single INSERT INTO body or a multi-table insert, in its unconditional ALL
 * form or its WHEN/ELSE form. Each method allocates a cursor over its input fragment and records
 * the root index. It matches keywords with MλMatch, reporting each token to MλMatched or MλFailed.
 * Subrules run on child fragments, bracketed by Save and then either Rollback, or Sync and Commit.
 * On success the method calls SyncParent and builds its node through a Create factory. When a
 * required part is missing, it resets to rootIndex and returns null. InsertStatementBody leads
 * through MutiTableInsertValue to MultiTableInsertAll or ConditionalInsertClause, which collect
 * InsertIntoBody results into lists with BindingOps.AddBinding.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{

    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Matches LOG ERRORS followed by an optional INTO name, an optional parenthesized
        /// expression and an optional reject-limit value, in that order. Only LOG and ERRORS are
        /// required: missing either resets the cursor to rootIndex and returns null. When one of
        /// the three optional parts fails, its field stays null and the clause is still built, so
        /// "LOG ERRORS" alone yields a node with only logToken and errorsToken set.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraErrorLoggingClause ErrorLoggingClause(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token logToken = null;
            Token errorsToken = null;
            Token intoToken = null;
            Miberia.AnsiSql.AST.SqlName tableName = null;
            Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr = null;
            Miberia.Ora.Sql.Ast.OraRejectLimitValue limitValue = null;
            Fragment<Token> fragment;

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateErrorLoggingClause(logToken, errorsToken, intoToken, tableName, parenthesizedExpr, limitValue);
            }
            // rootIndex is the position every failure path goes back to with Reset, so that a
            // failed clause leaves no tokens consumed.
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // The first token must be LOG. A null Value counts as a mismatch, so this test never
            // calls MλMatch on null.
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOG, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            logToken = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // ERRORS must directly follow LOG, and it is checked the same way. For "LOG INTO", for
            // example, INTO is passed to MλFailed and the whole clause returns null.
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERRORS, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            errorsToken = cursor.c.Value;

            // Optional INTO name.
            cursor.c.Save();
            // The outer Save above marks the position before INTO. Any outcome other than INTO
            // followed by a valid name goes back to that mark, so the tokens stay free for the
            // parenthesized expression and the reject limit.
            if (cursor.c.MoveNext())
            {
                bool intoMatched = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    intoToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Name parses on its own child fragment. On failure, Rollback discards that
                    // attempt, and intoMatched stays false, which then also undoes the INTO token
                    // itself.
                    var nameResult = Name(ref fragment);
                    if (FailOps.MλIsFail(nameResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        tableName = nameResult;
                        intoMatched = true;
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
                // This clears tableName and intoToken as well as restoring the cursor, so the node
                // never carries an INTO token without its table name.
                if (!intoMatched)
                {
                    cursor.c.Restore();
                    tableName = null;
                    intoToken = null;
                }
            }

            // Optional parenthesized expression.
            cursor.c.Save();
            // Two Saves are pushed here. On failure, Rollback drops the inner one and Restore
            // returns to the outer one, leaving the cursor where the INTO step ended.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var exprResult = base.ParenthesizedValueExpression(ref fragment);
            if (FailOps.MλIsFail(exprResult))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // The base rule returns a more general type. When the result is not an
                // SqlParenthesizedExpr, the field stays null and the cursor is restored, so such a
                // result is treated as absent.
                parenthesizedExpr = exprResult as Miberia.AnsiSql.AST.SqlParenthesizedExpr;
                if (parenthesizedExpr is null)
                {
                    cursor.c.Restore();
                }
            }

            // Optional reject limit.
            cursor.c.Save();
            // This uses the same double-Save pattern as the expression step. A missing or
            // malformed reject limit leaves limitValue null without failing the clause.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var limitResult = RejectLimitValue(in fragment);
            if (FailOps.MλIsFail(limitResult))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                limitValue = limitResult;
            }
            // SyncParent runs on every successful return, after the optional parts have been
            // settled.
            cursor.c.SyncParent();
            return CreateErrorLoggingClause(logToken, errorsToken, intoToken, tableName, parenthesizedExpr, limitValue);
        }

        /// <summary>
        /// Overrides the ANSI rule as an ordered choice: it first tries a plain INSERT INTO body
        /// and, only if that fails, a multi-table insert. The first alternative that succeeds is
        /// returned as-is, and both the INTO body and the multi-table node are returned as
        /// SqlInsertStatementBody.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlInsertStatementBody InsertStatementBody(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            // Each alternative allocates a cursor from the same input fragment s, so the second
            // attempt starts from the same input as the first.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var intoBody = InsertIntoBody(ref fragment);
                if (FailOps.MλIsFail(intoBody))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return intoBody;
                }
            }
            // First rule failed, reset to root and fall through to the next one.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // MutiTableInsertValue is the rule name as declared below and is called under that
                // spelling.
                var multiTableValue = MutiTableInsertValue(in fragment);
                if (FailOps.MλIsFail(multiTableValue))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return multiTableValue;
                }
            }
            // Neither alternative matched, so the cursor is reset and null is returned.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Chooses between the unconditional multi-table form, tried first, and the conditional
        /// WHEN form, tried second. Trying ALL INTO first matters because a conditional clause may
        /// also begin with ALL: "ALL WHEN ..." fails MultiTableInsertAll, since WHEN is not an INTO
        /// body, and then falls through to ConditionalInsertClause.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraMutiTableInsertValue MutiTableInsertValue(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // A successful MultiTableInsertAll returns at once, so ConditionalInsertClause
                // never runs for that input.
                var insertAll = MultiTableInsertAll(in fragment);
                if (FailOps.MλIsFail(insertAll))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return insertAll;
                }
            }
            // First rule failed, reset to root and fall through to the next one.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var conditionalClause = ConditionalInsertClause(in fragment);
                if (FailOps.MλIsFail(conditionalClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return conditionalClause;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches ALL, then one or more INSERT INTO bodies, then an optional subquery. ALL with no
        /// INTO body after it resets to rootIndex and returns null, so the conditional rule can try
        /// the same tokens.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraMultiTableInsertAll MultiTableInsertAll(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token allToken = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlInsertIntoBody> insertionInto = null;
            Miberia.AnsiSql.AST.SqlSubQuery subQuery = null;
            int count = 0;

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateMultiTableInsertAll(allToken, insertionInto, subQuery);
            }
            rootIndex = cursor.c.RootIndex;
            // If there is no token at all, or the token is not ALL, control falls through to the
            // reset and null return at the end.
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    allToken = cursor.c.Value;
                    bool anyMatched = false;
                    // insertionInto is still null at this point, so count starts at 0.
                    count = (insertionInto is not null) ? insertionInto.Count : 0;
                    // Greedy loop: each successful InsertIntoBody is committed and appended, and
                    // the first failure is rolled back and ends the loop. For "ALL INTO t1 VALUES
                    // (1) INTO t2 VALUES (2) SELECT ...", two bodies are added and count ends at
                    // 2.
                    while (true)
                    {
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var intoBody = InsertIntoBody(ref fragment);
                        if (FailOps.MλIsFail(intoBody))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // AddBinding takes the list by ref, so it can replace the null list when
                        // the first element is added.
                        BindingOps.AddBinding(ref insertionInto, intoBody);
                        anyMatched = true;
                        count = (insertionInto is not null) ? insertionInto.Count : 0;
                    }
                    // At least one INTO body is required. anyMatched guards this instead of count,
                    // because count is refreshed on every add.
                    if (anyMatched)
                    {
                        // Sets the length to the number of successfully matched subrules.
                        BindingOps.SetLength(insertionInto, count);
                        cursor.c.Save();
                        cursor.c.Save();
                        var subQueryFragment = cursor.c.CreateFragment();
                        // The trailing subquery is optional. On failure, Rollback plus Restore
                        // leaves the cursor after the last INTO body, and subQuery stays null.
                        var subQueryResult = SubQuery(ref subQueryFragment);
                        if (FailOps.MλIsFail(subQueryResult))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            subQuery = subQueryResult;
                        }
                        cursor.c.SyncParent();
                        return CreateMultiTableInsertAll(allToken, insertionInto, subQuery);
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            // Reached when ALL is missing or no INTO body follows it.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches an optional FIRST or ALL prefix, then one or more WHEN items, an optional ELSE
        /// part and an optional subquery. The prefix alternatives are tried in order (FIRST, then
        /// ALL, then none), and each is kept only if at least one WHEN item follows it.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraConditionalInsertClause ConditionalInsertClause(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token prefixToken = null;
            System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraConditionalInsertItem> whenItems = null;
            Miberia.Ora.Sql.Ast.OraConditionalInsertElse elseClause = null;
            Miberia.AnsiSql.AST.SqlSubQuery subQuery = null;
            int count = 0;

            // The local function shares cursor, whenItems and count with the enclosing method, so
            // each call continues from the current cursor position and appends to the same list.
            // It returns true only if at least one item was added, and a failed call adds nothing,
            // which keeps whenItems null.
            bool MatchWhenItems()
            {
                bool anyMatched = false;
                count = (whenItems is not null) ? whenItems.Count : 0;
                while (true)
                {
                    cursor.c.Save();
                    var itemFragment = cursor.c.CreateFragment();
                    var item = ConditionalInsertItem(in itemFragment);
                    if (FailOps.MλIsFail(item))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding(ref whenItems, item);
                    anyMatched = true;
                    count = (whenItems is not null) ? whenItems.Count : 0;
                }
                return anyMatched;
            }

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateConditionalInsertClause(prefixToken, whenItems, elseClause, subQuery);
            }
            rootIndex = cursor.c.RootIndex;
            // This Save marks the position before any prefix token. Each Restore below goes back
            // to it, so an unused prefix token is dropped and the WHEN items are tried again from
            // the start.
            cursor.c.Save();
            bool matched;
            // With no token left, the cursor is restored and the no-prefix attempt runs. It cannot
            // match anything, so matched ends false.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                matched = MatchWhenItems();
            }
            else
            {
                matched = false;
                // FIRST is tried first. For "FIRST WHEN a > 0 THEN INTO t ...", prefixToken is
                // FIRST and the items are matched after it.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    prefixToken = cursor.c.Value;
                    matched = MatchWhenItems();
                    if (!matched)
                    {
                        cursor.c.Restore();
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
                // Not matched means either the token was not FIRST, or FIRST was not followed by
                // any WHEN item. In both cases the same current Value is then tested against ALL.
                if (!matched)
                {
                    // For "ALL WHEN ..." the token is taken as the prefix here. When ALL is
                    // followed by an INTO body instead, MultiTableInsertAll has already handled
                    // that input earlier.
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        prefixToken = cursor.c.Value;
                        matched = MatchWhenItems();
                        if (!matched)
                        {
                            cursor.c.Restore();
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    // The last alternative has no prefix. prefixToken is cleared, so a keyword
                    // that was matched but not kept never reaches the node, and a leading "WHEN
                    // ..." is matched directly.
                    if (!matched)
                    {
                        cursor.c.Restore();
                        prefixToken = null;
                        matched = MatchWhenItems();
                    }
                }
            }
            // Every prefix alternative failed to produce a WHEN item. The outer Save is dropped,
            // and the method resets to rootIndex and returns null.
            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }

            // Sets the length to the number of successfully matched subrules.
            BindingOps.SetLength(whenItems, count);

            // The ELSE part is optional and uses the same double-Save pattern. On failure,
            // elseClause stays null and the cursor is back after the last WHEN item.
            cursor.c.Save();
            cursor.c.Save();
            var elseFragment = cursor.c.CreateFragment();
            var elseResult = ConditionalInsertElse(in elseFragment);
            if (FailOps.MλIsFail(elseResult))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                elseClause = elseResult;
            }

            // The subquery is tried after the ELSE attempt. This order matches the grammar, where
            // ELSE INTO bodies come before the source query.
            cursor.c.Save();
            cursor.c.Save();
            var subQueryFragment = cursor.c.CreateFragment();
            var subQueryResult = SubQuery(ref subQueryFragment);
            if (FailOps.MλIsFail(subQueryResult))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                subQuery = subQueryResult;
            }
            cursor.c.SyncParent();
            return CreateConditionalInsertClause(prefixToken, whenItems, elseClause, subQuery);
        }

        /// <summary>
        /// Matches ELSE followed by one or more INSERT INTO bodies. If ELSE is missing or has no
        /// body after it, the method resets to rootIndex and returns null, which
        /// ConditionalInsertClause treats as an absent ELSE.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraConditionalInsertElse ConditionalInsertElse(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token elseToken = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlInsertIntoBody> insertion = null;
            int count = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // A failed MoveNext, a token other than ELSE, and ELSE with no body all fall
                // through to the shared reset at the end.
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ELSE, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        elseToken = cursor.c.Value;
                        bool anyMatched = false;
                        count = (insertion is not null) ? insertion.Count : 0;
                        // Collects INTO bodies greedily until one fails. For "ELSE INTO t3 VALUES
                        // (3)" followed by a SELECT, one body is added, and the failing attempt on
                        // the SELECT is rolled back so the caller's subquery step sees it.
                        while (true)
                        {
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            var intoBody = InsertIntoBody(ref fragment);
                            if (FailOps.MλIsFail(intoBody))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding(ref insertion, intoBody);
                            anyMatched = true;
                            count = (insertion is not null) ? insertion.Count : 0;
                        }
                        // ELSE on its own is not accepted: at least one body must follow it.
                        if (anyMatched)
                        {
                            // Sets the length to the number of successfully matched subrules.
                            BindingOps.SetLength(insertion, count);
                            cursor.c.SyncParent();
                            return CreateConditionalInsertElse(elseToken, insertion);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches WHEN condition THEN followed by one or more INSERT INTO bodies, producing one
        /// branch of a conditional insert. Failure at any step resets to rootIndex and returns
        /// null, and the caller's loop stops there.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraConditionalInsertItem ConditionalInsertItem(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token whenToken = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;
            Token thenToken = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlInsertIntoBody> insertion = null;
            int count = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        whenToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // The condition is a general Expression parsed on a child fragment. If it
                        // fails, Rollback undoes it and control falls through to the reset.
                        var exprResult = Expression(ref fragment);
                        if (FailOps.MλIsFail(exprResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            expr = exprResult;
                            // THEN has to be the token right after the condition. "WHEN a > 0 INTO
                            // t", for example, fails here and the whole item is discarded.
                            if (cursor.c.MoveNext())
                            {
                                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType))))
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    thenToken = cursor.c.Value;
                                    bool anyMatched = false;
                                    count = (insertion is not null) ? insertion.Count : 0;
                                    // This uses the same greedy collection as the ELSE and ALL
                                    // rules. "WHEN x = 1 THEN INTO t1 VALUES (1) INTO t2 VALUES
                                    // (2)" yields two bodies, and the next WHEN stops the loop,
                                    // because it is not an INTO body.
                                    while (true)
                                    {
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var intoBody = InsertIntoBody(ref fragment);
                                        if (FailOps.MλIsFail(intoBody))
                                        {
                                            cursor.c.Rollback();
                                            break;
                                        }
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        BindingOps.AddBinding(ref insertion, intoBody);
                                        anyMatched = true;
                                        count = (insertion is not null) ? insertion.Count : 0;
                                    }
                                    // THEN with no INTO body after it is not accepted, so the item
                                    // fails as a whole.
                                    if (anyMatched)
                                    {
                                        // Sets the length to the number of successfully matched subrules.
                                        BindingOps.SetLength(insertion, count);
                                        cursor.c.SyncParent();
                                        return CreateConditionalInsertItem(whenToken, expr, thenToken, insertion);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This is the single exit for every failed step above, so partial matches are never
            // returned.
            cursor.c.Reset(rootIndex);
            return null;
        }

    }
}
