/*
 * Parses the statements that can appear in a procedure body of this SQL dialect. Statement tries a
 * fixed list of statement rules in order, returns the first one that succeeds, and falls back to
 * statement-level error recovery when none does. IfStat, While and Loop each try a strict form
 * first, then a recovery form that begins at the opening keyword. Every attempt follows the same
 * cursor protocol on the incoming token fragment: allocate a cursor, record its root index, save,
 * and hand a child fragment to the sub-rule. On failure the cursor rolls back; on success it
 * syncs, commits and syncs the parent. After a failed attempt the cursor is reset to the recorded
 * index, so the next alternative starts on the same token, and a null return means neither form
 * matched.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Ordered choice over fourteen statement rules: each is tried from the same starting token,
    /// and the first result that is not a fail is returned at once. So when two rules could match
    /// the same input, the earlier one wins; for example, BeginEndRequest is tried before
    /// CompoundStat, and SetStatement before AssignStat. When every rule fails, recovery built from
    /// follow is tried on s, and if that fails too the result is null.
    /// </summary>
    protected ISqlStatement? Statement(in Fragment<Token> s, FollowSet follow)
    {
      CursorForFragment<Token> λCursor___0 = default;
      // Starts at 0 and is overwritten with the cursor's root index each time MλAlloc succeeds;
      // every Reset below goes back to this index, so a failed alternative does not move the
      // starting point of the next one.
      int RestoreTokenIndex___0 = 0;
      
      // MλAlloc binds the cursor to s; when it returns false the whole attempt is skipped and
      // control reaches the Reset after the block.
      if (s.MλAlloc(ref λCursor___0))
      {
        // Each alternative uses a Reduction variable for the sub-rule's raw result and a Result
        // variable that is set only on success and returned at once.
        TdBeginEndRequest? λTdBeginEndRequestReduction___0 = null;
        TdBeginEndRequest? λTdBeginEndRequestResult___0 = null;

        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        // Save marks the point that Rollback returns to if BeginEndRequest fails.
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          // The sub-rule works on a child fragment created at the cursor, not on s, so its
          // progress reaches s only through the Sync, Commit and SyncParent calls on the success
          // path.
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λTdBeginEndRequestReduction___0 = (λ___0.BeginEndRequest(λFragment___0));
          // MλIsFail is the test applied to every sub-rule result in this file; on a fail only
          // Rollback runs, and control falls out of the block to the Reset.
          if (λTdBeginEndRequestReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            // Success path, identical in every branch: the cursor is synced to the child fragment,
            // the save point is committed, and SyncParent runs last, just before the return.
            λCursor___0.Sync();
            λCursor___0.Commit();
            λTdBeginEndRequestResult___0 = λTdBeginEndRequestReduction___0;
            λCursor___0.SyncParent();
            return λTdBeginEndRequestResult___0;
          }
        }
      }
      // Back to the recorded index, so CompoundStat sees the same first token that BeginEndRequest
      // was given.
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlCompoundStat? λSqlCompoundStatReduction___0 = null;
      SqlCompoundStat? λSqlCompoundStatResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λSqlCompoundStatReduction___0 = (λ___0.CompoundStat(ref λFragment___0));
          if (λSqlCompoundStatReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlCompoundStatResult___0 = λSqlCompoundStatReduction___0;
            λCursor___0.SyncParent();
            return λSqlCompoundStatResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      ISqlTopLevelStatement? λSqlTopLevelStatementReduction___0 = null;
      ISqlTopLevelStatement? λSqlTopLevelStatementResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // SetStatement yields an ISqlTopLevelStatement, so the success path casts it to
          // ISqlStatement; it is tried before AssignStat and therefore wins any input both accept.
          λSqlTopLevelStatementReduction___0 = (λ___0.SetStatement(ref λFragment___0));
          if (λSqlTopLevelStatementReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlTopLevelStatementResult___0 = λSqlTopLevelStatementReduction___0;
            λCursor___0.SyncParent();
            return (ISqlStatement)λSqlTopLevelStatementResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      TdAssignmentStat? λTdAssignmentStatReduction___0 = null;
      TdAssignmentStat? λTdAssignmentStatResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // AssignStat and LockingTransaction are called on this directly, while the other rules
          // go through the local alias λ___0, which also holds this; the call is the same either
          // way.
          λTdAssignmentStatReduction___0 = (AssignStat(λFragment___0));
          if (λTdAssignmentStatReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λTdAssignmentStatResult___0 = λTdAssignmentStatReduction___0;
            λCursor___0.SyncParent();
            return λTdAssignmentStatResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlWhile? λSqlWhileReduction___0 = null;
      SqlWhile? λSqlWhileResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // While falls back to its own recovery after a leading WHILE, so a broken WHILE that
          // recovers comes back here as a success and never reaches the statement-level recovery
          // at the end.
          λSqlWhileReduction___0 = (λ___0.While(ref λFragment___0));
          if (λSqlWhileReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlWhileResult___0 = λSqlWhileReduction___0;
            λCursor___0.SyncParent();
            return λSqlWhileResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlForStatement? λSqlForStatementReduction___0 = null;
      SqlForStatement? λSqlForStatementResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λSqlForStatementReduction___0 = (λ___0.ForStat(ref λFragment___0));
          if (λSqlForStatementReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlForStatementResult___0 = λSqlForStatementReduction___0;
            λCursor___0.SyncParent();
            return λSqlForStatementResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      ISqlTopLevelStatement? λSqlTopLevelStatementReduction___1 = null;
      ISqlTopLevelStatement? λSqlTopLevelStatementResult___1 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // This Statement overload is called with true and yields an ISqlTopLevelStatement, cast
          // to ISqlStatement on success; it comes after the loop and assignment rules, so those
          // take precedence on any input they accept.
          λSqlTopLevelStatementReduction___1 = (λ___0.Statement(ref λFragment___0, true));
          if (λSqlTopLevelStatementReduction___1.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlTopLevelStatementResult___1 = λSqlTopLevelStatementReduction___1;
            λCursor___0.SyncParent();
            return (ISqlStatement)λSqlTopLevelStatementResult___1;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlBaseIf? λSqlBaseIfReduction___0 = null;
      SqlBaseIf? λSqlBaseIfResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // IfStat runs its own recovery when the first token is IF, so a recovered IF statement
          // is returned here as a success; it is reached only if the generic top-level rule above
          // failed.
          λSqlBaseIfReduction___0 = (λ___0.IfStat(ref λFragment___0));
          if (λSqlBaseIfReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlBaseIfResult___0 = λSqlBaseIfReduction___0;
            λCursor___0.SyncParent();
            return λSqlBaseIfResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlFlowInterruptionStatement? λSqlFlowInterruptionStatementReduction___0 = null;
      SqlFlowInterruptionStatement? λSqlFlowInterruptionStatementResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λSqlFlowInterruptionStatementReduction___0 = (λ___0.FlowInterruptionStatement(ref λFragment___0));
          if (λSqlFlowInterruptionStatementReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlFlowInterruptionStatementResult___0 = λSqlFlowInterruptionStatementReduction___0;
            λCursor___0.SyncParent();
            return λSqlFlowInterruptionStatementResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      TdLockingTransaction? λTdLockingTransactionReduction___0 = null;
      TdLockingTransaction? λTdLockingTransactionResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λTdLockingTransactionReduction___0 = (LockingTransaction(λFragment___0));
          if (λTdLockingTransactionReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λTdLockingTransactionResult___0 = λTdLockingTransactionReduction___0;
            λCursor___0.SyncParent();
            return λTdLockingTransactionResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlCaseStatement? λSqlCaseStatementReduction___0 = null;
      SqlCaseStatement? λSqlCaseStatementResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λSqlCaseStatementReduction___0 = (λ___0.CaseStatement(ref λFragment___0));
          if (λSqlCaseStatementReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlCaseStatementResult___0 = λSqlCaseStatementReduction___0;
            λCursor___0.SyncParent();
            return λSqlCaseStatementResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlRepeat? λSqlRepeatReduction___0 = null;
      SqlRepeat? λSqlRepeatResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λSqlRepeatReduction___0 = (λ___0.Repeat(ref λFragment___0));
          if (λSqlRepeatReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlRepeatResult___0 = λSqlRepeatReduction___0;
            λCursor___0.SyncParent();
            return λSqlRepeatResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlLoop? λSqlLoopReduction___0 = null;
      SqlLoop? λSqlLoopResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          // Loop's recovery form also returns a success, so a recovered LOOP ends the choice here;
          // only PrintStatement and the statement-level recovery come after it.
          λSqlLoopReduction___0 = (λ___0.Loop(ref λFragment___0));
          if (λSqlLoopReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λSqlLoopResult___0 = λSqlLoopReduction___0;
            λCursor___0.SyncParent();
            return λSqlLoopResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      TdPrintStatement? λTdPrintStatementReduction___0 = null;
      TdPrintStatement? λTdPrintStatementResult___0 = null;
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        {
          TdParser λ___0 = this;
          Fragment<Token> λFragment___0 = λCursor___0.CreateFragment();
          λTdPrintStatementReduction___0 = (λ___0.PrintStatement(ref λFragment___0));
          if (λTdPrintStatementReduction___0.MλIsFail())
          {
            λCursor___0.Rollback();
          }
          else
          {
            λCursor___0.Sync();
            λCursor___0.Commit();
            λTdPrintStatementResult___0 = λTdPrintStatementReduction___0;
            λCursor___0.SyncParent();
            return λTdPrintStatementResult___0;
          }
        }
      }
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlStatementWithTermination? λSqlStatementWithTerminationReduction___0 = null;
      SqlStatementWithTermination? λSqlStatementWithTerminationResult___0 = null;
      // Reached only when all fourteen rules failed. Recovery is applied to the incoming s rather
      // than a cursor fragment, and its recovery set comes from GetStatementRecovery(follow), so
      // it varies with the follow set the caller passes.
      λSqlStatementWithTerminationReduction___0 = (TryRecover(in s, GetStatementRecovery(follow), SqlStatementWithTermination.Factory));
      if (!(λSqlStatementWithTerminationReduction___0.MλIsFail()))
      {
        λSqlStatementWithTerminationResult___0 = λSqlStatementWithTerminationReduction___0;
        return λSqlStatementWithTerminationResult___0;
      }
      // No rule matched and recovery failed as well.
      return null;
    }

    /// <summary>
    /// Strict form: IF, a condition, THEN, zero or more body statements, zero or more ElseIf parts,
    /// an optional Else part, then END IF, all passed to CreateIfStatement. A failure at any point
    /// resets the cursor, and recovery over the whole fragment is then tried only if the first
    /// token was IF.
    /// </summary>
    protected override SqlBaseIf? IfStat(in Fragment<Token> s)
    {
      CursorForFragment<Token> λCursor___0 = default;
      // Bit 0 records whether END IF has already been retried without the Else part; no other bit
      // is read or written.
      uint λState___0 = 0u;
      int RestoreTokenIndex___0 = 0;
      // Set only after the first token matched IF; it is the gate for the recovery after the
      // reset.
      bool λStartsWithIf___0 = false;
      Fragment<Token> λFragment___0;
      
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        if (λCursor___0.MoveNext())
        {
          // If the first token is not IF, it is passed to MλFailed and control drops to the reset
          // with λStartsWithIf___0 still false, so the method returns null without recovery.
          bool λIsIf___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._IF_, this, default(RObjectType));
          if (!λIsIf___0)
          {
            MλFailed(λCursor___0.Value);
          }
          else
          {
            MλMatched(λCursor___0.Value);
            Token IfKeyword___0 = λCursor___0.Value;
            λStartsWithIf___0 = true;
            // Save point for the condition; a failed Expression rolls back to just after IF and
            // ends the strict attempt.
            λCursor___0.Save();

            SqlExpr? Condition___0 = null;
            SqlExpr? ConditionResult___0 = null;

            λFragment___0 = λCursor___0.CreateFragment();
            Condition___0 = (Expression(ref λFragment___0));
            if (Condition___0.MλIsFail())
            {
              λCursor___0.Rollback();
            }
            else
            {
              λCursor___0.Sync();
              λCursor___0.Commit();
              ConditionResult___0 = Condition___0;
              // THEN must be the very next token after the condition; a missing token or any other
              // token ends the strict attempt, which leads to recovery.
              if (λCursor___0.MoveNext())
              {
                bool λIsThen___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._THEN, this, default(RObjectType));
                if (!λIsThen___0)
                {
                  MλFailed(λCursor___0.Value);
                }
                else
                {
                  MλMatched(λCursor___0.Value);
                  Token ThenKeyword___0 = λCursor___0.Value;
                  // Stays null until the first body statement parses, and SetLength receives it by
                  // value, so an IF with an empty THEN part reaches CreateIfStatement with a null
                  // list.
                  IList<ISqlStatement>? Statements___0 = null;

                  int StatementCount___0 = Statements___0 == null? 0: Statements___0.Count;
                  // Greedy repetition: each pass saves, parses one statement with IfBodyFollow as
                  // its follow set, and on the first failure rolls back to that save and stops, so
                  // the body ends at the first token LanguageStatement cannot take.
                  while (true)
                  {
                    λCursor___0.Save();
                    λFragment___0 = λCursor___0.CreateFragment();
                    ISqlStatement? Statement___0 = (LanguageStatement(ref λFragment___0, SqlParser.IfBodyFollow));
                    if (Statement___0.MλIsFail())
                    {
                      λCursor___0.Rollback();
                      break;
                    }
                    λCursor___0.Sync();
                    λCursor___0.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref Statements___0, Statement___0);
                    // The count is re-read after each add, and SetLength below receives the count
                    // taken after the last successful add.
                    StatementCount___0 = Statements___0 == null? 0: Statements___0.Count;
                  }
                  Zenletia.Matchine.Runtime.MatcherOps.SetLength(Statements___0, StatementCount___0);

                  // Same pattern as the body: ElseIf parts are collected until one fails, and the
                  // list stays null if none parse.
                  IList<SqlElseIf>? ElseIfs___0 = null;

                  int ElseIfCount___0 = ElseIfs___0 == null? 0: ElseIfs___0.Count;
                  while (true)
                  {
                    λCursor___0.Save();
                    λFragment___0 = λCursor___0.CreateFragment();
                    SqlElseIf? ElseIf___0 = (ElseIf(ref λFragment___0));
                    if (ElseIf___0.MλIsFail())
                    {
                      λCursor___0.Rollback();
                      break;
                    }
                    λCursor___0.Sync();
                    λCursor___0.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlElseIf, SqlElseIf>(ref ElseIfs___0, ElseIf___0);
                    ElseIfCount___0 = ElseIfs___0 == null? 0: ElseIfs___0.Count;
                  }
                  Zenletia.Matchine.Runtime.MatcherOps.SetLength(ElseIfs___0, ElseIfCount___0);

                  // Two save points are pushed here: this outer one is where Restore goes back for
                  // the retry without Else, and the inner one below guards the Else attempt
                  // itself. Clearing bit 0 allows exactly one retry.
                  λCursor___0.Save();
                  λState___0 &= 0xfffffffeu;
                  SqlElse? ElseResult___0 = null;
                  λCursor___0.Save();
                  λFragment___0 = λCursor___0.CreateFragment();
                  SqlElse? Else___0 = (Else(ref λFragment___0));
                  bool λTryEnd___0;
                  // If Else fails, λTryEnd___0 is false, so the first loop pass skips the END
                  // check and goes straight to the retry, which then looks for END IF directly
                  // after the ElseIf parts.
                  if (Else___0.MλIsFail())
                  {
                    λCursor___0.Rollback();
                    λTryEnd___0 = false;
                  }
                  else
                  {
                    λCursor___0.Sync();
                    λCursor___0.Commit();
                    ElseResult___0 = Else___0;
                    λTryEnd___0 = true;
                  }

                  // At most two passes. Example: Else parses but END IF does not follow it. Pass
                  // one fails at END while bit 0 is clear, so the bit is set, Restore goes back to
                  // before Else, ElseResult is dropped, and pass two looks for END IF there. If
                  // that also fails, bit 0 is already set, so Rollback ends the strict form.
                  while (true)
                  {
                    if (λTryEnd___0 && λCursor___0.MoveNext())
                    {
                      // END and IF must be two consecutive tokens; the second is matched against
                      // the same Tokens._IF_ used for the opening keyword.
                      bool λIsEnd___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._END_, this, default(RObjectType));
                      if (!λIsEnd___0)
                      {
                        MλFailed(λCursor___0.Value);
                      }
                      else
                      {
                        MλMatched(λCursor___0.Value);
                        Token EndKeyword___0 = λCursor___0.Value;
                        if (λCursor___0.MoveNext())
                        {
                          bool λIsEndIf___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._IF_, this, default(RObjectType));
                          if (!λIsEndIf___0)
                          {
                            MλFailed(λCursor___0.Value);
                          }
                          else
                          {
                            MλMatched(λCursor___0.Value);
                            Token EndIfKeyword___0 = λCursor___0.Value;
                            λCursor___0.SyncParent();
                            // All eight parts go to CreateIfStatement, with the two lists possibly
                            // null and ElseResult null when the Else part was absent or dropped by
                            // the retry.
                            return CreateIfStatement(IfKeyword___0, ConditionResult___0, ThenKeyword___0, Statements___0, ElseIfs___0, ElseResult___0, EndKeyword___0, EndIfKeyword___0);
                          }
                        }
                      }
                    }
                    if ((λState___0 & 1u) == 0)
                    {
                      λState___0 |= 1u;
                      λCursor___0.Restore();
                      ElseResult___0 = null;
                      λTryEnd___0 = true;
                      continue;
                    }
                    λCursor___0.Rollback();
                    break;
                  }
                }
              }
            }
          }
        }
      }
      // Reached on every strict-form failure, whether it happens at IF, the condition, THEN or END
      // IF.
      λCursor___0.Reset(RestoreTokenIndex___0);

      SqlIfStatement? λSqlIfStatementReduction___0 = null;
      SqlIfStatement? λSqlIfStatementResult___0 = null;
      // This recovery runs for a failure of the strict form only when the first token was IF. It
      // starts from the original fragment, because the cursor has already been reset.
      if (λStartsWithIf___0)
      {
        // IfStatRecovery is a fixed recovery set, unlike the follow-derived set in Statement;
        // SqlIfStatement.Factory builds the recovered node.
        λSqlIfStatementReduction___0 = (TryRecover(in s, IfStatRecovery, SqlIfStatement.Factory));
        if (!(λSqlIfStatementReduction___0.MλIsFail()))
        {
          λSqlIfStatementResult___0 = λSqlIfStatementReduction___0;
          return λSqlIfStatementResult___0;
        }
      }
      return null;
    }

    /// <summary>
    /// Strict form: WHILE, a condition and WhileBody, combined by CreateWhile. If any part fails, a
    /// second pass from the same start matches WHILE again and hands the rest of the fragment to
    /// recovery along with the WHILE token.
    /// </summary>
    protected override SqlWhile? While(in Fragment<Token> s)
    {
      CursorForFragment<Token> λCursor___0 = default;
      int RestoreTokenIndex___0 = 0;
      Fragment<Token> λFragment___0;
      
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        if (λCursor___0.MoveNext())
        {
          // If the first token is not WHILE, both passes fail here, because the recovery pass also
          // requires WHILE, and the result is null.
          bool λIsWhile___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._WHILE, this, default(RObjectType));
          if (!λIsWhile___0)
          {
            MλFailed(λCursor___0.Value);
          }
          else
          {
            MλMatched(λCursor___0.Value);
            Token WhileKeyword___0 = λCursor___0.Value;
            λCursor___0.Save();

            SqlExpr? Expression___0 = null;
            SqlExpr? ExpressionResult___0 = null;

            λFragment___0 = λCursor___0.CreateFragment();
            Expression___0 = (Expression(ref λFragment___0));
            if (Expression___0.MλIsFail())
            {
              λCursor___0.Rollback();
            }
            else
            {
              λCursor___0.Sync();
              λCursor___0.Commit();
              ExpressionResult___0 = Expression___0;
              λCursor___0.Save();

              SqlBaseLoopBody? Body___0 = null;
              SqlBaseLoopBody? BodyResult___0 = null;

              λFragment___0 = λCursor___0.CreateFragment();
              // A failed WhileBody rolls back to just after the condition and abandons the strict
              // form.
              Body___0 = (WhileBody(ref λFragment___0));
              if (Body___0.MλIsFail())
              {
                λCursor___0.Rollback();
              }
              else
              {
                λCursor___0.Sync();
                λCursor___0.Commit();
                BodyResult___0 = Body___0;
                λCursor___0.SyncParent();
                return CreateWhile(WhileKeyword___0, ExpressionResult___0, BodyResult___0);
              }
            }
          }
        }
      }
      // Back to the start, so the recovery pass re-reads WHILE from the same token.
      λCursor___0.Reset(RestoreTokenIndex___0);

      Token? WhileToken___0 = null;
      SqlWhile? WhileError___0 = null;
      SqlWhile? WhileErrorResult___0 = null;

      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        if (λCursor___0.MoveNext())
        {
          bool λIsWhile___1 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._WHILE, this, default(RObjectType));
          if (!λIsWhile___1)
          {
            MλFailed(λCursor___0.Value);
          }
          else
          {
            MλMatched(λCursor___0.Value);
            WhileToken___0 = λCursor___0.Value;
            λCursor___0.Save();

            λFragment___0 = λCursor___0.CreateFragment();
            // Unlike IfStat, which recovers over the whole fragment, this TryRecover overload
            // receives the WHILE token and a child fragment starting after it, with
            // WhileStatRecovery as the recovery set.
            WhileError___0 = (base.TryRecover(WhileToken___0, ref λFragment___0, WhileStatRecovery, SqlWhile.Factory));
            if (WhileError___0.MλIsFail())
            {
              λCursor___0.Rollback();
            }
            else
            {
              λCursor___0.Sync();
              λCursor___0.Commit();
              WhileErrorResult___0 = WhileError___0;
              λCursor___0.SyncParent();
              return WhileErrorResult___0;
            }
          }
        }
      }
      // Reached when the first token is not WHILE or when recovery after it failed.
      λCursor___0.Reset(RestoreTokenIndex___0);
      return null;
    }

    /// <summary>
    /// The strict form delegates entirely to LoopBody and wraps its result with CreateLoop, without
    /// checking any keyword here; the recovery pass instead requires the first token to be LOOP and
    /// recovers the rest with LoopStatRecovery.
    /// </summary>
    protected override SqlLoop? Loop(in Fragment<Token> s)
    {
      CursorForFragment<Token> λCursor___0 = default;
      int RestoreTokenIndex___0 = 0;
      Fragment<Token> λFragment___0;
      
      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        λCursor___0.Save();

        SqlLoopBody? LoopBody___0 = null;
        SqlLoopBody? LoopBodyResult___0 = null;

        // LoopBody receives a child fragment positioned at the very first token, so any opening
        // tokens of the loop are LoopBody's to consume.
        λFragment___0 = λCursor___0.CreateFragment();
        LoopBody___0 = (LoopBody(ref λFragment___0));
        if (LoopBody___0.MλIsFail())
        {
          λCursor___0.Rollback();
        }
        else
        {
          λCursor___0.Sync();
          λCursor___0.Commit();
          LoopBodyResult___0 = LoopBody___0;
          λCursor___0.SyncParent();
          return CreateLoop(LoopBodyResult___0);
        }
      }
      // Reset before the recovery pass, so it sees the same first token that LoopBody was given.
      λCursor___0.Reset(RestoreTokenIndex___0);

      Token? LoopToken___0 = null;
      SqlLoop? LoopError___0 = null;
      SqlLoop? LoopErrorResult___0 = null;

      if (s.MλAlloc(ref λCursor___0))
      {
        RestoreTokenIndex___0 = λCursor___0.RootIndex;
        if (λCursor___0.MoveNext())
        {
          bool λIsLoop___0 = λCursor___0.Value is not null && λCursor___0.Value.MλMatch(Tokens._LOOP, this, default(RObjectType));
          if (!λIsLoop___0)
          {
            MλFailed(λCursor___0.Value);
          }
          else
          {
            MλMatched(λCursor___0.Value);
            LoopToken___0 = λCursor___0.Value;
            λCursor___0.Save();

            λFragment___0 = λCursor___0.CreateFragment();
            // Recovery starts after the LOOP token and receives that token, just as While does
            // with WHILE.
            LoopError___0 = (base.TryRecover(LoopToken___0, ref λFragment___0, LoopStatRecovery, SqlLoop.Factory));
            if (LoopError___0.MλIsFail())
            {
              λCursor___0.Rollback();
            }
            else
            {
              λCursor___0.Sync();
              λCursor___0.Commit();
              LoopErrorResult___0 = LoopError___0;
              λCursor___0.SyncParent();
              return LoopErrorResult___0;
            }
          }
        }
      }
      // Both passes failed: LoopBody failed and then either the first token is not LOOP or
      // recovery after LOOP failed.
      λCursor___0.Reset(RestoreTokenIndex___0);
      return null;
    }
}
