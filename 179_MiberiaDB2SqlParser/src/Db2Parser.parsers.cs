/*
 * Extends the general SQL parser with DB2-specific clauses. Each method matches a fixed keyword
 * sequence over a fragment of tokens and builds an AST node through a matching Create factory.
 * Every method allocates a cursor over the fragment, records its root index in i, and advances
 * token by token, reporting each keyword check through MλMatched or MλFailed. Nested rules such as
 * Name, LiteralExpression and OnOffKeyword are parsed on a fragment taken at the current position.
 * That sub-parse is bracketed by Save, then Rollback on failure or Sync and Commit on success. On
 * success SyncParent is called before returning; on any miss the cursor is reset to i and the
 * method returns null, or defers to the base implementation for overridden rules.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// Tries USER, GROUP and ROLE in that order as the keyword before a Name. The first keyword
    /// that matches and is followed by a parsable Name wins; if none does, the cursor is reset and
    /// the base grammar's RoleName gets the fragment from its start.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlRoleName RoleName(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          // Checkpoint at the keyword token: Restore after a failed Name brings the cursor back
          // here for the next alternative, and the Rollback after the loop discards it.
          c.c.Save();

          for (var alternative = 0; alternative < 3; alternative++)
          {
            bool matched;

            if (alternative == 0)
              matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USER, this, default(RObjectType));
            else if (alternative == 1)
              matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GROUP, this, default(RObjectType));
            else
              matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROLE, this, default(RObjectType));

            // A keyword miss needs no restore, because no alternative advances before its test, so
            // the next one checks the same current token.
            if (!matched)
            {
              MλFailed(c.c.Value);
              continue;
            }

            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            c.c.Save();

            // Example: for ROLE followed by an identifier, alternatives 0 and 1 fail on the
            // keyword, alternative 2 matches ROLE, and Name parses from the token after it.
            var name = Name(c.c.CreateFragment());
            if (FailOps.MλIsFail(name))
            {
              // Rollback undoes the inner checkpoint and Restore returns to the keyword token, so
              // the next alternative tests that token again.
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();

              c.c.SyncParent();
              return CreateRoleName(keyword, name);
            }
          }

          c.c.Rollback();
        }
      }

      // Reached on every failure path, including when the fragment yields no cursor, so the base
      // rule parses from the original position.
      c.c.Reset(i);
      return base.RoleName(in s);
    }

    /// <summary>
    /// Adds the CONTROL keyword as an action; any other first token is reported as failed and
    /// passed to the base grammar after the reset.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlAction ActionKeywordValue(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value != null && c.c.Value.MλMatch(Tokens._CONTROL, this, default(RObjectType)))
          {
            MλMatched(c.c.Value);
            var control = c.c.Value;

            c.c.SyncParent();
            return CreateControlAction(control);
          }

          MλFailed(c.c.Value);
        }
      }

      c.c.Reset(i);
      return base.ActionKeywordValue(in s);
    }

    /// <summary>
    /// Matches DROPPED TABLE RECOVERY followed by an on/off keyword. Each step is nested, so a miss
    /// at any depth falls through to the shared reset, and null signals failure.
    /// </summary>
    protected virtual Db2DroppedTableRecovery DroppedTableRecovery(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._DROPPED, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var dropped = c.c.Value;

            if (c.c.MoveNext())
            {
              if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);
                var table = c.c.Value;

                if (c.c.MoveNext())
                {
                  if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._RECOVERY, this, default(RObjectType)))
                    MλFailed(c.c.Value);
                  else
                  {
                    MλMatched(c.c.Value);
                    var recovery = c.c.Value;

                    // Checkpoint so a failed OnOffKeyword parse can be rolled back before the
                    // reset.
                    c.c.Save();

                    var onOff = OnOffKeyword(c.c.CreateFragment());
                    if (FailOps.MλIsFail(onOff))
                      c.c.Rollback();
                    else
                    {
                      c.c.Sync();
                      c.c.Commit();

                      c.c.SyncParent();
                      return CreateDroppedTableRecovery(dropped, table, recovery, onOff);
                    }
                  }
                }
              }
            }
          }
        }
      }

      c.c.Reset(i);
      return null;
    }

    /// <summary>
    /// Tries two forms in order: TRANSFERRATE with a literal value, then TRANSFERRATE INHERIT.
    /// </summary>
    protected virtual Db2Transferrate Transferrate(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._TRANSFERRATE, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            c.c.Save();

            var rate = LiteralExpression(c.c.CreateFragment());
            if (FailOps.MλIsFail(rate))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();

              c.c.SyncParent();
              return CreateTransferrate(keyword, rate);
            }
          }
        }
      }

      // The literal form failed, so rewind to the fragment start; the second pass re-reads
      // TRANSFERRATE and tests the following token for INHERIT.
      c.c.Reset(i);

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._TRANSFERRATE, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            if (c.c.MoveNext())
            {
              if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._INHERIT, this, default(RObjectType)))
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);
                var inherit = c.c.Value;

                c.c.SyncParent();
                // Same factory name as the literal form, called with the INHERIT token instead of
                // an expression.
                return CreateTransferrate(keyword, inherit);
              }
            }
          }
        }
      }

      c.c.Reset(i);
      return null;
    }

    /// <summary>
    /// Matches BUFFERPOOL followed by a Name, returning null when either part is missing.
    /// </summary>
    protected virtual Db2BufferPool BufferPool(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._BUFFERPOOL, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            c.c.Save();

            var name = Name(c.c.CreateFragment());
            if (FailOps.MλIsFail(name))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();

              c.c.SyncParent();
              return CreateBufferPool(keyword, name);
            }
          }
        }
      }

      c.c.Reset(i);
      return null;
    }

    /// <summary>
    /// Same two forms as Transferrate but in the opposite order: OVERHEAD INHERIT is tried first,
    /// then OVERHEAD with a literal.
    /// </summary>
    protected virtual Db2Overhead Overhead(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._OVERHEAD, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            if (c.c.MoveNext())
            {
              if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._INHERIT, this, default(RObjectType)))
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);
                var inherit = c.c.Value;

                c.c.SyncParent();
                return CreateOverhead(keyword, inherit);
              }
            }
          }
        }
      }

      // Rewind so the literal form starts again at the OVERHEAD keyword.
      c.c.Reset(i);

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._OVERHEAD, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            c.c.Save();

            var overhead = LiteralExpression(c.c.CreateFragment());
            if (FailOps.MλIsFail(overhead))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();

              c.c.SyncParent();
              return CreateOverhead(keyword, overhead);
            }
          }
        }
      }

      c.c.Reset(i);
      return null;
    }

    /// <summary>
    /// Matches FILE SYSTEM CACHING with an optional leading NO, passing the NO token or null to the
    /// built node.
    /// </summary>
    protected virtual Db2FileSystemCaching FileSystemCaching(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        // Checkpoint before the first token: attempt 1 restores to it so the sequence can be
        // matched without NO, and the final Rollback discards it.
        c.c.Save();

        if (c.c.MoveNext())
        {
          Token no = null;
          var matchedNo = false;

          if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)))
          {
            MλMatched(c.c.Value);
            no = c.c.Value;
            matchedNo = true;
          }
          else
            MλFailed(c.c.Value);

          // Attempt 0 continues after a matched NO; attempt 1 reads from the start with no NO.
          // Example: for FILE SYSTEM CACHING the first token is not NO, so only attempt 1 runs and
          // re-reads FILE after Restore; for NO FILE SYSTEM CACHING attempt 0 succeeds with no
          // set.
          for (var attempt = matchedNo ? 0 : 1; attempt < 2; attempt++)
          {
            if (attempt == 1)
            {
              // Clearing no keeps the node from carrying a NO token that this pass did not use.
              c.c.Restore();
              no = null;
            }

            // Running out of tokens ends this attempt without reporting a failed token.
            if (!c.c.MoveNext())
              continue;

            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FILE, this, default(RObjectType)))
            {
              MλFailed(c.c.Value);
              continue;
            }

            MλMatched(c.c.Value);
            var file = c.c.Value;

            if (!c.c.MoveNext())
              continue;

            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this, default(RObjectType)))
            {
              MλFailed(c.c.Value);
              continue;
            }

            MλMatched(c.c.Value);
            var system = c.c.Value;

            if (!c.c.MoveNext())
              continue;

            if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._CACHING, this, default(RObjectType)))
            {
              MλFailed(c.c.Value);
              continue;
            }

            MλMatched(c.c.Value);
            var caching = c.c.Value;

            c.c.SyncParent();
            return CreateFileSystemCaching(no, file, system, caching);
          }
        }

        c.c.Rollback();
      }

      c.c.Reset(i);
      return null;
    }

    /// <summary>
    /// Matches EXTENTSIZE and a literal, then an optional K or M unit. Without a unit, the size
    /// still succeeds and the node gets a null unit.
    /// </summary>
    protected virtual Db2ExtentSize ExtentSize(in Fragment<Token> s)
    {
      var c = default(CursorForFragment<Token>);
      var i = 0;

      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._EXTENTSIZE, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            var keyword = c.c.Value;

            c.c.Save();

            var size = LiteralExpression(c.c.CreateFragment());
            if (FailOps.MλIsFail(size))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();

              Token unit = null;
              // Checkpoint so a missing or non-unit token after the size is not consumed.
              c.c.Save();

              if (!c.c.MoveNext())
                c.c.Restore();
              else if (c.c.Value != null && c.c.Value.MλMatch(Tokens._K, this, default(RObjectType)))
              {
                MλMatched(c.c.Value);
                unit = c.c.Value;
              }
              else
              {
                MλFailed(c.c.Value);

                // M is tested against the same token that K just failed on, without advancing.
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._M, this, default(RObjectType)))
                {
                  MλMatched(c.c.Value);
                  unit = c.c.Value;
                }
                else
                {
                  MλFailed(c.c.Value);
                  // Restore puts back the token read for the unit, so it is not consumed.
                  c.c.Restore();
                }
              }

              c.c.SyncParent();
              return CreateExtentSize(keyword, size, unit);
            }
          }
        }
      }

      c.c.Reset(i);
      return null;
    }
  }
}
