/*
 * Parses a group of procedural-SQL constructs for the parser class: cursor expressions, function
 * headings and their description items, result-cache and RELIES_ON clauses, parameter
 * descriptions, conditional expressions, and execute bodies with their options. Each method takes
 * a token fragment, gets a cursor from it with MλAlloc, records RootIndex, then walks tokens with
 * MoveNext and keyword matches and calls sub-rules on fragments created at the current position.
 * Every sub-rule call is bracketed by Save, then Rollback on failure or Sync followed by Commit on
 * success. A successful method calls SyncParent and passes the collected tokens and nodes to a
 * Create... factory; a failed one resets the cursor to the recorded root index and returns null.
 * Optional parts keep a bit in the local flag word d, so a later failure can restore the position
 * and retry once without that part.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;


#line 313 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
namespace Miberia.Ora.Parser
{


#line default
  public partial class OraParser:SqlParser
  {
    /// <summary>
    /// Recognizes the CURSOR keyword followed by a subquery, both required. With no backtracking it
    /// has one success exit at _l37 and one failure exit at _l38, and every failure first passes
    /// through Reset(r).
    /// </summary>
    protected virtual OraCursorExpression CursorExpression(in Fragment<Token> s)
    {
      #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // c wraps the cursor c.c that every later step in this method moves, saves, commits and
      // resets.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // r holds the root index taken right after allocation, so each failure path can hand the
      // same index to Reset.
      var r = 0;
      #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // r1 receives the CURSOR token once it matches and becomes the first argument of
      // CreateCursorExpression.
      Token r1 = null;
      #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // r2 is the raw SubQuery result, which may be a fail value; n3 below is only assigned after
      // that result passed MλIsFail and was committed.
      SqlSubQuery r2 = null;
      #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlSubQuery n3 = null;
      #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The rule proceeds only when a cursor can be allocated from s; otherwise control drops
      // straight to the Reset and null tail.
      if (s.MλAlloc(out c))
      {
        #line 672 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 674 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // If no token is left, nothing here matches and control falls to the shared failure tail.
        if (c.c.MoveNext())
        {

#line default
          #line 675 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // The ?. with ?? false makes a null Value count as a mismatch instead of throwing, so
          // the keyword test yields a plain bool in every case.
          if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._CURSOR, this) ?? false))
          {

#line default
            #line 675 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // MλFailed reports the rejected token before the rule gives up; there is no other
            // alternative to try for this position.
            MλFailed(c.c.Value);
          }

          #line 675 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          else
          {

#line default
            #line 675 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // MλMatched reports the accepted token, the same call every successful keyword match
            // in this document makes before keeping the token.
            MλMatched(c.c.Value);
            #line 677 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            r1 = c.c.Value;

#line default
            #line 680 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // The Save here is paired with the Rollback or the Sync and Commit below; u is a new
            // fragment starting at the current position, so SubQuery parses independently of this
            // cursor until its work is committed.
            c.c.Save();
            var u = c.c.CreateFragment();
            #line 680 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // SubQuery is mandatory here, so its failure ends the whole rule rather than leading
            // to a retry.
            r2 = SubQuery(in u);
            #line 681 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            if (r2.MλIsFail())
            {
              #line 681 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
              // After rolling back the subquery attempt, control leaves the nested blocks and
              // reaches Reset(r) and null.
              c.c.Rollback();
            }

            #line 684 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            else
            {
              #line 684 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
              // Sync comes before Commit, the order used after every successful sub-rule in this
              // document; keep it when adding steps.
              c.c.Sync();
              c.c.Commit();
              #line 684 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
              n3 = r2;
              // Jumping over the failure tail keeps the successful path from ever reaching
              // Reset(r).
              goto _l37;
            }
          }
        }
      }

      #line 688 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Shared failure tail: no cursor, no token, wrong keyword and a failed subquery all arrive
      // here and reset to the root index recorded in r.
      c.c.Reset(r);
      goto _l38;

      #line default
      #line 690 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l37: ;
      #line 690 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // SyncParent is called before the node is built, as on every success exit in this document.
      c.c.SyncParent(); return CreateCursorExpression(r1, n3);
      _l38: ;
      // null is the failure result that callers receive from this rule.
      return null;
    }

    #line 692 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes FUNCTION, a subprogram name, an optional parameter list and a returns clause. The
    /// parameter list is tried first; if it or the returns clause after it fails, the cursor is
    /// restored to just after the name and the returns clause is tried once more without a list.
    /// Only a second failure of the returns clause makes the rule return null.
    /// </summary>
    protected virtual OraPlFunctionHeading PlFunctionHeading(in Fragment<Token> s)
    {
      #line 694 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 1 of d records that the without-parameter-list branch has already been taken, which
      // stops the retry at _l45 from looping.
      uint d = 0;
      // r keeps the root index for the final Reset at _l42.
      var r = 0;
      #line 694 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1 holds the FUNCTION token and n3 the committed name; both are required for a result.
      Token n1 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlName n2 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlName n3 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 is the raw ParameterList result and n5 the committed list, which stays null when the
      // list is skipped.
      SqlParameterList n4 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlParameterList n5 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n6 is the raw ReturnsClause result and n7 the committed clause that the success exit
      // passes on.
      SqlReturnsClause n6 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlReturnsClause n7 = null;
      #line 695 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n8 is a snapshot of n5 taken before the optional list is tried; restoring it at _l45
      // removes a list that was accepted but then had to be abandoned.
      SqlParameterList n8 = n5;

#line default
      #line 697 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Without a cursor, control goes to the retry dispatcher at _l45.
      if (!s.MλAlloc(out c)) goto _l45;

#line default
      #line 699 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      r = c.c.RootIndex;

#line default
      #line 702 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // No token at all means no FUNCTION keyword, so the rule fails through _l42.
      if (!c.c.MoveNext()) goto _l42;

#line default
      #line 704 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A token other than FUNCTION is reported and the rule fails without trying anything else.
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._FUNCTION, this) ?? false))
      {

#line default
        #line 704 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
        goto _l42;
      }

#line default
      #line 704 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      MλMatched(c.c.Value);
      #line 706 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The FUNCTION token is kept for CreatePlFunctionHeading.
      n1 = c.c.Value;

#line default
      #line 709 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // PlSubprogramName runs on its own fragment and is mandatory; its failure is rolled back and
      // ends the rule at _l42.
      c.c.Save();
      var u = c.c.CreateFragment();
      #line 709 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n2 = PlSubprogramName(in u);
      #line 710 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n2.MλIsFail())
      {
        #line 710 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Rollback();
        goto _l42;
      }

      #line 713 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Sync();
      c.c.Commit();
      #line 713 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n3 only ever holds a name that passed MλIsFail and was committed.
      n3 = n2;

#line default
      #line 714 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // This Save belongs to the optional parameter list as a whole: _l45 either restores it to
      // retry without the list or rolls it back when that retry has also failed.
      c.c.Save();
      // Clearing bit 1 re-arms the without-list branch for this attempt.
      d &= ~1u;
      // The snapshot is refreshed so a later restore returns n5 to its value from before this
      // attempt.
      n8 = n5;
      #line 715 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A second Save brackets the ParameterList call itself, separate from the outer one above.
      c.c.Save();
      u = c.c.CreateFragment();
      #line 715 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // ParameterList takes u by ref, so the callee may assign u; the other sub-rules here take
      // their fragment by in.
      n4 = ParameterList(ref u);
      #line 716 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A failed parameter list is rolled back and control goes to _l45, which sets bit 1 and
      // continues with the returns clause straight after the name.
      if (n4.MλIsFail())
      {
        #line 716 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Rollback();
        goto _l45;
      }

      #line 719 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Sync();
      c.c.Commit();
      #line 719 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n5 is set only after the list succeeded and was committed.
      n5 = n4;

#line default
      // _l48 is entered from the with-list path and from the without-list retry, so ReturnsClause
      // is always the step after the optional list.
      _l48: ;
      #line 721 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Save();
      u = c.c.CreateFragment();
      #line 721 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // ReturnsClause is mandatory; there is no success exit that skips it.
      n6 = ReturnsClause(ref u);
      #line 722 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n6.MλIsFail())
      {
        #line 722 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // A failed returns clause is rolled back and control falls into _l45 to decide whether a
        // retry is still possible.
        c.c.Rollback();
      }

      #line 725 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 725 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Sync();
        c.c.Commit();
        #line 725 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n7 = n6;
        // The returns clause was accepted, so control goes straight to the success exit.
        goto _l46;
      }

#line default
      // Example: the list parses but ReturnsClause then fails, so bit 1 is still clear; the outer
      // Save is restored, n5 returns to the n8 snapshot (null) and ReturnsClause is retried right
      // after the name. If that fails as well, bit 1 is set and the rule ends.
      _l45: ;
      #line 730 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 1u) == 0)
      {

#line default
        d |= 1u;
        // Restore goes back to the position saved before the parameter list, so the retried
        // ReturnsClause starts right after the name.
        c.c.Restore();
        #line 731 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // The accepted list node is dropped so it cannot reach the result on the without-list
        // path.
        n5 = n8;
        goto _l48;
      }

#line default
      #line 734 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Both the with-list and the without-list attempts failed, so the outer Save is rolled back
      // before the final reset.
      c.c.Rollback();
      goto _l42;

#line default
      #line 737 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Shared failure point for a missing FUNCTION, a bad name and an exhausted retry; each is
      // reset to root index r.
      _l42: ;
      #line 737 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Reset(r);
      goto _l49;

      #line default
      #line 741 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l46: ;
      #line 741 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n5 is null when the heading is built without a parameter list; n7 is always a committed
      // returns clause on this path.
      c.c.SyncParent(); return CreatePlFunctionHeading(n1, n3, n5, n7);
      _l49: ;
      return null;
    }

    #line 743 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes one function description item: a single DETERMINISTIC, PIPELINED or
    /// PARALLEL_ENABLE keyword token, or else a result-cache clause. The keywords are tried first
    /// on one cursor; only when none of them matches is a second cursor allocated for
    /// PlResultCache. The factory gets the keyword token or the cache clause, with null in the
    /// other argument.
    /// </summary>
    protected virtual OraPlFunctionDescriptionItem PlFunctionDescriptionItem(in Fragment<Token> s)
    {
      #line 745 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 1 of d marks that PIPELINED has been tried and bit 2 that PARALLEL_ENABLE has been
      // tried, so each alternative is tested at most once.
      uint d = 0;
      var r = 0;
      #line 745 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1 receives whichever of the three keyword tokens matched.
      Token n1 = null;

#line default
      #line 748 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Without a cursor, control goes through _l50 to the keyword dispatcher at _l51.
      if (!s.MλAlloc(out c)) goto _l50;

#line default
      #line 750 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      r = c.c.RootIndex;

#line default
      #line 753 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // No token means no keyword can match, so control skips to the result-cache alternative by
      // way of _l55.
      if (!c.c.MoveNext()) goto _l55;

#line default
      #line 755 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // This Save covers the keyword tests; the Rollback further down discards it when none of the
      // three matched.
      c.c.Save();
      // Both bits are cleared so each remaining keyword alternative is available once.
      d &= ~2u;
      d &= ~1u;
      #line 755 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"


#line default
      #line 755 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The three tests all examine the same c.c.Value without another MoveNext, so they are
      // alternatives for a single token rather than a sequence.
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._DETERMINISTIC, this) ?? false))
      {

#line default
        #line 755 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
        // A mismatch on DETERMINISTIC moves on to the dispatcher, which tries the other keywords
        // in a fixed order.
        goto _l51;
      }

      #line 755 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      MλMatched(c.c.Value);
      // _l53 is shared by all three keyword matches: whichever token matched becomes n1.
      _l53: ;
      #line 757 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n1 = c.c.Value;
      goto _l54;

      #line default
      // Example: for a PARALLEL_ENABLE token, DETERMINISTIC fails and control reaches here with d
      // = 0; bit 1 is set and PIPELINED fails; bit 2 is then set, PARALLEL_ENABLE matches and
      // control jumps to _l53, which stores the token.
      _l51: ;
      #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 1u) == 0)
      {
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        d |= 1u;
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"


#line default
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // PIPELINED is the second keyword tried, after DETERMINISTIC.
        if (c.c.Value?.MλMatch<RObjectType>(Tokens._PIPELINED, this) ?? false)
        {
          #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλMatched(c.c.Value);
          goto _l53;
        }
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
      }

#line default
      #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 2u) == 0)
      {
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        d |= 2u;
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"


#line default
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // PARALLEL_ENABLE is the third and last keyword tried.
        if (c.c.Value?.MλMatch<RObjectType>(Tokens._PARALLEL_ENABLE, this) ?? false)
        {
          #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλMatched(c.c.Value);
          goto _l53;
        }
        #line 761 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
      }

#line default
      #line 763 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Reached once none of the three keywords matched; the Save taken before the tests is rolled
      // back.
      c.c.Rollback();
      goto _l55;

#line default
      #line 766 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // _l55 resets the first cursor and jumps to _l56, the result-cache alternative, instead of
      // returning.
      _l55: ;
      #line 766 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Reset(r);
      goto _l56;

      #line default
      #line 768 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l50: ;
      #line 768 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Restore();
      goto _l51;

      #line default
      #line 770 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l54: ;
      #line 770 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The keyword branch succeeds with no cache clause, so null is passed as the second
      // argument.
      c.c.SyncParent(); return CreatePlFunctionDescriptionItem(n1, null);
      // _l56 begins the second alternative.
      _l56: ;
#line default
      #line 772 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n2 is the raw PlResultCache result; n3 holds it only after it succeeded and was committed.
      OraPlResultCacheClause n2 = null;
      #line 772 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlResultCacheClause n3 = null;
      #line 774 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The cursor is allocated again from s rather than reusing c, so the result-cache attempt
      // begins on a fresh cursor.
      if (s.MλAlloc(out c))
      {
        #line 774 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // r is overwritten with the new cursor's root index, which the Reset below uses.
        r = c.c.RootIndex;

#line default
        #line 777 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // No MoveNext or keyword test happens here; PlResultCache works on the new fragment u from
        // the current position.
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 777 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n2 = PlResultCache(in u);
        #line 778 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (n2.MλIsFail())
        {
          #line 778 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Rollback();
        }

        #line 781 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 781 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 781 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          n3 = n2;
          goto _l57;
        }
      }

      #line 785 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The keyword alternative and the result-cache alternative have both failed, so the rule
      // resets and returns null.
      c.c.Reset(r);
      goto _l58;

      #line default
      #line 787 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l57: ;
      #line 787 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The cache branch passes null for the keyword token and the committed clause as the second
      // argument.
      c.c.SyncParent(); return CreatePlFunctionDescriptionItem(null, n3);
      _l58: ;
      return null;
    }

    #line 789 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes RESULT_CACHE followed by an optional RELIES_ON clause. A failed RELIES_ON attempt
    /// does not fail the rule: the position is restored and the node is built with only the
    /// keyword.
    /// </summary>
    protected virtual OraPlResultCacheClause PlResultCache(in Fragment<Token> s)
    {
      #line 791 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 1 of d marks that the without-RELIES_ON branch has been taken.
      uint d = 0;
      var r = 0;
      #line 791 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1 keeps the RESULT_CACHE token; n3 is the committed RELIES_ON clause or null.
      Token n1 = null;
      #line 792 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlResultReliesOn n2 = null;
      #line 792 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlResultReliesOn n3 = null;
      #line 792 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 snapshots n3 before the optional clause is tried, so dropping the clause returns n3 to
      // null.
      OraPlResultReliesOn n4 = n3;

#line default
      #line 794 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (s.MλAlloc(out c))
      {
        #line 794 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 796 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // No token, or a token other than RESULT_CACHE, ends at _l59 with Reset and null.
        if (!c.c.MoveNext()) goto _l59;

#line default
        #line 798 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._RESULT_CACHE, this) ?? false))
        {

#line default
          #line 798 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλFailed(c.c.Value);
          goto _l59;
        }

        #line 798 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλMatched(c.c.Value);
        #line 799 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n1 = c.c.Value;

#line default
        #line 801 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // This outer Save lets the check below return to just after RESULT_CACHE when the optional
        // clause fails.
        c.c.Save();
        // Clearing bit 1 makes the without-clause branch available once.
        d &= ~1u;
        n4 = n3;
        #line 802 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // The inner Save brackets only the PlResultReliesOn call.
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 802 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n2 = PlResultReliesOn(in u);
        #line 803 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (n2.MλIsFail())
        {
          #line 803 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // After this rollback control leaves the if block and reaches the bit test that follows
          // it.
          c.c.Rollback();
        }

        #line 806 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 806 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 806 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          n3 = n2;
          // With the clause accepted, control goes straight to the success exit.
          goto _l60;
        }
      }

      #line 809 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Example: RESULT_CACHE is followed by something PlResultReliesOn rejects; bit 1 is clear,
      // so the outer Save is restored, n3 returns to the n4 snapshot (null) and the rule still
      // succeeds with just the keyword.
      if ((d & 1u) == 0)
      {
        #line 809 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        d |= 1u;
        #line 809 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Restore();
        n3 = n4;
        goto _l60;
      }

      #line 811 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Rollback();
      goto _l59;

      #line default
      #line 812 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l59: ;
      #line 812 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Failure exit for a missing or wrong first token.
      c.c.Reset(r);
      goto _l61;

      #line default
      #line 814 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l60: ;
      #line 814 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n3 is null when no RELIES_ON clause followed the keyword.
      c.c.SyncParent(); return CreatePlResultCache(n1, n3);
      _l61: ;
      return null;
    }

    #line 816 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes RELIES_ON, an opening parenthesis, an optional name list and a closing
    /// parenthesis. The name list is tried first; if it fails, or the closing parenthesis does not
    /// follow it, the position is restored to just after the opening parenthesis and the closing
    /// parenthesis is checked once more without a list.
    /// </summary>
    protected virtual OraPlResultReliesOn PlResultReliesOn(in Fragment<Token> s)
    {
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 1 of d marks that the without-name-list branch has been taken.
      uint d = 0;
      var r = 0;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1 and n2 hold the RELIES_ON and opening-parenthesis tokens, and n5 the closing one.
      Token n1 = null;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n2 = null;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlNameList n3 = null;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 is the committed name list, and n6 snapshots it before the attempt so a dropped list
      // returns n4 to null.
      SqlNameList n4 = null;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n5 = null;
      #line 818 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlNameList n6 = n4;

#line default
      #line 820 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!s.MλAlloc(out c)) goto _l63;

#line default
      #line 822 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      r = c.c.RootIndex;

#line default
      #line 825 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Both leading tokens are mandatory; running out of tokens or a mismatch on either ends at
      // _l64.
      if (!c.c.MoveNext()) goto _l64;

#line default
      #line 827 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._RELIES_ON, this) ?? false))
      {

#line default
        #line 827 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
        goto _l64;
      }

      #line 827 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      MλMatched(c.c.Value);
      #line 828 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n1 = c.c.Value;

#line default
      #line 830 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A second MoveNext is needed because the opening parenthesis must be the token right after
      // RELIES_ON.
      if (!c.c.MoveNext()) goto _l64;

#line default
      #line 832 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this) ?? false))
      {

#line default
        #line 832 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
        goto _l64;
      }

#line default
      #line 832 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      MλMatched(c.c.Value);
      #line 833 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n2 = c.c.Value;

#line default
      #line 835 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The outer Save marks the position after the opening parenthesis for the retry at _l63.
      c.c.Save();
      // Clearing bit 1 re-arms the without-list branch.
      d &= ~1u;
      n6 = n4;
      #line 836 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The inner Save brackets only the NameList call.
      c.c.Save();
      var u = c.c.CreateFragment();
      #line 836 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // NameList takes u by ref, so the callee may assign the fragment.
      n3 = NameList(ref u);
      #line 837 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n3.MλIsFail())
      {
        #line 837 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // A failed list is rolled back and _l63 continues with the closing-parenthesis check
        // without a list.
        c.c.Rollback();
        goto _l63;
      }

      #line 840 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Sync();
      c.c.Commit();
      #line 840 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 holds the list only after it succeeded and was committed.
      n4 = n3;

#line default
      // _l65 is entered with a committed list or, after the restore, with none; in both cases the
      // closing parenthesis must come next.
      _l65: ;
      #line 842 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Running out of tokens here also goes to _l63, so an accepted list can still be dropped and
      // the check repeated once.
      if (!c.c.MoveNext()) goto _l63;

#line default
      #line 844 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this) ?? false))
      {

#line default
        #line 844 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // A token other than the closing parenthesis is reported and control falls into _l63.
        MλFailed(c.c.Value);
      }

      #line 847 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 847 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλMatched(c.c.Value);
        #line 848 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n5 = c.c.Value;
        goto _l66;
      }

#line default
      // Example: the name list parses but the closing parenthesis is missing; bit 1 is clear, so
      // the position is restored to just after the opening parenthesis, n4 returns to null and the
      // closing parenthesis is checked again. A second miss finds bit 1 set and ends the rule.
      _l63: ;
      #line 850 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 1u) == 0)
      {

#line default
        d |= 1u;
        c.c.Restore();
        #line 851 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n4 = n6;
        goto _l65;
      }

#line default
      #line 854 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Both branches failed, so the outer Save is rolled back before the reset.
      c.c.Rollback();
      goto _l64;

#line default
      #line 856 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l64: ;
      #line 856 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Reset(r);
      goto _l67;

#line default
      #line 857 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l66: ;
      #line 857 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 is null when the parentheses enclosed no accepted name list.
      c.c.SyncParent(); return CreatePlResultReliesOn(n1, n2, n4, n5);
      _l67: ;
      return null;
    }

    #line 859 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes a parameter description: optional IN, optional OUT, optional NOCOPY, a required
    /// data type and an optional default assignment. Each optional part is first tried as present;
    /// when a later step fails, control moves back to the most recent optional part whose absent
    /// branch is untried, restores the position saved before it and continues without it. Only when
    /// all of them have been tried as absent does the rule reset and return null.
    /// </summary>
    protected virtual OraPlParameterDescription PlParameterDescription(in Fragment<Token> s)
    {
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bits of d: 8 for IN, 4 for OUT, 2 for NOCOPY, 1 for the default. A set bit means that
      // part's absent branch is already taken, or that no token was left to test.
      uint d = 0;
      var r = 0;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1, n2 and n3 receive the IN, OUT and NOCOPY tokens; each stays null when its keyword is
      // skipped.
      Token n1 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n2 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n3 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 is the raw data-type result and n5 the committed one, which the data-type step must
      // always provide.
      SqlTypeAttribute n4 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlTypeAttribute n5 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n6 is the raw default-assignment result and n7 the committed one, or null when skipped.
      OraPlDefaultExprAssign n6 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlDefaultExprAssign n7 = null;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n8, n9, n10 and n11 snapshot n7, n3, n2 and n1 before each attempt; all start null, so
      // restoring a snapshot clears a dropped part.
      OraPlDefaultExprAssign n8 = n7;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n9 = n3;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n10 = n2;
      #line 861 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      Token n11 = n1;

#line default
      #line 863 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!s.MλAlloc(out c)) goto _l68;

#line default
      #line 865 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      r = c.c.RootIndex;

#line default
      #line 868 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Save for the IN step; _l70 restores it to retry without IN, or rolls it back once that
      // branch is used up.
      c.c.Save();
      #line 869 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!c.c.MoveNext())
      {
        #line 869 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // With no token left, IN is marked absent at once, so _l70 will not offer a retry for it.
        d |= 8u;
      }

      #line 871 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 871 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // Clearing bit 8 re-arms the without-IN branch whenever this step is entered with a token
        // available.
        d &= ~8u;
        n11 = n1;
        #line 873 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._IN, this) ?? false))
        {

#line default
          #line 873 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλFailed(c.c.Value);
          // A mismatch goes to _l70, which normally continues without IN from the same position.
          goto _l70;
        }

        #line 873 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλMatched(c.c.Value);
        #line 874 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n1 = c.c.Value;
      }

      // _l71, the OUT step, is reached with IN either matched or skipped.
      _l71: ;
      #line 878 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Save for the OUT step, used by _l69.
      c.c.Save();
      #line 879 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!c.c.MoveNext())
      {
        #line 879 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        d |= 4u;
      }

      #line 881 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 881 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // Clearing bit 4 re-arms the without-OUT branch each time this step is entered with a
        // token, even after an earlier step was retried.
        d &= ~4u;
        n10 = n2;
        #line 883 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._OUT, this) ?? false))
        {

#line default
          #line 883 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλFailed(c.c.Value);
          // A mismatch goes to _l69, which continues without OUT.
          goto _l69;
        }

        #line 883 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλMatched(c.c.Value);
        #line 884 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n2 = c.c.Value;
      }

      // _l72, the NOCOPY step, follows the same pattern with bit 2.
      _l72: ;
      #line 888 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Save();
      #line 889 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (!c.c.MoveNext())
      {
        #line 889 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        d |= 2u;
      }

      #line 891 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 891 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // Re-entering this step after an OUT retry clears bit 2 again, so NOCOPY gets a new
        // with-or-without attempt for each OUT choice.
        d &= ~2u;
        n9 = n3;
        #line 893 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._NOCOPY, this) ?? false))
        {

#line default
          #line 893 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλFailed(c.c.Value);
          // A mismatch goes to _l73, which continues without NOCOPY.
          goto _l73;
        }

        #line 893 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλMatched(c.c.Value);
        #line 894 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n3 = c.c.Value;
      }

      // _l74 is the mandatory data-type step, reached with NOCOPY matched or skipped.
      _l74: ;
      #line 898 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Save();
      var u = c.c.CreateFragment();
      #line 898 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A failed data type is rolled back and sent to _l73, which changes the NOCOPY choice and,
      // once that is used up, the OUT and then the IN choice.
      n4 = PlDataTypeAttribute(in u);
      #line 899 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n4.MλIsFail())
      {
        #line 899 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Rollback();
        goto _l73;
      }

      #line 902 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Sync();
      c.c.Commit();
      #line 902 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n5 = n4;
      #line 903 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Save for the optional default, with bit 1 cleared and the n8 snapshot refreshed first.
      c.c.Save();
      d &= ~1u;
      n8 = n7;
      #line 904 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Save();
      u = c.c.CreateFragment();
      #line 904 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The default assignment is tried once the data type has been committed.
      n6 = DefaultExprAssignWithoutNotNull(in u);
      #line 905 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n6.MλIsFail())
      {
        #line 905 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // A failed default is rolled back and falls into _l68, which finishes without it.
        c.c.Rollback();
      }

      #line 908 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 908 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Sync();
        c.c.Commit();
        #line 908 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n7 = n6;
        goto _l75;
      }

#line default
      // _l68 with bit 1 clear restores the position from before the default, returns n7 to null
      // and succeeds without it.
      _l68: ;
      #line 912 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 1u) == 0)
      {

#line default
        d |= 1u;
        c.c.Restore();
        #line 913 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n7 = n8;
        goto _l75;
      }

#line default
      #line 917 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Rollback();

#line default
      // _l73 with bit 2 clear retries the data type without NOCOPY; with bit 2 set it rolls back
      // and falls into _l69 to change the OUT choice.
      _l73: ;
      #line 920 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 2u) == 0)
      {

#line default
        c.c.Restore();
        d |= 2u;
        #line 922 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n3 = n9;
        goto _l74;
      }

#line default
      #line 926 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Rollback();

#line default
      // _l69 with bit 4 clear retries from the NOCOPY step without OUT; otherwise it rolls back
      // and falls into _l70.
      _l69: ;
      #line 929 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 4u) == 0)
      {

#line default
        c.c.Restore();
        d |= 4u;
        #line 931 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n2 = n10;
        goto _l72;
      }

#line default
      #line 935 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Rollback();

#line default
      // Example: IN fails on an OUT token, so _l70 sets bit 8 and the OUT step runs at the same
      // position and matches. If the data type later fails with every NOCOPY and OUT choice used
      // up, control ends here with bit 8 set, rolls back and resets.
      _l70: ;
      #line 938 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 8u) == 0)
      {

#line default
        c.c.Restore();
        d |= 8u;
        #line 940 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n1 = n11;
        goto _l71;
      }

#line default
      #line 945 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Rollback();
      // Every combination of the optional keywords has failed, so the cursor is reset to root
      // index r.
      c.c.Reset(r);
      goto _l76;

      #line default
      #line 947 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l75: ;
      #line 947 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Any of n1, n2, n3 and n7 may be null; n5 is always a committed data type on this path.
      c.c.SyncParent(); return CreatePlParameterDescription(n1, n2, n3, n5, n7);
      _l76: ;
      return null;
    }

    #line 949 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Wraps one required Expression into a conditional-expression node. It has no alternative and
    /// no retry: a failed Expression resets the cursor and returns null.
    /// </summary>
    protected OraConditionalExpression ConditionalExpression(in Fragment<Token> s)
    {
      #line 951 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      var r = 0;
      #line 951 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlExpr r1 = null;
      #line 951 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlExpr n2 = null;
      #line 951 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (s.MλAlloc(out c))
      {
        #line 951 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 953 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 953 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // Expression takes u by ref, so the callee may assign the fragment.
        r1 = Expression(ref u);
        #line 954 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (r1.MλIsFail())
        {
          #line 954 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Rollback();
        }

        #line 957 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 957 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 957 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // Only an Expression that passed MλIsFail and was committed is passed to the factory.
          n2 = r1;
          goto _l77;
        }
      }

      #line 962 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Failure exit for a missing cursor or a rejected expression.
      c.c.Reset(r);
      goto _l78;

      #line default
      #line 964 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l77: ;
      #line 964 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.SyncParent(); return CreateConditionalExpression(n2);
      _l78: ;
      return null;
    }

    #line 966 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Overrides the base rule to read one required Expression followed by any number of
    /// execute-body options, which are collected into a list. Option parsing stops at the first
    /// option that fails, and that failure is rolled back, so the expression and the options
    /// accepted so far are kept.
    /// </summary>
    protected override SqlExecuteBody ExecuteBody(in Fragment<Token> s)
    {
      #line 968 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      var r = 0;
      #line 968 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlExpr r1 = null;
      #line 968 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlExpr n2 = null;
      #line 969 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlExecuteBodyOption n3 = null;
      #line 969 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 collects the accepted options; it stays null until AddBinding first runs.
      IList<SqlExecuteBodyOption> n4 = null;
      #line 969 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n5 is the option count recorded after the last accepted option.
      int n5 = 0;

#line default
      #line 971 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (s.MλAlloc(out c))
      {
        #line 971 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 973 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 973 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // A failed Expression is rolled back and ends the rule with Reset and null.
        r1 = Expression(ref u);
        #line 974 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (r1.MλIsFail())
        {
          #line 974 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Rollback();
        }

        #line 977 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 977 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 977 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          n2 = r1;
#line default
          #line 978 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // Before the loop n4 is still null, so the count starts at 0.
          n5 = n4 == null ? 0 : n4.Count;
          #line 980 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // The loop has no counter; it exits only through the goto to _l81 when an option fails.
          while (true)
          {

#line default
            #line 982 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // Each iteration brackets one ExecuteBodyOptions call with its own Save, so a failure
            // undoes only that attempt.
            c.c.Save();
            u = c.c.CreateFragment();
            #line 982 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            n3 = ExecuteBodyOptions(ref u);
            #line 983 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            if (n3.MλIsFail())
            {
              #line 983 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
              c.c.Rollback();
              // Failing to read another option ends the loop but not the rule.
              goto _l81;
            }

            #line 986 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            c.c.Sync();
            c.c.Commit();
            #line 987 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // AddBinding takes n4 by ref, so it may replace the list; n3 is added only after it
            // was committed.
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExecuteBodyOption, SqlExecuteBodyOption>(ref n4, n3);
            #line 989 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
            // The count is refreshed after every accepted option, so n5 always equals the accepted
            // total.
            n5 = n4 == null ? 0 : n4.Count;

#line default
          }
        _l81: ;

#line default
          #line 992 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          // SetLength gets the count from the last accepted option: with two accepted options n5
          // is 2, and with none, n4 is still null and n5 is 0.
          Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlExecuteBodyOption>(n4, n5);
          goto _l79;
        }
      }

      #line 996 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Reset(r);
      goto _l82;

      #line default
      #line 998 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l79: ;
      #line 998 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n4 is null when no option followed the expression.
      c.c.SyncParent(); return CreateExecuteBodyExpr(n2, n4);
      _l82: ;
      return null;
    }

    #line 1000 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Overrides the base option rule with an ordered choice: a dynamic RETURN or RETURNING clause
    /// first, then a USING clause, then the base class rule. Each alternative allocates its own
    /// cursor from s and resets it on failure before the next one is tried.
    /// </summary>
    protected override SqlExecuteBodyOption ExecuteBodyOptions(in Fragment<Token> s)
    {
      #line 1002 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      var r = 0;
      #line 1002 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlDynamicReturningClause r1 = null;
      #line 1002 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      OraPlDynamicReturningClause n2 = null;

#line default
      #line 1004 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (s.MλAlloc(out c))
      {
        #line 1004 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 1006 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 1006 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // DynamicReturningClause is the first alternative tried.
        r1 = DynamicReturningClause(in u);
        #line 1007 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (r1.MλIsFail())
        {
          #line 1007 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Rollback();
        }

        #line 1010 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 1010 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 1010 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          n2 = r1;
          goto _l83;
        }
      }

      #line 1014 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Resetting before the next alternative keeps it from starting on this attempt's cursor
      // state.
      c.c.Reset(r);
      goto _l84;

      #line default
      #line 1016 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l83: ;
      #line 1016 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The returning clause is returned as it is, with no wrapper node.
      c.c.SyncParent(); return n2;
      _l84: ;
#line default
      #line 1018 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n3 is the raw UsingClause result and n4 the committed one.
      SqlUsing n3 = null;
      #line 1018 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlUsing n4 = null;
      #line 1020 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The second alternative allocates a new cursor from the same fragment s.
      if (s.MλAlloc(out c))
      {
        #line 1020 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        r = c.c.RootIndex;

#line default
        #line 1022 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Save();
        var u = c.c.CreateFragment();
        #line 1022 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n3 = UsingClause(in u);
        #line 1023 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        if (n3.MλIsFail())
        {
          #line 1023 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Rollback();
        }

        #line 1026 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        else
        {
          #line 1026 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          c.c.Sync();
          c.c.Commit();
          #line 1026 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          n4 = n3;
          goto _l85;
        }
      }

      #line 1030 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Reset before handing over to the base class.
      c.c.Reset(r);
      goto _l86;

      #line default
      #line 1032 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l85: ;
      #line 1032 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A USING clause is wrapped by CreateExecuteBodyUsing, unlike the returning clause above.
      c.c.SyncParent(); return CreateExecuteBodyUsing(n4);
      _l86: ;

#line default
      #line 1034 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The base rule is the last alternative; the ! only suppresses nullable warnings and does
      // not check its result.
      return base.ExecuteBodyOptions(in s)!;
    }

    #line 1036 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
    /// <summary>
    /// Recognizes a RETURN or RETURNING keyword followed by a required Into clause. RETURN is
    /// tested first and RETURNING second, both on the same token; a failed Into sends control back
    /// to the keyword test, which can only succeed with RETURNING if that alternative is still
    /// untried.
    /// </summary>
    protected virtual OraPlDynamicReturningClause DynamicReturningClause(in Fragment<Token> s)
    {
      #line 1038 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 1 of d marks that RETURNING has been tested.
      uint d = 0;
      var r = 0;
      #line 1038 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n1 keeps whichever keyword matched; n2 is the raw Into result and n3 the committed one.
      Token n1 = null;
      #line 1038 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlInto n2 = null;
      #line 1038 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      SqlInto n3 = null;

#line default
      #line 1040 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Without a cursor, control goes to _l87 and then to the keyword dispatcher.
      if (!s.MλAlloc(out c)) goto _l87;

#line default
      #line 1042 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      r = c.c.RootIndex;

#line default
      #line 1045 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // No token leaves nothing to match, so the rule ends with Reset and null.
      if (!c.c.MoveNext())
      {
        #line 1045 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        goto _l90;
      }

#line default
      #line 1047 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // This Save lets _l87 return to the keyword position after a failed Into; the Rollback at
      // the end of the dispatcher discards it.
      c.c.Save();
      d &= ~1u;
      #line 1048 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // A RETURN mismatch goes to _l88, where RETURNING is tested on the same token.
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._RETURN, this) ?? false))
      {

#line default
        #line 1048 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
        goto _l88;
      }

#line default
      #line 1048 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      MλMatched(c.c.Value);
      // _l92 is shared by the RETURN and RETURNING matches, so the Into step after it is the same
      // for both.
      _l92: ;
      #line 1050 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      n1 = c.c.Value;
      #line 1051 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // The Save here brackets only the Into call.
      c.c.Save();
      var u = c.c.CreateFragment();
      #line 1051 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Into takes u by ref, so the callee may assign the fragment.
      n2 = Into(ref u);
      #line 1052 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if (n2.MλIsFail())
      {
        #line 1052 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // After this rollback control falls into _l87 and _l88 instead of failing at once.
        c.c.Rollback();
      }

      #line 1055 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      else
      {
        #line 1055 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        c.c.Sync();
        c.c.Commit();
        #line 1055 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        n3 = n2;
        goto _l89;
      }

#line default
      // Example: RETURN matched but Into failed, with bit 1 still clear; the Save is restored, bit
      // 1 is set and RETURNING is tested on c.c.Value. If RETURNING was the keyword that matched
      // first, bit 1 is already set and the rule fails.
      _l87: ;
      #line 1060 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      c.c.Restore();

#line default
      _l88: ;
      #line 1062 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      if ((d & 1u) == 0)
      {

#line default
        d |= 1u;
        #line 1063 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        // On a match, control goes back to _l92, which stores the token and runs Into again.
        if (c.c.Value?.MλMatch<RObjectType>(Tokens._RETURNING, this) ?? false)
        {
          #line 1063 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
          MλMatched(c.c.Value);
          goto _l92;
        }
        #line 1063 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
        MλFailed(c.c.Value);
      }

#line default
      #line 1065 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Both keywords have been tried without success, so the Save from before the keyword test is
      // rolled back.
      c.c.Rollback();

#line default
      #line 1069 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l90: ;
      #line 1069 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // Failure exit shared by the no-token case and the exhausted dispatcher.
      c.c.Reset(r);
      goto _l91;

      #line default
      #line 1071 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      _l89: ;
      #line 1071 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
      // n3 is always a committed Into clause on this path, since Into has no skip branch.
      c.c.SyncParent(); return CreateDynamicReturningClause(n1, n3);
      _l91: ;
      return null;
    }
  }


#line hidden

#line 1505 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
  
#line 1505 "D:/myprojects/git/miberia-sharp/Miberia/Ora/Parser/OraParser.pie"
}

#line default
