/*
 * Parses a data-type argument and T-SQL table hint and TABLESAMPLE clauses from token fragments by
 * recursive descent with backtracking. Each method allocates a cursor over its fragment and
 * records its start index. It then either matches tokens one by one, with MoveNext plus MλMatch
 * against a token kind, or hands a child fragment to a sub-rule, following success with Sync and
 * Commit and failure with Rollback. A rule that fails overall resets to its start and returns
 * null, while success calls SyncParent before building the node through a Create factory.
 * WithTableHintClause tries TableHints and WithStandaloneTableHintClause in turn, and
 * TSqlTableSampleClause uses a flag word to replay optional parts.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using FailMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailMatch = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
namespace Miberia.Transact.Parser
{
  public partial class TSqlParser : SqlParser
  {
    /// <summary>
    /// Wraps a successfully parsed Type in a data-type argument node, or returns null after
    /// rewinding to the start when Type fails.
    /// </summary>
    protected virtual TSqlDataTypeArgument DataTypeArgument(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor;
      int start = 0;
      SqlDataType typeMatch = null;
      SqlDataType dataType = null;
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        // The mark saved here lets Rollback undo whatever Type consumed if it fails.
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        typeMatch = Type(in fragment);
        if (FailMatch.MλIsFail<SqlDataType>(typeMatch))
        {
          cursor.c.Rollback();
        }
        else
        {
          // Sync brings the position reached in the child fragment back to this cursor before
          // Commit drops the mark, so the tokens consumed by Type are not read again.
          cursor.c.Sync();
          cursor.c.Commit();
          dataType = typeMatch;
          goto l0;
        }
      }
      // Reached when allocation or Type fails; resetting to start leaves the fragment's position
      // where the caller had it before null is returned.
      cursor.c.Reset(start);
      goto l1;
    l0:;
      cursor.c.SyncParent();
      return CreateDataTypeArgument(dataType);
    l1:;
      return null;
    }

    /// <summary>
    /// Tries WITH ( hints ) first; if any token or the hint list fails, it rewinds and tries the
    /// parenthesised standalone form, returning that node unchanged.
    /// </summary>
    protected virtual TSqlWithTableHintClause WithTableHintClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor;
      int start = 0;
      Token withToken = null;
      Token openParen = null;
      ITSqlTableHints hintsMatch = null;
      ITSqlTableHints hints = null;
      Token closeParen = null;
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          bool matchedWith;
          // A missing token value counts as a non-match rather than an error.
          if (cursor.c.Value == null)
          {
            matchedWith = false;
          }
          else
          {
            matchedWith = cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType));
          }
          if (!matchedWith)
          {
            // Each token test reports its outcome through MλFailed or MλMatched before branching.
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            withToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              bool matchedOpen;
              if (cursor.c.Value == null)
              {
                matchedOpen = false;
              }
              else
              {
                matchedOpen = cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
              }
              if (!matchedOpen)
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                openParen = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> hintsFragment = cursor.c.CreateFragment();
                hintsMatch = TableHints(in hintsFragment);
                if (FailMatch.MλIsFail<ITSqlTableHints>(hintsMatch))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  hints = hintsMatch;
                  if (cursor.c.MoveNext())
                  {
                    bool matchedClose;
                    if (cursor.c.Value == null)
                    {
                      matchedClose = false;
                    }
                    else
                    {
                      matchedClose = cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                    }
                    if (!matchedClose)
                    {
                      MλFailed(cursor.c.Value);
                    }
                    else
                    {
                      MλMatched(cursor.c.Value);
                      closeParen = cursor.c.Value;
                      goto l0;
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Every failure inside the WITH branch falls through to here, so the second alternative
      // starts from the original position.
      cursor.c.Reset(start);
      goto l1;
    l0:;
      cursor.c.SyncParent();
      // The node keeps the WITH token, both parentheses and the parsed hint list.
      return CreateWithTableHintClause(withToken, openParen, hints, closeParen);
    l1:;
      TSqlWithTableHintClause standaloneMatch = null;
      TSqlWithTableHintClause standalone = null;
      // A fresh cursor is allocated over the same fragment for the standalone alternative.
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> standaloneFragment = cursor.c.CreateFragment();
        standaloneMatch = WithStandaloneTableHintClause(in standaloneFragment);
        if (FailMatch.MλIsFail<TSqlWithTableHintClause>(standaloneMatch))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          standalone = standaloneMatch;
          goto l2;
        }
      }
      cursor.c.Reset(start);
      goto l3;
    l2:;
      cursor.c.SyncParent();
      return standalone;
    l3:;
      return null;
    }

    /// <summary>
    /// Two alternatives: first a comma-separated sequence of at least two TableHint matches, with
    /// the separators kept in commas, then a run of one or more hints with no separators. For
    /// example NOLOCK, UPDLOCK takes the first path, while a lone NOLOCK fails the minimum of 2
    /// there and is matched by the loop.
    /// </summary>
    protected virtual ITSqlTableHints TableHints(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor;
      uint flags = 0U;
      int start = 0;
      IList<TSqlTableHint> separatedHints = null;
      IList<Token> commas = null;
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> sequenceFragment = cursor.c.CreateFragment();
        // The arguments 2 and int.MaxValue bound how many hints the sequence may hold; the lambda
        // lets Seq call TableHint on each item fragment.
        if (!NullableFailMatch.MλIsFail<bool>(Seq<TSqlTableHint, TSqlParser>(this, in sequenceFragment, (TSqlParser p, Fragment<Token> s2) => p.TableHint(in s2), Tokens._COMMA, ref separatedHints, ref commas, false, 2, int.MaxValue)))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          goto l0;
        }
        cursor.c.Rollback();
      }
      cursor.c.Reset(start);
      goto l1;
    l0:;
      cursor.c.SyncParent();
      return CreateTableHints(separatedHints, commas);
    l1:;
      TSqlTableHint hint = null;
      IList<TSqlTableHint> hints = null;
      int count = 0;
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        // Bit 0 of flags records whether the loop matched at least one hint, so it is cleared
        // before the loop starts.
        flags &= 4294967294U;
        count = hints == null ? 0 : hints.Count;
        while (true)
        {
          cursor.c.Save();
          Fragment<Token> hintFragment = cursor.c.CreateFragment();
          hint = TableHint(in hintFragment);
          // The first failing TableHint ends the run, and whatever it consumed is rolled back.
          if (FailMatch.MλIsFail<TSqlTableHint>(hint))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          RuntimeOps.AddBinding<TSqlTableHint, TSqlTableHint>(ref hints, hint);
          flags |= 1U;
          count = hints == null ? 0 : hints.Count;
        }
        // With no hint matched, this alternative fails and the method returns null.
        if ((flags & 1U) != 0U)
        {
          // SetLength trims the list to the count recorded after the last successful add.
          RuntimeOps.SetLength<TSqlTableHint>(hints, count);
          goto l2;
        }
      }
      cursor.c.Reset(start);
      goto l3;
    l2:;
      cursor.c.SyncParent();
      return CreateTableHints(hints);
    l3:;
      return null;
    }

    /// <summary>
    /// Matches ( hint ) with no WITH keyword, using StandAloneTableHint for the items, and builds a
    /// clause whose WITH token is null.
    /// </summary>
    protected virtual TSqlWithTableHintClause WithStandaloneTableHintClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor;
      uint flags = 0U;
      int sliceStart = 0;
      int start = 0;
      Token openParen = null;
      Slice<Token> hintsSlice = default(Slice<Token>);
      TSqlTableHint hint = null;
      IList<TSqlTableHint> hints = null;
      Token closeParen = null;
      int count = 0;
      if (s.MλAlloc(out cursor))
      {
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          bool matchedOpen;
          if (cursor.c.Value == null)
          {
            matchedOpen = false;
          }
          else
          {
            matchedOpen = cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
          }
          if (!matchedOpen)
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            openParen = cursor.c.Value;
            flags &= 4294967294U;
            sliceStart = cursor.c.RootIndex + 1;
            count = hints == null ? 0 : hints.Count;
            while (true)
            {
              cursor.c.Save();
              Fragment<Token> hintFragment = cursor.c.CreateFragment();
              hint = StandAloneTableHint(in hintFragment);
              if (FailMatch.MλIsFail<TSqlTableHint>(hint))
              {
                cursor.c.Rollback();
                break;
              }
              cursor.c.Sync();
              cursor.c.Commit();
              RuntimeOps.AddBinding<TSqlTableHint, TSqlTableHint>(ref hints, hint);
              flags |= 1U;
              cursor.c.CreateSlice(sliceStart, ref hintsSlice);
              count = hints == null ? 0 : hints.Count;
            }
            if ((flags & 1U) != 0U)
            {
              RuntimeOps.SetLength<TSqlTableHint>(hints, count);
              // The loop may match several hints, but this form accepts exactly one: (NOLOCK)
              // succeeds, while two hints inside the parentheses make the rule fail.
              if (hints.Count == 1)
              {
                if (cursor.c.MoveNext())
                {
                  bool matchedClose;
                  if (cursor.c.Value == null)
                  {
                    matchedClose = false;
                  }
                  else
                  {
                    matchedClose = cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                  }
                  if (!matchedClose)
                  {
                    MλFailed(cursor.c.Value);
                  }
                  else
                  {
                    MλMatched(cursor.c.Value);
                    closeParen = cursor.c.Value;
                    goto l0;
                  }
                }
              }
            }
          }
        }
      }
      cursor.c.Reset(start);
      goto l1;
    l0:;
      cursor.c.SyncParent();
      // CreateTableHints wraps the single hint so the same factory as the WITH form can build the
      // clause, with null in place of the WITH token.
      return CreateWithTableHintClause(null, openParen, CreateTableHints(hints), closeParen);
    l1:;
      return null;
    }

    /// <summary>
    /// Parses TABLESAMPLE [SYSTEM] ( expression [PERCENT | ROWS] ) [repeatable clause]. Optional
    /// parts are tried present first, then absent, by jumping back to earlier labels. Bits in flags
    /// mark which alternatives are used up: 8 for SYSTEM, 4 for omitting the unit, 2 for ROWS and 1
    /// for omitting the repeatable clause.
    /// </summary>
    protected virtual TSqlTableSampleClause TSqlTableSampleClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor;
      uint flags = 0U;
      int start = 0;
      Token tableSampleToken = null;
      Token systemToken = null;
      Token openParen = null;
      SqlExpr sizeMatch = null;
      SqlExpr size = null;
      Token unitToken = null;
      Token closeParen = null;
      SqlRepeatableClause repeatableMatch = null;
      SqlRepeatableClause repeatable = null;
      // These copies hold each optional value from before it was tried, so backtracking can put it
      // back to null.
      SqlRepeatableClause savedRepeatable = repeatable;
      Token savedUnit = unitToken;
      Token savedSystem = systemToken;
      if (!s.MλAlloc(out cursor))
      {
        goto l7;
      }
      start = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        goto l7;
      }
      bool matchedTableSample;
      if (cursor.c.Value == null)
      {
        matchedTableSample = false;
      }
      else
      {
        matchedTableSample = cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLESAMPLE, this, default(RObjectType));
      }
      if (!matchedTableSample)
      {
        MλFailed(cursor.c.Value);
        goto l7;
      }
      MλMatched(cursor.c.Value);
      tableSampleToken = cursor.c.Value;
      // This mark is the return point for retrying without SYSTEM.
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        // Without a following token, SYSTEM is treated as already skipped, so a later failure
        // cannot loop back to retry it.
        flags |= 8U;
      }
      else
      {
        flags &= 4294967287U;
        savedSystem = systemToken;
        bool matchedSystem;
        if (cursor.c.Value == null)
        {
          matchedSystem = false;
        }
        else
        {
          matchedSystem = cursor.c.Value.MλMatch<RObjectType>(Tokens._SYSTEM, this, default(RObjectType));
        }
        if (!matchedSystem)
        {
          MλFailed(cursor.c.Value);
          goto l6;
        }
        MλMatched(cursor.c.Value);
        systemToken = cursor.c.Value;
      }
    // Entered either right after SYSTEM or, on the retry, from the mark after TABLESAMPLE with
    // systemToken reset.
    l0:;
      if (!cursor.c.MoveNext())
      {
        goto l6;
      }
      bool matchedOpen;
      if (cursor.c.Value == null)
      {
        matchedOpen = false;
      }
      else
      {
        matchedOpen = cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
      }
      if (!matchedOpen)
      {
        MλFailed(cursor.c.Value);
        goto l6;
      }
      MλMatched(cursor.c.Value);
      openParen = cursor.c.Value;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      sizeMatch = Expression(in fragment);
      if (FailMatch.MλIsFail<SqlExpr>(sizeMatch))
      {
        cursor.c.Rollback();
        goto l6;
      }
      cursor.c.Sync();
      cursor.c.Commit();
      size = sizeMatch;
      // Mark after the expression; each unit alternative restarts from here.
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        // With no token after the expression, the unit is treated as omitted and only the closing
        // parenthesis remains to test.
        cursor.c.Restore();
        flags |= 4U;
        goto l2;
      }
      flags &= 4294967291U;
      savedUnit = unitToken;
      flags &= 4294967293U;
      bool matchedPercent;
      if (cursor.c.Value == null)
      {
        matchedPercent = false;
      }
      else
      {
        matchedPercent = cursor.c.Value.MλMatch<RObjectType>(Tokens._PERCENT, this, default(RObjectType));
      }
      // Any token other than PERCENT goes to l5 so that ROWS is tried next.
      if (!matchedPercent)
      {
        MλFailed(cursor.c.Value);
        goto l5;
      }
      MλMatched(cursor.c.Value);
    l1:;
      unitToken = cursor.c.Value;
    l2:;
      if (!cursor.c.MoveNext())
      {
        goto l4;
      }
      bool matchedClose;
      if (cursor.c.Value == null)
      {
        matchedClose = false;
      }
      else
      {
        matchedClose = cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
      }
      if (!matchedClose)
      {
        MλFailed(cursor.c.Value);
        goto l4;
      }
      MλMatched(cursor.c.Value);
      closeParen = cursor.c.Value;
      // Two marks are pushed: the inner one is consumed by the rollback after a failed
      // RepeatableClause, and the outer one lets the clause be dropped.
      cursor.c.Save();
      flags &= 4294967294U;
      savedRepeatable = repeatable;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      repeatableMatch = RepeatableClause(in fragment);
      if (FailMatch.MλIsFail<SqlRepeatableClause>(repeatableMatch))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        repeatable = repeatableMatch;
        goto l8;
      }
    l3:;
      // On the first pass the repeatable clause is taken as absent: rewind to before it and build
      // the node without it.
      if ((flags & 1U) == 0U)
      {
        flags |= 1U;
        cursor.c.Restore();
        repeatable = savedRepeatable;
        goto l8;
      }
      cursor.c.Rollback();
    l4:;
      // The closing parenthesis is missing; once omitting the unit has also been tried, the
      // parenthesised part fails and control moves on to the SYSTEM retry.
      if ((flags & 4U) != 0U)
      {
        cursor.c.Rollback();
        goto l6;
      }
      cursor.c.Restore();
    l5:;
      // ROWS is tried only once, after PERCENT has failed.
      if ((flags & 2U) == 0U)
      {
        flags |= 2U;
        bool matchedRows;
        if (cursor.c.Value == null)
        {
          matchedRows = false;
        }
        else
        {
          matchedRows = cursor.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType));
        }
        if (matchedRows)
        {
          MλMatched(cursor.c.Value);
          goto l1;
        }
        MλFailed(cursor.c.Value);
      }
      // Last unit alternative: no unit, so the saved null unit is put back and the closing
      // parenthesis is tested again.
      if ((flags & 4U) == 0U)
      {
        flags |= 4U;
        cursor.c.Restore();
        unitToken = savedUnit;
        goto l2;
      }
      cursor.c.Rollback();
    l6:;
      // If SYSTEM matched and a later part failed, rewind to just after TABLESAMPLE and retry as
      // if SYSTEM were absent; a second failure ends the rule.
      if ((flags & 8U) == 0U)
      {
        cursor.c.Restore();
        flags |= 8U;
        systemToken = savedSystem;
        goto l0;
      }
      cursor.c.Rollback();
    l7:;
      cursor.c.Reset(start);
      goto l9;
    l8:;
      cursor.c.SyncParent();
      // For TABLESAMPLE (10 PERCENT): SYSTEM fails on the parenthesis, the retry without it
      // matches ( 10 PERCENT ), and the repeatable clause fails and is dropped, so systemToken and
      // repeatable are null here.
      return CreateTSqlTableSampleClause(tableSampleToken, systemToken, openParen, size, unitToken, closeParen, repeatable);
    l9:;
      return null;
    }
  }
}
