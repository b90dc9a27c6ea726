/*
 * Parses BQ script statements and the bodies of ALTER SCHEMA and ALTER TABLE as a backtracking
 * recursive-descent parser over token fragments. Statement tries a fixed, ordered list of BQ
 * statement rules and falls back to the base SqlParser rule when all of them fail. AlterSchema and
 * AlterTableStatement take the ALTER token, which the caller has already matched, and parse what
 * follows it. Every rule follows the same cursor discipline: allocate a cursor on its fragment,
 * Save before each attempt, and hand a child fragment to the sub-rule. On success the rule runs
 * Sync and Commit, then SyncParent. On failure it runs Rollback and Reset to the recorded root
 * index, then returns null or a fail value.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.BQ.Sql.Parser;

public partial class BQParser : SqlParser
{


  /// <summary>
  /// Ordered choice: the first sub-rule that does not report failure wins and later ones are never
  /// tried, so the order settles any input that more than one rule could match. isNested is only
  /// forwarded to the base rule.
  /// </summary>
  protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested)
  {
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlDeclareStatement branch = default!;
      // If no cursor can be allocated on s, the sub-rule is not called and control moves on to the
      // next alternative.
      if (s.MλAlloc(ref c)) {
         // The root index is kept so that Reset can put the fragment back at the same starting
         // token for the next alternative.
         lastBranchCursorIndex = c.c.RootIndex;
         // The save point taken before the child fragment is created lets Rollback undo whatever
         // tokens a failed sub-rule consumed.
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlDeclareStatement tmp0 = p.DeclareStatement(in s2);
         // Failure is detected through MλIsFail rather than a plain null check, so the sub-rule's
         // own fail value decides the outcome.
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp0)) {
            // On success the save point is committed instead of rolled back, so the consumed
            // tokens stay consumed. SyncParent at branch_done then carries that position back to s
            // before returning.
            c.c.Sync();
            c.c.Commit();
            branch = tmp0;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      // Each failed alternative ends here, so every later alternative starts from the same token
      // as the first one.
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_0;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_0:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlTransaction branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlTransaction tmp1 = p.Transaction(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp1)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp1;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_1;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_1:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      ISqlTcl branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         ISqlTcl tmp2 = p.Tcl(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp2)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp2;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_2;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_2:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlCompoundStat branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlCompoundStat tmp3 = p.CompoundStat(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp3)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp3;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_3;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_3:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlLoop branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlLoop tmp4 = p.Loop(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp4)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp4;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_4;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_4:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlForStatement branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlForStatement tmp5 = p.ForStat(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp5)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp5;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_5;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_5:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlWhile branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlWhile tmp6 = p.While(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp6)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp6;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_6;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_6:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlRepeat branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlRepeat tmp7 = p.Repeat(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp7)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp7;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_7;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_7:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      BQSetLocalVariable branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         BQSetLocalVariable tmp8 = p.SetLocalVariable(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp8)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp8;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_8;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_8:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlDeclareStatement branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlDeclareStatement tmp9 = p.DeclareStatement(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp9)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp9;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_9;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_9:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlBaseIf branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlBaseIf tmp10 = p.IfStat(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp10)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp10;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_10;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_10:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlRaise branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlRaise tmp11 = p.Raise(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp11)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp11;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_11;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    next_branch_11:
    {
      CursorForFragment<Token> c = default;
      int lastBranchCursorIndex = 0;
      SqlCaseStatement branch = default!;
      if (s.MλAlloc(ref c)) {
         lastBranchCursorIndex = c.c.RootIndex;
         c.c.Save();
         BQParser p = this;
         Fragment<Token> s2 = c.c.CreateFragment();
         SqlCaseStatement tmp12 = p.CaseStatement(in s2);
         if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp12)) {
            c.c.Sync();
            c.c.Commit();
            branch = tmp12;
            goto branch_done;
         }
         else {
            c.c.Rollback();
         }
      
      }
      c.c.Reset(lastBranchCursorIndex);
      goto next_branch_12;
      branch_done:
      c.c.SyncParent();
      return branch;
    }
    // Reached only when every BQ-specific alternative above has failed. The unchanged fragment s
    // goes to the base parser.
    next_branch_12:
    return base.Statement(in s, isNested);
  }


  /// <summary>
  /// Parses SCHEMA, an optional IfNotExists, a Name and a required AlterSchemaAction. The alter
  /// token comes from the caller and is only passed through to CreateAlterSchema. Returns null,
  /// with the cursor reset, if there is no match.
  /// </summary>
  protected virtual BQAlterSchema? AlterSchema(Token alter, in Fragment<Token> s)
  {
    CursorForFragment<Token> a = default;
    // a0 holds retry flags for the backtracking below, and a1 holds the root index used by the
    // final Reset.
    uint a0 = 0;
    int a1 = 0;
    Token? t0 = default;
    SqlIfNotExists? t1 = default;
    // t1_ is the null value meaning the optional IfNotExists is absent. p always holds whichever
    // variant is currently being tried.
    SqlIfNotExists? t1_ = null;
    SqlName? t2 = default;
    IBQAlterSchemaAction? t3 = default;
    SqlIfNotExists? p = t1_;
    if (!s.MλAlloc(ref a))
      goto RollbackG;
    a1 = a.c.RootIndex;
    if (!a.c.MoveNext())
      goto RollbackW;
    // The first token must be SCHEMA. Otherwise the rule resets and returns null without trying
    // anything else.
    if (a.c.Value is null || !a.c.Value.MλMatch<RObjectType>(Tokens._SCHEMA, this, default(RObjectType)))
      {
      MλFailed(a.c.Value);
      goto RollbackW;
    }
    else
    {
      MλMatched(a.c.Value);
    }

    t0 = a.c.Value;
    // This save point sits just after SCHEMA. Restore at PushBackToStack returns here to retry the
    // rest without IfNotExists.
    a.c.Save();
    /* Backtrackable (Optional) */

    a0 &= 4294967294;
    // Bit 0 of a0, cleared just above, records whether the retry without IfNotExists has already
    // been taken.
    p = t1_;
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t1 = IfNotExists(in a1_);
    }
    // A missing IfNotExists does not fail the rule. It jumps straight to the retry path, which
    // continues as if the clause were absent.
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t1!))
    {
      a.c.Rollback();
      goto PushBackToStack;
    }
    a.c.Sync();
    a.c.Commit();
    p = t1;
  // Name and AlterSchemaAction are both required. This point is reached first with p set from
  // IfNotExists, and again after the retry with p null.
  RetryU:
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t2 = Name(in a1_);
    }
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t2!))
    {
      // A failed Name, like a failed action below, falls through to PushBackToStack rather than
      // returning.
      a.c.Rollback();
    }
    else
    {
      a.c.Sync();
      a.c.Commit();
      a.c.Save();
      {
        Fragment<Token> a1_ = a.c.CreateFragment();
        t3 = AlterSchemaAction(in a1_);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t3!))
      {
        a.c.Rollback();
      }
      else
      {
        a.c.Sync();
        a.c.Commit();
        goto Success;
      }
    }
    // Example: for "SCHEMA s SET ...", IfNotExists fails at s, so bit 0 is set and the cursor
    // returns to just after SCHEMA. p becomes null, then Name takes s and the action takes SET. A
    // second failure finds bit 0 set and ends in Rollback and Reset.
    PushBackToStack:
    if ((a0 & 1) == 0)
    {
      a0 |= 1;
      a.c.Restore();
      p = t1_;
      goto RetryU;
    }

    a.c.Rollback();
  RollbackW:
    a.c.Reset(a1);
  RollbackG:
    goto CommitPoint;
  Success:
    a.c.SyncParent();
    // The result gets the ALTER token, the SCHEMA token, the IfNotExists node or null, the name
    // and the action.
    return CreateAlterSchema(alter, t0, p, t2, t3);
  CommitPoint:
    return null;
  }
  /// <summary>
  /// Ordered choice between AddOrDropReplica and SetAlterSchema, tried in that order. Each failed
  /// attempt resets to the root index so the next one starts on the same token.
  /// </summary>
  protected virtual IBQAlterSchemaAction? AlterSchemaAction(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> a = default;
      int a0 = 0;
      BQAddOrDropReplica? statementResult = default!;
      BQAddOrDropReplica? branch = null!;
      if (s.MλAlloc(ref a)) {
        a0 = a.c.RootIndex;
        a.c.Save();
        {
          Fragment<Token> c = a.c.CreateFragment();
          statementResult = AddOrDropReplica(in c);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementResult!)) {
          a.c.Rollback();
        }
        else {
          a.c.Sync();
          a.c.Commit();
          branch = statementResult;
          goto branch_done;
        }
      }
      a.c.Reset(a0);
      goto next_branch_0;
      branch_done:
      a.c.SyncParent();
      return branch;
    }
next_branch_0:
    {
      CursorForFragment<Token> a = default;
      int a0 = 0;
      BQSetAlterSchema? statementResult = default!;
      BQSetAlterSchema? branch = null!;
      if (s.MλAlloc(ref a)) {
        a0 = a.c.RootIndex;
        a.c.Save();
        {
          Fragment<Token> c = a.c.CreateFragment();
          statementResult = SetAlterSchema(in c);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementResult!)) {
          a.c.Rollback();
        }
        else {
          a.c.Sync();
          a.c.Commit();
          branch = statementResult;
          goto branch_done;
        }
      }
      a.c.Reset(a0);
      goto next_branch_1;
      branch_done:
      a.c.SyncParent();
      return branch;
    }
// Neither action matched. Callers see null, which AlterSchema treats as failure.
next_branch_1:
    return null;
  }

  /// <summary>
  /// Parses ADD or DROP, then REPLICA, a Name and optional BQPropertiesOptions. The two keywords
  /// are tried in turn on the same first token.
  /// </summary>
  protected virtual BQAddOrDropReplica? AddOrDropReplica(in Fragment<Token> s)
  {
    CursorForFragment<Token> a = default;
    uint a0 = 0;
    int a1 = 0;
    Token? t0 = default;
    Token? t1 = default;
    SqlName? t2 = default;
    BQOptions? t3 = default;
    BQOptions? t3_ = null;

    // t4 carries the options result handed to the factory. It stays null unless
    // BQPropertiesOptions succeeds.
    BQOptions? t4 = t3_;

    if (!s.MλAlloc(ref a))
      goto RollbackG;
    a1 = a.c.RootIndex;
    if (!a.c.MoveNext())
      goto RollbackW;
    // This save point is at the first token. Restore at PopFromStack returns here so DROP can be
    // tested on the same token after the ADD path fails.
    a.c.Save();
    /* Backtrackable (Optional) */
    a0 &= 4294967293;
    // Bit 1 of a0, cleared just above, records whether the DROP alternative has already been
    // tried.
    if (a.c.Value is null || !a.c.Value.MλMatch<RObjectType>(Tokens._ADD, this, default(RObjectType)))
      {
      MλFailed(a.c.Value);
      goto PushBackToStack;
    }
    else
    {
      MλMatched(a.c.Value);
    }

  // RetryU is reached after ADD matches here, or from PushBackToStack after DROP matches. t0
  // therefore records whichever keyword was found.
  RetryU:
    t0 = a.c.Value;
    if (!a.c.MoveNext())
      goto PopFromStack;
    if (a.c.Value is null || !a.c.Value.MλMatch<RObjectType>(Tokens._REPLICA, this, default(RObjectType)))
      {
      MλFailed(a.c.Value);
      // Without REPLICA the keyword path fails and goes through PopFromStack, which restores the
      // cursor before DROP is tried.
      goto PopFromStack;
    }
    else
    {
      MλMatched(a.c.Value);
    }

    t1 = a.c.Value;
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t2 = Name(in a1_);
    }
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t2!))
    {
      a.c.Rollback();
      goto PopFromStack;
    }
    a.c.Sync();
    a.c.Commit();
    // p keeps the replica name for the factory call.
    SqlName? p = t2;
    a.c.Save();
    /* Backtrackable (Optional) */
    a0 &= 4294967294;
    // Bit 0 of a0, cleared just above, guards the single fallback taken when no options follow the
    // name.
    t4 = t3_;
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t3 = BQPropertiesOptions(in a1_);
    }
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t3!))
    {
      a.c.Rollback();
    }
    else
    {
      a.c.Sync();
      a.c.Commit();
      t4 = t3;
      goto Success;
    }
    // Absent options still succeed: the cursor is restored to just after the name and t4 is null.
    // For example, "ADD REPLICA r" ends here with no options.
    if ((a0 & 1) == 0)
    {
      a0 |= 1;
      a.c.Restore();
      t4 = t3_;
      goto Success;
    }

    a.c.Rollback();
  PopFromStack:
    a.c.Restore();
  // DROP is tried only once, guarded by bit 1. For example, with "DROP REPLICA r", ADD fails at
  // the first token, bit 1 is set, DROP matches, and RetryU stores the DROP token in t0.
  PushBackToStack:
    if ((a0 & 2) == 0)
    {
      a0 |= 2;
      if (a.c.Value is not null && a.c.Value.MλMatch<RObjectType>(Tokens._DROP, this, default(RObjectType)))
      {
      MλMatched(a.c.Value);
      goto RetryU;
    }
      else
      {
      MλFailed(a.c.Value);
    }
    }

    // Both keyword alternatives have failed, so the cursor resets to the root index and the rule
    // returns null.
    a.c.Rollback();
  RollbackW:
    a.c.Reset(a1);
  RollbackG:
    goto CommitPoint;
  Success:
    a.c.SyncParent();
    // The result gets the ADD or DROP token, the REPLICA token, the name and the options or null.
    return CreateAddOrDropReplica(t0, t1, p, t4);
  CommitPoint:
    return null;
  }

  /// <summary>
  /// Takes the leading SET token and keeps it in t1, and then requires SetAlterSchemaProperty.
  /// Returns null, with the cursor reset, if there is no SET token or the property fails.
  /// </summary>
  protected virtual BQSetAlterSchema? SetAlterSchema(in Fragment<Token> s)
  {
    CursorForFragment<Token> a = default;
    int a0 = 0;
    Token? t0 = default;
    Token? t1 = default;
    Choice<BQDefaultCollate, BQOptions> t2 = default!;
    if (s.MλAlloc(ref a))
    {
      a0 = a.c.RootIndex;
      if (!a.c.MoveNext())
        goto RollbackW;
      
      if (a.c.Value is null || !a.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
      {
        MλFailed(a.c.Value);
        goto RollbackW;
      }
      else
      {
        MλMatched(a.c.Value);
      }
      /* Terminal */
      t0 = a.c.Value;
      // t1 is the same token as t0, and only t1 reaches CreateSetAlterSchema.
      t1 = t0;
      /* Group */
      {
      a.c.Save();
      {
      Fragment<Token> a1_ = a.c.CreateFragment();
      // The property comes back as a Choice. Its failure is tested with MλIsFail on the Choice
      // itself, because SetAlterSchemaProperty returns default when nothing matches.
      t2 = SetAlterSchemaProperty(in a1_);
    }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t2!))
      {
        a.c.Rollback();
        goto RollbackW;
      }
      a.c.Sync();
      a.c.Commit();
      goto Success; 
      }   
    RollbackW:
      a.c.Reset(a0);
    }
    goto CommitPoint;
  Success:
    a.c.SyncParent();
    // The result gets the SET token and the chosen property, either a default collation or an
    // options node.
    return CreateSetAlterSchema(t1, t2);
  CommitPoint:
    return null;
  }

  /// <summary>
  /// Tries DefaultCollate before BQPropertiesOptions. The successful node is returned as the
  /// Choice, and default is returned when both fail.
  /// </summary>
  protected virtual Choice<BQDefaultCollate, BQOptions> SetAlterSchemaProperty(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> a = default;
      int a0 = 0;
      BQDefaultCollate? statementResult = default!;
      BQDefaultCollate? branch = null!;
      if (s.MλAlloc(ref a)) {
        a0 = a.c.RootIndex;
        a.c.Save();
        {
          Fragment<Token> c = a.c.CreateFragment();
          statementResult = DefaultCollate(in c);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementResult!)) {
          a.c.Rollback();
        }
        else {
          a.c.Sync();
          a.c.Commit();
          branch = statementResult;
          goto branch_done;
        }
      }
      a.c.Reset(a0);
      goto next_branch_0;
      branch_done:
      a.c.SyncParent();
      return branch!;
    }
next_branch_0:
    {
      CursorForFragment<Token> a = default;
      int a0 = 0;
      BQOptions? statementResult = default!;
      BQOptions? branch = null!;
      if (s.MλAlloc(ref a)) {
        a0 = a.c.RootIndex;
        a.c.Save();
        {
          Fragment<Token> c = a.c.CreateFragment();
          statementResult = BQPropertiesOptions(in c);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementResult!)) {
          a.c.Rollback();
        }
        else {
          a.c.Sync();
          a.c.Commit();
          branch = statementResult;
          goto branch_done;
        }
      }
      a.c.Reset(a0);
      goto next_branch_1;
      branch_done:
      a.c.SyncParent();
      return branch!;
    }
next_branch_1:
    return default!;
  }

  /// <summary>
  /// Same shape as AlterSchema, with TABLE instead of SCHEMA and a comma-separated list of
  /// AlterTableAction instead of a single action. The ALTER token is passed through from the
  /// caller.
  /// </summary>
  protected virtual BQAlterTableStatement? AlterTableStatement(Token alter, in Fragment<Token> s)
  {
    CursorForFragment<Token> a = default;
    uint a0 = 0;
    int a1 = 0;
    Token? t0 = default;
    SqlIfNotExists? t1 = default;
    SqlIfNotExists? t1_ = null;
    SqlName? t2 = default;
    IList<SqlAlterTableAction>? t3 = default;
    // t4 collects the separator tokens that Seq finds between actions, and t3 collects the
    // actions.
    IList<Token>? t4 = default;
    SqlIfNotExists? p = t1_;
    if (!s.MλAlloc(ref a))
      goto RollbackG;
    a1 = a.c.RootIndex;
    if (!a.c.MoveNext())
      goto RollbackW;
    // The first token must be TABLE. Otherwise the rule resets and returns null.
    if (a.c.Value is null || !a.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))
      {
      MλFailed(a.c.Value);
      goto RollbackW;
    }
    else
    {
      MλMatched(a.c.Value);
    }

    t0 = a.c.Value;
    // This save point sits just after TABLE. Restore at PushBackToStack returns here for the retry
    // without IfNotExists.
    a.c.Save();
    /* Backtrackable (Optional) */

    a0 &= 4294967294;
    // Bit 0 of a0, cleared just above, marks whether the retry without IfNotExists has been used.
    // p starts as absent.
    p = t1_;
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t1 = IfNotExists(in a1_);
    }
    // A missing IfNotExists jumps straight to the retry rather than failing the rule.
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t1!))
    {
      a.c.Rollback();
      goto PushBackToStack;
    }
    a.c.Sync();
    a.c.Commit();
    p = t1;
  RetryU:
    a.c.Save();
    {
      Fragment<Token> a1_ = a.c.CreateFragment();
      t2 = Name(in a1_);
    }
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t2!))
    {
      a.c.Rollback();
    }
    else
    {
      a.c.Sync();
      a.c.Commit();
      a.c.Save();
      {
        Fragment<Token> a1_ = a.c.CreateFragment();
        // Seq parses at least 1 and at most Int32.MaxValue actions separated by COMMA. Its result
        // is tested with the Nullable fail test. For example, two actions joined by one comma
        // leave two items in t3 and one comma token in t4.
        if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlAlterTableAction, BQParser>(this, ref a1_, (BQParser p, Fragment<Token> s2) =>
        {
          return p.AlterTableAction(ref s2);
        },
                                        Tokens._COMMA, ref t3, ref t4, false, 1, Int32.MaxValue)))
        {
          a.c.Sync();
          a.c.Commit();
          goto Success;
        }
        // A failed Name or action list rolls back and falls into PushBackToStack. A failure after
        // IfNotExists matched therefore triggers one retry without it.
        a.c.Rollback();
      }
    }
    PushBackToStack:
    if ((a0 & 1) == 0)
    {
      a0 |= 1;
      a.c.Restore();
      p = t1_;
      goto RetryU;
    }

    // Both variants have failed, so the cursor resets to the root index and the rule returns null.
    a.c.Rollback();
  RollbackW:
    a.c.Reset(a1);
  RollbackG:
    goto CommitPoint;
  Success:
    a.c.SyncParent();
    // The result gets the ALTER token, the TABLE token, the IfNotExists node or null, the name,
    // the actions and the separators.
    return CreateAlterTableStatement(alter, t0, p, t2, t3!, t4);
  CommitPoint:
    return null;
  }

}
