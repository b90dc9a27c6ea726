/*
 * Parses a T-SQL MERGE statement, plus the smaller pieces it relies on: the leading WITH
 * expression list, the target name, the WITH ( hint ) table hint, and a MERGE used as a query
 * primary followed by ORDER BY, OFFSET and FETCH. MergeStatement is built as a chain of local
 * matcher functions that capture one shared cursor and a set of clause variables, and each stage
 * calls the next stage as its continuation. Optional clauses go through a backtracking helper, so
 * a clause that matched can be dropped again if the rest of the statement then fails. Every parser
 * saves the cursor root index first and resets to it on failure, so a failed attempt returns null
 * without consuming tokens.
 */
namespace Miberia.Transact.Parser
{
    using System;
    using System.Collections.Generic;

    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;

    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;

    using Miberia.Transact.Sql.Ast;

    using AnyTypeMatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableMatchOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;


    public partial class TSqlParser : SqlParser
    {

        /// <summary>
        /// Returns the assembled MERGE node when the whole chain from MatchWithClause down to
        /// MatchOptionClause succeeds, otherwise null.
        /// </summary>
        protected override SqlMergeStatement MergeStatement(in Fragment<Token> s)
        {
            // Shared by all the local matchers below; MλAlloc fills it from the incoming fragment
            // before any matcher runs.
            var c = default(CursorForFragment<Token>);
            // [ WITH <common_table_expression> [,...n] ]
            TSqlWithExprSequence withClause = null;
            // MERGE 
            Token mergeToken = null;
            // [ TOP ( expression ) [ PERCENT ] ]
            TSqlTopClause topClause = null;
            // Stays null when the optional INTO keyword is absent, and is put back to its earlier
            // value when a parse with INTO is abandoned.
            Token intoToken = null;
            //[ database_name . [ schema_name ] . | schema_name . ] table_name [ [ AS ] table_alias ]
            SqlMergeTarget mergeTarget = null;
            TSqlWithMergeHint mergeHint = null;
            SqlAsCorrelationName asName = null;
            Token usingToken = null;
            SqlMergeUsing mergeUsing = null;
            Token onToken = null;
            SqlExpr searchCondition = null;
            // Created lazily by AddBinding, so it stays null when no WHEN clause matched.
            IList<ISqlMergeMatchOperation> matchOperations = null;
            SqlOutputClause outputClause = null;
            TSqlOptionClause optionClause = null;

            // Tries an optional clause and then the continuation rest. If the clause parses but
            // rest fails, it restores the cursor and runs rest again with the clause set to null.
            // For example, "MERGE TOP (5) ..." first runs with topClause set, and only if that
            // fails does it retry with topClause null.
            bool MatchOptional<T>(Func<Fragment<Token>, T> parse, Action<T> assign, Func<bool> rest) where T : class
            {
                // Two saves are taken: the inner one is consumed by Rollback or by Sync and Commit
                // for the clause itself, and the outer one by Restore for the retry or by the
                // final Rollback.
                c.c.Save();
                c.c.Save();
                var matched = parse(c.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail<T>(matched))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    assign(matched);
                    if (rest())
                        return true;
                }
                // Returns the cursor to where it stood before the optional clause. assign(null)
                // clears any value kept from the abandoned attempt, so the retry never sees a
                // stale clause.
                c.c.Restore();
                assign(null);
                if (rest())
                    return true;
                // Both the attempt with the clause and the attempt without it failed, so the outer
                // save is discarded and failure goes up to the caller's stage.
                c.c.Rollback();
                return false;
            }

            bool MatchWithClause()
            {
                // Entry point of the chain: an optional WITH expression list, then MERGE and
                // everything after it.
                return MatchOptional<TSqlWithExprSequence>(fragment => WithExprSequence(in fragment), value => withClause = value, MatchMerge);
            }

            bool MatchMerge()
            {
                // MERGE is mandatory, so running out of tokens or seeing any other token fails
                // this branch.
                if (!c.c.MoveNext())
                    return false;
                bool isMerge = c.c.Value is not null && c.c.Value.MλMatch(Tokens._MERGE, this, default(RObjectType));
                if (!isMerge)
                {
                    MλFailed(c.c.Value);
                    return false;
                }
                MλMatched(c.c.Value);
                mergeToken = c.c.Value;
                // Passes control on to an optional TOP clause, then to MatchInto.
                return MatchOptional<TSqlTopClause>(fragment => TopClause(in fragment), value => topClause = value, MatchInto);
            }

            // INTO is a single optional keyword, so it is matched inline here rather than through
            // MatchOptional. The target is tried first after INTO and then without it.
            bool MatchInto()
            {
                c.c.Save();
                if (c.c.MoveNext())
                {
                    // Keeps the previous INTO token so it can be restored if the target fails
                    // after INTO was consumed.
                    var previousInto = intoToken;
                    bool isInto = c.c.Value is not null && c.c.Value.MλMatch(Tokens._INTO, this, default(RObjectType));
                    if (!isInto)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        intoToken = c.c.Value;
                        if (MatchMergeTarget())
                            return true;
                    }
                    c.c.Restore();
                    intoToken = previousInto;
                }
                // Fallback without INTO. For "MERGE t USING ...", the first MoveNext reads t,
                // which is not INTO, so Restore rewinds the cursor and the target is parsed
                // starting at t.
                if (MatchMergeTarget())
                    return true;
                c.c.Rollback();
                return false;
            }

            bool MatchMergeTarget()
            {
                // The target is mandatory: if MergeTarget fails, the rollback undoes this save and
                // the chain stops here.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var target = MergeTarget(in fragment);
                if (AnyTypeMatchOps.MλIsFail<SqlMergeTarget>(target))
                {
                    c.c.Rollback();
                    return false;
                }
                c.c.Sync();
                c.c.Commit();
                mergeTarget = target;
                // Continues with an optional WITH ( hint ), then an optional alias, then USING.
                return MatchOptional<TSqlWithMergeHint>(hintFragment => WithMergeHint(in hintFragment), value => mergeHint = value, MatchAsName);
            }

            bool MatchAsName()
            {
                return MatchOptional<SqlAsCorrelationName>(fragment => AsCorrelationName(in fragment), value => asName = value, MatchUsing);
            }

            // Matches the mandatory USING source ON condition sequence, then zero or more WHEN
            // clauses, then hands over to the optional OUTPUT and OPTION clauses.
            bool MatchUsing()
            {
                if (!c.c.MoveNext())
                    return false;
                bool isUsing = c.c.Value is not null && c.c.Value.MλMatch(Tokens._USING, this, default(RObjectType));
                if (!isUsing)
                {
                    MλFailed(c.c.Value);
                    return false;
                }
                MλMatched(c.c.Value);
                usingToken = c.c.Value;

                c.c.Save();
                var fragment = c.c.CreateFragment();
                var usingSource = MergeUsing(in fragment);
                if (AnyTypeMatchOps.MλIsFail<SqlMergeUsing>(usingSource))
                {
                    c.c.Rollback();
                    return false;
                }
                c.c.Sync();
                c.c.Commit();
                mergeUsing = usingSource;

                // ON must directly follow the USING source; a missing or different token fails the
                // statement at this point.
                if (!c.c.MoveNext())
                    return false;
                bool isOn = c.c.Value is not null && c.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
                if (!isOn)
                {
                    MλFailed(c.c.Value);
                    return false;
                }
                MλMatched(c.c.Value);
                onToken = c.c.Value;

                c.c.Save();
                fragment = c.c.CreateFragment();
                var condition = Expression(in fragment);
                if (AnyTypeMatchOps.MλIsFail<SqlExpr>(condition))
                {
                    c.c.Rollback();
                    return false;
                }
                c.c.Sync();
                c.c.Commit();
                searchCondition = condition;

                // Starts from the list's current size, which is zero when no list exists yet.
                int count = matchOperations == null ? 0 : matchOperations.Count;
                // Collects WHEN clauses until one fails to parse. With two WHEN clauses,
                // AddBinding runs twice and count becomes 2; the third attempt fails, rolls back
                // its save and leaves the loop.
                while (true)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var operation = MergeWhenMatchedClause(in fragment);
                    if (AnyTypeMatchOps.MλIsFail<ISqlMergeMatchOperation>(operation))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    BindingOps.AddBinding<ISqlMergeMatchOperation, ISqlMergeMatchOperation>(ref matchOperations, operation);
                    count = matchOperations == null ? 0 : matchOperations.Count;
                }
                // Passes the count of successfully added operations to SetLength once the loop
                // ends.
                BindingOps.SetLength<ISqlMergeMatchOperation>(matchOperations, count);

                return MatchOptional<SqlOutputClause>(outputFragment => OutputClause(in outputFragment), value => outputClause = value, MatchOptionClause);
            }

            bool MatchOptionClause()
            {
                // Last stage of the chain: the continuation always returns true, so any tokens
                // left after the statement do not cause a failure here.
                return MatchOptional<TSqlOptionClause>(fragment => OptionClause(in fragment), value => optionClause = value, () => true);
            }

            // When no cursor can be allocated, nothing is matched and the method goes on to build
            // the node from null clause values.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
            }
            else
            {
                // The root index is recorded so that a failed chain can reset the cursor to where
                // parsing began before returning null.
                int backup = c.c.RootIndex;
                if (!MatchWithClause())
                {
                    c.c.Reset(backup);
                    return null;
                }
            }
            // Runs only after the chain succeeded or allocation failed; each clause variable holds
            // the value from the successful path.
            c.c.SyncParent();
            return CreateMergeStatement(withClause, mergeToken, topClause, intoToken, mergeTarget, mergeHint, asName, usingToken, mergeUsing, onToken, searchCondition, matchOperations, outputClause, optionClause);
        }

        /// <summary>
        /// Accepts either a plain name or an @-prefixed name as the merge target, trying them in
        /// that order and returning the first that parses.
        /// </summary>
        protected override SqlMergeTarget MergeTargetName(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int backup = 0;
            if (s.MλAlloc(ref c))
            {
                backup = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var result = Name(in fragment);
                if (AnyTypeMatchOps.MλIsFail<SqlName>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateMergeTargetName(result);
                }
            }
            // Rewinds before the second alternative. backup stays 0 if the first allocation
            // failed.
            c.c.Reset(backup);

            if (s.MλAlloc(ref c))
            {
                backup = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var result0 = AtName(in fragment);
                if (AnyTypeMatchOps.MλIsFail<SqlName>(result0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateMergeTargetName(result0);
                }
            }
            c.c.Reset(backup);
            return null;
        }

        /// <summary>
        /// Lets a MERGE statement act as a query primary, optionally followed by ORDER BY, OFFSET
        /// and FETCH. Any other input is handed to the base parser.
        /// </summary>
        protected override ISqlSetQuery QueryExpressionPrimary(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            SqlMergeStatement statement = null;
            SqlOrderBy orderBy = null;
            SqlResultOffsetClause resultOffset = null;
            SqlFetchFirstClause fetchFirst = null;

            // Unlike MergeStatement's helper, this version takes no continuation: it returns the
            // parsed clause or null, and no later step can undo a clause once it has matched.
            T MatchOptional<T>(Func<Fragment<Token>, T> parse) where T : class
            {
                c.c.Save();
                c.c.Save();
                var matched = parse(c.c.CreateFragment());
                if (!AnyTypeMatchOps.MλIsFail<T>(matched))
                {
                    c.c.Sync();
                    c.c.Commit();
                    return matched;
                }
                c.c.Rollback();
                c.c.Restore();
                return null;
            }

            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
            }
            else
            {
                int backup = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var result = MergeStatement(in fragment);
                // A failed MERGE resets the cursor and delegates to the base rule with the
                // original fragment, so ordinary query primaries still parse.
                if (AnyTypeMatchOps.MλIsFail<SqlMergeStatement>(result))
                {
                    c.c.Rollback();
                    c.c.Reset(backup);
                    return base.QueryExpressionPrimary(in s);
                }
                c.c.Sync();
                c.c.Commit();
                statement = result;

                // The three trailing clauses are tried in a fixed order, ORDER BY then OFFSET then
                // FETCH, and each one is independent of the others.
                orderBy = MatchOptional<SqlOrderBy>(orderFragment => OrderBy(in orderFragment));
                resultOffset = MatchOptional<SqlResultOffsetClause>(offsetFragment => ResultOffsetClause(in offsetFragment));
                fetchFirst = MatchOptional<SqlFetchFirstClause>(fetchFragment => FetchFirstClause(in fetchFragment));
            }
            c.c.SyncParent();
            return CreateMergeStatementWrapper(statement, orderBy, resultOffset, fetchFirst);
        }

        /// <summary>
        /// Parses WITH followed by one or more comma-separated expressions.
        /// </summary>
        protected virtual TSqlWithExprSequence WithExprSequence(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int backup = 0;
            Token withTok = null;
            IList<SqlExpr> exprs = null;
            IList<Token> commaToks = null;
            if (s.MλAlloc(ref c))
            {
                backup = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool tmp = c.c.Value is not null && c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType));
                    if (!tmp)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        withTok = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        // Seq takes a minimum of 1 and a maximum of int.MaxValue items, with
                        // commas as separators, and fills exprs and commaToks by reference. For
                        // "WITH a, b", exprs holds a and b and commaToks holds one comma.
                        if (!NullableMatchOps.MλIsFail<bool>(base.Seq<SqlExpr, TSqlParser>(this, ref fragment, (TSqlParser parser, Fragment<Token> inFragment) => parser.Expression(in inFragment), Tokens._COMMA, ref exprs, ref commaToks, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateWithExprSequence(withTok, exprs, commaToks);
                        }
                        else
                            c.c.Rollback();
                    }
                }
            }
            c.c.Reset(backup);
            return null;
        }

        /// <summary>
        /// Parses WITH ( hint ) after the merge target: WITH, a left parenthesis, one merge hint
        /// and a right parenthesis, all mandatory once this rule is tried.
        /// </summary>
        protected virtual TSqlWithMergeHint WithMergeHint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int backup = 0;
            if (s.MλAlloc(ref c))
            {
                backup = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool tmp = c.c.Value is not null && c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType));
                    if (!tmp)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        var withTok = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool tmp0 = c.c.Value is not null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                            if (!tmp0)
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                var lPar = c.c.Value;
                                c.c.Save();
                                var fragment = c.c.CreateFragment();
                                var result = MergeHint(in fragment);
                                // A hint that fails is rolled back, so the method falls through to
                                // the reset and null return below.
                                if (AnyTypeMatchOps.MλIsFail<TSqlMergeHint>(result))
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext())
                                    {
                                        bool tmp1 = c.c.Value is not null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                                        if (!tmp1)
                                            MλFailed(c.c.Value);
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            var rPar = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateWithMergeHint(withTok, lPar, result, rPar);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failed step, from a missing WITH to a missing right parenthesis, ends here.
            // The cursor is reset to the recorded root index and null is returned.
            c.c.Reset(backup);
            return null;
        }
    }
}
