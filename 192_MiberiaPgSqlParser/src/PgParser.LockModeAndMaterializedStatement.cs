/*
 * Recognizes three short SQL token sequences as rules of PgParser: IN, nested lock options and
 * MODE; the pair ACCESS EXCLUSIVE; and MATERIALIZED with an optional leading NOT. Each rule
 * allocates a cursor over the incoming token fragment and matches tokens in order, reporting each
 * one to MλMatched or MλFailed. On success it calls SyncParent and passes the matched tokens to a
 * factory method. On a mismatch it resets the cursor to the entry root index and returns default
 * as the failure value.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Ast;
using System;

namespace Miberia.Pg.Sql.Parser
{
  public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Builds its node from the IN token, the options returned by LockModeOptions and the MODE
    /// token.
    /// </summary>
    protected virtual Miberia.Pg.Sql.Ast.PgLockMode LockMode(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
      c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      global::System.Int32 f = default;
      global::Zenletia.Parsers.Coco.Token l = default;
      global::Miberia.Pg.Sql.Ast.IPgLockOptions p = default;
      global::Miberia.Pg.Sql.Ast.IPgLockOptions r = default;
      global::Zenletia.Parsers.Coco.Token t = default;
      if (s.MλAlloc(ref c))
      {
        // Entry root index, used by the final Reset so a failed match leaves no tokens consumed.
        f = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if ((object)c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.@MλMatched(c.c.Value);
            (l) = (c.c.Value);
            // Save marks the position after IN so that Rollback can undo whatever LockModeOptions
            // consumed if it fails.
            c.c.Save();
            global::Miberia.Pg.Sql.Parser.PgParser cl = this;
            // LockModeOptions works on a child fragment starting after IN, not on this cursor
            // directly.
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> w = c.c.CreateFragment();
            (p) = (cl.LockModeOptions(w));
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p))
            {
              // A failed options rule ends the match; control falls through to the Reset at the
              // end.
              c.c.Rollback();
            }
            else
            {
              // After the options succeed, Sync and Commit keep their consumed tokens before MODE
              // is tested.
              c.c.Sync();
              c.c.Commit();
              (r) = (p);
              if (c.c.MoveNext())
              {
                if ((object)c.c.Value is null || !c.c.Value.MλMatch(Tokens._MODE, this))
                {
                  this.MλFailed(c.c.Value);
                }
                else
                {
                  this.@MλMatched(c.c.Value);
                  (t) = (c.c.Value);
                  // SyncParent passes the position after MODE back to the caller's fragment before
                  // the node is built.
                  c.c.SyncParent();
                  return this.CreateLockMode(l, r, t);
                }
              }
            }
          }
        }
      }
      // Reached on every failure path, including an empty fragment or a missing token.
      c.c.Reset(f);
      return default;
    }
    /// <summary>
    /// Matches exactly ACCESS then EXCLUSIVE, with no nested rule, so failure needs only the Reset.
    /// </summary>
    protected virtual Miberia.Pg.Sql.Ast.PgAccessExclusive AccessExclusiveMode(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
      c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      global::System.Int32 f = default;
      global::Zenletia.Parsers.Coco.Token l = default;
      global::Zenletia.Parsers.Coco.Token p = default;
      if (s.MλAlloc(ref c))
      {
        f = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if ((object)c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ACCESS, this))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.@MλMatched(c.c.Value);
            (l) = (c.c.Value);
            if (c.c.MoveNext())
            {
              if ((object)c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXCLUSIVE, this))
              {
                this.MλFailed(c.c.Value);
              }
              else
              {
                this.@MλMatched(c.c.Value);
                (p) = (c.c.Value);
                c.c.SyncParent();
                return this.GenerateAccessExclusiveMode(l, p);
              }
            }
          }
        }
      }
      c.c.Reset(f);
      return default;
    }
    protected virtual Miberia.Pg.Sql.Ast.PgMaterializedStatement MaterializedStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
      c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      // Bit 1 of f marks that the attempt without NOT is already used up; once it is set, a failed
      // MATERIALIZED match leaves the loop.
      global::System.UInt32 f = default;
      global::System.Int32 l = default;
      global::Zenletia.Parsers.Coco.Token p = default;
      global::Zenletia.Parsers.Coco.Token r = default;
      // t is the value p falls back to on the retry; p is still default here and at the later
      // copy, so the retry carries no NOT token.
      global::Zenletia.Parsers.Coco.Token t = p;
      bool tryMaterialized = false;
      if (s.MλAlloc(ref c))
      {
        l = c.c.RootIndex;
        // Position before the optional NOT; Restore returns here for the second attempt.
        c.c.Save();
        if (!c.c.MoveNext())
        {
          // No token at all: the second attempt counts as used, so the loop makes one MATERIALIZED
          // attempt and then gives up.
          f |= 1;
          tryMaterialized = true;
        }
        else
        {
          f &= ~1u;
          t = (p);
          if ((object)c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.@MλMatched(c.c.Value);
            (p) = (c.c.Value);
            tryMaterialized = true;
          }
        }
      }
      // At most two passes. For input MATERIALIZED, NOT fails and the first pass skips ahead to
      // Restore, which sets bit 1; the second pass then matches with p default. For NOT
      // MATERIALIZED, the first pass returns with p holding NOT.
      while (true)
      {
        if (tryMaterialized && c.c.MoveNext())
        {
          if ((object)c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MATERIALIZED, this))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.@MλMatched(c.c.Value);
            (r) = (c.c.Value);
            c.c.SyncParent();
            return this.CreateMaterializedStatement(p, r);
          }
        }
        if ((f & 1) != 0)
        {
          break;
        }
        c.c.Restore();
        f |= 1;
        (p) = (t);
        tryMaterialized = true;
      }
      // Both attempts failed: drop the saved position, then reset to the entry root index.
      c.c.Rollback();
      c.c.Reset(l);
      return default;
    }
  }
}
