/*
 * Parses option and source clauses from a token fragment: HEADER with or without a value, NULL and
 * QUOTE with an optional AS and an expression, a TIMES-or-list choice, PROGRAM/STDIN/STDOUT
 * sources, and Name PERC ROWTYPE/TYPE. Every method binds a cursor to the fragment, records
 * RootIndex and reports each tested token through Matched or Failed. Nested rule calls sit between
 * Save and then Commit on success or Rollback on failure. A failed alternative calls Reset with
 * the recorded index so the next one starts at the same token, while a success calls Sync and
 * usually hands the collected tokens and subresults to a Create method. Failure yields null, or
 * default for the Choice results.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser {
  public partial class PgParser : SqlParser {
    /// <summary>
    /// Tries HEADER followed by a value before bare HEADER; in the reverse order bare HEADER would
    /// always succeed first and leave a following value unconsumed.
    /// </summary>
    protected virtual PgCopyWithHeader CopyWithHeader(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token w = null;
        Choice<SqlLiteralExpr,SqlKeyword> z = default;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._HEADER, this))
            {
              Matched(c.Value);
              w = c.Value;
              c.Save();
              z = this.GetExprOrMatch(c.CreateFragment());
              if (!z.MλIsFail())
              {
                c.Sync();
                c.Commit();
                // A non-failed GetExprOrMatch result holding neither the literal nor the keyword
                // is not accepted, so control falls to Reset and on to the bare-HEADER
                // alternative.
                if (z.HasValue1 || z.HasValue2)
                {
                  c.Sync();
                  return CreateCopyWithHeaderExpr(w, z);
                }
              }
              else
                c.Rollback();
            }
            else
              Failed(c.Value);
          }
        }
        // Rewinds to before HEADER so the second alternative re-reads that token.
        c.Reset(save);
      }
      {
        var save = 0;
        Token w = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._HEADER, this))
            {
              Matched(c.Value);
              w = c.Value;
              c.Sync();
              return CreateCopyWithHeader(w);
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      return null;
    }
    
    /// <summary>
    /// Accepts NULL, an optional AS, then an expression that must be a literal. Bit 0x1 of m
    /// records that the reading without AS has been taken, so each of the two readings is tried at
    /// most once.
    /// </summary>
    protected virtual PgCopyWithNull CopyWithNull(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      var m = 0u;
      var save = 0;
      Token k = null, f = null;
      SqlExpr g = null;
      SqlLiteralExpr h = null;
      // tok is null here because f is still unset; copying it back into f later clears an AS token
      // kept from a failed first attempt.
      var tok = f;
      if (!s.MλAlloc(ref c))
        goto L0;
      save = c.RootIndex;
      if (!c.MoveNext())
        goto end;
      if (!c.Value.MλMatch(Tokens._NULL, this))
      {
        Failed(c.Value);
        goto end;
      }
      Matched(c.Value);
      k = c.Value;
      // Save point just after NULL, which the no-AS retry restores to.
      c.Save();
      // With no token left after NULL the AS reading cannot apply, so the bit is set at once and
      // only the no-AS reading runs.
      if (!c.MoveNext())
        m |= 0x1u;
      else
      {
        m &= 0xfffffffeu;
        tok = f;
        // A token other than AS sends control to L0, which rewinds so that same token is parsed as
        // the start of the expression.
        if (!c.Value.MλMatch(Tokens._AS, this))
        {
          Failed(c.Value);
          goto L0;
        }
        Matched(c.Value);
        f = c.Value;
      }
      L1:
      {
        c.Save();
        g = this.Expression(c.CreateFragment());
        if (!g.MλIsFail())
        {
          c.Sync();
          c.Commit();
          // An expression that parses but is not a literal is rejected: control falls through to
          // L0, and if the AS reading was active the expression is parsed again from the token
          // after NULL.
          var lit = g as SqlLiteralExpr;
          if (lit != null)
          {
            h = lit;
            goto evalLabel_10;
          }
        }
        else
          c.Rollback();
      }
      // Reached after a failed reading; a clear bit means the AS reading failed, so the no-AS
      // reading runs next. Example: for NULL 'n' the AS test fails on 'n', the cursor returns to
      // just after NULL, f is cleared and 'n' is parsed as the literal, giving
      // CreateCopyWithNull(NULL, null, 'n').
      L0:
      if ((m & 0x1u) == 0)
      {
        c.Restore();
        m |= 0x1u;
        f = tok;
        goto L1;
      }

      // Both readings failed: the pending save is dropped and the cursor rewinds to before NULL.
      c.Rollback();
      end:
      c.Reset(save);
      goto fail;
      evalLabel_10:
      c.Sync();
      return CreateCopyWithNull(k, f, h);
      fail:
      return null;
    }

    /// <summary>
    /// Uses the same two-reading scheme as CopyWithNull with QUOTE, but any expression is accepted,
    /// so the result is returned as soon as the expression parses, with no literal check.
    /// </summary>
    protected virtual PgCopyWithQuote CopyWithQuote(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      var m = 0u;
      var save = 0;
      Token k = null, f = null;
      SqlExpr g = null, h = null;
      var tok = f;
      if (!s.MλAlloc(ref c))
        goto L0;
      save = c.RootIndex;
      if (!c.MoveNext())
        goto end;
      if (!c.Value.MλMatch(Tokens._QUOTE, this))
      {
        Failed(c.Value);
        goto end;
      }
      Matched(c.Value);
      k = c.Value;
      c.Save();
      if (!c.MoveNext())
        m |= 0x1u;
      else
      {
        m &= 0xfffffffeu;
        tok = f;
        if (!c.Value.MλMatch(Tokens._AS, this))
        {
          Failed(c.Value);
          goto L0;
        }
        Matched(c.Value);
        f = c.Value;
      }
      L1:
      {
        c.Save();
        g = this.Expression(c.CreateFragment());
        if (!g.MλIsFail())
        {
          c.Sync();
          c.Commit();
          h = g;
          goto evalLabel_10;
        }
        else
          c.Rollback();
      }
      // If the AS reading failed, this rewinds to just after QUOTE and parses the expression again
      // with f cleared.
      L0:
      if ((m & 0x1u) == 0)
      {
        c.Restore();
        m |= 0x1u;
        f = tok;
        goto L1;
      }

      c.Rollback();
      end:
      c.Reset(save);
      goto fail;
      evalLabel_10:
      c.Sync();
      return CreateCopyWithQuote(k, f, h);
      fail:
      return null;
    }
    /// <summary>
    /// TIMES is tried before the column list and becomes a multiply operator atom. Otherwise a
    /// parsed ColumnNameList is returned as the list side of the choice, and default means neither
    /// matched.
    /// </summary>
    protected virtual Choice<SqlOperator, SqlColumnNameList> OperatorOrColumn(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token m = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._TIMES, this))
            {
              Matched(c.Value);
              m = c.Value;
              c.Sync();
              return this.ToAtom(m, Miberia.AnsiSql.AST.Operator.Multiply);
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      {
        var save = 0;
        SqlColumnNameList p = null;
        SqlColumnNameList k = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          c.Save();
          p = this.ColumnNameList(c.CreateFragment());
          if (!p.MλIsFail())
          {
            c.Sync();
            c.Commit();
            k = p;
            c.Sync();
            return k;
          }
          else
            c.Rollback();
        }
        c.Reset(save);
      }
      return default;
    }
    
    /// <summary>
    /// Same order as OperatorOrColumn, with a NameList as the fallback.
    /// </summary>
    protected virtual Choice<SqlOperator, SqlNameList> OperatorOrNameList(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token m = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._TIMES, this))
            {
              Matched(c.Value);
              m = c.Value;
              c.Sync();
              return this.ToAtom(m, Miberia.AnsiSql.AST.Operator.Multiply);
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      {
        var save = 0;
        SqlNameList p = null;
        SqlNameList k = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          c.Save();
          p = this.NameList(c.CreateFragment());
          if (!p.MλIsFail())
          {
            c.Sync();
            c.Commit();
            k = p;
            c.Sync();
            return k;
          }
          else
            c.Rollback();
        }
        c.Reset(save);
      }
      return default;
    }
    /// <summary>
    /// Tries the PROGRAM, STDIN and STDOUT rules in that order and returns the first that parses.
    /// Each failed attempt is reset to its saved index so the next starts at the same token, and
    /// null results when none matches.
    /// </summary>
    protected virtual IPgCopyFromOption CopyFromOption(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        IPgCopyFromOption k = null;
        IPgCopyFromOption m = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          c.Save();
          k = this.CopyFromProgram(c.CreateFragment());
          if (!k.MλIsFail())
          {
            c.Sync();
            c.Commit();
            m = k;
            c.Sync();
            return m;
          }
          else
            c.Rollback();
        }
        c.Reset(save);
      }
      {
        var save = 0;
        IPgCopyFromOption w = null;
        IPgCopyFromOption h = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          c.Save();
          w = this.CopyFromStdin(c.CreateFragment());
          if (!w.MλIsFail())
          {
            c.Sync();
            c.Commit();
            h = w;
            c.Sync();
            return h;
          }
          else
            c.Rollback();
        }
        c.Reset(save);
      }
      {
        var save = 0;
        IPgCopyFromOption y = null;
        IPgCopyFromOption j = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          c.Save();
          y = this.CopyFromStdout(c.CreateFragment());
          if (!y.MλIsFail())
          {
            c.Sync();
            c.Commit();
            j = y;
            c.Sync();
            return j;
          }
          else
            c.Rollback();
        }
        c.Reset(save);
      }
      return null;
    }
    
    /// <summary>
    /// PROGRAM must be followed by an expression; a PROGRAM token alone yields null.
    /// </summary>
    protected virtual IPgCopyFromOption CopyFromProgram(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token m = null;
        SqlExpr k = null, p = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._PROGRAM, this))
            {
              Matched(c.Value);
              m = c.Value;
              c.Save();
              k = this.Expression(c.CreateFragment());
              if (!k.MλIsFail())
              {
                c.Sync();
                c.Commit();
                p = k;
                c.Sync();
                return CreateCopyFromProgram(m, p);
              }
              else
                c.Rollback();
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      return null;
    }
    
    /// <summary>
    /// Matches only the single STDIN token.
    /// </summary>
    protected virtual IPgCopyFromOption CopyFromStdin(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token m = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._STDIN, this))
            {
              Matched(c.Value);
              m = c.Value;
              c.Sync();
              return CreateCopyFromStdin(m);
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      return null;
    }
    
    /// <summary>
    /// Matches only the single STDOUT token.
    /// </summary>
    protected virtual IPgCopyFromOption CopyFromStdout(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      {
        var save = 0;
        Token m = null;
        if (s.MλAlloc(ref c))
        {
          save = c.RootIndex;
          if (c.MoveNext())
          {
            if (c.Value.MλMatch(Tokens._STDOUT, this))
            {
              Matched(c.Value);
              m = c.Value;
              c.Sync();
              return CreateCopyFromStdout(m);
            }
            else
              Failed(c.Value);
          }
        }
        c.Reset(save);
      }
      return null;
    }
    
    /// <summary>
    /// Parses Name, PERC, then ROWTYPE or TYPE; for example Name PERC ROWTYPE gives
    /// CreatePercRowtypeOrTypeAttribute(name, PERC, ROWTYPE). Bit 0x1 of m marks that TYPE has been
    /// tried, so after ROWTYPE fails TYPE is tested exactly once.
    /// </summary>
    protected virtual SqlTypeAttribute PercRowtypeOrTypeAttribute(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      var m = 0u;
      var save = 0;
      SqlName k = null, p = null;
      Token f = null, g = null;
      if (!s.MλAlloc(ref c))
        goto end;
      save = c.RootIndex;
      c.Save();
      k = this.Name(c.CreateFragment());
      if (k.MλIsFail())
      {
        c.Rollback();
        goto goTo2;
      }
      c.Sync();
      c.Commit();
      p = k;
      // Running out of tokens after the name, or after PERC, fails the whole rule.
      if (!c.MoveNext())
        goto goTo2;
      if (!c.Value.MλMatch(Tokens._PERC, this))
      {
        Failed(c.Value);
        goto goTo2;
      }
      Matched(c.Value);
      f = c.Value;
      if (!c.MoveNext())
        goto goTo2;
      c.Save();
      m &= 0xfffffffeu;
      // On a mismatch the cursor is not advanced, so the TYPE test at goTo1 reads the same token.
      if (!c.Value.MλMatch(Tokens._ROWTYPE, this))
      {
        Failed(c.Value);
        goto goTo1;
      }
      Matched(c.Value);
      // Both keywords reach L0, so g holds whichever of ROWTYPE or TYPE matched.
      L0:
      g = c.Value;
      goto evalLabel_2;
      goTo1:
      if ((m & 0x1u) == 0)
      {
        m |= 0x1u;
        if (c.Value.MλMatch(Tokens._TYPE, this))
        {
          Matched(c.Value);
          goto L0;
        }
        else
          Failed(c.Value);
      }

      // Neither keyword matched: the save taken before the keyword is dropped and the cursor
      // rewinds to before the name.
      c.Rollback();
      goTo2:
      c.Reset(save);
      goto evalLabel_5;
      end:
      c.Restore();
      goto goTo1;
      evalLabel_2:
      c.Sync();
      return CreatePercRowtypeOrTypeAttribute(p, f, g);
      evalLabel_5:

      return null;
    }
  }
}
