/*
 * Recursive-descent rules for Vt SQL routine bodies, the LANGUAGE clause with its PLPGSQL and
 * PLVSQL names, and the IF statement with its ELSEIF and ELSE parts. A routine body is an external
 * body of three literals separated by LANGUAGE and USER, a compound statement, or a block between
 * double-dollar-sign tokens. The rules allocate a cursor over the fragment they are given and
 * record its root index. They bracket sub-rule calls with Save, then either Rollback on failure or
 * Sync and Commit on success. A successful rule calls SyncParent before building its node. A
 * failed one resets to the root index and then returns null, defers to the base rule, or tries
 * error recovery.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest;
using FT = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using M = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Parser
{
    using TRY = Miberia.Vt.Sql.Parser.Tokens;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

    public partial class VtParser
    {
        /// <summary>
        /// Matches a literal, the LANGUAGE keyword, a literal, the USER keyword and a literal, in
        /// that order, and builds the node from the three literals and the two keyword tokens. Any
        /// step that fails, including a sub-result that is not a SqlLiteralExpr, falls through to
        /// the reset at the end and returns null, so the caller gets the cursor back at its
        /// starting token.
        /// </summary>
        protected virtual VtExternalRoutineBody ExternalRoutineBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                // The root index is kept so the final Reset can return the cursor to where this
                // rule started, whatever nested marks were made on the way.
                rootIndex = c.c.RootIndex;
                // Save marks a point that Rollback returns to if LiteralExpression fails; on
                // success Sync and Commit keep what the sub-fragment consumed.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var executableExpr = this.LiteralExpression(ref fragment);
                if (FT.MλIsFail(executableExpr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // If the result is not a SqlLiteralExpr, the as-cast yields null and the rule
                    // ends without a node even though the expression itself parsed.
                    var executable = executableExpr as SqlLiteralExpr;
                    // Keywords are matched by reading the next token directly rather than through
                    // a sub-fragment, so no Save is placed around them.
                    if (executable != null && c.c.MoveNext())
                    {
                        var languageMatched = c.c.Value != null
                            && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LANGUAGE, this, default(RObjectType));
                        if (!languageMatched)
                        {
                            // The mismatched token, which may be null when input has run out, is
                            // reported before control falls through to the reset.
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            var languageToken = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var languageExpr = this.LiteralExpression(ref fragment);
                            if (FT.MλIsFail(languageExpr))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                var language = languageExpr as SqlLiteralExpr;
                                if (language != null && c.c.MoveNext())
                                {
                                    var userMatched = c.c.Value != null
                                        && c.c.Value.MλMatch<RObjectType>(AnsiTokens._USER, this, default(RObjectType));
                                    if (!userMatched)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        var userToken = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var userExpr = this.LiteralExpression(ref fragment);
                                        if (FT.MλIsFail(userExpr))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            var user = userExpr as SqlLiteralExpr;
                                            if (user != null)
                                            {
                                                // SyncParent is called only on success paths, just
                                                // before the node is built; every failure path
                                                // resets instead.
                                                c.c.SyncParent();
                                                return CreateExternalRoutineBody(executable, languageToken, language, userToken, user);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached on every failure path: consumption is undone back to the rule's start so the
            // caller can try another alternative.
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Wraps a successfully parsed compound statement in a routine-body node; no token is read
        /// directly here, so success depends wholly on CompoundStat.
        /// </summary>
        protected virtual VtRoutineBodyCompoundStat RoutineBodyCompoundStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var compoundStat = this.CompoundStat(ref fragment);
                if (FT.MλIsFail(compoundStat))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateRoutineBodyCompoundStat(compoundStat);
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries the alternatives in order, external body first and then compound statement, and
        /// returns the first that succeeds. Between attempts the cursor is reset to the root index
        /// so the second alternative starts from the same token as the first. When neither matches,
        /// the base rule handles the remaining forms from the original fragment s.
        /// </summary>
        protected override SqlRoutineBodyOptions RoutineBodyOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            // Shared by both attempts; each one creates it afresh from its own cursor.
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var externalBody = this.ExternalRoutineBody(in fragment);
                if (FT.MλIsFail(externalBody))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return externalBody;
                }
            }
            // Undoes whatever the external-body attempt consumed before the compound statement is
            // tried.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var compoundBody = this.RoutineBodyCompoundStat(in fragment);
                if (FT.MλIsFail(compoundBody))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return compoundBody;
                }
            }
            // Both own alternatives failed, so the start position is restored before deferring to
            // the base implementation.
            c.c.Reset(rootIndex);
            return base.RoutineBodyOptions(in s);
        }

        /// <summary>
        /// Matches an opening double-dollar-sign token, zero or more language statements parsed
        /// with SemicolonFollow, and a closing double-dollar-sign token. For example, with $$ s1 s2
        /// $$ the loop adds s1 and s2, the third LanguageStatement call fails on the closing $$ and
        /// is rolled back, and the closing token then matches.
        /// </summary>
        protected override SqlRoutineBodyDollarQuote RoutineBodyDollarQuote(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            // Starts null and is filled through the ref parameter of AddBinding, so it is still
            // null when no statement matched.
            IList<ISqlStatement> statements = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var openMatched = c.c.Value != null
                        && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOUBLEDOLLARSIGN, this, default(RObjectType));
                    if (!openMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        var openToken = c.c.Value;
                        // Tracks the count after the last successful statement; it is handed to
                        // SetLength once the loop ends.
                        var length = statements == null ? 0 : statements.Count;
                        // The loop ends on the first failed statement; that Rollback undoes only
                        // the failed attempt and keeps the statements already committed.
                        while (true)
                        {
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var statement = this.LanguageStatement(ref fragment, SemicolonFollow);
                            if (FT.MλIsFail(statement))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            M.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                            length = statements == null ? 0 : statements.Count;
                        }
                        M.SetLength<ISqlStatement>(statements, length);
                        // The closing token is read from wherever the last committed statement
                        // left the cursor; if it is absent, the whole rule resets and discards the
                        // collected statements.
                        if (c.c.MoveNext())
                        {
                            var closeMatched = c.c.Value != null
                                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOUBLEDOLLARSIGN, this, default(RObjectType));
                            if (!closeMatched)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var closeToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateRoutineBodyDollarQuote(openToken, statements, closeToken);
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches the LANGUAGE keyword followed by a name from SpecificLanguage; both the keyword
        /// token and the name go into the node.
        /// </summary>
        protected override SqlLanguageClause LanguageClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var languageMatched = c.c.Value != null
                        && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LANGUAGE, this, default(RObjectType));
                    if (!languageMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        var languageToken = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var languageName = this.SpecificLanguage(in fragment);
                        if (FT.MλIsFail(languageName))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateLanguageClause(languageToken, languageName);
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Accepts PLPGSQL or PLVSQL as the language name and otherwise defers to the base rule.
        /// Both keywords are tested against the token read by the single MoveNext, so the PLVSQL
        /// test sees the same token that failed the PLPGSQL test, not the one after it.
        /// </summary>
        protected virtual SqlLanguageName SpecificLanguage(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // With no token left, the start is restored and the base rule decides.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return base.SpecificLanguage(in s);
                }
                // The Rollback near the end returns to this mark when neither keyword matched.
                c.c.Save();
                var plpgsqlMatched = c.c.Value != null
                    && c.c.Value.MλMatch<RObjectType>(TRY._PLPGSQL, this, default(RObjectType));
                if (plpgsqlMatched)
                {
                    this.MλMatched(c.c.Value);
                    var plpgsqlToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateVtSpecificLanguage(plpgsqlToken);
                }
                this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }

            // Second keyword check on the current token, reached only after PLPGSQL did not match
            // it.
            var plvsqlMatched = c.c.Value != null
                && c.c.Value.MλMatch<RObjectType>(TRY._PLVSQL, this, default(RObjectType));
            if (plvsqlMatched)
            {
                this.MλMatched(c.c.Value);
                var plvsqlToken = c.c.Value;
                c.c.SyncParent();
                return CreateVtSpecificLanguage(plvsqlToken);
            }
            // Neither keyword matched: the token is reported, the cursor goes back to the mark and
            // then the root index, and the base rule tries its own names from the original
            // fragment.
            this.MλFailed(c.c.Value);
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return base.SpecificLanguage(in s);
        }

        /// <summary>
        /// Parses IF, a condition, THEN, statements, any number of ELSEIF parts, an optional ELSE
        /// part and END IF. The head, up to and including the ELSEIF loop, must match in full;
        /// otherwise the rule resets and hands the input to RecoverIfStat. The ELSE part is tried
        /// first, and if it or the END IF after it fails, the rule returns to the point before ELSE
        /// and tries END IF alone.
        /// </summary>
        protected override SqlBaseIf IfStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            // Declared up front because the node is built in two places, after the ELSE attempt
            // and in the fallback without ELSE, and both need the head's results.
            Token ifToken = null;
            SqlExpr condition = null;
            Token thenToken = null;
            IList<ISqlStatement> statements = null;
            IList<SqlElseIf> elseIfs = null;
            SqlElse elseClause = null;
            Token endToken;
            Token endIfToken;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Set only once IF, the condition, THEN, the statement loop and the ELSEIF loop
                // have all run; any earlier mismatch leaves it false.
                var headMatched = false;
                if (c.c.MoveNext())
                {
                    var ifMatched = c.c.Value != null
                        && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IF_, this, default(RObjectType));
                    if (!ifMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ifToken = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var expression = this.Expression(ref fragment);
                        if (FT.MλIsFail(expression))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            condition = expression;
                            if (c.c.MoveNext())
                            {
                                var thenMatched = c.c.Value != null
                                    && c.c.Value.MλMatch<RObjectType>(AnsiTokens._THEN, this, default(RObjectType));
                                if (!thenMatched)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    thenToken = c.c.Value;
                                    // Zero statements after THEN are accepted; the loop commits
                                    // each statement that parses and stops at the first that does
                                    // not.
                                    var statementCount = statements == null ? 0 : statements.Count;
                                    while (true)
                                    {
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var statement = this.LanguageStatement(ref fragment, SemicolonFollow);
                                        if (FT.MλIsFail(statement))
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        c.c.Sync();
                                        c.c.Commit();
                                        M.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                                        statementCount = statements == null ? 0 : statements.Count;
                                    }
                                    M.SetLength<ISqlStatement>(statements, statementCount);

                                    // ELSEIF parts are collected the same way: each successful
                                    // ElseIf is committed, and the first failure is rolled back
                                    // and ends the loop.
                                    var elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
                                    while (true)
                                    {
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var elseIf = this.ElseIf(in fragment);
                                        if (FT.MλIsFail(elseIf))
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        c.c.Sync();
                                        c.c.Commit();
                                        M.AddBinding<SqlElseIf, SqlElseIf>(ref elseIfs, elseIf);
                                        elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
                                    }
                                    M.SetLength<SqlElseIf>(elseIfs, elseIfCount);
                                    headMatched = true;
                                }
                            }
                        }
                    }
                }

                if (!headMatched)
                {
                    c.c.Reset(rootIndex);
                    return RecoverIfStat(in s);
                }

                // Two marks are pushed: the inner one is consumed by the Else attempt, and the
                // outer one is where Restore returns when ELSE is missing or END IF does not
                // follow it. For IF x THEN s END IF, Else fails and rolls back the inner mark,
                // Restore goes to the outer mark, and END IF then matches with no ELSE part.
                c.c.Save();
                c.c.Save();
                var elseFragment = c.c.CreateFragment();
                var elseResult = this.Else(ref elseFragment);
                if (FT.MλIsFail(elseResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    elseClause = elseResult;
                    // With an ELSE part matched, END IF must follow directly; if it does not,
                    // control drops to the fallback below, which drops the ELSE part and tries END
                    // IF without it.
                    if (MatchIfStatEnd(ref c, out endToken, out endIfToken))
                    {
                        c.c.SyncParent();
                        return CreateIfStatement(ifToken, condition, thenToken, statements, elseIfs, elseClause, endToken, endIfToken);
                    }
                }
            }

            // Fallback without ELSE starts from the point after the head; elseClause is cleared
            // because a matched ELSE followed by a missing END IF has already set it.
            c.c.Restore();
            elseClause = null;
            if (MatchIfStatEnd(ref c, out endToken, out endIfToken))
            {
                c.c.SyncParent();
                return CreateIfStatement(ifToken, condition, thenToken, statements, elseIfs, elseClause, endToken, endIfToken);
            }
            // END IF was not found either way, so the outer mark is released, the cursor is reset
            // to the rule's start, and recovery is tried on the original fragment.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return RecoverIfStat(in s);
        }

        /// <summary>
        /// Reads END and then IF as two separate tokens. On false the out tokens carry no result:
        /// endToken may already hold END when the IF after it is missing, and the caller then uses
        /// neither.
        /// </summary>
        private bool MatchIfStatEnd(ref CursorForFragment<Token> c, out Token endToken, out Token endIfToken)
        {
            endToken = null;
            endIfToken = null;
            // Running out of tokens before END returns false so the caller can take its other
            // path.
            if (!c.c.MoveNext())
            {
                return false;
            }
            var endMatched = c.c.Value != null
                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._END_, this, default(RObjectType));
            if (!endMatched)
            {
                this.MλFailed(c.c.Value);
                return false;
            }
            this.MλMatched(c.c.Value);
            endToken = c.c.Value;
            if (!c.c.MoveNext())
            {
                return false;
            }
            var ifMatched = c.c.Value != null
                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IF_, this, default(RObjectType));
            if (!ifMatched)
            {
                this.MλFailed(c.c.Value);
                return false;
            }
            this.MλMatched(c.c.Value);
            endIfToken = c.c.Value;
            return true;
        }

        /// <summary>
        /// Delegates to the base class recovery, passing IfStatRecovery and SqlIfStatement.Factory,
        /// and turns a fail result into null so IfStat's callers see null on failure as with the
        /// other rules.
        /// </summary>
        private SqlIfStatement RecoverIfStat(in Fragment<Token> s)
        {
            var recovered = base.TryRecover<SqlIfStatement>(in s, IfStatRecovery, SqlIfStatement.Factory);
            if (!FT.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }

        /// <summary>
        /// Parses one ELSEIF part: the ElseIfStart sub-rule, a condition expression, THEN and zero
        /// or more language statements. It has no terminator of its own; the statement loop stops
        /// at whatever follows, which the enclosing IfStat reads next. Any failure resets to the
        /// start and returns null, which ends IfStat's ELSEIF loop.
        /// </summary>
        protected override SqlElseIf ElseIf(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var rootIndex = 0;
            IList<ISqlStatement> statements = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // The opening of the part comes from its own sub-rule, and that result is passed
                // to the node along with the condition.
                var elseIfStart = this.ElseIfStart(ref fragment);
                if (FT.MλIsFail(elseIfStart))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var condition = this.Expression(ref fragment);
                    if (FT.MλIsFail(condition))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext())
                        {
                            var thenMatched = c.c.Value != null
                                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._THEN, this, default(RObjectType));
                            if (!thenMatched)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var thenToken = c.c.Value;
                                var length = statements == null ? 0 : statements.Count;
                                while (true)
                                {
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    var statement = this.LanguageStatement(ref fragment, SemicolonFollow);
                                    if (FT.MλIsFail(statement))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    M.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                                    length = statements == null ? 0 : statements.Count;
                                }
                                M.SetLength<ISqlStatement>(statements, length);
                                c.c.SyncParent();
                                return CreateElseIf(elseIfStart, condition, thenToken, statements);
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
    }
}
