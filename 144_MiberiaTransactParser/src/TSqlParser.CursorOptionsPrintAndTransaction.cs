/*
 * Parses T-SQL cursor options, PRINT statements and BEGIN/COMMIT/SAVE transaction statements by
 * ordered choice: each rule tries its alternatives in a fixed order, returns the first that
 * succeeds, and returns null when none does. Alternatives record c.c.RootIndex in index_1 and call
 * Reset with it before the next one is tried. An alternative that delegates to a subrule wraps it
 * in Save and CreateFragment, then calls Rollback on failure, or Sync, Commit and SyncParent on
 * success. Single-keyword alternatives call MλMatched or MλFailed on the token they test.
 * CursorOption chains four cursor subrules before deferring to the base parser, and Transaction
 * chains the begin, commit and save rules, of which BeginTransaction builds its node from required
 * and optional parts.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Runtime.InteropServices;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;



#pragma warning disable 219
#pragma warning disable 168

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Tries the LOCAL/GLOBAL, FORWARD_ONLY/SCROLL, STATIC/KEYSET/DYNAMIC/FAST_FORWARD and
        /// READ_ONLY/SCROLL_LOCKS/OPTIMISTIC subrules in that order and returns the first node that
        /// MλIsFail does not reject. Only when all four fail is the option handed to the base
        /// SqlParser rule, so these T-SQL options are tested before anything the base rule accepts
        /// for the same tokens.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlCursorOption CursorOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // c is filled from s by MλAlloc and reused, by ref, for each of the four attempts in
            // this method.
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // An attempt runs only when MλAlloc succeeds; otherwise its body is skipped and the
            // Reset after it still runs with whatever index_1 last held.
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                // Save comes before the subrule gets its fragment; it pairs with the Rollback on
                // failure or the Commit on success below.
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlCursorLocalGlobal localGlobal = CursorLocalGlobal(in fragment);
                if (MatcherOps.MλIsFail(localGlobal))
                {
                    c.c.Rollback();
                }
                else
                {
                    // On success the calls run in order Sync, Commit, SyncParent, the same
                    // sequence used after every subrule success in this rule, and the subrule's
                    // node is returned unchanged.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return localGlobal;
                }
            }
            // Resetting to the index recorded for this attempt lets the next subrule start from
            // the same token this one started from.
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlCursorForwardScroll forwardScroll = CursorForwardScroll(in fragment);
                if (MatcherOps.MλIsFail(forwardScroll))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return forwardScroll;
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlCursorDynamism dynamism = CursorDynamic(in fragment);
                if (MatcherOps.MλIsFail(dynamism))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dynamism;
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlCursorReadScroll readScroll = CursorReadability(in fragment);
                if (MatcherOps.MλIsFail(readScroll))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return readScroll;
                }
            }
            c.c.Reset(index_1);
            // Reached only after all four subrules failed; the last Reset above used the index
            // recorded for the READ_ONLY/SCROLL_LOCKS/OPTIMISTIC attempt.
            return base.CursorOption(in s);
        }

        /// <summary>
        /// Matches a single token: LOCAL builds the node with CreateCursorLocal and GLOBAL with
        /// CreateCursorGlobal. Any other token, or no token at all, returns null, which
        /// CursorOption detects with MλIsFail before moving on.
        /// </summary>
        protected global::Miberia.Transact.Sql.Ast.TSqlCursorLocalGlobal CursorLocalGlobal(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                // When MoveNext finds no token, MλFailed is not called and control goes straight
                // to the Reset below.
                if (c.c.MoveNext())
                {
                    // The null check guards the MλMatch call; a null Value fails the test and is
                    // then passed as is to MλFailed.
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        // Single-token matches call only SyncParent, with no Save or Commit,
                        // because no subrule fragment was created.
                        c.c.SyncParent();
                        return CreateCursorLocal(ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            // After Reset, the GLOBAL test reads the same token that just failed as LOCAL, so
            // MλFailed has already been called for it once.
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._GLOBAL, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorGlobal(ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Builds a single TSqlCursorForwardScroll whose two slots record which keyword was seen:
        /// FORWARD_ONLY fills the first and SCROLL the second. For input SCROLL the call is
        /// CreateCursorForwardScroll(null, token), so on success exactly one slot is non-null.
        /// </summary>
        protected global::Miberia.Transact.Sql.Ast.TSqlCursorForwardScroll CursorForwardScroll(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FORWARD_ONLY, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorForwardScroll(ruleValue_1, null);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            // Same recorded index as the FORWARD_ONLY attempt, so SCROLL is tested against the
            // same token.
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SCROLL, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorForwardScroll(null, ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Maps STATIC, KEYSET, DYNAMIC and FAST_FORWARD onto the four positional slots of
        /// CreateCursorDynamic, tried in that order. For example, KEYSET yields
        /// CreateCursorDynamic(null, token, null, null). The slot position is the only record of
        /// which keyword matched, and null is returned when none does.
        /// </summary>
        protected global::Miberia.Transact.Sql.Ast.TSqlCursorDynamism CursorDynamic(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._STATIC, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorDynamic(ruleValue_1, null, null, null);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._KEYSET, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorDynamic(null, ruleValue_1, null, null);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DYNAMIC, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorDynamic(null, null, ruleValue_1, null);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FAST_FORWARD, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorDynamic(null, null, null, ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            // All four keyword tests failed, or no token was left, so the rule fails with null
            // after resetting.
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Unlike the other cursor rules, each keyword here has its own factory: READ_ONLY goes to
        /// CreateCursorReadOnly, SCROLL_LOCKS to CreateCursorScrollLocks and OPTIMISTIC to
        /// CreateCursorOptimistic, all returned as TSqlCursorReadScroll.
        /// </summary>
        protected global::Miberia.Transact.Sql.Ast.TSqlCursorReadScroll CursorReadability(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._READ_ONLY, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorReadOnly(ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SCROLL_LOCKS, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorScrollLocks(ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._OPTIMISTIC, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token ruleValue_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorOptimistic(ruleValue_1);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Parses PRINT followed by an expression and builds the statement with
        /// CreatePrint(printToken, expression). A PRINT with no parsable expression after it is
        /// rejected: the expression fragment is rolled back and the rule returns null, so the
        /// keyword alone never forms a statement.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.ISqlTopLevelStatement PrintMessage(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PRINT, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        // Keeps the PRINT token for CreatePrint while the expression is parsed.
                        Zenletia.Parsers.Coco.Token ruleValue_2 = c.c.Value;
                        // Save before the Expression fragment pairs with the Rollback or Commit
                        // below, depending on whether the expression parses.
                        c.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                        global::Miberia.AnsiSql.AST.SqlExpr tempValue_3 = Expression(in fragment);
                        if (MatcherOps.MλIsFail(tempValue_3))
                        {
                            // An expression failure is not reported through MλFailed; only a first
                            // token that is not PRINT is.
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreatePrint(ruleValue_2, tempValue_3);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Tries BeginTransaction, CommitTransaction and then SaveTransaction, each in its own
        /// fragment, and returns the first result that MλIsFail does not reject as a
        /// TSqlTransaction. When all three fail, null is returned after the last Reset.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlTransaction Transaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlBeginTransaction beginTransaction = BeginTransaction(in fragment);
                if (MatcherOps.MλIsFail(beginTransaction))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return beginTransaction;
                }
            }
            // Reset before the commit attempt so it starts from the same token the begin attempt
            // started from.
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlCommitTransaction commitTransaction = CommitTransaction(in fragment);
                if (MatcherOps.MλIsFail(commitTransaction))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return commitTransaction;
                }
            }
            c.c.Reset(index_1);
            if (s.MλAlloc(ref c))
            {
                index_1 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlSaveTransaction saveTransaction = SaveTransaction(in fragment);
                if (MatcherOps.MλIsFail(saveTransaction))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return saveTransaction;
                }
            }
            c.c.Reset(index_1);
            return null;
        }

        /// <summary>
        /// Parses BEGIN [DISTRIBUTED] {TRANSACTION | TRAN} [name] [WITH MARK [description]] and
        /// passes every captured piece to CreateBeginTransaction. Only BEGIN and the
        /// TRANSACTION/TRAN keyword are required. When the optional name or mark part fails, that
        /// part is undone and left null without failing the rule. Each required step that fails
        /// calls Reset(index_1) and returns null.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlBeginTransaction BeginTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_1 = 0; // Fragment index state at rule start
            // Each piece starts as null so an absent optional part reaches CreateBeginTransaction
            // as null.
            Zenletia.Parsers.Coco.Token beginToken = null;
            Zenletia.Parsers.Coco.Token distributedToken = null;
            Zenletia.Parsers.Coco.Token transactionToken = null;
            global::Miberia.AnsiSql.AST.SqlName transactionName = null;
            Zenletia.Parsers.Coco.Token withToken = null;
            Zenletia.Parsers.Coco.Token markToken = null;
            global::Miberia.AnsiSql.AST.SqlExpr markDescription = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (!s.MλAlloc(ref c))
            {
                c.c.Reset(index_1);
                return null;
            }
            index_1 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(index_1);
                return null;
            }
            // BEGIN is required; any other token, including a null Value, is reported to MλFailed
            // and the rule fails.
            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._BEGIN, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(index_1);
                return null;
            }
            this.MλMatched(c.c.Value);
            beginToken = c.c.Value;
            // This Save marks the position right after BEGIN; the Restore calls in the DISTRIBUTED
            // handling and in the retry below pair with it.
            c.c.Save();

            // Optional DISTRIBUTED; when the keyword after it does not match, the rule is retried without it.
            bool distributedSkipped = false;
            // With no token after BEGIN, the flag is set without calling Restore; the keyword loop
            // then finds no token either and returns null.
            if (!c.c.MoveNext())
            {
                distributedSkipped = true;
            }
            else if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DISTRIBUTED, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                distributedToken = c.c.Value;
            }
            else
            {
                // A token that is not DISTRIBUTED is reported, Restore is called, and the flag is
                // set so that the keyword loop treats this pass as its only attempt.
                this.MλFailed(c.c.Value);
                c.c.Restore();
                distributedSkipped = true;
            }

            // TRANSACTION or TRAN
            while (true)
            {
                // The loop runs at most twice: once after a matched DISTRIBUTED, and once more
                // without it if the next token is neither TRANSACTION nor TRAN. BEGIN DISTRIBUTED
                // TRAN matches on the first pass. For BEGIN DISTRIBUTED X, the second pass tests
                // DISTRIBUTED itself as TRANSACTION/TRAN, fails, and the rule returns null.
                bool keywordMatched = false;
                if (c.c.MoveNext())
                {
                    // This Save is taken after the candidate token is read; the Rollback on a
                    // mismatch pairs with it.
                    c.c.Save();
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        keywordMatched = true;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        // TRAN is tested on the same token after TRANSACTION fails, so a TRAN
                        // match is preceded by one MλFailed call for TRANSACTION.
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRAN, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            keywordMatched = true;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                            c.c.Rollback();
                        }
                    }
                }
                if (keywordMatched)
                {
                    break;
                }
                // When DISTRIBUTED was never consumed there is nothing to retry, so the rule fails
                // with Rollback and then Reset to the rule start.
                if (distributedSkipped)
                {
                    c.c.Rollback();
                    c.c.Reset(index_1);
                    return null;
                }
                // DISTRIBUTED had matched but was not followed by the keyword, so Restore is
                // called, distributedToken is dropped and the loop runs once more with the flag
                // set.
                c.c.Restore();
                distributedSkipped = true;
                distributedToken = null;
            }
            // Value is whichever of TRANSACTION or TRAN matched; the node gets the token itself,
            // which is the only way to tell the two spellings apart later.
            transactionToken = c.c.Value;

            // Optional transaction name
            c.c.Save();
            // Of the two Saves, the outer one pairs with Restore and the inner one with Rollback
            // or Commit. A failed name therefore gets both Rollback and Restore, while a parsed
            // name only commits the inner Save.
            c.c.Save();
            fragment = c.c.CreateFragment();
            global::Miberia.AnsiSql.AST.SqlName nameValue = AtNameOrName(in fragment);
            // A missing or unparsable name is not an error; transactionName stays null and parsing
            // goes on to the WITH MARK part.
            if (MatcherOps.MλIsFail(nameValue))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                transactionName = nameValue;
            }

            // Optional WITH MARK [description]
            c.c.Save();
            // With no token left after the name, Restore is called and the mark part is absent.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
            }
            else
            {
                bool markMatched = false;
                // markMatched requires both WITH and MARK. WITH alone is stored in withToken but
                // is cleared further down.
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    withToken = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MARK, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            markToken = c.c.Value;
                            markMatched = true;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
                // After WITH MARK the description is optional: if TransactionMarkDescription
                // fails, markDescription stays null while WITH and MARK are kept.
                if (markMatched)
                {
                    c.c.Save();
                    // The two Saves pair with Restore and with Rollback or Commit in the same way
                    // as for the transaction name.
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    global::Miberia.AnsiSql.AST.SqlExpr description = TransactionMarkDescription(in fragment);
                    if (MatcherOps.MλIsFail(description))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        markDescription = description;
                    }
                }
                else
                {
                    // Neither WITH MARK nor a lone WITH was completed, so Restore is called and
                    // both tokens are cleared; the node never carries WITH without MARK. For
                    // example, BEGIN TRAN t WITH X sets withToken, fails on X and ends here with
                    // both tokens null.
                    c.c.Restore();
                    withToken = null;
                    markToken = null;
                }
            }
            c.c.SyncParent();
            // For a plain BEGIN TRAN whose following token starts neither a name nor WITH, the
            // call is CreateBeginTransaction(beginToken, null, tranToken, null, null, null, null).
            return CreateBeginTransaction(beginToken, distributedToken, transactionToken, transactionName, withToken, markToken, markDescription);
        }
    }
}

#pragma warning restore 219
#pragma warning restore 168
