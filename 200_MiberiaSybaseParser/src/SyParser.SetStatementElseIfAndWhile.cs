/*
 * Overrides five rules of the inherited T-SQL parser so that they first try dialect-specific token
 * sequences and fall back to the base rule when those don't match. Each override follows the same
 * pattern. It claims a cursor over the fragment with MλAlloc and matches tokens one by one,
 * reporting each through MλMatched or MλFailed. It calls sub-rules between a Save and either a
 * Rollback or a Sync plus Commit. It finishes with SyncParent and a Create call on success. On any
 * failure it resets the cursor to its root and returns the base result for the same fragment.
 * SetStatement chains three alternatives, and ElseIf builds on ElseIfStart.
 */
namespace Miberia.Sybase.Parser
{
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Transact.Parser;
    using Miberia.Transact.Sql.Ast;
    using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using FollowSet = Zenletia.Common.Tools.Parser.FollowSet;
    using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using TSqlTokens = Miberia.Transact.Parser.Tokens;

    public partial class SyParser : TSqlParser
    {
        /// <summary>
        /// Tries three alternatives in order and returns the first that succeeds. The first is SET
        /// [TEMPORARY] OPTION name = expression. The second is SET name followed by an assignment
        /// operator and an expression. The third is whatever the base TSqlParser rule accepts.
        /// </summary>
        protected override TSqlSetStatement SetStatement(in Fragment<Token> s)
        {
            var m1 = default(CursorForFragment<Token>);
            var root = 0;
            Token tok_SET = null;
            Token tok_TEMPORARY = null;
            Token tok_OPTION = null;
            SqlName name = null;
            Token tok_EQ = null;
            SqlExpr expr = null;
            // First alternative. Its token variables stay null unless matched, so a null
            // tok_TEMPORARY in the result means the keyword was absent.
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                if (m1.c.MoveNext())
                {
                    if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._SET, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(m1.c.Value);
                    }
                    else
                    {
                        this.MλMatched(m1.c.Value);
                        tok_SET = m1.c.Value;
                        m1.c.Save();
                        // The loop runs at most twice. The first pass requires TEMPORARY when a
                        // token follows SET, and the second pass skips it. For "SET OPTION x = 1",
                        // the first pass fails on OPTION where TEMPORARY was expected, then
                        // restarts after SET and matches OPTION directly. If nothing follows SET,
                        // lastAttempt starts true and only the pass without TEMPORARY runs.
                        var withTemporary = m1.c.MoveNext();
                        var lastAttempt = !withTemporary;
                        while (true)
                        {
                            var matched = true;
                            if (withTemporary)
                            {
                                // A mismatch here only clears matched, so the OPTION check is
                                // skipped and control falls through to the retry logic below.
                                if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._TEMPORARY, this, default(RObjectType)) != true)
                                {
                                    this.MλFailed(m1.c.Value);
                                    matched = false;
                                }
                                else
                                {
                                    this.MλMatched(m1.c.Value);
                                    tok_TEMPORARY = m1.c.Value;
                                }
                            }
                            if (matched && m1.c.MoveNext())
                            {
                                if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._OPTION, this, default(RObjectType)) != true)
                                {
                                    this.MλFailed(m1.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(m1.c.Value);
                                    tok_OPTION = m1.c.Value;
                                    m1.c.Save();
                                    // The name and the expression are full sub-rules, not single
                                    // tokens. A failure in either is rolled back and ends this
                                    // pass without returning.
                                    var m = this.Name(m1.c.CreateFragment());
                                    if (FailTestOps.MλIsFail(m))
                                    {
                                        m1.c.Rollback();
                                    }
                                    else
                                    {
                                        m1.c.Sync();
                                        m1.c.Commit();
                                        name = m;
                                        if (m1.c.MoveNext())
                                        {
                                            if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType)) != true)
                                            {
                                                this.MλFailed(m1.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(m1.c.Value);
                                                tok_EQ = m1.c.Value;
                                                m1.c.Save();
                                                var m0 = this.Expression(m1.c.CreateFragment());
                                                if (FailTestOps.MλIsFail(m0))
                                                {
                                                    m1.c.Rollback();
                                                }
                                                else
                                                {
                                                    m1.c.Sync();
                                                    m1.c.Commit();
                                                    expr = m0;
                                                    m1.c.SyncParent();
                                                    // Reached only when SET, OPTION, name, = and
                                                    // expression all matched in sequence. tok_TEMPORARY
                                                    // is the matched token on the first pass and null on
                                                    // the second.
                                                    return CreateSetTemporaryOptionStatement(tok_SET, tok_TEMPORARY, tok_OPTION, name, tok_EQ, expr);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // After a failed pass without TEMPORARY, both forms of this
                            // alternative are exhausted, so the loop exits and the second
                            // alternative is tried.
                            if (lastAttempt)
                            {
                                m1.c.Rollback();
                                break;
                            }
                            // Returns to the position saved right after SET, so the second pass
                            // reads OPTION from the token following SET.
                            m1.c.Restore();
                            // Clears any TEMPORARY matched in the failed first pass so the second
                            // pass can't report it.
                            tok_TEMPORARY = null;
                            withTemporary = false;
                            lastAttempt = true;
                        }
                    }
                }
            }
            // Returns the cursor to where this rule began before the second alternative re-reads
            // SET from the start of the fragment.
            m1.c.Reset(root);
            Token tok_SET0 = null;
            SqlName name0 = null;
            Token tok_ASSIGN = null;
            SqlExpr expr0 = null;
            // Second alternative. The name is matched first, then one of the assignment operators
            // listed below, then the value.
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                if (m1.c.MoveNext())
                {
                    if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._SET, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(m1.c.Value);
                    }
                    else
                    {
                        this.MλMatched(m1.c.Value);
                        tok_SET0 = m1.c.Value;
                        m1.c.Save();
                        var m = this.Name(m1.c.CreateFragment());
                        if (FailTestOps.MλIsFail(m))
                        {
                            m1.c.Rollback();
                        }
                        else
                        {
                            m1.c.Sync();
                            m1.c.Commit();
                            name0 = m;
                            if (m1.c.MoveNext())
                            {
                                m1.c.Save();
                                // Candidates are tried in this order against the same token, with
                                // = taken from the ANSI token set and the compound operators such
                                // as += from the T-SQL set. Only one can match a given token, so
                                // the order affects how many MλFailed reports are made before a
                                // hit.
                                var assignments = new[]
                                {
                                    SqlTokens._EQ,
                                    TSqlTokens._ADDASSGN,
                                    TSqlTokens._SUBTRACTASSGN,
                                    TSqlTokens._MULTIPLYASSGN,
                                    TSqlTokens._DIVIDEASSGN,
                                    TSqlTokens._MODULUSASSGN,
                                    TSqlTokens._BITWISEANDASSGN,
                                    TSqlTokens._BITWISEEXCLUSIVEORASSGN,
                                    TSqlTokens._BITWISEORASSGN,
                                };
                                foreach (var assignment in assignments)
                                {
                                    // A non-matching operator does not move the cursor, so the
                                    // next candidate is compared with the same token.
                                    if (m1.c.Value?.MλMatch<RObjectType>(assignment, this, default(RObjectType)) != true)
                                    {
                                        this.MλFailed(m1.c.Value);
                                        continue;
                                    }
                                    this.MλMatched(m1.c.Value);
                                    tok_ASSIGN = m1.c.Value;
                                    m1.c.Save();
                                    // Calls the TSqlParser implementations of the value rule and
                                    // the node factory directly through base. Any override of
                                    // those members in this class or a subclass is bypassed for
                                    // this alternative.
                                    var m0 = base.SetLocalVariableStatementExpr(m1.c.CreateFragment());
                                    if (!FailTestOps.MλIsFail(m0))
                                    {
                                        m1.c.Sync();
                                        m1.c.Commit();
                                        expr0 = m0;
                                        m1.c.SyncParent();
                                        return base.CreateSetLocalVariableStatement(tok_SET0, name0, tok_ASSIGN, expr0);
                                    }
                                    // The operator matched but no value followed. The cursor is
                                    // rolled back and restored to the operator token so the
                                    // remaining candidates can still be tested, although none of
                                    // them can match the same token.
                                    m1.c.Rollback();
                                    m1.c.Restore();
                                }
                                // Runs when no candidate produced a statement, after which the
                                // base rule gets the whole fragment.
                                m1.c.Rollback();
                            }
                        }
                    }
                }
            }
            m1.c.Reset(root);
            // Third alternative. The original fragment is passed, so the base rule starts from the
            // same position as this method did.
            return base.SetStatement(in s);
        }

        /// <summary>
        /// Accepts the single ELSEIF token as the start of an else-if branch and otherwise defers
        /// to the base rule.
        /// </summary>
        protected override ISqlElseIfStart ElseIfStart(in Fragment<Token> s)
        {
            var m1 = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                if (m1.c.MoveNext())
                {
                    if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._ELSEIF, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(m1.c.Value);
                    }
                    else
                    {
                        this.MλMatched(m1.c.Value);
                        var tok_ELSEIF = m1.c.Value;
                        m1.c.SyncParent();
                        return this.CreateElseIfStartDefinition(tok_ELSEIF);
                    }
                }
            }
            m1.c.Reset(root);
            return base.ElseIfStart(in s);
        }

        /// <summary>
        /// Parses an ELSEIF-style start, a condition, THEN and a body of zero or more statements.
        /// The start goes through the virtual ElseIfStart, so the override above is used.
        /// </summary>
        protected override SqlElseIf ElseIf(in Fragment<Token> s)
        {
            var m1 = default(CursorForFragment<Token>);
            var root = 0;
            ISqlElseIfStart sqlElseIfStart = null;
            SqlExpr sqlBooleanExpression = null;
            Token tok_THEN = null;
            IList<ISqlStatement> sqlBodyStatement0 = null;
            int sqlBodyStatement_Capacity = 0;
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                m1.c.Save();
                var m = this.ElseIfStart(m1.c.CreateFragment());
                if (FailTestOps.MλIsFail(m))
                {
                    m1.c.Rollback();
                }
                else
                {
                    m1.c.Sync();
                    m1.c.Commit();
                    sqlElseIfStart = m;
                    m1.c.Save();
                    var m0 = this.Expression(m1.c.CreateFragment());
                    if (FailTestOps.MλIsFail(m0))
                    {
                        m1.c.Rollback();
                    }
                    else
                    {
                        m1.c.Sync();
                        m1.c.Commit();
                        sqlBooleanExpression = m0;
                        // A missing or different token after the condition makes the whole rule
                        // fall back to the base ElseIf, even though the start and condition
                        // matched.
                        if (m1.c.MoveNext())
                        {
                            if (m1.c.Value?.MλMatch<RObjectType>(SqlTokens._THEN, this, default(RObjectType)) != true)
                            {
                                this.MλFailed(m1.c.Value);
                            }
                            else
                            {
                                this.MλMatched(m1.c.Value);
                                tok_THEN = m1.c.Value;
                                sqlBodyStatement_Capacity = sqlBodyStatement0 == null ? 0 : sqlBodyStatement0.Count;
                                // Collects statements greedily until LanguageStatement fails. That
                                // failure is rolled back and ends the body without failing the
                                // rule, so an empty body is accepted.
                                while (true)
                                {
                                    m1.c.Save();
                                    var m2 = this.LanguageStatement(m1.c.CreateFragment(), default(FollowSet));
                                    if (FailTestOps.MλIsFail(m2))
                                    {
                                        m1.c.Rollback();
                                        break;
                                    }
                                    m1.c.Sync();
                                    m1.c.Commit();
                                    MatcherOps.AddBinding(ref sqlBodyStatement0, m2);
                                    // Tracks the list count after each addition. With three body
                                    // statements the count is 3 when the loop ends, and SetLength
                                    // receives 3.
                                    sqlBodyStatement_Capacity = sqlBodyStatement0 == null ? 0 : sqlBodyStatement0.Count;
                                }
                                MatcherOps.SetLength(sqlBodyStatement0, sqlBodyStatement_Capacity);
                                m1.c.SyncParent();
                                // When no statement matched, AddBinding never ran, so the body
                                // list passed here is still null rather than empty.
                                return this.CreateElseIf(sqlElseIfStart, sqlBooleanExpression, tok_THEN, sqlBodyStatement0);
                            }
                        }
                    }
                }
            }
            m1.c.Reset(root);
            return base.ElseIf(in s);
        }

        /// <summary>
        /// Only a deterministic characteristic is handled here. Any other routine characteristic is
        /// left to the base rule.
        /// </summary>
        protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s)
        {
            var m1 = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                m1.c.Save();
                var m = this.DeterministicCharacteristic(m1.c.CreateFragment());
                if (FailTestOps.MλIsFail(m))
                {
                    m1.c.Rollback();
                }
                else
                {
                    m1.c.Sync();
                    m1.c.Commit();
                    SqlDeterministicCharacteristic sqlDeterministicCharacteristic = m;
                    m1.c.SyncParent();
                    return sqlDeterministicCharacteristic;
                }
            }
            m1.c.Reset(root);
            return base.RoutineCharacteristics(in s);
        }

        /// <summary>
        /// Tries the general LoopBody rule for a WHILE body and uses the base WhileBody only when
        /// that fails.
        /// </summary>
        protected override SqlBaseLoopBody WhileBody(in Fragment<Token> s)
        {
            var m1 = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref m1))
            {
                root = m1.c.RootIndex;
                m1.c.Save();
                var m = this.LoopBody(m1.c.CreateFragment());
                if (FailTestOps.MλIsFail(m))
                {
                    m1.c.Rollback();
                }
                else
                {
                    m1.c.Sync();
                    m1.c.Commit();
                    SqlLoopBody sqlLoopBody = m;
                    m1.c.SyncParent();
                    return sqlLoopBody;
                }
            }
            m1.c.Reset(root);
            return base.WhileBody(in s);
        }
    }
}
