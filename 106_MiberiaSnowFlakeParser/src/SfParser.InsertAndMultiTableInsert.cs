/*
 * Extends the generic SQL parser with Snowflake INSERT grammar: an optional OVERWRITE after
 * INSERT, multi-row VALUES lists, INTO bodies with optional values, multi-table inserts led by
 * FIRST or ALL, and an ERROR_TABLE(...) wrapper around truncate table names. Every rule follows
 * one cursor pattern. It allocates a cursor over its fragment and records RootIndex as mark. It
 * calls Save before each sub-rule and Rollback when that sub-rule fails. On success it calls Sync
 * and Commit, and calls SyncParent just before returning a node. It calls Reset(mark) before
 * returning null or deferring. Overrides that do not match hand the original fragment to the base
 * SqlParser rule, so the Snowflake forms are tried first and the ANSI forms stay the fallback.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.SnowFlake.Sql.Ast;

using Miberia.AnsiSql.AST;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {

        /// <summary>
        /// Parses ERROR_TABLE ( name ) and wraps the result with CreateSfErrorTableName. The inner
        /// name goes through this same override, so the wrapper can nest, e.g.
        /// ERROR_TABLE(ERROR_TABLE(t)). Any mismatch reaches the Reset at the end, and
        /// base.TruncateTableName then parses the whole fragment: a different first token, a
        /// missing LPAR, a failed inner name or a missing RPAR.
        /// </summary>
        protected override SqlName TruncateTableName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            int mark = 0;

            var error_token = default(Token);
            var lpar_token = default(Token);
            var name = default(SqlName);
            if (s.MλAlloc(ref c))
            {
                // RootIndex is recorded so that Reset can return the cursor to the fragment start,
                // whichever step fails.
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._ERROR_TABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        error_token = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                lpar_token = c.c.Value;
                                // Save before the recursive call so that a failed inner name can
                                // be rolled back.
                                c.c.Save();
                                var inner = TruncateTableName(c.c.CreateFragment());
                                if (FailOps.MλIsFail(inner))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    name = inner;
                                    if (c.c.MoveNext())
                                    {
                                        if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                                        {
                                            this.MλMatched(c.c.Value);
                                            var rpar_token = c.c.Value;
                                            // SyncParent passes the position after RPAR back to
                                            // the caller's fragment, and it runs only on this
                                            // success path.
                                            c.c.SyncParent();
                                            return CreateSfErrorTableName(error_token, lpar_token, name, rpar_token);
                                        }
                                        // A token other than RPAR falls through to the base rule.
                                        // Input that ends right after the inner name also falls
                                        // through, without a failure being reported.
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                            else
                                this.MλFailed(c.c.Value);
                        }
                    }
                    else
                        this.MλFailed(c.c.Value);
                }
            }
            // Reset is needed before deferring, because ERROR_TABLE, LPAR and the inner name may
            // already have been consumed. The base rule receives the original fragment s.
            c.c.Reset(mark);
            return base.TruncateTableName(s);
        }

        /// <summary>
        /// Requires an insert start followed by a body, e.g. INSERT OVERWRITE INTO t VALUES (1). If
        /// either part fails the result is null, and this rule has no base fallback.
        /// </summary>
        protected override SqlInsertStatement InsertStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var mark = 0;

            var start = default(SqlInsertStatementStart);
            var body = default(SqlInsertStatementBody);

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;

                c.c.Save();
                {
                    // The start rule leaves the cursor after INSERT or INSERT OVERWRITE, and the
                    // body parse begins there.
                    var startResult = InsertStatementStart(c.c.CreateFragment());
                    if (FailOps.MλIsFail(startResult))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        start = startResult;

                        c.c.Save();
                        {
                            // InsertStatementBody is overridden below, so the multi-table forms
                            // are tried before the base body.
                            var bodyResult = InsertStatementBody(c.c.CreateFragment());
                            if (FailOps.MλIsFail(bodyResult))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                body = bodyResult;
                                c.c.SyncParent();
                                return CreateInsertStatement(start, body);
                            }
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Parses INSERT followed by an optional OVERWRITE. Bit 0 of matches records whether the
        /// optional group has been settled. While the bit is clear, a token that was read but is
        /// not OVERWRITE is handed back through Restore.
        /// </summary>
        protected override SqlInsertStatementStart InsertStatementStart(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            uint matches = 0;
            var mark = 0;

            var insert_token = default(Token);
            var overwriteToken = default(Token);
            var savedOverwriteToken = overwriteToken;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                // An empty fragment consumes nothing and yields null.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }

                if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._INSERT, this, default(RObjectType)))
                    this.MλMatched(c.c.Value);
                else
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(mark);
                    return null;
                }

                insert_token = c.c.Value;
                // This Save marks the point just after INSERT, and the Restore below returns there
                // when the next token is not OVERWRITE.
                c.c.Save();

                // Input that ends right after INSERT still yields a start, with a null overwrite
                // token.
                if (!c.c.MoveNext())
                {
                    matches |= 1;
                    c.c.SyncParent();
                    return CreateInsertStatementStart(insert_token, overwriteToken);
                }
                //allow option in any order
                matches = matches & ~1u;
                // This snapshot lets the backtrack path put overwriteToken back to its value from
                // before the attempt, which is null here.
                savedOverwriteToken = overwriteToken;

                if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._OVERWRITE, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    overwriteToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateInsertStatementStart(insert_token, overwriteToken);
                }
                this.MλFailed(c.c.Value);
            }
            // Reached when the token after INSERT is not OVERWRITE, e.g. INSERT INTO t. Restore
            // rewinds to just after INSERT, so INTO is left for the body rule, and the start is
            // built without OVERWRITE.
            if ((matches & 1u) == 0)//let's backtrack and complete before a nil
            {
                c.c.Restore();
                matches |= 1;
                overwriteToken = savedOverwriteToken;
                c.c.SyncParent();
                return CreateInsertStatementStart(insert_token, overwriteToken);
            }
            c.c.Rollback();
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Ordered choice between a VALUES constructor and a subquery, tried in that order; both
        /// receive the column list cl and the override clause oc. The first alternative that
        /// succeeds is returned, and null means neither fits.
        /// </summary>
        protected override SqlInsertIntoValues InsertValuesConstructorOrSubQuery(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            int mark = 0;

            //SfInsertValuesConstructor
            var SfInsertValuesConstructor_result = default(SfInsertValuesConstructor);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                // Save so that a failed constructor attempt can be rolled back before the subquery
                // is tried.
                c.c.Save();
                Fragment<Token> constructorFragment = c.c.CreateFragment();
                {
                    var constructor = InsertValuesConstructor(cl, oc, constructorFragment);
                    if (FailOps.MλIsFail(constructor))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SfInsertValuesConstructor_result = constructor;
                        c.c.SyncParent();
                        return SfInsertValuesConstructor_result;
                    }
                }
            }
            // Reset makes the subquery attempt start from the fragment start, not from wherever
            // the failed constructor left the cursor.
            c.c.Reset(mark);

            //SqlInsertValuesSubQuery
            var SqlInsertValuesSubQuery_result = default(SqlInsertValuesSubQuery);
            // A new cursor is allocated over s for the second alternative.
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> subQueryFragment = c.c.CreateFragment();
                {
                    var subQuery = InsertValuesSubQuery(cl, oc, subQueryFragment);
                    if (FailOps.MλIsFail(subQuery))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SqlInsertValuesSubQuery_result = subQuery;
                        c.c.SyncParent();
                        return SqlInsertValuesSubQuery_result;
                    }
                }
            }
            c.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Parses VALUES (e1), (e2), ... into valuesSeq and commas, which stay in step: commas
        /// holds one separator for each row after the first. Only results that are
        /// SqlParenthesizedExpr count as rows. If the first row is not one, nothing is built and
        /// the result is null.
        /// </summary>
        private SfInsertValuesConstructor InsertValuesConstructor(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            var mark = 0;

            var values_token = default(Token);
            var valuesSeq = default(IList<SqlParenthesizedExpr>);
            var commas = default(IList<Token>);

            var p = default(SqlExpr);
            var rest = default(SqlExpr);
            var l = default(SqlParenthesizedExpr);
            var r = default(SqlParenthesizedExpr);
            (int valuesSeq, int commas) start = default;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._VALUES, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        values_token = c.c.Value;
                        c.c.Save();

                        p = base.ParenthesizedValueExpression(c.c.CreateFragment());
                        if (FailOps.MλIsFail(p))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // The as cast yields null for other expression kinds, so the rule
                            // succeeds only when the first row is parenthesized.
                            l = p as SqlParenthesizedExpr;
                            if (l is not null)
                            {
                                RuntimeOps.AddBinding(ref valuesSeq, l);
                                // endOfInput tells running out of tokens apart from meeting a
                                // token that ends the list, and only the second case needs
                                // trimming.
                                var endOfInput = false;
                                while (true)
                                {
                                    // Each iteration begins with a Save, so the Rollback after the
                                    // loop returns the cursor to just before the comma attempt
                                    // that ended the list.
                                    c.c.Save();
                                    if (!c.c.MoveNext())
                                    {
                                        endOfInput = true;
                                        break;
                                    }

                                    // These counts are taken before the comma is added. If this
                                    // iteration fails, they are the lengths to trim back to.
                                    start = ((valuesSeq is null ? 0 : valuesSeq.Count), (commas is null ? 0 : commas.Count));

                                    if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._COMMA, this, default(RObjectType)))
                                        this.MλMatched(c.c.Value);
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                        break;
                                    }
                                    RuntimeOps.AddBinding(ref commas, c.c.Value);
                                    c.c.Save();

                                    // Each later row is parsed by the same base rule as the first
                                    // one.
                                    rest = base.ParenthesizedValueExpression(c.c.CreateFragment());
                                    if (FailOps.MλIsFail(rest))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    r = rest as SqlParenthesizedExpr;
                                    // A row that is not parenthesized stops the list. That row is
                                    // not added, but the comma already recorded is trimmed below.
                                    if (r is null)
                                        break;
                                    RuntimeOps.AddBinding(ref valuesSeq, r);
                                    // Commits the iteration's Save so the comma and the row stay
                                    // consumed.
                                    c.c.Commit();
                                }
                                // Example: for VALUES (1), (2), x the last iteration records start
                                // as (2, 1), adds the comma, fails on x, and SetLength trims
                                // commas back to 1, leaving two rows and one comma. Trimming is
                                // skipped at end of input, because start then still holds the
                                // previous iteration's counts: for VALUES (1), (2) it would cut
                                // the lists back to (1, 0).
                                if (!endOfInput)
                                {
                                    RuntimeOps.SetLength(valuesSeq, start.valuesSeq);
                                    RuntimeOps.SetLength(commas, start.commas);
                                }
                                // Undoes the last iteration's Save, so a trailing comma, or a
                                // following token such as SELECT, is left for the caller.
                                c.c.Rollback();
                                c.c.SyncParent();

                                return CreateInsertValuesConstructor(cl, values_token, valuesSeq, commas);
                            }
                        }
                    }
                    else
                        this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(mark);

            return null;
        }


        /// <summary>
        /// Parses INTO and a required insertion target, then optional values. The values are
        /// handled by the same bit-0 backtrack pattern that InsertStatementStart uses for
        /// OVERWRITE.
        /// </summary>
        protected override SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            uint matches = 0;
            var mark = 0;
            var into_token = default(Token);
            var target = default(SqlInsertionTarget);

            var values = default(SqlInsertIntoValues);
            var savedValues = values;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }

                if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._INTO, this, default(RObjectType)))
                    this.MλMatched(c.c.Value);
                else
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(mark);
                    return null;
                }
                into_token = c.c.Value;

                c.c.Save();
                {
                    // A failed target gives up the whole rule, and the cursor is reset to the
                    // fragment start before null.
                    var targetResult = InsertionTarget(c.c.CreateFragment());
                    if (FailOps.MλIsFail(targetResult))
                    {
                        c.c.Rollback();
                        c.c.Reset(mark);
                        return null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        target = targetResult;
                        // This Save marks the point just after the target, and the Restore below
                        // returns there when the values attempt fails.
                        c.c.Save();
                    }
                }
                matches = matches & ~1u;
                //allow option in any order
                savedValues = values;

                // A second Save guards the values attempt itself, so its Rollback undoes only that
                // attempt.
                c.c.Save();
                {
                    var valuesResult = InsertIntoValues(c.c.CreateFragment());
                    if (FailOps.MλIsFail(valuesResult))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        values = valuesResult;
                        c.c.SyncParent();
                        return CreateInsertIntoBody(into_token, target, values);
                    }
                }

            }
            // Reached when InsertIntoValues fails. Restore rewinds to just after the target, and
            // the body is built from INTO and the target only, with values back at its saved null.
            if ((matches & 1) == 0)//let's backtrack and complete before a nil
            {
                matches |= 1;
                c.c.Restore();
                values = savedValues;
                c.c.SyncParent();
                return CreateInsertIntoBody(into_token, target, values);
            }
            c.c.Rollback();
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Parses an insert start, then the keyword FIRST or ALL, then an insert body and a
        /// subquery. The node is built with CreateMultiTableInsert, which receives the keyword
        /// token as kind. FIRST is tested first. If it does not match, or its body or subquery
        /// fails, the loop tests ALL once, and bit 0 of matches limits the retry to one.
        /// </summary>
        private SqlInsertStatement MultiTableInsert(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var matches = default(uint);
            var mark = 0;

            var limiter = default(SqlInsertStatementStart);
            var kind = default(Token);
            var core = default(SqlInsertStatementBody);
            var sub = default(SqlSubQuery);

            var parseBody = false;
            var restore = true;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;

                c.c.Save();
                var limiter_core = InsertStatementStart(c.c.CreateFragment());
                if (FailOps.MλIsFail(limiter_core))
                {
                    c.c.Rollback();
                    c.c.Reset(mark);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                limiter = limiter_core;

                // At least one token must follow the start, because that token has to be the FIRST
                // or ALL keyword.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(mark);
                    return null;
                }

                // The Save is taken at the keyword, and Restore in the loop returns here after a
                // failed body or subquery.
                c.c.Save();
                matches = matches & ~1u;
                //allow option in any order

                if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._FIRST, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    parseBody = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    // restore is false because nothing past the keyword has been consumed yet, so
                    // there is nothing to rewind before ALL is tested.
                    restore = false;
                }
            }

            while (true)
            {
                if (parseBody)
                {
                    // kind is the current token, i.e. the FIRST or ALL keyword that just matched.
                    kind = c.c.Value;
                    c.c.Save();
                    var bodyResult = InsertStatementBody(c.c.CreateFragment());
                    if (FailOps.MλIsFail(bodyResult))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        core = bodyResult;

                        c.c.Save();
                        // The body and the subquery are both required. If the subquery fails, core
                        // keeps the body result but no node is built.
                        var subResult = SubQuery(c.c.CreateFragment());
                        if (FailOps.MλIsFail(subResult))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            sub = subResult;
                            c.c.SyncParent();
                            return CreateMultiTableInsert(limiter, kind, core, sub);
                        }
                    }
                    // Any failed body or subquery attempt forces a Restore before the next keyword
                    // test.
                    restore = true;
                }

                if (restore)
                    c.c.Restore();

                // On the second pass ALL has already been tried, so the loop gives up.
                if ((matches & 1) != 0)
                    break;

                //let's backtrack and complete before a nil
                matches |= 1;
                // ALL is tested against c.c.Value with no MoveNext, so it examines the same token
                // that FIRST was tested against. Example: in INSERT ALL INTO t1 INTO t2 SELECT
                // ..., FIRST fails without moving, ALL matches, and the next pass parses the body
                // and subquery with kind set to ALL. If FIRST matched but its body failed, the
                // restored token is FIRST, so ALL fails and the result is null.
                if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    parseBody = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    break;
                }
            }
            // Both alternatives failed, so the save is rolled back and the cursor is reset before
            // null is returned.
            c.c.Rollback();
            c.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Tries the Snowflake multi-table body first and wraps it with
        /// CreateInsertMultiTableStatementBody. Otherwise the fragment is reset and
        /// base.InsertStatementBody parses it. A single INTO target is not enough for the
        /// unconditional form below, which needs at least two.
        /// </summary>
        protected override SqlInsertStatementBody InsertStatementBody(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            var mark = 0;

            var InsertValues = default(SfMultiTableInsertValues);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                {
                    var valuesFragment = c.c.CreateFragment();
                    var valuesResult = InsertMultiTableStatementBody(valuesFragment);
                    if (FailOps.MλIsFail(valuesResult))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        InsertValues = valuesResult;
                        c.c.SyncParent();
                        return CreateInsertMultiTableStatementBody(InsertValues);
                    }
                }
            }
            // Reset is required because a failed multi-table attempt may have moved the cursor
            // before the base rule reads s.
            c.c.Reset(mark);
            return base.InsertStatementBody(s);
        }

        /// <summary>
        /// Ordered choice between the conditional and the unconditional multi-table forms, tried in
        /// that order, with null if neither matches. Each alternative gets its own cursor over s,
        /// and the Reset between them returns to the fragment start.
        /// </summary>
        private SfMultiTableInsertValues InsertMultiTableStatementBody(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            var mark = 0;
            var SfConditionalMultiTableInsertValues_result = default(SfConditionalMultiTableInsertValues);

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                {
                    var conditionalFragment = c.c.CreateFragment();
                    var conditional = ConditionalMultiTableInsertValues(conditionalFragment);
                    if (FailOps.MλIsFail(conditional))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SfConditionalMultiTableInsertValues_result = conditional;
                        c.c.SyncParent();
                        return SfConditionalMultiTableInsertValues_result;
                    }
                }
            }
            c.c.Reset(mark);

            var SfUnconditionalMultiTableInsertValues_result = default(SfUnconditionalMultiTableInsertValues);

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                {
                    var unconditionalFragment = c.c.CreateFragment();
                    var unconditional = UnconditionalMultiTableInsertValues(unconditionalFragment);
                    if (FailOps.MλIsFail(unconditional))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SfUnconditionalMultiTableInsertValues_result = unconditional;
                        c.c.SyncParent();
                        return SfUnconditionalMultiTableInsertValues_result;
                    }
                }
            }
            c.c.Reset(mark);

            return null;

        }


        /// <summary>
        /// Collects consecutive INTO bodies until InsertIntoBody fails, then requires at least two
        /// of them. Example: INTO t1 INTO t2 SELECT ... collects two bodies and succeeds. INTO t1
        /// alone counts one, so the cursor is reset and null is returned.
        /// </summary>
        private SfUnconditionalMultiTableInsertValues UnconditionalMultiTableInsertValues(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);

            var mark = 0;
            var matches = default(int);
            var into = default(SqlInsertIntoBody);
            var Intos = default(IList<SqlInsertIntoBody>);

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                matches = 0;
                // The loop exits only at the first failed InsertIntoBody. That attempt is rolled
                // back, so the token that stopped the loop stays unconsumed.
                do
                {
                    c.c.Save();
                    {
                        var intoFragment = c.c.CreateFragment();
                        var intoResult = InsertIntoBody(intoFragment);
                        if (FailOps.MλIsFail(intoResult))
                        {
                            c.c.Rollback();
                            break;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            into = intoResult;
                            // Intos keeps the bodies in input order, and matches counts them.
                            RuntimeOps.AddBinding(ref Intos, into);
                            matches++;
                        }
                    }
                } while (true);

                // Fewer than two bodies, including none, falls through to Reset and null.
                if (matches >= 2)
                {
                    c.c.SyncParent();
                    return CreateUnconditionalMultiTableInsertValues(Intos);
                }
            }
            c.c.Reset(mark);
            return null;
        }
    }
}
