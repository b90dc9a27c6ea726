/*
 * Parses T-SQL fragments that turn FILETABLE_NAMESPACE, CHANGE_TRACKING and triggers on or off, a
 * standalone ENABLE/DISABLE TRIGGER statement, and ADD INDEX clauses, and builds each result
 * through a matching Create method. Each rule takes a cursor from the incoming token fragment,
 * notes its start position and matches tokens one at a time, passing each tested token to
 * MλMatched or MλFailed. ENABLE and DISABLE share one tail at label L_0, and a bit in the local
 * MALTϽMP_PRϽ marks each keyword alternative or optional part as tried, so that it runs at most
 * once. Nested rules such as WithTrackColumnsClause, AllOrNames, Name and AddIndexBody parse from
 * a fragment taken at the cursor; Sync and Commit follow when they succeed, and Rollback follows
 * when they fail. A failing rule resets to its start and returns null, which callers test with
 * MλIsFail, while a succeeding rule calls SyncParent before building its node.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Parsers.Coco;
#pragma warning disable 219
#pragma warning disable 162
using _parserAbstractions = Zenletia.Common.Tools.Parser.BaseParser;





namespace Miberia.Transact.Parser
{
  public partial class TSqlParser : global::Miberia.AnsiSql.Parser.SqlParser
  {

    /// <summary>
    /// Matches ENABLE or DISABLE followed by FILETABLE_NAMESPACE and returns the node from
    /// CreateEnableDisableFileTableNamespace built from both keyword tokens, or null when neither
    /// form matches. Example: for DISABLE FILETABLE_NAMESPACE the ENABLE test fails on the first
    /// token and control jumps to the DISABLE alternative, which sets bit 0. DISABLE then matches,
    /// and control re-enters L_0 to check the second token.
    /// </summary>
    protected virtual global::Miberia.AnsiSql.AST.SqlAlterTableAction EnableDisableFileTableNamespace(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit flags for alternatives already tried; here only bit 0 is used, and it marks the
      // DISABLE branch.
      uint MALTϽMP_PRϽ = 0;
      // Cursor position at entry; every failing path resets the cursor to this position before
      // returning null.
      int MλStartε = 0;
      Token leftEnablePart = default(Token);
      Token rightEnablePart = default(Token);
      if (!s.MλAlloc(ref c) /* getCursor() */)
        goto L_1;
      MλStartε = c.c.RootIndex; /* store getInitialPosition() */

      /* try "ENABLE FILETABLE_NAMESPACE" */
      if (!c.c.MoveNext()) /* getCheckpoint() */
        goto L_fail;
      // Checkpoint at the first token, so that a failed ENABLE path can go back and test that same
      // token against DISABLE.
      c.c.Save();
      MALTϽMP_PRϽ &= ~((uint)1 << (0));

      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType))))
      { /* fail */
        // Every token test reports its token to MλFailed or MλMatched before control moves on; the
        // same pattern repeats for each keyword in this file.
        this.MλFailed(c.c.Value);
        // Skips Restore, because the cursor has not moved past the first token and the DISABLE
        // test can read it directly.
        goto L_fail_last_alternative;
      }
      this.MλMatched(c.c.Value);

      // Shared tail for both keywords; leftEnablePart records whichever of ENABLE or DISABLE led
      // here.
      L_0:;
      leftEnablePart = c.c.Value;
      // Running out of tokens and finding a wrong second token both fall through to L_1 instead of
      // failing outright, so the other keyword can still be tried.
      if ((c.c.MoveNext()))
      {
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.Transact.Parser.Tokens._FILETABLE_NAMESPACE, this, default(RObjectType))))
        { /* fail */
          this.MλFailed(c.c.Value);
        }
        else
        {
          this.MλMatched(c.c.Value);
          rightEnablePart = c.c.Value;
          goto L_sink2;
        }
      }

      // Returns to the checkpoint at the first token before the DISABLE test.
      L_1:;
      c.c.Restore();
      L_fail_last_alternative:;
      /* try "DISABLE FILETABLE_NAMESPACE" */
      if ((MALTϽMP_PRϽ & (1 << (0))) == 0)
      {
        // The bit is set before the test, which ends the loop: if DISABLE matched but the second
        // token then failed, L_1 leads back here, finds the bit set and goes on to fail.
        MALTϽMP_PRϽ |= (uint)1 << (0);

        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_0;
        }
        this.MλFailed(c.c.Value);
      }

      // Both alternatives are used up, so the checkpoint is dropped and the rule fails.
      c.c.Rollback(); /* rollback: backtrack(); */
      L_fail:;

      c.c.Reset(MλStartε); /* fail() */
      goto L_sink1;

      L_sink2:;
      // Reached only after the second keyword matched.
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateEnableDisableFileTableNamespace(leftEnablePart, rightEnablePart);

      L_sink1:;
      return null;
    }
    /// <summary>
    /// Matches ENABLE or DISABLE, then CHANGE_TRACKING, then an optional WITH
    /// (TRACK_COLUMNS_UPDATED = ...) clause, and passes null for the clause when it is absent. Two
    /// bits of MALTϽMP_PRϽ are used: bit 1 guards the DISABLE alternative as in the FILETABLE rule,
    /// and bit 0 guards the empty choice of the optional clause.
    /// </summary>
    protected virtual global::Miberia.AnsiSql.AST.SqlAlterTableAction EnableDisableTracking(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint MALTϽMP_PRϽ = 0;
      int MλStartε = 0;
      Token leftEnablePart = default(Token);
      Token rightEnablePart = default(Token);
      global::Miberia.Transact.Sql.Ast.TSqlWithTrackColumnsClause withC = null;
      global::Miberia.Transact.Sql.Ast.TSqlWithTrackColumnsClause currentWithC = null;
      // Fallback value for the optional clause; it is copied from currentWithC before the attempt,
      // which is still null at that point.
      global::Miberia.Transact.Sql.Ast.TSqlWithTrackColumnsClause nextWithC = currentWithC;
      if (!s.MλAlloc(ref c) /* getCursor() */)
        goto L_fail_checkpoint;
      MλStartε = c.c.RootIndex; /* store getInitialPosition() */

      /* try "ENABLE CHANGE_TRACKING [WithCC]" */
      if (!c.c.MoveNext()) /* getCheckpoint() */
        goto L_fail;
      c.c.Save();
      // Bit 1 guards the keyword alternative here because bit 0 is used by the optional clause.
      MALTϽMP_PRϽ &= ~((uint)1 << (1));

      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail_last_alternative;
      }
      this.MλMatched(c.c.Value);

      L_0:;
      leftEnablePart = c.c.Value;
      if (!(c.c.MoveNext()))
        goto L_1;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CHANGE_TRACKING, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_1;
      }
      this.MλMatched(c.c.Value);
      rightEnablePart = c.c.Value;
      /* try "[WithCC]" */
      c.c.Save();
      // Bit 0 is cleared each time the optional part is entered, so the no-clause outcome is
      // available once for this attempt.
      MALTϽMP_PRϽ &= ~((uint)1 << (0));

      nextWithC = currentWithC;
      /* try "WithCC" */
      c.c.Save();
      TSqlParser rulesParser = (this);
      // The sub-rule parses from a fragment taken at the current cursor position; Sync and Commit
      // run only when it succeeds.
      Fragment<Token> fragment = c.c.CreateFragment();
      withC = rulesParser.WithTrackColumnsClause(fragment);
      // A failed clause is not an error: the inner checkpoint is rolled back and L_fail_checkpoint
      // takes the empty branch.
      if (AnyTypeButStructMatch.MatcherOps.MλIsFail(withC))
      {
        c.c.Rollback();
        goto L_fail_checkpoint;
      }
      c.c.Sync();
      c.c.Commit();
      currentWithC = withC;
      goto L_sink2;

      L_fail_checkpoint:;
      // Empty branch of the optional clause: it restores the checkpoint taken after
      // CHANGE_TRACKING and succeeds with nextWithC, so ENABLE CHANGE_TRACKING alone yields a node
      // whose clause is null.
      if ((MALTϽMP_PRϽ & (1 << (0))) == 0)
      {
        MALTϽMP_PRϽ |= (uint)1 << (0);
        c.c.Restore();
        currentWithC = nextWithC;
        goto L_sink2;
      }
      c.c.Rollback();

      // Reached when CHANGE_TRACKING is missing after the keyword; the cursor returns to the first
      // token for the DISABLE test.
      L_1:;
      c.c.Restore();
      L_fail_last_alternative:;
      /* try "DISABLE CHANGE_TRACKING [WithCC]" */
      if ((MALTϽMP_PRϽ & (1 << (1))) == 0)
      {
        // As in the FILETABLE rule, the bit is set before the test, so a DISABLE whose tail fails
        // cannot loop back here.
        MALTϽMP_PRϽ |= (uint)1 << (1);

        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_0;
        }
        this.MλFailed(c.c.Value);
      }

      c.c.Rollback(); /* rollback: backtrack(); */

      L_fail:;

      c.c.Reset(MλStartε); /* fail() */
      goto L_sink1;

      L_sink2:;
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateEnableDisableTracking(leftEnablePart, rightEnablePart, currentWithC);

      L_sink1:;
      return null;
    }
    /// <summary>
    /// Matches the fixed sequence WITH ( TRACK_COLUMNS_UPDATED = on/off value ) with no
    /// alternatives, so there are no bit flags, and the only checkpoint is the one around
    /// OnOffKeyword. A missing or wrong token anywhere resets the cursor to the start and returns
    /// null. Each matched token is kept and passed, together with the on/off result, to
    /// CreateWithTrackColumnsClause.
    /// </summary>
    protected Miberia.Transact.Sql.Ast.TSqlWithTrackColumnsClause WithTrackColumnsClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int MλStartη = 0;
      Token leftWithPart = default(Token);
      Token leftParIsLeft = default(Token);
      Token leftEqPart = default(Token);
      Token rightEqPart = default(Token);
      global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff = default(global::Miberia.AnsiSql.AST.SqlOnOffKeyword);
      global::Miberia.AnsiSql.AST.SqlOnOffKeyword currentOnOff = default(global::Miberia.AnsiSql.AST.SqlOnOffKeyword);
      Token rightParIs = default(Token);
      if (!s.MλAlloc(ref c) /* getCursor() */)
        goto L_fail;
      MλStartη = c.c.RootIndex; /* store getInitialPosition() */

      /* try "WITH (TRACK_COLUMNS_UPDATED = OnOff)" */
      if (!c.c.MoveNext()) /* getCheckpoint() */
        goto L_fail;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail;
      }
      this.MλMatched(c.c.Value);
      leftWithPart = c.c.Value;
      /* try "(TRACK_COLUMNS_UPDATED = OnOff)" */
      if (!c.c.MoveNext())
        goto L_fail;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail;
      }
      this.MλMatched(c.c.Value);
      leftParIsLeft = c.c.Value;
      /* try "TRACK_COLUMNS_UPDATED = OnOff" */
      /* try "TRACK_COLUMNS_UPDATED" */
      if (!c.c.MoveNext())
        goto L_fail;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.Transact.Parser.Tokens._TRACK_COLUMNS_UPDATED, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail;
      }
      this.MλMatched(c.c.Value);
      leftEqPart = c.c.Value;
      /* try "= OnOff" */
      /* try "=" */
      if (!c.c.MoveNext())
        goto L_fail;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail;
      }
      this.MλMatched(c.c.Value);
      rightEqPart = c.c.Value;
      /* try "OnOff" */
      c.c.Save();
      TSqlParser rulesParser = (this);
      Fragment<Token> fragment = c.c.CreateFragment();
      // OnOffKeyword takes the fragment by ref, while AllOrNames and WithTrackColumnsClause
      // receive it without ref.
      onOff = rulesParser.OnOffKeyword(ref fragment);
      if (AnyTypeButStructMatch.MatcherOps.MλIsFail(onOff))
      {
        c.c.Rollback();
        goto L_fail;
      }
      c.c.Sync();
      c.c.Commit();
      currentOnOff = onOff;

      // The closing parenthesis is required; without it the whole clause fails, which
      // EnableDisableTracking treats as the clause being absent.
      if (!c.c.MoveNext())
        goto L_fail;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail;
      }
      this.MλMatched(c.c.Value);

      rightParIs = c.c.Value;
      goto L_sink1;

      L_fail:;

      c.c.Reset(MλStartη); /* fail() */
      goto L_sink2;

      L_sink1:;
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateWithTrackColumnsClause(leftWithPart, leftParIsLeft, leftEqPart, rightEqPart, currentOnOff, rightParIs);

      L_sink2:;
      return null;
    }
    /// <summary>
    /// Uses the same ENABLE/DISABLE scheme as the FILETABLE rule, followed by TRIGGER and a
    /// required AllOrNames part whose Choice result holds either a keyword or a name sequence. The
    /// node is built by CreateEnableDisableTrigger from both keyword tokens and that choice.
    /// </summary>
    protected virtual global::Miberia.AnsiSql.AST.SqlAlterTableAction EnableDisableTrigger(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint MALTϽMP_PRϽ = 0;
      int MλStartε = 0;
      Token leftEnablePart = default(Token);
      Token rightEnablePartLeft = default(Token);
      global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence> allOrNames = default(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence>);
      global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence> currentEnableDisable = default(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence>);
      if (!s.MλAlloc(ref c) /* getCursor() */)
        goto L_1;
      MλStartε = c.c.RootIndex; /* store getInitialPosition() */

      /* try "ENABLE TRIGGER AllOrNames" */
      if (!c.c.MoveNext()) /* getCheckpoint() */
        goto L_fail;
      c.c.Save();
      MALTϽMP_PRϽ &= ~((uint)1 << (0));

      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail_last_alternative;
      }
      this.MλMatched(c.c.Value);

      L_0:;
      leftEnablePart = c.c.Value;
      if (!(c.c.MoveNext()))
        goto L_1;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_1;
      }
      this.MλMatched(c.c.Value);
      rightEnablePartLeft = c.c.Value;
      /* try "AllOrNames" */
      c.c.Save();
      TSqlParser rulesParser = (this);
      Fragment<Token> fragment = c.c.CreateFragment();
      allOrNames = rulesParser.AllOrNames(fragment);
      // Failure of this required part abandons the current keyword branch: the checkpoint is
      // rolled back, L_1 restores the first token and the DISABLE test runs if bit 0 is still
      // clear.
      if (AnyTypeButStructMatch.MatcherOps.MλIsFail(allOrNames))
      {
        c.c.Rollback();
        goto L_1;
      }
      c.c.Sync();
      c.c.Commit();
      currentEnableDisable = allOrNames;
      goto L_sink2;

      L_1:;
      c.c.Restore();
      L_fail_last_alternative:;
      /* try "DISABLE TRIGGER AllOrNames" */
      if ((MALTϽMP_PRϽ & (1 << (0))) == 0)
      {
        MALTϽMP_PRϽ |= (uint)1 << (0);

        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_0;
        }
        this.MλFailed(c.c.Value);
      }

      c.c.Rollback(); /* rollback: backtrack(); */

      L_fail:;

      c.c.Reset(MλStartε); /* fail() */
      goto L_sink1;

      L_sink2:;
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateEnableDisableTrigger(leftEnablePart, rightEnablePartLeft, currentEnableDisable);

      L_sink1:;
      return null;
    }
    /// <summary>
    /// Extends the trigger rule with a required TriggerOnClause after AllOrNames and returns a
    /// TSqlEnableDisableTriggerStatement instead of an ALTER TABLE action. Each of the two
    /// sub-rules has its own Save with Sync and Commit, and failure of either sends control to L_1
    /// and the DISABLE alternative.
    /// </summary>
    protected virtual global::Miberia.Transact.Sql.Ast.TSqlEnableDisableTriggerStatement EnableDisableTriggerStatement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint MALTϽMP_PRϽ = 0;
      int MλStartε = 0;
      Token leftEnablePart = default(Token);
      Token rightEnablePartLeft = default(Token);
      global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence> allOrNames = default(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence>);
      global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence> currentEnableDisable = default(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword,global::Miberia.Transact.Sql.Ast.TSqlNameSequence>);
      global::Miberia.AnsiSql.AST.SqlBaseTriggerOnClause onClause = null;
      global::Miberia.AnsiSql.AST.SqlBaseTriggerOnClause currentEnableDisable1 = null;
      if (!s.MλAlloc(ref c) /* getCursor() */)
        goto L_1;
      MλStartε = c.c.RootIndex; /* store getInitialPosition() */

      /* try "ENABLE TRIGGER AllOrNames TriggerOnClause" */
      if (!c.c.MoveNext()) /* getCheckpoint() */
        goto L_fail;
      c.c.Save();
      MALTϽMP_PRϽ &= ~((uint)1 << (0));

      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_fail_last_alternative;
      }
      this.MλMatched(c.c.Value);

      L_0:;
      leftEnablePart = c.c.Value;
      if (!(c.c.MoveNext()))
        goto L_1;
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType))))
      { /* fail */
        this.MλFailed(c.c.Value);
        goto L_1;
      }
      this.MλMatched(c.c.Value);
      rightEnablePartLeft = c.c.Value;
      /* try "AllOrNames" */
      c.c.Save();
      TSqlParser rulesParser = (this);
      Fragment<Token> fragment = c.c.CreateFragment();
      allOrNames = rulesParser.AllOrNames(fragment);
      if (AnyTypeButStructMatch.MatcherOps.MλIsFail(allOrNames))
      {
        c.c.Rollback();
        goto L_1;
      }
      c.c.Sync();
      c.c.Commit();
      currentEnableDisable = allOrNames;

      /* try "TriggerOnClause" */
      c.c.Save();
      // rulesParser and fragment are reused, and a new fragment is taken at the cursor as it
      // stands after AllOrNames was committed.
      rulesParser = (this);
      fragment = c.c.CreateFragment();
      // TriggerOnClause takes the fragment by ref, unlike AllOrNames just above.
      onClause = rulesParser.TriggerOnClause(ref fragment);
      if (AnyTypeButStructMatch.MatcherOps.MλIsFail(onClause))
      {
        c.c.Rollback();
        goto L_1;
      }
      c.c.Sync();
      c.c.Commit();
      currentEnableDisable1 = onClause;
      goto L_sink2;

      L_1:;
      c.c.Restore();
      L_fail_last_alternative:;
      /* try "DISABLE TRIGGER AllOrNames TriggerOnClause" */
      if ((MALTϽMP_PRϽ & (1 << (0))) == 0)
      {
        MALTϽMP_PRϽ |= (uint)1 << (0);

        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_0;
        }
        this.MλFailed(c.c.Value);
      }

      c.c.Rollback(); /* rollback: backtrack(); */

      L_fail:;

      c.c.Reset(MλStartε); /* fail() */
      goto L_sink1;

      L_sink2:;
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateEnableDisableTriggerStatement(leftEnablePart, rightEnablePartLeft, currentEnableDisable, currentEnableDisable1);

      L_sink1:;
      return null;
    }
    /// <summary>
    /// Matches ADD INDEX, a required Name and an optional AddIndexBody. There is no keyword
    /// alternative, so bit 0 of MALTϽMP_PRϽ serves only the optional body. Example: for ADD INDEX
    /// ix1 the body attempt fails, L_fail_checkpoint restores the checkpoint taken after the name,
    /// and the node is built with a null body.
    /// </summary>
    protected virtual global::Miberia.Transact.Sql.Ast.TSqlAddIndexClause AddIndexClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint MALTϽMP_PRϽ = 0;
      int MλStartε = 0;
      Token addPart = default(Token);
      Token indexPart = default(Token);
      global::Miberia.AnsiSql.AST.SqlName name = default(global::Miberia.AnsiSql.AST.SqlName);
      global::Miberia.AnsiSql.AST.SqlName currentAddIndex = default(global::Miberia.AnsiSql.AST.SqlName);
      global::Miberia.Transact.Sql.Ast.TSqlAddIndexBody body = null;
      global::Miberia.Transact.Sql.Ast.TSqlAddIndexBody currentAddIndex1 = null;
      global::Miberia.Transact.Sql.Ast.TSqlAddIndexBody nextAddIndex = currentAddIndex1;
      if (s.MλAlloc(ref c) /* getCursor() */)
      {
        MλStartε = c.c.RootIndex; /* store getInitialPosition() */

        /* try "ADD INDEX Name [AddIndexBody]" */
        if (!c.c.MoveNext()) /* getCheckpoint() */
          goto L_fail;
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType))))
        { /* fail */
          this.MλFailed(c.c.Value);
          // A missing ADD, INDEX or name fails the whole clause; only the body may be absent.
          goto L_fail;
        }
        this.MλMatched(c.c.Value);
        addPart = c.c.Value;
        if (!(c.c.MoveNext()))
          goto L_fail;
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType))))
        { /* fail */
          this.MλFailed(c.c.Value);
          goto L_fail;
        }
        this.MλMatched(c.c.Value);
        indexPart = c.c.Value;
        /* try "Name" */
        c.c.Save();
        TSqlParser rulesParser = (this);
        Fragment<Token> fragment = c.c.CreateFragment();
        // Name takes the fragment by ref, while AddIndexBody below receives it without ref.
        name = rulesParser.Name(ref fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
        {
          c.c.Rollback();
          goto L_fail;
        }
        c.c.Sync();
        c.c.Commit();
        currentAddIndex = name;
        /* try "[AddIndexBody]" */
        c.c.Save();
        MALTϽMP_PRϽ &= ~((uint)1 << (0));

        // nextAddIndex keeps the null fallback that is used when the body is absent.
        nextAddIndex = currentAddIndex1;
        /* try "AddIndexBody" */
        c.c.Save();
        rulesParser = (this);
        fragment = c.c.CreateFragment();
        body = rulesParser.AddIndexBody(fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(body))
        {
          c.c.Rollback();
          // A failed body is not an error; control goes to the empty branch of the optional part.
          goto L_fail_checkpoint;
        }
        c.c.Sync();
        c.c.Commit();
        currentAddIndex1 = body;
        goto L_sink2;
      }

      // Empty branch of the optional body, reached after AddIndexBody fails: the first visit sets
      // bit 0, restores the checkpoint taken after the name and succeeds without a body.
      L_fail_checkpoint:;
      if ((MALTϽMP_PRϽ & (1 << (0))) == 0)
      {
        MALTϽMP_PRϽ |= (uint)1 << (0);
        c.c.Restore();
        currentAddIndex1 = nextAddIndex;
        goto L_sink2;
      }
      c.c.Rollback(); /* rollback: backtrack(); */

      L_fail:;

      c.c.Reset(MλStartε); /* fail() */
      goto L_sink1;

      L_sink2:;
      c.c.SyncParent(); /* resynchronize(start); */
      return CreateAddIndexClause(addPart, indexPart, currentAddIndex, currentAddIndex1);

      L_sink1:;
      return null;
    }
    /// <summary>
    /// Ordered choice among three body forms: AddFileGroupBody, then AddNonClusteredBody, then
    /// AddClusteredBody. The first form that succeeds is returned as is, without a Create call.
    /// Each attempt allocates the cursor again from the same incoming fragment and records its own
    /// start, and a failed form resets to that start before the next form is tried. An earlier form
    /// wins whenever it matches, even if a later one could match more, and null is returned when
    /// all three fail.
    /// </summary>
    protected virtual global::Miberia.Transact.Sql.Ast.TSqlAddIndexBody AddIndexBody(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int MλStartη = 0;
      global::Miberia.Transact.Sql.Ast.TSqlAddFileGroupBody fileGroup = null;
      global::Miberia.Transact.Sql.Ast.TSqlAddFileGroupBody currentAddIndexBody = null;
      Fragment<Token> fragment;
      /* try "AddFileGroupBody" */
      if (s.MλAlloc(ref c) /* getCursor() */)
      {
        MλStartη = c.c.RootIndex; /* store getInitialPosition() */
        c.c.Save();
        TSqlParser rulesParser = (this);
        fragment = c.c.CreateFragment();
        fileGroup = rulesParser.AddFileGroupBody(fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fileGroup))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          currentAddIndexBody = fileGroup;
          goto L_sink1;
        }
      }
      // A failed first form resets the cursor and control moves on to AddNonClusteredBody.
      c.c.Reset(MλStartη); /* fail() */
      goto L_1;

      L_sink1:;
      c.c.SyncParent(); /* resynchronize(start); */
      // Returns the sub-rule's node directly as the body.
      return currentAddIndexBody;

      L_1:;
      global::Miberia.Transact.Sql.Ast.TSqlAddNonClusteredBody noncluster = null;
      global::Miberia.Transact.Sql.Ast.TSqlAddNonClusteredBody currentAddIndexBody1 = null;
      /* try "AddNonClusteredBody" */
      if (s.MλAlloc(ref c) /* getCursor() */)
      {
        MλStartη = c.c.RootIndex; /* store getInitialPosition() */
        c.c.Save();
        TSqlParser rulesParser = (this);
        fragment = c.c.CreateFragment();
        noncluster = rulesParser.AddNonClusteredBody(fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(noncluster))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          currentAddIndexBody1 = noncluster;
          goto L_sink2;
        }
      }
      // A failed second form resets the cursor and control moves on to the last form,
      // AddClusteredBody.
      c.c.Reset(MλStartη); /* fail() */
      goto L_2;

      L_sink2:;
      c.c.SyncParent(); /* resynchronize(start); */
      return currentAddIndexBody1;

      L_2:;
      global::Miberia.Transact.Sql.Ast.TSqlAddClusteredBody cluster = null;
      global::Miberia.Transact.Sql.Ast.TSqlAddClusteredBody currentAddIndexBody2 = null;
      /* try "AddClusteredBody" */
      if (s.MλAlloc(ref c) /* getCursor() */)
      {
        MλStartη = c.c.RootIndex; /* store getInitialPosition() */
        c.c.Save();
        TSqlParser rulesParser = (this);
        fragment = c.c.CreateFragment();
        cluster = rulesParser.AddClusteredBody(fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(cluster))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          currentAddIndexBody2 = cluster;
          goto L_sink4;
        }
      }
      c.c.Reset(MλStartη); /* fail() */
      // The last form failed as well, so the rule returns null.
      goto L_sink3;

      L_sink4:;
      c.c.SyncParent(); /* resynchronize(start); */
      return currentAddIndexBody2;

      L_sink3:;
      return null;
    }
  }
}
