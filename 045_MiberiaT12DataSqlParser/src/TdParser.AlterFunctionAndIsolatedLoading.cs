/*
 * Matches token sequences for two groups of rules in TdParser: the actions of an ALTER FUNCTION
 * statement (DROP, or ADD or REPLACE, then one of DELETE, INSERT, SELECT or UPDATE), and the BEGIN
 * and CHECKPOINT isolated-loading statements, which LoadIsolationStatement tries in order
 * alongside EndIsolatedLoading. Each rule opens a cursor over its fragment with MλAlloc, records
 * the root index and walks tokens with MoveNext, reporting each keyword test through MλMatched or
 * MλFailed. Sub-rules run on a nested fragment between a Save and either Rollback on failure or
 * Sync and Commit on success. A rule returns its result after SyncParent, or rewinds to its root
 * index and returns null.
 */
namespace Miberia.T12Data.Sql.Parser
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Parser;
  using Zenletia.Matchine.Runtime;
  using Zenletia.Matchine.Runtime.Collections;
  using Zenletia.Matchine.Runtime.Matcher;
  using Zenletia.Parsers.Coco;
  using Miberia.AnsiSql.AST;
  using Miberia.AnsiSql.Parser;
  using Miberia.T12Data.Sql.Ast;
  using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
  using FailTest = Zenletia.Matchine.Runtime.FailTest;

  public partial class TdParser : SqlParser
  {
    #region Extended Rules

    /// <summary>
    /// Matches DROP followed by an AlterFunctionValues keyword, and builds the drop action from the
    /// caller's function token plus both. Any miss, including running out of tokens, ends at the
    /// reset below and returns null.
    /// </summary>
    protected TdAlterFunctionAction AlterFunctionDrop(Token function, in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var index = 0;
      Token drop = null;
      TdFunctionValuesKeyword functionValues = null;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        // Match Sequence
        if (sʹ.MoveNext())
        {
          if (sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType)))
          {
            this.MλMatched(sʹ.Value);
            drop = sʹ.Value;
            // Save marks the position after DROP, so a failed keyword sub-rule can be rolled back
            // to it.
            sʹ.Save();
            var nested = sʹ.CreateFragment();
            var functionValuesʹ = AlterFunctionValues(nested);
            // A failed keyword sub-rule rolls back to that Save and falls through to the reset
            // below.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(functionValuesʹ))
            {
              sʹ.Rollback();
            }
            else
            {
              sʹ.Sync();
              sʹ.Commit();
              functionValues = functionValuesʹ;
              sʹ.SyncParent();
              return CreateAlterFunctionDrop(function, drop, functionValues);
            }
          }
          else
          {
            this.MλFailed(sʹ.Value);
          }
        }
      }
      // Every failure path ends here, rewinding to the index recorded at entry.
      sʹ.Reset(index);
      return null;
    }

    /// <summary>
    /// Accepts ADD or REPLACE, then an AlterFunctionValues keyword, then a Name. ADD is tried
    /// first. If ADD or its tail fails, the cursor is restored to the keyword token, REPLACE is
    /// tested on that same token, and the loop reruns the tail. Whichever keyword matched reaches
    /// CreateAlterFunctionAddAndReplace as add.
    /// </summary>
    protected TdAlterFunctionAction AlterFunctionAddAndReplace(Token function, in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var failHelper = 0u;
      var index = 0;
      Token add = null;
      TdFunctionValuesKeyword functionValues1 = null;
      SqlName asSpecificName1 = null;
      var matched = false;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        if (!sʹ.MoveNext())
        {
          sʹ.Reset(index);
          return null;
        }
        // The saved position is the keyword token itself, so the Restore after a failed tail puts
        // sʹ.Value back on it for the REPLACE test.
        sʹ.Save();
        // Clears bit 1 (4294967294 is ~1u), which records whether the REPLACE alternative has been
        // tried; failHelper starts at 0, so it stays 0.
        failHelper &= 4294967294u;
        matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._ADD, this, default(RObjectType));
        if (matched)
        {
          this.MλMatched(sʹ.Value);
        }
        else
        {
          this.MλFailed(sʹ.Value);
        }
      }
      else
      {
        sʹ.Restore();
      }
      // Runs at most two passes: the first with ADD's result, the second only if REPLACE matches.
      // Bit 1 stops a third.
      while (true)
      {
        if (matched)
        {
          add = sʹ.Value;
          sʹ.Save();
          var nested1 = sʹ.CreateFragment();
          var functionValues1ʹ = AlterFunctionValues(nested1);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(functionValues1ʹ))
          {
            sʹ.Rollback();
          }
          else
          {
            sʹ.Sync();
            sʹ.Commit();
            functionValues1 = functionValues1ʹ;
            sʹ.Save();
            var nested2 = sʹ.CreateFragment();
            // Name takes its fragment by ref; a non-failing result becomes the trailing
            // asSpecificName1.
            var asSpecificName1ʹ = Name(ref nested2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(asSpecificName1ʹ))
            {
              sʹ.Rollback();
            }
            else
            {
              sʹ.Sync();
              sʹ.Commit();
              asSpecificName1 = asSpecificName1ʹ;
              sʹ.SyncParent();
              return CreateAlterFunctionAddAndReplace(function, add, functionValues1, asSpecificName1);
            }
          }
          sʹ.Restore();
        }
        if ((failHelper & 1u) == 0u)
        {
          failHelper |= 1u;
          // Tested against the same token ADD was tested on, because the cursor was restored or
          // never advanced past it.
          matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._REPLACE, this, default(RObjectType));
          if (matched)
          {
            this.MλMatched(sʹ.Value);
            // continue reruns the tail with matched true, so add now holds the REPLACE token.
            continue;
          }
          this.MλFailed(sʹ.Value);
        }
        break;
      }
      // Reached when both keywords failed, or when the tail failed after REPLACE. Rollback undoes
      // the keyword-level Save before the reset.
      sʹ.Rollback();
      sʹ.Reset(index);
      return null;
    }

    /// <summary>
    /// Accepts exactly one of DELETE, INSERT, SELECT or UPDATE, tested in that order on the same
    /// token without advancing between tests; the first match is wrapped by
    /// CreateTdFunctionValuesKeyword. Example: for UPDATE, the DELETE, INSERT and SELECT tests each
    /// report MλFailed before UPDATE reports MλMatched.
    /// </summary>
    protected TdFunctionValuesKeyword AlterFunctionValues(in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var failHelper = 0u;
      var index = 0;
      Token functionType = null;
      var matched = false;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        if (!sʹ.MoveNext())
        {
          sʹ.Reset(index);
          return null;
        }
        // Match alternate tokens
        sʹ.Save();
        // Bits 4, 2 and 1 mark the UPDATE, SELECT and INSERT alternatives as tried; these masks
        // clear them, which has no effect on the initial 0.
        failHelper &= 4294967291u;
        failHelper &= 4294967293u;
        failHelper &= 4294967294u;
        matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._DELETE, this, default(RObjectType));
        if (matched)
        {
          this.MλMatched(sʹ.Value);
        }
        else
        {
          this.MλFailed(sʹ.Value);
        }
      }
      else
      {
        sʹ.Restore();
      }
      // Each later alternative runs only while nothing earlier has matched, and sets its bit as it
      // runs.
      if (!matched && (failHelper & 1u) == 0u)
      {
        failHelper |= 1u;
        matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._INSERT, this, default(RObjectType));
        if (matched)
        {
          this.MλMatched(sʹ.Value);
        }
        else
        {
          this.MλFailed(sʹ.Value);
        }
      }
      if (!matched && (failHelper & 2u) == 0u)
      {
        failHelper |= 2u;
        matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._SELECT, this, default(RObjectType));
        if (matched)
        {
          this.MλMatched(sʹ.Value);
        }
        else
        {
          this.MλFailed(sʹ.Value);
        }
      }
      if (!matched && (failHelper & 4u) == 0u)
      {
        failHelper |= 4u;
        matched = sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._UPDATE, this, default(RObjectType));
        if (matched)
        {
          this.MλMatched(sʹ.Value);
        }
        else
        {
          this.MλFailed(sʹ.Value);
        }
      }
      if (matched)
      {
        functionType = sʹ.Value;
        sʹ.SyncParent();
        return CreateTdFunctionValuesKeyword(functionType);
      }
      // No keyword matched: undo the Save and rewind.
      sʹ.Rollback();
      sʹ.Reset(index);
      return null;
    }

    /// <summary>
    /// Tries BeginIsolatedLoading, CheckpointIsolatedLoading and EndIsolatedLoading in that order,
    /// each on a cursor freshly allocated over the same fragment s. It returns the first result
    /// that is not a failure, or null when all three fail.
    /// </summary>
    protected virtual ISqlTopLevelStatement LoadIsolationStatement(in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var index = 0;
      ISqlTopLevelStatement statementʹ = null;
      ISqlTopLevelStatement statement = null;
      Fragment<Token> nested;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        sʹ.Save();
        nested = sʹ.CreateFragment();
        statementʹ = BeginIsolatedLoading(nested);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementʹ))
        {
          sʹ.Rollback();
        }
        else
        {
          sʹ.Sync();
          sʹ.Commit();
          statement = statementʹ;
          sʹ.SyncParent();
          return statement;
        }
      }
      // Rewinds to the root index so the next alternative starts from the same token.
      sʹ.Reset(index);
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        sʹ.Save();
        nested = sʹ.CreateFragment();
        statementʹ = CheckpointIsolatedLoading(nested);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementʹ))
        {
          sʹ.Rollback();
        }
        else
        {
          sʹ.Sync();
          sʹ.Commit();
          statement = statementʹ;
          sʹ.SyncParent();
          return statement;
        }
      }
      sʹ.Reset(index);
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        sʹ.Save();
        nested = sʹ.CreateFragment();
        statementʹ = EndIsolatedLoading(nested);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statementʹ))
        {
          sʹ.Rollback();
        }
        else
        {
          sʹ.Sync();
          sʹ.Commit();
          statement = statementʹ;
          sʹ.SyncParent();
          return statement;
        }
      }
      sʹ.Reset(index);
      return null;
    }

    /// <summary>
    /// Matches BEGIN, optional CONCURRENT, ISOLATED LOADING ON, a COMMA-separated name sequence,
    /// USING QUERY_BAND, a literal and an optional session clause. First the rest is tried after
    /// CONCURRENT. If that path fails, the cursor is restored to the token after BEGIN and the rest
    /// is tried again without it. Bit 2 of failHelper records that this second attempt has been
    /// used.
    /// </summary>
    protected virtual ISqlTopLevelStatement BeginIsolatedLoading(in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var failHelper = 0u;
      var index = 0;
      Token begin = null;
      Token concurrent = null;
      Token isolated = null;
      Token loading = null;
      Token on = null;
      IList<SqlName> exceptSchemas = null;
      IList<Token> exceptSchemasSeparatorTokens = null;
      Token @using = null;
      Token queryBand = null;
      SqlLiteralExpr queryBandLiteral = null;
      TdIsolatedLoadingInSession mayBeUsingInSession_Session = null;
      // savedInSession and savedConcurrent hold the values to put back when an optional part is
      // undone.
      var savedInSession = mayBeUsingInSession_Session;
      var savedConcurrent = concurrent;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        if (!sʹ.MoveNext())
        {
          sʹ.Reset(index);
          return null;
        }
        if (!(sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._BEGIN, this, default(RObjectType))))
        {
          this.MλFailed(sʹ.Value);
          sʹ.Reset(index);
          return null;
        }
        this.MλMatched(sʹ.Value);
        begin = sʹ.Value;
        // Optional CONCURRENT
        sʹ.Save();
        // tryRest becomes false when the token after BEGIN is not CONCURRENT. The first loop pass
        // then goes straight to the retry, which reads that token as ISOLATED.
        var tryRest = true;
        if (!sʹ.MoveNext())
        {
          // With no token after BEGIN the retry bit is set up front, so the loop fails on its
          // first pass instead of trying twice.
          failHelper |= 2u;
        }
        else
        {
          // A token exists, so bit 2 is cleared to allow the later retry without CONCURRENT.
          failHelper &= 4294967293u;
          savedConcurrent = concurrent;
          if (sʹ.Value != null && sʹ.Value.MλMatch(Tokens._CONCURRENT, this, default(RObjectType)))
          {
            this.MλMatched(sʹ.Value);
            concurrent = sʹ.Value;
          }
          else
          {
            this.MλFailed(sʹ.Value);
            tryRest = false;
          }
        }
        var found = false;
        while (true)
        {
          if (tryRest)
          {
            // do/while(false) lets each failed step break out to the retry logic below. found is
            // set only when every required step has succeeded.
            do
            {
              if (!sʹ.MoveNext())
              {
                break;
              }
              if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._ISOLATED, this, default(RObjectType))))
              {
                this.MλFailed(sʹ.Value);
                break;
              }
              this.MλMatched(sʹ.Value);
              isolated = sʹ.Value;
              if (!sʹ.MoveNext())
              {
                break;
              }
              if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._LOADING, this, default(RObjectType))))
              {
                this.MλFailed(sʹ.Value);
                break;
              }
              this.MλMatched(sʹ.Value);
              loading = sʹ.Value;
              if (!sʹ.MoveNext())
              {
                break;
              }
              if (!(sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType))))
              {
                this.MλFailed(sʹ.Value);
                break;
              }
              this.MλMatched(sʹ.Value);
              on = sʹ.Value;
              sʹ.Save();
              var nested = sʹ.CreateFragment();
              // Parses a sequence of Name results separated by COMMA, with bounds 1 and
              // int.MaxValue passed to Seq. The names go to exceptSchemas and the commas to
              // exceptSchemasSeparatorTokens; a failed sequence ends this attempt.
              if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlName, TdParser>(this, ref nested, new BaseParser.SequenceElementParser<SqlName, TdParser>((p, s2) => p.Name(ref s2)), AnsiTokens._COMMA, ref exceptSchemas, ref exceptSchemasSeparatorTokens, false, 1, int.MaxValue)))
              {
                sʹ.Rollback();
                break;
              }
              sʹ.Sync();
              sʹ.Commit();
              if (!sʹ.MoveNext())
              {
                break;
              }
              if (!(sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._USING, this, default(RObjectType))))
              {
                this.MλFailed(sʹ.Value);
                break;
              }
              this.MλMatched(sʹ.Value);
              @using = sʹ.Value;
              if (!sʹ.MoveNext())
              {
                break;
              }
              if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._QUERY_BAND, this, default(RObjectType))))
              {
                this.MλFailed(sʹ.Value);
                break;
              }
              this.MλMatched(sʹ.Value);
              queryBand = sʹ.Value;
              sʹ.Save();
              nested = sʹ.CreateFragment();
              var queryBandʹ = LiteralExpression(ref nested);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryBandʹ))
              {
                sʹ.Rollback();
                break;
              }
              sʹ.Sync();
              sʹ.Commit();
              // A LiteralExpression result that is not a SqlLiteralExpr counts as a miss, just
              // like a failed sub-rule.
              if (!(queryBandʹ is SqlLiteralExpr literal))
              {
                break;
              }
              queryBandLiteral = literal;
              // Optional session clause
              sʹ.Save();
              savedInSession = mayBeUsingInSession_Session;
              sʹ.Save();
              nested = sʹ.CreateFragment();
              var usingInSession_Session = InSingleOrMultipleSession(nested);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingInSession_Session))
              {
                sʹ.Rollback();
                sʹ.Restore();
                mayBeUsingInSession_Session = savedInSession;
              }
              else
              {
                sʹ.Sync();
                sʹ.Commit();
                mayBeUsingInSession_Session = usingInSession_Session;
              }
              found = true;
            } while (false);
            if (found)
            {
              break;
            }
          }
          // Second attempt: restore to just after BEGIN, drop any CONCURRENT token and rerun the
          // required steps. Example: for BEGIN ISOLATED LOADING ON ..., the first pass is skipped
          // because ISOLATED is not CONCURRENT, and this retry parses ISOLATED as the next
          // keyword.
          if ((failHelper & 2u) == 0u)
          {
            sʹ.Restore();
            failHelper |= 2u;
            concurrent = savedConcurrent;
            tryRest = true;
            continue;
          }
          // Both attempts failed.
          sʹ.Rollback();
          sʹ.Reset(index);
          return null;
        }
      }
      else
      {
        sʹ.Restore();
        mayBeUsingInSession_Session = savedInSession;
        return null;
      }
      // Optional parts that were not matched reach the builder as null: concurrent, and the
      // session clause when it is absent.
      sʹ.SyncParent();
      return CreateBeginIsolatedLoading(begin, concurrent, isolated, loading, on, exceptSchemas, exceptSchemasSeparatorTokens, @using, queryBand, queryBandLiteral, mayBeUsingInSession_Session);
    }

    /// <summary>
    /// Same structure as BeginIsolatedLoading for CHECKPOINT, optional CONCURRENT, ISOLATED LOADING
    /// FOR QUERY_BAND and a literal, with no name sequence or session clause and with bit 1 as the
    /// retry marker. It returns from inside the attempt as soon as the literal is confirmed to be a
    /// SqlLiteralExpr.
    /// </summary>
    protected virtual ISqlTopLevelStatement CheckpointIsolatedLoading(in Fragment<Token> s)
    {
      var sʹ = default(CursorForFragment<Token>);
      var failHelper = 0u;
      var index = 0;
      Token checkpoint = null;
      Token concurrent1 = null;
      Token isolated1 = null;
      Token loading1 = null;
      Token for1 = null;
      Token queryBand1 = null;
      SqlLiteralExpr queryBandLiteral = null;
      var savedConcurrent = concurrent1;
      var tryRest = true;
      if (s.MλAlloc(ref sʹ))
      {
        index = sʹ.RootIndex;
        if (!sʹ.MoveNext())
        {
          sʹ.Reset(index);
          return null;
        }
        if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._CHECKPOINT, this, default(RObjectType))))
        {
          this.MλFailed(sʹ.Value);
          sʹ.Reset(index);
          return null;
        }
        this.MλMatched(sʹ.Value);
        checkpoint = sʹ.Value;
        // Optional CONCURRENT
        sʹ.Save();
        if (!sʹ.MoveNext())
        {
          failHelper |= 1u;
        }
        else
        {
          // A token exists, so bit 1 is cleared to allow the later retry without CONCURRENT.
          failHelper &= 4294967294u;
          savedConcurrent = concurrent1;
          if (sʹ.Value != null && sʹ.Value.MλMatch(Tokens._CONCURRENT, this, default(RObjectType)))
          {
            this.MλMatched(sʹ.Value);
            concurrent1 = sʹ.Value;
          }
          else
          {
            this.MλFailed(sʹ.Value);
            // Not CONCURRENT: skip the first pass, so the retry reads this token as ISOLATED.
            tryRest = false;
          }
        }
      }
      else
      {
        tryRest = false;
      }
      while (true)
      {
        if (tryRest)
        {
          do
          {
            if (!sʹ.MoveNext())
            {
              break;
            }
            if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._ISOLATED, this, default(RObjectType))))
            {
              this.MλFailed(sʹ.Value);
              break;
            }
            this.MλMatched(sʹ.Value);
            isolated1 = sʹ.Value;
            if (!sʹ.MoveNext())
            {
              break;
            }
            if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._LOADING, this, default(RObjectType))))
            {
              this.MλFailed(sʹ.Value);
              break;
            }
            this.MλMatched(sʹ.Value);
            loading1 = sʹ.Value;
            if (!sʹ.MoveNext())
            {
              break;
            }
            if (!(sʹ.Value != null && sʹ.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType))))
            {
              this.MλFailed(sʹ.Value);
              break;
            }
            this.MλMatched(sʹ.Value);
            for1 = sʹ.Value;
            if (!sʹ.MoveNext())
            {
              break;
            }
            if (!(sʹ.Value != null && sʹ.Value.MλMatch(Tokens._QUERY_BAND, this, default(RObjectType))))
            {
              this.MλFailed(sʹ.Value);
              break;
            }
            this.MλMatched(sʹ.Value);
            queryBand1 = sʹ.Value;
            sʹ.Save();
            var nested = sʹ.CreateFragment();
            var queryBandʹ = LiteralExpression(ref nested);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryBandʹ))
            {
              sʹ.Rollback();
              break;
            }
            sʹ.Sync();
            sʹ.Commit();
            // A result that is not a SqlLiteralExpr falls out of the do block into the retry, as a
            // failed step would.
            if (queryBandʹ is SqlLiteralExpr literal)
            {
              queryBandLiteral = literal;
              sʹ.SyncParent();
              return CreateCheckpointIsolatedLoading(checkpoint, concurrent1, isolated1, loading1, for1, queryBand1, queryBandLiteral);
            }
          } while (false);
        }
        // Retry once from the token after CHECKPOINT, with concurrent1 set back to its saved
        // value.
        if ((failHelper & 1u) == 0u)
        {
          sʹ.Restore();
          failHelper |= 1u;
          concurrent1 = savedConcurrent;
          tryRest = true;
          continue;
        }
        // Both attempts failed: undo the Save and rewind to the root index.
        sʹ.Rollback();
        sʹ.Reset(index);
        return null;
      }
    }

    #endregion
  }
}
