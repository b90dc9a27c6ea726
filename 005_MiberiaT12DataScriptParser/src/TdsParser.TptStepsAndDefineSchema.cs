/*
 * Implements recursive-descent rules for part of the Tds script grammar: USING CHAR/CHARACTER SET
 * clauses, literal-or-access values, schema-or-operator definitions, APPLY-or-STEP bodies, single
 * STEP blocks and ADJUST UNICODE. Each rule allocates a cursor over the incoming token fragment
 * and passes a child fragment to a sub-rule between Save and either Rollback (on failure) or Sync
 * and Commit (on success). SyncParent is called only just before a node is returned, so the
 * caller's position advances only for accepted input. On failure a rule resets to its root index
 * and returns null or a default Choice, which callers test with MλIsFail. Alternatives are
 * ordered, and DefineSchema backtracks through its optional parts using bits of a local graph
 * mask.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest;
namespace Miberia.T12Data.Script.Parser
{
  #pragma warning disable
  public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
  {
    /// <summary>
    /// Accepts USING, then CHAR or CHARACTER, then SET and a literal or access naming the character
    /// set; any mismatch resets the cursor and returns null.
    /// </summary>
    protected TdsTptUsingCharacter UsingCharacter(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      // Bit 1 records that the CHARACTER spelling has already been tried, so the retry loop below
      // runs at most twice.
      var graph = 0u;
      var rootIndex = 0;
      Token usingToken = null;
      Token charToken = null;
      Token setToken = null;
      var parsedCharset = default(Choice<TdsLiteralExpr, TdsSingleAccess>);
      var charset = default(Choice<TdsLiteralExpr, TdsSingleAccess>);
      bool atCharset;
      bool restoreFirst;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        var headParsed = false;
        // The do/while(false) block lets each failed test break out to a single reset point.
        do
        {
          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._USING, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          usingToken = cursor.c.Value;
          // The cursor moves past USING here, so the CHAR and CHARACTER tests read the current
          // token without advancing again.
          if (!cursor.c.MoveNext()) break;
          headParsed = true;
        } while (false);
        if (!headParsed)
        {
          cursor.c.Reset(rootIndex);
          return null;
        }

        // This saved position is the token after USING; Restore brings the CHARACTER test back to
        // it after the CHAR branch has moved on.
        cursor.c.Save();
        graph &= ~0x1u;
        // CHAR is tried first; failing it is not final because CHARACTER is tested next on the
        // same token.
        atCharset = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHAR, this, default(RObjectType));
        if (atCharset)
          MλMatched(cursor.c.Value);
        else
          MλFailed(cursor.c.Value);
        restoreFirst = false;
      }
      else
      {
        atCharset = false;
        restoreFirst = true;
      }

      // At most two passes: one for CHAR and, after Restore, one for CHARACTER. Both spellings
      // share the SET and value parsing below.
      while (true)
      {
        if (atCharset)
        {
          charToken = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
            {
              MλMatched(cursor.c.Value);
              setToken = cursor.c.Value;
              cursor.c.Save();
              var fragment = cursor.c.CreateFragment();
              parsedCharset = LiteralOrSingleAccess(in fragment);
              if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedCharset))
                cursor.c.Rollback();
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                charset = parsedCharset;
                // A node is built only when one side of the Choice holds a value; otherwise
                // control falls through to the retry path.
                if (charset.Value1 is not null || charset.Value2 is not null)
                {
                  cursor.c.SyncParent();
                  return CreateTptUsingCharacter(usingToken, charToken, setToken, charset);
                }
              }
            }
            else
              MλFailed(cursor.c.Value);
          }
          // Every failure after the CHAR or CHARACTER keyword ends up here, so the position is
          // restored before the other spelling is tested.
          restoreFirst = true;
        }

        if (restoreFirst)
          cursor.c.Restore();

        // If CHARACTER was already tried, both spellings have failed and the rule gives up.
        if ((graph & 1u) == 0)
        {
          graph |= 1u;
          if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHARACTER, this, default(RObjectType)))
          {
            MλMatched(cursor.c.Value);
            atCharset = true;
            continue;
          }
          MλFailed(cursor.c.Value);
        }

        // Drops the saved position and resets to the root, so the caller sees no tokens consumed.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }
    }


    /// <summary>
    /// Ordered choice that tries a literal before a single access, so input that parses as a
    /// literal never reaches SingleAccess. On success the child position is synced back and the
    /// matched side is returned. A default Choice with neither side set means neither alternative
    /// matched.
    /// </summary>
    protected virtual Choice<TdsLiteralExpr, TdsSingleAccess> LiteralOrSingleAccess(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var rootIndex = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var literal = LiteralExpr(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return literal;
        }
      }
      // Resetting between alternatives makes the second attempt start from the same token as the
      // first.
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var access = SingleAccess(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(access))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return access;
        }
      }
      cursor.c.Reset(rootIndex);
      return default(Choice<TdsLiteralExpr, TdsSingleAccess>);
    }


    /// <summary>
    /// Same ordered-choice shape as LiteralOrSingleAccess: DefineSchema is tried first, then
    /// DefineOperator, and the winner is wrapped by CreateTptDefineSchemaOrOperator. Null means
    /// both failed.
    /// </summary>
    protected TdsTptSchemaOrOperator DefineSchemaOrOperator(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var rootIndex = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var schema = DefineSchema(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(schema))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateTptDefineSchemaOrOperator(schema);
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var definedOperator = DefineOperator(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(definedOperator))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateTptDefineSchemaOrOperator(definedOperator);
        }
      }
      cursor.c.Reset(rootIndex);
      // Both alternatives failed, so null tells the caller nothing was consumed.
      return null;
    }


    /// <summary>
    /// Tries an APPLY statement first and a sequence of STEP blocks only if that fails. Returns a
    /// default Choice when neither matches.
    /// </summary>
    protected Choice<TdsTptApplyStatement, TdsTptStepSequence> ApplyOrStepSequence(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var rootIndex = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var apply = ApplyStatement(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(apply))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return apply;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var steps = StepSequence(in fragment);
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(steps))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return steps;
        }
      }
      cursor.c.Reset(rootIndex);
      return default(Choice<TdsTptApplyStatement, TdsTptStepSequence>);
    }


    /// <summary>
    /// Greedily collects one or more TptStep results and stops at the first step that does not
    /// parse. That failed attempt is rolled back, leaving its tokens for the caller. Zero steps
    /// yields null.
    /// </summary>
    protected TdsTptStepSequence StepSequence(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      // Bit 1 is set once at least one step has been added, and it decides whether a sequence is
      // returned.
      var graph = 0u;
      var rootIndex = 0;
      TdsTptStep step = null;
      IList<TdsTptStep> steps = null;
      var length = 0;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        graph &= ~0x1u;
        // The list is still null here, so length starts at 0.
        length = steps == null ? 0 : steps.Count;
        while (true)
        {
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          step = TptStep(in fragment);
          // A failed step only ends the repetition; it does not make the sequence fail if earlier
          // steps were accepted.
          if (AnyTypeButStructMatch.MatcherOps.MλIsFail(step))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<TdsTptStep, TdsTptStep>(ref steps, step);
          graph |= 1u;
          // length is re-read after each add, so it always equals the count of accepted steps.
          length = steps == null ? 0 : steps.Count;
        }
        // Example: two STEP blocks followed by an APPLY statement gives two steps, sets bit 1, and
        // leaves the APPLY tokens unconsumed.
        if ((graph & 1u) != 0)
        {
          MatcherOps.SetLength<TdsTptStep>(steps, length);
          cursor.c.SyncParent();
          return CreateTptStepSequence(steps);
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }


    /// <summary>
    /// Parses STEP name ( apply ) ; as one strict sequence, where the first mismatch abandons the
    /// whole step. After the reset, TryRecover receives the original fragment with StepRecovery and
    /// TdsTptStep.Factory. Its result is returned unless MλIsFail reports failure, in which case
    /// the result is null.
    /// </summary>
    protected TdsTptStep TptStep(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var rootIndex = 0;
      Token stepToken = null;
      TdsSingleAccess name = null;
      Token leftParenthesis = null;
      TdsTptApplyStatement apply = null;
      Token rightParenthesis = null;
      Token semicolon = null;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        var parsed = false;
        do
        {
          // Each token test first calls MoveNext, so running out of tokens counts as a failed
          // step.
          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STEP, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          stepToken = cursor.c.Value;

          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          var parsedName = SingleAccess(in fragment);
          if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          name = parsedName;

          // After the name's child fragment is synced, the cursor moves on before testing for the
          // opening parenthesis.
          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          leftParenthesis = cursor.c.Value;

          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          // The parenthesised body must be a single ApplyStatement; a nested step sequence is not
          // accepted here.
          var parsedApply = ApplyStatement(in fragment);
          if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedApply))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          apply = parsedApply;

          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          rightParenthesis = cursor.c.Value;

          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          semicolon = cursor.c.Value;
          parsed = true;
        } while (false);

        if (parsed)
        {
          cursor.c.SyncParent();
          return CreateTptStep(stepToken, name, leftParenthesis, apply, rightParenthesis, semicolon);
        }
      }
      // Recovery is reached both when allocation fails and when any part of the sequence
      // mismatches.
      cursor.c.Reset(rootIndex);

      var recovered = TryRecover<TdsTptStep>(in s, StepRecovery, TdsTptStep.Factory);
      if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
        return recovered;
      return null;
    }


    /// <summary>
    /// Parses DEFINE SCHEMA name, then optional ADJUST UNICODE, optional description and optional
    /// default macro charset, then a schema element list or FROM part and a semicolon. Each
    /// optional part is tried first with its element and, if anything later fails, again without
    /// it. The parts are nested with adjust outermost and macro charset innermost. Null means every
    /// combination failed.
    /// </summary>
    protected TdsTptDefineSchema DefineSchema(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      // Bits mark which optional parts have switched to their without-element branch: 4 for
      // adjust, 2 for description, 1 for macro charset.
      var graph = 0u;
      var rootIndex = 0;
      Token defineToken = null;
      Token schemaToken = null;
      TdsSingleAccess name = null;
      TdsTptAdjustUnicode adjust = null;
      TdsTptDescription description = null;
      TdsTptDefaultMacrocharset macroCharset = null;
      var body = default(Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect>);
      Token semicolon = null;
      // These copies, null at this point, are the values restored when a without-element branch is
      // taken.
      var savedMacroCharset = macroCharset;
      var savedDescription = description;
      var savedAdjust = adjust;
      Fragment<Token> fragment;
      // True when the with-ADJUST branch cannot go on because AdjustUnicode failed.
      bool adjustMissing;
      bool resumeWithoutMacro;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        var headParsed = false;
        do
        {
          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFINE, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          defineToken = cursor.c.Value;

          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SCHEMA, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          schemaToken = cursor.c.Value;

          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          var parsedName = SingleAccess(in fragment);
          if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          name = parsedName;
          headParsed = true;
        } while (false);
        if (!headParsed)
        {
          cursor.c.Reset(rootIndex);
          return null;
        }

        // The first Save marks where the without-adjust branch restarts; the second brackets the
        // AdjustUnicode attempt itself.
        cursor.c.Save();
        graph &= ~0x4u;
        savedAdjust = adjust;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var parsedAdjust = AdjustUnicode(in fragment);
        // A failed AdjustUnicode jumps straight to the bit-4 check, which restores the position
        // and continues with adjust null.
        adjustMissing = AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedAdjust);
        if (adjustMissing)
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          adjust = parsedAdjust;
        }
        resumeWithoutMacro = false;
      }
      else
      {
        adjustMissing = false;
        resumeWithoutMacro = true;
      }

      // Example: DEFINE SCHEMA s, then a description, then an element list and semicolon.
      // AdjustUnicode fails, so bit 4 is set and adjust stays null. The description parses,
      // DefaultMacocharset fails and sets bit 1, and the body and semicolon then match.
      while (true)
      {
        if (!adjustMissing)
        {
          var descriptionMissing = false;
          if (!resumeWithoutMacro)
          {
            cursor.c.Save();
            // Clearing bit 2 on each entry gives the description both branches again for every
            // adjust choice.
            graph &= ~0x2u;
            savedDescription = description;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedDescription = Description(in fragment);
            descriptionMissing = AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedDescription);
            if (descriptionMissing)
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              description = parsedDescription;
            }
          }

          while (true)
          {
            if (!descriptionMissing)
            {
              bool macroCharsetMissing;
              if (resumeWithoutMacro)
              {
                macroCharsetMissing = true;
                resumeWithoutMacro = false;
              }
              else
              {
                cursor.c.Save();
                // Clearing bit 1 on each entry gives the macro charset both branches again for
                // every description choice.
                graph &= ~0x1u;
                savedMacroCharset = macroCharset;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedMacroCharset = DefaultMacocharset(in fragment);
                macroCharsetMissing = AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedMacroCharset);
                if (macroCharsetMissing)
                  cursor.c.Rollback();
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  macroCharset = parsedMacroCharset;
                }
              }

              // Innermost level: the body and the semicolon must both match for the schema to be
              // returned.
              while (true)
              {
                if (!macroCharsetMissing)
                {
                  cursor.c.Save();
                  fragment = cursor.c.CreateFragment();
                  var parsedBody = SchemaElementsOrFrom(in fragment);
                  if (AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedBody))
                    cursor.c.Rollback();
                  else
                  {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    body = parsedBody;
                    // A parsed body still fails this branch unless the next token is a semicolon.
                    if (cursor.c.MoveNext())
                    {
                      if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
                      {
                        MλMatched(cursor.c.Value);
                        semicolon = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateTptDefineSchema(defineToken, schemaToken, name, adjust, description, macroCharset, body, semicolon);
                      }
                      MλFailed(cursor.c.Value);
                    }
                  }
                }

                // The first failure here retries from the restored position without the macro
                // charset, so a body that failed after a parsed macro charset is tried again from
                // where that macro charset began.
                if ((graph & 1u) == 0)
                {
                  graph |= 1u;
                  cursor.c.Restore();
                  macroCharset = savedMacroCharset;
                  macroCharsetMissing = false;
                  continue;
                }
                // Both macro charset branches failed; drop this save and fall back to the
                // description level.
                cursor.c.Rollback();
                break;
              }
            }

            // Retries without the description, with macro charset handling restarted beneath it.
            if ((graph & 2u) == 0)
            {
              graph |= 2u;
              cursor.c.Restore();
              description = savedDescription;
              descriptionMissing = false;
              continue;
            }
            cursor.c.Rollback();
            break;
          }
        }

        // The last choice at the outermost level is to continue with no ADJUST UNICODE.
        if ((graph & 4u) == 0)
        {
          graph |= 4u;
          cursor.c.Restore();
          adjust = savedAdjust;
          adjustMissing = false;
          continue;
        }
        cursor.c.Rollback();
        break;
      }

      // Every combination of the optional parts failed, so the cursor returns to the root.
      cursor.c.Reset(rootIndex);
      return null;
    }


    /// <summary>
    /// Matches exactly the two tokens ADJUST and UNICODE in order; any other token, or the end of
    /// input, resets the cursor and returns null.
    /// </summary>
    protected TdsTptAdjustUnicode AdjustUnicode(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var rootIndex = 0;
      Token adjustToken = null;
      Token unicodeToken = null;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        var parsed = false;
        do
        {
          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ADJUST, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          adjustToken = cursor.c.Value;

          if (!cursor.c.MoveNext()) break;
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNICODE, this, default(RObjectType))))
          {
            MλFailed(cursor.c.Value);
            break;
          }
          MλMatched(cursor.c.Value);
          unicodeToken = cursor.c.Value;
          parsed = true;
        } while (false);

        if (parsed)
        {
          cursor.c.SyncParent();
          return CreateTptAdjustUnicode(adjustToken, unicodeToken);
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
  }
  #pragma warning restore
}
