/*
 * Parses Oracle DELETE, its FROM list, OPEN ... FOR, the INTO body of INSERT, and MERGE, each as a
 * recursive-descent method over a token fragment. Each method allocates a cursor from its input
 * fragment and checks fixed keywords with MλMatch. It hands each sub-rule a fragment created at
 * the current position. On success it builds an AST node through a Create... factory; on failure
 * it resets to its starting index and returns null. Delete and InsertIntoBody take their optional
 * parts greedily, while FromOptional, OpenForStatement and MergeStatement backtrack by dropping
 * earlier optional parts when a later required part fails.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.AnsiSql.Parser;
    using System.Collections.Generic;

    using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

    /// <summary>
    /// Oracle파서 파서
    /// </summary>
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// delete = from-optional where-clause? using? returning-clause? error-logging-clause? .
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlDml Delete(Token init, in Fragment<Token> s)
        {
            // The required from-optional part is parsed first, and its failure fails the whole
            // DELETE. After it come where-clause, using, returning-clause and
            // error-logging-clause, in that fixed order. Each is tried once and kept if it parses,
            // so a later clause never causes an earlier one to be retried. Each *Backup variable
            // holds the value to put back when its clause is absent, and here that value is null.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            SqlFromClause from1 = null;
            SqlWhereClause where1 = null;
            SqlUsing using1 = null;
            OraReturningClause returning1 = null;
            OraErrorLoggingClause errorLoggingClause1 = null;
            OraErrorLoggingClause errorLoggingClauseBackup = null;
            OraReturningClause returningBackup = null;
            SqlUsing usingBackup = null;
            SqlWhereClause whereBackup = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                errorLoggingClause1 = errorLoggingClauseBackup;
                c.c.SyncParent();
                return CreateDelete(init, from1, where1, using1, returning1, errorLoggingClause1);
            }

            // index is the root position before anything is consumed; Reset(index) on failure puts
            // the cursor back there.
            index = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // FromOptional gets a fragment that starts at the current position; on success Sync
            // and Commit keep the tokens it consumed.
            SqlFromClause fromCandidate = this.FromOptional(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fromCandidate))
            {
                c.c.Rollback();
                c.c.Reset(index);
                return null;
            }

            c.c.Sync();
            c.c.Commit();
            from1 = fromCandidate;

            // Two save points are pushed for each optional clause. On failure, Rollback drops the
            // inner one and Restore returns to the outer one, so the clause counts as absent and
            // the next clause starts at the same token. On success, Sync and Commit keep the
            // consumed tokens.
            c.c.Save(); // Opt(where-clause)
            whereBackup = where1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlWhereClause whereCandidate = this.WhereClause(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(whereCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                where1 = whereBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                where1 = whereCandidate;
            }

            // Same pattern for using. A DELETE with no WHERE still reaches this step at the token
            // after the FROM list, because the failed where attempt left the position unchanged.
            c.c.Save(); // Opt(using)
            usingBackup = using1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlUsing usingCandidate = this.Using(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                using1 = usingBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                using1 = usingCandidate;
            }

            // returning-clause is tried whether or not where or using were found.
            c.c.Save(); // Opt(returning-clause)
            returningBackup = returning1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraReturningClause returningCandidate = this.ReturningClause(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(returningCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                returning1 = returningBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                returning1 = returningCandidate;
            }

            // error-logging-clause is last; any tokens left after it are not examined here.
            c.c.Save(); // Opt(error-logging-clause)
            errorLoggingClauseBackup = errorLoggingClause1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraErrorLoggingClause errorLoggingClauseCandidate = this.ErrorLoggingClause(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(errorLoggingClauseCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                errorLoggingClause1 = errorLoggingClauseBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                errorLoggingClause1 = errorLoggingClauseCandidate;
            }

            // SyncParent is called on the successful return after all parts are taken; where1
            // through errorLoggingClause1 stay null for any clause that did not parse.
            c.c.SyncParent();
            return CreateDelete(init, from1, where1, using1, returning1, errorLoggingClause1);
        }

        /// <summary>
        /// from-optional = "FROM"? from-element { "," from-element } .
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlFromClause FromOptional(in Fragment<Token> s)
        {
            // Parses an optionally FROM-prefixed, comma-separated list of from-elements. It first
            // tries with a leading FROM keyword. If the list then fails, it tries once more,
            // treating that token as part of the list.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            Token from = null;
            IList<SqlFromElement> el = null;
            IList<Token> d = null;
            Token fromBackup = null;
            // withoutFrom becomes true once no FROM keyword is held, either because none matched
            // or because the with-FROM pass was abandoned; it ends the retry loop after that pass.
            bool withoutFrom = false;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                withoutFrom = true;
                from = fromBackup;
            }
            else
            {
                index = c.c.RootIndex;
                // This save point before the keyword is what Restore returns to when FROM is
                // dropped.
                c.c.Save(); // Opt("FROM")
                // With no token left, nothing was consumed and the keyword is just marked absent.
                if (!c.c.MoveNext())
                {
                    withoutFrom = true;
                }
                else
                {
                    withoutFrom = false;
                    fromBackup = from;
                    // A token other than FROM is reported through MλFailed and put back with
                    // Restore, so the list parse starts at that token.
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                        withoutFrom = true;
                        from = fromBackup;
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        from = c.c.Value;
                    }
                }
            }

            // At most two passes run: first with FROM as matched, then, only if that pass held
            // FROM, once more without it. For tokens FROM t the first pass keeps FROM and parses
            // t. If the list after FROM fails, the second pass parses the list starting at the
            // FROM token itself.
            while (true)
            {
                c.c.Save();
                Fragment<Token> elementsFragment = c.c.CreateFragment();
                // Seq parses FromElement items separated by COMMA, filling el and d. The bounds 1
                // and int.MaxValue require at least one element, so an empty list fails the pass.
                bool? parsed = base.Seq<SqlFromElement, OraParser>(
                    this,
                    ref elementsFragment,
                    (OraParser parser, Fragment<Token> elementFragment) => parser.FromElement(ref elementFragment),
                    Miberia.AnsiSql.Parser.Tokens._COMMA,
                    ref el,
                    ref d,
                    false,
                    1,
                    int.MaxValue);
                // A non-failing bool? from Seq is success; the FROM token, or null, goes with the
                // collected lists to CreateFrom.
                if (!FailTest.Nullable.MatcherOps.MλIsFail<bool>(parsed))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateFrom(from, el, d);
                }

                // Rollback drops the save point of the failed list; with no FROM to drop, no other
                // pass remains.
                c.c.Rollback();
                if (withoutFrom)
                {
                    break;
                }

                // Restore goes back to before the FROM token and clears from, so the next pass
                // starts at that token.
                c.c.Restore();
                withoutFrom = true;
                from = fromBackup;
            }

            // Both passes failed, so the method resets to the start index and returns null, which
            // Delete treats as failure of the whole statement.
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// open-for-statement = "OPEN" ( host-parameter-name | name ) "FOR" ( query-expression | expression ) using-clause? .
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlOpenForStatement OpenForStatement(in Fragment<Token> s)
        {
            // Parses OPEN, then a cursor given by exactly one of host-parameter-name or name, then
            // FOR, then exactly one of query-expression or expression, then an optional
            // using-clause. Each of the four alternatives is first tried greedily and kept if it
            // parses. The nested while loops then backtrack, dropping the most recent kept part
            // first, until both exclusive-or tests hold or every combination is used up.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            int opStart = 0;
            int exprStart = 0;
            Token open = null;
            SqlHostParameterName hostCursorName = null;
            Slice<Token> opTokens = default(Slice<Token>);
            SqlName name = null;
            Token forToken = null;
            ISqlQuery queryExpr = null;
            Slice<Token> exprTokens = default(Slice<Token>);
            SqlExpr expr = null;
            SqlUsing usingClause = null;
            SqlUsing usingClauseBackup = null;
            SqlExpr exprBackup = null;
            ISqlQuery queryExprBackup = null;
            SqlName nameBackup = null;
            SqlHostParameterName hostCursorNameBackup = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                usingClause = usingClauseBackup;
                c.c.SyncParent();
                return CreateOpenForStatement(open, hostCursorName, name, forToken, queryExpr, expr, usingClause);
            }

            index = c.c.RootIndex;
            // OPEN is required: a missing token or a non-OPEN token resets to index and returns
            // null.
            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return null;
            }

            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OPEN, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(index);
                return null;
            }

            this.MλMatched(c.c.Value);
            open = c.c.Value;

            // host-parameter-name is tried first; hostCursorNameSkipped records whether it is
            // absent, for the backtracking below.
            c.c.Save(); // host-parameter-name
            hostCursorNameBackup = hostCursorName;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlHostParameterName hostCursorNameCandidate = this.HostParameterName(ref fragment);
            bool hostCursorNameSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hostCursorNameCandidate);
            if (hostCursorNameSkipped)
            {
                c.c.Rollback();
                c.c.Restore();
                hostCursorName = hostCursorNameBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                hostCursorName = hostCursorNameCandidate;
            }

            // Outer loop: one pass per choice of host-parameter-name, first as parsed, then
            // absent; the second pass runs only if the first had it.
            while (true)
            {
                opStart = c.c.RootIndex + 1;
                c.c.Save(); // name
                nameBackup = name;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // name is tried after the host parameter position. If both a host parameter and a
                // name parse, the exclusive-or below rejects the pair and the loop retries with
                // name absent. For OPEN :c FOR ..., if Name fails at FOR, host is set, name is
                // null and the test passes.
                SqlName nameCandidate = this.Name(ref fragment);
                bool nameSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameCandidate);
                if (nameSkipped)
                {
                    c.c.Rollback();
                    c.c.Restore();
                    name = nameBackup;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameCandidate;
                }

                // Loop over the name choice: present as parsed, then absent.
                while (true)
                {
                    c.c.CreateSlice(opStart, ref opTokens);

                    // Exactly one of host-parameter-name and name, then "FOR".
                    bool matched = (hostCursorName is not null ^ name is not null) && c.c.MoveNext();
                    // The next token is read and checked for FOR only when exactly one cursor form
                    // is set; MλFailed is reported only when a token was read and was not FOR.
                    if (matched)
                    {
                        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }

                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        forToken = c.c.Value;

                        // query-expression is tried first; expression is then tried after whatever
                        // the query consumed.
                        c.c.Save(); // query-expression
                        queryExprBackup = queryExpr;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        ISqlQuery queryExprCandidate = this.QueryExpression(ref fragment);
                        bool queryExprSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryExprCandidate);
                        if (queryExprSkipped)
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            queryExpr = queryExprBackup;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            queryExpr = queryExprCandidate;
                        }

                        // Loop over the query-expression choice, in the same shape as the name
                        // loop.
                        while (true)
                        {
                            exprStart = c.c.RootIndex + 1;
                            c.c.Save(); // expression
                            exprBackup = expr;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            // For FOR SELECT ..., the query is kept and Expression is tried on the
                            // token after it. If that also parses, both are set and the
                            // exclusive-or fails, so the innermost loop drops the expression
                            // first.
                            SqlExpr exprCandidate = this.Expression(ref fragment);
                            bool exprSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exprCandidate);
                            if (exprSkipped)
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                expr = exprBackup;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                expr = exprCandidate;
                            }

                            // Innermost loop over the expression choice; it runs at most twice.
                            while (true)
                            {
                                c.c.CreateSlice(exprStart, ref exprTokens);

                                // Exactly one of query-expression and expression.
                                if (queryExpr is not null ^ expr is not null)
                                {
                                    // With a valid combination, the optional using-clause is tried
                                    // once. The statement succeeds whether or not it parses, and
                                    // no earlier choice is revisited after this point.
                                    c.c.Save(); // Opt(using-clause)
                                    usingClauseBackup = usingClause;
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    SqlUsing usingClauseCandidate = this.UsingClause(in fragment);
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingClauseCandidate))
                                    {
                                        c.c.Rollback();
                                        c.c.Restore();
                                        usingClause = usingClauseBackup;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit(); // Opt commit
                                        usingClause = usingClauseCandidate;
                                    }

                                    c.c.SyncParent();
                                    return CreateOpenForStatement(open, hostCursorName, name, forToken, queryExpr, expr, usingClause);
                                }

                                // An expression that is already absent leaves nothing more to drop
                                // at this level, so control returns to the query-expression loop.
                                if (exprSkipped)
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                // Restore returns to before the expression and clears expr, and
                                // the exclusive-or test runs again with expression absent.
                                c.c.Restore();
                                expr = exprBackup;
                                exprSkipped = true;
                            }

                            // Same step one level up: drop the query-expression and rerun the
                            // expression loop from the token after FOR.
                            if (queryExprSkipped)
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Restore();
                            queryExpr = queryExprBackup;
                            queryExprSkipped = true;
                        }
                    }

                    // If FOR was not found or no query/expression combination worked, drop the
                    // name; when the name is already absent, fall back to the host-parameter loop.
                    if (nameSkipped)
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Restore();
                    name = nameBackup;
                    nameSkipped = true;
                }

                // With host-parameter-name already absent as well, every combination has failed.
                if (hostCursorNameSkipped)
                {
                    c.c.Rollback();
                    break;
                }

                // Retry with host-parameter-name absent, so that name alone can supply the cursor.
                c.c.Restore();
                hostCursorName = hostCursorNameBackup;
                hostCursorNameSkipped = true;
            }

            // Every combination failed; the cursor goes back to the position before OPEN.
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// insert-into-body = "INTO" insertion-target name? insert-into-values? error-logging-clause? .
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
        {
            // Parses INTO, a required insertion-target, then an optional name, optional
            // insert-into-values and optional error-logging-clause. Optional parts are taken
            // greedily and never revisited: once name parses, insert-into-values is not retried
            // with name absent.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            Token into = null;
            SqlInsertionTarget insertionTarget = null;
            SqlName name = null;
            SqlInsertIntoValues insertIntoValues1 = null;
            OraErrorLoggingClause errorLoggingClause1 = null;
            OraErrorLoggingClause errorLoggingClauseBackup = null;
            SqlInsertIntoValues insertIntoValuesBackup = null;
            SqlName nameBackup = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                errorLoggingClause1 = errorLoggingClauseBackup;
                c.c.SyncParent();
                return CreateInsertIntoBody(into, insertionTarget, name, insertIntoValues1, errorLoggingClause1);
            }

            // INTO must be the first token; otherwise the method resets and returns null.
            index = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return null;
            }

            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(index);
                return null;
            }

            this.MλMatched(c.c.Value);
            into = c.c.Value;

            // insertion-target is required; its failure resets to index, so the INTO token is not
            // consumed either.
            c.c.Save(); // insertion-target
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlInsertionTarget insertionTargetCandidate = this.InsertionTarget(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(insertionTargetCandidate))
            {
                c.c.Rollback();
                c.c.Reset(index);
                return null;
            }

            c.c.Sync();
            c.c.Commit();
            insertionTarget = insertionTargetCandidate;

            // name is kept when it parses; when it is absent, Restore returns to the token after
            // the insertion target.
            c.c.Save(); // Opt(name)
            nameBackup = name;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName nameCandidate = this.Name(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                name = nameBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                name = nameCandidate;
            }

            // insert-into-values may be absent and the body still succeeds. If t parses as an
            // insertion target and nothing follows, INTO t yields a node with only into and
            // insertionTarget set.
            c.c.Save(); // Opt(insert-into-values)
            insertIntoValuesBackup = insertIntoValues1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlInsertIntoValues insertIntoValuesCandidate = this.InsertIntoValues(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(insertIntoValuesCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                insertIntoValues1 = insertIntoValuesBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                insertIntoValues1 = insertIntoValuesCandidate;
            }

            // error-logging-clause comes last in the fixed order.
            c.c.Save(); // Opt(error-logging-clause)
            errorLoggingClauseBackup = errorLoggingClause1;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraErrorLoggingClause errorLoggingClauseCandidate = this.ErrorLoggingClause(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(errorLoggingClauseCandidate))
            {
                c.c.Rollback();
                c.c.Restore();
                errorLoggingClause1 = errorLoggingClauseBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                errorLoggingClause1 = errorLoggingClauseCandidate;
            }

            // name, insertIntoValues1 and errorLoggingClause1 stay null for any optional part that
            // did not parse.
            c.c.SyncParent();
            return CreateInsertIntoBody(into, insertionTarget, name, insertIntoValues1, errorLoggingClause1);
        }

        /// <summary>
        /// merge-statement = "MERGE" "INTO" merge-target partition-extension-clause? as-correlation-name? "USING" merge-using "ON" expression merge-when-matched-clause+ error-logging-clause? .
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlMergeStatement MergeStatement(in Fragment<Token> s)
        {
            // Parses MERGE INTO, the merge target, an optional partition-extension-clause and
            // as-correlation-name, and USING with its merge-using source. Then come ON with an
            // expression, one or more merge-when-matched-clauses and an optional
            // error-logging-clause. The two optional parts before USING are backtracked: if the
            // required tail fails after they were taken, the correlation name is dropped first,
            // then the partition extension clause.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            Token mergeToken = null;
            Token intoToken = null;
            SqlMergeTarget mergeTarget = null;
            OraPartitionExtensionClause partitionExtensionClause = null;
            SqlAsCorrelationName asCorrelationName = null;
            Token usingToken = null;
            SqlMergeUsing mergeUsing = null;
            Token onToken = null;
            SqlExpr expression = null;
            IList<ISqlMergeMatchOperation> matchOperations = null;
            OraErrorLoggingClause errorLoggingClause1 = null;
            OraErrorLoggingClause errorLoggingClauseBackup = null;
            int matchOperationCount = 0;
            SqlAsCorrelationName asCorrelationNameBackup = null;
            OraPartitionExtensionClause partitionExtensionClauseBackup = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                errorLoggingClause1 = errorLoggingClauseBackup;
                c.c.SyncParent();
                return CreateMergeStatement(mergeToken, intoToken, mergeTarget, partitionExtensionClause, asCorrelationName, usingToken, mergeUsing, onToken, expression, matchOperations, errorLoggingClause1);
            }

            index = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return null;
            }

            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MERGE, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(index);
                return null;
            }

            this.MλMatched(c.c.Value);
            mergeToken = c.c.Value;

            // MERGE and INTO are consecutive required keywords; if either is missing, the method
            // resets to the start and returns null.
            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return null;
            }

            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(index);
                return null;
            }

            this.MλMatched(c.c.Value);
            intoToken = c.c.Value;

            // merge-target is required and is never retried.
            c.c.Save(); // merge-target
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlMergeTarget mergeTargetCandidate = this.MergeTarget(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mergeTargetCandidate))
            {
                c.c.Rollback();
                c.c.Reset(index);
                return null;
            }

            c.c.Sync();
            c.c.Commit();
            mergeTarget = mergeTargetCandidate;

            // partitionExtensionClauseSkipped drives the outer retry loop below.
            c.c.Save(); // Opt(partition-extension-clause)
            partitionExtensionClauseBackup = partitionExtensionClause;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPartitionExtensionClause partitionExtensionClauseCandidate = this.PartitionExtensionClause(in fragment);
            bool partitionExtensionClauseSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionExtensionClauseCandidate);
            if (partitionExtensionClauseSkipped)
            {
                c.c.Rollback();
                c.c.Restore();
                partitionExtensionClause = partitionExtensionClauseBackup;
            }
            else
            {
                c.c.Sync();
                c.c.Commit(); // Opt commit
                partitionExtensionClause = partitionExtensionClauseCandidate;
            }

            // Outer loop: partition extension clause as parsed, then absent; the second pass runs
            // only when the first pass had one.
            while (true)
            {
                // Inner choice: as-correlation-name as parsed, then absent. If AsCorrelationName
                // consumes a token that the USING check then needs, the required tail fails and
                // the retry reads that token as USING.
                c.c.Save(); // Opt(as-correlation-name)
                asCorrelationNameBackup = asCorrelationName;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlAsCorrelationName asCorrelationNameCandidate = this.AsCorrelationName(ref fragment);
                bool asCorrelationNameSkipped = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(asCorrelationNameCandidate);
                if (asCorrelationNameSkipped)
                {
                    c.c.Rollback();
                    c.c.Restore();
                    asCorrelationName = asCorrelationNameBackup;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit(); // Opt commit
                    asCorrelationName = asCorrelationNameCandidate;
                }

                // Required tail: each step runs only if every earlier step matched, so one false
                // skips the rest and leads to backtracking.
                while (true)
                {
                    bool matched = c.c.MoveNext();
                    if (matched)
                    {
                        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType));
                        if (matched)
                        {
                            this.MλMatched(c.c.Value);
                            usingToken = c.c.Value;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }

                    if (matched)
                    {
                        // A failed merge-using needs only a Rollback of its own save point; the
                        // Restore in the backtracking step returns to the choice point.
                        c.c.Save(); // merge-using
                        fragment = c.c.CreateFragment();
                        SqlMergeUsing mergeUsingCandidate = this.MergeUsing(ref fragment);
                        matched = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mergeUsingCandidate);
                        if (matched)
                        {
                            c.c.Sync();
                            c.c.Commit();
                            mergeUsing = mergeUsingCandidate;
                        }
                        else
                        {
                            c.c.Rollback();
                        }
                    }

                    if (matched)
                    {
                        // The ON keyword must directly follow the merge-using source.
                        matched = c.c.MoveNext();
                        if (matched)
                        {
                            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
                            if (matched)
                            {
                                this.MλMatched(c.c.Value);
                                onToken = c.c.Value;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }

                    if (matched)
                    {
                        // The ON condition is a required expression.
                        c.c.Save(); // expression
                        fragment = c.c.CreateFragment();
                        SqlExpr expressionCandidate = this.Expression(ref fragment);
                        matched = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expressionCandidate);
                        if (matched)
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expression = expressionCandidate;
                        }
                        else
                        {
                            c.c.Rollback();
                        }
                    }

                    // matchOperationParsed requires at least one merge-when-matched-clause, as the
                    // + in the grammar states.
                    if (matched)
                    {
                        bool matchOperationParsed = false;
                        // The count is taken before the loop; on the first pass matchOperations is
                        // null and the count is 0.
                        matchOperationCount = matchOperations == null ? 0 : matchOperations.Count; // Save previous collection count.
                        while (true)
                        {
                            // Clauses are parsed until one fails; the failing attempt's save point
                            // is rolled back, leaving the cursor after the last accepted clause.
                            c.c.Save(); // merge-when-matched-clause+
                            fragment = c.c.CreateFragment();
                            ISqlMergeMatchOperation matchOperation = this.MergeWhenMatchedClause(ref fragment);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(matchOperation))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding<ISqlMergeMatchOperation, ISqlMergeMatchOperation>(ref matchOperations, matchOperation);
                            matchOperationParsed = true;
                            matchOperationCount = matchOperations == null ? 0 : matchOperations.Count;
                        }

                        // Two clauses followed by a failing attempt give matched true and a
                        // two-item list; zero clauses give false and lead to backtracking.
                        matched = matchOperationParsed;
                    }

                    if (matched)
                    {
                        // SetLength cuts matchOperations to matchOperationCount, the length
                        // recorded after the last accepted clause.
                        MatcherOps.SetLength<ISqlMergeMatchOperation>(matchOperations, matchOperationCount);
                        c.c.Save(); // Opt(error-logging-clause)
                        errorLoggingClauseBackup = errorLoggingClause1;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        OraErrorLoggingClause errorLoggingClauseCandidate = this.ErrorLoggingClause(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(errorLoggingClauseCandidate))
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            errorLoggingClause1 = errorLoggingClauseBackup;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit(); // Opt commit
                            errorLoggingClause1 = errorLoggingClauseCandidate;
                        }

                        c.c.SyncParent();
                        return CreateMergeStatement(mergeToken, intoToken, mergeTarget, partitionExtensionClause, asCorrelationName, usingToken, mergeUsing, onToken, expression, matchOperations, errorLoggingClause1);
                    }

                    // The tail failed; if the correlation name is already absent, control falls
                    // back to the partition-extension loop.
                    if (asCorrelationNameSkipped)
                    {
                        c.c.Rollback();
                        break;
                    }

                    // Retry the tail with no correlation name, from the position after the
                    // partition extension choice.
                    c.c.Restore();
                    asCorrelationName = asCorrelationNameBackup;
                    asCorrelationNameSkipped = true;
                }

                if (partitionExtensionClauseSkipped)
                {
                    c.c.Rollback();
                    break;
                }

                // Retry the whole correlation-name loop with the partition extension clause
                // absent, starting right after the merge target.
                c.c.Restore();
                partitionExtensionClause = partitionExtensionClauseBackup;
                partitionExtensionClauseSkipped = true;
            }

            // Every combination failed; the cursor resets to before MERGE.
            c.c.Reset(index);
            return null;
        }
    }
}
