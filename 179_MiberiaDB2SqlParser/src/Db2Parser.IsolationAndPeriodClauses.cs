/*
 * Recursive-descent matching for DB2 clause syntax: OPTIMIZE FOR n ROW(S), WITH RR|RS|CS|UR
 * isolation with an optional USE AND KEEP ... LOCKS request, and the FOR SYSTEM_TIME/BUSINESS_TIME
 * and FOR PORTION OF period clauses. Each method walks a token fragment with a cursor, testing one
 * token at a time, and on success returns an AST node. On failure it resets the cursor to its
 * starting index and returns null, so the caller can try another rule. Sub-rules run on fragments
 * cut from the cursor between a Save and either Sync/Commit or Rollback. IsolationClause calls
 * WithIsolationLevel and then LockRequestClause, and ForKeywordTimePeriod falls back to
 * ForPeriodClause. Alternatives in a group are tested in order on the same token, and bits in
 * r_bit record which later alternatives have been tried; warning 219, for locals assigned but
 * never read, is silenced.
 */
#pragma warning disable 219
namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;

    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Matches OPTIMIZE FOR &lt;literal&gt; ROW|ROWS. For example, OPTIMIZE FOR 10 ROWS passes
        /// the OPTIMIZE token, the FOR token, the literal 10 and the ROWS token to
        /// CreateOptimizeClause. A missing or wrong part gives null, with the cursor reset to its
        /// root index.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2OptimizeClause OptimizeClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            // Holds one bit per alternative after the first in the ROW | ROWS group; bit 1 is set
            // once ROWS has been tested.
            uint r_bit = 0u;
            int r_index = 0;
            Zenletia.Parsers.Coco.Token r_arg0 = null;
            Zenletia.Parsers.Coco.Token r_arg1 = null;
            Miberia.AnsiSql.AST.SqlExpr r_arg2 = null;
            Miberia.AnsiSql.AST.SqlExpr r_arg3 = null;
            Zenletia.Parsers.Coco.Token r_opt_ROWARG0 = null;
            bool matched = false;
            // The fixed prefix OPTIMIZE FOR <literal> is matched only when MλAlloc sets up the
            // cursor over s.
            if (s.MλAlloc(ref c))
            {
                // Every failure path resets to this index, so a failed attempt leaves no tokens
                // consumed for the caller.
                r_index = c.c.RootIndex;
                // OPTIMIZE #2
                if (!c.c.MoveNext())
                {
                    // Running out of tokens fails the rule without a MλFailed report, since there
                    // is no token to report.
                    c.c.Reset(r_index);
                    return null;
                }
                // The null check keeps MλMatch off a missing token. Each test is reported either
                // through MλMatched or through MλFailed.
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._OPTIMIZE, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg0 = c.c.Value;
                // FOR #3
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg1 = c.c.Value;
                // LiteralExpression #4
                c.c.Save();
                var fragment = c.c.CreateFragment();
                r_arg2 = LiteralExpression(in fragment);
                // Failure of a sub-rule is decided by MλIsFail on its result, not by a plain null
                // test.
                if (MatcherOps.MλIsFail(r_arg2))
                {
                    c.c.Rollback();
                    c.c.Reset(r_index);
                    return null;
                }
                // On success Sync then Commit accept what LiteralExpression read, and the next
                // MoveNext reads the token that follows the literal.
                c.c.Sync();
                c.c.Commit();
                // r_arg3 is the same object as r_arg2, and it is the one passed to the node.
                r_arg3 = r_arg2;
                // ( ROW | ROWS ) #5
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                // The Save marks the ROW/ROWS token so that both alternatives can be tested on it.
                // The bit is cleared so that ROWS counts as untried.
                c.c.Save();
                r_bit &= ~1u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            // ROWS is tested on the same token ROW failed on, because MoveNext is not called
            // again; the bit ensures it is tested at most once.
            if (!matched && (r_bit & 1u) == 0u)
            {
                r_bit |= 1u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            // Neither ROW nor ROWS matched. Rollback drops the mark saved at the group, and Reset
            // returns the cursor to the root.
            if (!matched)
            {
                c.c.Rollback();
                c.c.Reset(r_index);
                return null;
            }
            // Whichever of ROW or ROWS matched becomes the last argument of the node.
            r_opt_ROWARG0 = c.c.Value;
            // SyncParent is called on every success path before the node is built.
            c.c.SyncParent();
            return CreateOptimizeClause(r_arg0, r_arg1, r_arg3, r_opt_ROWARG0);
        }
        /// <summary>
        /// Matches USE AND KEEP SHARE|UPDATE|EXCLUSIVE LOCKS. Each lock-mode alternative must be
        /// followed by LOCKS. If a mode matches but LOCKS does not follow it, the loop goes on to
        /// the next mode rather than failing at once.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2LockRequestClause LockRequestClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            // Bit 1 marks UPDATE as tried and bit 2 marks EXCLUSIVE; SHARE is tested first and
            // needs no bit.
            uint r_bit = 0u;
            int r_index = 0;
            Zenletia.Parsers.Coco.Token r_arg0 = null;
            Zenletia.Parsers.Coco.Token r_arg1 = null;
            Zenletia.Parsers.Coco.Token r_arg2 = null;
            Zenletia.Parsers.Coco.Token r_arg3 = null;
            Zenletia.Parsers.Coco.Token r_opt_LOCKSARG0 = null;
            bool matched = false;
            // True while the current token has matched a lock mode, so LOCKS must be checked next.
            bool keyword = false;
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                // USE #2
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USE, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg0 = c.c.Value;
                // AND #3
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AND, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg1 = c.c.Value;
                // KEEP #4
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEEP, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg2 = c.c.Value;
                // ( SHARE | UPDATE | EXCLUSIVE ) LOCKS #5
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                // Marks the lock-mode token so that a failed LOCKS check can return here before
                // the next mode is tested.
                c.c.Save();
                r_bit &= ~2u;
                r_bit &= ~1u;
                keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType));
                if (keyword)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            // Example: for USE AND KEEP UPDATE LOCKS, SHARE fails before the loop. The first pass
            // sets bit 1 and matches UPDATE, and continue re-enters with keyword true. r_arg3 then
            // takes UPDATE, and the next token matches LOCKS, so the node is built.
            while (true)
            {
                if (keyword)
                {
                    // Records the candidate mode token before the cursor moves on to look for
                    // LOCKS.
                    r_arg3 = c.c.Value;
                    // With no token after the mode, the LOCKS test is skipped and the attempt is
                    // treated as a mismatch.
                    if (c.c.MoveNext())
                    {
                        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOCKS, this, default(RObjectType));
                        if (matched)
                        {
                            this.MλMatched(c.c.Value);
                            r_opt_LOCKSARG0 = c.c.Value;
                            c.c.SyncParent();
                            return CreateLockRequestClause(r_arg0, r_arg1, r_arg2, r_arg3, r_opt_LOCKSARG0);
                        }
                        this.MλFailed(c.c.Value);
                    }
                    // Restore undoes the MoveNext and returns to the saved lock-mode token, so the
                    // next alternative is tested on that same token.
                    c.c.Restore();
                    keyword = false;
                }
                // Each alternative's bit is set before its test. So UPDATE and EXCLUSIVE are each
                // tried at most once, and the loop ends after both have been tried.
                if ((r_bit & 1u) == 0u)
                {
                    r_bit |= 1u;
                    keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._UPDATE, this, default(RObjectType));
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                if ((r_bit & 2u) == 0u)
                {
                    r_bit |= 2u;
                    keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EXCLUSIVE, this, default(RObjectType));
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                // No mode followed by LOCKS was found.
                break;
            }
            // Drops the lock-mode mark and rewinds to the root, so the caller sees no tokens
            // consumed.
            c.c.Rollback();
            c.c.Reset(r_index);
            return null;
        }
        /// <summary>
        /// Matches a required isolation level followed by an optional lock request. WITH RS USE AND
        /// KEEP SHARE LOCKS gives a node with both parts, while WITH CS alone gives a node whose
        /// lock request is null. If WithIsolationLevel fails, the whole rule fails.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2IsolationClause IsolationClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint r_bit = 0u;
            int r_index = 0;
            Miberia.DB2.Sql.Ast.Db2WithIsolationLevel r_arg0 = null;
            Miberia.DB2.Sql.Ast.Db2WithIsolationLevel r_opt_with_level = null;
            Miberia.DB2.Sql.Ast.Db2LockRequestClause r_arg1 = null;
            Miberia.DB2.Sql.Ast.Db2LockRequestClause r_opt_Db2LockRequestClause = null;
            // Keeps the value the optional part had before its attempt, so the absent branch can
            // put it back; here that value is null.
            Miberia.DB2.Sql.Ast.Db2LockRequestClause r_saved_Db2LockRequestClause = r_opt_Db2LockRequestClause;
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                // Marks the WithIsolationLevel sub-call so that a failure can be rolled back.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                r_arg0 = WithIsolationLevel(in fragment);
                if (MatcherOps.MλIsFail(r_arg0))
                {
                    c.c.Rollback();
                    c.c.Reset(r_index);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                r_opt_with_level = r_arg0;
                // Two Saves in a row. The first marks where the optional lock request may begin
                // and is kept for the absent branch below. The second belongs to the
                // LockRequestClause call and is undone by the Rollback after it.
                c.c.Save();
                r_bit &= ~1u;
                r_saved_Db2LockRequestClause = r_opt_Db2LockRequestClause;
                c.c.Save();
                fragment = c.c.CreateFragment();
                r_arg1 = LockRequestClause(in fragment);
                // The lock request is present: it is committed, and the node is built with both
                // parts.
                if (!MatcherOps.MλIsFail(r_arg1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    r_opt_Db2LockRequestClause = r_arg1;
                    c.c.SyncParent();
                    return CreateIsolationClause(r_opt_with_level, r_opt_Db2LockRequestClause);
                }
                // Undoes only the inner mark made for LockRequestClause; the outer mark is still
                // kept.
                c.c.Rollback();
            }
            // Absent branch, guarded by bit 1 so it is taken once. Restore returns to the outer
            // mark, so tokens looked at by LockRequestClause are not counted as consumed. The node
            // is then built with the restored null lock request.
            if ((r_bit & 1u) == 0u)
            {
                r_bit |= 1u;
                c.c.Restore();
                r_opt_Db2LockRequestClause = r_saved_Db2LockRequestClause;
                c.c.SyncParent();
                return CreateIsolationClause(r_opt_with_level, r_opt_Db2LockRequestClause);
            }
            c.c.Rollback();
            c.c.Reset(r_index);
            return null;
        }
        /// <summary>
        /// Matches WITH followed by one of RR, RS, CS or UR, and passes both tokens to
        /// CreateWithIsolationLevel. For WITH UR, the tests for RR, RS and CS each fail on the UR
        /// token and report MλFailed before UR matches.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2WithIsolationLevel WithIsolationLevel(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint r_bit = 0u;
            int r_index = 0;
            Zenletia.Parsers.Coco.Token r_arg0 = null;
            Zenletia.Parsers.Coco.Token r_arg1 = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                // WITH #2
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg0 = c.c.Value;
                // ( RR | RS | CS | UR ) #3
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                c.c.Save();
                // Bit 1 is used for RS, bit 2 for CS and bit 4 for UR; RR is tested first and
                // needs no bit.
                r_bit &= ~1u;
                r_bit &= ~2u;
                r_bit &= ~4u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RR, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            // Each later test runs only while nothing has matched yet, and it reads the same
            // token. Once one matches, matched stays true and the remaining tests are skipped.
            if (!matched && (r_bit & 1u) == 0u)
            {
                r_bit |= 1u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RS, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            if (!matched && (r_bit & 2u) == 0u)
            {
                r_bit |= 2u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CS, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            if (!matched && (r_bit & 4u) == 0u)
            {
                r_bit |= 4u;
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UR, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            // None of the four levels matched, so the mark is dropped and the cursor rewinds to
            // the root.
            if (!matched)
            {
                c.c.Rollback();
                c.c.Reset(r_index);
                return null;
            }
            // The matched level token becomes the second argument of the node.
            r_arg1 = c.c.Value;
            c.c.SyncParent();
            return CreateWithIsolationLevel(r_arg0, r_arg1);
        }
        /// <summary>
        /// Tries two forms in order. The first is FOR SYSTEM_TIME or FOR BUSINESS_TIME followed by
        /// whatever ForKeywordTimePeriodAfter accepts; the second is FOR PORTION OF through
        /// ForPeriodClause. FOR PORTION OF ... matches FOR in the first form but neither keyword,
        /// so the cursor is reset and the second form starts from FOR again.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlForKeywordTime ForKeywordTimePeriod(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint r_bit = 0u;
            int r_index = 0;
            Zenletia.Parsers.Coco.Token r_arg0 = null;
            Zenletia.Parsers.Coco.Token r_arg1 = null;
            Miberia.AnsiSql.AST.SqlForKeywordTime r_sub0 = null;
            Miberia.AnsiSql.AST.SqlForKeywordTime r_seq0 = null;
            bool matched;
            bool keyword = false;
            // Guards the keyword loop and its Rollback, which pair with the Save made at the
            // keyword token. It stays false when FOR does not match or no token follows it.
            bool reachedKeyword = false;
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                // FOR #2
                if (c.c.MoveNext())
                {
                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        r_arg0 = c.c.Value;
                        // ( SYSTEM_TIME | BUSINESS_TIME ) #3
                        if (c.c.MoveNext())
                        {
                            reachedKeyword = true;
                            c.c.Save();
                            r_bit &= ~1u;
                            keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM_TIME, this, default(RObjectType));
                            if (keyword)
                                this.MλMatched(c.c.Value);
                            else
                                this.MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            else
            {
                c.c.Restore();
                reachedKeyword = true;
            }
            if (reachedKeyword)
            {
                while (true)
                {
                    if (keyword)
                    {
                        r_arg1 = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        // ForKeywordTimePeriodAfter gets the FOR token, the period keyword token
                        // and a fragment cut at this point. Its result is returned directly as
                        // this rule's node.
                        r_sub0 = ForKeywordTimePeriodAfter(r_arg0, r_arg1, in fragment);
                        if (!MatcherOps.MλIsFail(r_sub0))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            r_seq0 = r_sub0;
                            c.c.SyncParent();
                            return r_seq0;
                        }
                        // The tail failed. Rollback undoes the Save for the sub-call, and Restore
                        // returns to the keyword token. BUSINESS_TIME is then tested there if it
                        // has not been tried.
                        c.c.Rollback();
                        c.c.Restore();
                        keyword = false;
                    }
                    // BUSINESS_TIME is tried at most once; after that the loop breaks and the
                    // first form has failed.
                    if ((r_bit & 1u) == 0u)
                    {
                        r_bit |= 1u;
                        keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BUSINESS_TIME, this, default(RObjectType));
                        if (keyword)
                        {
                            this.MλMatched(c.c.Value);
                            continue;
                        }
                        this.MλFailed(c.c.Value);
                    }
                    break;
                }
                // Drops the mark saved at the keyword token before the cursor is reset for the
                // second form.
                c.c.Rollback();
            }
            // Rewinds to the root so that the second form reads FOR again from the start.
            c.c.Reset(r_index);
            Miberia.DB2.Sql.Ast.Db2ForPeriodClause r_sub1 = null;
            Miberia.DB2.Sql.Ast.Db2ForPeriodClause r_sub2 = null;
            // The cursor is set up again from s for the second form.
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                r_sub1 = ForPeriodClause(in fragment);
                if (!MatcherOps.MλIsFail(r_sub1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    r_sub2 = r_sub1;
                    c.c.SyncParent();
                    // The Db2ForPeriodClause is returned as this method's SqlForKeywordTime
                    // result.
                    return r_sub2;
                }
                c.c.Rollback();
            }
            // Both forms failed, so nothing is consumed and null is returned.
            c.c.Reset(r_index);
            return null;
        }
        /// <summary>
        /// Matches FOR PORTION OF SYSTEM_TIME|BUSINESS_TIME FROM &lt;expr&gt; TO &lt;expr&gt; and
        /// passes all eight pieces to CreateForPeriodClause. For FOR PORTION OF BUSINESS_TIME FROM
        /// a TO b, SYSTEM_TIME fails and the loop then matches BUSINESS_TIME. The tail FROM a TO b
        /// is read after that.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2ForPeriodClause ForPeriodClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint r_bit = 0u;
            int r_index = 0;
            Zenletia.Parsers.Coco.Token r_arg0 = null;
            Zenletia.Parsers.Coco.Token r_arg1 = null;
            Zenletia.Parsers.Coco.Token r_arg2 = null;
            Zenletia.Parsers.Coco.Token r_arg3 = null;
            Zenletia.Parsers.Coco.Token r_opt_FROM0 = null;
            Miberia.AnsiSql.AST.SqlExpr r_opt_Expression0 = null;
            Zenletia.Parsers.Coco.Token r_opt_TOARG0 = null;
            Miberia.AnsiSql.AST.SqlExpr r_opt_Expression1 = null;
            bool matched;
            // True while the current token has matched a period keyword, so the FROM ... TO tail
            // must be read next.
            bool keyword = false;
            if (s.MλAlloc(ref c))
            {
                r_index = c.c.RootIndex;
                // FOR #2
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg0 = c.c.Value;
                // PORTION #3
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PORTION, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg1 = c.c.Value;
                // OF #4
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(r_index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                r_arg2 = c.c.Value;
                // ( SYSTEM_TIME | BUSINESS_TIME ) #5
                if (!c.c.MoveNext())
                {
                    c.c.Reset(r_index);
                    return null;
                }
                // Marks the period-keyword token; the bit is cleared so that BUSINESS_TIME counts
                // as untried.
                c.c.Save();
                r_bit &= ~1u;
                keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM_TIME, this, default(RObjectType));
                if (keyword)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            while (true)
            {
                if (keyword)
                {
                    // Records the candidate period keyword before the cursor moves on into the
                    // tail.
                    r_arg3 = c.c.Value;
                    // FROM Expression TO Expression #6
                    if (c.c.MoveNext())
                    {
                        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType));
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            r_opt_FROM0 = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            r_opt_Expression0 = Expression(in fragment);
                            if (MatcherOps.MλIsFail(r_opt_Expression0))
                            {
                                // Only the mark for this Expression call is dropped; the Restore
                                // below returns the cursor to the keyword token.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // After the first expression is committed, the next token must be
                                // TO.
                                if (c.c.MoveNext())
                                {
                                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType));
                                    if (!matched)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        r_opt_TOARG0 = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        r_opt_Expression1 = Expression(in fragment);
                                        if (MatcherOps.MλIsFail(r_opt_Expression1))
                                        {
                                            // The second expression failed, so its mark is dropped
                                            // and the whole tail is abandoned through the Restore
                                            // below.
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            c.c.SyncParent();
                                            // Reached only when FROM, both expressions and TO have
                                            // all matched after the period keyword.
                                            return CreateForPeriodClause(r_arg0, r_arg1, r_arg2, r_arg3, r_opt_FROM0, r_opt_Expression0, r_opt_TOARG0, r_opt_Expression1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Restore returns to the period-keyword token so that the next alternative is
                    // tested on it. The FROM/TO locals may still hold values, but they are read
                    // only on the success return.
                    c.c.Restore();
                    keyword = false;
                }
                // BUSINESS_TIME is tried at most once; a match re-enters the loop so that its FROM
                // ... TO tail is checked.
                if ((r_bit & 1u) == 0u)
                {
                    r_bit |= 1u;
                    keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BUSINESS_TIME, this, default(RObjectType));
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                break;
            }
            // Neither keyword led to a full FROM ... TO tail, so the keyword mark is dropped and
            // the cursor rewinds to the root.
            c.c.Rollback();
            c.c.Reset(r_index);
            return null;
        }
    }
}
