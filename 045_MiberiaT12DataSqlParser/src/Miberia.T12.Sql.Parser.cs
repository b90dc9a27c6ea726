/*
 * Overrides three statement rules of the base SQL parser (FOR, REPEAT and CASE) as backtracking
 * matchers over a token fragment. Each method allocates a cursor on the incoming fragment and
 * matches a leading keyword. It then parses each sub-rule on a child fragment taken at a save
 * point: the point is rolled back when the sub-rule fails, and synced and committed when it
 * succeeds. On a full match the parts go to a Create method after SyncParent. Otherwise the cursor
 * is reset to its root index, and a second pass matches the same keyword and hands the rest to
 * TryRecover with a rule-specific recovery delegate and node factory, returning null if that also
 * fails. Bits in a local stateToTry word record which optional or alternative branch has already
 * been tried, so each one is tried at most once.
 */
namespace Miberia.T12Data.Sql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using System.Collections.Generic;
    using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    
    
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches FOR, a name list, AS or IN, a for body and a loop body, and builds the node with
        /// CreateForStat; asToken holds whichever of AS or IN matched. SetLoopIsIdentFlag(false) is
        /// called right after FOR, and SetLoopIsIdentFlag(true) only after the loop body has
        /// parsed. A false return from either call abandons that pass.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlForStatement ForStat(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 records that the IN alternative has already been tested, so the loop below
            // tests it at most once.
            uint stateToTry = 0u;
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token forToken = null;
            Miberia.AnsiSql.AST.SqlNameList nameList = null;
            Miberia.AnsiSql.AST.SqlNameList list = null;
            global::Zenletia.Parsers.Coco.Token asToken = null;
            Miberia.AnsiSql.AST.SqlBaseForBody forBody = null;
            Miberia.AnsiSql.AST.SqlBaseForBody body = null;
            Miberia.AnsiSql.AST.SqlBaseLoopBody loopBody = null;
            Miberia.AnsiSql.AST.SqlBaseLoopBody loop = null;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> context;
            // parseBody asks the loop to parse the bodies after a matched keyword; tryAlternative
            // asks it to test IN on the current token without restoring first.
            bool parseBody = false;
            bool tryAlternative = false;
            // Set after a failed body parse so the cursor is restored before IN is tested.
            bool restore = false;
            bool parsed = false;
            // If no cursor can be allocated, the loop below is skipped and control goes on to the
            // recovery pass.
            if (!s.MλAlloc(ref cursor))
            {
                restore = false;
                tryAlternative = false;
            }
            else
            {
                // Kept so both failure exits can Reset the cursor to where this rule started.
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FOR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        forToken = cursor.c.Value;
                        if (base.SetLoopIsIdentFlag(false))
                        {
                            cursor.c.Save();
                            context = cursor.c.CreateFragment();
                            nameList = this.NameList(in context);
                            if (FailCheck.MatcherOps.MλIsFail(nameList))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                list = nameList;
                                // If no token follows the name list, neither flag is set, the loop
                                // is skipped and the recovery pass runs.
                                if (cursor.c.MoveNext())
                                {
                                    cursor.c.Save();
                                    // Clears bit 0 (4294967294 has every bit set but the lowest),
                                    // marking IN as not yet tested.
                                    stateToTry &= 4294967294u;
                                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        parseBody = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(cursor.c.Value);
                                        // AS did not match, so the loop tests IN on this same
                                        // token, with no Restore in between.
                                        tryAlternative = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs at most twice: once for the AS or IN branch that matched and, if its bodies
            // fail, once more to test IN, after which bit 0 blocks further tries. Example: for FOR
            // x IN ..., AS fails on the keyword and sets tryAlternative, so the loop matches IN on
            // that token and then parses both bodies.
            while (parseBody || tryAlternative)
            {
                tryAlternative = false;
                if (parseBody)
                {
                    parseBody = false;
                    // The current token is the keyword that just matched, AS or IN, and is kept
                    // for the node.
                    asToken = cursor.c.Value;
                    cursor.c.Save();
                    context = cursor.c.CreateFragment();
                    // The for body and the loop body are parsed one after the other, each from its
                    // own save point, so a failure in either one rolls back only that attempt.
                    forBody = this.ForStatBody(in context);
                    if (FailCheck.MatcherOps.MλIsFail(forBody))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        body = forBody;
                        cursor.c.Save();
                        context = cursor.c.CreateFragment();
                        loopBody = this.ForLoopBody(in context);
                        if (FailCheck.MatcherOps.MλIsFail(loopBody))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            loop = loopBody;
                            // Only when the flag can be set back to true does the statement count
                            // as parsed.
                            if (base.SetLoopIsIdentFlag(true))
                            {
                                parsed = true;
                                break;
                            }
                        }
                    }
                    // Reached when either body failed or the flag could not be set; the restore
                    // below happens before IN is tested.
                    restore = true;
                }
                if (restore)
                {
                    cursor.c.Restore();
                    restore = false;
                }
                // Bit 0 still clear means IN has not been tested; after the AS path fails, IN is
                // tested on the token the cursor holds after Restore.
                if ((stateToTry & 1u) == 0u)
                {
                    stateToTry |= 1u;
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        parseBody = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                // IN did not match or was already tested; with both flags now clear, the loop ends
                // and parsed stays false.
                cursor.c.Rollback();
            }
            if (parsed)
            {
                cursor.c.SyncParent();
                // The node gets the FOR token, the committed name list, the AS or IN token and
                // both bodies.
                return this.CreateForStat(forToken, list, asToken, body, loop);
            }
            // Full match failed: rewind to the rule's start for the recovery pass, which matches
            // FOR again.
            cursor.c.Reset(rootIndex);
            global::Zenletia.Parsers.Coco.Token recoverToken = null;
            Miberia.AnsiSql.AST.SqlForStatement forStatement = null;
            Miberia.AnsiSql.AST.SqlForStatement recovered = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FOR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        recoverToken = cursor.c.Value;
                        if (base.SetLoopIsIdentFlag(false))
                        {
                            cursor.c.Save();
                            context = cursor.c.CreateFragment();
                            // TryRecover gets the FOR token, the fragment after it,
                            // ForStatRecovery and the node factory; any non-failing result is
                            // returned once the flag is set back to true.
                            forStatement = base.TryRecover<Miberia.AnsiSql.AST.SqlForStatement>(recoverToken, in context, ForStatRecovery, Miberia.AnsiSql.AST.SqlForStatement.Factory);
                            if (FailCheck.MatcherOps.MλIsFail(forStatement))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                recovered = forStatement;
                                if (base.SetLoopIsIdentFlag(true))
                                {
                                    cursor.c.SyncParent();
                                    return recovered;
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // Null tells the caller that neither the full grammar nor recovery matched at this
            // position.
            return null;
        }
        
        /// <summary>
        /// Matches REPEAT followed by a repeat body and builds the node with CreateRepeat. If that
        /// fails, a second pass after REPEAT defers to TryRecover with RepeatStatRecovery. There
        /// are no alternatives here, so no state bits are kept.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlRepeat Repeat(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token repeatToken = null;
            Miberia.AnsiSql.AST.SqlRepeatBody repeatBody = null;
            Miberia.AnsiSql.AST.SqlRepeatBody body = null;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> context;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._REPEAT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        repeatToken = cursor.c.Value;
                        // The body is parsed from a save point so a failed body rolls back to just
                        // after REPEAT.
                        cursor.c.Save();
                        context = cursor.c.CreateFragment();
                        repeatBody = this.RepeatBody(in context);
                        if (FailCheck.MatcherOps.MλIsFail(repeatBody))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            body = repeatBody;
                            cursor.c.SyncParent();
                            return this.CreateRepeat(repeatToken, body);
                        }
                    }
                }
            }
            // Rewinds to the rule's start before the recovery pass repeats the REPEAT match.
            cursor.c.Reset(rootIndex);
            global::Zenletia.Parsers.Coco.Token recoverToken = null;
            Miberia.AnsiSql.AST.SqlRepeat repeatStatement = null;
            Miberia.AnsiSql.AST.SqlRepeat recovered = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._REPEAT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        recoverToken = cursor.c.Value;
                        cursor.c.Save();
                        context = cursor.c.CreateFragment();
                        // TryRecover receives the REPEAT token, the fragment after it,
                        // RepeatStatRecovery and the node factory.
                        repeatStatement = base.TryRecover<Miberia.AnsiSql.AST.SqlRepeat>(recoverToken, in context, RepeatStatRecovery, Miberia.AnsiSql.AST.SqlRepeat.Factory);
                        if (FailCheck.MatcherOps.MλIsFail(repeatStatement))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            recovered = repeatStatement;
                            cursor.c.SyncParent();
                            return recovered;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // Null means neither the full grammar nor recovery matched.
            return null;
        }
        
        /// <summary>
        /// Matches CASE, an optional operand expression, one or more WHEN clauses, an optional ELSE
        /// clause, the _END_ token and an optional closing CASE, then builds the node with
        /// CreateCaseStatement. stateToTry bits: 8 means the round without the expression has been
        /// taken, 4 that a WHEN matched in the current round, 2 that the try without ELSE has been
        /// taken, and 1 that the closing CASE is absent.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlCaseStatement CaseStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint stateToTry = 0u;
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token caseToken = null;
            Miberia.AnsiSql.AST.SqlExpr parsedExpression = null;
            Miberia.AnsiSql.AST.SqlExpr expression = null;
            Miberia.AnsiSql.AST.SqlCaseWhenStatement caseWhen = null;
            IList<SqlCaseWhenStatement> caseWhens = null;
            Miberia.AnsiSql.AST.SqlCaseElseStatement parsedElse = null;
            Miberia.AnsiSql.AST.SqlCaseElseStatement caseElse = null;
            global::Zenletia.Parsers.Coco.Token endToken = null;
            global::Zenletia.Parsers.Coco.Token closingCaseToken = null;
            // Saved copies let a dropped optional part go back to the value it had before it was
            // tried.
            global::Zenletia.Parsers.Coco.Token savedClosingCaseToken = closingCaseToken;
            Miberia.AnsiSql.AST.SqlCaseElseStatement savedElse = caseElse;
            int whenCount = 0;
            Miberia.AnsiSql.AST.SqlExpr savedExpression = expression;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> context;
            bool parsed = false;
            // With no cursor, parsed stays false and the method falls through to the recovery
            // pass.
            if (!s.MλAlloc(ref cursor))
            {
                stateToTry |= 1u;
                closingCaseToken = savedClosingCaseToken;
                parsed = false;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        caseToken = cursor.c.Value;
                        // This save point, taken right after CASE, is where Restore returns when
                        // the expression is dropped; the next Save is the one the expression
                        // attempt itself rolls back or commits.
                        cursor.c.Save();
                        // Clears bit 8 (mask 4294967287): the round without the expression has not
                        // been tried yet.
                        stateToTry &= 4294967287u;
                        savedExpression = expression;
                        cursor.c.Save();
                        context = cursor.c.CreateFragment();
                        parsedExpression = this.Expression(in context);
                        bool expressionDone = !FailCheck.MatcherOps.MλIsFail(parsedExpression);
                        if (!expressionDone)
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            expression = parsedExpression;
                        }
                        // Each round parses WHEN clauses and what follows them. A round either
                        // completes or restarts without the expression. Example: if CASE x is
                        // followed by no WHEN, or a later part fails, the second round restores to
                        // just after CASE and tries WHEN there; a failure in that second round
                        // ends the loop with bit 8 set and parsed false.
                        while (true)
                        {
                            if (!expressionDone)
                            {
                                // Bit 8 already set means the round without the expression also
                                // failed, so the statement fails.
                                if ((stateToTry & 8u) != 0u)
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                stateToTry |= 8u;
                                cursor.c.Restore();
                                expression = savedExpression;
                            }
                            expressionDone = false;
                            // Clears bit 4 (mask 4294967291) so this round can tell whether any
                            // WHEN matched.
                            stateToTry &= 4294967291u;
                            whenCount = caseWhens == null ? 0 : caseWhens.Count;
                            // Greedy loop: adds CaseWhen results to caseWhens until one fails; the
                            // failed attempt is rolled back, leaving the cursor after the last
                            // matched clause.
                            while (true)
                            {
                                cursor.c.Save();
                                context = cursor.c.CreateFragment();
                                caseWhen = this.CaseWhen(in context);
                                if (FailCheck.MatcherOps.MλIsFail(caseWhen))
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                MatcherOps.AddBinding(ref caseWhens, caseWhen);
                                stateToTry |= 4u;
                                whenCount = caseWhens == null ? 0 : caseWhens.Count;
                            }
                            // No WHEN in this round: at least one is required, so go back to the
                            // top, which either retries without the expression or gives up.
                            if ((stateToTry & 4u) == 0u)
                            {
                                continue;
                            }
                            // Trims caseWhens to whenCount, the count recorded after the last
                            // clause was added.
                            MatcherOps.SetLength(caseWhens, whenCount);
                            cursor.c.Save();
                            // Clears bit 2 (mask 4294967293); the save point taken just before is
                            // where Restore returns when ELSE is dropped.
                            stateToTry &= 4294967293u;
                            savedElse = caseElse;
                            cursor.c.Save();
                            context = cursor.c.CreateFragment();
                            parsedElse = this.CaseElse(in context);
                            bool elseDone = !FailCheck.MatcherOps.MλIsFail(parsedElse);
                            if (!elseDone)
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                caseElse = parsedElse;
                            }
                            // Tries the _END_ token after ELSE and, if that fails, once more with
                            // ELSE dropped. Failing both leaves this loop with parsed false, so
                            // the outer loop decides what happens next.
                            while (true)
                            {
                                if (!elseDone)
                                {
                                    // Bit 2 set means the try without ELSE has also failed.
                                    if ((stateToTry & 2u) != 0u)
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    stateToTry |= 2u;
                                    cursor.c.Restore();
                                    caseElse = savedElse;
                                }
                                elseDone = false;
                                // No token left: handled like a wrong token, so the loop retries
                                // without ELSE or gives up.
                                if (!cursor.c.MoveNext())
                                {
                                    continue;
                                }
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._END_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                                {
                                    this.MλFailed(cursor.c.Value);
                                    continue;
                                }
                                this.MλMatched(cursor.c.Value);
                                endToken = cursor.c.Value;
                                // Save point just after _END_, used by Restore if the next token
                                // is not CASE.
                                cursor.c.Save();
                                // Input ends right after _END_: the closing CASE is absent (bit 1)
                                // and the statement is complete.
                                if (!cursor.c.MoveNext())
                                {
                                    stateToTry |= 1u;
                                    parsed = true;
                                    break;
                                }
                                // Clears bit 0 before testing for the optional closing CASE.
                                stateToTry &= 4294967294u;
                                savedClosingCaseToken = closingCaseToken;
                                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    closingCaseToken = cursor.c.Value;
                                }
                                else
                                {
                                    this.MλFailed(cursor.c.Value);
                                    // Not CASE: restore to just after _END_ so that token is left
                                    // for the caller, and put closingCaseToken back to its
                                    // previous value.
                                    cursor.c.Restore();
                                    stateToTry |= 1u;
                                    closingCaseToken = savedClosingCaseToken;
                                }
                                parsed = true;
                                break;
                            }
                            // Without a complete match, the outer loop runs again and may retry
                            // without the expression.
                            if (parsed)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (parsed)
            {
                cursor.c.SyncParent();
                // The node gets the CASE token, the expression (null if it was dropped), the WHEN
                // list, the ELSE clause, the _END_ token and the optional closing CASE token.
                return this.CreateCaseStatement(caseToken, expression, caseWhens, caseElse, endToken, closingCaseToken);
            }
            // Full match failed: rewind to the rule's start before the recovery pass matches CASE
            // again.
            cursor.c.Reset(rootIndex);
            global::Zenletia.Parsers.Coco.Token recoverToken = null;
            Miberia.AnsiSql.AST.SqlCaseStatement caseStatement = null;
            Miberia.AnsiSql.AST.SqlCaseStatement recovered = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        recoverToken = cursor.c.Value;
                        cursor.c.Save();
                        context = cursor.c.CreateFragment();
                        // TryRecover receives the CASE token, the fragment after it,
                        // CaseStatRecovery and the node factory.
                        caseStatement = base.TryRecover<Miberia.AnsiSql.AST.SqlCaseStatement>(recoverToken, in context, CaseStatRecovery, Miberia.AnsiSql.AST.SqlCaseStatement.Factory);
                        if (FailCheck.MatcherOps.MλIsFail(caseStatement))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            recovered = caseStatement;
                            cursor.c.SyncParent();
                            return recovered;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // Null means neither the full grammar nor recovery matched at this position.
            return null;
        }
    }
}
