/*
 * Parses the policy clauses that can follow a Snowflake object definition: row access,
 * aggregation, join and privacy policies. Each of these is an optional WITH, its keywords and a
 * policy name, plus an ON column list for row access or an optional ENTITY KEY (name) for privacy.
 * Each method takes a token fragment and walks it with a cursor, checking keywords with MλMatch
 * and handing names and lists to the Name and ColumnNameList rules on child fragments. A match
 * builds the node through the matching Create method. A failed match returns default after
 * resetting the cursor to the fragment's root index. The leading WITH is handled by trying the
 * clause with it first and, if that fails, once more from the saved start without it.
 */
namespace Miberia.SnowFlake.Parser
{
    using System.CodeDom.Compiler;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.SnowFlake.Sql.Ast;
    using Zenletia.Parsers.Coco;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Matches [WITH] ROW ACCESS POLICY name ON column-name-list and returns the node from
        /// CreateWithRowAccessPolicy, or default when no arrangement matches.
        /// </summary>
        private SfRowAccessPolicy WithRowAccessPolicy(in Fragment<Token> s)
        {
            // Bit in m that is set once the without-WITH alternative has been taken, or once there
            // is nothing to retry, so the retry branch at the loop's end runs at most one time.
            const uint kWith = 1u;
            CursorForFragment<Token> c = default;
            // Backtracking state: while the kWith bit is clear, a failure later in the loop
            // restores the cursor and retries without WITH.
            uint m = 0u;
            // Root index captured after allocation; the final Reset(r) returns the cursor there on
            // failure.
            var r = 0;
            Token kWith_a = default!;
            Token kRow_r = default!;
            Token kAccess_r = default!;
            Token kPolicy_r = default!;
            SqlName kName_r = default!;
            Token kOn_r = default!;
            SqlColumnNameList kColumnNameList_r = default!;
            // Keeps the initial default of kWith_a so the retry can clear a WITH token captured on
            // the first attempt.
            var kWith_r = kWith_a;
            // MλAlloc sets up the cursor c for fragment s, and its result seeds matching; when it
            // is false the loop skips matching and goes to the failure exit.
            var matching = s.MλAlloc(ref c);
            if (matching)
            {
                // Saved before the first token is read, so the later Restore in the loop goes back
                // to the token where WITH was tried.
                r = c.c.RootIndex;
                c.c.Save();
                // An empty fragment leaves no WITH to retry, so the bit is set and the loop fails
                // at once: its MoveNext is false and the retry branch is skipped.
                if (!c.c.MoveNext())
                {
                    m |= kWith;
                }
                else
                {
                    // Clearing the bit records that the without-WITH alternative is still open
                    // should the WITH attempt fail.
                    m &= ~(kWith);
                    kWith_r = kWith_a;
                    // If the first token is not WITH, matching becomes false but nothing fails
                    // yet, because the loop's retry branch will reread that token as the start of
                    // ROW.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)))
                    {
                        MλFailed(c.c.Value);
                        matching = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kWith_a = c.c.Value;
                    }
                }
            }
            // Runs at most twice: once after the WITH attempt and, if that fails with the bit
            // clear, once more from the restored start without WITH. Example: for tokens ROW
            // ACCESS POLICY p ON …, the WITH check fails on ROW, the loop sees matching false,
            // restores, sets the bit and on the second pass matches ROW.
            while (true)
            {
                // Each keyword failure below only reports through MλFailed and drops out of the
                // nesting, so control falls to the retry or failure code after this block.
                if (matching && c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kRow_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ACCESS, this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                kAccess_r = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._POLICY, this, default)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        kPolicy_r = c.c.Value;
                                        // A Save before each sub-rule lets a failed Name parse be
                                        // rolled back without moving the outer cursor; on success
                                        // Sync and Commit keep the tokens it consumed.
                                        c.c.Save();
                                        // The child fragment starts at the cursor's current place
                                        // and goes to the Name rule, whose result is tested with
                                        // MλIsFail and not against null.
                                        var kName_f = c.c.CreateFragment();
                                        var kName_l = Name(ref kName_f);
                                        if (MatcherOps.MλIsFail(kName_l))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            kName_r = kName_l;
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default)))
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(c.c.Value);
                                                    kOn_r = c.c.Value;
                                                    c.c.Save();
                                                    var kColumnNameList_f = c.c.CreateFragment();
                                                    var kColumnNameList_l = ColumnNameList(ref kColumnNameList_f);
                                                    if (MatcherOps.MλIsFail(kColumnNameList_l))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        kColumnNameList_r = kColumnNameList_l;
                                                        // SyncParent runs only on the success path, right
                                                        // before the node is built; failure paths instead
                                                        // end in Rollback and Reset.
                                                        c.c.SyncParent();
                                                        return CreateWithRowAccessPolicy(kWith_a, kRow_r, kAccess_r, kPolicy_r, kName_r, kOn_r, kColumnNameList_r);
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
                // Reached after any failure in the attempt above. A clear bit means the
                // without-WITH attempt has not run yet.
                if ((m & kWith) == 0)
                {
                    // Returns to the token saved before WITH was tried and drops any WITH token
                    // captured so far, so the node is built with kWith_a left at its default.
                    c.c.Restore();
                    m |= kWith;
                    kWith_a = kWith_r;
                    matching = true;
                    continue;
                }
                // Both alternatives have failed or the fragment was empty: discard saved state,
                // reset to the root index and signal failure with default.
                c.c.Rollback();
                c.c.Reset(r);
                return default!;
            }
        }
        /// <summary>
        /// Matches [WITH] AGGREGATION POLICY name using the same two-pass WITH handling as
        /// WithRowAccessPolicy; AGGREGATION comes from the unqualified Tokens set, not from
        /// AnsiTokens.
        /// </summary>
        private SfWithAggregationPolicy WithAggregationPolicy(in Fragment<Token> s)
        {
            const uint kWith = 1u;
            CursorForFragment<Token> c = default;
            uint m = 0u;
            var r = 0;
            Token kWith_a = default!;
            Token kAggregation_r = default!;
            Token kPolicy_r = default!;
            SqlName kName_r = default!;
            var kWith_r = kWith_a;
            var matching = s.MλAlloc(ref c);
            if (matching)
            {
                r = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    m |= kWith;
                }
                else
                {
                    m &= ~(kWith);
                    kWith_r = kWith_a;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)))
                    {
                        MλFailed(c.c.Value);
                        matching = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kWith_a = c.c.Value;
                    }
                }
            }
            while (true)
            {
                if (matching && c.c.MoveNext())
                {
                    // The clause needs exactly these three parts after the optional WITH; nothing
                    // after the name is read, so any later tokens are left for the caller.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AGGREGATION, this, default)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kAggregation_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._POLICY, this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                kPolicy_r = c.c.Value;
                                c.c.Save();
                                var kName_f = c.c.CreateFragment();
                                var kName_l = Name(ref kName_f);
                                if (MatcherOps.MλIsFail(kName_l))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    kName_r = kName_l;
                                    c.c.SyncParent();
                                    // kWith_a is either the matched WITH token or the default from
                                    // the reset, so the node shows whether WITH was written.
                                    return CreateWithAggregationPolicy(kWith_a, kAggregation_r, kPolicy_r, kName_r);
                                }
                            }
                        }
                    }
                }
                if ((m & kWith) == 0)
                {
                    c.c.Restore();
                    m |= kWith;
                    kWith_a = kWith_r;
                    matching = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(r);
                return default!;
            }
        }
        /// <summary>
        /// Matches [WITH] JOIN POLICY name, with the same structure as WithAggregationPolicy but
        /// starting with the ANSI JOIN keyword.
        /// </summary>
        private SfWithJoinPolicy WithJoinPolicy(in Fragment<Token> s)
        {
            const uint kWith = 1u;
            CursorForFragment<Token> c = default;
            uint m = 0u;
            var r = 0;
            Token kWith_a = default!;
            Token kJoin_r = default!;
            Token kPolicy_r = default!;
            SqlName kName_r = default!;
            var kWith_r = kWith_a;
            var matching = s.MλAlloc(ref c);
            if (matching)
            {
                r = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    m |= kWith;
                }
                else
                {
                    m &= ~(kWith);
                    kWith_r = kWith_a;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)))
                    {
                        MλFailed(c.c.Value);
                        matching = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kWith_a = c.c.Value;
                    }
                }
            }
            while (true)
            {
                if (matching && c.c.MoveNext())
                {
                    // A non-JOIN token here fails this pass; if WITH had been consumed, the retry
                    // restarts at the WITH token, which then fails as JOIN too, so the clause
                    // returns default.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._JOIN, this, default)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kJoin_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._POLICY, this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                kPolicy_r = c.c.Value;
                                c.c.Save();
                                var kName_f = c.c.CreateFragment();
                                var kName_l = Name(ref kName_f);
                                if (MatcherOps.MλIsFail(kName_l))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    kName_r = kName_l;
                                    c.c.SyncParent();
                                    return CreateWithJoinPolicy(kWith_a, kJoin_r, kPolicy_r, kName_r);
                                }
                            }
                        }
                    }
                }
                if ((m & kWith) == 0)
                {
                    c.c.Restore();
                    m |= kWith;
                    kWith_a = kWith_r;
                    matching = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(r);
                return default!;
            }
        }
        /// <summary>
        /// Matches [WITH] PRIVACY POLICY name [ENTITY KEY (name)]. Unlike the other clauses, the
        /// trailing entity key is optional, so a failed entity-key parse still yields a node.
        /// </summary>
        private SfWithPrivacyPolicy WithPrivacyPolicy(in Fragment<Token> s)
        {
            // Bit set once the optional entity key has been given up, so its absence is recorded
            // instead of failing the clause.
            const uint kPrivacyPolicyEntityKey = 1u;
            // Serves the same retry-without-WITH role as kWith in the other methods, moved to bit
            // value 2 because bit 1 is taken.
            const uint kWith = 2u;
            CursorForFragment<Token> c = default;
            uint m = 0u;
            var r = 0;
            Token kWith_a = default!;
            Token kPrivacy_r = default!;
            Token kPolicy_r = default!;
            SqlName kName_r = default!;
            SfPrivacyPolicyEntityKey kPrivacyPolicyEntityKey_r = default!;
            // Snapshot of the entity-key result, put back when the optional part fails so no
            // partial value leaks into the node.
            var kPrivacyPolicyEntityKey_s = kPrivacyPolicyEntityKey_r;
            var kWith_r = kWith_a;
            // When no cursor can be allocated, the method fails at once and returns default.
            if (!s.MλAlloc(ref c))
            {
                m |= kPrivacyPolicyEntityKey;
                c.c.Restore();
                kPrivacyPolicyEntityKey_r = kPrivacyPolicyEntityKey_s;
                c.c.SyncParent();
                return default!;
            }
            // Allocation succeeded here, so matching starts true and only a failed WITH check
            // clears it.
            var matching = true;
            r = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                m |= kWith;
            }
            else
            {
                m &= ~(kWith);
                kWith_r = kWith_a;
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)))
                {
                    MλFailed(c.c.Value);
                    matching = false;
                }
                else
                {
                    MλMatched(c.c.Value);
                    kWith_a = c.c.Value;
                }
            }
            while (true)
            {
                if (matching && c.c.MoveNext())
                {
                    // PRIVACY comes from the unqualified Tokens set; a mismatch here drops into
                    // the same one-time retry without WITH.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PRIVACY, this, default)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kPrivacy_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._POLICY, this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                kPolicy_r = c.c.Value;
                                c.c.Save();
                                var kName_f = c.c.CreateFragment();
                                var kName_l = Name(ref kName_f);
                                if (MatcherOps.MλIsFail(kName_l))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    kName_r = kName_l;
                                    // The outer Save and the inner Save before CreateFragment mark
                                    // the point to return to if ENTITY KEY (name) does not follow.
                                    c.c.Save();
                                    // Clearing the bit marks the entity-key attempt as in
                                    // progress; it is set again only if PrivacyPolicyEntityKey
                                    // fails.
                                    m &= ~(kPrivacyPolicyEntityKey);
                                    kPrivacyPolicyEntityKey_s = kPrivacyPolicyEntityKey_r;
                                    c.c.Save();
                                    var kPrivacyPolicyEntityKey_f = c.c.CreateFragment();
                                    // Unlike the other sub-rule calls, the fragment is passed with
                                    // in; a failure is checked with MλIsFail as elsewhere.
                                    var kPrivacyPolicyEntityKey_l = PrivacyPolicyEntityKey(in kPrivacyPolicyEntityKey_f);
                                    if (MatcherOps.MλIsFail(kPrivacyPolicyEntityKey_l))
                                    {
                                        // On failure the sub-rule's consumption is rolled back and
                                        // the cursor restored to before the entity key, so the
                                        // clause ends right after the policy name.
                                        c.c.Rollback();
                                        m |= kPrivacyPolicyEntityKey;
                                        c.c.Restore();
                                        // Puts back the snapshot taken before the attempt, which
                                        // is the default value, so CreateWithPrivacyPolicy gets no
                                        // entity key.
                                        kPrivacyPolicyEntityKey_r = kPrivacyPolicyEntityKey_s;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        // Example: for WITH PRIVACY POLICY p ENTITY KEY (k), this
                                        // holds the parsed key node; for WITH PRIVACY POLICY p it
                                        // stays default and the branch above runs.
                                        kPrivacyPolicyEntityKey_r = kPrivacyPolicyEntityKey_l;
                                    }
                                    // Reached from both the key and the no-key paths, so once the
                                    // name has matched the clause always returns a node here.
                                    c.c.SyncParent();
                                    return CreateWithPrivacyPolicy(kWith_a, kPrivacy_r, kPolicy_r, kName_r, kPrivacyPolicyEntityKey_r);
                                }
                            }
                        }
                    }
                }
                if ((m & kWith) == 0)
                {
                    c.c.Restore();
                    m |= kWith;
                    kWith_a = kWith_r;
                    matching = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(r);
                return default!;
            }
        }
        /// <summary>
        /// Matches exactly ENTITY KEY ( name ) in one pass with no optional parts and no retry; any
        /// mismatch falls to the single failure exit at the end.
        /// </summary>
        private SfPrivacyPolicyEntityKey PrivacyPolicyEntityKey(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var r = 0;
            Token kEntity1_r = default!;
            Token kKey_r = default!;
            Token kLPar_r = default!;
            SqlName kName_r = default!;
            Token kRPar_r = default!;
            // No Save is taken at this level. Keyword failures just stop the nesting, and the
            // cursor is returned to its root index by Reset(r) below.
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // ENTITY comes from the unqualified Tokens set, while KEY and the parentheses
                    // come from AnsiTokens.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ENTITY, this, default)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        kEntity1_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._KEY, this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                kKey_r = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        kLPar_r = c.c.Value;
                                        c.c.Save();
                                        // The name inside the parentheses goes through the Name
                                        // rule with the same Save, Rollback or Sync, Commit
                                        // pairing used by the clause methods.
                                        var kName_f = c.c.CreateFragment();
                                        var kName_l = Name(ref kName_f);
                                        if (MatcherOps.MλIsFail(kName_l))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            kName_r = kName_l;
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default)))
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(c.c.Value);
                                                    kRPar_r = c.c.Value;
                                                    // The closing parenthesis is the last token read;
                                                    // SyncParent runs only here, before the node is
                                                    // built from all five parts.
                                                    c.c.SyncParent();
                                                    return CreatePrivacyPolicyEntityKey(kEntity1_r, kKey_r, kLPar_r, kName_r, kRPar_r);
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
            // Shared failure exit for a failed allocation and for a mismatch at any step; it
            // returns the cursor to its root index so the caller's position is unchanged.
            c.c.Reset(r);
            return default!;
        }
    }
}
