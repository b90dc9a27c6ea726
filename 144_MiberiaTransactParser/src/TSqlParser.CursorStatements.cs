/*
 * Parses cursor statements: DECLARE with cursor properties, OPEN, CLOSE and DEALLOCATE with an
 * optional GLOBAL, and SET of a variable to a cursor. Each rule fills a CursorForFragment from its
 * input fragment through MλAlloc and steps through tokens with MoveNext. It hands sub-fragments to
 * rules like AtNameOrName, CursorProperties and UpdatabilityClause and checks their results with
 * FailOps.MλIsFail. Each sub-rule call follows Save and CreateFragment and is answered by Rollback
 * on failure, or by Sync then Commit on success. A failing rule calls Reset with its root index
 * and returns null, except CursorProperties, which returns the base result; a succeeding rule
 * calls SyncParent, then its Create factory.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
#nullable enable

namespace Miberia.Transact.Parser {
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Requires DECLARE, a name from AtNameOrName and cursor properties. After those, FOR, the
        /// clause from CursorSetQueryOrName and the updatability clause are each optional. A
        /// failure in any required part, or a comma right after the properties, returns null. For
        /// DECLARE c CURSOR FOR q, declareToken is DECLARE, name is c, properties come from CURSOR,
        /// forToken is FOR and queryOrName is whatever CursorSetQueryOrName makes of q.
        /// </summary>
        protected override ISqlTopLevelStatement CursorDeclare(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token? declareToken = null;
            SqlName? name = null;
            SqlCursorProperties? properties = null;
            Token? nextToken = null;
            Token? forToken = null;
            SqlCursorSetQueryOrName? queryOrName = null;
            SqlUpdatabilityClause? updatability = null;
            // The saved copies start as null and are what each optional clause falls back to when
            // its sub-rule fails, so a missing clause reaches the factory as null.
            SqlUpdatabilityClause? savedUpdatability = updatability;
            SqlCursorSetQueryOrName? savedQueryOrName = queryOrName;
            Token? savedForToken = forToken;
            Fragment<Token> fragment;

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                updatability = savedUpdatability;
                cursor.c.SyncParent();
                return CreateCursorDeclare(declareToken, name, properties, forToken, queryOrName, updatability);
            }
            rootIndex = cursor.c.RootIndex;
            // Becomes true only when DECLARE, the name and the properties all parsed and the item
            // after them is either absent or not a comma; every other path leaves it false and
            // ends in the null return below.
            bool isCursorDeclaration = false;
            if (cursor.c.MoveNext())
            {
                // Match: DECLARE
                if (cursor.c.Value is not null
                    && cursor.c.Value.MλMatch(AnsiTokens._DECLARE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    declareToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedName = AtNameOrName(in fragment);
                    if (FailOps.MλIsFail(parsedName))
                    {
                        // A failed name leaves isCursorDeclaration false, so after Rollback
                        // control falls through to the Reset and null return.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = parsedName;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var parsedProperties = CursorProperties(ref fragment);
                        if (FailOps.MλIsFail(parsedProperties))
                        {
                            // The same holds for the properties: without them no declaration is
                            // built.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            properties = parsedProperties;
                            // GetRelativeItem is asked for the item at offset 1 into nextToken. A
                            // false result sets isCursorDeclaration at once with nothing to test,
                            // while a true result leaves the decision to the comma test below.
                            isCursorDeclaration = !MatcherOps.GetRelativeItem(ref cursor.c, 1, ref nextToken);
                            if (!isCursorDeclaration)
                            {
                                // Match: COMMA
                                if (nextToken is not null
                                    && nextToken.MλMatch(AnsiTokens._COMMA, this, default(RObjectType)))
                                {
                                    // A comma keeps isCursorDeclaration false, so input shaped as
                                    // DECLARE name properties followed by a comma returns null
                                    // even though the name and properties matched.
                                    MλMatched(nextToken);
                                }
                                else
                                {
                                    MλFailed(nextToken);
                                    // A comma after the properties means a variable list, not a
                                    // cursor declaration, so only a non-comma token or the end of
                                    // input lets parsing go on. The token is not consumed here; the FOR match below
                                    // reads it again.
                                    isCursorDeclaration = true;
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
            if (!isCursorDeclaration)
            {
                // Every rejected declaration ends here, so none of the tokens matched so far reach
                // a result.
                cursor.c.Reset(rootIndex);
                return null;
            }

            // FOR is optional: when the next token is not FOR, Restore answers this Save and
            // forToken goes back to its saved null; at end of input MoveNext returns false and no
            // Restore runs.
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                savedForToken = forToken;
                // Match: FOR
                if (cursor.c.Value is not null
                    && cursor.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    forToken = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                    forToken = savedForToken;
                }
            }

            // Two Saves are taken because a failed CursorSetQueryOrName is answered by both
            // Rollback and Restore. queryOrName then returns to savedQueryOrName, which is null,
            // and parsing goes on, so this clause is optional.
            cursor.c.Save();
            savedQueryOrName = queryOrName;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedQueryOrName = CursorSetQueryOrName(ref fragment);
            if (FailOps.MλIsFail(parsedQueryOrName))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                queryOrName = savedQueryOrName;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                queryOrName = parsedQueryOrName;
            }

            // The updatability clause uses the same double Save; on failure updatability falls
            // back to null, so a declaration may end right after its query or name.
            cursor.c.Save();
            savedUpdatability = updatability;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedUpdatability = UpdatabilityClause(ref fragment);
            if (FailOps.MλIsFail(parsedUpdatability))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                updatability = savedUpdatability;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                updatability = parsedUpdatability;
            }
            cursor.c.SyncParent();
            // When none of the optional parts matched, CreateCursorDeclare receives null for
            // forToken, queryOrName and updatability.
            return CreateCursorDeclare(declareToken, name, properties, forToken, queryOrName, updatability);
        }

        /// <summary>
        /// Matches OPEN, an optional GLOBAL and a name from AtNameOrName. The loop below makes at
        /// most two name attempts: one after GLOBAL when it matched, and one with GLOBAL dropped. A
        /// second failure returns null. CreateOpen gets the OPEN token, the GLOBAL token or null,
        /// and the name.
        /// </summary>
        protected override ISqlTopLevelStatement OpenStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token? openToken = null;
            Token? globalToken = null;
            SqlName? name = null;
            Token? savedGlobalToken = globalToken;
            // globalSkipped records that the attempt without GLOBAL is already under way, so a
            // failure with it set ends the method; backtrack asks the next loop pass to call
            // Restore before parsing the name.
            bool globalSkipped = false;
            bool backtrack;

            if (!s.MλAlloc(ref cursor))
            {
                backtrack = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                // With no token at all there can be no OPEN, so the input is rejected.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Match: OPEN
                if (cursor.c.Value is null
                    || !cursor.c.Value.MλMatch(AnsiTokens._OPEN, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(cursor.c.Value);
                openToken = cursor.c.Value;
                // This Save is the one answered by Restore in the loop when GLOBAL is dropped.
                cursor.c.Save();
                backtrack = false;
                if (!cursor.c.MoveNext())
                {
                    // At end of input there is no GLOBAL to drop, so globalSkipped is set first
                    // and a failed name attempt returns null without any Restore.
                    globalSkipped = true;
                }
                else
                {
                    savedGlobalToken = globalToken;
                    // Match: GLOBAL
                    if (cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._GLOBAL, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        globalToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        // A token other than GLOBAL sets backtrack, so the first loop pass calls
                        // Restore and then parses the name with globalToken left null.
                        backtrack = true;
                    }
                }
            }
            // For OPEN c, c is not GLOBAL, so the first pass calls Restore, sets globalSkipped and
            // parses c as the name. For OPEN GLOBAL c, GLOBAL matches and the first pass parses c
            // with no Restore. If the name after GLOBAL fails, the second pass calls Restore,
            // clears globalToken and retries AtNameOrName; a failure there returns null.
            while (true)
            {
                if (backtrack)
                {
                    if (globalSkipped)
                    {
                        // Rollback answers the Save taken before the failed name attempt, and
                        // Reset then rejects the whole statement.
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    cursor.c.Restore();
                    globalSkipped = true;
                    globalToken = savedGlobalToken;
                }
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedName = AtNameOrName(in fragment);
                if (!FailOps.MλIsFail(parsedName))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.SyncParent();
                    return CreateOpen(openToken, globalToken, name);
                }
                // Rollback answers only the failed name attempt's Save; the next pass then chooses
                // between a retry without GLOBAL and giving up.
                cursor.c.Rollback();
                backtrack = true;
            }
        }

        /// <summary>
        /// Follows the same steps as OpenStatement, with CLOSE as the keyword and
        /// CloseStatementName in place of AtNameOrName, so the name may be tried twice, with and
        /// without GLOBAL. CreateClose receives the CLOSE token, the GLOBAL token or null, and the
        /// SqlCloseStatementName.
        /// </summary>
        protected override ISqlTopLevelStatement CloseStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token? closeToken = null;
            Token? globalToken = null;
            SqlCloseStatementName? statementName = null;
            Token? savedGlobalToken = globalToken;
            bool globalSkipped = false;
            bool backtrack;

            if (!s.MλAlloc(ref cursor))
            {
                backtrack = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Match: CLOSE
                if (cursor.c.Value is null
                    || !cursor.c.Value.MλMatch(AnsiTokens._CLOSE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(cursor.c.Value);
                closeToken = cursor.c.Value;
                cursor.c.Save();
                backtrack = false;
                if (!cursor.c.MoveNext())
                {
                    globalSkipped = true;
                }
                else
                {
                    savedGlobalToken = globalToken;
                    // Match: GLOBAL
                    if (cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._GLOBAL, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        globalToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        // As in OpenStatement, a token that is not GLOBAL is retried, after
                        // Restore, as the start of the close name.
                        backtrack = true;
                    }
                }
            }
            while (true)
            {
                if (backtrack)
                {
                    if (globalSkipped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    cursor.c.Restore();
                    globalSkipped = true;
                    globalToken = savedGlobalToken;
                }
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // Unlike OPEN and DEALLOCATE, the name comes back as a SqlCloseStatementName
                // rather than a SqlName.
                var parsedStatementName = CloseStatementName(ref fragment);
                if (!FailOps.MλIsFail(parsedStatementName))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    statementName = parsedStatementName;
                    cursor.c.SyncParent();
                    return CreateClose(closeToken, globalToken, statementName);
                }
                cursor.c.Rollback();
                backtrack = true;
            }
        }

        /// <summary>
        /// Follows the same steps as OpenStatement, with DEALLOCATE as the keyword. The name comes
        /// from AtNameOrName, and CreateDeallocate receives the DEALLOCATE token, the GLOBAL token
        /// or null, and the name. Unlike the statements above, it is not an override and returns a
        /// TSqlDeallocate.
        /// </summary>
        protected TSqlDeallocate DeallocateCursor(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token? deallocateToken = null;
            Token? globalToken = null;
            SqlName? name = null;
            Token? savedGlobalToken = globalToken;
            bool globalSkipped = false;
            bool backtrack;

            if (!s.MλAlloc(ref cursor))
            {
                backtrack = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Match: DEALLOCATE
                if (cursor.c.Value is null
                    || !cursor.c.Value.MλMatch(AnsiTokens._DEALLOCATE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(cursor.c.Value);
                deallocateToken = cursor.c.Value;
                cursor.c.Save();
                backtrack = false;
                if (!cursor.c.MoveNext())
                {
                    globalSkipped = true;
                }
                else
                {
                    savedGlobalToken = globalToken;
                    // Match: GLOBAL
                    if (cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._GLOBAL, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        globalToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        backtrack = true;
                    }
                }
            }
            while (true)
            {
                if (backtrack)
                {
                    // A second failure, with GLOBAL already dropped or absent, rejects the
                    // statement.
                    if (globalSkipped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    cursor.c.Restore();
                    globalSkipped = true;
                    // Dropping GLOBAL also clears its token, so CreateDeallocate never gets a
                    // GLOBAL token that the successful name parse did not follow.
                    globalToken = savedGlobalToken;
                }
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedName = AtNameOrName(in fragment);
                if (!FailOps.MλIsFail(parsedName))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.SyncParent();
                    return CreateDeallocate(deallocateToken, globalToken, name);
                }
                cursor.c.Rollback();
                backtrack = true;
            }
        }

        /// <summary>
        /// Accepts one name from AtNameOrName and wraps it with CreateCloseStatementName; when the
        /// name fails, it calls Reset and returns null.
        /// </summary>
        protected override SqlCloseStatementName CloseStatementName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            SqlName? parsedName = null;
            SqlName? name = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                parsedName = AtNameOrName(in fragment);
                if (FailOps.MλIsFail(parsedName))
                {
                    // After Rollback, control leaves the if and reaches the shared Reset and null
                    // return.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.SyncParent();
                    return CreateCloseStatementName(name);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        protected TSqlSetCursor SetCursor(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int sliceStart = 0;
            int rootIndex = 0;
            Token? setToken = null;
            SqlName? variableName = null;
            Token? equalsToken = null;
            SqlCursorProperties? properties = null;
            Token? forToken = null;
            ISqlSetQuery? query = null;
            var slice = default(Slice<Token>);
            SqlName? cursorName = null;
            SqlUpdatabilityClause? updatability = null;
            SqlUpdatabilityClause? savedUpdatability = updatability;
            SqlName? savedCursorName = cursorName;
            ISqlSetQuery? savedQuery = query;
            Fragment<Token> fragment;

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                updatability = savedUpdatability;
                cursor.c.SyncParent();
                return CreateSetCursor(setToken, variableName, equalsToken, properties, forToken, query, cursorName, updatability);
            }
            rootIndex = cursor.c.RootIndex;
            // Each required step below ends in Reset and null on failure, so a partial match never
            // yields a node.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Match: SET
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch(AnsiTokens._SET, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            setToken = cursor.c.Value;

            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedVariableName = AtNameOrName(in fragment);
            if (FailOps.MλIsFail(parsedVariableName))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            variableName = parsedVariableName;

            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Match: EQ
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            equalsToken = cursor.c.Value;

            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // This is the same CursorProperties call that CursorDeclare makes, so SET takes the
            // properties in the same form.
            var parsedProperties = CursorProperties(ref fragment);
            if (FailOps.MλIsFail(parsedProperties))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            properties = parsedProperties;

            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Match: FOR
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            forToken = cursor.c.Value;

            // Two Saves again: a failed query is answered by Rollback here and by Restore on the
            // first outer-loop pass.
            cursor.c.Save();
            savedQuery = query;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedQuery = QueryExpressionBody(ref fragment);
            // queryParsed drives the outer loop: true lets the first pass go straight to the
            // cursor-name attempt, and false makes it call Restore and clear query first.
            bool queryParsed = !FailOps.MλIsFail(parsedQuery);
            if (queryParsed)
            {
                cursor.c.Sync();
                cursor.c.Commit();
                query = parsedQuery;
            }
            else
            {
                cursor.c.Rollback();
            }
            // querySkipped allows one pass with the query dropped; if the outer loop comes round
            // again while it is set, Rollback and Reset reject the statement.
            bool querySkipped = false;
            while (true)
            {
                if (!queryParsed)
                {
                    if (querySkipped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    querySkipped = true;
                    cursor.c.Restore();
                    query = savedQuery;
                }

                sliceStart = cursor.c.RootIndex + 1;
                cursor.c.Save();
                // The inner loop mirrors the outer one for the cursor name: a failed Name leads to
                // one pass with Restore and cursorName set back to its saved null.
                bool nameSkipped = false;
                savedCursorName = cursorName;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedCursorName = Name(ref fragment);
                bool nameParsed = !FailOps.MλIsFail(parsedCursorName);
                if (nameParsed)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursorName = parsedCursorName;
                }
                else
                {
                    cursor.c.Rollback();
                }
                // Suppose q parses as a query but not as a name. Name fails, the inner pass calls
                // Restore, cursorName stays null and query is set, so the updatability clause is
                // tried and the node is built. If q parses only as a name, the outer pass drops
                // the query and the inner pass finds cursorName set.
                while (true)
                {
                    if (!nameParsed)
                    {
                        if (nameSkipped)
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        nameSkipped = true;
                        cursor.c.Restore();
                        cursorName = savedCursorName;
                    }

                    cursor.c.CreateSlice(sliceStart, ref slice);
                    // With neither a query nor a cursor name, nameParsed is forced false, so the
                    // next pass takes the nameSkipped branch. It calls Rollback and break, and the
                    // outer loop then retries without the query or returns null.
                    if (query is null && cursorName is null)
                    {
                        nameParsed = false;
                        continue;
                    }

                    cursor.c.Save();
                    savedUpdatability = updatability;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedUpdatability = UpdatabilityClause(ref fragment);
                    // A failed updatability clause falls back to null as in CursorDeclare, so it
                    // never causes a rejection.
                    if (FailOps.MλIsFail(parsedUpdatability))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        updatability = savedUpdatability;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        updatability = parsedUpdatability;
                    }
                    cursor.c.SyncParent();
                    return CreateSetCursor(setToken, variableName, equalsToken, properties, forToken, query, cursorName, updatability);
                }
                // Reached only through the break above; clearing queryParsed sends the outer loop
                // into its dropped-query branch.
                queryParsed = false;
            }
        }

        /// <summary>
        /// Parses the <see cref="SqlCursorProperties"/> for DECLARE/SET.
        /// </summary>
        /// <param name = "s">The source <see cref="Fragment{T}"/> with tokens.</param>
        /// <returns>
        /// <see cref="SqlCursorProperties"/> parsed for DECLARE/SET, when parsing was successful;
        /// otherwise the result of the base implementation.
        /// </returns>
        protected override SqlCursorProperties? CursorProperties(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token? cursorToken = null;
            SqlCursorOption? option = null;
            IList<SqlCursorOption>? options = null;
            Token? warningType = null;
            SqlCursorOption? warningOption = null;
            IList<SqlCursorOption>? warningOptions = null;
            int warningOptionCount = 0;
            Token? savedWarningType = warningType;
            int optionCount = 0;
            // Set when the token after the options is not TYPE_WARNING; the Restore below then
            // answers the Save taken before that token, and warningType goes back to null.
            bool restoreWarningType = false;
            Fragment<Token> fragment;

            if (!s.MλAlloc(ref cursor))
            {
                restoreWarningType = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    // The base rule receives the original fragment s, not a sub-fragment, so it
                    // reads the input from its start.
                    return base.CursorProperties(in s);
                }
                // Match: CURSOR
                if (cursor.c.Value is null
                    || !cursor.c.Value.MλMatch(AnsiTokens._CURSOR, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return base.CursorProperties(in s);
                }
                MλMatched(cursor.c.Value);
                cursorToken = cursor.c.Value;

                // optionCount follows options.Count after each added option and is 0 while options
                // is still null; SetLength below receives that count.
                optionCount = options == null ? 0 : options.Count;
                // Zero or more CursorOption results are collected, and the first failure is
                // answered by Rollback and ends the loop, so CURSOR alone is accepted with options
                // left null.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    option = CursorOption(ref fragment);
                    if (FailOps.MλIsFail(option))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding<SqlCursorOption, SqlCursorOption>(ref options, option);
                    optionCount = options == null ? 0 : options.Count;
                }
                MatcherOps.SetLength<SqlCursorOption>(options, optionCount);

                cursor.c.Save();
                // TYPE_WARNING is optional and comes from Tokens rather than AnsiTokens like the
                // other keywords here; at end of input MoveNext returns false, and neither the
                // match nor Restore runs.
                if (cursor.c.MoveNext())
                {
                    savedWarningType = warningType;
                    // Match: TYPE_WARNING
                    if (cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(Tokens._TYPE_WARNING, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        warningType = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        restoreWarningType = true;
                    }
                }
            }
            if (restoreWarningType)
            {
                cursor.c.Restore();
                warningType = savedWarningType;
            }

            // A second run of CursorOption fills warningOptions, whether or not TYPE_WARNING
            // matched. For CURSOR o1 o2 TYPE_WARNING o3, where CursorOption accepts each o,
            // options is [o1, o2], warningType is the TYPE_WARNING token and warningOptions is
            // [o3].
            warningOptionCount = warningOptions == null ? 0 : warningOptions.Count;
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                warningOption = CursorOption(ref fragment);
                if (FailOps.MλIsFail(warningOption))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding<SqlCursorOption, SqlCursorOption>(ref warningOptions, warningOption);
                warningOptionCount = warningOptions == null ? 0 : warningOptions.Count;
            }
            MatcherOps.SetLength<SqlCursorOption>(warningOptions, warningOptionCount);

            cursor.c.SyncParent();
            // options and warningOptions are null when no option parsed, and warningType is null
            // when TYPE_WARNING was absent.
            return CreateCursorProperties(cursorToken, options, warningType, warningOptions);
        }
    }
}
