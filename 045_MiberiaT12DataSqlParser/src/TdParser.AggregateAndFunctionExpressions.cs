/*
 * Parses the dialect's aggregate calls, TRIM operands, generic function calls, cast source
 * operands and the cursor WITH/WITHOUT RETURN clause as backtracking recursive-descent rules over
 * a token fragment. Every rule allocates a cursor from its input fragment, records the cursor's
 * root index, and tries its alternatives in a fixed order. A sub-rule gets a fragment from the
 * cursor after Save; its result is kept with Sync and Commit, or dropped with Rollback. A rule
 * that matches calls SyncParent and returns a node from a Create… factory; one that fails calls
 * Reset with the recorded index and returns null or defers to the base parser. In the rules with
 * optional parts, bits in a local _e_mask record which "without this part" retries have already
 * been taken.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries RankFunction, QuantileFunction, CSumFunction, HashampFunction and then
        /// T12GeneralSetFunction, returning the first result that is not a failure. Only if all
        /// five fail does the inherited SqlParser rule get the input. The order matters when two
        /// rules can match the same leading tokens: the earlier one wins even if a later one would
        /// consume more, so inserting a new alternative changes which one wins in such overlaps.
        /// </summary>
        protected override SqlExpr AggregateFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            // Root index of the most recently allocated cursor; each alternative overwrites it,
            // and Reset rewinds to it so the next alternative starts from the beginning of the
            // fragment.
            var pushPopIndex = 0;
            {
                // Each alternative allocates again from the same fragment s, so a failed attempt
                // leaves no consumed tokens behind for the next one.
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr expr = RankFunction(cursor.c.CreateFragment());
                    // On failure the sub-rule's save point is rolled back; on success Sync, Commit
                    // and SyncParent run in that order before the result is returned to the
                    // caller.
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expr;
                    }
                }
                // Runs whether or not allocation succeeded, rewinding to the last recorded root
                // index before the next alternative.
                cursor.c.Reset(pushPopIndex);
            }
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr expr = QuantileFunction(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expr;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr expr = CSumFunction(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expr;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr expr = HashampFunction(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expr;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    // The more specific TdGeneralSetFunction result is returned here as a SqlExpr.
                    TdGeneralSetFunction expr = T12GeneralSetFunction(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expr;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            // Fallback to the inherited rule; every attempt above ended with Reset, so it reads
            // the fragment from its first token.
            return base.AggregateFunction(in s);
        }

        /// <summary>
        /// Parses an optional TrimOperandsSpec, an optional character-set keyword and a required
        /// Expression. The attempts run in this order until the expression matches: spec+cset+expr,
        /// spec+expr, cset+expr, expr. Any absent part reaches CreateTdTrimOperands as null. Bit 2
        /// of _e_mask marks that the no-spec pass has been taken and bit 1 the no-cset retry; bit 1
        /// is cleared whenever a new cset attempt starts, so each spec choice gets both cset
        /// choices.
        /// </summary>
        protected override SqlTrimOperands TrimOperands(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            uint _e_mask = 0;
            SqlTrimOperandsSpec local_list = null;
            TdCharacterSetKeyword local_cset = null;
            SqlExpr local_strExpr = null;
            // Values put back when an optional part is dropped; both start null, so dropping a
            // part clears it.
            var saved_cset = local_cset;
            var saved_list = local_list;
            // Set when an optional part has just failed, so the loops skip directly to the branch
            // without that part.
            var retryCset = false;
            var retryList = false;
            if (s.MλAlloc(ref cursor))
            {
                pushPopIndex = cursor.c.RootIndex;
                // Outer save point; the Restore at the bottom of the outer loop returns here when
                // the spec is dropped.
                cursor.c.Save();
                _e_mask &= ~2u;
                saved_list = local_list;
                cursor.c.Save();
                SqlTrimOperandsSpec list = TrimOperandsSpec(cursor.c.CreateFragment());
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(list))
                {
                    cursor.c.Rollback();
                    // A failed spec skips the cset and expression attempts for this pass and goes
                    // straight to the no-spec retry at the bottom of the outer loop.
                    retryList = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    local_list = list;
                }
            }
            else
            {
                retryCset = true;
            }
            while (true)
            {
                // Skipped while retryList is set, so after a failed spec control falls through to
                // the outer retry.
                if (!retryCset && !retryList)
                {
                    // Save point that the no-cset retry restores to; clearing bit 1 re-enables
                    // that retry for the current spec choice.
                    cursor.c.Save();
                    _e_mask &= ~1u;
                    saved_cset = local_cset;
                    cursor.c.Save();
                    TdCharacterSetKeyword cset = CharacterSetKeywordValue(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(cset))
                    {
                        cursor.c.Rollback();
                        // A failed cset makes the inner loop skip the expression attempt and go
                        // directly to the retry without a cset.
                        retryCset = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        local_cset = cset;
                    }
                }
                if (!retryList)
                {
                    // Tries the expression after the current cset choice, then at most once more
                    // with the cset dropped.
                    while (true)
                    {
                        if (!retryCset)
                        {
                            cursor.c.Save();
                            SqlExpr strExpr = Expression(cursor.c.CreateFragment());
                            if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(strExpr))
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                local_strExpr = strExpr;
                                cursor.c.SyncParent();
                                // The node receives whichever of spec and cset are still set at
                                // this point, and null for the others.
                                return CreateTdTrimOperands(local_list, local_cset, local_strExpr);
                            }
                            cursor.c.Rollback();
                        }
                        retryCset = false;
                        // First failure for this spec choice: return to before the cset and try
                        // the expression alone. Example: the spec matches, a cset matches and the
                        // expression after it fails; bit 1 is 0, so it becomes 1, the cursor is
                        // restored, local_cset goes back to null and the expression is retried
                        // right after the spec.
                        if ((_e_mask & 1) == 0)
                        {
                            _e_mask |= 1;
                            cursor.c.Restore();
                            local_cset = saved_cset;
                            continue;
                        }
                        // Both cset choices failed for the current spec choice.
                        cursor.c.Rollback();
                        break;
                    }
                }
                retryList = false;
                // Retries the whole sequence once without the spec; the next outer pass attempts
                // the cset and expression again from the restored position.
                if ((_e_mask & 2) == 0)
                {
                    _e_mask |= 2;
                    cursor.c.Restore();
                    local_list = saved_list;
                    continue;
                }
                // All four combinations failed: rewind to the fragment root and report no match.
                cursor.c.Rollback();
                cursor.c.Reset(pushPopIndex);
                return null;
            }
        }

        /// <summary>
        /// Parses a keyword, '(', an optional SetQuantifier, an Expression and ')', where the
        /// keyword is one of AVE, AVERAGE, KURTOSIS, MAXIMUM, MINIMUM or SKEW, tried in that order
        /// against the first token. Bits 2, 4, 8, 16 and 32 of _e_mask mark AVERAGE through SKEW as
        /// tried, and bit 1 marks the no-quantifier retry. For a keyword that matches, the body is
        /// tried first with a quantifier and then without one; only when both fail does the next
        /// keyword get its turn.
        /// </summary>
        protected TdGeneralSetFunction T12GeneralSetFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            uint _e_mask = 0;
            Token aveTkn = null;
            Token lparTkn = null;
            SqlSetQuantifier local_setq = null;
            SqlExpr local_operand1 = null;
            Token local_rparTkn = null;
            var saved_setq = local_setq;
            var keywordMatched = false;
            var retrySetq = false;
            if (s.MλAlloc(ref cursor))
            {
                pushPopIndex = cursor.c.RootIndex;
                // An empty fragment fails before any save point is made.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(pushPopIndex);
                    return null;
                }
                // Save point at the keyword token; every later Restore returns here, so each
                // keyword test sees the same first token.
                cursor.c.Save();
                _e_mask &= ~32u;
                _e_mask &= ~16u;
                _e_mask &= ~8u;
                _e_mask &= ~4u;
                _e_mask &= ~2u;
                // Each token comparison in this file reports the token through MλMatched on a
                // match or MλFailed on a miss.
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._AVE, this, default(RObjectType));
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                retrySetq = true;
            }
            while (true)
            {
                var restore = false;
                if (keywordMatched || retrySetq)
                {
                    var tryOperand = false;
                    if (keywordMatched)
                    {
                        // Holds whichever keyword matched, not only AVE, and is passed to the
                        // factory as the function-name token.
                        aveTkn = cursor.c.Value;
                        var lparMatched = false;
                        if (cursor.c.MoveNext())
                        {
                            lparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                            if (lparMatched)
                            {
                                this.MλMatched(cursor.c.Value);
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                        // Without '(' right after the keyword this keyword cannot form the call,
                        // so the cursor is restored and the next keyword is tested.
                        if (lparMatched)
                        {
                            lparTkn = cursor.c.Value;
                            // Save point just after '('; the no-quantifier retry restores here.
                            cursor.c.Save();
                            _e_mask &= ~1u;
                            saved_setq = local_setq;
                            cursor.c.Save();
                            SqlSetQuantifier setq = SetQuantifier(cursor.c.CreateFragment());
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(setq))
                            {
                                // A missing quantifier leaves tryOperand false, so the inner loop
                                // goes straight to the retry, which parses the expression right
                                // after '('.
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                local_setq = setq;
                                tryOperand = true;
                            }
                        }
                        else
                        {
                            restore = true;
                        }
                    }
                    if (!restore)
                    {
                        while (true)
                        {
                            if (tryOperand)
                            {
                                cursor.c.Save();
                                SqlExpr operand1 = Expression(cursor.c.CreateFragment());
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(operand1))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    local_operand1 = operand1;
                                    // ')' must be the very next token after the expression;
                                    // running out of tokens or any other token falls through to
                                    // the no-quantifier retry.
                                    if (cursor.c.MoveNext())
                                    {
                                        var rparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                        if (rparMatched)
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            local_rparTkn = cursor.c.Value;
                                            cursor.c.SyncParent();
                                            // local_setq is null when the quantifier was absent or
                                            // dropped.
                                            return CreateTDGeneralSetFunction(aveTkn, lparTkn, local_setq, local_operand1, local_rparTkn);
                                        }
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                            // Second try with the quantifier dropped. Example: for KEYWORD ( q e )
                            // where q parses as a quantifier but no complete call follows it, the
                            // cursor returns to just after '(' and the tokens from q onward are
                            // parsed as the expression.
                            if ((_e_mask & 1) == 0)
                            {
                                _e_mask |= 1;
                                cursor.c.Restore();
                                local_setq = saved_setq;
                                tryOperand = true;
                                continue;
                            }
                            // Both quantifier choices failed for this keyword; the outer loop
                            // restores and moves on.
                            cursor.c.Rollback();
                            break;
                        }
                        restore = true;
                    }
                }
                // Returns to the keyword token so the next keyword is compared with it.
                if (restore)
                {
                    cursor.c.Restore();
                }
                keywordMatched = false;
                retrySetq = false;
                if ((_e_mask & 2) == 0)
                {
                    _e_mask |= 2;
                    // No MoveNext here: the keyword is compared with the token the cursor is on,
                    // and on a match the loop goes back up to look for '(' after it.
                    keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._AVERAGE, this, default(RObjectType));
                    if (keywordMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                // Each remaining keyword is tested at most once per call; the first one that
                // matches ends this chain for the current pass.
                if (!keywordMatched && (_e_mask & 4) == 0)
                {
                    _e_mask |= 4;
                    keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._KURTOSIS, this, default(RObjectType));
                    if (keywordMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!keywordMatched && (_e_mask & 8) == 0)
                {
                    _e_mask |= 8;
                    keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MAXIMUM, this, default(RObjectType));
                    if (keywordMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!keywordMatched && (_e_mask & 16) == 0)
                {
                    _e_mask |= 16;
                    keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MINIMUM, this, default(RObjectType));
                    if (keywordMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!keywordMatched && (_e_mask & 32) == 0)
                {
                    _e_mask |= 32;
                    keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SKEW, this, default(RObjectType));
                    if (keywordMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                // No keyword is left to try: rewind and report no match.
                if (!keywordMatched)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(pushPopIndex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Parses a qualified name immediately followed by an argument list; both are required, and
        /// if either fails the cursor returns to the root and null is returned. The name is not
        /// checked against any list, so any qualified name directly before an argument list forms a
        /// call.
        /// </summary>
        protected virtual SqlExpr FunctionExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                pushPopIndex = cursor.c.RootIndex;
                cursor.c.Save();
                SqlExpr funcName = QualifiedNameExpr(cursor.c.CreateFragment());
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(funcName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    SqlArgumentList args = ArgumentList(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(args))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateFunctionExpr(funcName, args);
                    }
                }
            }
            cursor.c.Reset(pushPopIndex);
            return null;
        }

        /// <summary>
        /// Accepts a literal or, failing that, a qualified name, and returns that node itself
        /// without wrapping it. The literal is tried first, so input matching both is parsed as a
        /// literal; null is returned if neither matches.
        /// </summary>
        protected virtual SqlExpr SourceCastExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr lhs_operand = LiteralExpression(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(lhs_operand))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return lhs_operand;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            {
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    SqlExpr lhs_name = QualifiedNameExpr(cursor.c.CreateFragment());
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(lhs_name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return lhs_name;
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            return null;
        }

        /// <summary>
        /// Parses WITH RETURN followed by optional ONLY and an optional destination, or the two
        /// tokens WITHOUT RETURN. Once WITH and RETURN have matched, the first branch returns a
        /// node whether or not ONLY and a destination follow, passing null for the absent parts.
        /// Bit 2 of _e_mask marks the no-ONLY retry and bit 1 the fallback without a destination.
        /// </summary>
        protected override SqlCursorReturnability CursorReturnability(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            {
                uint _e_mask = 0;
                Token withTkn = null;
                Token returnTkn = null;
                Token local_onlyTkn = null;
                TdCursorReturnDestination local_destination = null;
                var saved_destination = local_destination;
                var saved_onlyTkn = local_onlyTkn;
                if (!s.MλAlloc(ref cursor))
                {
                    cursor.c.Restore();
                    local_destination = saved_destination;
                    cursor.c.SyncParent();
                    return CreateWithReturnAndDestination(withTkn, returnTkn, local_onlyTkn, local_destination);
                }
                pushPopIndex = cursor.c.RootIndex;
                var isMatch = false;
                // WITH must be the first token of the fragment and RETURN the second; if either is
                // missing, the WITHOUT branch is tried.
                if (cursor.c.MoveNext())
                {
                    isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType));
                    if (isMatch)
                    {
                        this.MλMatched(cursor.c.Value);
                        withTkn = cursor.c.Value;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (isMatch)
                {
                    isMatch = false;
                    if (cursor.c.MoveNext())
                    {
                        isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._RETURN, this, default(RObjectType));
                        if (isMatch)
                        {
                            this.MλMatched(cursor.c.Value);
                            returnTkn = cursor.c.Value;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
                if (isMatch)
                {
                    // Save point just after RETURN; the no-ONLY retry restores here, so the
                    // destination is parsed starting from the token that failed to be ONLY.
                    cursor.c.Save();
                    var retryOnly = false;
                    // No token after RETURN: setting bit 2 rules out the ONLY retry, and if the
                    // destination attempt below fails the result has neither ONLY nor a
                    // destination.
                    if (!cursor.c.MoveNext())
                    {
                        _e_mask |= 2;
                    }
                    else
                    {
                        _e_mask &= ~2u;
                        saved_onlyTkn = local_onlyTkn;
                        var onlyMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._ONLY, this, default(RObjectType));
                        if (onlyMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                            local_onlyTkn = cursor.c.Value;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            // Makes the loop skip the destination attempt on this pass and go
                            // straight to the restore, so the destination is tried without ONLY.
                            retryOnly = true;
                        }
                    }
                    while (true)
                    {
                        if (!retryOnly)
                        {
                            cursor.c.Save();
                            _e_mask &= ~1u;
                            saved_destination = local_destination;
                            cursor.c.Save();
                            TdCursorReturnDestination destination = ReturnDestination(cursor.c.CreateFragment());
                            // A destination that parses completes the clause.
                            if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(destination))
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                local_destination = destination;
                                cursor.c.SyncParent();
                                return CreateWithReturnAndDestination(withTkn, returnTkn, local_onlyTkn, local_destination);
                            }
                            cursor.c.Rollback();
                            // Bit 1 was cleared just above, so the first destination failure leads
                            // here: restore to before the attempt and return WITH RETURN, plus
                            // ONLY if it matched, without a destination.
                            if ((_e_mask & 1) == 0)
                            {
                                _e_mask |= 1;
                                cursor.c.Restore();
                                local_destination = saved_destination;
                                cursor.c.SyncParent();
                                return CreateWithReturnAndDestination(withTkn, returnTkn, local_onlyTkn, local_destination);
                            }
                            cursor.c.Rollback();
                        }
                        retryOnly = false;
                        // Reached when ONLY did not match: return to just after RETURN, drop ONLY
                        // and loop to try the destination from there. Example: for WITH RETURN TO
                        // CALLER, TO is compared with ONLY and fails, the cursor is restored, and
                        // ReturnDestination then reads TO CALLER.
                        if ((_e_mask & 2) == 0)
                        {
                            cursor.c.Restore();
                            _e_mask |= 2;
                            local_onlyTkn = saved_onlyTkn;
                            continue;
                        }
                        cursor.c.Rollback();
                        break;
                    }
                }
                // WITH RETURN did not match: rewind so the WITHOUT branch reads from the first
                // token.
                cursor.c.Reset(pushPopIndex);
            }
            {
                // Second alternative: exactly the two tokens WITHOUT RETURN, with nothing
                // optional.
                Token withoutTkn = null;
                Token returnTkn = null;
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        var isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._WITHOUT, this, default(RObjectType));
                        if (!isMatch)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            withoutTkn = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._RETURN, this, default(RObjectType));
                                if (!isMatch)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    returnTkn = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateWithoutReturn(withoutTkn, returnTkn);
                                }
                            }
                        }
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            // Neither the WITH nor the WITHOUT form matched.
            return null;
        }

        /// <summary>
        /// Parses TO CALLER or TO CLIENT into distinct nodes, returning null for anything else.
        /// Each alternative reads TO again from the start of the fragment. For TO CLIENT, the first
        /// alternative matches TO, fails when CLIENT is compared with CALLER and resets; the second
        /// alternative then matches both tokens.
        /// </summary>
        protected virtual TdCursorReturnDestination ReturnDestination(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var pushPopIndex = 0;
            {
                Token toTkn = null;
                Token actionTkn = null;
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        var isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._TO_, this, default(RObjectType));
                        if (!isMatch)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            toTkn = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CALLER, this, default(RObjectType));
                                if (!isMatch)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    actionTkn = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateToCaller(toTkn, actionTkn);
                                }
                            }
                        }
                    }
                }
                // Rewinds so the second alternative sees TO again.
                cursor.c.Reset(pushPopIndex);
            }
            {
                Token toTkn = null;
                Token actionTkn = null;
                if (s.MλAlloc(ref cursor))
                {
                    pushPopIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        var isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._TO_, this, default(RObjectType));
                        if (!isMatch)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            toTkn = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                isMatch = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CLIENT, this, default(RObjectType));
                                if (!isMatch)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    actionTkn = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateToClient(toTkn, actionTkn);
                                }
                            }
                        }
                    }
                }
                cursor.c.Reset(pushPopIndex);
            }
            return null;
        }
    }
}
