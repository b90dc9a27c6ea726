/*
 * Adds hand-written recursive-descent rules to the dialect parser for a trigger's body and for
 * CREATE USER, along with the FROM-database, PASSWORD and first-options pieces that CREATE USER
 * calls. Each rule allocates a cursor over its input fragment, matches keywords token by token or
 * hands a sub-fragment to another rule. After each sub-rule, Sync and Commit keep its progress on
 * success, while Rollback discards it on failure. A rule that succeeds calls SyncParent and then
 * builds its node through a Create factory. A rule that fails resets to its root index and returns
 * null; a triggered statement that fails falls back to the base parser instead. Optional elements
 * are handled by saving a position, trying the element, and restoring that position when it is
 * absent.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries three forms in order and returns the first that parses: a SET statement; BEGIN
        /// ATOMIC ( statements ) END; and a semicolon-separated statement list with optional
        /// parentheses. If none fits, base.TriggeredStatement receives the original fragment s, so
        /// the base grammar still sees the input from its start.
        /// </summary>
        protected override SqlTriggeredStatement TriggeredStatement(in Fragment<Token> s)
        {
            // One cursor variable serves all three alternatives; Reset(rootIndex) between them
            // returns it to the start of s, so each alternative reads the same tokens.
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            Fragment<Token> fragment;

            // SET triggered statement
            if (s.MλAlloc(ref cursor))
            {
                // RootIndex is captured right after allocation so that every failure path of this
                // alternative can Reset to where it began.
                rootIndex = cursor.c.RootIndex;
                // Save marks the point Rollback returns to if SetTriggeredStatement fails; the
                // sub-fragment starts at the cursor's current position.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var setStatement = SetTriggeredStatement(in fragment);
                // On success the sub-rule's progress is synced into this cursor, the save point is
                // committed and the parent fragment is advanced, in that order, before returning.
                if (!ReferenceFailTest.MλIsFail(setStatement))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setStatement;
                }

                // Rollback undoes whatever SetTriggeredStatement read, so the next alternative is
                // not shifted by a partial SET parse.
                cursor.c.Rollback();
            }

            cursor.c.Reset(rootIndex);

            // BEGIN ATOMIC ( statement; ... ) END
            Token begin = null;
            Token atomic = null;
            Token openParen = null;
            // statements may stay null until AddBinding adds the first statement, which is why its
            // count is always read through a null check.
            IList<SqlStatementWithTermination> statements = null;
            Token closeParen = null;
            Token end = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Each keyword is read with MoveNext and matched by token type; a missing token or
                // a mismatch ends this alternative without returning, falling through to the Reset
                // after the nested block.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BEGIN, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        begin = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ATOMIC, this, default))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                atomic = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        openParen = cursor.c.Value;
                                        // anyStatement records whether at least one statement was
                                        // read; statementCount tracks the list length after the
                                        // most recent successful add.
                                        var anyStatement = false;
                                        var statementCount = statements == null ? 0 : statements.Count;
                                        // Reads QuerySColon statements until one fails. Each
                                        // success is synced and committed, so the cursor sits just
                                        // after the last good statement. Example: for BEGIN ATOMIC
                                        // ( a; b; ) END, a and b are added, the attempt at ')'
                                        // fails and is rolled back, and the cursor is left on ')'.
                                        while (true)
                                        {
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            var statement = QuerySColon(ref fragment, true);
                                            if (ReferenceFailTest.MλIsFail(statement))
                                            {
                                                // Only the failed attempt is undone; statements
                                                // already committed in earlier iterations stay
                                                // consumed.
                                                cursor.c.Rollback();
                                                break;
                                            }

                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            MatcherOps.AddBinding<SqlStatementWithTermination, SqlStatementWithTermination>(ref statements, statement);
                                            anyStatement = true;
                                            statementCount = statements == null ? 0 : statements.Count;
                                        }

                                        // A body with no statements, such as BEGIN ATOMIC ( ) END,
                                        // fails here because nothing was added.
                                        if (anyStatement)
                                        {
                                            // The list is cut to the count recorded after the last
                                            // successful add before ')' and END are checked.
                                            MatcherOps.SetLength(statements, statementCount);
                                            if (cursor.c.MoveNext())
                                            {
                                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
                                                {
                                                    MλFailed(cursor.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(cursor.c.Value);
                                                    closeParen = cursor.c.Value;
                                                    if (cursor.c.MoveNext())
                                                    {
                                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._END_, this, default))
                                                        {
                                                            MλFailed(cursor.c.Value);
                                                        }
                                                        else
                                                        {
                                                            MλMatched(cursor.c.Value);
                                                            end = cursor.c.Value;
                                                            // The parent fragment is advanced only once END has
                                                            // matched, so a partial BEGIN ATOMIC never moves the
                                                            // caller.
                                                            cursor.c.SyncParent();

                                                            return CreateBeginAtomicTriggeredStatement(
                                                                begin,
                                                                atomic,
                                                                openParen,
                                                                statements,
                                                                closeParen,
                                                                end);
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
                }
            }

            // Every failure inside BEGIN ATOMIC lands here. No Save was taken for that
            // alternative, so this Reset alone undoes the tokens it consumed.
            cursor.c.Reset(rootIndex);

            // [(] statement; ... [)]
            Token procedureOpenParen = null;
            // Statements and the semicolons between them are gathered by Seq into these two lists;
            // the parentheses stay null when absent.
            IList<ISqlTopLevelStatement> procedureStatements = null;
            IList<Token> separators = null;
            Token procedureCloseParen = null;
            // When no cursor can be allocated, the procedures statement is built with all four
            // parts null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();

                return CreateProceduresTriggeredStatement(
                    procedureOpenParen,
                    procedureStatements,
                    separators,
                    procedureCloseParen);
            }

            rootIndex = cursor.c.RootIndex;
            // This save point is where the retry loop restores to when the opening parenthesis is
            // dropped and the list is reread from the first token.
            cursor.c.Save();
            // openParenSkipped true means this pass does not treat the first token as '('.
            // statementsReady false means the '(' test failed, so this pass skips the statement
            // list.
            var openParenSkipped = true;
            var statementsReady = true;
            // savedOpenParen holds the open-paren value from before the test (null here); the
            // retry puts it back so a rejected '(' is not kept.
            var savedOpenParen = procedureOpenParen;
            // If a first token exists, this pass tests it for '('; a non-paren token sets
            // statementsReady false so the pass goes straight to the retry. With no token at all,
            // openParenSkipped stays true and only one pass runs.
            if (cursor.c.MoveNext())
            {
                openParenSkipped = false;
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
                {
                    MλFailed(cursor.c.Value);
                    statementsReady = false;
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    procedureOpenParen = cursor.c.Value;
                }
            }

            // The loop runs at most twice: first with the '(' test, then without it. Example: for
            // SELECT 1 the first pass sees no '(', and the second pass reads the list from SELECT.
            while (true)
            {
                if (statementsReady)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Seq parses DmlOrQueryOrTcl statements separated by semicolons into
                    // procedureStatements and separators. Its nullable bool result is checked for
                    // failure first and then for a true value.
                    var sequence = Seq<ISqlTopLevelStatement, TdParser>(
                        this,
                        ref fragment,
                        (p, s2) => p.DmlOrQueryOrTcl(in s2),
                        AnsiTokens._SCOLON,
                        ref procedureStatements,
                        ref separators,
                        true,
                        1,
                        int.MaxValue);
                    if (NullableFailTest.MλIsFail(sequence))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // Only a true result returns. A non-failing false result has already been
                        // synced and committed, but still falls through to the retry logic.
                        if (sequence.GetValueOrDefault())
                        {
                            // The closing parenthesis is taken whenever the next token is ')',
                            // whether or not an opening one was matched; otherwise Restore puts
                            // that token back and the statement ends without it.
                            cursor.c.Save();
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
                                {
                                    MλFailed(cursor.c.Value);
                                    cursor.c.Restore();
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    procedureCloseParen = cursor.c.Value;
                                }
                            }

                            // The parent fragment is advanced past the list and any ')' before the
                            // node is built.
                            cursor.c.SyncParent();

                            return CreateProceduresTriggeredStatement(
                                procedureOpenParen,
                                procedureStatements,
                                separators,
                                procedureCloseParen);
                        }
                    }
                }

                // After the pass without '(' has failed, the save point is dropped and the cursor
                // reset, and the loop ends so the base grammar can try.
                if (openParenSkipped)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    break;
                }

                // After the pass with the '(' test has failed, Restore returns to before '(' and
                // the flags are reset, so the next pass treats the first token as the start of a
                // statement.
                cursor.c.Restore();
                openParenSkipped = true;
                procedureOpenParen = savedOpenParen;
                statementsReady = true;
            }

            // Reached only when SET, BEGIN ATOMIC and the procedure list have all failed.
            return base.TriggeredStatement(in s);
        }

        /// <summary>
        /// Parses what follows an already-consumed CREATE token: USER name [FROM database] AS
        /// PERMANENT [,] PASSWORD = expr [,] [first options] [,] [last options]. The create token
        /// is passed through to CreateCreateUser unchanged. Returns null with the cursor reset when
        /// USER, the name, AS, the permanent part or the password cannot be matched.
        /// </summary>
        protected virtual ISqlDdl CreateUser(
            Token create,
            in Fragment<Token> s
        )
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            // These locals stay null for every clause that is absent and are handed to
            // CreateCreateUser as they are.
            Token user = null;
            SqlName userName = null;
            TdFromDatabase fromDatabase = null;
            Token asKeyword = null;
            TdPermanent permanent = null;
            Token permanentComma = null;
            TdPassword password = null;
            Token passwordComma = null;
            TdCreateUserFirstOptions firstOptions = null;
            Token firstOptionsComma = null;
            TdCreateUserLastOptions lastOptions = null;
            Fragment<Token> fragment;
            // When no cursor can be allocated, the node is built with only the create token set.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();

                return CreateCreateUser(
                    create,
                    user,
                    userName,
                    fromDatabase,
                    asKeyword,
                    permanent,
                    permanentComma,
                    password,
                    passwordComma,
                    firstOptions,
                    firstOptionsComma,
                    lastOptions);
            }

            rootIndex = cursor.c.RootIndex;
            // An empty fragment cannot hold USER, so the rule fails here.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._USER, this, default))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            MλMatched(cursor.c.Value);
            user = cursor.c.Value;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // Name takes its sub-fragment by ref; if it fails, the tokens it read are rolled back
            // before the reset.
            var parsedName = Name(ref fragment);
            if (ReferenceFailTest.MλIsFail(parsedName))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            userName = parsedName;
            // Outer save point: the retry loop restores here to reread the tail as if no FROM
            // clause had been parsed.
            cursor.c.Save();
            var fromSkipped = false;
            // savedFromDatabase is null at this point, so the retry clears any FROM result it had.
            var savedFromDatabase = fromDatabase;
            var fromReady = true;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedFromDatabase = FromDatabase(in fragment);
            // A missing FROM clause is not an error yet; it only makes the first pass skip the AS
            // branch and go to the retry.
            if (ReferenceFailTest.MλIsFail(parsedFromDatabase))
            {
                cursor.c.Rollback();
                fromReady = false;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                fromDatabase = parsedFromDatabase;
            }

            // Runs at most two passes: first using the FROM result, then with it cleared. Example:
            // for USER u AS ..., FROM fails, the first pass goes straight to the retry, and the
            // second pass reads AS as the token after u.
            while (true)
            {
                // With no token left after the name or the FROM clause, this pass cannot match AS
                // and moves on to the retry logic.
                if (fromReady && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        asKeyword = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // The permanent part is required after AS; if it fails, nothing is
                        // returned from this pass.
                        var parsedPermanent = Permanent(in fragment);
                        if (ReferenceFailTest.MλIsFail(parsedPermanent))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            permanent = parsedPermanent;
                            // Save point for the comma retry: the inner loop restores here to try
                            // PASSWORD directly after the permanent part.
                            cursor.c.Save();
                            // Same pattern as the procedure list: a token that isn't ',' sets
                            // passwordReady false, and the next pass retries without the comma.
                            // With no token at all, commaSkipped stays true and only one pass
                            // runs.
                            var commaSkipped = true;
                            var passwordReady = true;
                            var savedPermanentComma = permanentComma;
                            if (cursor.c.MoveNext())
                            {
                                commaSkipped = false;
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default))
                                {
                                    MλFailed(cursor.c.Value);
                                    passwordReady = false;
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    permanentComma = cursor.c.Value;
                                }
                            }

                            // Runs at most twice: first after a comma, then with the comma dropped
                            // and permanentComma reset to its saved value.
                            while (true)
                            {
                                if (passwordReady)
                                {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    // The password clause is required; only its success leads to a
                                    // returned node.
                                    var parsedPassword = CreateUserPassword(in fragment);
                                    if (!ReferenceFailTest.MλIsFail(parsedPassword))
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        password = parsedPassword;

                                        // Optional comma: a non-comma token is put back with
                                        // Restore, while the end of input consumes nothing.
                                        cursor.c.Save();
                                        if (cursor.c.MoveNext())
                                        {
                                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default))
                                            {
                                                MλFailed(cursor.c.Value);
                                                cursor.c.Restore();
                                            }
                                            else
                                            {
                                                MλMatched(cursor.c.Value);
                                                passwordComma = cursor.c.Value;
                                            }
                                        }

                                        // The outer Save is what Restore returns to; the inner
                                        // Save is what Rollback undoes if CreateUserFirstOptions
                                        // fails.
                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var parsedFirstOptions = CreateUserFirstOptions(in fragment);
                                        // On failure, Rollback undoes the sub-rule and Restore
                                        // returns to just before it. A comma taken before it stays
                                        // consumed even when no first options follow.
                                        if (ReferenceFailTest.MλIsFail(parsedFirstOptions))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            firstOptions = parsedFirstOptions;
                                        }

                                        // Another optional comma, handled the same way: it is put
                                        // back unless it is ','.
                                        cursor.c.Save();
                                        if (cursor.c.MoveNext())
                                        {
                                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default))
                                            {
                                                MλFailed(cursor.c.Value);
                                                cursor.c.Restore();
                                            }
                                            else
                                            {
                                                MλMatched(cursor.c.Value);
                                                firstOptionsComma = cursor.c.Value;
                                            }
                                        }

                                        cursor.c.Save();
                                        // Same double save as the first options: one point for
                                        // Restore, one for Rollback.
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var parsedLastOptions = CreateUserLastOptions(in fragment);
                                        // Last options are optional; failure leaves lastOptions
                                        // null and the cursor where it was before the attempt.
                                        if (ReferenceFailTest.MλIsFail(parsedLastOptions))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            lastOptions = parsedLastOptions;
                                        }

                                        // Tokens after the last options are left unread for the
                                        // caller.
                                        cursor.c.SyncParent();

                                        return CreateCreateUser(
                                            create,
                                            user,
                                            userName,
                                            fromDatabase,
                                            asKeyword,
                                            permanent,
                                            permanentComma,
                                            password,
                                            passwordComma,
                                            firstOptions,
                                            firstOptionsComma,
                                            lastOptions);
                                    }

                                    // The password attempt failed, so its save point is rolled
                                    // back before the comma retry is considered.
                                    cursor.c.Rollback();
                                }

                                // With no comma left to drop, the permanent-clause save point is
                                // discarded and control returns to the FROM retry.
                                if (commaSkipped)
                                {
                                    cursor.c.Rollback();
                                    break;
                                }

                                // Restore returns to just after the permanent part so PASSWORD is
                                // tried on the token that failed the comma test.
                                cursor.c.Restore();
                                commaSkipped = true;
                                permanentComma = savedPermanentComma;
                                passwordReady = true;
                            }
                        }
                    }
                }

                // Both FROM passes have failed, so the outer save point is discarded and the rule
                // returns null.
                if (fromSkipped)
                {
                    cursor.c.Rollback();
                    break;
                }

                fromSkipped = true;
                // Restore goes back to the outer save point before FROM, so AS is now expected
                // right after the user name.
                cursor.c.Restore();
                fromDatabase = savedFromDatabase;
                fromReady = true;
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches FROM_ followed by a Name and builds a TdFromDatabase. Any mismatch resets to the
        /// root and returns null, which CreateUser treats as an absent clause.
        /// </summary>
        protected TdFromDatabase FromDatabase(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var from = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // The database name uses the same Name rule as the user name; its failure
                        // is rolled back before the reset.
                        var databaseName = Name(ref fragment);
                        if (ReferenceFailTest.MλIsFail(databaseName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();

                            return CreateFromDatabase(
                                from,
                                databaseName);
                        }
                    }
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches PASSWORD = value. The keyword comes from the dialect's Tokens and '=' from
        /// AnsiTokens; the value is whatever Expression accepts.
        /// </summary>
        protected TdPassword CreateUserPassword(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PASSWORD, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var passwordKeyword = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                var equals = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var value = Expression(ref fragment);
                                // A failing expression is rolled back, and the keyword and '=' are
                                // undone by the Reset that follows.
                                if (ReferenceFailTest.MλIsFail(value))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();

                                    return CreateCreateUserPassword(
                                        passwordKeyword,
                                        equals,
                                        value);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Reads a comma-separated list of CreateUserFirstOption through Seq. Unlike the procedure
        /// list, only failure is tested, not Seq's bool value, and false and 0 are passed where
        /// that call passes true and 1.
        /// </summary>
        protected TdCreateUserFirstOptions CreateUserFirstOptions(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            var options = default(IList<TdOption>);
            var separators = default(IList<Token>);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                if (!NullableFailTest.MλIsFail(Seq<TdOption, TdParser>(
                    this,
                    ref fragment,
                    (p, s2) => p.CreateUserFirstOption(in s2),
                    AnsiTokens._COMMA,
                    ref options,
                    ref separators,
                    false,
                    0,
                    int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();

                    return CreateCreateUserFirstOptions(
                        options,
                        separators);
                }

                // Rollback undoes the failed Seq attempt; the Reset below then returns the cursor
                // to the root.
                cursor.c.Rollback();
            }

            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
