/*
 * Parses Oracle PL/SQL constructs by recursive descent over a token cursor: SET STATEMENT_ID
 * assignments, several shapes of procedure call, PL/SQL blocks with an optional declare section,
 * PIPE ROW and RAISE. Each rule allocates a cursor from its input fragment, records RootIndex, and
 * consumes keywords with MoveNext plus MλMatch, reporting each token through MλMatched or
 * MλFailed. Sub-rules are tried on a child fragment between Save and either Rollback, on failure,
 * or Sync and Commit, on success. A match ends with SyncParent and a Create* factory call, and a
 * failure resets to RootIndex and returns null. ProcedureCall loops over NestedCall, which in turn
 * parses its target with NestedProcedureCall.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

#pragma warning disable 0114

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches SET, STATEMENT_ID, '=' and then a literal, so the input must have exactly this
        /// shape, such as SET STATEMENT_ID = 'x'. Any mismatch drops to the reset at the end and
        /// returns null.
        /// </summary>
        protected virtual OraSetStatementId SetStatementId(in Fragment<Token> s)
        {
            // The cursor is a default struct and is only filled in by MλAlloc. The final Reset
            // also runs when allocation fails, with rootIndex still 0.
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var setToken = c.c.Value;
                    // Each keyword check has the same shape: a null token or a kind mismatch is
                    // reported through MλFailed, and a hit is reported through MλMatched before
                    // the next token is read.
                    if (setToken == null || !setToken.MλMatch<RObjectType>(SqlTokens._SET, this, default(RObjectType)))
                    {
                        this.MλFailed(setToken);
                    }
                    else
                    {
                        this.MλMatched(setToken);
                        if (c.c.MoveNext())
                        {
                            var statementIdToken = c.c.Value;
                            if (statementIdToken == null || !statementIdToken.MλMatch<RObjectType>(Tokens._STATEMENT_ID, this, default(RObjectType)))
                            {
                                this.MλFailed(statementIdToken);
                            }
                            else
                            {
                                this.MλMatched(statementIdToken);
                                if (c.c.MoveNext())
                                {
                                    var eqToken = c.c.Value;
                                    if (eqToken == null || !eqToken.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType)))
                                    {
                                        this.MλFailed(eqToken);
                                    }
                                    else
                                    {
                                        this.MλMatched(eqToken);
                                        // The literal is parsed on a child fragment of the current
                                        // cursor, so a failed attempt can be rolled back to just
                                        // after '=' without losing the tokens already matched.
                                        c.c.Save();
                                        var fragment = c.c.CreateFragment();
                                        var literal = LiteralExpression(in fragment);
                                        if (FailOps.MλIsFail<SqlExpr>(literal))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            c.c.SyncParent();
                                            // The cast relies on LiteralExpression returning a
                                            // SqlLiteralExpr whenever it does not fail. The '='
                                            // token is wrapped by CreateAssignOperatorAST rather
                                            // than passed through as a raw token.
                                            return CreateOraSetStatementId(setToken, statementIdToken, CreateAssignOperatorAST(eqToken), (SqlLiteralExpr)literal);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a procedure reference that begins with a database link, optionally followed by an
        /// argument list. If the link is missing, the rule fails; if only the arguments are
        /// missing, it still succeeds with null arguments.
        /// </summary>
        protected virtual OraPlProcedureCall ProcedureDataBaseRef(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            OraAtDbLinkName dbLink = null;
            SqlArgumentList arguments = null;
            var argumentsMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var link = AtDbLinkName(in fragment);
                if (FailOps.MλIsFail<OraAtDbLinkName>(link))
                {
                    c.c.Rollback();
                    // Returning here skips the shared tail below, so a missing link never reaches
                    // CreateProcedureCall.
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                dbLink = link;
                // Two saves are taken: the inner one frames the ArgumentList attempt and is undone
                // by Rollback on failure, while the outer one remains as the point Restore goes
                // back to when no arguments matched.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                var argumentList = ArgumentList(in fragment);
                if (FailOps.MλIsFail<SqlArgumentList>(argumentList))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    arguments = argumentList;
                    argumentsMatched = true;
                }
            }
            // When the argument list is absent, Restore rewinds to the position right after the
            // link, so any tokens the failed attempt consumed are given back to the caller.
            if (!argumentsMatched)
            {
                c.c.Restore();
                arguments = null;
            }
            c.c.SyncParent();
            // The database-link node is passed in the slot that the other callers fill with a
            // procedure name, and no nested calls are attached.
            return CreateProcedureCall(dbLink, arguments, default(IList<OraPlNestedCall>));
        }

        /// <summary>
        /// Accepts a bare procedure name that must be followed by a semicolon, for example proc;,
        /// and builds a call with no arguments and no nested calls.
        /// </summary>
        protected virtual OraPlProcedureCall ProcedureCallWithoutParentheses(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // NotParseInvalidProcedureCalls is passed through to Name unchanged; this rule and
                // the other two name-based call rules give it the same value.
                var name = Name(in fragment, NotParseInvalidProcedureCalls);
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    Token next = null;
                    // The semicolon is checked through GetRelativeItem at offset 1 rather than
                    // MoveNext. If no token exists at that offset, the rule falls through to the
                    // reset and fails.
                    if (RuntimeOps.GetRelativeItem<Token>(ref c.c, 1, ref next))
                    {
                        if (next == null || !next.MλMatch<RObjectType>(SqlTokens._SCOLON, this, default(RObjectType)))
                        {
                            this.MλFailed(next);
                        }
                        else
                        {
                            this.MλMatched(next);
                            c.c.SyncParent();
                            // The semicolon only confirms the shape and is not stored in the
                            // resulting node.
                            return CreateProcedureCall(name, default(SqlArgumentList), default(IList<OraPlNestedCall>));
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires a name and an argument list, then takes any number of dotted nested calls. For
        /// a(1).b.c(2), Name gives a and ArgumentList gives (1). NestedCall then matches .b and
        /// .c(2) and stops at the first token that is not a dot.
        /// </summary>
        protected virtual OraPlProcedureCall ProcedureCall(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            // The list stays null until the first nested call is bound, so a call with no chain
            // passes null to CreateProcedureCall.
            IList<OraPlNestedCall> nestedCalls = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var name = Name(in fragment, NotParseInvalidProcedureCalls);
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Unlike NestedProcedureCall, a missing argument list makes this whole rule
                    // fail, so a bare name never succeeds here.
                    var arguments = ArgumentList(in fragment);
                    if (FailOps.MλIsFail<SqlArgumentList>(arguments))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // count tracks how many nested calls have been bound. It is 0 on entry
                        // because nestedCalls starts as null.
                        var count = nestedCalls == null ? 0 : nestedCalls.Count;
                        while (true)
                        {
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var nestedCall = NestedCall(in fragment);
                            if (FailOps.MλIsFail<OraPlNestedCall>(nestedCall))
                            {
                                // A failed NestedCall attempt is rolled back so that the tokens it
                                // consumed are returned, and the loop ends. The loop always ends
                                // this way, so the chain stops at the first non-matching position.
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            RuntimeOps.AddBinding<OraPlNestedCall, OraPlNestedCall>(ref nestedCalls, nestedCall);
                            count = nestedCalls == null ? 0 : nestedCalls.Count;
                        }
                        // Sets the list length to the count recorded after the last successful
                        // NestedCall, so the list ends at the last call bound.
                        RuntimeOps.SetLength<OraPlNestedCall>(nestedCalls, count);
                        c.c.SyncParent();
                        return CreateProcedureCall(name, arguments, nestedCalls);
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses the part after a dot in a chained call: a name with an optional argument list. It
        /// mirrors ProcedureDataBaseRef but starts with Name instead of a database link.
        /// </summary>
        protected virtual OraPlProcedureCall NestedProcedureCall(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            SqlName procedureName = null;
            SqlArgumentList arguments = null;
            var argumentsMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var name = Name(in fragment, NotParseInvalidProcedureCalls);
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    // Without a name the rule fails at once, so NestedCall rolls back and ends the
                    // caller's chain.
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                procedureName = name;
                c.c.Save();
                // As in ProcedureDataBaseRef, the outer save is what Restore uses to rewind to
                // just after the name when the argument list is absent.
                c.c.Save();
                fragment = c.c.CreateFragment();
                var argumentList = ArgumentList(in fragment);
                if (FailOps.MλIsFail<SqlArgumentList>(argumentList))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    arguments = argumentList;
                    argumentsMatched = true;
                }
            }
            // An absent argument list is not an error here: b in a(1).b is accepted with null
            // arguments.
            if (!argumentsMatched)
            {
                c.c.Restore();
                arguments = null;
            }
            c.c.SyncParent();
            return CreateProcedureCall(procedureName, arguments, default(IList<OraPlNestedCall>));
        }

        /// <summary>
        /// Matches a single '.' followed by a NestedProcedureCall and wraps the dot token together
        /// with the call. Without a dot the rule fails, and this is what ends the loop in
        /// ProcedureCall.
        /// </summary>
        protected virtual OraPlNestedCall NestedCall(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var dotToken = c.c.Value;
                    if (dotToken == null || !dotToken.MλMatch<RObjectType>(SqlTokens._DOT, this, default(RObjectType)))
                    {
                        this.MλFailed(dotToken);
                    }
                    else
                    {
                        this.MλMatched(dotToken);
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var procedureCall = NestedProcedureCall(in fragment);
                        if (FailOps.MλIsFail<OraPlProcedureCall>(procedureCall))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            // The dot token is kept in the node together with the inner call.
                            return CreateNestedProcedureCall(dotToken, procedureCall);
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses an optional declare section followed by a PL/SQL body. When the body does not
        /// parse after a declare section, a second attempt parses the body alone from the starting
        /// position.
        /// </summary>
        protected virtual OraPlSqlBlock PlSqlBlock(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            SqlDeclareStatement declare = null;
            var declareMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                // The outer save marks the block's start for Restore, and the inner one frames the
                // DeclareStatement attempt.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var declareStatement = DeclareStatement(in fragment);
                if (FailOps.MλIsFail<SqlDeclareStatement>(declareStatement))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A successful but null DeclareStatement result counts as no declare section,
                    // which leads to the Restore path below.
                    if (declareStatement != null)
                    {
                        declare = declareStatement;
                        declareMatched = true;
                    }
                }
            }
            // withoutDeclare records whether the body is already being tried from the start. It
            // bounds the loop to at most two PlBody attempts.
            var withoutDeclare = false;
            if (!declareMatched)
            {
                withoutDeclare = true;
                c.c.Restore();
                declare = null;
            }
            // First pass: if a declare section matched, the body is tried after it. Second pass:
            // the cursor is restored to the start and the body is tried alone.
            while (true)
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var body = PlBody(in fragment);
                if (!FailOps.MλIsFail<OraPlBody>(body))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // declare is null here whenever the body matched without a declare section.
                    return CreatePlSqlBlock(declare, body);
                }
                c.c.Rollback();
                if (withoutDeclare)
                {
                    // This second Rollback pops the remaining saved state before the reset, so the
                    // failed block leaves nothing on the cursor.
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                // Reached only when the first body attempt followed a declare section. The declare
                // section is dropped and the loop tries once more from the block start.
                withoutDeclare = true;
                c.c.Restore();
                declare = null;
            }
        }

        /// <summary>
        /// Matches PIPE ROW ( expression ) and passes all four tokens and the expression to the
        /// factory. A failure at any step, including the closing parenthesis, resets the cursor and
        /// returns null.
        /// </summary>
        protected virtual OraPlPipeRowStatement PipeRowStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var pipeToken = c.c.Value;
                    if (pipeToken == null || !pipeToken.MλMatch<RObjectType>(Tokens._PIPE, this, default(RObjectType)))
                    {
                        this.MλFailed(pipeToken);
                    }
                    else
                    {
                        this.MλMatched(pipeToken);
                        if (c.c.MoveNext())
                        {
                            var rowToken = c.c.Value;
                            if (rowToken == null || !rowToken.MλMatch<RObjectType>(SqlTokens._ROW, this, default(RObjectType)))
                            {
                                this.MλFailed(rowToken);
                            }
                            else
                            {
                                this.MλMatched(rowToken);
                                if (c.c.MoveNext())
                                {
                                    var leftParenthesis = c.c.Value;
                                    if (leftParenthesis == null || !leftParenthesis.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(leftParenthesis);
                                    }
                                    else
                                    {
                                        this.MλMatched(leftParenthesis);
                                        c.c.Save();
                                        var fragment = c.c.CreateFragment();
                                        // Expression runs on a child fragment, so on failure only
                                        // its own tokens are rolled back and the rule then fails
                                        // as a whole.
                                        var expression = Expression(in fragment);
                                        if (FailOps.MλIsFail<SqlExpr>(expression))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            if (c.c.MoveNext())
                                            {
                                                var rightParenthesis = c.c.Value;
                                                if (rightParenthesis == null || !rightParenthesis.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)))
                                                {
                                                    this.MλFailed(rightParenthesis);
                                                }
                                                else
                                                {
                                                    this.MλMatched(rightParenthesis);
                                                    c.c.SyncParent();
                                                    return CreatePipeRowStatement(pipeToken, rowToken, leftParenthesis, expression, rightParenthesis);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses RAISE followed by an optional referenced name. The name is kept as an option only
        /// if it implements ISqlRaiseOption.
        /// </summary>
        protected virtual SqlRaise RaiseStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            Token raiseToken = null;
            IList<ISqlRaiseOption> options = null;
            var optionCount = 0;
            var optionMatched = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // With no token left or no RAISE keyword, the rule resets and returns null before
                // any option handling.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                var value = c.c.Value;
                if (value == null || !value.MλMatch<RObjectType>(SqlTokens._RAISE, this, default(RObjectType)))
                {
                    this.MλFailed(value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(value);
                raiseToken = value;
                c.c.Save();
                // optionCount remembers the option list length before the attempt, so SetLength
                // can cut it back if no option is added. Here it is always 0, since options starts
                // as null.
                optionCount = options == null ? 0 : options.Count;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var name = ReferencedName(in fragment);
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A name that parses but is not an ISqlRaiseOption is committed yet not added.
                    // optionMatched stays false, so Restore below rewinds the cursor past it.
                    if (name is ISqlRaiseOption option)
                    {
                        RuntimeOps.AddBinding<ISqlRaiseOption, ISqlRaiseOption>(ref options, option);
                        optionMatched = true;
                    }
                }
            }
            // Rewinds to the position just after RAISE and cuts the list back to its earlier
            // length, so a bare RAISE yields a null option list.
            if (!optionMatched)
            {
                c.c.Restore();
                RuntimeOps.SetLength<ISqlRaiseOption>(options, optionCount);
            }
            c.c.SyncParent();
            // The third factory argument is always left at its default here.
            return CreateRaise(raiseToken, options, default(IList<Token>));
        }
    }
}
