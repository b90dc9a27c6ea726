/*
 * Adds extra alternatives to the ANSI SQL parser's statement, query and expression-prefix rules,
 * and tries them in a fixed order by backtracking over a token fragment. Each rule opens a cursor
 * on its input fragment, records the root index and saves a checkpoint, then hands a child
 * fragment to a sub-rule. If the sub-rule fails, the rule rolls back and resets, so the next
 * alternative starts from the same token. A language statement is either a labeled statement or a
 * statement followed by a semicolon, and statements end in error recovery. The other overrides try
 * their own forms first and fall back to the base parser.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using Zenletia.Parsers.Coco;
namespace Miberia.Vt.Sql.Parser
{
  public partial class VtParser : SqlParser
  {
    /// <summary>
    /// Builds a new set on every read, holding GET, GRANT, HOLD, INCLUDE and SAVEPOINT, and returns
    /// the builder itself as the FollowSet.
    /// </summary>
    protected static Zenletia.Common.Tools.Parser.FollowSet PgInitializerTokens
    {
      get
      {
        var builder = new Zenletia.Common.Tools.Parser.FollowSet.Builder(); // FollowSet
        builder.Add(Miberia.AnsiSql.Parser.Tokens._GET);
        builder.Add(Miberia.AnsiSql.Parser.Tokens._GRANT);
        builder.Add(Miberia.AnsiSql.Parser.Tokens._HOLD);
        builder.Add(Miberia.AnsiSql.Parser.Tokens._INCLUDE);
        builder.Add(Miberia.AnsiSql.Parser.Tokens._SAVEPOINT);
        return builder;
      }
    } // PgInitializerTokens
    
    protected override Zenletia.Common.Tools.Parser.FollowSet OptionalsLastRecovery
    {
      get
      {
        // Joins the five tokens above to whatever the base class's set holds; both parts are
        // rebuilt on every read.
        return PgInitializerTokens + base.OptionalsLastRecovery;
      }
    } // OptionalsLastRecovery

    /// <summary>
    /// Tries a labeled statement first and, if that fails, a statement that must be followed by a
    /// semicolon. Returns null when neither matches, with the cursor reset to its start. The follow
    /// set reaches only the statement branch, where it feeds error recovery.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlStatement LanguageStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
    {
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      var dyg_bk_mark = 0;
      // DYG Backtrack: LabeledStat
      if (s.MλAlloc(ref cursor))
      {
        // Records the starting root index so the next alternative can restart from the same token
        // if this one fails.
        dyg_bk_mark = cursor.c.RootIndex;
        // Checkpoint taken before the sub-rule consumes tokens; Rollback returns to it on failure
        // and Commit drops it on success.
        cursor.c.Save();
        var dyg_bk_0_fragment = cursor.c.CreateFragment();
        var dyg_bk_0_CallResult = this.LabeledStat(in dyg_bk_0_fragment);
        Miberia.AnsiSql.AST.SqlBaseLabeledStat dyg_bk_0_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_0_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          // On success, takes over the child's position, drops the checkpoint and passes the
          // consumed position back to the caller's fragment before returning.
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_0_value_returned = dyg_bk_0_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_0_value_returned;
        }
      }

      // Rewinds to the recorded start so the statement branch sees the same tokens the labeled
      // branch saw.
      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: Statement => Semicolon
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_1_fragment = cursor.c.CreateFragment();
        Miberia.AnsiSql.AST.ISqlStatement dyg_bk_1_CallResult_1 = null;
        dyg_bk_1_CallResult_1 = this.Statement(in dyg_bk_1_fragment, follow);
        Miberia.AnsiSql.AST.ISqlStatement dyg_bk_1_stat = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_1_CallResult_1))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_1_stat = dyg_bk_1_CallResult_1;
          // A second checkpoint, so a missing semicolon undoes only the semicolon attempt before
          // control falls through to the final reset.
          cursor.c.Save();
          var dyg_bk_1_semicolon_fragment = cursor.c.CreateFragment();
          // The parsed statement is handed on, and Semicolon wraps it together with the semicolon
          // token.
          var dyg_bk_1_CallResult_2 = this.Semicolon(in dyg_bk_1_semicolon_fragment, dyg_bk_1_stat);
          Miberia.Vt.Sql.Ast.VtStat dyg_bk_1_value_returned = null;
          if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_1_CallResult_2))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            dyg_bk_1_value_returned = dyg_bk_1_CallResult_2;
            cursor.c.SyncParent();
            return dyg_bk_1_value_returned;
          }
        }
      }

      // Reached when both branches fail, including a statement that lacks its semicolon; the reset
      // gives the statement's tokens back and null is returned.
      cursor.c.Reset(dyg_bk_mark);
      return null;
    } // LanguageStatement

    /// <summary>
    /// Expects one semicolon token at the current position. On a match it builds the language
    /// statement from the earlier statement and that token. Otherwise it resets to its start and
    /// returns null, so the caller can roll back.
    /// </summary>
    private Miberia.Vt.Sql.Ast.VtStat Semicolon(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Miberia.AnsiSql.AST.ISqlStatement stat)
    {
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      var dyg_backtrack_semicolon = 0;
      if (s.MλAlloc(ref cursor))
      {
        dyg_backtrack_semicolon = cursor.c.RootIndex;
        // The result is either the semicolon token or a fail value, which the next line tests.
        var semicolon = this.EXPECT(ref cursor.c, SemicolonExpect); // ExpectedTokenSetup
        if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(semicolon))) // Backtrack
        {
          cursor.c.SyncParent();
          return CreateLanguageStatement(stat, semicolon);
        }
      }

      cursor.c.Reset(dyg_backtrack_semicolon);
      return null;
    } // Semicolon

    /// <summary>
    /// Tries seven alternatives in order and returns the first that succeeds: compound, IF, the
    /// top-level rule with isNested true, LOOP, WHILE, FOR, then flow interruption. Because the
    /// first success wins, changing the order changes which rule claims input that more than one
    /// could accept. If all fail, error recovery gets the last chance.
    /// </summary>
    protected Miberia.AnsiSql.AST.ISqlStatement Statement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
    {
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      var dyg_bk_mark = 0;
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_0_fragment = cursor.c.CreateFragment();
        var dyg_bk_0_CallResult = this.CompoundStat(in dyg_bk_0_fragment);
        Miberia.AnsiSql.AST.SqlCompoundStat dyg_bk_0_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_0_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_0_value_returned = dyg_bk_0_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_0_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_1_fragment = cursor.c.CreateFragment();
        var dyg_bk_1_CallResult = this.IfStat(in dyg_bk_1_fragment);
        Miberia.AnsiSql.AST.SqlBaseIf dyg_bk_1_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_1_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_1_value_returned = dyg_bk_1_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_1_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_2_fragment = cursor.c.CreateFragment();
        // Calls the bool overload below with isNested true, so its own forms and then the base
        // statement rule are tried here.
        var dyg_bk_2_CallResult = this.Statement(in dyg_bk_2_fragment, true);
        Miberia.AnsiSql.AST.ISqlTopLevelStatement dyg_bk_2_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_2_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_2_value_returned = dyg_bk_2_CallResult;
          cursor.c.SyncParent();
          // The top-level result is cast to this method's ISqlStatement return type.
          return (ISqlStatement)dyg_bk_2_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_3_fragment = cursor.c.CreateFragment();
        var dyg_bk_3_CallResult = this.Loop(in dyg_bk_3_fragment);
        Miberia.AnsiSql.AST.SqlLoop dyg_bk_3_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_3_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_3_value_returned = dyg_bk_3_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_3_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_4_fragment = cursor.c.CreateFragment();
        var dyg_bk_4_CallResult = this.While(in dyg_bk_4_fragment);
        Miberia.AnsiSql.AST.SqlWhile dyg_bk_4_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_4_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_4_value_returned = dyg_bk_4_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_4_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_5_fragment = cursor.c.CreateFragment();
        var dyg_bk_5_CallResult = this.ForStat(in dyg_bk_5_fragment);
        Miberia.AnsiSql.AST.SqlForStatement dyg_bk_5_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_5_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_5_value_returned = dyg_bk_5_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_5_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_6_fragment = cursor.c.CreateFragment();
        var dyg_bk_6_CallResult = this.FlowInterruptionStatement(in dyg_bk_6_fragment);
        Miberia.AnsiSql.AST.SqlFlowInterruptionStatement dyg_bk_6_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_6_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_6_value_returned = dyg_bk_6_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_6_value_returned;
        }
      }

      // All seven alternatives failed, so the cursor is rewound before recovery is attempted.
      cursor.c.Reset(dyg_bk_mark);
      // Falls back to recovery labelled STATEMENT, using StatementStart, the caller's follow set
      // and the standard nesting. A successful recovery yields a statement made by the
      // SqlStatementWithTermination factory.
      var block_recovery__anonymous__ = base.TryRecover<Miberia.AnsiSql.AST.SqlStatementWithTermination>(in s, new Zenletia.Common.Tools.Parser.RecoverySetup(64, "STATEMENT", StatementStart, follow, Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false), Miberia.AnsiSql.AST.SqlStatementWithTermination.Factory);
      if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(block_recovery__anonymous__))) // continue
      {
        return block_recovery__anonymous__;
      }

      // Null when recovery fails as well.
      return null;
    } // Statement

    /// <summary>
    /// Tries EpochQuery, CursorUndoundDeclare and FetchDeclare in that order, then delegates to the
    /// base rule. isNested is used only by that base call, and the first match wins.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlTopLevelStatement Statement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
    {
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      var dyg_bk_mark = 0;
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_1_fragment = cursor.c.CreateFragment();
        var dyg_bk_1_CallResult = this.EpochQuery(in dyg_bk_1_fragment);
        Miberia.Vt.Sql.Ast.VtEpochQuery dyg_bk_1_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_1_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_1_value_returned = dyg_bk_1_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_1_value_returned;
        }
      }

      // Rewinds so each later alternative starts at the original token.
      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_2_fragment = cursor.c.CreateFragment();
        var dyg_bk_2_CallResult = this.CursorUndoundDeclare(in dyg_bk_2_fragment);
        Miberia.AnsiSql.AST.ISqlTopLevelStatement dyg_bk_2_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_2_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_2_value_returned = dyg_bk_2_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_2_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_mark);
      // DYG Backtrack: ISqlTopLevelStatement
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_3_fragment = cursor.c.CreateFragment();
        var dyg_bk_3_CallResult = this.FetchDeclare(in dyg_bk_3_fragment);
        Miberia.AnsiSql.AST.ISqlTopLevelStatement dyg_bk_3_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_3_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_3_value_returned = dyg_bk_3_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_3_value_returned;
        }
      }

      // None of the three forms matched; the base rule gets the input from its original start.
      cursor.c.Reset(dyg_bk_mark);
      return base.Statement(in s, isNested);
    } // Statement

    /// <summary>
    /// Accepts an epoch query as a query expression ahead of every base form, so input that parses
    /// as an epoch query never reaches the base rule; anything else goes to the base rule after a
    /// reset.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlQuery QueryExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      var dyg_bk_1_mark = 0;
      // DYG Backtrack: ISqlSetDefQuery => ISqlQuery
      if (s.MλAlloc(ref cursor))
      {
        dyg_bk_1_mark = cursor.c.RootIndex;
        cursor.c.Save();
        var dyg_bk_1_fragment = cursor.c.CreateFragment();
        var dyg_bk_1_CallResult = this.EpochQuery(in dyg_bk_1_fragment);
        Miberia.Vt.Sql.Ast.VtEpochQuery dyg_bk_1_value_returned = null;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dyg_bk_1_CallResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          dyg_bk_1_value_returned = dyg_bk_1_CallResult;
          cursor.c.SyncParent();
          return dyg_bk_1_value_returned;
        }
      }

      cursor.c.Reset(dyg_bk_1_mark);
      return base.QueryExpression(in s);
    } // QueryExpression

    /// <summary>
    /// Recognises one prefix operator token, trying SQUAREROOT, CUBEROOT, ARROBA and
    /// DOUBLEEXCLAMATION in that order. On a match the token is returned through oper, together
    /// with true. Otherwise the cursor is rewound and the base rule decides, and its result, which
    /// may be null, is returned as is.
    /// </summary>
    protected override bool? ExpressionPrefix(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, out Zenletia.Parsers.Coco.Token oper)
    {
      // Cleared first because an out parameter must be assigned on every path, including the
      // direct delegations below.
      oper = null;
      var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>(); // CursorForFragment
      // Each bit marks an alternative already tried: bit 0 for CUBEROOT, bit 1 for ARROBA, bit 2
      // for DOUBLEEXCLAMATION.
      uint bitset_expected = 0u;
      int dyg_backtrack = 0;
      var matched = false;
      if (s.MλAlloc(ref cursor))
      {
        dyg_backtrack = cursor.c.RootIndex;
        // With no token to read there is nothing to match, so the base rule receives the unchanged
        // input.
        if (!(cursor.c.MoveNext()))
        {
          cursor.c.Reset(dyg_backtrack);
          return base.ExpressionPrefix(in s, out oper);
        }
        cursor.c.Save();
        // Follow("ExpressionPrefix")
        bitset_expected &= 0b11111111_11111111_11111111_11111011u; // RemoveExpected(SQLParser.SQUAREROOT)
        bitset_expected &= 0b11111111_11111111_11111111_11111101u; // RemoveExpected(SQLParser.CUBEROOT)
        bitset_expected &= 0b11111111_11111111_11111111_11111110u; // RemoveExpected(SQLParser.DOUBLEEXCLAMATION)
        // SQUAREROOT is tried first, and a null current token counts as no match.
        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SQUAREROOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched)
        {
          // The outcome of each attempt is reported for the token under the cursor, whether it
          // matched or failed.
          this.MλMatched(cursor.c.Value);
        }
        else
        {
          this.MλFailed(cursor.c.Value);
        }
      }
      else
      {
        cursor.c.Restore();
      }

      // Each later alternative runs only if nothing has matched yet and its bit is clear. It then
      // sets its bit, so it is tried at most once.
      if (!matched && (bitset_expected & 0b00000000_00000000_00000000_00000001u) == 0u)
      {
        bitset_expected |= 0b00000000_00000000_00000000_00000001u;
        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CUBEROOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched)
        {
          this.MλMatched(cursor.c.Value);
        }
        else this.MλFailed(cursor.c.Value);
      }
      if (!matched && (bitset_expected & 0b00000000_00000000_00000000_00000010u) == 0u)
      {
        bitset_expected |= 0b00000000_00000000_00000000_00000010u;
        // ARROBA is taken from the ANSI SQL token set.
        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched)
        {
          this.MλMatched(cursor.c.Value);
        }
        else this.MλFailed(cursor.c.Value);
      }
      if (!matched && (bitset_expected & 0b00000000_00000000_00000000_00000100u) == 0u)
      {
        bitset_expected |= 0b00000000_00000000_00000000_00000100u;
        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._DOUBLEEXCLAMATION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched)
        {
          this.MλMatched(cursor.c.Value);
        }
        else this.MλFailed(cursor.c.Value);
      }

      // For example, with CUBEROOT as the next token, SQUAREROOT fails and bit 0 is clear, so
      // CUBEROOT matches. The ARROBA and DOUBLEEXCLAMATION checks are then skipped, and the method
      // returns true with oper set to that token.
      if (matched)
      {
        // The matched token is still the cursor's current value, so it becomes the operator, and
        // the consumed position is passed to the caller.
        oper = cursor.c.Value;
        cursor.c.SyncParent();
        return true;
      }

      // Rollback ExpressionPrefix
      cursor.c.Rollback();
      // Rewinds to the start so the base rule sees the token this override did not accept.
      cursor.c.Reset(dyg_backtrack);
      return base.ExpressionPrefix(in s, out oper);
    } // ExpressionPrefix
  }
}
