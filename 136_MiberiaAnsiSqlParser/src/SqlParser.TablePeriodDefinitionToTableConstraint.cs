/*
 * Parses SQL table period definitions and table constraint definitions from a token stream by
 * recursive descent with backtracking. Each rule allocates a cursor over its input fragment and
 * records its root index. For each sub-rule it saves the cursor, runs the sub-rule on a child
 * fragment, then rolls back on failure or syncs and commits on success. SyncParent publishes the
 * consumed position before a node is returned, while Reset(r) returns to the root before null is
 * returned. Alternatives are tried in a fixed order and the first success wins; optional prefixes
 * get one retry from a saved point, with bit 0 of dh marking that the retry has run; repeated
 * items are gathered with AddBinding and given their final count through SetLength.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
  public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
  {
    /// <summary>
    /// Requires a period specification and then an argument list, followed by zero or more
    /// system-time period column lists, and builds the node from all three. If either required part
    /// fails, the cursor is reset to the root index and null is returned. The repeated part may
    /// match nothing, in which case AddBinding is never called and u3 is passed on still null.
    /// </summary>
    protected virtual SqlTablePeriodDefinition TablePeriodDefinition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      var r = 0;
      SqlPeriodSpecification t = default;
      SqlPeriodSpecification df = t;
      SqlArgumentList td = default;
      SqlAddSystemTimePeriodColumnList tdf = default;
      var u3 = default(IList<SqlAddSystemTimePeriodColumnList>);
      Int32 v3 = 0;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        t = PeriodSpecification(c.c.CreateFragment());
        if (FailOps.MλIsFail(t))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          df = t;
          c.c.Save();
          td = ArgumentList(c.c.CreateFragment());
          if (FailOps.MλIsFail(td))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            // v3 is refreshed only after an item has been committed, so the failed attempt that
            // ends the loop never counts toward the length given to SetLength.
            v3 = u3?.Count ?? 0;
            // The loop stops at the first failed column list; that attempt is rolled back, so the
            // cursor stays just after the last committed item.
            for (; ; )
            {
              c.c.Save();
              tdf = AddSystemTimePeriodColumnList(c.c.CreateFragment());
              if (FailOps.MλIsFail(tdf))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding(ref u3, tdf);
              v3 = u3?.Count ?? 0;
            }
            MatcherOps.SetLength(u3, v3);
            c.c.SyncParent();
            return CreateTablePeriodDefinition(df, td, u3);
          }
        }
      }
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Two alternatives share the PERIOD FOR prefix. The SYSTEM_TIME form is tried first, so input
    /// that fits both produces CreatePeriodSystemTime; for example, PERIOD FOR SYSTEM_TIME consumes
    /// three tokens, stored as t, u and v.
    /// </summary>
    protected virtual SqlPeriodSpecification PeriodSpecification(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      var r = 0;
      var t = default(Token);
      var u = default(Token);
      var v = default(Token);
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._PERIOD, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            t = c.c.Value;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType))))
              {
                MλFailed(c.c.Value);
              }
              else
              {
                MλMatched(c.c.Value);
                u = c.c.Value;
                if (c.c.MoveNext())
                {
                  if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._SYSTEM_TIME, this, default(RObjectType))))
                  {
                    MλFailed(c.c.Value);
                  }
                  else
                  {
                    MλMatched(c.c.Value);
                    v = c.c.Value;
                    c.c.SyncParent();
                    return CreatePeriodSystemTime(t, u, v);
                  }
                }
              }
            }
          }
        }
      }
      // Resetting to the root makes the second alternative reread PERIOD and FOR from the start
      // instead of continuing after whatever the first alternative consumed.
      c.c.Reset(r);
      var t0 = default(Token);
      var t1 = default(Token);
      SqlName t2 = default(SqlName);
      SqlName u2 = t2;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._PERIOD, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            t0 = c.c.Value;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType))))
              {
                MλFailed(c.c.Value);
              }
              else
              {
                MλMatched(c.c.Value);
                t1 = c.c.Value;
                c.c.Save();
                // Whatever Name accepts completes the general form, so PERIOD FOR followed by a
                // name yields t0, t1 and the parsed name.
                t2 = Name(c.c.CreateFragment());
                if (FailOps.MλIsFail(t2))
                {
                  c.c.Rollback();
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  u2 = t2;
                  c.c.SyncParent();
                  return CreatePeriodSpecification(t0, t1, u2);
                }
              }
            }
          }
        }
      }
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Parses an optional constraint name, then a required table constraint, then zero or more
    /// constraint characteristics. The name is handled by a two-pass scheme: first with the name,
    /// then, if needed, once more without it.
    /// </summary>
    protected virtual SqlTableConstraintDefinition TableConstraintDefinition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      UInt32 dh = 0;
      var r = 0;
      var t = default(SqlConstraintNameDefinition);
      SqlConstraintNameDefinition u = t;
      var v = default(SqlTableConstraint);
      SqlTableConstraint w = v;
      var x3 = default(IList<ISqlConstraintCharacteristics>);
      ISqlConstraintCharacteristics y3 = default;
      Int32 z3 = 0;
      SqlConstraintNameDefinition u4 = u;
      var tryConstraint = false;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        // Outer save point before the optional name; the Restore in the loop below returns here
        // for the nameless retry.
        c.c.Save();
        // Bit 0 clear means the nameless retry has not yet run.
        dh &= 0xFFFFFFFEu;
        // u4 keeps the value u had before the name attempt, so the retry drops any name parsed in
        // the first pass.
        u4 = u;
        c.c.Save();
        t = ConstraintNameDefinition(c.c.CreateFragment());
        if (FailOps.MλIsFail(t))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          u = t;
          tryConstraint = true;
        }
      }
      // In the first pass TableConstraint runs only if a name matched. If the name failed, or the
      // constraint after it failed, bit 0 is still clear, so the cursor is restored, the name is
      // cleared and TableConstraint is tried once more with no name. A second failure breaks out
      // of the loop.
      for (; ; )
      {
        if (tryConstraint)
        {
          c.c.Save();
          v = TableConstraint(c.c.CreateFragment());
          if (FailOps.MλIsFail(v))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            w = v;
            // Characteristics are collected with the same count-and-trim pattern used for the
            // period column lists, in the order they appear.
            z3 = x3?.Count ?? 0;
            for (; ; )
            {
              c.c.Save();
              y3 = ConstraintCharacteristics(c.c.CreateFragment());
              if (FailOps.MλIsFail(y3))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              MatcherOps.AddBinding(ref x3, y3);
              z3 = x3?.Count ?? 0;
            }
            MatcherOps.SetLength(x3, z3);
            c.c.SyncParent();
            return CreateTableConstraintDefinition(u, w, x3);
          }
        }
        if ((dh & 1) == 0)
        {
          dh |= 1;
          c.c.Restore();
          u = u4;
          tryConstraint = true;
          continue;
        }
        break;
      }
      // Discards the outer save point before the cursor is reset to the root index.
      c.c.Rollback();
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Ordered choice among Deferrable, InitiallyDeferredImmediate and EnforcedKeyword, returning
    /// the first match as the shared interface type. Reset(r) between attempts makes each
    /// alternative start at the same token.
    /// </summary>
    protected virtual ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      var r = 0;
      SqlDeferrable t = default;
      SqlDeferrable u = t;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        t = Deferrable(c.c.CreateFragment());
        if (FailOps.MλIsFail(t))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          u = t;
          c.c.SyncParent();
          return u;
        }
      }
      c.c.Reset(r);
      SqlInitiallyDeferredImmediate x = default;
      SqlInitiallyDeferredImmediate y = x;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        x = InitiallyDeferredImmediate(c.c.CreateFragment());
        if (FailOps.MλIsFail(x))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          y = x;
          c.c.SyncParent();
          return y;
        }
      }
      c.c.Reset(r);
      SqlEnforcedKeyword y2 = default;
      SqlEnforcedKeyword z2 = y2;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        y2 = EnforcedKeyword(c.c.CreateFragment());
        if (FailOps.MλIsFail(y2))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          z2 = y2;
          c.c.SyncParent();
          return z2;
        }
      }
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Matches an optional NOT followed by DEFERRABLE. For NOT DEFERRABLE, the first pass sets v to
    /// NOT and w to DEFERRABLE. For DEFERRABLE alone, the first pass fails the NOT test, and the
    /// retry reads the same token as DEFERRABLE with v left at its default.
    /// </summary>
    protected virtual SqlDeferrable Deferrable(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      UInt32 dh = 0;
      var r = 0;
      var v = default(Token);
      var w = default(Token);
      Token x3 = v;
      var tryKeyword = false;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        // With no token at all, bit 0 is set so no retry happens; the MoveNext in the loop then
        // fails and the method returns null.
        if (!c.c.MoveNext())
        {
          dh |= 1;
          tryKeyword = true;
        }
        else
        {
          dh &= 0xFFFFFFFEu;
          x3 = v;

          // A first token other than NOT leaves tryKeyword false, so the loop goes straight to the
          // retry.
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            v = c.c.Value;
            tryKeyword = true;
          }
        }
      }
      for (; ; )
      {
        if (tryKeyword && c.c.MoveNext())
        {
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._DEFERRABLE, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            w = c.c.Value;
            c.c.SyncParent();
            return CreateDeferrable(v, w);
          }
        }
        // The retry runs at most once: it restores the save point, clears the NOT token and
        // rereads the first token as DEFERRABLE. For NOT followed by something else, both passes
        // fail and null is returned.
        if ((dh & 1) == 0)
        {
          c.c.Restore();
          dh |= 1;
          v = x3;
          tryKeyword = true;
          continue;
        }
        break;
      }
      c.c.Rollback();
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Matches INITIALLY followed by DEFERRED or IMMEDIATE; t holds INITIALLY and u holds the
    /// second keyword.
    /// </summary>
    protected virtual SqlInitiallyDeferredImmediate InitiallyDeferredImmediate(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      UInt32 dh = 0;
      var r = 0;
      var t = default(Token);
      var u = default(Token);
      var tryImmediate = false;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._INITIALLY, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            t = c.c.Value;
            if (c.c.MoveNext())
            {
              c.c.Save();
              dh &= 0xFFFFFFFEu;

              // If DEFERRED does not match, the same token is then tested for IMMEDIATE without
              // advancing. For INITIALLY IMMEDIATE, t is INITIALLY, the DEFERRED test fails, and
              // IMMEDIATE matches the current token.
              if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._DEFERRED, this, default(RObjectType))))
              {
                MλFailed(c.c.Value);
                tryImmediate = true;
              }
              else
              {
                MλMatched(c.c.Value);
                u = c.c.Value;
                c.c.SyncParent();
                return CreateInitiallyDeferredImmediate(t, u);
              }
            }
          }
        }
      }
      else
      {
        c.c.Restore();
        tryImmediate = true;
      }
      // tryImmediate is set only once a token after INITIALLY has been read and was not DEFERRED.
      // A missing INITIALLY, or input that ends right after it, skips straight to the reset and
      // null.
      if (tryImmediate)
      {
        if ((dh & 1) == 0)
        {
          dh |= 1;

          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._IMMEDIATE, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            u = c.c.Value;
            c.c.SyncParent();
            return CreateInitiallyDeferredImmediate(t, u);
          }
        }
        // Discards the save point taken before the DEFERRED test once IMMEDIATE has also failed.
        c.c.Rollback();
      }
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Same two-pass shape as Deferrable, but with ENFORCED: both ENFORCED and NOT ENFORCED match,
    /// and in the first case v stays at its default.
    /// </summary>
    protected virtual SqlEnforcedKeyword EnforcedKeyword(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      UInt32 dh = 0;
      var r = 0;
      var v = default(Token);
      var w = default(Token);
      Token x3 = v;
      var tryKeyword = false;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        if (!c.c.MoveNext())
        {
          dh |= 1;
          tryKeyword = true;
        }
        else
        {
          dh &= 0xFFFFFFFEu;
          x3 = v;

          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            v = c.c.Value;
            tryKeyword = true;
          }
        }
      }
      for (; ; )
      {
        if (tryKeyword && c.c.MoveNext())
        {
          if (!(c.c.Value is Token && c.c.Value.MλMatch(Tokens._ENFORCED, this, default(RObjectType))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            w = c.c.Value;
            c.c.SyncParent();
            return CreateEnforcedKeyword(v, w);
          }
        }
        // Bit 0 allows exactly one restore-and-retry without NOT; after that the loop breaks.
        if ((dh & 1) == 0)
        {
          c.c.Restore();
          dh |= 1;
          v = x3;
          tryKeyword = true;
          continue;
        }
        break;
      }
      c.c.Rollback();
      c.c.Reset(r);
      return null;
    }

    /// <summary>
    /// Ordered choice of unique, referential and check constraint definitions, each starting from
    /// the root index; the first success is returned as the common table-constraint type.
    /// </summary>
    protected virtual SqlTableConstraint TableConstraint(in Fragment<Token> s)
    {
      CursorForFragment<Token> c;
      c = default;
      var r = 0;
      var t = default(SqlTableConstraint);
      SqlTableConstraint x = t;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        t = UniqueConstraintDefinition(c.c.CreateFragment());
        if (FailOps.MλIsFail(t))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x = t;
          c.c.SyncParent();
          return x;
        }
      }
      c.c.Reset(r);
      var y = default(SqlReferentialConstraintDefinition);
      SqlReferentialConstraintDefinition z = y;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        y = ReferentialConstraintDefinition(c.c.CreateFragment());
        if (FailOps.MλIsFail(y))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          z = y;
          c.c.SyncParent();
          return z;
        }
      }
      c.c.Reset(r);
      var dg = default(SqlCheckConstraintDefinition);
      SqlCheckConstraintDefinition dh = dg;
      if (s.MλAlloc(ref c))
      {
        r = c.c.RootIndex;
        c.c.Save();
        dg = CheckConstraintDefinition(c.c.CreateFragment());
        if (FailOps.MλIsFail(dg))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          dh = dg;
          c.c.SyncParent();
          return dh;
        }
      }
      c.c.Reset(r);
      return null;
    }
  }
}
