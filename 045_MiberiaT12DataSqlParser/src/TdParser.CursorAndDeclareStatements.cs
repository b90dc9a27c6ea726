/*
 * Parses cursor declarations, condition handlers and DECLARE statements of the SQL dialect into
 * AST nodes, as more productions of the partial TdParser. Each method binds a cursor over its
 * token fragment and tries its alternatives in order. When an alternative fails, the cursor is
 * reset to the root index recorded at that alternative's start, so the next alternative begins at
 * the same token. Sub-productions run on fragments created from the cursor, and each result is
 * tested with MλIsFail before it is kept. Every success path calls SyncParent and returns a node
 * built by a Create method; every failure path returns null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using FTMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.T12Data.Sql.Ast;

#nullable disable
namespace Miberia.T12Data.Sql.Parser
{
    //------------------------
    // Grammar:
    //   TdParser
    // Productions:
    //      CursorDeclareSColon
    //      CursorSetQueryOrName
    //      ConditionHandlerStatement
    //      DeclareStatement
    //      LocalDeclarationOption
    //      LocalVariableAssignExpression
    //      DeclareCondition
    //      

    public partial class TdParser : SqlParser
    {
        /// <inherit/>
        private ISqlStatement CursorDeclareSColon(in Fragment<Token> s)
        {
            // A cursor declaration must be followed at once by a semicolon, and only then is it
            // wrapped together with that semicolon token. A declaration followed by any other
            // token, or by the end of the fragment, yields null.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            var index = 0;
            var declaration = default(ISqlTopLevelStatement);
            var statement = default(ISqlTopLevelStatement);
            var terminate = default(Token);
            //---Start of choice[0]
            if (s.MλAlloc(ref b))
            {
                // The root index is taken before the sub-parse, so both failure cases (a failed
                // declaration and a missing semicolon) go back to the same start at the Reset
                // below.
                index = c.RootIndex;
                c.Save();
                var sr4 = this;
                var f = c.CreateFragment();
                declaration = sr4.CursorDeclare(f);
                if (FTMatcherOps.MλIsFail(declaration)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    statement = declaration;
                    //---Start of lookahead
                    if (c.MoveNext())
                    {
                        // A null current token counts as a mismatch whenever the expected token
                        // constant is non-null; every keyword test in this document has this same
                        // shape.
                        if ((c.Value == null) ? (Tokens._SCOLON != null) : !c.Value.MλMatch(Tokens._SCOLON, this)) MλFailed(c.Value);
                        else
                        {
                            MλMatched(c.Value);
                            terminate = c.Value;
                            goto label_0;
                        }
                    }
                    //---End of lookahead
                }
            }
            {
                // Reached when the fragment can't be bound or when either step fails; a
                // declaration already committed is dropped here as well.
                c.Reset(index);
                goto label_1;
            }
        /*---End of choice---*/
        label_0: ;
            c.SyncParent();
            return CreateLanguageStatement((ISqlStatement)statement, terminate);
        label_1: ;
            return null;
        }

        /// <inherit/>
        protected override SqlCursorSetQueryOrName CursorSetQueryOrName(in Fragment<Token> s)
        {
            // Three alternatives are tried in a fixed order: plain query, then locking query, then
            // name. The first that parses wins, so input that parses as a plain query is never
            // offered to LockingQuery. The same cursor holder is rebound with MλAlloc for each
            // alternative, and each failure resets it to the index recorded at that alternative's
            // start.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            var index = 0;
            var q = default(ISqlQuery);
            var qi = default(ISqlQuery);
            //---Start of choice[0]
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr1 = this;
                var f = c.CreateFragment();
                q = sr1.Query(f);
                if (FTMatcherOps.MλIsFail(q)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    qi = q;
                    goto label_0;
                }
            }
            {
                c.Reset(index);
                goto label_1;
            }
        /*---End of choice---*/
        label_0: ;
            c.SyncParent();
            return CreateCursorSetQueryOrName(qi);
        label_1: ;
            //---Start of choice[1]
            var l = default(TdLockingQuery);
            var li = default(TdLockingQuery);
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr2 = this;
                var f = c.CreateFragment();
                l = sr2.LockingQuery(f);
                if (FTMatcherOps.MλIsFail(l)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    li = l;
                    goto label_2;
                }
            }
            {
                c.Reset(index);
                goto label_3;
            }
        /*---End of choice---*/
        label_2: ;
            c.SyncParent();
            // The cast needs the locking-query node to be a SqlQuery at run time; if it isn't, the
            // cast throws InvalidCastException.
            return CreateCursorSetQueryOrName((SqlQuery)li);
        label_3: ;
            //---Start of choice[2]
            var n = default(SqlName);
            var ni = default(SqlName);
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr3 = this;
                var f = c.CreateFragment();
                n = sr3.Name(f);
                if (FTMatcherOps.MλIsFail(n)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    ni = n;
                    goto label_4;
                }
            }
            {
                c.Reset(index);
                goto label_5;
            }
        /*---End of choice---*/
        label_4: ;
            c.SyncParent();
            return CreateCursorSetQueryOrName(ni);
        label_5: ;
            // All three alternatives failed.
            return null;
        }

        /// <inherit/>
        protected ISqlStatement ConditionHandlerStatement(in Fragment<Token> s)
        {
            // A handler body is either one language statement, built by
            // CreateHandlerSingleStatement, or a sequence of zero or more statements with optional
            // BEGIN and END, built by CreateHandlerMultipleStatements. The single-statement form
            // is tried first. For example, BEGIN s1 s2 END matches BEGIN, binds two statements in
            // the loop, matches END and passes the acceptance test.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            // Bit 2 records that the sequence has been tried with BEGIN absent, and bit 1 that it
            // has been tried with END absent. Once a bit is set, a later failure stops retrying
            // that option and backs out further.
            var count_0 = 0u;
            var index = 0;
            var index_0 = 0;
            var statement = default(ISqlStatement);
            var statementi = default(ISqlStatement);
            //---Start of choice[0]
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var f = c.CreateFragment();
                statement = LanguageStatement(f);
                if (FTMatcherOps.MλIsFail(statement)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    statementi = statement;
                    goto label_0;
                }
            }
            {
                c.Reset(index);
                goto label_1;
            }
        /*---End of choice---*/
        label_0: ;
            c.SyncParent();
            return CreateHandlerSingleStatement(statementi);
        label_1: ;
            // begin stays null unless BEGIN is matched, and ti_1 keeps that null so a retry
            // without BEGIN can restore it.
            var t = default(Token);
            var begin = t;
            var statementWithDelim = default(ISqlStatement);
            var statementWithDelims = default(IList<ISqlStatement>);
            var slice = default(Slice<Token>);
            var end = default(Token);
            var end_ = end;
            var len = 0;
            var ti_1 = begin;
            //---Start of choice[1]
            if (!s.MλAlloc(ref b)) goto label_5;
            // If no token is left, bit 2 is set at once, so no retry without BEGIN follows. A
            // token other than BEGIN jumps to label_3, which retries the whole sequence without
            // BEGIN.
            index_0 = c.RootIndex;
            c.Save();
            //---Start of lookahead
            if (!c.MoveNext()) count_0 |= 2u;
            else
            {
                count_0 &= ~2u;
                ti_1 = begin;
                if ((c.Value == null) ? (Tokens._BEGIN != null) : !c.Value.MλMatch(Tokens._BEGIN, this))
                {
                    MλFailed(c.Value);
                    goto label_3;
                }
                else
                {
                    MλMatched(c.Value);
                    begin = c.Value;
                }
            }
        /*---End of lookahead---*/
        label_2: ;
            //---Start of repetition[0]
            len = (statementWithDelims?.Count ?? 0);
            // Statements are collected greedily until LanguageStatement fails. That failed attempt
            // is rolled back, so the token that stopped it is left for the END check. If no
            // statement is parsed, statementWithDelims stays null rather than becoming an empty
            // list.
            while (true)
            {
                c.Save();
                statementWithDelim = LanguageStatement(c.CreateFragment());
                if (FTMatcherOps.MλIsFail(statementWithDelim))
                {
                    c.Rollback();
                    break;
                }
                c.Sync();
                c.Commit();
                MatcherOps.AddBinding(ref statementWithDelims, statementWithDelim);
                len = (statementWithDelims?.Count ?? 0);
            }
            MatcherOps.SetLength(statementWithDelims, len);
        /*---End of repetition---*/
            index = (c.RootIndex + 1);
            c.Save();
            //---Start of lookahead
            if (!c.MoveNext()) count_0 |= 1u;
            else
            {
                count_0 &= ~1u;
                end_ = end;
                // END is only accepted after a matched BEGIN. Without BEGIN this jumps to the
                // failure path, which treats END as absent and tests again.
                if (begin == null)
                {
                    goto label_5;
                }
                if ((c.Value == null) ? (Tokens._END_ != null) : !c.Value.MλMatch(Tokens._END_, this))
                {
                    MλFailed(c.Value);
                    goto label_5;
                }
                {
                    MλMatched(c.Value);
                    end = c.Value;
                }
            }
        /*---End of lookahead---*/
        label_4: ;
            c.CreateSlice(index, ref slice);
            //---Start of if
            if ((begin != null && end == null) || ((begin == null || end == null) && statementWithDelims == null))
            {
                goto label_5;
            }
        /*---End of if---*/
            c.SyncParent();
            return CreateHandlerMultipleStatements(begin, statementWithDelims, end);
        label_5: ;
            //---Start of choice[0]
            if ((count_0 & 1u) == 0u)
            {
                // First retry: go back to the position saved before the END check, drop any
                // matched END, and run the acceptance test again with END absent.
                c.Restore();
                count_0 |= 1u;
                end = end_;
                goto label_4;
            }
        /*---End of choice---*/
            c.Rollback();
        label_3: ;
            //---Start of choice[1]
            if ((count_0 & 2u) == 0u)
            {
                // Second retry: go back to the position saved before the BEGIN check, set begin
                // back to null, and parse the statements again from there without BEGIN.
                c.Restore();
                count_0 |= 2u;
                begin = ti_1;
                goto label_2;
            }
        /*---End of choice---*/
            c.Rollback();
            // Both optional keywords have been tried present and absent: reset to where the
            // sequence alternative started and return null.
            c.Reset(index_0);
            goto label_6;
        /*---End of choice---*/
        label_6: ;
            return null;
        }

        /// <inherit/>
        protected override SqlDeclareStatement DeclareStatement(in Fragment<Token> s)
        {
            // DECLARE is accepted only when the token that GetRelativeItem gives at offset 2 is
            // none of HANDLER, CURSOR, SENSITIVE, INSENSITIVE, ASENSITIVE, NO or SCROLL. Any of
            // those, a missing DECLARE or too few tokens returns null. Otherwise
            // LocalDeclarationOption parses the rest, and only a SqlDeclareStatement result is
            // returned.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            // Each bit marks one keyword test as done, from 1 for CURSOR through 32 for SCROLL, so
            // each test runs at most once.
            var count_0 = 0u;
            var index = 0;
            var declaration = default(Token);
            var variant = default(Token);
            var option = default(SqlStat);
            var statement = default(SqlDeclareStatement);
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                //---Start of lookahead
                if (c.MoveNext())
                {
                    if ((c.Value == null) ? (Tokens._DECLARE != null) : !c.Value.MλMatch(Tokens._DECLARE, this)) MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        //---Start of if
                        if (MatcherOps.GetRelativeItem(ref c, 2, ref variant))
                        {
                            count_0 &= ~1u;
                            count_0 &= ~2u;
                            count_0 &= ~4u;
                            count_0 &= ~8u;
                            count_0 &= ~16u;
                            count_0 &= ~32u;
                            count_0 &= ~64u;
                            //---Start of choice[0]
                            if (((variant == null) ? (Tokens._HANDLER != null) : !variant.MλMatch(Tokens._HANDLER, this)))
                            {
                                MλFailed(variant);
                                goto label_1;
                            }
                            else
                            {
                                MλMatched(variant);
                            }
                        /*---End of choice---*/
                        }
                    /*---End of if---*/
                    }
                }
            /*---End of lookahead---*/
            }
        // Shared rejection path for a matched excluded keyword, a missing DECLARE, a failed option
        // and a result that isn't a declare statement.
        label_0: ;
            c.Reset(index);
            goto label_2;
        label_1: ;
            //---Start of choice[1]
            if ((count_0 & 1u) == 0u)
            {
                count_0 |= 1u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._CURSOR != null) : !variant.MλMatch(Tokens._CURSOR, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            //---Start of choice[2]
            if ((count_0 & 2u) == 0u)
            {
                count_0 |= 2u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._SENSITIVE != null) : !variant.MλMatch(Tokens._SENSITIVE, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            //---Start of choice[3]
            if ((count_0 & 4u) == 0u)
            {
                count_0 |= 4u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._INSENSITIVE != null) : !variant.MλMatch(Tokens._INSENSITIVE, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            //---Start of choice[4]
            if ((count_0 & 8u) == 0u)
            {
                count_0 |= 8u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._ASENSITIVE != null) : !variant.MλMatch(Tokens._ASENSITIVE, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            //---Start of choice[5]
            if ((count_0 & 16u) == 0u)
            {
                count_0 |= 16u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._NO != null) : !variant.MλMatch(Tokens._NO, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            //---Start of choice[6]
            if ((count_0 & 32u) == 0u)
            {
                count_0 |= 32u;
                //---Start of lookahead
                if (((variant == null) ? (Tokens._SCROLL != null) : !variant.MλMatch(Tokens._SCROLL, this))) MλFailed(variant);
                else
                {
                    MλMatched(variant);
                    goto label_0;
                }
            /*---End of lookahead---*/
            }
        /*---End of choice---*/
            declaration = c.Value;
            c.Save();
            var f = c.CreateFragment();
            option = LocalDeclarationOption(f, declaration);
            if (FTMatcherOps.MλIsFail(option))
            {
                c.Rollback();
                goto label_0;
            }
            c.Sync();
            c.Commit();
            //---Start of type guard
            if (!(option is SqlDeclareStatement))
            {
                goto label_0;
            }
        /*---End of type guard---*/
            statement = (SqlDeclareStatement)option;
            c.SyncParent();
            return statement;
        label_2: ;
            return null;
        }

        /// <inherit/>
        private SqlStat LocalDeclarationOption(in Fragment<Token> s, Token declare)
        {
            // Tries a condition declaration first and then a declaration item list; each result is
            // wrapped with the declare token by CreateDeclareStatement. The first token of the
            // fragment is read first, because it decides whether the third alternative, error
            // recovery, may run.
            var ti = s.First();
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            var index = 0;
            var handler = default(TdDeclareStamentBody);
            var handleri = default(TdDeclareStamentBody);
            //---Start of choice[0]
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr6 = this;
                var f = c.CreateFragment();
                handler = sr6.DeclareCondition(f);
                if (FTMatcherOps.MλIsFail(handler)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    handleri = handler;
                    goto label_0;
                }
            }
            {
                c.Reset(index);
                goto label_1;
            }
        /*---End of choice---*/
        label_0: ;
            c.SyncParent();
            return CreateDeclareStatement(declare, handleri);
        label_1: ;
            //---Start of choice[1]
            var list = default(SqlDeclareStatementBody);
            var listi = default(SqlDeclareStatementBody);
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr7 = this;
                var f = c.CreateFragment();
                list = sr7.DeclarationItemList(f);
                if (FTMatcherOps.MλIsFail(list)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    listi = list;
                    goto label_2;
                }
            }
            {
                c.Reset(index);
                goto label_3;
            }
        /*---End of choice---*/
        label_2: ;
            c.SyncParent();
            return CreateDeclareStatement(declare, listi);
        label_3: ;
            //---Start of choice[2]
            var stat = default(SqlStatementWithTermination);
            var stati = default(SqlStatementWithTermination);
            // If the fragment starts with CONDITION, recovery is skipped: a condition declaration
            // that fails both alternatives above returns null instead of a recovered statement.
            if (ti.kind != Tokens._CONDITION)
            {
                if (s.MλAlloc(ref b))
                {
                    index = c.RootIndex;
                    c.Save();
                    var f = c.CreateFragment();
                    // Recovery starts from the declare token with RecoverUntilSColon, and its
                    // SqlStatementWithTermination result is returned as it is, not wrapped by
                    // CreateDeclareStatement.
                    stat = TryRecover((declare), f, RecoverUntilSColon, (Zenletia.Common.AST.Factory<SqlStatementWithTermination>)SqlStatementWithTermination.Factory);
                    if (FTMatcherOps.MλIsFail(stat)) c.Rollback();
                    else
                    {
                        c.Sync();
                        c.Commit();
                        stati = stat;
                        goto label_4;
                    }
                }
                {
                    c.Reset(index);
                    goto label_5;
                }
            /*---End of choice---*/
            label_4: ;
                c.SyncParent();
                return stati;
            }
        label_5: ;
            return null;
        }

        /// <inherit/>
        protected virtual TdDeclareStamentBody DeclareCondition(in Fragment<Token> s)
        {
            // Parses a name and CONDITION, then an optional FOR, an optional exception condition
            // and a required semicolon, and builds the result with
            // CreateLocalConditionDeclaration. Optional parts are tried present first; when a
            // later part fails, the saved position is restored and the parse retries with the
            // condition absent, then with FOR absent. For example, n CONDITION ; fails the FOR
            // check, is retried without FOR, and if ExceptionCondition then fails, the semicolon
            // matches with t and conditioni null.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            // Bit 1 marks that the exception condition has been tried absent, and bit 2 that FOR
            // has.
            var count_0 = 0u;
            var index = 0;
            var name = default(SqlName);
            var namei = default(SqlName);
            var chok = default(Token);
            var result = default(TdConditionHandler);
            var resulti = default(TdConditionHandler);
            var t = default(Token);
            var condition = default(SqlExceptionCondition);
            var conditioni = default(SqlExceptionCondition);
            var end = default(Token);
            // csfi and ti_1 hold the values to put back when a retry drops the condition or the
            // FOR token.
            var csfi = conditioni;
            var ti_1 = t;
            if (!s.MλAlloc(ref b)) goto label_2;
            index = c.RootIndex;
            c.Save();
            var f = c.CreateFragment();
            name = Name(f);
            if (FTMatcherOps.MλIsFail(name))
            {
                c.Rollback();
                goto label_4;
            }
            c.Sync();
            c.Commit();
            namei = name;
            //---Start of lookahead
            if (!c.MoveNext()) goto label_4;
            if ((c.Value == null) ? (Tokens._CONDITION != null) : !c.Value.MλMatch(Tokens._CONDITION, this))
            {
                MλFailed(c.Value);
                goto label_4;
            }
            MλMatched(c.Value);
            chok = c.Value;
        /*---End of lookahead---*/
            result = CreateConditionHandler(namei, chok);
            //---Start of type guard
            if (FTMatcherOps.MλIsFail(result)) goto label_4;
        /*---End of type guard---*/
            resulti = result;
            // The handler is built before the optional parts, so a failure there ends the
            // production at once; this Save marks the position that the retry without FOR
            // restores.
            c.Save();
            //---Start of lookahead
            if (!c.MoveNext()) count_0 |= 2u;
            else
            {
                count_0 &= ~2u;
                ti_1 = t;
                if ((c.Value == null) ? (Tokens._FOR != null) : !c.Value.MλMatch(Tokens._FOR, this))
                {
                    MλFailed(c.Value);
                    goto label_3;
                }
                else
                {
                    MλMatched(c.Value);
                    t = c.Value;
                }
            }
        /*---End of lookahead---*/
        label_0: ;
            c.Save();
            // Bit 1 is cleared on each pass, so after the retry without FOR the exception
            // condition again gets a present try and then an absent try.
            count_0 &= ~1u;
            csfi = conditioni;
            //---Start of hoisted branch---
            c.Save();
            var f2 = c.CreateFragment();
            var s1 = this;
            condition = s1.ExceptionCondition(f2);
            //---Start of type guard
            if (FTMatcherOps.MλIsFail((condition)))
            {
                c.Rollback();
                // A failed exception condition goes straight to the retry logic and never reaches
                // the semicolon check.
                goto label_2;
            }
        /*---End of hoisted branch---*/
            c.Sync();
            c.Commit();
            conditioni = condition;
        label_1: ;
            //---Start of lookahead
            if (c.MoveNext())
            {
                // The semicolon is required; a different token or the end of the fragment goes to
                // label_2 for a retry.
                if ((c.Value == null) ? (Tokens._SCOLON != null) : !c.Value.MλMatch(Tokens._SCOLON, this)) MλFailed(c.Value);
                else
                {
                    MλMatched(c.Value);
                    end = c.Value;
                    goto label_5;
                }
            }
        /*---End of lookahead---*/
        label_2: ;
            //---Start of choice[0]
            if ((count_0 & 1u) == 0u)
            {
                // Test the semicolon again with the exception condition dropped, from the position
                // saved before it was parsed.
                count_0 |= 1u;
                c.Restore();
                conditioni = csfi;
                goto label_1;
            }
        /*---End of choice---*/
            c.Rollback();
        label_3: ;
            //---Start of choice[1]
            if ((count_0 & 2u) == 0u)
            {
                // Retry from the position saved before FOR, with t set back to null.
                c.Restore();
                count_0 |= 2u;
                t = ti_1;
                goto label_0;
            }
        /*---End of choice---*/
            c.Rollback();
        label_4: ;
            // Reached when Name, CONDITION or CreateConditionHandler fails, or when every retry
            // has been used.
            c.Reset(index);
            goto label_6;
        label_5: ;
            c.SyncParent();
            return CreateLocalConditionDeclaration(resulti, t, conditioni, end);
        label_6: ;
            return null;
        }

        /// <inherit/>
        protected override SqlLocalVariableAssignExpression LocalVariableAssignExpression(in Fragment<Token> s)
        {
            // Parses an assignment option followed by a value. It tries a literal first, and if
            // that fails it parses the assignment option again from the start, followed by a
            // general expression. Both alternatives failing returns null.
            var b = default(CursorForFragment<Token>);
            ref var c = ref b.c;
            var index = 0;
            var assign = default(ISqlColumnDefinitionOption);
            var assigni = default(ISqlColumnDefinitionOption);
            var expr = default(SqlExpr);
            var number = default(SqlExpr);
            //---Start of choice[0]
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr23 = this;
                var f = c.CreateFragment();
                assign = sr23.AssignmentOption(f);
                if (FTMatcherOps.MλIsFail(assign)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    assigni = assign;
                    c.Save();
                    var sr24 = this;
                    var f2 = c.CreateFragment();
                    expr = sr24.LiteralExpression(f2);
                    // A failed literal rolls back only its own attempt. Control then reaches the
                    // Reset below, which also drops the committed assignment option.
                    if (FTMatcherOps.MλIsFail(expr)) c.Rollback();
                    else
                    {
                        c.Sync();
                        c.Commit();
                        number = expr;
                        goto label_0;
                    }
                }
            }
            {
                c.Reset(index);
                goto label_1;
            }
        /*---End of choice---*/
        label_0: ;
            c.SyncParent();
            // The cast needs the literal node to implement ISqlVariableValue; if it doesn't, the
            // cast throws InvalidCastException.
            return CreateLocalVariableAssignExpression(assigni, (ISqlVariableValue)number);
        label_1: ;
            //---Start of choice[1]
            if (s.MλAlloc(ref b))
            {
                index = c.RootIndex;
                c.Save();
                var sr25 = this;
                var f = c.CreateFragment();
                assign = sr25.AssignmentOption(f);
                if (FTMatcherOps.MλIsFail(assign)) c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    assigni = assign;
                    c.Save();
                    var sr26 = this;
                    var f2 = c.CreateFragment();
                    // This expression may be any expression, so it is passed to
                    // CreateLocalVariableAssignExpression without the cast the literal path uses.
                    expr = sr26.Expression(f2);
                    if (FTMatcherOps.MλIsFail(expr)) c.Rollback();
                    else
                    {
                        c.Sync();
                        c.Commit();
                        number = expr;
                        goto label_2;
                    }
                }
            }
            {
                c.Reset(index);
                goto label_3;
            }
        /*---End of choice---*/
        label_2: ;
            c.SyncParent();
            return CreateLocalVariableAssignExpression(assigni, number);
        // Neither the literal form nor the expression form matched.
        label_3: ;
            return null;
        }
    }
}
/*---End of file--*/
