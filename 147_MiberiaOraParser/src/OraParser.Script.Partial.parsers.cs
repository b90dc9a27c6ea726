/*
 * Backtracking recursive-descent rules of the partial OraParser for an ORDER [SIBLINGS] BY list
 * and for a MODEL clause with its main model, rules clause, rule elements and bracketed cell
 * assignments. Each method allocates a cursor over its fragment, records the root index so a
 * failure can reset to it, matches tokens, and calls sub-rules on fragments cut from the cursor.
 * On success it syncs the parent and passes the matched pieces to a Create* factory; on failure it
 * returns null. Optional pieces are tracked by bits in a local choice mask: when a later piece
 * fails, control jumps to the most recently tried optional whose bit is clear, sets the bit,
 * restores the cursor and the captured value, and resumes just after that optional. The rules form
 * a chain: ModelClause calls MainModel, which calls ModelRulesClause, whose list calls
 * ModelRulesElement, which calls CellAssignment and OrderBy, and CellAssignment's list calls
 * CellAssignmentElement.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using PegValue = Zenletia.Parsers.Coco.Token;
using PegCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using PegFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Zenletia.Common.Tools;

using match = Zenletia.Common.Tools.Parser.BaseParser;
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using System.Collections;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
  #region Parser
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Matches ORDER, an optional SIBLINGS token, BY and at least one comma-separated order-by
    /// value, then builds the node with CreateOraOrderBy. Bit 1 of f__choice means the form without
    /// SIBLINGS has been tried. Example "ORDER BY a, b": the SIBLINGS match fails on BY and jumps
    /// to CH__lbl__1. Bit 1 is clear, so the cursor restores to just after ORDER, SIBLINGS is
    /// reset, and matching resumes at BY, giving two values and one comma separator.
    /// </summary>
    protected override SqlOrderBy OrderBy(in PegFragment s)
    {
      PegCursor c = default;
      uint f__choice = 0;
      int memo_start__0 = default;
      PegValue f__tkorderby__0 = default;
      PegValue f__tksiblings__0 = default;
      PegValue f__tkby__0 = default;
      IList<SqlOrderByValue> l__seq__1__elements__0__element__0 = default;
      IList<PegValue> l__seq__1__elements__0__separators__0 = default;
      SqlOrderBy f__transform__0 = default;
      SqlOrderBy choice__0 = default;
      // Snapshot of the SIBLINGS token taken before the optional is tried; CH__lbl__1 copies it
      // back, so a retry without SIBLINGS passes the default to CreateOraOrderBy.
      PegValue v__siblings__0= f__tksiblings__0;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // Sequence 0
      if (!c.c.MoveNext()) goto CH__lbl__2;
      // The match is null-conditional, so a null token counts as a mismatch; MλFailed is called
      // before the jump even when a later alternative succeeds.
      if(!(c.c.Value?.MλMatch(Tokens._ORDER,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__2; }
      this.MλMatched(c.c.Value);
      f__tkorderby__0 = c.c.Value;
      // Checkpoint right after ORDER; the Restore in CH__lbl__1 returns here to retry without
      // SIBLINGS.
      c.c.Save();
      // When no token follows ORDER, the skip path is marked as already taken. The BY match below
      // then fails, and CH__lbl__1 rolls back instead of retrying.
      if (!c.c.MoveNext()) { f__choice |= 1; }
      else
      {
        f__choice &= ~1u;
        v__siblings__0= f__tksiblings__0;
        if(!(c.c.Value?.MλMatch(Tokens._SIBLINGS,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
        this.MλMatched(c.c.Value);
        f__tksiblings__0 = c.c.Value;
      }
      OP__opt_or__6:

      // SequenceElement 1
      if (!c.c.MoveNext()) goto CH__lbl__1;
      if(!(c.c.Value?.MλMatch(Tokens._BY,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tkby__0 = c.c.Value;
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // Parses OrderByValue items separated by commas, with a minimum count of one; elements and
      // separator tokens come back through the two ref lists. A failed list goes to CH__lbl__3,
      // which rolls back the checkpoint taken after BY and then tries the form without SIBLINGS.
      if (NullableFail.MλIsFail<bool>(Seq<SqlOrderByValue, OraParser>(this, ref seqFragment,
        new SequenceElementParser<SqlOrderByValue, OraParser>((p, s2) => p.OrderByValue(ref s2)),
        Tokens._COMMA,
        ref l__seq__1__elements__0__element__0,
        ref l__seq__1__elements__0__separators__0,
        false, 1, int.MaxValue)))
        goto CH__lbl__3;
      }
      c.c.Sync();
      // A second check on the list itself after Sync; a failed list leaves through the same
      // CH__lbl__3 path as a failed Seq call.
      if (l__seq__1__elements__0__element__0.MλIsFail()) goto CH__lbl__3;
      c.c.Commit();
      f__transform__0 = CreateOraOrderBy(f__tkorderby__0,f__tksiblings__0,f__tkby__0,l__seq__1__elements__0__element__0,l__seq__1__elements__0__separators__0);
      // A failed CreateOraOrderBy result does not exit; it falls into CH__lbl__1, so the form
      // without SIBLINGS is attempted before the rule gives up.
      if (!f__transform__0.MλIsFail()) 
      { choice__0 = f__transform__0; goto CH__exit__0; }

      // try next alternative
      CH__lbl__1:
      if ((f__choice & 1) == 0)
      {
        c.c.Restore();
        f__choice |= 1;
        f__tksiblings__0= v__siblings__0;
        goto OP__opt_or__6;
      }
      // Both SIBLINGS forms have been tried; after this rollback, CH__lbl__2 resets the cursor to
      // the root index saved at entry and the rule returns null.
      c.c.Rollback();
      // exhausted all alternatives
      CH__lbl__2:
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      CH__lbl__3:
      c.c.Rollback();
      goto CH__lbl__1;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      return choice__0;

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses MODEL, then optional cell reference options, an optional return-row clause and a
    /// reference model, then a required main model, and passes all of them to CreateModelClause.
    /// The three earlier pieces own bits 4, 2 and 1 of f__choice, and resuming at an earlier OP__
    /// label re-clears the bits of the pieces after it. Example, MODEL followed only by a main
    /// model: CellReferenceOptions fails into CH__lbl__3, which sets bit 4; ReturnRowClause then
    /// fails into CH__lbl__2 and ReferenceModel into CH__lbl__1; MainModel finally parses from the
    /// token after MODEL.
    /// </summary>
    protected virtual OraModelClause ModelClause(in PegFragment s)
    {
      PegCursor c = default;
      uint f__choice = 0;
      int memo_start__0 = default;
      PegValue f__tkmodel__0 = default;
      OraCellReferenceOptions l__local_variable__cro1__0 = default;
      OraCellReferenceOptions f__opt__0__0 = default;
      OraReturnRowClause l__local_variable__rrc__0 = default;
      OraReturnRowClause f__opt__0__1 = default;
      OraReferenceModel l__local_variable__rm__0 = default;
      OraReferenceModel f__seq__0__elements__0__element__0 = default;
      OraMainModel l__seq__0__elements__1__element__0 = default;
      OraMainModel choice__0 = default;
      // Snapshots of the three optional results, taken before each is tried. The CH__ labels copy
      // them back, so a skipped piece reaches CreateModelClause with its pre-attempt value, which
      // is the default on the first pass.
      OraReferenceModel v__seq__0__elements__0__element__0= l__local_variable__rm__0;
      OraReturnRowClause v__opt__0__1= l__local_variable__rrc__0;
      OraCellReferenceOptions v__opt__0__0= l__local_variable__cro1__0;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // Sequence 0
      if (!c.c.MoveNext()) goto CH__lbl__4;
      if(!(c.c.Value?.MλMatch(Tokens._MODEL,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__4; }
      this.MλMatched(c.c.Value);
      f__tkmodel__0 = c.c.Value;
      // Checkpoint right after MODEL; CH__lbl__3 restores to it when the cell reference options
      // are dropped.
      c.c.Save();
      // Optional 0
      // group body
      f__choice &= ~(uint)4;
      v__opt__0__0= l__local_variable__cro1__0;
    // ContextValue
    c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__opt__0__0 = CellReferenceOptions(in seqFragment);
      }
      // On failure, the checkpoint taken just above is rolled back and control jumps to this
      // optional's own retry label, which skips it.
      if (f__opt__0__0.MλIsFail()) { c.c.Rollback();  goto CH__lbl__3; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__cro1__0 = f__opt__0__0;

      OP__opt__0__0:
      c.c.Save();
      // Optional 1
      // group body
      f__choice &= ~(uint)2;
      v__opt__0__1= l__local_variable__rrc__0;
    // ContextValue
    c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__opt__0__1 = ReturnRowClause(in seqFragment);
      }
      if (f__opt__0__1.MλIsFail()) { c.c.Rollback();  goto CH__lbl__2; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__rrc__0 = f__opt__0__1;

      OP__opt__0__1:
      c.c.Save();
      // group body
      f__choice &= ~(uint)1;
      v__seq__0__elements__0__element__0= l__local_variable__rm__0;
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // ReferenceModel sits in a group body rather than an optional, but CH__lbl__1 can still skip
      // it, so it is effectively optional too.
      f__seq__0__elements__0__element__0 = ReferenceModel(in seqFragment);
      }
      if (f__seq__0__elements__0__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__rm__0 = f__seq__0__elements__0__element__0;

      OP__seq__0__0:
      // SingleChoiceExpression 1
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      l__seq__0__elements__1__element__0 = MainModel(in seqFragment);
      }
      // A failed main model falls through to CH__lbl__1, which starts the backtracking at the last
      // optional piece.
      if (l__seq__0__elements__1__element__0.MλIsFail()) { c.c.Rollback(); }
      else
      {
        c.c.Sync();
        c.c.Commit();
        choice__0 = l__seq__0__elements__1__element__0;goto CH__exit__0;
      }

      // try next alternative
      CH__lbl__1:
      if ((f__choice & 1) == 0)
      {
        f__choice |= 1;
        c.c.Restore();
        l__local_variable__rm__0= v__seq__0__elements__0__element__0;
        goto OP__seq__0__0;
      }
      c.c.Rollback();

      // try next alternative
      CH__lbl__2:
      if ((f__choice & 2) == 0)
      {
        f__choice |= 2;
        c.c.Restore();
        l__local_variable__rrc__0= v__opt__0__1;
        goto OP__opt__0__1;
      }
      c.c.Rollback();

      // try next alternative
      CH__lbl__3:
      if ((f__choice & 4) == 0)
      {
        f__choice |= 4;
        c.c.Restore();
        l__local_variable__cro1__0= v__opt__0__0;
        goto OP__opt__0__0;
      }
      c.c.Rollback();
      // exhausted all alternatives
      CH__lbl__4:
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      // No optional piece is left to drop; the cursor is back at the entry index and the rule
      // returns null.
      goto CH__lbl__0;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      return CreateModelClause(f__tkmodel__0,l__local_variable__cro1__0,l__local_variable__rrc__0,l__local_variable__rm__0,choice__0);

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses an optional MAIN token with a name, required column clauses, optional cell reference
    /// options and a required rules clause, then builds the node with CreateMainModel. Bit 2 of
    /// f__choice covers the MAIN part and bit 1 covers the options. When the rules clause fails,
    /// CH__lbl__1 first retries it without the options. If that also fails, CH__lbl__2 restores the
    /// name and MAIN token from ac__0 and resumes at the column clauses.
    /// </summary>
    protected virtual OraMainModel MainModel(in PegFragment s)
    {
      PegCursor c = default;
      uint f__choice = 0;
      int memo_start__0 = default;
      PegValue f__tkmain__0 = default;
      SqlName l__local_variable__name__0 = default;
      SqlName f__seq__0__elements__0__element__0 = default;
      OraModelColumnClauses l__seq__0__elements__1__element__0 = default;
      OraCellReferenceOptions l__local_variable__cro1__1 = default;
      OraCellReferenceOptions f__opt__0__2 = default;
      OraModelRulesClause l__seq__0__elements__2__element__0 = default;
      OraCellReferenceOptions v__opt__0__2= l__local_variable__cro1__1;
      // Holder for the name and MAIN token captured before the optional MAIN part; CH__lbl__2
      // reads its name and tkoMain fields to put them back.
      az<SqlName, PegValue> ac__0 = null;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // Sequence 0
      c.c.Save();
      // Optional 0
      if (!c.c.MoveNext()) { f__choice |= 2; }
      else
      {
        // group body
        f__choice &= ~(uint)2;
        // The snapshot is only taken when a token is available. With no token, bit 2 is already
        // set, so CH__lbl__2 takes its rollback branch.
        ac__0 = new az<SqlName, PegValue>(l__local_variable__name__0, f__tkmain__0);
        if (!(c.c.Value?.MλMatch(Tokens._MAIN,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__2; }
        this.MλMatched(c.c.Value);
        f__tkmain__0 = c.c.Value;
        c.c.Save();
        { var seqFragment = c.c.CreateFragment();
        // The name is parsed from a fragment cut after MAIN. Its failure, like a missing MAIN,
        // jumps to CH__lbl__2 to retry without the whole MAIN part.
        f__seq__0__elements__0__element__0 = Name(ref seqFragment);
        }
        // Return element Name in Sequence
        if (f__seq__0__elements__0__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__2; }
        c.c.Sync();
        c.c.Commit();
        l__local_variable__name__0 = f__seq__0__elements__0__element__0;
      }

      OP__opt__0__0:
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // A failure in the required column clauses goes to CH__lbl__2, not CH__lbl__1, because the
      // options covered by bit 1 come later in the sequence.
      l__seq__0__elements__1__element__0 = ModelColumnClauses(in seqFragment);
      }
      // Return element ModelColumnClauses in Sequence
      if (l__seq__0__elements__1__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__2; }
      c.c.Sync();
      c.c.Commit();
      // Checkpoint before the optional cell reference options; CH__lbl__1 restores to it when they
      // are dropped.
      c.c.Save();
      // Optional 1
      // group body
      f__choice &= ~(uint)1;
      v__opt__0__2= l__local_variable__cro1__1;
    // ContextValue
    c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__opt__0__2 = CellReferenceOptions(in seqFragment);
      }
      if (f__opt__0__2.MλIsFail()) { c.c.Rollback();  goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__cro1__1 = f__opt__0__2;

      OP__opt__0__2:
      // Return element ModelRulesClause in Sequence
    // ContextValue
    c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      l__seq__0__elements__2__element__0 = ModelRulesClause(in seqFragment);
      }
      // Only a successful rules clause reaches CH__exit__0; a failure rolls back and falls into
      // CH__lbl__1.
      if (l__seq__0__elements__2__element__0.MλIsFail()) { c.c.Rollback(); }
      else
      {
        c.c.Sync();
        c.c.Commit();
        goto CH__exit__0;
      }

      // try next alternative
      CH__lbl__1:
      if ((f__choice & 1) == 0)
      {
        f__choice |= 1;
        c.c.Restore();
        l__local_variable__cro1__1= v__opt__0__2;
        goto OP__opt__0__2;
      }
      c.c.Rollback();

      // try next alternative
      CH__lbl__2:
      if ((f__choice & 2) == 0)
      {
        c.c.Restore();
        f__choice |= 2;
        l__local_variable__name__0 = ac__0.name;
        f__tkmain__0 = ac__0.tkoMain;
        goto OP__opt__0__0;
      }
      c.c.Rollback();
      // exhausted all alternatives
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      return CreateMainModel(f__tkmain__0,l__local_variable__name__0,l__seq__0__elements__1__element__0,l__local_variable__cro1__1,l__seq__0__elements__2__element__0);

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses optional rules options, then a parenthesised, comma-separated list of rule elements,
    /// and builds the node with CreateModelRulesClause. Bit 1 of f__choice covers the leading
    /// options. Example: if the input starts with a parenthesis and ModelRulesClauseRules fails
    /// there, CH__lbl__1 sets bit 1, restores, and parsing resumes at LPAR.
    /// </summary>
    protected virtual OraModelRulesClause ModelRulesClause(in PegFragment s)
    {
      PegCursor c = default;
      uint f__choice = 0;
      int memo_start__0 = default;
      OraModelRulesClauseRules f__opt__0__0 = default;
      OraModelRulesClauseRules l__local_variable__rules__0 = default;
      PegValue f__tklpar__0 = default;
      IList<OraModelRulesElement> l__seq__1__elements__1__element__0 = default;
      IList<PegValue> l__seq__1__elements__1__separators__0 = default;
      PegValue f__tkrpar__0 = default;
      OraModelRulesClauseRules v__opt__0__0= l__local_variable__rules__0;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // Optional 0
      c.c.Save();
      f__choice &= ~1u;
      v__opt__0__0= l__local_variable__rules__0;
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__opt__0__0 = ModelRulesClauseRules(in seqFragment);
      }
      // Return element ModelRulesClauseRules in Sequence
      if (f__opt__0__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__rules__0= f__opt__0__0;

      OP__opt__0__0:
      // Sequence 1
      if (!c.c.MoveNext()) goto CH__lbl__1;
      if(!(c.c.Value?.MλMatch(Tokens._LPAR,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tklpar__0 = c.c.Value;
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // The minimum count passed here is 0, unlike the order-by list. A failed list goes to
      // CH__lbl__2, which rolls back the checkpoint taken after LPAR before retrying without the
      // options.
      if (NullableFail.MλIsFail<bool>(Seq<OraModelRulesElement, OraParser>(this, ref seqFragment,
        new SequenceElementParser<OraModelRulesElement, OraParser>((p, s2) => p.ModelRulesElement(in s2)),
        Tokens._COMMA,
        ref l__seq__1__elements__1__element__0,
        ref l__seq__1__elements__1__separators__0,
        false, 0, int.MaxValue)))
        goto CH__lbl__2;
      }
      c.c.Sync();
      c.c.Commit();
      // A missing closing parenthesis goes to CH__lbl__1 without a rollback, because the
      // checkpoint after LPAR has already been committed.
      if (!c.c.MoveNext()) goto CH__lbl__1;
      if(!(c.c.Value?.MλMatch(Tokens._RPAR,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tkrpar__0 = c.c.Value;
      goto CH__exit__0;

      // try next alternative
      CH__lbl__1:
      if ((f__choice & 1) == 0)
      {
        f__choice |= 1;
        c.c.Restore();
        l__local_variable__rules__0= v__opt__0__0;
        goto OP__opt__0__0;
      }
      c.c.Rollback();
      // exhausted all alternatives
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      CH__lbl__2:
      c.c.Rollback();
      goto CH__lbl__1;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      // Passes the options, both parenthesis tokens, the element list and its comma separators.
      return CreateModelRulesClause(l__local_variable__rules__0,f__tklpar__0,l__seq__1__elements__1__element__0,l__seq__1__elements__1__separators__0,f__tkrpar__0);

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses one rule: an optional UpdateUpsertAll prefix, a required cell assignment, an optional
    /// ORDER BY, the EQ token and a right-hand expression, then builds it with
    /// CreateModelRulesElement. Bit 2 covers the prefix and bit 1 the ORDER BY. Example "x[1] = 0",
    /// where both optional rules fail: CH__lbl__3 sets bit 2 and resumes at the cell assignment.
    /// OrderBy then fails at EQ, and CH__lbl__1 resumes at the EQ match.
    /// </summary>
    protected virtual OraModelRulesElement ModelRulesElement(in PegFragment s)
    {
      PegCursor c = default;
      uint f__choice = 0;
      int memo_start__0 = default;
      OraUpdateUpsertAll l__local_variable__uua__0 = default;
      OraUpdateUpsertAll f__seq__0__elements__0__element__0 = default;
      OraCellAssignment l__seq__0__elements__1__element__0 = default;
      SqlOrderBy l__seq__0__elements__2__element__0 = default;
      SqlOrderBy f__opt__0__0 = default;
      PegValue f__tkSQLTOKEN__0 = default;
      SqlExpr l__seq__1__elements__1__element__0 = default;
      SqlOrderBy v__opt__0__0= l__seq__0__elements__2__element__0;
      OraUpdateUpsertAll v__seq__0__elements__0__element__0= l__local_variable__uua__0;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // Outer checkpoint; CH__lbl__3 restores to it, so the cell assignment is re-parsed from the
      // start of the element.
      c.c.Save();
      // SingleChoiceExpression 0
      // group body
      f__choice &= ~(uint)2;
      v__seq__0__elements__0__element__0= l__local_variable__uua__0;
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__seq__0__elements__0__element__0 = UpdateUpsertAll(in seqFragment);
      }
      if (f__seq__0__elements__0__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__3; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__uua__0 = f__seq__0__elements__0__element__0;

      OP__seq__0__0:
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // A failed cell assignment jumps to CH__lbl__3, not CH__lbl__1, because the ORDER BY that
      // bit 1 covers has not been reached yet.
      l__seq__0__elements__1__element__0 = CellAssignment(in seqFragment);
      }
      // Return element CellAssignment in Sequence
      if (l__seq__0__elements__1__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__3; }
      c.c.Sync();
      c.c.Commit();
      // Checkpoint after the cell assignment; when ORDER BY is dropped, CH__lbl__1 restores here
      // so the EQ match starts right after the assignment.
      c.c.Save();
      // Optional 0
      f__choice &= ~1u;
      v__opt__0__0= l__seq__0__elements__2__element__0;
    // ContextValue
    c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__opt__0__0 = OrderBy(in seqFragment);
      }
      if (f__opt__0__0.MλIsFail()) { c.c.Rollback();  goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__seq__0__elements__2__element__0= f__opt__0__0;

      OP__opt__0__0:
      // Sequence 1
      if (!c.c.MoveNext()) goto CH__lbl__1;
      // An EQ mismatch goes to CH__lbl__1, which drops ORDER BY once before the prefix is dropped.
      if(!(c.c.Value?.MλMatch(Tokens._EQ,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tkSQLTOKEN__0 = c.c.Value;
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      l__seq__1__elements__1__element__0 = Expression(ref seqFragment);
      }
      if (l__seq__1__elements__1__element__0.MλIsFail()) { c.c.Rollback(); }
      else
      {
        c.c.Sync();
        c.c.Commit();
        goto CH__exit__0;
      }

      // try next alternative
      CH__lbl__1:
      if ((f__choice & 1) == 0)
      {
        f__choice |= 1;
        c.c.Restore();
        l__seq__0__elements__2__element__0= v__opt__0__0;
        goto OP__opt__0__0;
      }
      c.c.Rollback();

      // try next alternative
      CH__lbl__3:
      if ((f__choice & 2) == 0)
      {
        f__choice |= 2;
        c.c.Restore();
        l__local_variable__uua__0= v__seq__0__elements__0__element__0;
        goto OP__seq__0__0;
      }
      c.c.Rollback();
      // exhausted all alternatives
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      // The prefix and ORDER BY arguments keep their pre-attempt values when those parts were
      // dropped.
      return CreateModelRulesElement(l__local_variable__uua__0,l__seq__0__elements__1__element__0,l__seq__0__elements__2__element__0,f__tkSQLTOKEN__0,l__seq__1__elements__1__element__0);

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses a name followed by a bracketed, comma-separated list of at least one cell assignment
    /// element, and builds it with CreateCellAssignment. There are no alternatives, so any mismatch
    /// resets to the entry index and returns null. Example "x[1, 2]": the name x, LBRACK, two
    /// elements with one separator, then RBRACK.
    /// </summary>
    protected virtual OraCellAssignment CellAssignment(in PegFragment s)
    {
      PegCursor c = default;
      int memo_start__0 = default;
      SqlName f__seq__0__elements__0__element__0 = default;
      SqlName l__local_variable__name__0 = default;
      PegValue f__tklbrack__0 = default;
      IList<IOraCellAssignmentElement> l__seq__0__elements__2__element__0 = default;
      IList<PegValue> l__seq__0__elements__2__separators__0 = default;
      PegValue f__tkrbrack__0 = default;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__seq__0__elements__0__element__0 = Name(ref seqFragment);
      }
      // Return element Name in Sequence
      if (f__seq__0__elements__0__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__name__0= f__seq__0__elements__0__element__0;
      // Sequence 0
      if (!c.c.MoveNext()) goto CH__lbl__1;
      if(!(c.c.Value?.MλMatch(Tokens._LBRACK,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tklbrack__0 = c.c.Value;
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      // A failed list goes to CH__lbl__2, which rolls back the checkpoint taken after LBRACK
      // before the common reset.
      if (NullableFail.MλIsFail<bool>(Seq<IOraCellAssignmentElement, OraParser>(this, ref seqFragment,
        new SequenceElementParser<IOraCellAssignmentElement, OraParser>((p, s2) => p.CellAssignmentElement(in s2)),
        Tokens._COMMA,
        ref l__seq__0__elements__2__element__0,
        ref l__seq__0__elements__2__separators__0,
        false, 1, int.MaxValue)))
        goto CH__lbl__2;
      }
      c.c.Sync();
      c.c.Commit();
      // A missing RBRACK goes straight to the reset, because the list checkpoint has already been
      // committed.
      if (!c.c.MoveNext()) goto CH__lbl__1;
      if(!(c.c.Value?.MλMatch(Tokens._RBRACK,this)??false)) { this.MλFailed(c.c.Value); goto CH__lbl__1; }
      this.MλMatched(c.c.Value);
      f__tkrbrack__0 = c.c.Value;
      goto CH__exit__0;
      // exhausted all alternatives
      CH__lbl__1:
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      CH__lbl__2:
      c.c.Rollback();
      goto CH__lbl__1;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      return CreateCellAssignment(l__local_variable__name__0,f__tklbrack__0,l__seq__0__elements__2__element__0,l__seq__0__elements__2__separators__0,f__tkrbrack__0);

      // return failure
      CH__lbl__0:
      return null;
    }
    /// <summary>
    /// Parses a single expression and wraps it with CreateCellAssignmentElementExpr; a failed
    /// expression resets the cursor to the entry index and returns null.
    /// </summary>
    protected virtual IOraCellAssignmentElement CellAssignmentElement(in PegFragment s)
    {
      PegCursor c = default;
      int memo_start__0 = default;
      SqlExpr f__seq__0__elements__0__element__0 = default;
      SqlExpr l__local_variable__sqlexpr__0 = default;
      if (!s.MλAlloc(ref c)) goto CH__lbl__1;
      memo_start__0 = c.c.RootIndex;
      // ContextValue
      c.c.Save();
      { var seqFragment = c.c.CreateFragment();
      f__seq__0__elements__0__element__0 = Expression(ref seqFragment);
      }
      // Return element Expression in Sequence
      if (f__seq__0__elements__0__element__0.MλIsFail()) { c.c.Rollback(); goto CH__lbl__1; }
      c.c.Sync();
      c.c.Commit();
      l__local_variable__sqlexpr__0= f__seq__0__elements__0__element__0;
      goto CH__exit__0;
      // exhausted all alternatives
      CH__lbl__1:
      // backtrack to memo start
      c.c.Reset(memo_start__0);
      goto CH__lbl__0;
      // return successful alternative
      CH__exit__0:
      c.c.SyncParent();
      return CreateCellAssignmentElementExpr(l__local_variable__sqlexpr__0);

      // return failure
      CH__lbl__0:
      return null;
    }
  }
  #endregion Parser
}
