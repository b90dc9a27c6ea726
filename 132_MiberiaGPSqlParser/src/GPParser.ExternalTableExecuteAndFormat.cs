/*
 * Parses the execute-location options, the FORMAT and ENCODING clauses and the segment reject
 * limit clause of external table definitions by backtracking over tokens. Each rule calls MλAlloc
 * on its fragment, reads tokens with MoveNext, tests each against an expected token kind with
 * MλMatch, and reports the outcome through MλMatched or MλFailed. A nested rule is tried after a
 * Save and then followed by Rollback on a fail result, or by Sync and Commit on success. On
 * success a rule calls SyncParent and builds its node through a Create method. A rule that cannot
 * match calls Reset back to its recorded start and returns null.
 */
using Miberia.Pg.Sql.Parser;
using Miberia.GP.Sql.Ast;
using Miberia.AnsiSql.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.GP.Sql.Parser
{
  public partial class GPParser : PgParser
  {
    /// <summary>
    /// Tries five alternatives in a fixed order and returns the first that does not fail: ALL,
    /// MASTER, a bare integer, HOST with an optional literal, and SEGMENT with an integer. The
    /// first tokens of these alternatives are distinct, so at most one of them can match. For
    /// example, for "SEGMENT 3" the first four alternatives fail on the SEGMENT token, and the
    /// fifth returns a segment node built from SEGMENT and 3.
    /// </summary>
    protected virtual GPExternalTableExecuteLocationOption ExecuteLocationOnClauseOption(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExecuteLocationAll all = ExecuteLocationOnAll(in fragment);
        // A failed alternative is rolled back, so the next alternative reads from the same
        // position instead of from where this one stopped.
        if (FailOps.MλIsFail(all))
          c.c.Rollback();
        else
        {
          // Sync and Commit keep the tokens the alternative consumed, and SyncParent runs before
          // the result is returned to the caller.
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return all;
        }
      }
      // Each later alternative starts from this Reset, so a partial match left by the previous
      // attempt is not carried forward.
      c.c.Reset(start);

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExecuteLocationMaster master = ExecuteLocationOnMaster(in fragment);
        if (FailOps.MλIsFail(master))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return master;
        }
      }
      c.c.Reset(start);

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExecuteLocationNumberSegments numberSegments = ExecuteLocationOnNumberSegments(in fragment);
        if (FailOps.MλIsFail(numberSegments))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return numberSegments;
        }
      }
      c.c.Reset(start);

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExecuteLocationHost host = ExecuteLocationOnHost(in fragment);
        if (FailOps.MλIsFail(host))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return host;
        }
      }
      c.c.Reset(start);

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExecuteLocationSegment segment = ExecuteLocationOnSegment(in fragment);
        if (FailOps.MλIsFail(segment))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return segment;
        }
      }
      c.c.Reset(start);
      // None of the five alternatives matched, so null is returned after the last Reset.
      return null;
    }

    /// <summary>
    /// Matches exactly one token of kind _ALL and wraps it in a location node.
    /// </summary>
    protected virtual GPExecuteLocationAll ExecuteLocationOnAll(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          // Both a null token and a token of the wrong kind are reported through MλFailed, and the
          // rule falls through to the Reset at the end.
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._ALL, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token all = c.c.Value;
            c.c.SyncParent();
            return CreateExecuteLocationOnAll(all);
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    protected virtual GPExecuteLocationMaster ExecuteLocationOnMaster(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._MASTER, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token master = c.c.Value;
            c.c.SyncParent();
            return CreateExecuteLocationOnMaster(master);
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Matches one integer constant token. For the input "4", the returned node holds the token 4.
    /// </summary>
    protected virtual GPExecuteLocationNumberSegments ExecuteLocationOnNumberSegments(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._INTCON, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token number = c.c.Value;
            c.c.SyncParent();
            return CreateLocationOnNumberSegments(number);
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Expects HOST and then an optional literal. If the first token is missing or is not HOST, the
    /// rule resets and returns null before any Save is made.
    /// </summary>
    protected virtual GPExecuteLocationHost ExecuteLocationOnHost(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token host = null;
      SqlExpr hostName = null;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(start);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._HOST, this, default))
        {
          MλFailed(c.c.Value);
          c.c.Reset(start);
          return null;
        }
        MλMatched(c.c.Value);
        host = c.c.Value;
        // Two Saves are pushed. When the literal fails, Rollback undoes one of them and Restore at
        // the end uses the other. On success, Commit undoes one and the method returns at once.
        c.c.Save();
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        SqlExpr literal = LiteralExpression(ref fragment);
        if (FailOps.MλIsFail(literal))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          hostName = literal;
          c.c.SyncParent();
          return CreateLocationOnHost(host, hostName);
        }
      }
      // This is the fallback when no literal follows: Restore goes back to just after HOST, and
      // the node is built with hostName still null, so "HOST" alone is accepted.
      c.c.Restore();
      c.c.SyncParent();
      return CreateLocationOnHost(host, hostName);
    }

    /// <summary>
    /// SEGMENT must be followed by an integer constant. If the integer is missing or has a
    /// different kind, the whole rule resets and returns null, even though SEGMENT itself matched.
    /// </summary>
    protected virtual GPExecuteLocationSegment ExecuteLocationOnSegment(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SEGMENT, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token segment = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._INTCON, this, default))
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);
                Token number = c.c.Value;
                c.c.SyncParent();
                return CreateLocationOnSegment(segment, number);
              }
            }
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Matches FORMAT and a required literal, then an optional option list. For example, "FORMAT
    /// 'csv'" returns a node with options null.
    /// </summary>
    protected virtual GPExternalTableFormat ExternalTableFormat(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token format = null;
      SqlExpr formatName = null;
      GPExternalTableFormatOptionList options = null;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(start);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._FORMAT, this, default))
        {
          MλFailed(c.c.Value);
          c.c.Reset(start);
          return null;
        }
        MλMatched(c.c.Value);
        format = c.c.Value;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        SqlExpr literal = LiteralExpression(ref fragment);
        // A missing or failed literal after FORMAT discards the whole clause. Unlike HOST, FORMAT
        // alone is not accepted.
        if (FailOps.MλIsFail(literal))
        {
          c.c.Rollback();
          c.c.Reset(start);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        formatName = literal;
        // As with HOST, two Saves are pushed. Commit consumes one when the option list matches.
        // When it fails, Rollback consumes one and Restore below uses the other.
        c.c.Save();
        c.c.Save();
        fragment = c.c.CreateFragment();
        GPExternalTableFormatOptionList optionList = ExternalTableFormatOptionList(in fragment);
        if (FailOps.MλIsFail(optionList))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          options = optionList;
          c.c.SyncParent();
          return CreateExternalTableFormat(format, formatName, options);
        }
      }
      // Here the option list failed, so the position goes back to just after the literal, and the
      // node keeps format and formatName with options left null.
      c.c.Restore();
      c.c.SyncParent();
      return CreateExternalTableFormat(format, formatName, options);
    }

    /// <summary>
    /// Both ENCODING and the following literal are required. If either one fails, the rule resets
    /// to its start and returns null.
    /// </summary>
    protected virtual GPExternalTableEncoding ExternalTableEncoding(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(PgTokens._ENCODING, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token encoding = c.c.Value;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlExpr literal = LiteralExpression(ref fragment);
            if (FailOps.MλIsFail(literal))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return CreateExternalTableEncoding(encoding, literal);
            }
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Recognises an optional LOG ERRORS clause, an optional PERSISTENTLY, the required SEGMENT
    /// REJECT LIMIT followed by an integer, and an optional ROWS or PERCENT unit. The optional
    /// prefixes are settled by backtracking. Each prefix is first tried as present, and if the
    /// required part then fails, the whole match is retried without that prefix.
    /// </summary>
    protected virtual GPExternalTableSegmentReject ExternalTableSegmentReject(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      GPLogErrorsClause logErrors = null;
      Token persistently = null;
      Token segment = null;
      Token reject = null;
      Token limit = null;
      Token count = null;
      Token unit = null;

      if (!s.MλAlloc(ref c))
      {
        c.c.Restore();
        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._PERCENT, this, default))
        {
          MλMatched(c.c.Value);
          unit = c.c.Value;
        }
        else
        {
          MλFailed(c.c.Value);
          c.c.Restore();
        }
        c.c.SyncParent();
        return CreateExternalTableSegmentReject(logErrors, persistently, segment, reject, limit, count, unit);
      }

      int start = c.c.RootIndex;
      c.c.Save();
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      GPLogErrorsClause clause = LogErrorsClause(in fragment);
      // This flag decides whether the outer loop may run a second pass without the log errors
      // clause. If the clause already failed, only one pass is needed.
      bool withoutLogErrors = FailOps.MλIsFail(clause);
      if (withoutLogErrors)
      {
        c.c.Rollback();
        c.c.Restore();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        logErrors = clause;
      }

      // The outer loop runs at most twice, once with the LOG ERRORS clause as matched and once
      // without it. The inner loop does the same for PERSISTENTLY, so at most four combinations
      // are tried.
      while (true)
      {
        c.c.Save();
        bool withoutPersistently = false;
        if (!c.c.MoveNext())
          withoutPersistently = true;
        else if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PERSISTENTLY, this, default))
        {
          MλFailed(c.c.Value);
          c.c.Restore();
          withoutPersistently = true;
        }
        else
        {
          MλMatched(c.c.Value);
          persistently = c.c.Value;
        }

        while (true)
        {
          bool matched = false;
          // The do-while(false) serves as a block that can be left with break. Any missing or
          // mismatched token exits with matched still false. Fields set before the break are
          // returned only through a later full match, because they are reassigned on every
          // attempt.
          do
          {
            if (!c.c.MoveNext())
              break;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SEGMENT, this, default))
            {
              MλFailed(c.c.Value);
              break;
            }
            MλMatched(c.c.Value);
            segment = c.c.Value;
            if (!c.c.MoveNext())
              break;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._REJECT, this, default))
            {
              MλFailed(c.c.Value);
              break;
            }
            MλMatched(c.c.Value);
            reject = c.c.Value;
            if (!c.c.MoveNext())
              break;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._LIMIT, this, default))
            {
              MλFailed(c.c.Value);
              break;
            }
            MλMatched(c.c.Value);
            limit = c.c.Value;
            if (!c.c.MoveNext())
              break;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._INTCON, this, default))
            {
              MλFailed(c.c.Value);
              break;
            }
            MλMatched(c.c.Value);
            count = c.c.Value;
            matched = true;
          } while (false);

          if (matched)
          {
            // The unit is optional. ROWS is tested first and then PERCENT against the same token.
            // If neither matches, Restore leaves that token unconsumed for the caller. For
            // example, "SEGMENT REJECT LIMIT 5 PERCENT" returns count 5 and the PERCENT token as
            // the unit.
            c.c.Save();
            if (!c.c.MoveNext())
              c.c.Restore();
            else if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._ROWS, this, default))
            {
              MλMatched(c.c.Value);
              unit = c.c.Value;
            }
            else
            {
              MλFailed(c.c.Value);
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._PERCENT, this, default))
              {
                MλMatched(c.c.Value);
                unit = c.c.Value;
              }
              else
              {
                MλFailed(c.c.Value);
                c.c.Restore();
              }
            }
            c.c.SyncParent();
            return CreateExternalTableSegmentReject(logErrors, persistently, segment, reject, limit, count, unit);
          }

          // If PERSISTENTLY was already absent, there is nothing left to drop, so the inner loop
          // ends.
          if (withoutPersistently)
            break;
          // Otherwise the position goes back to before PERSISTENTLY and the required sequence is
          // tried again with persistently cleared. This handles input where PERSISTENTLY matched
          // but SEGMENT REJECT LIMIT did not follow.
          c.c.Restore();
          withoutPersistently = true;
          persistently = null;
        }

        // This pass failed. If log errors were already absent, the search ends. Otherwise the
        // position is restored and the search repeats with logErrors cleared.
        c.c.Rollback();
        if (withoutLogErrors)
          break;
        c.c.Restore();
        withoutLogErrors = true;
        logErrors = null;
      }

      // No combination of the optional prefixes produced the required SEGMENT REJECT LIMIT
      // sequence, so the rule resets and returns null.
      c.c.Rollback();
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Matches LOG followed by ERRORS. Both tokens are required, and a partial match resets to the
    /// start and returns null.
    /// </summary>
    protected virtual GPLogErrorsClause LogErrorsClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._LOG, this, default))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token log = c.c.Value;
            if (c.c.MoveNext())
            {
              // ERRORS is looked up in the GP token set, while LOG comes from the ANSI token set.
              if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ERRORS, this, default))
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);
                Token errors = c.c.Value;
                c.c.SyncParent();
                return CreateLogErrorsClause(log, errors);
              }
            }
          }
        }
      }
      c.c.Reset(start);
      return null;
    }
  }
}
