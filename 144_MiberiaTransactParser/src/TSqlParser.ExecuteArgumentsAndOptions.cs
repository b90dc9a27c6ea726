/*
 * Parses the pieces of a T-SQL EXECUTE statement from a token fragment: a module name with an
 * optional semicolon-and-literal suffix, the arguments, and the WITH options. Argument parsing
 * runs ProcedureArg, then ExecuteArg, then ExecuteArgumentValue and OutOrOutput; option parsing
 * runs WithExecuteClause, then ExecuteWithOption, then ExecuteRecompileOption or
 * ExecuteResultSetOption. Each method gets a cursor from its input with MλAlloc and hands
 * sub-rules a fragment made from that cursor. A Save comes before each attempt: success is kept
 * with Sync and Commit, failure is undone with Rollback or Restore. Alternatives reset to
 * rootIndex between tries, and failure paths return null; results come from the Create* and To*
 * factory methods.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Requires a name (AtNameOrName) and returns null without one. An optional suffix of a
        /// semicolon and a literal follows, taken only as a pair: for input name ; literal, all
        /// three parts are returned, and otherwise only the name. If the cursor cannot be
        /// allocated, the factory is still called with every part null.
        /// </summary>
        protected virtual TSqlModuleName ModuleName(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            SqlName name = null;
            Token semicolon = null;
            SqlLiteralExpr literal = null;
            // Every step below works on this cursor, whose RootIndex is the point that a total
            // failure resets to.
            if (input.MλAlloc(ref cursor))
            {
                int rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedName = AtNameOrName(in fragment);
                // With no name the whole rule fails: the save is rolled back and the cursor goes
                // back to the root, so the caller can try something else.
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                // This save marks the position just after the name, which is where the cursor goes
                // back to if the semicolon-and-literal suffix is incomplete.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    bool isSemicolon = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._SCOLON, this, default(RObjectType));
                    if (!isSemicolon)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        semicolon = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // The literal is parsed from a fresh fragment only after a semicolon has
                        // matched, so the literal is never looked for directly after the name.
                        var expression = LiteralExpression(ref fragment);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The parsed expression is kept only when it is a SqlLiteralExpr. Any
                            // other expression leaves literal null, and the check below then drops
                            // the semicolon as well.
                            literal = expression as SqlLiteralExpr;
                        }
                    }
                    // This covers a token after the name that is not a semicolon, and a semicolon
                    // with no literal after it. Both go back to the position after the name, so
                    // neither token is consumed.
                    if (literal is null)
                    {
                        cursor.c.Restore();
                        semicolon = null;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Reached on success and when allocation failed. It runs after the cursor has settled
            // on the last consumed token.
            cursor.c.SyncParent();
            return CreateModuleName(name, semicolon, literal);
        }


        protected virtual TSqlExecuteArg ExecuteArg(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            SqlName variable = null;
            Token assignment = null;
            SqlExpr value = null;
            TSqlOutOrOutput outputKeyword = null;
            Token comma = null;
            if (input.MλAlloc(ref cursor))
            {
                int rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // Stays true until both the @name and the = have matched. It marks that no prefix
                // is held, and it limits the value loop below to at most one retry.
                bool assignmentDropped = true;
                // Second save, taken just for the AtName attempt. The outer save from the line
                // above is what Restore goes back to when the prefix is dropped.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedVariable = AtName(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedVariable))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    variable = parsedVariable;
                    // An @name with no = after it, as in a positional argument @v, leaves
                    // assignmentDropped true. The prefix is then undone, so @v is parsed again
                    // below as the value.
                    if (cursor.c.MoveNext())
                    {
                        bool isEquals = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                        if (!isEquals)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            assignment = cursor.c.Value;
                            assignmentDropped = false;
                        }
                    }
                }
                // Goes back to the position before the @name so the value parse starts at the
                // first token of the argument.
                if (assignmentDropped)
                {
                    cursor.c.Restore();
                    assignment = null;
                    variable = null;
                }
                // Runs at most twice. First it tries the value after a matched prefix. If that
                // fails, it drops the prefix and tries the value again from the start of the
                // argument. For @x = followed by something that is not a value, the second pass
                // parses @x itself as the value.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedValue = ExecuteArgumentValue(in fragment);
                    if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedValue))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        value = parsedValue;
                        break;
                    }
                    cursor.c.Rollback();
                    // A failure with no prefix left to drop means nothing here forms a value. The
                    // outer save is also rolled back, and the cursor returns to the root.
                    if (assignmentDropped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    assignmentDropped = true;
                    cursor.c.Restore();
                    assignment = null;
                    variable = null;
                }
                // Two saves: the inner one is for the OutOrOutput attempt and the outer one is for
                // skipping it. On failure, Rollback and Restore undo both, and the cursor stays
                // after the value.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedOutput = OutOrOutput(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOutput))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    outputKeyword = parsedOutput;
                }
                // The trailing comma is optional. Any other token is restored, so it is left for
                // the caller; the comma, when present, is stored in the argument node.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    bool isComma = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._COMMA, this, default(RObjectType));
                    if (!isComma)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        comma = cursor.c.Value;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateExecuteProcedureArg(variable, assignment, value, outputKeyword, comma);
        }

        /// <summary>
        /// Tries a parenthesized SELECT first and then a regular ExecuteArg, resetting to the root
        /// between the two. A match on the first alternative ends the method before ExecuteArg is
        /// tried.
        /// </summary>
        protected virtual TSqlExecuteArg ProcedureArg(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(ParenthesizedSelect(in fragment)))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return null;
                }
            }
            // rootIndex is still 0 when the first allocation failed, so the reset goes back to the
            // start of the fragment.
            cursor.c.Reset(rootIndex);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var argument = ExecuteArg(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(argument))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return argument;
                }
            }
            // Neither alternative matched, so the input is left as it was and null is returned.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a single OUT or OUTPUT keyword token and wraps it with ToOutOrOutputKeyword. An
        /// empty fragment returns null at once.
        /// </summary>
        protected virtual TSqlOutOrOutput OutOrOutput(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token keyword;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Without this check, an empty fragment would reach the keyword tests with no
                // current token.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
                bool isOut = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch(AnsiTokens._OUT, this, default(RObjectType));
                if (isOut)
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return ToOutOrOutputKeyword(keyword);
                }
                // The cursor is not advanced again, so the same token is tested next against
                // OUTPUT.
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Restore();
            }
            bool isOutput = cursor.c.Value is not null
                && cursor.c.Value.MλMatch(AnsiTokens._OUTPUT, this, default(RObjectType));
            if (isOutput)
            {
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return ToOutOrOutputKeyword(keyword);
            }
            // Neither keyword matched: this is reported, the save is rolled back and the cursor
            // returns to the root.
            this.MλFailed(cursor.c.Value);
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries, in order: a SELECT keyword, a MERGE keyword, an OUTPUT keyword, a DEFAULT keyword
        /// and then a general Expression. Every alternative starts from a fresh allocation after a
        /// reset to rootIndex, so a failed keyword test consumes nothing.
        /// </summary>
        protected virtual SqlExpr ExecuteArgumentValue(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isSelect = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._SELECT, this, default(RObjectType));
                    if (!isSelect)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        cursor.c.SyncParent();
                        return null;
                    }
                }
            }
            // Each later alternative re-allocates from the same input, so it begins at the same
            // first token the earlier test saw.
            cursor.c.Reset(rootIndex);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isMerge = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._MERGE, this, default(RObjectType));
                    if (!isMerge)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        cursor.c.SyncParent();
                        return null;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isOutput = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._OUTPUT, this, default(RObjectType));
                    if (!isOutput)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token outputKeyword = cursor.c.Value;
                        cursor.c.SyncParent();
                        // OUTPUT in value position is turned into an expression node by the same
                        // factory that the DEFAULT branch uses.
                        return CreateOutputDefaultExpression(outputKeyword);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isDefault = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._DEFAULT, this, default(RObjectType));
                    if (!isDefault)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token defaultKeyword = cursor.c.Value;
                        cursor.c.SyncParent();
                        // DEFAULT goes through the same factory as OUTPUT. The two keyword tokens
                        // are told apart only by the token stored in the node.
                        return CreateOutputDefaultExpression(defaultKeyword);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // The general expression is the last choice, so the keyword alternatives above are
            // always tested before it.
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var expression = Expression(ref fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return expression;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires WITH followed by a comma-separated list of ExecuteWithOption items. If WITH is
        /// missing or the list fails, the method resets to the root and returns null.
        /// </summary>
        protected virtual TSqlWithExecuteClause WithExecuteClause(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<TSqlExecuteWithOption> options = null;
            IList<Token> separators = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isWith = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType));
                    if (!isWith)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token withKeyword = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // base.Seq calls ExecuteWithOption for each element, with COMMA as the
                        // separator. It fills options and separators through the ref parameters,
                        // so the lists handed to the factory are whatever Seq collected.
                        if (!NullableMatcherOps.MλIsFail(base.Seq<TSqlExecuteWithOption, TSqlParser>(this, ref fragment,
                            (TSqlParser parser, Fragment<Token> element) => parser.ExecuteWithOption(in element),
                            AnsiTokens._COMMA, ref options, ref separators, false, 0, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateWithExecuteClause(withKeyword, options, separators);
                        }
                        // This undoes the save taken after WITH. The reset below then also gives
                        // back the WITH token.
                        cursor.c.Rollback();
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries RECOMPILE first, then RESULT SETS. Each alternative starts at the same token after
        /// a reset, and null is returned when neither matches.
        /// </summary>
        protected virtual TSqlExecuteWithOption ExecuteWithOption(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var recompileOption = ExecuteRecompileOption(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(recompileOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return recompileOption;
                }
            }
            cursor.c.Reset(rootIndex);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var resultSetOption = ExecuteResultSetOption(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(resultSetOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return resultSetOption;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires RESULT followed by SETS. Then it parses an optional opening parenthesis, a
        /// comma-separated list of ResultSetsDefinitionItem, and a closing parenthesis, which is
        /// accepted only when an opening one was taken. A missing RESULT or SETS token resets to
        /// the root and returns null.
        /// </summary>
        protected virtual TSqlExecuteResultSetOption ExecuteResultSetOption(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            Token resultKeyword = null;
            Token setsKeyword = null;
            Token openParenthesis = null;
            IList<TSqlResultSetsDefinitionItem> definitions = null;
            IList<Token> separators = null;
            Token closeParenthesis = null;
            if (input.MλAlloc(ref cursor))
            {
                int rootIndex = cursor.c.RootIndex;
                // No token at all fails the rule before RESULT is tested.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                bool isResult = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch(AnsiTokens._RESULT, this, default(RObjectType));
                if (!isResult)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                resultKeyword = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                bool isSets = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch(AnsiTokens._SETS, this, default(RObjectType));
                if (!isSets)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                setsKeyword = cursor.c.Value;
                // This save marks the position after SETS, where the cursor returns if the
                // parenthesis is missing or is given up later.
                cursor.c.Save();
                // Becomes true only when ( matched. It allows one more try of the list without the
                // parenthesis if the list fails after it.
                bool canRetryWithoutParenthesis = false;
                if (cursor.c.MoveNext())
                {
                    bool isOpenParenthesis = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                    if (!isOpenParenthesis)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        openParenthesis = null;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        openParenthesis = cursor.c.Value;
                        canRetryWithoutParenthesis = true;
                    }
                }
                // At most two passes. The first starts after the (, when there is one. If the list
                // fails there, the ( is given back and the list is tried once more from the
                // position after SETS. If the list fails without a parenthesis, the rule fails.
                while (true)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    if (!NullableMatcherOps.MλIsFail(base.Seq<TSqlResultSetsDefinitionItem, TSqlParser>(this, ref fragment,
                        (TSqlParser parser, Fragment<Token> element) => parser.ResultSetsDefinitionItem(in element),
                        AnsiTokens._COMMA, ref definitions, ref separators, false, 0, int.MaxValue)))
                    {
                        break;
                    }
                    cursor.c.Rollback();
                    if (!canRetryWithoutParenthesis)
                    {
                        // The second Rollback undoes the save from before the parenthesis, and the
                        // reset then gives back RESULT and SETS as well.
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    // Clearing the flag stops a third pass. Restore returns to the position after
                    // SETS, so the ( token is tested again as the start of the list.
                    canRetryWithoutParenthesis = false;
                    cursor.c.Restore();
                    openParenthesis = null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    bool closeMatched = false;
                    // A closing parenthesis counts only when an opening one was kept. Without one,
                    // the next token is not checked against ) at all.
                    if (openParenthesis is not null)
                    {
                        bool isCloseParenthesis = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                        if (!isCloseParenthesis)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            closeParenthesis = cursor.c.Value;
                            closeMatched = true;
                        }
                    }
                    // Whatever follows, a non-matching token or any token when there was no
                    // opening parenthesis, is restored, so the caller sees it next.
                    if (!closeMatched)
                    {
                        cursor.c.Restore();
                        closeParenthesis = null;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            // The factory also runs when the cursor could not be allocated. In that case every
            // part is null.
            return CreateExecuteResultSetOption(resultKeyword, setsKeyword, openParenthesis, definitions, separators, closeParenthesis);
        }

        /// <summary>
        /// Matches the single RECOMPILE keyword and wraps it with CreateExecuteRecompileOption.
        /// Anything else, or an empty fragment, resets to the root and returns null.
        /// </summary>
        protected virtual TSqlExecuteRecompileOption ExecuteRecompileOption(in Fragment<Token> input)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // RECOMPILE is looked up in this parser's own Tokens, not in the AnsiTokens
                    // alias that the other keywords here use.
                    bool isRecompile = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch(Tokens._RECOMPILE, this, default(RObjectType));
                    if (!isRecompile)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token recompileKeyword = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateExecuteRecompileOption(recompileKeyword);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
