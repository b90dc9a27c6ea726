/*
 * Recursive-descent matchers for an IF statement with its ELSEIF and ELSE branches, a VALUES
 * clause with its rows, and a function definition with its routine body. Each matcher turns a
 * token fragment into an AST node, or into null or a fail result. Every matcher allocates a cursor
 * over its input fragment and records the root index. Each sub-rule gets a child fragment created
 * at a saved position: a failed sub-rule is undone with Rollback, while Sync and Commit keep the
 * tokens it consumed. On success SyncParent passes the cursor's progress back to the caller's
 * fragment, and on failure Reset returns to the root index. Optional parts are tried after an
 * extra Save, so Restore can rewind to just before them and the node is built without that part.
 */
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using System;
    using System.Collections.Generic;

    public partial class Db2Parser : SqlParser
    { 
        /// <summary>
        /// Override the behavior in the base class, recovering with the
        /// IF statement recovery setup when the statement does not match.
        /// </summary>
        protected override SqlBaseIf IfStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            Token ifToken = null;
            SqlExpr condition = null;
            Token thenToken = null;
            IList<ISqlStatement> statements = null;
            IList<SqlElseIf> elseIfs = null;
            SqlElse elseClause = null;
            SqlElse elseBackup = elseClause;
            Token endToken = null;
            Token endIfToken = null;
            bool ended = false;
            // Stays true unless the IF ... THEN header fails. When the header matched but END IF
            // was not found, it lets the method rewind to before ELSE and look for END IF once
            // more.
            bool retryWithoutElse = true;

            if (s.MλAlloc(ref cfs))
            {
                // The root index is kept so that every failure path, including the one that leads
                // to recovery, can rewind to where the statement began.
                axbposbk = cfs.c.RootIndex;

                if (!MatchHeader())
                {
                    retryWithoutElse = false;
                }
                else
                {
                    Fragment<Token> fs;
                    // Only AddBinding creates the list, so an empty THEN body leaves statements
                    // null and the count at 0. The loop accepts zero or more statements, each
                    // parsed with SemicolonFollow.
                    int statementCount = statements == null ? 0 : statements.Count;

                    while (true)
                    {
                        cfs.c.Save();
                        fs = cfs.c.CreateFragment();
                        ISqlStatement statement = LanguageStatement(ref fs, SemicolonFollow);

                        // The first statement that fails ends the loop and its partial advance is
                        // rolled back, so the cursor rests after the last complete statement.
                        if (statement.MλIsFail()) { cfs.c.Rollback(); break; }
                        cfs.c.Sync(); cfs.c.Commit();
                        MatcherOps.AddBinding(ref statements, statement);
                        statementCount = statements == null ? 0 : statements.Count;
                    }

                    MatcherOps.SetLength(statements, statementCount);

                    // ELSEIF branches repeat the same way: zero or more, stopping at the first one
                    // ElseIf rejects.
                    int elseIfCount = elseIfs == null ? 0 : elseIfs.Count;

                    while (true)
                    {
                        cfs.c.Save();
                        fs = cfs.c.CreateFragment();
                        SqlElseIf elseIf = ElseIf(in fs);

                        if (elseIf.MλIsFail()) { cfs.c.Rollback(); break; }
                        cfs.c.Sync(); cfs.c.Commit();
                        MatcherOps.AddBinding(ref elseIfs, elseIf);
                        elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
                    }

                    MatcherOps.SetLength(elseIfs, elseIfCount);

                    // There are two saves here. The inner one is undone by Rollback if ELSE fails.
                    // The outer one is the point Restore returns to in the retry below, just
                    // before ELSE.
                    cfs.c.Save();
                    elseBackup = elseClause;
                    cfs.c.Save();
                    fs = cfs.c.CreateFragment();
                    SqlElse elseResult = Else(in fs);

                    if (elseResult.MλIsFail())
                    {
                        cfs.c.Rollback();
                    }
                    else
                    {
                        cfs.c.Sync(); cfs.c.Commit(); elseClause = elseResult;
                        // END IF is read here only after a successful ELSE. If ELSE failed, ended
                        // stays false and the retry below reads END IF instead.
                        ended = MatchEndIf();
                    }
                }
            }

            // Covers both an absent ELSE and an ELSE not followed by END IF. Example: IF c THEN
            // s1; END IF fails Else, then matches END IF here with elseClause reset to its backup,
            // null. IF c THEN s1; ELSE s2; with no END IF fails both attempts.
            if (retryWithoutElse && !ended)
            {
                cfs.c.Restore();
                elseClause = elseBackup;
                ended = MatchEndIf();

                // With END IF still missing, the saved position is discarded before falling
                // through to recovery.
                if (!ended)
                {
                    cfs.c.Rollback();
                }
            }

            if (ended)
            {
                cfs.c.SyncParent();

                return CreateIfStatement(ifToken, condition, thenToken, statements, elseIfs, elseClause, endToken, endIfToken);
            }

            // Rewinds the cursor to the start of the statement before recovery, discarding
            // whatever the failed attempt consumed.
            cfs.c.Reset(axbposbk);

            // Recovery with IfStatRecovery and SqlIfStatement.Factory may still produce a node. If
            // it fails too, the method returns null.
            SqlIfStatement af0 = TryRecover<SqlIfStatement>(s, IfStatRecovery, SqlIfStatement.Factory);

            if (af0.MλIsFail()) return null;
            return af0;

            // Matches IF, a condition Expression and THEN, storing each in the enclosing method's
            // locals. Running out of tokens returns false without reporting a failed token.
            bool MatchHeader()
            {
                if (!cfs.c.MoveNext()) return false;

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IF_, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    return false;
                }
                MλMatched(cfs.c.Value); ifToken = cfs.c.Value;

                cfs.c.Save();
                Fragment<Token> exprFragment = cfs.c.CreateFragment();
                SqlExpr expr = Expression(ref exprFragment);

                if (expr.MλIsFail()) { cfs.c.Rollback(); return false; }
                cfs.c.Sync(); cfs.c.Commit(); condition = expr;

                if (!cfs.c.MoveNext()) return false;

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    return false;
                }
                MλMatched(cfs.c.Value); thenToken = cfs.c.Value;
                return true;
            }

            // Matches the two-token terminator END followed by IF, setting endToken and
            // endIfToken. It is shared by the ELSE path and the retry path of IfStat.
            bool MatchEndIf()
            {
                if (!cfs.c.MoveNext()) return false;

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    return false;
                }
                MλMatched(cfs.c.Value); endToken = cfs.c.Value;

                if (!cfs.c.MoveNext()) return false;

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IF_, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    return false;
                }
                MλMatched(cfs.c.Value); endIfToken = cfs.c.Value;
                return true;
            }
        }

        /// <summary>
        /// Matches an ELSEIF start as ElseIfStart accepts it, a condition, THEN and zero or more
        /// statements. Unlike Else, an empty statement list still succeeds and passes statements as
        /// null. Any failure rewinds to the root index and returns null.
        /// </summary>
        protected override SqlElseIf ElseIf(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            ISqlElseIfStart start = null;
            SqlExpr condition = null;
            Token thenToken = null;
            IList<ISqlStatement> statements = null;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;

                if (MatchElseIf())
                {
                    cfs.c.SyncParent();

                    return CreateElseIf(start, condition, thenToken, statements);
                }
            }

            cfs.c.Reset(axbposbk);
            return null;

            bool MatchElseIf()
            {
                cfs.c.Save();
                Fragment<Token> fs = cfs.c.CreateFragment();
                ISqlElseIfStart startResult = ElseIfStart(ref fs);

                if (startResult.MλIsFail()) { cfs.c.Rollback(); return false; }
                cfs.c.Sync(); cfs.c.Commit(); start = startResult;

                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlExpr expr = Expression(ref fs);

                if (expr.MλIsFail()) { cfs.c.Rollback(); return false; }
                cfs.c.Sync(); cfs.c.Commit(); condition = expr;

                if (!cfs.c.MoveNext()) return false;

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    return false;
                }
                MλMatched(cfs.c.Value); thenToken = cfs.c.Value;

                // Same loop as the IF body: statements are added until LanguageStatement fails,
                // and the failed attempt is rolled back.
                int statementCount = statements == null ? 0 : statements.Count;

                while (true)
                {
                    cfs.c.Save();
                    fs = cfs.c.CreateFragment();
                    ISqlStatement statement = LanguageStatement(ref fs, SemicolonFollow);

                    if (statement.MλIsFail()) { cfs.c.Rollback(); break; }
                    cfs.c.Sync(); cfs.c.Commit();
                    MatcherOps.AddBinding(ref statements, statement);
                    statementCount = statements == null ? 0 : statements.Count;
                }

                MatcherOps.SetLength(statements, statementCount);
                return true;
            }
        }

        /// <summary>
        /// Matches VALUES followed by comma separated rows and an optional INTO clause.
        /// </summary>
        protected virtual Db2ValuesClause ValuesClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            Token valuesToken = null;
            IList<Db2ValuesRow> rows = null;
            IList<Token> separators = null;
            SqlInto into = null;
            SqlInto intoBackup = into;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;

                // No token at all means no VALUES keyword, so the cursor is reset and null
                // returned.
                if (!cfs.c.MoveNext())
                {
                    cfs.c.Reset(axbposbk);
                    return null;
                }

                if (cfs.c.Value == null || !cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType)))
                {
                    MλFailed(cfs.c.Value);
                    cfs.c.Reset(axbposbk);
                    return null;
                }
                MλMatched(cfs.c.Value); valuesToken = cfs.c.Value;

                // Seq parses ValuesRow items separated by commas into rows and separators.
                // Example: VALUES (1, 2), (3, 4) gives two rows and one comma separator. If Seq
                // fails, the whole clause is rejected.
                cfs.c.Save();
                Fragment<Token> fs = cfs.c.CreateFragment();

                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Db2ValuesRow, Db2Parser>(this, ref fs,
                    (Db2Parser p, Fragment<Token> rowFragment) => p.ValuesRow(in rowFragment),
                    Miberia.AnsiSql.Parser.Tokens._COMMA, ref rows, ref separators, false, 1, int.MaxValue)))
                {
                    cfs.c.Rollback();
                    cfs.c.Reset(axbposbk);
                    return null;
                }

                cfs.c.Sync(); cfs.c.Commit();

                // INTO is optional. The outer Save marks the position after the rows, so when Into
                // fails the Restore at the end rewinds there and the clause is built with into
                // left null.
                cfs.c.Save();
                intoBackup = into;
                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlInto intoResult = Into(ref fs);

                if (intoResult.MλIsFail())
                {
                    cfs.c.Rollback();
                }
                else
                {
                    cfs.c.Sync(); cfs.c.Commit(); into = intoResult;
                    cfs.c.SyncParent();

                    return CreateDb2ValuesClause(valuesToken, rows, separators, into);
                }
            }

            cfs.c.Restore();
            into = intoBackup;
            cfs.c.SyncParent();

            return CreateDb2ValuesClause(valuesToken, rows, separators, into);
        }

        /// <summary>
        /// Matches comma separated expressions, optionally enclosed in parentheses.
        /// </summary>
        protected virtual Db2ValuesRow ValuesRow(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            Token leftParen = null;
            IList<SqlExpr> expressions = null;
            IList<Token> separators = null;
            Token rightParen = null;
            Token rightParenBackup = rightParen;
            Token leftParenBackup = leftParen;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;
                // Marks the position before the optional '(' so the attempt without parentheses
                // can start from the same token.
                cfs.c.Save();

                // leftParenTried records that a token was read. With no token, the expressions are
                // tried directly and the retry below is skipped.
                bool leftParenTried = cfs.c.MoveNext();
                bool parsed = false;

                if (leftParenTried)
                {
                    leftParenBackup = leftParen;

                    if (cfs.c.Value != null && cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(cfs.c.Value); leftParen = cfs.c.Value;
                        parsed = ParseExpressions();
                    }
                    else
                    {
                        MλFailed(cfs.c.Value);
                    }
                }
                else
                {
                    parsed = ParseExpressions();
                }

                // Covers both a first token that is not '(' and a '(' whose expression list
                // failed. The cursor goes back before that token and the list is parsed with
                // leftParen null. Example: for 1, 2 the '(' check fails on 1, then Restore and
                // ParseExpressions match 1 and 2.
                if (!parsed && leftParenTried)
                {
                    cfs.c.Restore();
                    leftParen = leftParenBackup;
                    parsed = ParseExpressions();
                }

                if (!parsed)
                {
                    cfs.c.Rollback();
                    cfs.c.Reset(axbposbk);
                    return null;
                }

                // Marks the position after the expressions so that a token read while looking for
                // ')' can be handed back.
                cfs.c.Save();

                if (cfs.c.MoveNext())
                {
                    rightParenBackup = rightParen;

                    // ')' is required only when '(' was matched. Otherwise the token read here
                    // belongs to the caller, and Restore returns it.
                    if (leftParen != null)
                    {
                        if (cfs.c.Value != null && cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(cfs.c.Value); rightParen = cfs.c.Value;
                            cfs.c.SyncParent();

                            return CreateDb2ValuesRow(leftParen, expressions, separators, rightParen);
                        }

                        MλFailed(cfs.c.Value);
                    }

                    cfs.c.Restore();
                    rightParen = rightParenBackup;
                }

                // An opening '(' without its closing ')' rejects the row: both Save marks are
                // dropped and the cursor is reset. Example: (1, 2 followed by a comma or by the
                // end of input returns null.
                if (leftParen != null && rightParen == null)
                {
                    cfs.c.Rollback();
                    cfs.c.Rollback();
                    cfs.c.Reset(axbposbk);
                    return null;
                }
            }
            else
            {
                cfs.c.Restore();
                rightParen = rightParenBackup;
            }

            // A row without an opening parenthesis is produced with rightParen left null.
            cfs.c.SyncParent();

            return CreateDb2ValuesRow(leftParen, expressions, separators, rightParen);

            // Parses comma-separated Expression items into expressions and separators. Both the
            // parenthesised and the bare attempt use it, and a failure rolls back only its own
            // Save.
            bool ParseExpressions()
            {
                cfs.c.Save();
                Fragment<Token> exprFragment = cfs.c.CreateFragment();

                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExpr, Db2Parser>(this, ref exprFragment,
                    (Db2Parser p, Fragment<Token> itemFragment) => p.Expression(ref itemFragment),
                    Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref separators, false, 1, int.MaxValue)))
                {
                    cfs.c.Rollback();
                    return false;
                }

                cfs.c.Sync(); cfs.c.Commit();
                return true;
            }
        }

        /// <summary>
        /// Matches ELSE followed by statements and requires at least one of them. ELSE with no
        /// parsable statement, a non-ELSE token, or no token at all resets to the root index and
        /// returns null, which IfStat treats as no ELSE.
        /// </summary>
        protected override SqlElse Else(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            Token elseToken = null;
            IList<ISqlStatement> statements = null;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;

                if (cfs.c.MoveNext())
                {
                    if (cfs.c.Value != null && cfs.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELSE, this, default(RObjectType)))
                    {
                        MλMatched(cfs.c.Value); elseToken = cfs.c.Value;

                        bool anyStatement = false;
                        int statementCount = statements == null ? 0 : statements.Count;

                        while (true)
                        {
                            cfs.c.Save();
                            Fragment<Token> fs = cfs.c.CreateFragment();
                            ISqlStatement statement = LanguageStatement(ref fs, SemicolonFollow);

                            if (statement.MλIsFail()) { cfs.c.Rollback(); break; }
                            cfs.c.Sync(); cfs.c.Commit();
                            MatcherOps.AddBinding(ref statements, statement);
                            anyStatement = true;
                            statementCount = statements == null ? 0 : statements.Count;
                        }

                        if (anyStatement)
                        {
                            MatcherOps.SetLength(statements, statementCount);
                            cfs.c.SyncParent();

                            return CreateElse(elseToken, statements);
                        }
                    }
                    else
                    {
                        MλFailed(cfs.c.Value);
                    }
                }
            }

            cfs.c.Reset(axbposbk);
            return null;
        }

        /// <summary>
        /// Override the behavior in the base class with an optional dispatch clause
        /// and an optional routine body.
        /// </summary>
        protected override SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;
            SqlFunctionDefinitionStart functionStart = null;
            SqlName name = null;
            SqlParameterList parameters = null;
            SqlReturnsClause returns = null;
            IList<ISqlRoutineCharacteristic> characteristics = null;
            SqlDispatchClause dispatch = null;
            SqlDispatchClause dispatchBackup = dispatch;
            SqlRoutineBody body = null;
            SqlRoutineBody bodyBackup = body;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;

                // The function start, Name, ParameterList and ReturnsClause are required in that
                // order. The first one that fails rolls back its fragment, resets to the root
                // index and returns null.
                cfs.c.Save();
                Fragment<Token> fs = cfs.c.CreateFragment();
                SqlFunctionDefinitionStart startResult = FunctionDefinitionStart(ref fs);

                if (startResult.MλIsFail()) { cfs.c.Rollback(); cfs.c.Reset(axbposbk); return null; }
                cfs.c.Sync(); cfs.c.Commit(); functionStart = startResult;

                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlName nameResult = Name(ref fs);

                if (nameResult.MλIsFail()) { cfs.c.Rollback(); cfs.c.Reset(axbposbk); return null; }
                cfs.c.Sync(); cfs.c.Commit(); name = nameResult;

                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlParameterList parametersResult = ParameterList(ref fs);

                if (parametersResult.MλIsFail()) { cfs.c.Rollback(); cfs.c.Reset(axbposbk); return null; }
                cfs.c.Sync(); cfs.c.Commit(); parameters = parametersResult;

                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlReturnsClause returnsResult = ReturnsClause(ref fs);

                if (returnsResult.MλIsFail()) { cfs.c.Rollback(); cfs.c.Reset(axbposbk); return null; }
                cfs.c.Sync(); cfs.c.Commit(); returns = returnsResult;

                // Zero or more routine characteristics are collected until RoutineCharacteristics
                // fails. characteristics stays null when none match.
                int characteristicCount = characteristics == null ? 0 : characteristics.Count;

                while (true)
                {
                    cfs.c.Save();
                    fs = cfs.c.CreateFragment();
                    ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(ref fs);

                    if (characteristic.MλIsFail()) { cfs.c.Rollback(); break; }
                    cfs.c.Sync(); cfs.c.Commit();
                    MatcherOps.AddBinding(ref characteristics, characteristic);
                    characteristicCount = characteristics == null ? 0 : characteristics.Count;
                }

                MatcherOps.SetLength(characteristics, characteristicCount);

                // The dispatch clause is optional. On failure the inner Save is rolled back and
                // the outer one restored, so parsing continues at the same position with dispatch
                // still null.
                cfs.c.Save();
                dispatchBackup = dispatch;
                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlDispatchClause dispatchResult = DispatchClauseRoutine(ref fs);

                if (dispatchResult.MλIsFail())
                {
                    cfs.c.Rollback();
                    cfs.c.Restore();
                    dispatch = dispatchBackup;
                }
                else
                {
                    cfs.c.Sync(); cfs.c.Commit(); dispatch = dispatchResult;
                }

                // The body is optional too. When RoutineBody fails, control falls to the Restore
                // below, which rewinds to before the body attempt and builds the definition with
                // body null, so a definition without a body still yields a node.
                cfs.c.Save();
                bodyBackup = body;
                cfs.c.Save();
                fs = cfs.c.CreateFragment();
                SqlRoutineBody bodyResult = RoutineBody(in fs);

                if (bodyResult.MλIsFail())
                {
                    cfs.c.Rollback();
                }
                else
                {
                    cfs.c.Sync(); cfs.c.Commit(); body = bodyResult;
                    cfs.c.SyncParent();

                    return CreateCreateFunctionDefinition(functionStart, name, parameters, returns, characteristics, dispatch,
                        body);
                }
            }

            cfs.c.Restore();
            body = bodyBackup;
            cfs.c.SyncParent();

            return CreateCreateFunctionDefinition(functionStart, name, parameters, returns, characteristics, dispatch,
                body);
        }

        /// <summary>
        /// Tries the routine body statement first and falls back to the base class behavior.
        /// </summary>
        protected override SqlRoutineBody RoutineBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> cfs = default;
            int axbposbk = 0;

            if (s.MλAlloc(ref cfs))
            {
                axbposbk = cfs.c.RootIndex;

                // RoutineBodyStat is tried first, and its statement is wrapped by
                // CreateProcedureBody.
                cfs.c.Save();
                Fragment<Token> fs = cfs.c.CreateFragment();
                ISqlStatement statement = RoutineBodyStat(in fs);

                if (statement.MλIsFail())
                {
                    cfs.c.Rollback();
                }
                else
                {
                    cfs.c.Sync(); cfs.c.Commit();
                    cfs.c.SyncParent();

                    return CreateProcedureBody(statement);
                }
            }

            // On failure the cursor goes back to the root index, and the original fragment s is
            // handed to base.RoutineBody, whose result is returned as is.
            cfs.c.Reset(axbposbk);

            return base.RoutineBody(s);
        }
    }
}
