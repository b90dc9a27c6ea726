/*
 * Recursive-descent rules for SQL column constraints (DEFAULT, REFERENCES, CHECK and [NOT] NULL),
 * and for the default-value clause and its options, in the partial SqlParser class. Each rule
 * takes a token fragment and opens a child cursor with Match. For each sub-rule it calls Save and
 * CreateFragment, then Rollback on failure or Sync and Commit on success. On success a rule calls
 * SyncParent and hands the captured tokens and nodes to an overridable Create method. On failure
 * it resets the fragment to its RootIndex and returns null, and optional parts and alternatives
 * are backtracked with a uint bit mask and Restore.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.AnsiSql.Parser
{
  public partial class SqlParser
  {

    /*------------------- Grammar Rules ------------------*/

    // <default_column_constraint> ::= [ <constraint_name_definition> ] DEFAULT <default_clause>
    protected virtual SqlColumnConstraint DefaultColumnConstraint(SqlConstraintNameDefinition ndef,
                                                                  in Fragment<Token> s)
    {
      // defaultCalue holds the raw sub-rule result, and temp is set only after that result passes
      // IsFail, so the Create call never receives a failed clause.
      SqlDefaultClause defaultCalue = null;
      SqlDefaultClause temp = null;
      // root is the fragment's starting index; each failure path resets to it, so the caller's
      // position is unchanged when null is returned.
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        // Save marks the child cursor before the sub-rule runs, so Rollback can undo whatever
        // DefaultClause consumed if it fails.
        s_case_1.Save();
        // DefaultClause reads the DEFAULT keyword itself, so this rule consumes no token of its
        // own before calling it.
        defaultCalue = this.DefaultClause(s_case_1.CreateFragment());

        if (defaultCalue.IsFail())
        {
          s_case_1.Rollback();
        }
        else
        {
          // Sync then Commit keeps the tokens the sub-rule consumed on this cursor and drops the
          // saved mark.
          s_case_1.Sync();
          s_case_1.Commit();
          temp = defaultCalue;
          goto L2; // case accepted
        }
      }
      // Reached when Match gives no cursor or the clause failed; the fragment goes back to root
      // before null is returned.
      s.Reset(root);
      goto L1; // case failed

      L2:
      s.SyncParent();
      // SyncParent passes the advanced position back to the caller's fragment; ndef is not parsed
      // here and is handed through unchanged.
      return CreateDefaultColumnConstraint(ndef, temp);
      L1:
      return null;
    }

    // <references_column_constraint> ::= [ <constraint_name_definition> ] <references_specification>
    protected virtual SqlColumnConstraint ReferencesColumnConstraint(SqlConstraintNameDefinition ndef,
                                                                     in Fragment<Token> s)
    {
      SqlReferencesSpecification refSpeficiation = null;
      SqlReferencesSpecification temp = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        s_case_1.Save();
        // Same shape as DefaultColumnConstraint, with the whole body delegated to
        // ReferencesSpecification.
        refSpeficiation = this.ReferencesSpecification(s_case_1.CreateFragment());

        if (refSpeficiation.IsFail())
        {
          s_case_1.Rollback();
        }
        else
        {
          s_case_1.Sync();
          s_case_1.Commit();
          temp = refSpeficiation;
          goto L2; // case accepted
        }
      }
      // Either no child cursor was opened or the specification failed; the reset leaves nothing
      // consumed.
      s.Reset(root);
      goto L1; // case failed

      L2:
      s.SyncParent();
      return CreateReferencesColumnConstraint(ndef, temp);
      L1:
      return null;
    }

    // <check_column_constraint> ::= [ <constraint_name_definition> ] <check_constraint_definition>
    protected virtual SqlCheckColumnConstraint CheckColumnConstraint(SqlConstraintNameDefinition ndef,
                                                                     in Fragment<Token> s)
    {
      SqlCheckBody checkBody = null;
      SqlCheckBody temp = null;
      Token ck = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        // MoveNext returning false means the fragment has no tokens, which falls through to the
        // reset and a null result.
        if (s_case_1.MoveNext())
        {
          // The first token must be CHECK; any other token goes to Failed and the rule fails
          // without trying CheckBody.
          if (!s_case_1.Value.Match(Tokens._CHECK, this))
          {
            this.Failed(s_case_1.Value);
          }
          else
          {
            this.Matched(s_case_1.Value);
            // ck keeps the CHECK token so the constraint node built at the end can carry it.
            ck = s_case_1.Value;

            s_case_1.Save();
            // CheckBody parses the parenthesised expression that follows CHECK, on its own
            // fragment.
            checkBody = this.CheckBody(s_case_1.CreateFragment());

            if (checkBody.IsFail())
            {
              s_case_1.Rollback();
            }
            else
            {
              s_case_1.Sync();
              s_case_1.Commit();
              temp = checkBody;
              goto L2; // case accepted
            }
          }
        }
      }
      s.Reset(root);
      goto L1; // case failed

      L2:
      s.SyncParent();
      return CreateCheckColumnConstraint(ndef, ck, temp);
      L1:
      return null;
    }
    /// <summary>
    /// Parses an opening bracket, an expression and a closing bracket: for ( a &gt; 0 ), b1 holds
    /// the opening token, the expression covers a &gt; 0 and b2 holds the closing token. A wrong or
    /// missing closing token fails the whole body and resets to root, even though the expression
    /// was already committed on the child cursor.
    /// </summary>
    protected virtual SqlCheckBody CheckBody(in Fragment<Token> s)
    {
      SqlExpr cExpr = null;
      SqlExpr temp = null;
      Token b1 = null;
      Token b2 = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        if (s_case_1.MoveNext())
        {
          if (!s_case_1.Value.Match(Tokens._LPAR, this))
          {
            this.Failed(s_case_1.Value);
          }
          else
          {
            this.Matched(s_case_1.Value);
            b1 = s_case_1.Value;

            s_case_1.Save();
            // Expression runs on its own fragment after the opening bracket; the preceding Save
            // lets a failed expression be rolled back before the rule gives up.
            cExpr = this.Expression(s_case_1.CreateFragment());

            if (cExpr.IsFail())
            {
              s_case_1.Rollback();
            }
            else
            {
              s_case_1.Sync();
              s_case_1.Commit();
              temp = cExpr;
              // The closing token is read only after the commit; L2 is reached only on a matched
              // RPAR, so an absent or different token makes the method fail.
              if (s_case_1.MoveNext())
              {
                if (!s_case_1.Value.Match(Tokens._RPAR, this))
                {
                  this.Failed(s_case_1.Value);
                }
                else
                {
                  this.Matched(s_case_1.Value);
                  b2 = s_case_1.Value;
                  goto L2; // case accepted
                }
              }
            }
          }
        }
      }
      // Any earlier mismatch ends here; the fragment returns to root so the caller sees no tokens
      // consumed.
      s.Reset(root);
      goto L1; // case failed

      L2:
      s.SyncParent();
      return CreateCheckBody(b1, temp, b2);
      L1:
      return null;
    }

    // <null_column_constraint>  ::= [<constraint_name_definition>] [NOT] NULL
    protected virtual SqlNullColumnConstraint NullColumnConstraint(SqlConstraintNameDefinition cndef,
                                                                   in Fragment<Token> s)
    {
      Token not = null;
      Token nul = null;
      // temp keeps the value not had before the NOT attempt, null here, so backtracking can clear
      // a NOT that was already matched.
      Token temp = not;
      var root = s.RootIndex;
      // Bit 0x1 of state records that the branch without NOT has been taken; once set, L1 gives up
      // instead of retrying.
      uint state = 0U;

      // PARSER.4, PARSER.11, PARSER.12
      if (s.Match(out var s_case_1))
      {
        // Save marks the start so Restore at L1 can return to it when retrying without NOT.
        s_case_1.Save();
        if (!s_case_1.MoveNext())
        {
          // With no token at all the bit is set first, so L1 does not retry and the rule fails.
          state |= 0x1U;
          goto L1;
        }
        else
        {
          state &= ~0x1U;
          temp = not;
          // A token other than NOT jumps to L1, which restores the cursor and retries that same
          // token as NULL.
          if (!s_case_1.Value.Match(Tokens._NOT, this))
          {
            this.Failed(s_case_1.Value);
            goto L1; // transition 2 (None)
          }
          this.Matched(s_case_1.Value);
          not = s_case_1.Value;
        }
// Entered after a matched NOT, or after backtracking past it; the next token must be NULL.
L0:
        if (s_case_1.MoveNext())
        {
          if (!s_case_1.Value.Match(Tokens._NULL, this))
          {
            this.Failed(s_case_1.Value);
          }
          else
          {
            this.Matched(s_case_1.Value);
            nul = s_case_1.Value;
            goto L2; // case accepted
          }
        }
// Trace: for NULL, the NOT test fails, L1 restores and L0 matches NULL with not left null. For NOT
// NULL both tokens match directly. For NOT 5 the NULL test fails, L1 restores and clears not, L0
// then reads NOT as the NULL candidate, fails again, and with the bit now set the cursor is rolled
// back.
L1:
        // Backtracks optional alternatives
        if ((state & 0x1U) == 0x0U)
        {
          s_case_1.Restore();
          state |= 0x1U;
          not = temp;
          goto L0;
        }

        // Both branches failed; Rollback drops the saved mark before the reset to root.
        s_case_1.Rollback();
      }
      s.Reset(root);
      goto L3; // case failed

      L2:
      s.SyncParent();
      // not is null when the constraint was written as plain NULL, and holds the NOT token
      // otherwise.
      return CreateNullColumnConstraint(cndef, not, nul);
      L3:
      return null;
    }

    // <default_clause> ::= DEFAULT <default_option>
    protected virtual SqlDefaultClause DefaultClause(in Fragment<Token> s)
    {
      Token def = null;
      SqlDefaultOption defOpt = null;
      SqlDefaultOption temp = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        if (s_case_1.MoveNext())
        {
          // DEFAULT must be the first token; without it DefaultOption is never called.
          if (!s_case_1.Value.Match(Tokens._DEFAULT, this))
          {
            this.Failed(s_case_1.Value);
          }
          else
          {
            this.Matched(s_case_1.Value);
            def = s_case_1.Value;

            s_case_1.Save();
            // DefaultOption reads what follows DEFAULT, while the DEFAULT token itself is kept in
            // def for the clause node.
            defOpt = this.DefaultOption(s_case_1.CreateFragment());

            if (defOpt.IsFail())
            {
              s_case_1.Rollback();
            }
            else
            {
              s_case_1.Sync();
              s_case_1.Commit();
              temp = defOpt;
              goto L1; // case accepted
            }
          }
        }
      }
      s.Reset(root);
      goto L2; // case failed

      L1:
      s.SyncParent();
      return CreateDefaultClause(def, temp);
      L2:
      return null;
    }

    // <default_option> ::= <default_advanced_function> | <default_option_date_time_value_function> | <default_option_expression>
    protected virtual SqlDefaultOption OldDefaultOption(in Fragment<Token> s)
    {
      // Tries three alternatives in order, each in its own block with its own child cursor:
      // advanced function, date/time function, then expression. The first that succeeds is
      // returned as is, with no wrapping Create call, and null comes back when none match.
      // DefaultClause calls DefaultOption, not this method.
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      {
        SqlDefaultAdvancedFunction caseResult = null;
        SqlDefaultAdvancedFunction temp = null;

        if (s.Match(out var s_case_1))
        {
          s_case_1.Save();
          caseResult = this.DefaultAdvancedFunction(s_case_1.CreateFragment());

          if (caseResult.IsFail())
          {
            s_case_1.Rollback();
          }
          else
          {
            s_case_1.Sync();
            s_case_1.Commit();
            temp = caseResult;
            goto L0; // case accepted
          }
        }
        // Resetting to root lets the next alternative start from the same first token.
        s.Reset(root);
        goto L1; // case failed

L0:
        s.SyncParent();
        return temp;
// The empty statement gives the label a target; control falls into the next alternative.
L1:
        {}
      }
      {
        SqlDefaultOptionDateTimeValueFunction caseResult = null;
        SqlDefaultOptionDateTimeValueFunction temp = null;

        if (s.Match(out var s_case_1))
        {
          s_case_1.Save();
          caseResult = this.DefaultOptionDateTimeValueFunction(s_case_1.CreateFragment());

          if (caseResult.IsFail())
          {
            s_case_1.Rollback();
          }
          else
          {
            s_case_1.Sync();
            s_case_1.Commit();
            temp = caseResult;
            goto L2; // case accepted
          }
        }
        s.Reset(root);
        goto L3; // case failed

L2:
        s.SyncParent();
        return temp;
L3:
        {}
      }
      {
        SqlDefaultOptionExpression caseResult = null;
        SqlDefaultOptionExpression temp = null;

        if (s.Match(out var s_case_1))
        {
          s_case_1.Save();
          caseResult = this.DefaultOptionExpression(s_case_1.CreateFragment());

          if (caseResult.IsFail())
          {
            s_case_1.Rollback();
          }
          else
          {
            s_case_1.Sync();
            s_case_1.Commit();
            temp = caseResult;
            goto L4; // case accepted
          }
        }
        s.Reset(root);
        goto L5; // case failed

L4:
        s.SyncParent();
        return temp;
L5:
        {}
      }
      // All three alternatives failed, and each has already reset the fragment to root.
      return null;
    }

    // <default_option> ::= <default_option_expression>
    protected virtual SqlDefaultOption DefaultOption(in Fragment<Token> s)
    {
      // This rule calls only DefaultOptionExpression; the advanced-function and date/time forms
      // tried in OldDefaultOption are not called from here.
      SqlDefaultOptionExpression expr = null;
      SqlDefaultOptionExpression temp = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        s_case_1.Save();
        expr = this.DefaultOptionExpression(s_case_1.CreateFragment());

        if (expr.IsFail())
        {
          s_case_1.Rollback();
        }
        else
        {
          s_case_1.Sync();
          s_case_1.Commit();
          temp = expr;
          goto L1; // case accepted
        }
      }
      s.Reset(root);
      goto L2; // case failed

      L1:
      s.SyncParent();
      // The expression node is returned as is, with no Create wrapper around it.
      return temp;
      L2:
      return null;
    }

    // <default_advanced_function> ::= <advanced_function_value_option>
    protected virtual SqlDefaultAdvancedFunction DefaultAdvancedFunction(in Fragment<Token> s)
    {
      // Wraps AdvancedFunctionValueOption; the single keyword node it returns becomes the child of
      // the node built by CreateDefaultAdvancedFunction.
      SqlAdvancedFunctionDefaultOption advFunc = null;
      SqlAdvancedFunctionDefaultOption temp = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        s_case_1.Save();
        advFunc = this.AdvancedFunctionValueOption(s_case_1.CreateFragment());

        if (advFunc.IsFail())
        {
          s_case_1.Rollback();
        }
        else
        {
          s_case_1.Sync();
          s_case_1.Commit();
          temp = advFunc;
          goto L1; // case accepted
        }
      }
      s.Reset(root);
      goto L2; // case failed

      L1:
      s.SyncParent();
      return CreateDefaultAdvancedFunction(temp);
      L2:
      return null;
    }

    // <advanced_function_value_option> ::= CURRENT_CATALOG | CURRENT_SCHEMA | CURRENT_PATH | CURRENT_MEMBER | CURRENT_USER | CURRENT_ROLE | SESSION_USER | SYSTEM_USER | USER
    protected virtual SqlAdvancedFunctionDefaultOption AdvancedFunctionValueOption(in Fragment<Token> s)
    {
      // caseResult takes the one token that matched any of the nine keywords.
      Token caseResult = null;
      var root = s.RootIndex;
      // Each of the low eight bits stands for one alternative after CURRENT_CATALOG, from 0x1 for
      // CURRENT_SCHEMA up to 0x80 for USER.
      uint state = 0U;

      // PARSER.4, PARSER.11, PARSER.12
      if (s.Match(out var s_case_1))
      {
        // An empty fragment skips Save and goes straight to the reset at L2.
        if (!s_case_1.MoveNext())
        {
          goto L2;
        }
        s_case_1.Save();
        // Clearing the eight flags makes every remaining alternative eligible for this token.
        state &= ~0xFFU; // Resets control flags.
        // CURRENT_CATALOG is tested first; on a miss control goes to L1, which compares the other
        // keywords against the same token because no further MoveNext is done.
        if (!s_case_1.Value.Match(Tokens._CURRENT_CATALOG, this))
        {
          this.Failed(s_case_1.Value);
          goto L1; // transition 3 (None)
        }
        this.Matched(s_case_1.Value);
// Shared accept point: whichever keyword matched, the current token is captured and the rule
// succeeds.
L0:
        caseResult = s_case_1.Value;
        goto L4;	// case accepted
// Each block sets its bit before testing, so each keyword is compared at most once. For
// SESSION_USER, the blocks from CURRENT_SCHEMA to CURRENT_ROLE each call Failed, then the 0x20
// block matches and jumps to L0.
L1:
      // Evaluates remaining alternatives regardless of accepting state.
        if ((state & 0x1U) == 0x0U)
        {
          state |= 0x1U;
          if (s_case_1.Value.Match(Tokens._CURRENT_SCHEMA, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 6 (None)
        }
        if ((state & 0x2U) == 0x0U)
        {
          state |= 0x2U;
          if (s_case_1.Value.Match(Tokens._CURRENT_PATH, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 7 (None)
        }
        if ((state & 0x4U) == 0x0U)
        {
          state |= 0x4U;
          if (s_case_1.Value.Match(Tokens._CURRENT_MEMBER, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 8 (None)
        }
        if ((state & 0x8U) == 0x0U)
        {
          state |= 0x8U;
          if (s_case_1.Value.Match(Tokens._CURRENT_USER, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 9 (None)
        }
        if ((state & 0x10U) == 0x0U)
        {
          state |= 0x10U;
          if (s_case_1.Value.Match(Tokens._CURRENT_ROLE, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 10 (None)
        }
        if ((state & 0x20U) == 0x0U)
        {
          state |= 0x20U;
          if (s_case_1.Value.Match(Tokens._SESSION_USER, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 11 (None)
        }
        if ((state & 0x40U) == 0x0U)
        {
          state |= 0x40U;
          if (s_case_1.Value.Match(Tokens._SYSTEM_USER, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 12 (None)
        }
        if ((state & 0x80U) == 0x0U)
        {
          state |= 0x80U;
          if (s_case_1.Value.Match(Tokens._USER, this))
          {
            this.Matched(s_case_1.Value);
            goto L0;
          }
          this.Failed(s_case_1.Value);	  // transition 13 (None)
        }

        // No keyword matched, so the saved mark is dropped before the reset to root.
        s_case_1.Rollback();
      }
L2:
      s.Reset(root);
      goto L5; // case failed

L4:
      s.SyncParent();
      // The node is built from the single matched keyword token.
      return CreateAdvancedFunctionValueOption(caseResult);
L5:
      return null;
    }
    // <default_option_date_time_value_function> ::= <date_time_value_function>
    protected SqlDefaultOptionDateTimeValueFunction DefaultOptionDateTimeValueFunction(in Fragment<Token> s)
    {
      // Unlike the other rules this method is not virtual, so a derived parser cannot override it;
      // it wraps DateTimeValueFunction in a default-option node.
      SqlDateTimeValueFunction defOptDT = null;
      SqlDateTimeValueFunction temp = null;
      var root = s.RootIndex;

      // PARSER.4, PARSER.5, PARSER.6
      if (s.Match(out var s_case_1))
      {
        s_case_1.Save();
        defOptDT = this.DateTimeValueFunction(s_case_1.CreateFragment());

        if (defOptDT.IsFail())
        {
          s_case_1.Rollback();
        }
        else
        {
          s_case_1.Sync();
          s_case_1.Commit();
          temp = defOptDT;
          goto L1; // case accepted
        }
      }
      s.Reset(root);
      goto L2; // case failed

      L1:
      s.SyncParent();
      return CreateDefaultOptionDateTimeValueFunction(temp);
      L2:
      return null;
    }

    // <date_time_value_function> ::= <date_time_default_option> [<data_type_size>]
    protected virtual SqlDateTimeValueFunction DateTimeValueFunction(in Fragment<Token> s)
    {
      SqlDateTimeDefaultOption calResult = null;
      SqlDateTimeDefaultOption temp = null;
      SqlDataTypeSize cal2Result = null;
      SqlDataTypeSize temp2 = null;
      // caseResult3 keeps temp2's value before the optional size is tried, null here, so the empty
      // branch can put it back.
      SqlDataTypeSize caseResult3 = temp2;
      var root = s.RootIndex;
      // Bit 0x1 marks that the empty branch for the optional size has been taken.
      uint state = 0U;

      // PARSER.2, PARSER.8, PARSER.10
      if (s.Match(out var s_case_1))
      {
        s_case_1.Save();
        // The leading date/time option is required; if it fails the rule goes to L2 and fails with
        // no backtracking.
        calResult = this.DateTimeValueOption(s_case_1.CreateFragment());

        if (calResult.IsFail())
        {
          s_case_1.Rollback();
          goto L2;
        }
        else
        {
          s_case_1.Sync();
          s_case_1.Commit();
          temp = calResult;
          // This Save marks the position just after the option; the empty branch returns here with
          // Restore if no size parses.
          s_case_1.Save();
          state &= ~0x1U; // Resets control flags.
          // [<data_type_size>] optional transition 2 (None)
          caseResult3 = temp2;
          // A second Save frames DataTypeSize itself, so a failed size attempt can be rolled back
          // on its own.
          s_case_1.Save();
          cal2Result = this.DataTypeSize(s_case_1.CreateFragment());

          if (cal2Result.IsFail())
          {
            s_case_1.Rollback();
          }
          else
          {
            s_case_1.Sync();
            s_case_1.Commit();
            temp2 = cal2Result;	  // end [<data_type_size>]
            goto L3;	// case accepted
          }
        }
      }
      // Reached when DataTypeSize failed. The bit is still clear, so the cursor goes back to just
      // after the option and the rule succeeds with temp2 null. An option followed by a size
      // yields both parts, while an option alone yields only the option, because the size is
      // optional and its failure never fails the rule.
      if ((state & 0x1U) == 0x0U) // 0. <empty>
      {
        state |= 0x1U;
        s_case_1.Restore();
        temp2 = caseResult3;
        goto L3;
      }
      s_case_1.Rollback();
L2:
      s.Reset(root);
      goto L4; // case failed

L3:
      s.SyncParent();
      // temp2 is null when no size followed the option, and holds the parsed size otherwise.
      return CreateDateTimeValueFunction(temp, temp2);
L4:
      return null;
    }
  }
}
