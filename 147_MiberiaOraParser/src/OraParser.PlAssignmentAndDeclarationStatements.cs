/*
 * Recognizes assignment targets and statements, declaration items with their semicolons, and
 * parenthesised or sub-queries, each rule reading a token fragment through its own cursor. The
 * rules share one protocol: allocate a cursor from the incoming fragment and note its root, Save
 * before running a sub-rule on a child fragment, Rollback if that sub-rule fails or Sync and
 * Commit if it succeeds, then SyncParent before returning a built node, or Reset to the root when
 * an alternative fails. Alternatives are tried in order by resetting to the root between them.
 * Optional clauses take a second Save as a checkpoint that Restore returns to when the clause is
 * dropped. Nodes come from Create* factory methods, and sub-rule results are chained, as when each
 * postfix part becomes the left operand of the next.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Terminal = Zenletia.Parsers.Coco.Token;
using TokenFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using TokenCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses a qualified name followed by any number of postfix parts and wraps the whole
        /// chain with CreatePlExpressionTarget. For x(1)(2) the loop first builds a function
        /// expression over x with (1), then another over that result with (2).
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlExpressionTarget PlExpressionTarget(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                // Reset(root) at the end uses this index to undo whatever this rule consumed when
                // the qualified name fails.
                root = cursor.c.RootIndex;
                cursor.c.Save();
                TokenFragment fragment = cursor.c.CreateFragment();
                SqlExpr target = QualifiedNameExpr(ref fragment);
                if (FailTest.MλIsFail(target))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Runs until the first postfix part that fails; that attempt is rolled back so
                    // its tokens stay for the caller, and the target built so far is kept.
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // The current target is passed in so the postfix rule can wrap it; on
                        // success the wrapped node replaces target for the next pass.
                        SqlExpr postfix = PlExpressionTargetPostfixExpr(target, in fragment);
                        if (FailTest.MλIsFail(postfix))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        target = postfix;
                    }
                    // Reached only after the qualified name matched, so the target handed to
                    // CreatePlExpressionTarget is never the failed value.
                    cursor.c.SyncParent();
                    return CreatePlExpressionTarget(target);
                }
            }
            // Reached when no cursor could be allocated or the qualified name failed.
            cursor.c.Reset(root);
            return null;
        }
        
        
        /// <summary>
        /// Tries a plain QueryExpression first and wraps it with CreateSubQuery, passing null for
        /// both outer arguments because this alternative reads nothing around the query. Only when
        /// that fails does it defer to the base parser's rule, after resetting so the base rule
        /// sees the fragment from its start.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlSubQuery SubQuery(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                TokenFragment fragment = cursor.c.CreateFragment();
                // Runs on a child fragment so a failed query can be rolled back without moving
                // this rule's cursor.
                ISqlQuery query = QueryExpression(ref fragment);
                if (FailTest.MλIsFail(query))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSubQuery(null, query, null);
                }
            }
            cursor.c.Reset(root);
            return base.SubQuery(in s);
        }

        /// <summary>
        /// Parses a _LPAR token, a QueryExpressionBody, the continuation that closes the
        /// parentheses, and then SetOperatorQueryExpression, in that order. Each step must succeed;
        /// a failure anywhere resets to the root and returns null.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlSetQuery NestedQuery(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null token is treated as no match, so the rule fails at this point instead
                    // of reading a missing token.
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        // The opening parenthesis is kept so the continuation can store it in the
                        // nested-query node it builds.
                        Terminal lpar = cursor.c.Value;
                        cursor.c.Save();
                        TokenFragment fragment = cursor.c.CreateFragment();
                        ISqlSetQuery body = QueryExpressionBody(ref fragment);
                        if (FailTest.MλIsFail(body))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            ISqlSetQuery query = body;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The continuation receives the body and returns a node that already
                            // contains it, and that node replaces query before the set operator
                            // step.
                            ISqlSetQuery continuation = QueryExpressionPrimaryContinuation(lpar, query, in fragment);
                            if (FailTest.MλIsFail(continuation))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                query = continuation;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // The set operator rule gets the whole parenthesised query as its
                                // left operand, and its result is what this rule returns.
                                ISqlSetQuery setOperation = SetOperatorQueryExpression(query, ref fragment);
                                if (FailTest.MλIsFail(setOperation))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return setOperation as SqlSetQuery;
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        
        /// <summary>
        /// Completes a nested query after its body with two alternatives. The first wants _RPAR
        /// right away, followed by optional OrderBy, ResultOffsetClause and FetchFirstClause, built
        /// with CreateOraNestedQuery. The second parses the same optional clauses before the _RPAR
        /// and is built with CreateNestedQuery, backtracking over which clauses to keep until a
        /// closing parenthesis follows.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlSetQuery QueryExpressionPrimaryContinuation(Terminal lpar, Miberia.AnsiSql.AST.ISqlSetQuery expr, in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            TokenFragment fragment;
            bool matched;
            Terminal rpar = null;
            SqlOrderBy orderBy = null;
            SqlResultOffsetClause offset = null;
            SqlFetchFirstClause fetchFirst = null;

            // With no cursor no tokens are read, and the node is built from lpar and expr alone,
            // every other part still null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateOraNestedQuery(lpar, expr, rpar, orderBy, offset, fetchFirst);
            }
            root = cursor.c.RootIndex;
            // First alternative: the closing parenthesis directly after the body.
            if (cursor.c.MoveNext())
            {
                matched = cursor.c.Value != null
                    && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    rpar = cursor.c.Value;

                    // The first Save is the checkpoint for dropping this optional clause; the
                    // second brackets the sub-rule itself. A failed clause is rolled back,
                    // restored to the checkpoint and left null, so the next clause starts where
                    // this one would have.
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    orderBy = OrderBy(ref fragment);
                    if (FailTest.MλIsFail(orderBy))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        orderBy = null;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }

                    // Clauses are tried in fixed order, each starting where the previous matched
                    // one ended; when only OrderBy matches, offset and fetchFirst stay null in the
                    // node.
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    offset = ResultOffsetClause(ref fragment);
                    if (FailTest.MλIsFail(offset))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        offset = null;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }

                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    fetchFirst = FetchFirstClause(ref fragment);
                    if (FailTest.MλIsFail(fetchFirst))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        fetchFirst = null;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }

                    // All three clauses are optional here, so once _RPAR matched this alternative
                    // always returns a node.
                    cursor.c.SyncParent();
                    return CreateOraNestedQuery(lpar, expr, rpar, orderBy, offset, fetchFirst);
                }
            }
            // No closing parenthesis right after the body: undo this attempt and try the clauses
            // inside the parentheses.
            cursor.c.Reset(root);

            // When no cursor can be allocated, this flag makes the first pass skip all three
            // clauses and go straight to the closing-parenthesis check with every clause null.
            bool resumeWithoutFetchFirst = !s.MλAlloc(ref cursor);
            bool orderByOmitted = false;
            if (!resumeWithoutFetchFirst)
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                orderBy = OrderBy(ref fragment);
                if (FailTest.MλIsFail(orderBy))
                {
                    cursor.c.Rollback();
                    orderByOmitted = true;
                    cursor.c.Restore();
                    orderBy = null;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
            }
            // Outer level of the backtracking: the OrderBy choice. Each level retries the levels
            // inside it with its own clause dropped, so the last kept clause is dropped first and
            // the earlier ones only after every later combination failed.
            while (true)
            {
                bool offsetOmitted = false;
                if (!resumeWithoutFetchFirst)
                {
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    offset = ResultOffsetClause(ref fragment);
                    if (FailTest.MλIsFail(offset))
                    {
                        cursor.c.Rollback();
                        offsetOmitted = true;
                        cursor.c.Restore();
                        offset = null;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                }
                // Middle level: the ResultOffsetClause choice. Each pass parses FetchFirstClause
                // again from wherever the cursor now stands, which moves back when an earlier
                // clause was dropped.
                while (true)
                {
                    bool fetchFirstOmitted;
                    if (resumeWithoutFetchFirst)
                    {
                        resumeWithoutFetchFirst = false;
                        fetchFirstOmitted = true;
                        cursor.c.Restore();
                        fetchFirst = null;
                    }
                    else
                    {
                        fetchFirstOmitted = false;
                        cursor.c.Save();
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        fetchFirst = FetchFirstClause(ref fragment);
                        if (FailTest.MλIsFail(fetchFirst))
                        {
                            cursor.c.Rollback();
                            fetchFirstOmitted = true;
                            cursor.c.Restore();
                            fetchFirst = null;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                        }
                    }
                    // Innermost level: a _RPAR must follow. If it does not and FetchFirstClause
                    // had matched, that clause is dropped by restoring its checkpoint and the
                    // parenthesis is checked again at the earlier position.
                    while (true)
                    {
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                            if (!matched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                rpar = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateNestedQuery(lpar, expr, orderBy, offset, fetchFirst, rpar);
                            }
                        }
                        // For example, if OrderBy matched but neither later clause did, a missing
                        // parenthesis makes both inner levels break, and the outer level restores
                        // to before OrderBy and parses ResultOffsetClause and FetchFirstClause
                        // again from there.
                        if (fetchFirstOmitted)
                            break;
                        fetchFirstOmitted = true;
                        cursor.c.Restore();
                        fetchFirst = null;
                    }
                    // Pairs with the checkpoint taken before FetchFirstClause on this pass before
                    // the offset choice is revisited.
                    cursor.c.Rollback();
                    if (offsetOmitted)
                        break;
                    offsetOmitted = true;
                    cursor.c.Restore();
                    offset = null;
                }
                // Pairs with the checkpoint taken before ResultOffsetClause on this pass before
                // the OrderBy choice is revisited.
                cursor.c.Rollback();
                if (orderByOmitted)
                    break;
                orderByOmitted = true;
                cursor.c.Restore();
                orderBy = null;
            }
            // Every combination failed: the last checkpoint is rolled back and the rule fails with
            // null.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses one postfix part applied to left: either an argument list, giving
        /// CreateFunctionExpr over left, or a _DOT token, a Name and an optional argument list,
        /// giving CreateDirectInvocation. A failed argument list after the name is rolled back and
        /// the invocation is built with null arguments.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr PlExpressionTargetPostfixExpr(Miberia.AnsiSql.AST.SqlExpr left, in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            TokenFragment fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The call form is tried first, so a part that starts with an argument list never
                // reaches the dot alternative.
                SqlArgumentList callArguments = ArgumentList(ref fragment);
                if (FailTest.MλIsFail(callArguments))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateFunctionExpr(left, callArguments);
                }
            }
            // The call form failed; the dot alternative starts again from the root.
            cursor.c.Reset(root);

            // Declared outside the block because the shared return at the end also uses them.
            Terminal dot = null;
            SqlName name = null;
            SqlArgumentList arguments = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // A null token counts as no match, ending this alternative with null.
                bool matched = cursor.c.Value != null
                    && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                dot = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlName parsedName = Name(ref fragment);
                if (FailTest.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                // The outer Save marks the position just after the name, which Restore returns to
                // when no argument list follows.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Only a successful argument list returns here; a failure falls through to the
                // shared build below.
                SqlArgumentList parsedArguments = ArgumentList(ref fragment);
                if (!FailTest.MλIsFail(parsedArguments))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    arguments = parsedArguments;
                    cursor.c.SyncParent();
                    return CreateDirectInvocation(left, dot, name, arguments);
                }
                cursor.c.Rollback();
            }
            // Reached after the argument list following the name failed, so its tokens are given
            // back and the node is built from left, the dot and the name.
            cursor.c.Restore();
            arguments = null;
            cursor.c.SyncParent();
            return CreateDirectInvocation(left, dot, name, arguments);
        }


        /// <summary>
        /// Parses a PlAssignStatementTarget, a _COLONASSIGN token and an Expression, in that order,
        /// and builds the statement from all three. Any missing part resets to the root and returns
        /// null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlAssignmentStatement PlAssignmentStatement(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                TokenFragment fragment = cursor.c.CreateFragment();
                OraPlAssignStatementTarget target = PlAssignStatementTarget(in fragment);
                if (FailTest.MλIsFail(target))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The token after the target must be _COLONASSIGN; a null token fails the
                    // match.
                    if (cursor.c.MoveNext())
                    {
                        bool matched = cursor.c.Value != null
                            && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLONASSIGN, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            Terminal assign = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The value is parsed on a child fragment, so a failed expression is
                            // rolled back before the Reset below.
                            SqlExpr value = Expression(ref fragment);
                            if (FailTest.MλIsFail(value))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreatePlAssignmentStatement(target, assign, value);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        
        
        /// <summary>
        /// Returns null without parsing a declaration when the next token has kind _BEGIN;
        /// otherwise parses one PlItemListMember from the root.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlDeclarationItem DeclarationStatement(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // On a _BEGIN token SyncParent runs before null is returned; any other token falls
                // to the Reset below, and the second alternative starts from the root.
                if (cursor.c.MoveNext() && cursor.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._BEGIN)
                {
                    cursor.c.SyncParent();
                    return null;
                }
            }
            cursor.c.Reset(root);

            // Second alternative, starting from the same root as the _BEGIN check.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                TokenFragment fragment = cursor.c.CreateFragment();
                ISqlDeclarationItem item = PlItemListMember(in fragment);
                if (FailTest.MλIsFail(item))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return item;
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        
        /// <summary>
        /// First alternative: a DeclareItem followed by _SCOLON. If either is missing it resets and
        /// tries TryRecoverDeclarationItems, then asks EXPECT for the semicolon with
        /// SemicolonExpect; the recovered item is returned only when EXPECT's result is not a
        /// failure.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDeclarationItemWithSemiColon DeclarationItemWithSemiColon(in TokenFragment s)
        {
            TokenCursor cursor = default;
            int root = 0;
            TokenFragment fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlDeclarationItem item = DeclareItem(ref fragment);
                if (FailTest.MλIsFail(item))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The semicolon is required; without it the parsed item is discarded by the
                    // Reset below.
                    if (cursor.c.MoveNext())
                    {
                        bool matched = cursor.c.Value != null
                            && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            Terminal semicolon = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateDeclarationItemWithSemiColon(item, semicolon);
                        }
                    }
                }
            }
            cursor.c.Reset(root);

            // Recovery alternative, starting again from the root.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlDeclarationItem recovered = TryRecoverDeclarationItems(in fragment);
                if (FailTest.MλIsFail(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // EXPECT reads from this rule's cursor by reference, with no child fragment or
                    // Save around it; a failing result falls to the Reset below.
                    Terminal expected = EXPECT(ref cursor.c, SemicolonExpect);
                    if (!FailTest.MλIsFail(expected))
                    {
                        cursor.c.SyncParent();
                        return CreateDeclarationItemWithSemiColon(recovered, expected);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
    }

}
