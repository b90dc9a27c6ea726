/*
 * Parses the parenthesized option list of a PostgreSQL aggregate definition into AST nodes, by
 * recursive descent over a token fragment. AggregateOptionClause matches an opening parenthesis,
 * passes the comma-separated body to Seq with AggregateOptionCase as the item parser, then
 * requires a closing parenthesis. AggregateOptionCase tries six option forms in a fixed order.
 * Four of those forms parse keyword, equals sign and value, and fall back to TryRecover when that
 * shape does not match. Each method records RootIndex, Saves before a sub-parse, Rolls back on
 * failure, Syncs and Commits on success, calls SyncParent before returning a node, and Resets to
 * the recorded index before giving up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Immutable;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {

        #region Parsing methods

        /// <summary>
        /// Builds a node only when all three parts match in order: opening parenthesis, an option
        /// list accepted by Seq, and closing parenthesis. The node gets both parenthesis tokens,
        /// the parsed options and the separator tokens, through CreateAggregateOptionClause. On any
        /// failure it resets the cursor and returns null.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAggregateOptionClause AggregateOptionClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Start position of this attempt. The final Reset uses it to put the cursor back after
            // a failed parse.
            int curPos = 0;
            // Basic nodes
            Token _lpar1 = null;
            // Filled by Seq through ref: the options parsed by AggregateOptionCase.
            IList<IPgAggregateOption> itemL = null;
            // Filled by Seq through ref, apart from the options: the Tokens._COMMA separators
            // found between them, so the node can keep them.
            IList<Token> separatorsL = null;
            Token _rpar2 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // A false MoveNext means the fragment is empty. Control then skips every branch
                // and reaches the reset and the null return.
                if (c.c.MoveNext())
                {
                    // A null token is treated like a token of the wrong kind. Either way MλFailed
                    // receives it and the match stops here.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _lpar1 = c.c.Value;
                        // Save cursor c
                        c.c.Save();
                        // The sub-fragment handed to Seq is created after the opening parenthesis
                        // has been consumed. Its state is saved just before, so a rejected list
                        // can be rolled back.
                        var sub1 = c.c.CreateFragment();
                        // Items come from AggregateOptionCase through the lambda and are separated
                        // by Tokens._COMMA; 1 and int.MaxValue are passed as the last two bounds.
                        // Unlike the other sub-parses in this file, the result is tested with
                        // NullableFail rather than AnyTypeFail.
                        if (NullableFail.MλIsFail(this.Seq<IPgAggregateOption, PgParser>(this, ref sub1, (p, item) => p.AggregateOptionCase(in item), Tokens._COMMA, ref itemL, ref separatorsL, false, 1, int.MaxValue)))
                        {
                            // After the rollback the method still falls through to Reset and
                            // returns null. A parenthesis followed by an unacceptable list yields
                            // no node.
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync c
                            c.c.Sync();
                            // Commit c
                            c.c.Commit();
                            // The closing parenthesis is read only after the list's Sync and
                            // Commit. Keep that order if steps are added between them.
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    _rpar2 = c.c.Value;
                                    // Sync c
                                    c.c.SyncParent();
                                    // SyncParent is called on this success path only, just before
                                    // the node is created.
                                    return CreateAggregateOptionClause(_lpar1, itemL, separatorsL, _rpar2);
                                }
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);
            // Reached on every failure path: wrong or missing opening token, a list Seq rejected,
            // or a wrong or missing closing token.
            return null;
        }

        /// <summary>
        /// Ordered choice: final-function modifier, parallel, names, type, expression, then the
        /// general AggregateOption last. The first result that AnyTypeFail.MλIsFail does not flag
        /// is returned, and later alternatives are not tried, so the order decides the outcome when
        /// two forms accept the same tokens. The first five parsers return a TryRecover result when
        /// their main path fails. A non-fail recovered node therefore also ends the search. Null
        /// comes back only after all six alternatives fail.
        /// </summary>
        protected virtual IPgAggregateOption AggregateOptionCase(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            IPgAggregateOption l = null;
            IPgAggregateOption r1 = null;

            IPgAggregateOption l2 = null;
            IPgAggregateOption r3 = null;

            IPgAggregateOption l4 = null;
            IPgAggregateOption r5 = null;

            IPgAggregateOption l6 = null;
            IPgAggregateOption r7 = null;

            IPgAggregateOption l8 = null;
            IPgAggregateOption r9 = null;

            IPgAggregateOption l10 = null;
            IPgAggregateOption r12 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                // Captured again for each alternative. After a failed attempt, the Reset that
                // follows puts the cursor back here, so the next alternative starts from the same
                // tokens.
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub1 = c.c.CreateFragment();
                // Each alternative gets its own sub-fragment from the current cursor, created
                // right after Save.
                l = this.AggregateFinalFuncModifyOption(in sub1);
                // A failed alternative is rolled back here. It is also Reset below before the next
                // one allocates a cursor from s.
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    // SyncParent runs before the chosen option is returned, the same as in every
                    // successful branch of this method.
                    c.c.SyncParent();
                    return r1;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // Second alternative, the parallel option. It is reached only when the
            // final-function-modifier parse, including its recovery, gave a fail value.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub3 = c.c.CreateFragment();
                l2 = this.AggregateParallelOption(in sub3);
                if (AnyTypeFail.MλIsFail(l2))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r3 = l2;
                    c.c.SyncParent();
                    return r3;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // Third alternative, the names option.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub5 = c.c.CreateFragment();
                l4 = this.AggregateNamesOption(in sub5);
                if (AnyTypeFail.MλIsFail(l4))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r5 = l4;
                    c.c.SyncParent();
                    return r5;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // Fourth alternative, the type option.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub7 = c.c.CreateFragment();
                l6 = this.AggregateTypeOption(in sub7);
                if (AnyTypeFail.MλIsFail(l6))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r7 = l6;
                    c.c.SyncParent();
                    return r7;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // Fifth alternative, the expression-or-operator option.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub9 = c.c.CreateFragment();
                l8 = this.AggregateExpressionOption(in sub9);
                if (AnyTypeFail.MλIsFail(l8))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r9 = l8;
                    c.c.SyncParent();
                    return r9;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // Last alternative, the general AggregateOption parser. It runs only when all five
            // earlier forms failed.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub11 = c.c.CreateFragment();
                l10 = this.AggregateOption(in sub11);
                if (AnyTypeFail.MλIsFail(l10))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r12 = l10;
                    c.c.SyncParent();
                    return r12;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);
            // Null is this method's failure value. Seq sees it as a failed item.
            return null;
        }

        /// <summary>
        /// Parses keyword = value. The keyword comes from
        /// AggregateOptionExpressionOrOperatorKeyword and the value from ExpressionOrOperator, and
        /// CreateAggregateExpressionOption builds the node. When any part fails, the cursor is
        /// reset and TryRecover runs with AggregateKeywordOperatorsAndNumbersRecovery. Its result
        /// is returned when not a fail value; otherwise null.
        /// </summary>
        protected virtual IPgAggregateOption AggregateExpressionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            PgAggregateOptionKeyword l = null;
            PgAggregateOptionKeyword r1 = null;
            Token _EQ3 = null;
            // default(Choice) is also what ExpressionOrOperator returns when neither branch
            // matches.
            Choice<SqlExpr, PgOperator> l4 = default;
            Choice<SqlExpr, PgOperator> r6 = default;

            PgAggregateTypeOption l7 = null;
            PgAggregateTypeOption r8 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                Fragment<Token> p12;
                p12 = c.c.CreateFragment();
                // The keyword sub-parse is committed before the equals sign is checked. If the
                // equals sign or the value then fails, only the final Reset(curPos) takes the
                // cursor back before the keyword.
                l = this.AggregateOptionExpressionOrOperatorKeyword(in p12);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    // The equals sign is read straight from c after the keyword's Sync and Commit,
                    // not through a sub-fragment.
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            _EQ3 = c.c.Value;
                            // Save cursor c
                            c.c.Save();
                            Fragment<Token> p24;
                            p24 = c.c.CreateFragment();
                            // The value may be either an expression or an operator. For input both
                            // could read, the expression wins, because ExpressionOrOperator tries
                            // it first.
                            l4 = this.ExpressionOrOperator(in p24);
                            if (AnyTypeFail.MλIsFail(l4))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync c
                                c.c.Sync();
                                // Commit c
                                c.c.Commit();
                                r6 = l4;
                                c.c.SyncParent();
                                // The node receives the keyword, the equals token and the Choice
                                // holding the value.
                                return CreateAggregateExpressionOption(r1, _EQ3, r6);
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);

            // Recovery gets s, the fragment as passed in, so it looks at the same tokens the main
            // path began with. Like the other recovering parsers here, it builds through
            // PgAggregateTypeOption.Factory, so a recovered expression option arrives as that node
            // type.
            l7 = this.TryRecover<PgAggregateTypeOption>(in s, AggregateKeywordOperatorsAndNumbersRecovery, Miberia.Pg.Sql.Ast.PgAggregateTypeOption.Factory);
            if (!AnyTypeFail.MλIsFail(l7))
            {
                r8 = l7;
                return r8;
            }

            return null;
        }

        /// <summary>
        /// Tries Expression first and GetPgOperator second, and casts whichever succeeds into the
        /// Choice. Expression takes its sub-fragment by ref, GetPgOperator by in. When both fail,
        /// it returns default(Choice), which callers test with AnyTypeFail.MλIsFail.
        /// </summary>
        protected virtual Choice<SqlExpr, PgOperator> ExpressionOrOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            SqlExpr l = null;
            SqlExpr r1 = null;

            PgOperator l2 = null;
            PgOperator r3 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub1 = c.c.CreateFragment();
                l = this.Expression(ref sub1);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    c.c.SyncParent();
                    // The cast puts the expression into the Choice's SqlExpr side.
                    return (Choice<SqlExpr, PgOperator>)r1;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);

            // The operator branch runs only after the expression attempt failed and the cursor was
            // reset to curPos.
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                var sub3 = c.c.CreateFragment();
                l2 = this.GetPgOperator(in sub3);
                if (AnyTypeFail.MλIsFail(l2))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r3 = l2;
                    c.c.SyncParent();
                    // The cast puts the operator into the Choice's PgOperator side.
                    return (Choice<SqlExpr, PgOperator>)r3;
                }
            }
            // Reset cursor
            c.c.Reset(curPos);
            return default(Choice<SqlExpr, PgOperator>);
        }

        /// <summary>
        /// Unlike the other keyword options, the keyword here is the single token Tokens._PARALLEL,
        /// read with MoveNext instead of a keyword sub-parser. Then come the equals token and a
        /// value from AggregateParallelOptionValue. Failure falls back to TryRecover with
        /// AggregateKeywordParallelRecovery.
        /// </summary>
        protected virtual IPgAggregateOption AggregateParallelOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            Token _PARALLEL1 = null;
            Token _EQ2 = null;
            PgParallelKeyword l = null;
            PgParallelKeyword r3 = null;

            PgAggregateTypeOption l4 = null;
            PgAggregateTypeOption r5 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null token or any token other than PARALLEL ends the main path with
                    // MλFailed; control continues to Reset and recovery.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PARALLEL, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _PARALLEL1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // Both tokens are consumed one after another on the same cursor, with
                            // no Save between them. A mismatch at the equals sign is undone only
                            // by the Reset below.
                            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                _EQ2 = c.c.Value;
                                // Save cursor c
                                c.c.Save();
                                var sub4 = c.c.CreateFragment();
                                // This is the only sub-parse in the method, so it is the only step
                                // wrapped in Save and Rollback.
                                l = this.AggregateParallelOptionValue(in sub4);
                                if (AnyTypeFail.MλIsFail(l))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // Sync c
                                    c.c.Sync();
                                    // Commit c
                                    c.c.Commit();
                                    r3 = l;
                                    c.c.SyncParent();
                                    // The node receives the PARALLEL token, the equals token and
                                    // the parsed parallel keyword.
                                    return CreateAggregateParallelOption(_PARALLEL1, _EQ2, r3);
                                }
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);

            // Recovery starts from s after the reset. A non-fail result is returned as a
            // PgAggregateTypeOption, the same node type the other recoveries build.
            l4 = this.TryRecover<PgAggregateTypeOption>(in s, AggregateKeywordParallelRecovery, Miberia.Pg.Sql.Ast.PgAggregateTypeOption.Factory);
            if (!AnyTypeFail.MλIsFail(l4))
            {
                r5 = l4;
                return r5;
            }

            return null;
        }

        /// <summary>
        /// Same keyword = value shape as AggregateExpressionOption. The keyword comes from
        /// AggregateOptionFinalFuncModifyKeyword, the value from
        /// AggregateFinalFuncModifyOptionValue, and CreateAggregateFinalFuncModifyOption builds the
        /// node. AggregateKeywordFinalFunRecovery is the fallback. As the first alternative of
        /// AggregateOptionCase, a non-fail recovery here stops the other five from being tried.
        /// </summary>
        protected virtual IPgAggregateOption AggregateFinalFuncModifyOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            PgAggregateOptionKeyword l = null;
            PgAggregateOptionKeyword r1 = null;
            Token _EQ3 = null;
            PgFinalFuncModifyKeyword l4 = null;
            PgFinalFuncModifyKeyword r6 = null;

            PgAggregateTypeOption l7 = null;
            PgAggregateTypeOption r8 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                Fragment<Token> p12;
                p12 = c.c.CreateFragment();
                // The keyword is committed before the equals sign is checked. A later failure
                // relies on the final Reset to undo it.
                l = this.AggregateOptionFinalFuncModifyKeyword(in p12);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    if (c.c.MoveNext())
                    {
                        // A null token counts as a missing equals sign.
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            _EQ3 = c.c.Value;
                            // Save cursor c
                            c.c.Save();
                            Fragment<Token> p24;
                            p24 = c.c.CreateFragment();
                            // The value sub-fragment starts after the equals sign and gets its own
                            // Save, so a bad value rolls back only this step before the full
                            // reset.
                            l4 = this.AggregateFinalFuncModifyOptionValue(in p24);
                            if (AnyTypeFail.MλIsFail(l4))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync c
                                c.c.Sync();
                                // Commit c
                                c.c.Commit();
                                r6 = l4;
                                c.c.SyncParent();
                                return CreateAggregateFinalFuncModifyOption(r1, _EQ3, r6);
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);

            // Recovery runs on the original fragment s and builds through
            // PgAggregateTypeOption.Factory.
            l7 = this.TryRecover<PgAggregateTypeOption>(in s, AggregateKeywordFinalFunRecovery, Miberia.Pg.Sql.Ast.PgAggregateTypeOption.Factory);
            if (!AnyTypeFail.MλIsFail(l7))
            {
                r8 = l7;
                return r8;
            }

            return null;
        }

        /// <summary>
        /// Same keyword = value shape. The keyword comes from AggregateOptionTypesKeyword, and the
        /// value is a data type from Type, which takes its sub-fragment by ref.
        /// CreateAggregateTypeOption builds the node. AggregateKeywordTypeRecovery is the fallback.
        /// </summary>
        protected virtual IPgAggregateOption AggregateTypeOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            PgAggregateOptionKeyword l = null;
            PgAggregateOptionKeyword r1 = null;
            Token _EQ3 = null;
            SqlDataType l4 = null;
            SqlDataType r6 = null;

            PgAggregateTypeOption l7 = null;
            PgAggregateTypeOption r8 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                Fragment<Token> p12;
                p12 = c.c.CreateFragment();
                // The keyword is committed before the equals sign is checked. If the equals sign
                // or type fails later, the final Reset takes the cursor back to curPos.
                l = this.AggregateOptionTypesKeyword(in p12);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            _EQ3 = c.c.Value;
                            // Save cursor c
                            c.c.Save();
                            Fragment<Token> p24;
                            p24 = c.c.CreateFragment();
                            // The sub-fragment is passed by ref to Type, unlike the in-parameter
                            // keyword parsers.
                            l4 = this.Type(ref p24);
                            if (AnyTypeFail.MλIsFail(l4))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync c
                                c.c.Sync();
                                // Commit c
                                c.c.Commit();
                                r6 = l4;
                                c.c.SyncParent();
                                return CreateAggregateTypeOption(r1, _EQ3, r6);
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);

            // Recovery sees the original fragment s. Only a result that passes
            // AnyTypeFail.MλIsFail is returned; otherwise the method returns null.
            l7 = this.TryRecover<PgAggregateTypeOption>(in s, AggregateKeywordTypeRecovery, Miberia.Pg.Sql.Ast.PgAggregateTypeOption.Factory);
            if (!AnyTypeFail.MλIsFail(l7))
            {
                r8 = l7;
                return r8;
            }

            return null;
        }

        /// <summary>
        /// Same keyword = value shape. The keyword comes from AggregateOptionNamesKeyword, the
        /// value is a name from Name (by ref), and the node is built by CreateAggregateNameOption.
        /// AggregateKeywordNamesRecovery is the fallback. Its recovered node is still built by
        /// PgAggregateTypeOption.Factory.
        /// </summary>
        protected virtual IPgAggregateOption AggregateNamesOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int curPos = 0;
            // Basic nodes
            PgAggregateOptionKeyword l = null;
            PgAggregateOptionKeyword r1 = null;
            Token _EQ3 = null;
            SqlName l4 = null;
            SqlName r6 = null;

            PgAggregateTypeOption l7 = null;
            PgAggregateTypeOption r8 = null;

            // Fragment matching
            if (s.MλAlloc(ref c))
            {
                curPos = c.c.RootIndex;
                // Save cursor c
                c.c.Save();
                Fragment<Token> p12;
                p12 = c.c.CreateFragment();
                // A keyword failure is rolled back at once. A later equals-sign or name failure is
                // undone by the Reset after the branches.
                l = this.AggregateOptionNamesKeyword(in p12);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync c
                    c.c.Sync();
                    // Commit c
                    c.c.Commit();
                    r1 = l;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            _EQ3 = c.c.Value;
                            // Save cursor c
                            c.c.Save();
                            Fragment<Token> p24;
                            p24 = c.c.CreateFragment();
                            // The name parser gets a fresh sub-fragment, saved first, so a failed
                            // name rolls back only its own attempt.
                            l4 = this.Name(ref p24);
                            if (AnyTypeFail.MλIsFail(l4))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync c
                                c.c.Sync();
                                // Commit c
                                c.c.Commit();
                                r6 = l4;
                                c.c.SyncParent();
                                // The node receives the keyword node, the equals token and the
                                // parsed name.
                                return CreateAggregateNameOption(r1, _EQ3, r6);
                            }
                        }
                    }
                }
            }

            // Reset cursor
            c.c.Reset(curPos);

            // Recovery runs only after the main path failed and the cursor was reset to curPos.
            l7 = this.TryRecover<PgAggregateTypeOption>(in s, AggregateKeywordNamesRecovery, Miberia.Pg.Sql.Ast.PgAggregateTypeOption.Factory);
            if (!AnyTypeFail.MλIsFail(l7))
            {
                r8 = l7;
                return r8;
            }

            // Null tells AggregateOptionCase to move on to the type option.
            return null;
        }

        #endregion Parsing methods
    }

}
