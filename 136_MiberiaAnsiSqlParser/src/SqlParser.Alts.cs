/*
 * Parses a group of SQL grammar rules (a table target, an identity restart option, IF/ELSEIF/ELSE
 * blocks, a savepoint clause and a CASE statement) by walking tokens through a cursor taken from
 * the incoming fragment. Each rule reads tokens with MoveNext, tests them with MλMatch against
 * Tokens constants, and reports each test through MλMatched or MλFailed. Sub-rules get their own
 * fragment from CreateFragment after a Save; a failing sub-rule is followed by Rollback, a
 * successful one by Sync and Commit. On success a rule calls SyncParent and builds its node with a
 * Create or To method; on failure it calls Reset with the start index and returns null or a
 * default value. IfStat and CaseStatement call ElseIf, Else and the case sub-rules, and retry
 * shorter forms by setting bit flags in matchBits0.
 */
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Collections;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Token = Zenletia.Parsers.Coco.Token;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Tries Name first and OnlyOuterSpec second, so tokens that parse as a name never reach
        /// OnlyOuterSpec. When both alternatives fail, the result is the default choice value.
        /// </summary>
        protected virtual Choice<SqlName, SqlOnlyOuterSpec> TargetTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int startIdx = 0;
            Fragment<Token> fragment;
            // Each alternative calls MλAlloc on the same fragment and records RootIndex, so both
            // begin from the same root index.
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlName name0 = Name(in fragment);
                if (FailOps.MλIsFail<SqlName>(name0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // A name is passed through ToReferencedName before it is wrapped in the
                    // choice; an OnlyOuterSpec result is wrapped as it is.
                    return (Choice<SqlName, SqlOnlyOuterSpec>)ToReferencedName(name0);
                }
            }
            // Reached only when Name failed or no cursor was allocated; it resets to where this
            // alternative began before the second one is tried.
            cursor.c.Reset(startIdx);

            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlOnlyOuterSpec name1 = OnlyOuterSpec(in fragment);
                if (FailOps.MλIsFail<SqlOnlyOuterSpec>(name1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlName, SqlOnlyOuterSpec>)name1;
                }
            }
            cursor.c.Reset(startIdx);
            // Failure here is reported as default(Choice<SqlName, SqlOnlyOuterSpec>) rather than
            // null, so callers test it through the fail check.
            return default(Choice<SqlName, SqlOnlyOuterSpec>);
        }

        /// <summary>
        /// Accepts CONTINUE IDENTITY or RESTART IDENTITY and passes the two keyword tokens to
        /// CreateIdentityColumnRestartOption. For RESTART IDENTITY, CONTINUE fails on the first
        /// token, the loop then tests RESTART against that same token, it matches, and the next
        /// pass reads IDENTITY and returns.
        /// </summary>
        protected virtual SqlIdentityColumnRestartOption IdentityColumnRestartOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint matchBits0 = 0;
            int startIdx = 0;
            Token p0 = null;
            Token p1 = null;
            bool keywordMatched = false;
            bool restore = true;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(startIdx);
                    return null;
                }
                cursor.c.Save();
                // Bit 1 of matchBits0 records that the RESTART alternative has been tried;
                // clearing it lets the loop below try that alternative exactly once.
                matchBits0 &= ~1u;
                keywordMatched = cursor.c.Value?.MλMatch(Tokens._CONTINUE, this, default(Matcher.RObjectType)) == true;
                if (keywordMatched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
                // restore is false when CONTINUE did not match, because no further token was read
                // after the Save; the first token is still current and RESTART can be tested on it
                // directly.
                restore = keywordMatched;
            }
            while (true)
            {
                if (keywordMatched)
                {
                    // p0 holds whichever keyword matched: CONTINUE on the first pass, RESTART on
                    // the second.
                    p0 = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch(Tokens._IDENTITY, this, default(Matcher.RObjectType)) == true)
                        {
                            MλMatched(cursor.c.Value);
                            p1 = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateIdentityColumnRestartOption(p0, p1);
                        }
                        MλFailed(cursor.c.Value);
                    }
                }
                // Restore pairs with the Save taken after the first token was read. It runs when a
                // keyword matched but IDENTITY did not, so that the RESTART test below sees the
                // first token again.
                if (restore)
                {
                    cursor.c.Restore();
                }
                restore = true;
                // A second failure, after RESTART was already tried, ends the rule. Example: for
                // CONTINUE WITH, WITH is not IDENTITY, the cursor is restored, RESTART fails on
                // CONTINUE, and the rule returns null.
                if ((matchBits0 & 1) != 0)
                {
                    break;
                }
                matchBits0 |= 1;
                // There is no MoveNext before this test, so RESTART is checked against the token
                // that is already current.
                keywordMatched = cursor.c.Value?.MλMatch(Tokens._RESTART, this, default(Matcher.RObjectType)) == true;
                if (!keywordMatched)
                {
                    MλFailed(cursor.c.Value);
                    break;
                }
                MλMatched(cursor.c.Value);
            }
            // Rollback closes the Save taken after the first token; Reset then returns the cursor
            // to startIdx before failure is reported.
            cursor.c.Rollback();
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Parses IF condition THEN statements, then any ELSEIF parts, an optional ELSE part and
        /// END IF, and passes every piece to CreateIfStatement. A missing IF, a failing condition
        /// or a missing THEN ends the rule at once with a reset to startIdx and null.
        /// </summary>
        protected virtual SqlBaseIf IfStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint matchBits0 = 0;
            int startIdx = 0;
            Token ifToken = null;
            SqlExpr condition = null;
            Token thenToken = null;
            IList<ISqlStatement> statements = null;
            IList<SqlElseIf> elseIfs = null;
            SqlElse elseClause = null;
            SqlElse savedElse = null;
            Token endToken = null;
            Token endIfToken = null;
            int statementCount = 0;
            int elseIfCount = 0;
            bool matchEnd = false;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(startIdx);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(Tokens._IF_, this, default(Matcher.RObjectType)) != true)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(startIdx);
                    return null;
                }
                MλMatched(cursor.c.Value);
                ifToken = cursor.c.Value;
                // This Save is closed by Rollback if Expression fails and by Sync and Commit if it
                // succeeds. Every sub-rule below uses the same pairing.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlExpr parsedCondition = Expression(in fragment);
                if (FailOps.MλIsFail<SqlExpr>(parsedCondition))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(startIdx);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                condition = parsedCondition;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(startIdx);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(Tokens._THEN, this, default(Matcher.RObjectType)) != true)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(startIdx);
                    return null;
                }
                MλMatched(cursor.c.Value);
                thenToken = cursor.c.Value;

                // statements is still null at this point, so the count starts at 0; the loop
                // recomputes it after each statement is added.
                statementCount = statements == null ? 0 : statements.Count;
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The body may hold zero statements: the loop ends at the first statement that
                    // fails, and that failure rolls back only its own Save. Body statements get
                    // IfBodyFollow, whereas Else passes EndIfFollow.
                    ISqlStatement statement = LanguageStatement(in fragment, IfBodyFollow);
                    if (FailOps.MλIsFail<ISqlStatement>(statement))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                    statementCount = statements == null ? 0 : statements.Count;
                }
                // SetLength receives the count taken after the last successful AddBinding;
                // statements stays null if no statement was parsed.
                BindingOps.SetLength<ISqlStatement>(statements, statementCount);

                // Follows the same pattern as the body: zero or more ELSEIF parts are collected
                // through AddBinding until ElseIf fails.
                elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlElseIf elseIf = ElseIf(in fragment);
                    if (FailOps.MλIsFail<SqlElseIf>(elseIf))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<SqlElseIf, SqlElseIf>(ref elseIfs, elseIf);
                    elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
                }
                BindingOps.SetLength<SqlElseIf>(elseIfs, elseIfCount);

                // This outer Save marks the point before the optional ELSE, so the END IF search
                // below can be retried without it. Bit 1 of matchBits0 marks that retry.
                cursor.c.Save();
                matchBits0 &= ~1u;
                // savedElse keeps the clause value from before the attempt (null here), so the
                // retry can drop a parsed ELSE.
                savedElse = elseClause;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlElse parsedElse = Else(in fragment);
                if (FailOps.MλIsFail<SqlElse>(parsedElse))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    elseClause = parsedElse;
                    // matchEnd is set only when ELSE parsed. The first loop pass then looks for
                    // END IF after it; without an ELSE, the first pass skips straight to the
                    // retry.
                    matchEnd = true;
                }
            }
            while (true)
            {
                // END and IF must both follow. A token that does not match, or the lack of a
                // token, falls through to the retry check.
                if (matchEnd && cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._END_, this, default(Matcher.RObjectType)) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        endToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._IF_, this, default(Matcher.RObjectType)) == true)
                            {
                                MλMatched(cursor.c.Value);
                                endIfToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                // elseIfs and elseClause are null here when no ELSEIF or ELSE part
                                // was parsed, since AddBinding was never called and the clause was
                                // never assigned.
                                return CreateIfStatement(ifToken, condition, thenToken, statements, elseIfs, elseClause, endToken, endIfToken);
                            }
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                // A second failure means END IF was not found either after the ELSE or without it,
                // so the whole statement fails.
                if ((matchBits0 & 1) != 0)
                {
                    break;
                }
                matchBits0 |= 1;
                // Goes back to the outer Save taken before ELSE, resets the else clause to its
                // saved value, and forces one more END IF attempt from that point.
                cursor.c.Restore();
                elseClause = savedElse;
                matchEnd = true;
            }
            // Rollback closes the outer Save taken before ELSE; Reset returns the cursor to
            // startIdx.
            cursor.c.Rollback();
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Parses one ELSEIF part: an ElseIfStart keyword, a condition Expression, THEN, and zero
        /// or more statements using IfBodyFollow, then builds the node with CreateElseIf. Any
        /// failure along the way resets to startIdx and returns null, which ends the ELSEIF loop in
        /// IfStat.
        /// </summary>
        protected virtual SqlElseIf ElseIf(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int startIdx = 0;
            ISqlElseIfStart elseIfStart = null;
            SqlExpr condition = null;
            Token thenToken = null;
            IList<ISqlStatement> statements = null;
            int statementCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                elseIfStart = ElseIfStart(in fragment);
                if (FailOps.MλIsFail<ISqlElseIfStart>(elseIfStart))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    condition = Expression(in fragment);
                    if (FailOps.MλIsFail<SqlExpr>(condition))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // THEN is read directly after the condition. A missing token or a
                        // different keyword fails the part, even though the start keyword and
                        // condition were already committed.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._THEN, this, default(Matcher.RObjectType)) != true)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                thenToken = cursor.c.Value;
                                statementCount = statements == null ? 0 : statements.Count;
                                while (true)
                                {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    ISqlStatement statement = LanguageStatement(in fragment, IfBodyFollow);
                                    if (FailOps.MλIsFail<ISqlStatement>(statement))
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                                    statementCount = statements == null ? 0 : statements.Count;
                                }
                                // As in IfStat, an empty body is accepted, and the part still
                                // succeeds with no statements.
                                BindingOps.SetLength<ISqlStatement>(statements, statementCount);
                                cursor.c.SyncParent();
                                return CreateElseIf(elseIfStart, condition, thenToken, statements);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Accepts either keyword spelling, testing ELSEIF first and ELSIF second. It records which
        /// one matched by calling CreateElseIfStartDefinition or CreateElsIfStartDefinition.
        /// </summary>
        protected virtual ISqlElseIfStart ElseIfStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int startIdx = 0;
            Token p0 = null;
            Token p1 = null;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._ELSEIF, this, default(Matcher.RObjectType)) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        p0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateElseIfStartDefinition(p0);
                    }
                }
            }
            // Resets before the ELSIF alternative so both keywords are tested against the same
            // first token.
            cursor.c.Reset(startIdx);

            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._ELSIF, this, default(Matcher.RObjectType)) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        p1 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateElsIfStartDefinition(p1);
                    }
                }
            }
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Parses ELSE followed by zero or more statements. Unlike the IF and ELSEIF bodies, it
        /// passes EndIfFollow to LanguageStatement. ELSE with no statements still returns a node
        /// from CreateElse.
        /// </summary>
        protected virtual SqlElse Else(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int startIdx = 0;
            Token p0 = null;
            IList<ISqlStatement> statements = null;
            int statementCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._ELSE, this, default(Matcher.RObjectType)) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        p0 = cursor.c.Value;
                        statementCount = statements == null ? 0 : statements.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            ISqlStatement statement = LanguageStatement(in fragment, EndIfFollow);
                            if (FailOps.MλIsFail<ISqlStatement>(statement))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                            statementCount = statements == null ? 0 : statements.Count;
                        }
                        BindingOps.SetLength<ISqlStatement>(statements, statementCount);
                        cursor.c.SyncParent();
                        return CreateElse(p0, statements);
                    }
                }
            }
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Requires TO, then SAVEPOINT, then a Name, in that order; the two keyword tokens and the
        /// name go to CreateSavepointClause. Any missing piece resets to startIdx and returns null.
        /// </summary>
        protected virtual SqlSavepointClause SavepointClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int startIdx = 0;
            Token p0 = null;
            Token p1 = null;
            SqlName name0 = null;
            if (s.MλAlloc(ref cursor))
            {
                startIdx = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._TO_, this, default(Matcher.RObjectType)) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        p0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._SAVEPOINT, this, default(Matcher.RObjectType)) != true)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                p1 = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                name0 = Name(in fragment);
                                if (FailOps.MλIsFail<SqlName>(name0))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateSavepointClause(p0, p1, name0);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(startIdx);
            return null;
        }

        /// <summary>
        /// Parses CASE, an optional operand Expression, one or more CaseWhen parts, an optional
        /// CaseElse, END, and an optional trailing CASE. Three bits in matchBits0 drive the
        /// retries: 8 for the operand, 4 for at least one WHEN, and 2 for the ELSE.
        /// </summary>
        protected virtual SqlCaseStatement CaseStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint matchBits0 = 0;
            int startIdx = 0;
            Token caseToken = null;
            SqlExpr condition = null;
            SqlExpr savedCondition = null;
            IList<SqlCaseWhenStatement> whens = null;
            SqlCaseElseStatement elseClause = null;
            SqlCaseElseStatement savedElse = null;
            Token endToken = null;
            Token endCaseToken = null;
            Token savedEndCase = null;
            int whenCount = 0;
            // This path runs when the fragment cannot give a cursor. No token can be read, so
            // the statement fails.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            startIdx = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(startIdx);
                return null;
            }
            if (cursor.c.Value?.MλMatch(Tokens._CASE, this, default(Matcher.RObjectType)) != true)
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(startIdx);
                return null;
            }
            MλMatched(cursor.c.Value);
            caseToken = cursor.c.Value;
            // This outer Save sits just after the CASE keyword; the retry without an operand
            // restores to this point.
            cursor.c.Save();
            // Bit 8 set means the attempt without an operand has begun, and the next failure after
            // that ends the rule.
            matchBits0 &= ~8u;
            savedCondition = condition;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlExpr parsedCondition = Expression(in fragment);
            // parseWhens is false when the operand failed, so the first loop pass goes straight to
            // the retry without an operand.
            bool parseWhens;
            if (FailOps.MλIsFail<SqlExpr>(parsedCondition))
            {
                cursor.c.Rollback();
                parseWhens = false;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                condition = parsedCondition;
                parseWhens = true;
            }
            while (true)
            {
                if (parseWhens)
                {
                    // Bit 4 is cleared on each pass and set by any successful CaseWhen, so each
                    // attempt needs at least one WHEN of its own.
                    matchBits0 &= ~4u;
                    whenCount = whens == null ? 0 : whens.Count;
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlCaseWhenStatement when = CaseWhen(in fragment);
                        if (FailOps.MλIsFail<SqlCaseWhenStatement>(when))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        BindingOps.AddBinding<SqlCaseWhenStatement, SqlCaseWhenStatement>(ref whens, when);
                        matchBits0 |= 4;
                        whenCount = whens == null ? 0 : whens.Count;
                    }
                    // If no WHEN parsed in this attempt, ELSE and END are not tried, and control
                    // drops to the operand check below.
                    if ((matchBits0 & 4) != 0)
                    {
                        BindingOps.SetLength<SqlCaseWhenStatement>(whens, whenCount);
                        // Uses the same scheme as the ELSE in IfStat: this Save marks the point
                        // before CaseElse, savedElse keeps the earlier clause, and bit 2 marks the
                        // retry of END without the ELSE.
                        cursor.c.Save();
                        matchBits0 &= ~2u;
                        savedElse = elseClause;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlCaseElseStatement parsedElse = CaseElse(in fragment);
                        bool matchEnd;
                        if (FailOps.MλIsFail<SqlCaseElseStatement>(parsedElse))
                        {
                            cursor.c.Rollback();
                            matchEnd = false;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            elseClause = parsedElse;
                            matchEnd = true;
                        }
                        while (true)
                        {
                            if (matchEnd && cursor.c.MoveNext())
                            {
                                if (cursor.c.Value?.MλMatch(Tokens._END_, this, default(Matcher.RObjectType)) != true)
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    endToken = cursor.c.Value;
                                    // This Save comes before the optional trailing CASE. If the
                                    // next token is not CASE, the cursor is restored and
                                    // endCaseToken returns to its saved value, so END alone still
                                    // completes the statement. At the end of input, endCaseToken
                                    // also keeps its earlier value.
                                    cursor.c.Save();
                                    if (cursor.c.MoveNext())
                                    {
                                        savedEndCase = endCaseToken;
                                        if (cursor.c.Value?.MλMatch(Tokens._CASE, this, default(Matcher.RObjectType)) == true)
                                        {
                                            MλMatched(cursor.c.Value);
                                            endCaseToken = cursor.c.Value;
                                        }
                                        else
                                        {
                                            MλFailed(cursor.c.Value);
                                            cursor.c.Restore();
                                            endCaseToken = savedEndCase;
                                        }
                                    }
                                    cursor.c.SyncParent();
                                    // endCaseToken is null when END is not followed by CASE, and
                                    // elseClause is null when no ELSE was kept.
                                    return CreateCaseStatement(caseToken, condition, whens, elseClause, endToken, endCaseToken);
                                }
                            }
                            // On a second END failure, Rollback closes the Save taken before ELSE,
                            // and control moves on to the operand retry.
                            if ((matchBits0 & 2) != 0)
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            matchBits0 |= 2;
                            cursor.c.Restore();
                            elseClause = savedElse;
                            matchEnd = true;
                        }
                    }
                }
                // Bit 8 already set means the form without an operand failed too, so the rule
                // fails.
                if ((matchBits0 & 8) != 0)
                {
                    cursor.c.Rollback();
                    break;
                }
                matchBits0 |= 8;
                // Retries from the point just after CASE, with condition reset to its saved value
                // (null), and treats the following tokens as WHEN parts. Example: for CASE WHEN a
                // THEN b END, if no operand parses, this second pass succeeds with a null
                // condition.
                cursor.c.Restore();
                condition = savedCondition;
                parseWhens = true;
            }
            cursor.c.Reset(startIdx);
            return null;
        }
    }
}
