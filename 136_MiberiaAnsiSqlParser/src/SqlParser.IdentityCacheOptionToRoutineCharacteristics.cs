/*
 * Recursive-descent rules for SQL identity column options (cache and order), the sequence START
 * WITH option, BY DEFAULT and routine characteristics. Each rule gets a cursor over the token
 * fragment it is given and tries its alternatives in the order written. It returns the node built
 * by the first alternative that matches, or null when none does. Keywords are matched one token at
 * a time with MλMatch and reported through MλMatched or MλFailed, while nested rules run on a
 * fragment made from the cursor, between Save and either Rollback or Commit. After each failed
 * alternative the cursor is reset to the recorded root index wsp, and some rules end with a
 * recovery call that runs only after every grammar alternative has failed.
 */
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

#pragma warning disable CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
#pragma warning disable CS8601 // Possible null reference assignment.
namespace Miberia.AnsiSql.Parser
{
  public partial class SqlParser
    : BaseParser<SqlSource>, ISqlParser
  {
    /// <summary>
    /// Accepts NO CACHE, CACHE followed by a signed numeric literal, or the single token NOCACHE,
    /// then falls back to TryRecoverCache, and returns null if that also fails. For input CACHE 20,
    /// the first alternative fails on CACHE and is reset, and the second matches CACHE and hands 20
    /// to SignedNumericLiteral.
    /// </summary>
    protected virtual SqlCacheIdentityOption IdentityCacheOption(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      // The cursor starts as default and is filled by MλAlloc for each alternative; wsp holds the
      // root index the Reset calls rewind to.
      var wsp = 0;

      // "NO" "CACHE"
      if(s.MλAlloc(ref cursor))
      {
        // Records the starting index so the Reset after this alternative can rewind the cursor to
        // it.
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          // A null token or any other keyword fails this alternative; the failure is reported and
          // control drops to the Reset below.
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._NO, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var noToken = cursor.c.Value;
            // If MoveNext finds no token after NO, the alternative ends without a MλFailed report
            // and falls through to the Reset.
            if(cursor.c.MoveNext())
            {
              if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._CACHE, this, default(RObjectType)))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                var cacheToken = cursor.c.Value;
                // SyncParent is called on each success path in this file before returning, passing
                // the consumed position to the caller's fragment.
                cursor.c.SyncParent();
                return CreateNoCache(noToken, cacheToken);
              }
            }
          }
        }
      }
      // Rewinds to the recorded start so the CACHE alternative sees the same first token.
      cursor.c.Reset(wsp);

      // "CACHE" signed_numeric_literal
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._CACHE, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var cacheToken = cursor.c.Value;
            // Save marks the position after CACHE, so if the literal rule fails, Rollback returns
            // here.
            cursor.c.Save();
            var test = SignedNumericLiteral(cursor.c.CreateFragment());
            if(test.MλIsFail())
            {
              cursor.c.Rollback();
            }
            else
            {
              // Sync takes over the position the nested rule reached, Commit keeps it in place of
              // the save point, and SyncParent hands it to the caller; this order is repeated
              // wherever a nested rule succeeds.
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateCacheClause(cacheToken, test);
            }
          }
        }
      }
      cursor.c.Reset(wsp);

      // "NOCACHE"
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._NOCACHE, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var noCacheToken = cursor.c.Value;
            cursor.c.SyncParent();
            // NOCACHE arrives as one token, so a separate factory builds the node from a single
            // keyword.
            return CreateNoCacheNoSpaces(noCacheToken);
          }
        }
      }
      cursor.c.Reset(wsp);

      // Recovery is attempted only after the three keyword forms have failed, and its result is
      // returned as is, without a wrapping factory.
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test0 = TryRecoverCache(cursor.c.CreateFragment());
        if(test0.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test0;
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }

    /// <summary>
    /// Tries ORDER, then NO ORDER, then the single token NOORDER, and returns null otherwise;
    /// unlike IdentityCacheOption this rule has no recovery step.
    /// </summary>
    protected virtual SqlOrderIdentityOption IdentityOrderOption(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      // "ORDER"
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._ORDER, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var orderToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateIdentityOrderKeyword(orderToken);
          }
        }
      }
      cursor.c.Reset(wsp);

      // "NO"? "ORDER"
      Token noToken = null;
      Token noOrderToken = null;
      // savedNoToken keeps the value noToken had before the optional NO was tried, so a retry
      // without NO can put it back.
      var savedNoToken = noToken;
      // skipped becomes true once the form without NO is being tried; tryOrder says whether ORDER
      // should be matched at the current position.
      var skipped = false;
      var tryOrder = false;
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        // Save marks the position before the optional NO; Restore returns here when the form
        // without NO is retried.
        cursor.c.Save();
        // With no token left, NO counts as skipped; the ORDER attempt in the loop then also finds
        // no token, and the alternative ends.
        if(!cursor.c.MoveNext())
        {
          skipped = true;
          tryOrder = true;
        }
        else
        {
          skipped = false;
          savedNoToken = noToken;
          // If NO does not match, tryOrder stays false, so the loop goes straight to the retry
          // without NO.
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._NO, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            noToken = cursor.c.Value;
            tryOrder = true;
          }
        }
      }
      // Runs at most twice, first with NO consumed and then, after Restore, with NO omitted. For
      // NO ORDER the first pass returns. For NO CYCLE, ORDER fails on CYCLE, the cursor goes back
      // to NO, ORDER fails again on NO, and the loop ends.
      while(true)
      {
        if(tryOrder && cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._ORDER, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            noOrderToken = cursor.c.Value;
            cursor.c.SyncParent();
            // On the retry pass noToken is null here, because it was restored from savedNoToken.
            return CreateNoOrderClause(noToken, noOrderToken);
          }
        }

        if(!skipped)
        {
          cursor.c.Restore();
          skipped = true;
          noToken = savedNoToken;
          tryOrder = true;
          continue;
        }

        // Both passes failed, so Rollback and Reset undo what this alternative consumed before
        // NOORDER is tried.
        cursor.c.Rollback();
        cursor.c.Reset(wsp);
        break;
      }

      // "NOORDER"
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._NOORDER, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var noOrderKeyword = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateNoOrderNoSpaces(noOrderKeyword);
          }
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }


    /// <summary>
    /// Parses START, an optional WITH and a start value, falls back to TryRecoverStart, and returns
    /// null if that also fails. For START WITH 1 the value is read after WITH. For START 1 the WITH
    /// test fails on 1, the cursor goes back to just after START, and the value is read there with
    /// withToken left null.
    /// </summary>
    protected virtual SqlSequenceGeneratorStartWithOption SequenceGeneratorStartWithOption(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      // "START" "WITH"? start_value
      Token startToken = null;
      Token withToken = null;
      // This copy is used to reset withToken when the value is retried without WITH.
      var savedWithToken = withToken;
      var skipped = false;
      var tryValue = false;
      // enterValue gates the value loop; it stays false when START itself did not match, so no
      // value is tried.
      var enterValue = false;
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._START, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            startToken = cursor.c.Value;
            // Save marks the position right after START, which is where Restore returns when the
            // form without WITH is retried.
            cursor.c.Save();
            enterValue = true;
            // If no token follows START, WITH counts as skipped and the value rule gets a single
            // attempt on what remains.
            if(!cursor.c.MoveNext())
            {
              skipped = true;
              tryValue = true;
            }
            else
            {
              skipped = false;
              savedWithToken = withToken;
              // A token other than WITH leaves tryValue false, so the loop goes directly to the
              // retry without WITH.
              if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType)))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                withToken = cursor.c.Value;
                tryValue = true;
              }
            }
          }
        }
      }
      else
      {
        // When no cursor could be allocated, enterValue is still set, so the loop runs with
        // tryValue and skipped both false.
        enterValue = true;
      }
      if(enterValue)
      {
        // At most two passes: first the value after WITH, then the value directly after START.
        while(true)
        {
          if(tryValue)
          {
            // This second save point is nested inside the one taken after START, so a failed value
            // rolls back only to just before the value.
            cursor.c.Save();
            var test = SequenceGeneratorStartValue(cursor.c.CreateFragment());
            if(test.MλIsFail())
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              // withToken is null when START was followed directly by the value.
              return CreateSequenceGeneratorStartWithOption(startToken, withToken, test);
            }
          }

          if(!skipped)
          {
            cursor.c.Restore();
            skipped = true;
            withToken = savedWithToken;
            tryValue = true;
            continue;
          }

          // Neither form produced a value, so the state is rolled back before recovery is tried.
          cursor.c.Rollback();
          break;
        }
      }
      cursor.c.Reset(wsp);

      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        // Recovery runs only after the grammar form has failed, and its result is returned
        // unchanged.
        var test0 = TryRecoverStart(cursor.c.CreateFragment());
        if(test0.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test0;
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }

    /// <summary>
    /// Accepts only a signed numeric literal as a start value, wrapped by its factory; returns null
    /// if the literal rule fails.
    /// </summary>
    protected virtual SqlSequenceGeneratorStartValue SequenceGeneratorStartValue(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      // signed_numeric_literal
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test = SignedNumericLiteral(cursor.c.CreateFragment());
        if(test.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateSequenceGeneratorStartValue(test);
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }


    /// <summary>
    /// Matches exactly the two tokens BY DEFAULT, with no alternative or recovery, and returns null
    /// otherwise.
    /// </summary>
    protected virtual SqlByDefault ByDefault(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      // "BY" "DEFAULT"
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        if(cursor.c.MoveNext())
        {
          if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._BY, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            var byToken = cursor.c.Value;
            if(cursor.c.MoveNext())
            {
              if(cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._DEFAULT, this, default(RObjectType)))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                var defaultToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateByDefault(byToken, defaultToken);
              }
            }
          }
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }

    /// <summary>
    /// Tries eleven characteristic rules in a fixed order and returns the first that succeeds, so
    /// when two rules could accept the same tokens the earlier one wins. Only when all eleven fail
    /// does it call TryRecoverForEndingOptionals, passing enableRecovery through.
    /// </summary>
    protected virtual ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      // language_clause
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test = LanguageClause(cursor.c.CreateFragment());
        if(test.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test;
        }
      }
      cursor.c.Reset(wsp);

      // right_clause
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test0 = RightClause(cursor.c.CreateFragment());
        if(test0.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test0;
        }
      }
      cursor.c.Reset(wsp);

      // specific_name
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test1 = SpecificName(cursor.c.CreateFragment());
        if(test1.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test1;
        }
      }
      cursor.c.Reset(wsp);

      // parameter_style_clause
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test2 = ParameterStyleClause(cursor.c.CreateFragment());
        if(test2.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test2;
        }
      }
      cursor.c.Reset(wsp);

      // deterministic_characteristic
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test3 = DeterministicCharacteristic(cursor.c.CreateFragment());
        if(test3.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test3;
        }
      }
      cursor.c.Reset(wsp);

      // sql_data_access_indication
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test4 = SQLDataAccessIndication(cursor.c.CreateFragment());
        if(test4.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test4;
        }
      }
      cursor.c.Reset(wsp);

      // null_call_clause
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test5 = NullClauseRoutine(cursor.c.CreateFragment());
        if(test5.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test5;
        }
      }
      cursor.c.Reset(wsp);

      // returned_result_sets_characteristic
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test6 = ReturnedResultSetsCharacteristic(cursor.c.CreateFragment());
        if(test6.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test6;
        }
      }
      cursor.c.Reset(wsp);

      // savepoint_level_indication
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test7 = SavepointLevelIndication(cursor.c.CreateFragment());
        if(test7.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test7;
        }
      }
      cursor.c.Reset(wsp);

      // return_behavior_clause
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test8 = ReturnBehaviorClause(cursor.c.CreateFragment());
        if(test8.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test8;
        }
      }
      cursor.c.Reset(wsp);

      // restrict_option
      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        var test9 = RestrictOption(cursor.c.CreateFragment());
        if(test9.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test9;
        }
      }
      cursor.c.Reset(wsp);

      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        // Unlike the grammar alternatives, recovery receives the original fragment s rather than a
        // child fragment and runs without Save or Rollback; RoutineCharacteristicsRecovery and
        // SqlLanguageClause.Factory are passed to it as arguments.
        var test10 = TryRecoverForEndingOptionals(in s, RoutineCharacteristicsRecovery, SqlLanguageClause.Factory, enableRecovery);
        if(!test10.MλIsFail())
        {
          cursor.c.SyncParent();
          return test10;
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }

    /// <summary>
    /// This overload delegates to the two-argument rule with enableRecovery set to false, inside a
    /// save point, and returns its result or null.
    /// </summary>
    protected virtual ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      var wsp = 0;

      if(s.MλAlloc(ref cursor))
      {
        wsp = cursor.c.RootIndex;
        cursor.c.Save();
        // The nested call's outcome decides between Commit, which keeps the consumed tokens, and
        // Rollback to the saved position.
        var test = RoutineCharacteristics(cursor.c.CreateFragment(), false);
        if(test.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return test;
        }
      }
      cursor.c.Reset(wsp);

      return null;
    }
  }
}
#pragma warning restore CS8601 // Possible null reference assignment.
#pragma warning restore CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
