/*
 * Recursive-descent rules for the database-link AUTHENTICATED BY clause, the two password forms,
 * and the ADD POLICY and DELETE/ENABLE/DISABLE POLICY clauses with their policy, optimize, tiering
 * and condition sub-clauses. Every rule follows the same protocol. It allocates a cursor over the
 * incoming fragment with MλAlloc and tests tokens with MoveNext and MλMatch. It hands a fresh
 * fragment to a sub-rule between a Save and either a Rollback, when MλIsFail flags the result, or
 * a Sync and Commit. On success a rule calls SyncParent and builds its node through a Create...
 * factory; on failure it resets the cursor to the root index it recorded and returns null, or a
 * default Choice for Password. PolicyClause and ConditionClause run small state machines that try
 * each optional part in turn and backtrack through failsMask bits until at least one part is
 * present; the #line hidden directive keeps all of these methods out of debugger stepping until
 * #line default.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Parser
{
#line hidden
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches _AUTHENTICATED, _BY, a qualified name and an IdentifiedByPassword clause, all
        /// four required and in that order. reduced is set only inside the innermost success
        /// branch, so a miss at any step falls through to Reset and a null result. Example: if the
        /// tokens after AUTHENTICATED BY parse as a name but IdentifiedByPassword then fails, the
        /// Rollback undoes only the password attempt, reduced stays false, and the whole rule still
        /// returns null rather than a clause without a password.
        /// </summary>
        protected
        virtual
        OraDbLinkAuthenticationClause DbLinkAuthenticationClause(in Fragment<Token> s)
        {
            // The cursor starts as a default value and is filled from the fragment by MλAlloc; if
            // allocation fails, no token is tested and the method goes straight to Reset with
            // rootIndex still 0.
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // rootIndex records where this rule started so the failure path can Reset the cursor
            // there and leave the caller's position unchanged.
            int rootIndex = 0;
            Token authenticatedToken = null;
            Token byToken = null;
            SqlExpr userResult = null;
            SqlExpr user = null;
            OraIdentifiedByPasswordClause passwordResult = null;
            OraIdentifiedByPasswordClause password = null;
            // reduced decides the exit: true builds the node after SyncParent, false resets the
            // cursor and returns null.
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    // _AUTHENTICATED is looked up through the unqualified Tokens name, whereas _BY
                    // below is taken explicitly from Miberia.AnsiSql.Parser.Tokens.
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Tokens._AUTHENTICATED, this, default(RObjectType)))
                    {
                        // Each token test reports its outcome through MλMatched or MλFailed with
                        // the token that was examined, and the matched token is kept for the
                        // factory call.
                        this.MλMatched(cursor.Value);
                        authenticatedToken = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is not null
                                && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.Value);
                                byToken = cursor.Value;
                                {
                                    // Save is called before the sub-rule gets its fragment, so
                                    // that a failed attempt can be undone with Rollback while the
                                    // two keywords already consumed stay matched.
                                    cursor.Save();
                                    Fragment<Token> userFragment;
                                    userFragment = cursor.CreateFragment();
                                    // QualifiedNameExpr takes its fragment by ref, unlike
                                    // IdentifiedByPassword, which takes it with in.
                                    userResult = this.QualifiedNameExpr(ref userFragment);
                                    if (FailTest.MatcherOps.MλIsFail(userResult))
                                    {
                                        cursor.Rollback();
                                    }
                                    else
                                    {
                                        // On success Sync and then Commit are called, the
                                        // counterpart of the Rollback branch, before the result is
                                        // kept and the next sub-rule starts from the new position.
                                        cursor.Sync();
                                        cursor.Commit();
                                        user = userResult;
                                        {
                                            cursor.Save();
                                            Fragment<Token> passwordFragment;
                                            passwordFragment = cursor.CreateFragment();
                                            passwordResult
                                                = this.IdentifiedByPassword(
                                                      in passwordFragment);
                                            if (FailTest.MatcherOps.MλIsFail(
                                                    passwordResult))
                                            {
                                                cursor.Rollback();
                                            }
                                            else
                                            {
                                                cursor.Sync();
                                                cursor.Commit();
                                                password = passwordResult;
                                                reduced = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The _BY test failed after _AUTHENTICATED matched; reduced stays
                                // false, so the rule returns null.
                                this.MλFailed(cursor.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                // All four parts are non-null here because reduced is only set after every step
                // has matched.
                return CreateDbLinkAuthenticationClause(authenticatedToken, byToken, user, password);
            }
            // Reached on any failure, including a failed MλAlloc, so the cursor goes back to the
            // recorded root.
            cursor.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Tries two alternatives in order: a qualified name, returned as the SqlExpr side of the
        /// Choice, or _VALUES followed by a literal, which CreateValuesPassword wraps as the
        /// OraValuesPassword side. The first alternative wins whenever QualifiedNameExpr succeeds,
        /// so the VALUES form is only tried after a name fails. When both fail, the result is
        /// default(Choice&lt;SqlExpr, OraValuesPassword&gt;).
        /// </summary>
        protected
        virtual
        Choice<SqlExpr, OraValuesPassword> Password(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            SqlExpr nameResult = null;
            SqlExpr name = null;
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                {
                    // Save before the name attempt lets Rollback undo whatever QualifiedNameExpr
                    // consumed when it fails.
                    cursor.Save();
                    Fragment<Token> nameFragment;
                    nameFragment = cursor.CreateFragment();
                    nameResult = this.QualifiedNameExpr(ref nameFragment);
                    if (FailTest.MatcherOps.MλIsFail(nameResult))
                    {
                        cursor.Rollback();
                    }
                    else
                    {
                        cursor.Sync();
                        cursor.Commit();
                        name = nameResult;
                        reduced = true;
                    }
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                // The qualified name is cast straight into the Choice, and the VALUES alternative
                // is not tried.
                return (Choice<SqlExpr, OraValuesPassword>)(name);
            }
            // Reset returns the cursor to the rule's start so the second alternative begins at the
            // same token as the first; reduced is still false here and is reused for the second
            // attempt.
            cursor.Reset(rootIndex);
            Token valuesToken = null;
            SqlExpr literalResult = null;
            SqlExpr literal = null;
            // The cursor is allocated again from the same fragment s, and rootIndex is recorded
            // again for the final Reset.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        valuesToken = cursor.Value;
                        {
                            cursor.Save();
                            Fragment<Token> literalFragment;
                            literalFragment = cursor.CreateFragment();
                            // The literal after _VALUES is required; if LiteralExpression fails,
                            // reduced stays false even though _VALUES matched.
                            literalResult = this.LiteralExpression(ref literalFragment);
                            if (FailTest.MatcherOps.MλIsFail(literalResult))
                            {
                                cursor.Rollback();
                            }
                            else
                            {
                                cursor.Sync();
                                cursor.Commit();
                                literal = literalResult;
                                reduced = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                return (Choice<SqlExpr, OraValuesPassword>)(CreateValuesPassword(
                          valuesToken, literal));
            }
            // Both alternatives failed; the default Choice is what callers receive.
            cursor.Reset(rootIndex);
            return default(Choice<SqlExpr, OraValuesPassword>);
        }
        /// <summary>
        /// Matches _ADD and _POLICY, then an optional PolicyClause. keywordsFailed becomes false
        /// only once both keywords match, and from then on the rule always produces a node. If
        /// PolicyClause succeeds its result is used; if it fails, the fallback after the main block
        /// restores the position and keeps policy at its saved value. If either keyword is missing,
        /// keywordsFailed stays true and the rule returns null.
        /// </summary>
        protected
        virtual
        OraAddPolicyClause AddPolicyClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // Bit 0x1 of failsMask records whether the skip-the-policy fallback has already been
            // taken.
            uint failsMask = 0U;
            int rootIndex = 0;
            Token addToken = null;
            Token policyToken = null;
            OraPolicyClause policyResult = default(OraPolicyClause);
            OraPolicyClause policy = default(OraPolicyClause);
            // savedPolicy holds the value policy had before the attempt, so the fallback can put
            // it back; here that value is null.
            OraPolicyClause savedPolicy = policy;
            // keywordsFailed starts true so that a miss on either keyword, or a failed MλAlloc,
            // skips the fallback and leads to null.
            bool keywordsFailed = true;
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                keywordsFailed = true;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        addToken = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is not null
                                && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.Value);
                                policyToken = cursor.Value;
                                keywordsFailed = false;
                                {
                                    // This is the first of two Saves. The second pairs with the
                                    // Rollback or Commit of the PolicyClause attempt, while this
                                    // one is the position Restore goes back to when the policy is
                                    // skipped.
                                    cursor.Save();
                                    // Clearing bit 0x1 makes the skip fallback available for this
                                    // attempt.
                                    failsMask &= ~0x1U;
                                    savedPolicy = policy;
                                    cursor.Save();
                                    Fragment<Token> policyFragment;
                                    policyFragment = cursor.CreateFragment();
                                    policyResult = this.PolicyClause(in policyFragment);
                                    if (FailTest.MatcherOps.MλIsFail(policyResult))
                                    {
                                        cursor.Rollback();
                                    }
                                    else
                                    {
                                        cursor.Sync();
                                        cursor.Commit();
                                        policy = policyResult;
                                        reduced = true;
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            // Example: for ADD POLICY followed by tokens PolicyClause rejects, reduced is false
            // and keywordsFailed is false. Bit 0x1 was cleared before the attempt, so it is set,
            // the position is restored, policy becomes the saved null, and CreateAddPolicyClause
            // is called with a null policy.
            if (!reduced && !keywordsFailed)
            {
                if ((failsMask & 0x1U) == 0U)
                {
                    failsMask |= 0x1U;
                    cursor.Restore();
                    policy = savedPolicy;
                    reduced = true;
                }
                else
                {
                    cursor.Rollback();
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                // policy may be null here when the optional PolicyClause was skipped.
                return CreateAddPolicyClause(addToken, policyToken, policy);
            }
            cursor.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches one of _DELETE, _DISABLE or _ENABLE, then _POLICY and a Name, trying the
        /// keywords in that order at the same starting token. DELETE is tested before the loop. The
        /// loop consumes a matched keyword; when the rest fails, it restores to the saved start and
        /// tests the next keyword whose failsMask bit is still clear (0x1 for DISABLE, 0x2 for
        /// ENABLE). Once both bits are set, it rolls back and the rule returns null.
        /// </summary>
        protected
        virtual
        OraDeleteOrEnableOrDisablePolicy DeleteEnableDisablePolicy(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // Bits 0x1 and 0x2 mark DISABLE and ENABLE as already tried, so each keyword is tested
            // at most once per call.
            uint failsMask = 0U;
            int rootIndex = 0;
            Token actionToken = null;
            Token policyToken = null;
            SqlName nameResult = default(SqlName);
            SqlName name = default(SqlName);
            bool tryKeywords = false;
            bool keywordMatched = false;
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                // With no first token, tryKeywords stays false, the loop is skipped and the rule
                // returns null.
                if (cursor.MoveNext())
                {
                    tryKeywords = true;
                    // This Save marks the first token, so that every keyword alternative is tested
                    // from it; both bits are cleared so DISABLE and ENABLE remain available.
                    cursor.Save();
                    failsMask &= ~0x2U;
                    failsMask &= ~0x1U;
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DELETE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        keywordMatched = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            else
            {
                tryKeywords = true;
                cursor.Restore();
            }
            // Example: for ENABLE POLICY p, DELETE fails before the loop. In the loop DISABLE sets
            // bit 0x1 and fails, ENABLE sets bit 0x2 and matches, and continue returns here with
            // keywordMatched true. ENABLE is kept as actionToken, POLICY matches and Name
            // succeeds, so break leaves with reduced true.
            while (tryKeywords)
            {
                if (keywordMatched)
                {
                    // actionToken is read before MoveNext, so it is the keyword that just matched
                    // and the node records which of the three was used.
                    actionToken = cursor.Value;
                    if (cursor.MoveNext())
                    {
                        if (cursor.Value is not null
                            && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.Value);
                            policyToken = cursor.Value;
                            // This Save pairs with the Rollback or Commit around the Name attempt
                            // and is separate from the start-of-rule Save that Restore uses.
                            cursor.Save();
                            Fragment<Token> nameFragment;
                            nameFragment = cursor.CreateFragment();
                            nameResult = this.Name(ref nameFragment);
                            if (FailTest.MatcherOps.MλIsFail(nameResult))
                            {
                                // A failed Name after POLICY falls through to the Restore below,
                                // so it is handled like a keyword mismatch and the next untried
                                // keyword is tested.
                                cursor.Rollback();
                            }
                            else
                            {
                                cursor.Sync();
                                cursor.Commit();
                                name = nameResult;
                                reduced = true;
                                break;
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.Value);
                        }
                    }
                    // Restore goes back to the saved first token, and keywordMatched is cleared so
                    // the code below tests a remaining keyword instead of repeating the consumed
                    // path.
                    cursor.Restore();
                    keywordMatched = false;
                }
                if ((failsMask & 0x1U) == 0U)
                {
                    failsMask |= 0x1U;
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        keywordMatched = true;
                        // continue goes back to the loop head with keywordMatched set, so _POLICY
                        // and Name are now tried after DISABLE.
                        continue;
                    }
                    this.MλFailed(cursor.Value);
                }
                if ((failsMask & 0x2U) == 0U)
                {
                    failsMask |= 0x2U;
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.Value);
                }
                // Both bits are set and no keyword path succeeded, so the start-of-rule Save is
                // rolled back and the loop ends with reduced false.
                cursor.Rollback();
                break;
            }
            if (reduced)
            {
                cursor.SyncParent();
                return CreateDeleteEnableDisablePolicy(actionToken, policyToken, name);
            }
            cursor.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses up to three optional parts in a fixed order, OptimizeClause, TieringClause and
        /// ConditionClause, and succeeds only if at least one is present. Each Try step saves the
        /// position, clears its failsMask bit (0x4 optimize, 0x2 tiering, 0x1 condition) and calls
        /// its sub-rule. It moves to the next Try on success or to its own Skip step on failure. A
        /// Skip step whose bit is clear sets it, restores and keeps the saved value, then continues
        /// without that part; a Skip step whose bit is already set rolls back and moves to the
        /// previous part's Skip.
        /// </summary>
        protected
        virtual
        OraPolicyClause PolicyClause(in Fragment<Token> s)
        {
            const int TryOptimize = 0;
            const int TryTiering = 1;
            const int TryCondition = 2;
            const int CheckSlice = 3;
            const int SkipCondition = 4;
            const int SkipTiering = 5;
            const int SkipOptimize = 6;
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            // Each bit says whether the matching Skip step has already been used; a set bit means
            // that part's options are exhausted.
            uint failsMask = 0U;
            int sliceStart = 0;
            int rootIndex = 0;
            OraOptimizeClause optimizeResult = default(OraOptimizeClause);
            OraOptimizeClause optimize = default(OraOptimizeClause);
            OraTieringClause tieringResult = default(OraTieringClause);
            OraTieringClause tiering = default(OraTieringClause);
            Slice<Token> slice;
            slice = default(Slice<Token>);
            OraConditionClause conditionResult = default(OraConditionClause);
            OraConditionClause condition = default(OraConditionClause);
            // Saved copies of each part are taken before its attempt; a Skip step writes them
            // back, and they are null here.
            OraConditionClause savedCondition = condition;
            OraTieringClause savedTiering = tiering;
            OraOptimizeClause savedOptimize = optimize;
            int step;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                step = TryOptimize;
            }
            else
            {
                step = SkipCondition;
            }
            // Example: if none of the three sub-rules accept the input, each Try fails into its
            // Skip, which sets its bit and moves on. CheckSlice then finds all three null and goes
            // back to SkipCondition. That bit is now set, so the Rollbacks cascade through
            // SkipTiering and SkipOptimize to Reset and null.
            while (true)
            {
                switch (step)
                {
                    case TryOptimize:
                        // The first Save is the one Restore and the final Rollback in SkipOptimize
                        // refer to; the second pairs with the Rollback or Commit of this attempt.
                        cursor.Save();
                        failsMask &= ~0x4U;
                        savedOptimize = optimize;
                        cursor.Save();
                        Fragment<Token> optimizeFragment;
                        optimizeFragment = cursor.CreateFragment();
                        optimizeResult = this.OptimizeClause(in optimizeFragment);
                        if (FailTest.MatcherOps.MλIsFail(optimizeResult))
                        {
                            cursor.Rollback();
                            // A failed optimize goes to SkipOptimize, whose bit was just cleared,
                            // so parsing continues at TryTiering without an optimize part.
                            step = SkipOptimize;
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            optimize = optimizeResult;
                            step = TryTiering;
                        }
                        break;
                    case TryTiering:
                        cursor.Save();
                        failsMask &= ~0x2U;
                        savedTiering = tiering;
                        cursor.Save();
                        Fragment<Token> tieringFragment;
                        tieringFragment = cursor.CreateFragment();
                        tieringResult = this.TieringClause(in tieringFragment);
                        if (FailTest.MatcherOps.MλIsFail(tieringResult))
                        {
                            cursor.Rollback();
                            step = SkipTiering;
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            tiering = tieringResult;
                            step = TryCondition;
                        }
                        break;
                    case TryCondition:
                        // sliceStart is taken one past the current RootIndex before the condition
                        // attempt and is passed to CreateSlice in CheckSlice.
                        sliceStart = (cursor.RootIndex + 1);
                        cursor.Save();
                        failsMask &= ~0x1U;
                        savedCondition = condition;
                        cursor.Save();
                        Fragment<Token> conditionFragment;
                        conditionFragment = cursor.CreateFragment();
                        conditionResult = this.ConditionClause(in conditionFragment);
                        if (FailTest.MatcherOps.MλIsFail(conditionResult))
                        {
                            cursor.Rollback();
                            step = SkipCondition;
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            condition = conditionResult;
                            // A successful condition goes directly to CheckSlice, since it is the
                            // last part.
                            step = CheckSlice;
                        }
                        break;
                    case CheckSlice:
                        cursor.CreateSlice(sliceStart, ref slice);
                        // Example: if only OptimizeClause succeeds, tiering and condition each
                        // pass through their Skip step once, and this test sees a non-null
                        // optimize and returns a clause with the other two null.
                        if (optimize is not null
                            || tiering is not null
                            || condition is not null)
                        {
                            cursor.SyncParent();
                            return CreatePolicyClause(optimize, tiering, condition);
                        }
                        // With all three parts null, control returns to SkipCondition, which now
                        // finds bit 0x1 set and starts unwinding.
                        step = SkipCondition;
                        break;
                    case SkipCondition:
                        if ((failsMask & 0x1U) == 0U)
                        {
                            failsMask |= 0x1U;
                            cursor.Restore();
                            condition = savedCondition;
                            step = CheckSlice;
                        }
                        else
                        {
                            cursor.Rollback();
                            step = SkipTiering;
                        }
                        break;
                    case SkipTiering:
                        if ((failsMask & 0x2U) == 0U)
                        {
                            failsMask |= 0x2U;
                            cursor.Restore();
                            tiering = savedTiering;
                            step = TryCondition;
                        }
                        else
                        {
                            cursor.Rollback();
                            step = SkipOptimize;
                        }
                        break;
                    case SkipOptimize:
                        if ((failsMask & 0x4U) == 0U)
                        {
                            failsMask |= 0x4U;
                            cursor.Restore();
                            optimize = savedOptimize;
                            step = TryTiering;
                        }
                        else
                        {
                            // Every part has been tried and skipped, so the cursor is rolled back,
                            // reset to the rule's start, and null is returned.
                            cursor.Rollback();
                            cursor.Reset(rootIndex);
                            return null;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Matches _OPTIMIZE followed by a required ConditionClause. If MλIsFail flags the
        /// ConditionClause result, the Rollback undoes that attempt, reduced stays false, and the
        /// rule resets and returns null even though _OPTIMIZE matched.
        /// </summary>
        protected
        virtual
        OraOptimizeClause OptimizeClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token optimizeToken = null;
            OraConditionClause conditionResult = default(OraConditionClause);
            OraConditionClause condition = default(OraConditionClause);
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Tokens._OPTIMIZE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        optimizeToken = cursor.Value;
                        {
                            // Save before the condition attempt so a failed ConditionClause can be
                            // rolled back.
                            cursor.Save();
                            Fragment<Token> conditionFragment;
                            conditionFragment = cursor.CreateFragment();
                            conditionResult = this.ConditionClause(in conditionFragment);
                            if (FailTest.MatcherOps.MλIsFail(conditionResult))
                            {
                                cursor.Rollback();
                            }
                            else
                            {
                                cursor.Sync();
                                cursor.Commit();
                                condition = conditionResult;
                                reduced = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                // condition is non-null here, since reduced is only set after ConditionClause
                // succeeds.
                return CreateOptimizeClause(optimizeToken, condition);
            }
            cursor.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the exact four-token sequence _SEGMENT, _TIER, _TO_, _LOW_COST_TBS with no
        /// sub-rules and no alternatives. reduced is set only on the fourth match, so a shorter or
        /// different sequence, such as SEGMENT TIER TO followed by any other token, resets and
        /// returns null. _TO_ is taken from Miberia.AnsiSql.Parser.Tokens, while the other three
        /// use the unqualified Tokens name.
        /// </summary>
        protected
        virtual
        OraTieringClause TieringClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token segmentToken = null;
            Token tierToken = null;
            Token toToken = null;
            Token tablespaceToken = null;
            bool reduced = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null
                        && cursor.Value.MλMatch(Tokens._SEGMENT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.Value);
                        segmentToken = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is not null
                                && cursor.Value.MλMatch(Tokens._TIER, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.Value);
                                tierToken = cursor.Value;
                                if (cursor.MoveNext())
                                {
                                    if (cursor.Value is not null
                                        && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cursor.Value);
                                        toToken = cursor.Value;
                                        if (cursor.MoveNext())
                                        {
                                            if (cursor.Value is not null
                                                && cursor.Value.MλMatch(Tokens._LOW_COST_TBS, this, default(RObjectType)))
                                            {
                                                this.MλMatched(cursor.Value);
                                                tablespaceToken = cursor.Value;
                                                // Only the _LOW_COST_TBS token is accepted in the
                                                // tablespace position; the four matched tokens are
                                                // passed to CreateTieringClause.
                                                reduced = true;
                                            }
                                            else
                                            {
                                                this.MλFailed(cursor.Value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(cursor.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }
            }
            if (reduced)
            {
                cursor.SyncParent();
                return CreateTieringClause(segmentToken, tierToken, toToken, tablespaceToken);
            }
            cursor.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Uses the same backtracking state machine as PolicyClause, with two optional parts in
        /// order: TrackingStatisticsClause, with bit 0x2, and then OnPlSqlFunctionName, with bit
        /// 0x1. The node is built only if at least one of them is non-null, so input that neither
        /// sub-rule accepts yields null.
        /// </summary>
        protected
        virtual
        OraConditionClause ConditionClause(in Fragment<Token> s)
        {
            const int TryTracking = 0;
            const int TryFunctionName = 1;
            const int CheckSlice = 2;
            const int SkipFunctionName = 3;
            const int SkipTracking = 4;
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            uint failsMask = 0U;
            int sliceStart = 0;
            int rootIndex = 0;
            OraTrackingStatisticsClause trackingResult = default(OraTrackingStatisticsClause);
            OraTrackingStatisticsClause tracking = default(OraTrackingStatisticsClause);
            Slice<Token> slice;
            slice = default(Slice<Token>);
            OraOnPlSqlFunctionName functionNameResult = default(OraOnPlSqlFunctionName);
            OraOnPlSqlFunctionName functionName = default(OraOnPlSqlFunctionName);
            OraOnPlSqlFunctionName savedFunctionName = functionName;
            OraTrackingStatisticsClause savedTracking = tracking;
            int step;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.RootIndex;
                step = TryTracking;
            }
            else
            {
                step = SkipFunctionName;
            }
            // Example: if tracking fails and the function name succeeds, TryTracking goes to
            // SkipTracking, which sets 0x2, restores and moves to TryFunctionName. That succeeds,
            // and CheckSlice sees functionName non-null and returns a clause with tracking null.
            while (true)
            {
                switch (step)
                {
                    case TryTracking:
                        cursor.Save();
                        failsMask &= ~0x2U;
                        savedTracking = tracking;
                        cursor.Save();
                        Fragment<Token> trackingFragment;
                        trackingFragment = cursor.CreateFragment();
                        trackingResult = this.TrackingStatisticsClause(in trackingFragment);
                        if (FailTest.MatcherOps.MλIsFail(trackingResult))
                        {
                            cursor.Rollback();
                            step = SkipTracking;
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            tracking = trackingResult;
                            step = TryFunctionName;
                        }
                        break;
                    case TryFunctionName:
                        // sliceStart is taken one past the current RootIndex before the
                        // function-name attempt and is passed to CreateSlice in CheckSlice.
                        sliceStart = (cursor.RootIndex + 1);
                        cursor.Save();
                        failsMask &= ~0x1U;
                        savedFunctionName = functionName;
                        cursor.Save();
                        Fragment<Token> functionNameFragment;
                        functionNameFragment = cursor.CreateFragment();
                        functionNameResult
                            = this.OnPlSqlFunctionName(in functionNameFragment);
                        if (FailTest.MatcherOps.MλIsFail(functionNameResult))
                        {
                            cursor.Rollback();
                            step = SkipFunctionName;
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            functionName = functionNameResult;
                            step = CheckSlice;
                        }
                        break;
                    case CheckSlice:
                        cursor.CreateSlice(sliceStart, ref slice);
                        // When both parts are null, control goes back to SkipFunctionName, whose
                        // bit is set by then, and the Skip steps unwind.
                        if (tracking is not null
                            || functionName is not null)
                        {
                            cursor.SyncParent();
                            return CreateConditionClause(tracking, functionName);
                        }
                        step = SkipFunctionName;
                        break;
                    case SkipFunctionName:
                        if ((failsMask & 0x1U) == 0U)
                        {
                            failsMask |= 0x1U;
                            cursor.Restore();
                            functionName = savedFunctionName;
                            step = CheckSlice;
                        }
                        else
                        {
                            cursor.Rollback();
                            step = SkipTracking;
                        }
                        break;
                    case SkipTracking:
                        // A cleared bit here means tracking has not been skipped yet, so parsing
                        // continues without it; a set bit means both parts are exhausted, and the
                        // rule resets and returns null.
                        if ((failsMask & 0x2U) == 0U)
                        {
                            failsMask |= 0x2U;
                            cursor.Restore();
                            tracking = savedTracking;
                            step = TryFunctionName;
                        }
                        else
                        {
                            cursor.Rollback();
                            cursor.Reset(rootIndex);
                            return null;
                        }
                        break;
                }
            }
        }
    }
#line default
}
