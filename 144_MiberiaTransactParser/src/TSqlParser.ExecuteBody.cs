/*
 * Parses what follows EXECUTE by trying five shapes in a fixed order and returning the first one
 * that matches. The shapes are OPENDATASOURCE with an optional "@status =" prefix, a module call
 * with an optional "name =" prefix and a WITH clause, AS with a context specification, a
 * parenthesized argument list followed by AT and a server, and a parenthesized argument list with
 * optional AS and a keyword option. Each shape calls MλAlloc on cursor c with the input fragment
 * and records RootIndex, so a failure can reset to the start. A matched shape calls SyncParent and
 * passes its captured pieces to a Create factory; if none matches, a recovery pass runs, then null
 * is returned.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using TSqlAST = Miberia.Transact.Sql.Ast;
using SqlAST = Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Tokens = Miberia.Transact.Parser.Tokens;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Returns the node built for the first alternative that matches s. If none matches, it
        /// returns the TryRecover result when that is not a failure value, and otherwise null.
        /// </summary>
        protected override SqlExecuteBody ExecuteBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            // One cursor is shared by all alternatives, and each alternative calls MλAlloc on it
            // with s before reading any token.
            var c = default(CursorForFragment<Token>);
            // Start index of the current attempt. It is taken from RootIndex after MλAlloc
            // succeeds and is passed to Reset when an attempt is abandoned.
            var rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment;

            // [@status =] OPENDATASOURCE ( literal , literal ) . name args
            SqlName returnStatus = null;
            // When the OPENDATASOURCE form matches on the retry pass without a prefix,
            // returnStatus and equals are null in the built node.
            Token equals = null;
            Token openDatasource = null;
            Token lpar = null;
            SqlLiteralExpr username = null;
            Token comma = null;
            SqlLiteralExpr password = null;
            Token rPar = null;
            Token dot = null;
            SqlName databaseOrSchemaOrSpName = null;
            IList<TSqlAST.TSqlExecuteArg> openDataSourceArgs = null;
            // openDataSourceMatched ends the retry loop on success. tryOpenDataSource gates the
            // token sequence and is set only after the prefix and '=' are read, or on the retry.
            // openDataSourceRetried caps the loop at two passes.
            var openDataSourceMatched = false;
            var tryOpenDataSource = false;
            var openDataSourceRetried = false;
            // When MλAlloc returns false, the prefix block is skipped entirely.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Two checkpoints are pushed. The inner one brackets the AtName attempt and is
                // closed by Rollback or Commit. The outer one stays open so the retry at the
                // loop's end can Restore to the point before the prefix.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                // A failure of AtName only means the "@status" prefix is absent; it does not make
                // this form fail.
                var status = AtName(in fragment);
                if (FailOps.MλIsFail(status))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    returnStatus = status;
                    // The prefix counts only when '=' follows it. If the next token is something
                    // else, tryOpenDataSource stays false and the first pass of the loop below
                    // skips straight to the retry.
                    if (c.c.MoveNext())
                    {
                        var token = c.c.Value;
                        // A null token is treated as a mismatch, so MλMatch is never called on it;
                        // MλFailed still receives the current value.
                        if (token is null || !token.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            equals = c.c.Value;
                            tryOpenDataSource = true;
                        }
                    }
                }
            }
            // Runs at most twice. For "@rc = OPENDATASOURCE('p','q').db.sp", the first pass
            // matches with the prefix. For "OPENDATASOURCE('p','q').db.sp", AtName fails, the
            // first pass does nothing, and the second pass restores and matches without a prefix.
            // For "@rc = dbo.sp", both passes fail and control falls through to the module form.
            while (true)
            {
                if (tryOpenDataSource)
                {
                    // The do/while(false) lets every failed step break out to the retry check with
                    // openDataSourceMatched still false.
                    do
                    {
                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        var token = c.c.Value;
                        if (token is null || !token.MλMatch(Tokens._OPENDATASOURCE, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        openDatasource = c.c.Value;

                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        token = c.c.Value;
                        if (token is null || !token.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        lpar = c.c.Value;

                        // Every sub-rule below uses the same bracket: Save before the call,
                        // Rollback on a failure value, and Sync followed by Commit on success.
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var first = LiteralExpression(ref fragment);
                        if (FailOps.MλIsFail(first))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        // LiteralExpression may return a node that is not a SqlLiteralExpr, and
                        // the form is then abandoned at this step. The same check is applied to
                        // the second literal.
                        username = first as SqlLiteralExpr;
                        if (username is null)
                        {
                            break;
                        }

                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        token = c.c.Value;
                        if (token is null || !token.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        comma = c.c.Value;

                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var second = LiteralExpression(ref fragment);
                        if (FailOps.MλIsFail(second))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        password = second as SqlLiteralExpr;
                        if (password is null)
                        {
                            break;
                        }

                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        token = c.c.Value;
                        if (token is null || !token.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        rPar = c.c.Value;

                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        token = c.c.Value;
                        // After ')' a '.' and a Name must follow; the name is kept in
                        // databaseOrSchemaOrSpName.
                        if (token is null || !token.MλMatch(SqlTokens._DOT, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        dot = c.c.Value;

                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var name = Name(ref fragment);
                        if (FailOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        databaseOrSchemaOrSpName = name;

                        // count tracks the list size after each added argument and is handed to
                        // SetLength when the loop stops. Zero arguments are accepted, which leaves
                        // openDataSourceArgs null.
                        var count = openDataSourceArgs == null ? 0 : openDataSourceArgs.Count;
                        // Consumes ExecuteArg items until one fails. The failing attempt is rolled
                        // back, so only arguments that parsed are bound.
                        while (true)
                        {
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var arg = ExecuteArg(in fragment);
                            if (FailOps.MλIsFail(arg))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            // The list starts null and is passed by ref. count is re-read with a
                            // null check after each add.
                            MatcherOps.AddBinding(ref openDataSourceArgs, arg);
                            count = openDataSourceArgs == null ? 0 : openDataSourceArgs.Count;
                        }
                        MatcherOps.SetLength(openDataSourceArgs, count);
                        // This is set only after the name has matched; the argument list cannot
                        // make the form fail.
                        openDataSourceMatched = true;
                    } while (false);
                }
                if (openDataSourceMatched || openDataSourceRetried)
                {
                    break;
                }
                // Retry without the return status prefix
                openDataSourceRetried = true;
                // Restore goes back to the outer checkpoint from before the prefix. Clearing
                // returnStatus and equals keeps a prefix read on the first pass out of the node
                // built on the second.
                c.c.Restore();
                equals = null;
                returnStatus = null;
                tryOpenDataSource = true;
            }
            if (openDataSourceMatched)
            {
                // Each alternative calls SyncParent only on its success path, just before its
                // factory call.
                c.c.SyncParent();
                return CreateExecuteOpenDataSourceBody(returnStatus, equals, openDatasource, lpar, username, comma, password, rPar, dot, databaseOrSchemaOrSpName, openDataSourceArgs);
            }
            // The form failed on both passes, so the open checkpoint is rolled back and the cursor
            // reset to the start before the module form is tried.
            c.c.Rollback();
            c.c.Reset(rootIndex);

            // [@variable =] module args [WITH ...]
            SqlName variableOrName = null;
            Token executeEquals = null;
            TSqlAST.TSqlModuleName executeFirstArg = null;
            IList<TSqlAST.TSqlExecuteArg> procedureArgs = null;
            TSqlAST.TSqlWithExecuteClause withExecute = null;
            // Becomes true once ModuleName parses; the arguments and WITH clause that follow are
            // optional.
            var executeMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                // AtNameOrName accepts either "@var" or a plain name as the assignment target. As
                // in the first form, it counts as a prefix only when '=' follows.
                var target = AtNameOrName(in fragment);
                var tryExecute = false;
                if (FailOps.MλIsFail(target))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    variableOrName = target;
                    if (c.c.MoveNext())
                    {
                        var token = c.c.Value;
                        if (token is null || !token.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            executeEquals = c.c.Value;
                            tryExecute = true;
                        }
                    }
                }
                var executeRetried = false;
                // Uses the same two-pass scheme as the OPENDATASOURCE form. For "@r = dbo.sp 1",
                // the first pass matches with the prefix. For "dbo.sp 1", the name is read but no
                // '=' follows, so only the second pass runs ModuleName from the restored position.
                while (true)
                {
                    if (tryExecute)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var moduleName = ModuleName(in fragment);
                        if (FailOps.MλIsFail(moduleName))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            executeFirstArg = moduleName;
                            var count = procedureArgs == null ? 0 : procedureArgs.Count;
                            // Reads zero or more ProcedureArg items. The first failed attempt is
                            // rolled back and ends the list.
                            while (true)
                            {
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                var arg = ProcedureArg(in fragment);
                                if (FailOps.MλIsFail(arg))
                                {
                                    c.c.Rollback();
                                    break;
                                }
                                c.c.Sync();
                                c.c.Commit();
                                MatcherOps.AddBinding(ref procedureArgs, arg);
                                count = procedureArgs == null ? 0 : procedureArgs.Count;
                            }
                            MatcherOps.SetLength(procedureArgs, count);

                            // Optional WITH clause
                            c.c.Save();
                            var savedWithExecute = withExecute;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var clause = WithExecuteClause(in fragment);
                            if (FailOps.MλIsFail(clause))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                withExecute = savedWithExecute;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                withExecute = clause;
                            }
                            executeMatched = true;
                        }
                    }
                    if (executeMatched || executeRetried)
                    {
                        break;
                    }
                    // Retry without the variable prefix
                    executeRetried = true;
                    c.c.Restore();
                    executeEquals = null;
                    variableOrName = null;
                    tryExecute = true;
                }
                // A module form that failed on both passes is rolled back and reset to rootIndex
                // before the AS form is tried.
                if (!executeMatched)
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                }
            }
            else
            {
                c.c.Restore();
                executeMatched = false;
            }
            if (executeMatched)
            {
                c.c.SyncParent();
                // variableOrName and executeEquals are null when the match came from the second
                // pass.
                return CreateExecuteBody(variableOrName, executeEquals, executeFirstArg, procedureArgs, withExecute);
            }

            // AS context specification
            Token executeAs = null;
            // ExecuteAsBody yields a Choice of a context specification or an expression. The form
            // counts only when one side holds a value, as checked when executeAsMatched is set.
            var executeAsBody = default(Choice<TSqlAST.TSqlContextSpecification, SqlAST.SqlExpr>);
            var executeAsMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // This form requires AS as its first token; it has no prefix and no retry.
                if (c.c.MoveNext())
                {
                    var token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._AS, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        executeAs = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var body = ExecuteAsBody(in fragment);
                        if (FailOps.MλIsFail(body))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            executeAsBody = body;
                            executeAsMatched = executeAsBody.HasValue1 || executeAsBody.HasValue2;
                        }
                    }
                }
            }
            if (executeAsMatched)
            {
                c.c.SyncParent();
                return CreateExecuteAsBody(executeAs, executeAsBody);
            }
            // Resets to this attempt's start before the AT form is tried.
            c.c.Reset(rootIndex);

            // ( args ) AT server
            Token lparWithAt = null;
            IList<TSqlAST.TSqlExecuteArg> argsWithAt = null;
            Token rParWithAt = null;
            Token at = null;
            SqlName serverName = null;
            var withAtMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // All steps of "( args ) AT server" sit in one do/while(false), so any failed step
                // breaks out with withAtMatched false.
                do
                {
                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    var token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    lparWithAt = c.c.Value;

                    // hasArg requires at least one ExecuteArg inside the parentheses, so an empty
                    // "()" fails this form.
                    var hasArg = false;
                    var count = argsWithAt == null ? 0 : argsWithAt.Count;
                    while (true)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var arg = ExecuteArg(in fragment);
                        if (FailOps.MλIsFail(arg))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref argsWithAt, arg);
                        hasArg = true;
                        count = argsWithAt == null ? 0 : argsWithAt.Count;
                    }
                    if (!hasArg)
                    {
                        break;
                    }
                    MatcherOps.SetLength(argsWithAt, count);

                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    rParWithAt = c.c.Value;

                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._AT, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    at = c.c.Value;

                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The server may be written as "@name" or as a plain name, because the same
                    // AtNameOrName rule is used here.
                    var server = AtNameOrName(in fragment);
                    if (FailOps.MλIsFail(server))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    serverName = server;
                    withAtMatched = true;
                } while (false);
            }
            if (withAtMatched)
            {
                c.c.SyncParent();
                return CreateExecuteWithAt(lparWithAt, argsWithAt, rParWithAt, at, serverName);
            }
            // Tried after the AT form, so input of the shape "(args) AT server" is taken by that
            // longer form before this one can match.
            c.c.Reset(rootIndex);

            // ( args ) [AS] [result set options]
            Token lparString = null;
            IList<TSqlAST.TSqlExecuteArg> stringArgs = null;
            Token rParString = null;
            Token asToken = null;
            TSqlAST.TSqlKeywordEqualsExpr withResultSets = null;
            var stringMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                do
                {
                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    var token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    lparString = c.c.Value;

                    // As in the AT form, at least one argument is required before ')'.
                    var hasArg = false;
                    var count = stringArgs == null ? 0 : stringArgs.Count;
                    while (true)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var arg = ExecuteArg(in fragment);
                        if (FailOps.MλIsFail(arg))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref stringArgs, arg);
                        hasArg = true;
                        count = stringArgs == null ? 0 : stringArgs.Count;
                    }
                    if (!hasArg)
                    {
                        break;
                    }
                    MatcherOps.SetLength(stringArgs, count);

                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    token = c.c.Value;
                    if (token is null || !token.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    rParString = c.c.Value;

                    // Optional AS
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        var savedAs = asToken;
                        token = c.c.Value;
                        if (token is null || !token.MλMatch(SqlTokens._AS, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                            c.c.Restore();
                            asToken = savedAs;
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            asToken = c.c.Value;
                        }
                    }

                    // Optional result set options
                    c.c.Save();
                    // For the optional keyword option, the outer Save and savedWithResultSets let
                    // a failed KeywordEqualsExpr be undone without failing the form.
                    var savedWithResultSets = withResultSets;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var keywordEquals = KeywordEqualsExpr(in fragment);
                    if (FailOps.MλIsFail(keywordEquals))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        withResultSets = savedWithResultSets;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        withResultSets = keywordEquals;
                    }
                    // Reached once ')' has been read; neither AS nor the keyword option can make
                    // this form fail.
                    stringMatched = true;
                } while (false);
                if (!stringMatched)
                {
                    c.c.Reset(rootIndex);
                }
            }
            else
            {
                c.c.Restore();
                stringMatched = true;
            }
            if (stringMatched)
            {
                c.c.SyncParent();
                // asToken and withResultSets stay null when their optional parts were absent.
                return CreateExecuteStringBody(lparString, stringArgs, rParString, asToken, withResultSets);
            }

            // All five forms failed. TryRecover receives the original fragment s, the
            // ExecuteAsBodyRecovery routine and the TSqlExecuteAsBody factory, and its result is
            // used only when it is not a failure value.
            var recovered = TryRecover<TSqlAST.TSqlExecuteAsBody>(in s, ExecuteAsBodyRecovery, TSqlAST.TSqlExecuteAsBody.Factory);
            if (!FailOps.MλIsFail(recovered))
            {
                return recovered;
            }
            // null tells the caller that no EXECUTE body could be parsed or recovered.
            return null;
        }
    }
}
