/*
 * Implements two Spark SQL grammar rules as backtracking matchers over a token cursor: a
 * dot-separated name sequence and the body of a SELECT. Both methods allocate a cursor for the
 * incoming fragment, Save before each attempt, then Commit or Rollback depending on whether the
 * sub-rule failed. They call SyncParent to pass the advanced position back to the caller. NameSeq
 * reports success as true with names and dots filled, and failure as null. SelectBody returns a
 * built select body, or null with the cursor reset to where it began.
 */
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
  using Zenletia.Matchine.Runtime;
  using Miberia.AnsiSql.Parser;
  using Snowflake.CodeModeling.Spark.Sql.AST;
  using System.Collections.Generic;
  using System;
  using System.Collections;
  using System.Linq;
  using Zenletia.Parsers.Coco;
  using Miberia.AnsiSql.AST;
  using Zenletia.Matchine.Runtime.Collections;
  using System.Collections.Immutable;
  using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

  public partial class SparkParser : SqlParser
  {
    /// <summary>
    /// Matches one or more name tokens joined by dot tokens and returns true, or null when no name
    /// can start here. The names list gets every accepted name and the dots list gets each dot
    /// between two names, so on success dots has one element fewer than names. Any name token whose
    /// kind is in forbidden is treated as a non-match.
    /// </summary>
    protected override bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> forbidden) {
      names = default;
      dots = default;
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        // Lookahead guard: the fragment is first tried against IsInvalidIdentForAlias, and the
        // guard only decides whether the rule may go on.
        var r = c.c.CreateFragment();
        if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(IsInvalidIdentForAlias(in r)))
        {
          c.c.Rollback();
        }
        else
        {
          // The guard matched, so the token here is an invalid alias identifier and NameSeq fails
          // without binding any names.
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return default;
        }
      }
      // Whether or not the guard ran, the scan below must start from the same token, so the cursor
      // goes back to the start index.
      c.c.Reset(start);

      // Token kinds accepted as a single name part; each part of the sequence, including the
      // first, must be one of these.
      var nameKinds = new[] {
        Miberia.AnsiSql.Parser.Tokens._IDENT,
        Tokens._CONCATIDENT,
        Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
        Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER,
        Miberia.AnsiSql.Parser.Tokens._NAMEREPLACEMENT,
        Miberia.AnsiSql.Parser.Tokens._DOLLARIDENT,
        Tokens._SPARKIDENT
      };
      Token dot = default;
      int startCount = 0;
      int first;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        // Records how many names were already bound so the fail path can truncate back to exactly
        // this count.
        startCount = names is not null ? names.Count : 0;
        // With no token left, first is set past the end of nameKinds, so the kind loop never runs
        // and the rule fails.
        first = c.c.MoveNext() ? 0 : nameKinds.Length;
      }
      else
      {
        // If the fragment cannot be allocated, no name can start here and the rule fails.
        return default;
      }

      bool found = false;
      for (int i = first; i < nameKinds.Length && !found; i++)
      {
        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(nameKinds[i], this, default))
        {
          this.MλMatched(c.c.Value);
          // A token that matches a kind but whose kind is forbidden leaves found false, so the
          // loop goes on to try the remaining kinds against the same token.
          found = forbidden is null || !forbidden.Contains(c.c.Value.kind);
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
      if (!found)
      {
        // Fail path: drop any names added by this attempt and rewind to the start so the caller
        // sees no consumed input.
        MatcherOps.SetLength<Token>(names, startCount);
        c.c.Reset(start);
        return default;
      }

      MatcherOps.AddBinding<Token, Token>(ref names, c.c.Value);
      // This save marks the position just after the first name, which the final rollback can
      // return to when no dot-name pair follows.
      c.c.Save();
      while (true)
      {
        c.c.Save();
        if (!c.c.MoveNext())
        {
          break;
        }
        Token oldDot = dot;
        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default))
        {
          this.MλMatched(c.c.Value);
          dot = c.c.Value;
          // Snapshot of both list sizes before trying a dot-name pair, so a dot with no valid name
          // after it can be removed cleanly.
          var start1 = new { dots = dots is not null ? dots.Count : 0, names = names is not null ? names.Count : 0 };
          bool more = false;
          if (c.c.MoveNext())
          {
            for (int i = 0; i < nameKinds.Length && !more; i++)
            {
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(nameKinds[i], this, default))
              {
                this.MλMatched(c.c.Value);
                if (forbidden is null || !forbidden.Contains(c.c.Value.kind))
                {
                  MatcherOps.AddBinding<Token, Token>(ref names, c.c.Value);
                  // The pair is kept only when both parts bind; only then are the dot and the
                  // cursor position committed and the loop continued for another pair.
                  if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot))
                  {
                    MatcherOps.AddBinding<Token, Token>(ref dots, dot);
                    c.c.Save();
                    c.c.Commit();
                    more = true;
                  }
                }
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
          if (more)
          {
            continue;
          }
          // No valid name followed the dot, so the name and dot lists are cut back to the
          // snapshot. For "a.b." the result is names [a, b] and dots [.], and the trailing dot is
          // not part of the match.
          MatcherOps.SetLength<Token>(dots, start1.dots);
          MatcherOps.SetLength<Token>(names, start1.names);
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
        // The dot variable goes back to the last dot that was actually kept, and the loop ends
        // because the sequence cannot be extended.
        dot = oldDot;
        break;
      }
      // Undoes the last, failed extension attempt so the cursor rests just after the final
      // accepted name; for "a.b.c" that is after c, with names [a, b, c] and dots [., .].
      c.c.Rollback();
      c.c.SyncParent();
      return true;
    }

    /// <summary>
    /// Parses a SELECT body in three stages: zero or more start options, a required select list,
    /// then zero or more clauses of each kind in a fixed order. All clause kinds go into one
    /// clauses list in the order they were parsed. If the select list fails, everything is rolled
    /// back and null is returned.
    /// </summary>
    protected override SqlSelectBody SelectBody(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int start = 0;
      IList<ISqlSelectBodyStartOption>? startOptions = default;
      IList<SqlExpr>? selectList = default;
      IList<Token>? separators = default;
      IList<SqlSelectBodyClause>? clauses = default;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        int count = startOptions is not null ? startOptions.Count : 0;
        Fragment<Token> fragment;
        // Start options repeat until SelectBodyStartOptions fails; each success is committed and
        // appended before the next attempt.
        while (true)
        {
          c.c.Save();
          fragment = c.c.CreateFragment();
          var startOption = this.SelectBodyStartOptions(in fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlSelectBodyStartOption>(startOption))
          {
            c.c.Rollback();
            break;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding<ISqlSelectBodyStartOption, ISqlSelectBodyStartOption>(ref startOptions, startOption);
          count = startOptions is not null ? startOptions.Count : 0;
        }
        MatcherOps.SetLength<ISqlSelectBodyStartOption>(startOptions, count);

        c.c.Save();
        fragment = c.c.CreateFragment();
        // The select list is the only required part; both the rule result and the bound list must
        // pass the fail test before anything after it is attempted.
        if (!FailTest.Nullable.MatcherOps.MλIsFail<bool>(this.SelectList(in fragment, out selectList, out separators)))
        {
          c.c.Sync();
          if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<IList<SqlExpr>>(selectList))
          {
            c.c.Commit();

            // Each loop below tries a single clause kind as often as it matches and then moves on,
            // never returning to an earlier kind. After the select list, "FROM t WHERE x" yields
            // clauses [From, Where], but "WHERE x FROM t" yields only [Where] and leaves FROM
            // unparsed.
            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var into = this.Into(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlInto>(into))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              SqlSelectBodyClause clause = into;
              // An Into result that passes the fail test but is null still ends the loop without
              // being added.
              if (clause is null)
              {
                break;
              }
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlSelectBodyClause>(ref clauses, clause);
              count = clauses is not null ? clauses.Count : 0;
            }
            // Sets the clauses list to the count of committed items before the next clause kind is
            // tried.
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              // Except clauses are tried after INTO and before FROM, so in this grammar they must
              // appear in that position.
              var exceptClause = this.SelectExceptClause(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SparkSelectExceptClause>(exceptClause))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SparkSelectExceptClause>(ref clauses, exceptClause);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var fromClause = this.From(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlFromClause>(fromClause))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlFromClause>(ref clauses, fromClause);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              // Pivot and lateral view clauses are tried after FROM and before WHERE, matching
              // where they attach to the table source.
              var pivot = this.Pivot(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SparkPivot>(pivot))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SparkPivot>(ref clauses, pivot);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var lateralView = this.LateralView(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SparkLateralView>(lateralView))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SparkLateralView>(ref clauses, lateralView);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var whereClause = this.WhereClause(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlWhereClause>(whereClause))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlWhereClause>(ref clauses, whereClause);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var groupBy = this.GroupBy(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlGroupBy>(groupBy))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlGroupBy>(ref clauses, groupBy);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              // Qualify is tried after GROUP BY and before HAVING, so only that relative order is
              // accepted here.
              var qualify = this.Qualify(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlQualify>(qualify))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlQualify>(ref clauses, qualify);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var having = this.Having(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlHavingClause>(having))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlHavingClause>(ref clauses, having);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var windowClause = this.WindowClause(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlWindowClause>(windowClause))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlWindowClause>(ref clauses, windowClause);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              var orderBy = this.OrderBy(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlOrderBy>(orderBy))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlOrderBy>(ref clauses, orderBy);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            count = clauses is not null ? clauses.Count : 0;
            while (true)
            {
              c.c.Save();
              fragment = c.c.CreateFragment();
              // Limit is the last clause kind tried; any tokens left after it are left for the
              // caller.
              var limitClause = this.LimitClause(in fragment);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlLimitClause>(limitClause))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding<SqlSelectBodyClause, SqlLimitClause>(ref clauses, limitClause);
              count = clauses is not null ? clauses.Count : 0;
            }
            MatcherOps.SetLength<SqlSelectBodyClause>(clauses, count);

            // All parts are done, so the cursor position reached is pushed to the parent fragment
            // before the body is built from the four collected lists.
            c.c.SyncParent();
            return CreateSelectBody(startOptions, selectList, separators, clauses);
          }
        }
        // Reached only when the select list failed; the rollback discards the attempt.
        c.c.Rollback();
      }
      // Rewinds to where the body started, so a failed SelectBody consumes nothing and the caller
      // sees null.
      c.c.Reset(start);
      return null!;
    }
  }
}
