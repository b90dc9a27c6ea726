/*
 * Extends the ANSI SQL parser with grammar rules for another dialect. Each rule takes a token
 * fragment, gets a cursor over it and returns either an AST node or a failure value. Every rule
 * backtracks in the same way: it keeps the cursor's RootIndex and calls Save before handing a
 * child fragment to a sub-rule. If MλIsFail reports failure it calls Rollback; on success it calls
 * Sync and Commit. Before giving up it resets to the root index. Overrides try their own
 * alternatives first and then fall back to the base rule, while the new virtual rules
 * HavingMaxMin, CopyClause and CloneClause return null on failure.
 */
namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Ordered choice for a post-argument: LimitClause first, then HavingMaxMin, then the base
        /// parser's alternatives. The first one that succeeds is returned, so input that both
        /// dialect rules accept always comes back as the LimitClause result.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlPostArgument PostArgument(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Stays 0 when allocation fails, so the Reset calls below still receive a defined
            // index.
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // MλAlloc binds the cursor to fragment s. When it returns false, this alternative is
            // skipped and control goes straight to the reset.
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                // The Save comes before the sub-rule so that the Rollback in the failure branch
                // can undo whatever LimitClause consumed.
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlLimitClause limitClause = LimitClause(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlLimitClause>(limitClause))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    // Sync and Commit close the Save made for the sub-rule, and SyncParent runs
                    // just before each successful return in this file.
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    return limitClause;
                }
            }

            // Resets to the root index so the HavingMaxMin attempt starts from the same token as
            // the failed LimitClause attempt.
            cursorForFragment.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                // HavingMaxMin is virtual, so a subclass can change this alternative without
                // overriding PostArgument.
                Miberia.BQ.Sql.Ast.BQHavingMaxMin havingMaxMin = HavingMaxMin(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQHavingMaxMin>(havingMaxMin))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    return havingMaxMin;
                }
            }

            // Both dialect alternatives failed, so the cursor is reset once more before the base
            // rule is given the original fragment.
            cursorForFragment.c.Reset(rootIndex);
            return base.PostArgument(in s);
        }

        /// <summary>
        /// Parses HAVING, then MAX or MIN, then an expression; for example, HAVING MAX x becomes
        /// CreateHavingMaxMin(HAVING token, MAX token, x). HAVING is required, and if it is missing
        /// the rule resets and returns null. MAX is tried on the token after HAVING, and if MAX or
        /// its expression fails, MIN is tested against the cursor's current Value with no further
        /// MoveNext. Null is returned when neither keyword leads to a parsed expression.
        /// </summary>
        protected virtual Miberia.BQ.Sql.Ast.BQHavingMaxMin HavingMaxMin(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Controls the loop: false means the MIN alternative has not been tried yet. Once it
            // is set, the next failure breaks out.
            bool minAlternativeTried = false;
            int rootIndex = 0;
            // Both tokens are kept across the loop so that CreateHavingMaxMin receives the HAVING
            // token and whichever of MAX or MIN matched.
            Zenletia.Parsers.Coco.Token havingToken = null;
            Zenletia.Parsers.Coco.Token functionToken = null;
            bool matched;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                // An empty fragment cannot start with HAVING, so the rule resets to the root and
                // fails at once.
                if (!cursorForFragment.c.MoveNext())
                {
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                // A null token counts as a mismatch, so MλMatch is only called on a real token.
                // The same guard is used for every keyword test in this file.
                matched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._HAVING, this, default);
                if (!matched)
                {
                    MλFailed(cursorForFragment.c.Value);
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                MλMatched(cursorForFragment.c.Value);
                havingToken = cursorForFragment.c.Value;
                // HAVING with nothing after it fails the whole rule. The MIN retry is never
                // reached in this case.
                if (!cursorForFragment.c.MoveNext())
                {
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                // This Save comes before the MAX test. After a failed MAX expression, the loop's
                // Rollback and Restore run before MIN is tested.
                cursorForFragment.c.Save();
                matched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._MAX, this, default);
                if (matched)
                {
                    MλMatched(cursorForFragment.c.Value);
                }
                else
                {
                    MλFailed(cursorForFragment.c.Value);
                }
            }
            else
            {
                // Allocation failed, so matched is forced to false. The loop's first pass then
                // skips the expression branch and goes straight to the MIN test.
                cursorForFragment.c.Restore();
                matched = false;
            }

            // The loop runs at most twice: pass one handles MAX and pass two handles MIN. For
            // HAVING MIN y, MAX fails, minAlternativeTried becomes true, MIN matches, and pass two
            // parses y and returns. For HAVING AVG y, both tests fail and the loop breaks on pass
            // two.
            while (true)
            {
                if (matched)
                {
                    // The current token is the MAX or MIN keyword that just matched, kept for the
                    // AST node.
                    functionToken = cursorForFragment.c.Value;
                    cursorForFragment.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                    // The expression is parsed from a child fragment created after the keyword, so
                    // any form that Expression accepts is allowed here.
                    Miberia.AnsiSql.AST.SqlExpr expression = Expression(ref fragment);
                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expression))
                    {
                        cursorForFragment.c.Sync();
                        cursorForFragment.c.Commit();
                        cursorForFragment.c.SyncParent();
                        // The node receives the HAVING token, the matched MAX or MIN token and the
                        // parsed expression.
                        return CreateHavingMaxMin(havingToken, functionToken, expression);
                    }

                    // Undoes the failed expression attempt before the MIN keyword is tested.
                    cursorForFragment.c.Rollback();
                    cursorForFragment.c.Restore();
                }

                if (minAlternativeTried)
                {
                    break;
                }

                minAlternativeTried = true;
                matched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._MIN, this, default);
                if (matched)
                {
                    MλMatched(cursorForFragment.c.Value);
                }
                else
                {
                    MλFailed(cursorForFragment.c.Value);
                }
            }

            // Neither alternative produced an expression, so the cursor is rolled back and reset
            // to the root. A caller such as PostArgument can then move on to its next alternative.
            cursorForFragment.c.Rollback();
            cursorForFragment.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses an execute body as one required expression followed by zero or more options from
        /// ExecuteBodyOptions, and passes both to CreateExecuteBodyExpr. If the expression fails,
        /// the rule returns null and base.ExecuteBody is never called.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlExecuteBody ExecuteBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // Stays null when no option parses, so CreateExecuteBodyExpr can receive a null list.
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExecuteBodyOption> options = null;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr expression = Expression(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expression))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    // count tracks the list size after each successful AddBinding. With no options
                    // it stays 0.
                    int count = ((options == null) ? 0 : options.Count);
                    // Greedy loop: each option is tried from a fresh Save, and the first failure
                    // is rolled back and ends the loop. For example, an expression, then two
                    // options, then a non-option token gives a list of two.
                    while (true)
                    {
                        cursorForFragment.c.Save();
                        fragment = cursorForFragment.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlExecuteBodyOption option = ExecuteBodyOptions(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExecuteBodyOption>(option))
                        {
                            cursorForFragment.c.Rollback();
                            break;
                        }

                        cursorForFragment.c.Sync();
                        cursorForFragment.c.Commit();
                        // AddBinding receives the list by ref because the list starts out null.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlExecuteBodyOption, Miberia.AnsiSql.AST.SqlExecuteBodyOption>(ref options, option);
                        count = ((options == null) ? 0 : options.Count);
                    }

                    // SetLength receives the count recorded after the last successful AddBinding.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlExecuteBodyOption>(options, count);
                    cursorForFragment.c.SyncParent();
                    return CreateExecuteBodyExpr(expression, options);
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognizes one form of exception condition: the ERROR keyword alone, turned into a node
        /// by CreateExceptionError. Any other token, or an empty fragment, resets the cursor and
        /// returns null without asking the base rule.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlExceptionCondition ExceptionCondition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                // An empty fragment skips straight to the reset.
                if (cursorForFragment.c.MoveNext())
                {
                    bool flag;
                    flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ERROR, this, default);
                    if (!flag)
                    {
                        MλFailed(cursorForFragment.c.Value);
                    }
                    else
                    {
                        MλMatched(cursorForFragment.c.Value);
                        Zenletia.Parsers.Coco.Token token = cursorForFragment.c.Value;
                        // Only one token was consumed and no Save was made, so success goes
                        // directly to SyncParent.
                        cursorForFragment.c.SyncParent();
                        return CreateExceptionError(token);
                    }
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses WHEN, at least one comma-separated condition, THEN, and any number of statements,
        /// then hands them to CreateExceptionHandler together with the WHEN and THEN tokens. For
        /// WHEN ERROR THEN followed by two statements, conditions holds one entry, no comma is
        /// consumed and statements holds two. A missing WHEN, a failed condition list or a missing
        /// THEN resets to the root and returns null.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlExceptionHandler ExceptionHandler(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // The three lists start null and are filled through ref parameters. statements stays
            // null when no statement follows THEN.
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExceptionCondition> conditions = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> separators = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlStatement> statements = null;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                if (cursorForFragment.c.MoveNext())
                {
                    bool flag;
                    flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default);
                    if (!flag)
                    {
                        MλFailed(cursorForFragment.c.Value);
                    }
                    else
                    {
                        MλMatched(cursorForFragment.c.Value);
                        Zenletia.Parsers.Coco.Token whenToken = cursorForFragment.c.Value;
                        cursorForFragment.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                        // Seq parses comma-separated ExceptionCondition results into conditions
                        // and the comma tokens into separators, allowing from 1 to int.MaxValue
                        // items. The lambda calls the method through the BQParser passed in, so
                        // any override of ExceptionCondition is used. The result is checked with
                        // the Nullable failure test rather than the reference-type test used
                        // elsewhere.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq(this, ref fragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlExceptionCondition, BQParser>((BQParser parser, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part) => parser.ExceptionCondition(in part)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref conditions, ref separators, false, 1, int.MaxValue)))
                        {
                            cursorForFragment.c.Rollback();
                        }
                        else
                        {
                            cursorForFragment.c.Sync();
                            cursorForFragment.c.Commit();
                            // The next token after the last condition must be THEN; MoveNext
                            // advances only one token.
                            if (cursorForFragment.c.MoveNext())
                            {
                                bool flag2;
                                flag2 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default);
                                if (!flag2)
                                {
                                    MλFailed(cursorForFragment.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursorForFragment.c.Value);
                                    Zenletia.Parsers.Coco.Token thenToken = cursorForFragment.c.Value;
                                    int count = ((statements == null) ? 0 : statements.Count);
                                    while (true)
                                    {
                                        cursorForFragment.c.Save();
                                        fragment = cursorForFragment.c.CreateFragment();
                                        // LanguageStatement receives SemicolonFollow as its second
                                        // argument. The loop stops at the first failed statement,
                                        // and an empty statement list is accepted.
                                        Miberia.AnsiSql.AST.ISqlStatement sqlStatement = LanguageStatement(ref fragment, Miberia.AnsiSql.Parser.SqlParser.SemicolonFollow);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlStatement>(sqlStatement))
                                        {
                                            cursorForFragment.c.Rollback();
                                            break;
                                        }

                                        cursorForFragment.c.Sync();
                                        cursorForFragment.c.Commit();
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlStatement, Miberia.AnsiSql.AST.ISqlStatement>(ref statements, sqlStatement);
                                        count = ((statements == null) ? 0 : statements.Count);
                                    }

                                    // Same trimming step as in ExecuteBody, using the count after
                                    // the last successful statement.
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlStatement>(statements, count);
                                    cursorForFragment.c.SyncParent();
                                    return CreateExceptionHandler(whenToken, conditions, separators, thenToken, statements);
                                }
                            }
                        }
                    }
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Turns the ROW keyword into a merge-insert body through CreateMergeInsertRowBody. Any
        /// other first token resets the cursor and defers to the base rule, so ROW is checked
        /// before any base alternative.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlMergeInsertBaseBody MergeInsertBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                if (cursorForFragment.c.MoveNext())
                {
                    bool flag;
                    flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default);
                    if (!flag)
                    {
                        MλFailed(cursorForFragment.c.Value);
                    }
                    else
                    {
                        MλMatched(cursorForFragment.c.Value);
                        Zenletia.Parsers.Coco.Token token = cursorForFragment.c.Value;
                        cursorForFragment.c.SyncParent();
                        return CreateMergeInsertRowBody(token);
                    }
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return base.MergeInsertBody(in s);
        }

        /// <summary>
        /// Parses COPY_ followed by a name into a table-copy clause. Both parts are required: a
        /// missing keyword, or a keyword followed by something Name rejects, resets to the root and
        /// returns null.
        /// </summary>
        protected virtual Miberia.BQ.Sql.Ast.BQTableCopyClause CopyClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                if (cursorForFragment.c.MoveNext())
                {
                    bool flag;
                    flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COPY_, this, default);
                    if (!flag)
                    {
                        MλFailed(cursorForFragment.c.Value);
                    }
                    else
                    {
                        MλMatched(cursorForFragment.c.Value);
                        Zenletia.Parsers.Coco.Token token = cursorForFragment.c.Value;
                        // The Save comes before Name so that a failed name can be rolled back
                        // before the final reset.
                        cursorForFragment.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlName sqlName = Name(ref fragment);
                        if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(sqlName))
                        {
                            cursorForFragment.c.Sync();
                            cursorForFragment.c.Commit();
                            cursorForFragment.c.SyncParent();
                            return CreateCopyClause(token, sqlName);
                        }

                        cursorForFragment.c.Rollback();
                    }
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Adds a SNAPSHOT table scope ahead of the base scopes. Unlike the other keywords in this
        /// file, SNAPSHOT is read from the unqualified Tokens rather than
        /// Miberia.AnsiSql.Parser.Tokens. Without a match, the cursor is reset and the base rule
        /// decides.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTableScope TableScope(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                if (cursorForFragment.c.MoveNext())
                {
                    bool flag;
                    flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SNAPSHOT, this, default);
                    if (!flag)
                    {
                        MλFailed(cursorForFragment.c.Value);
                    }
                    else
                    {
                        MλMatched(cursorForFragment.c.Value);
                        Zenletia.Parsers.Coco.Token token = cursorForFragment.c.Value;
                        cursorForFragment.c.SyncParent();
                        return CreateSnapshotTableScope(token);
                    }
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return base.TableScope(in s);
        }

        /// <summary>
        /// Parses CLONE, a required name and an optional time period from ForKeywordTimePeriod. If
        /// the keyword or the name fails, the rule returns null. Once both have parsed, the clause
        /// is always built, with the time period when it parses and with null otherwise. For
        /// example, CLONE src followed by a non-period token returns CreateCloneClause(CLONE token,
        /// src, null).
        /// </summary>
        protected virtual Miberia.BQ.Sql.Ast.BQTableCloneClause CloneClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // Declared outside the allocation branch because the final CreateCloneClause after the
            // block reads them.
            Zenletia.Parsers.Coco.Token token = null;
            Miberia.AnsiSql.AST.SqlName sqlName = null;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                if (!cursorForFragment.c.MoveNext())
                {
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                bool flag;
                flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CLONE, this, default);
                if (!flag)
                {
                    MλFailed(cursorForFragment.c.Value);
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                MλMatched(cursorForFragment.c.Value);
                token = cursorForFragment.c.Value;
                cursorForFragment.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlName name = Name(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name))
                {
                    cursorForFragment.c.Rollback();
                    cursorForFragment.c.Reset(rootIndex);
                    return null;
                }

                cursorForFragment.c.Sync();
                cursorForFragment.c.Commit();
                sqlName = name;
                // Two Saves surround the optional part. When the period fails, both the Rollback
                // and the later Restore run before the clause is built without it.
                cursorForFragment.c.Save();
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlForKeywordTime forKeywordTime = ForKeywordTimePeriod(ref fragment);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlForKeywordTime>(forKeywordTime))
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    return CreateCloneClause(token, sqlName, forKeywordTime);
                }

                cursorForFragment.c.Rollback();
            }

            // Reached when the time period does not parse. The clause is returned without it
            // instead of failing, which keeps the period optional.
            cursorForFragment.c.Restore();
            cursorForFragment.c.SyncParent();
            return CreateCloneClause(token, sqlName, null);
        }

        /// <summary>
        /// WithOffset is tried before the base table-factor options and, on success, returned as it
        /// is. The options list is not read here; it is only passed to the base rule on fallback.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlTableFactorOption TableFactorOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
                Miberia.BQ.Sql.Ast.BQWithOffset withOffset = WithOffset(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQWithOffset>(withOffset))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    return withOffset;
                }
            }

            cursorForFragment.c.Reset(rootIndex);
            return base.TableFactorOption(in s, options);
        }

        /// <summary>
        /// Parses a view definition in two stages. First CreateMaterializedView is tried, and its
        /// result is returned if it succeeds. Otherwise the rule parses ViewStart, Name, zero or
        /// more ViewSpecification results, the AS keyword, ViewQuery and zero or more ViewOptions,
        /// and passes them to CreateCreateView. If any required step fails, the cursor is reset and
        /// base.CreateView receives the same fragment and isNested flag.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlCreateView CreateView(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
            cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlCreateMaterializedView materializedView = CreateMaterializedView(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCreateMaterializedView>(materializedView))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    return materializedView;
                }
            }

            // Resets so that the second alternative starts from the same token as the
            // materialized-view attempt. The two lists are declared here because only this
            // alternative fills them.
            cursorForFragment.c.Reset(rootIndex);
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlViewSpecification> specifications = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlViewOption> viewOptions = null;
            if (s.MλAlloc(ref cursorForFragment))
            {
                rootIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlViewStart viewStart = ViewStart(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlViewStart>(viewStart))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.Save();
                    fragment = cursorForFragment.c.CreateFragment();
                    // Name is called with a second argument of true, unlike the one-argument Name
                    // calls elsewhere in this file.
                    Miberia.AnsiSql.AST.SqlName sqlName = Name(in fragment, true);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(sqlName))
                    {
                        cursorForFragment.c.Rollback();
                    }
                    else
                    {
                        cursorForFragment.c.Sync();
                        cursorForFragment.c.Commit();
                        // Specifications are optional: the loop may stop at once, leaving the list
                        // null and the count 0.
                        int specificationCount = ((specifications == null) ? 0 : specifications.Count);
                        while (true)
                        {
                            cursorForFragment.c.Save();
                            fragment = cursorForFragment.c.CreateFragment();
                            Miberia.AnsiSql.AST.ISqlViewSpecification sqlViewSpecification = ViewSpecification(ref fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlViewSpecification>(sqlViewSpecification))
                            {
                                cursorForFragment.c.Rollback();
                                break;
                            }

                            cursorForFragment.c.Sync();
                            cursorForFragment.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlViewSpecification, Miberia.AnsiSql.AST.ISqlViewSpecification>(ref specifications, sqlViewSpecification);
                            specificationCount = ((specifications == null) ? 0 : specifications.Count);
                        }

                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlViewSpecification>(specifications, specificationCount);
                        // AS must be the next token, after the last specification or after the
                        // name when there are none.
                        if (cursorForFragment.c.MoveNext())
                        {
                            bool flag;
                            flag = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default);
                            if (!flag)
                            {
                                MλFailed(cursorForFragment.c.Value);
                            }
                            else
                            {
                                MλMatched(cursorForFragment.c.Value);
                                Zenletia.Parsers.Coco.Token asToken = cursorForFragment.c.Value;
                                cursorForFragment.c.Save();
                                fragment = cursorForFragment.c.CreateFragment();
                                Miberia.AnsiSql.AST.SqlViewQuery sqlViewQuery = ViewQuery(ref fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlViewQuery>(sqlViewQuery))
                                {
                                    cursorForFragment.c.Rollback();
                                }
                                else
                                {
                                    cursorForFragment.c.Sync();
                                    cursorForFragment.c.Commit();
                                    int optionCount = ((viewOptions == null) ? 0 : viewOptions.Count);
                                    while (true)
                                    {
                                        cursorForFragment.c.Save();
                                        fragment = cursorForFragment.c.CreateFragment();
                                        // ViewOptions receives the negation of isNested, so a
                                        // top-level view (isNested false) passes true and a nested
                                        // view passes false.
                                        Miberia.AnsiSql.AST.ISqlViewOption sqlViewOption = ViewOptions(ref fragment, !isNested);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlViewOption>(sqlViewOption))
                                        {
                                            cursorForFragment.c.Rollback();
                                            break;
                                        }

                                        cursorForFragment.c.Sync();
                                        cursorForFragment.c.Commit();
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlViewOption, Miberia.AnsiSql.AST.ISqlViewOption>(ref viewOptions, sqlViewOption);
                                        optionCount = ((viewOptions == null) ? 0 : viewOptions.Count);
                                    }

                                    // Trims viewOptions to the count from its last successful
                                    // option, as the other list loops do.
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlViewOption>(viewOptions, optionCount);
                                    cursorForFragment.c.SyncParent();
                                    return CreateCreateView(viewStart, sqlName, specifications, asToken, sqlViewQuery, viewOptions);
                                }
                            }
                        }
                    }
                }
            }

            // Any failure after the first alternative ends up here. The partial view is discarded,
            // and the base rule tries the whole fragment again.
            cursorForFragment.c.Reset(rootIndex);
            return base.CreateView(in s, isNested);
        }
    }
}
