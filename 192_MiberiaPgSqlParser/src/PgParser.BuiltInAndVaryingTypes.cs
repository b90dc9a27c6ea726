/*
 * Parses type syntax and the VARIADIC parameter mode by hand-written backtracking over a token
 * fragment. Each method allocates a cursor and remembers its root index. On success it calls
 * SyncParent and builds a node through a Create factory; on failure it resets to that index and
 * returns default or defers to the base parser. Sub-rules run on child fragments: a failed one is
 * rolled back, a matched one is synced and committed. Optional parts and alternatives go back to a
 * saved mark, and bits in f record which retries were already spent. BuiltInType drives AnsiTypes
 * and ArraySizeType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
  public partial class PgParser : AnsiSql.Parser.SqlParser
  {

    /// <summary>
    /// Accepts an opening parenthesis, one of five geometry keywords, a comma, a signed number and
    /// a closing parenthesis. For example, "( LINESTRING , 5 )" fails POINT, MULTIPOLYGON and
    /// GEOMETRY, setting bits 0x1, 0x2 and 0x4, then matches LINESTRING and continues at the comma.
    /// </summary>
    protected PgGeometryTypeParameters GeometryTypeParameters(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // GeometryTypeParameters <-- _LPAR ( _POINT | _MULTIPOLYGON | _GEOMETRY | _LINESTRING | _POLYGON ) _COMMA SignedNumericLiteral _RPAR
      uint f = 0U;
      int l = 0;

      Token p = null;
      Token r = null;
      Token t = null;
      SqlSignedNumericLiteral u = null;
      SqlSignedNumericLiteral w = null;
      Token @as = null;
      if (!s.MλAlloc(out c)) goto cont_2;
      l = c.c.RootIndex;

      if (!c.c.MoveNext()) goto cont_0;
      if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto cont_0;
      }
      MλMatched(c.c.Value);
      p = c.c.Value;

      if (!c.c.MoveNext()) goto cont_0;
      // The mark sits on the keyword token. Any later failure restores to it, so the next untried
      // keyword is tested against the same token.
      c.c.Save();
      f &= ~(0x8U);
      f &= ~(0x4U);
      f &= ~(0x2U);
      f &= ~(0x1U);
      // POINT is tried first and has no flag bit. The four later keywords are tried only while
      // their bit in f is still clear.
      if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType)))
      {
          MλFailed(c.c.Value);
        goto cont_3;
      }
      MλMatched(c.c.Value);
      
    // Every keyword alternative joins here, so the comma, the number and the closing parenthesis
    // are shared by all five.
    cont_3_0:
      r = c.c.Value;

      if (!c.c.MoveNext()) goto cont_2;
      if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto cont_2;
      }
      MλMatched(c.c.Value);
      t = c.c.Value;

      c.c.Save();
      u = SignedNumericLiteral(c.c.CreateFragment());
      if (u.MλIsFail()) { c.c.Rollback(); goto cont_2; }
      c.c.Sync();
      c.c.Commit();
      w = u;

      if (!c.c.MoveNext()) goto cont_2;
      if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto cont_2;
      }
      MλMatched(c.c.Value);
      @as = c.c.Value;

      goto success;

    // A failure after a keyword matched lands here. For "( POINT , x )", the number fails, the
    // cursor returns to POINT and MULTIPOLYGON is tried next.
    cont_2: 
      c.c.Restore();

    // The bits guarantee that each keyword is tried at most once, so the chain of retries ends.
    cont_3:
      if ((f & 0x1) == 0)
      {
        f |= 0x1U;
        if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._MULTIPOLYGON, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_2_0;
        }
        MλMatched(c.c.Value);
        goto cont_3_0;
      }

    cont_2_0:
      if ((f & 0x2) == 0)
      {
        f |= 0x2U;
        if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._GEOMETRY, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_0_0;
        }
        MλMatched(c.c.Value);
        goto cont_3_0;
      }

    cont_0_0:
      if ((f & 0x4) == 0)
      {
        f |= 0x4U;
        if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._LINESTRING, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_1_0;
        }
        MλMatched(c.c.Value);
        goto cont_3_0;
      }

    cont_1_0:
      if ((f & 0x8) == 0)
      {
        f |= 0x8U;
        if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._POLYGON, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto fail_0;
        }
        MλMatched(c.c.Value);
        goto cont_3_0;
      }

    // Every keyword has now failed. The saved mark is dropped and the cursor goes back to where
    // the rule began.
    fail_0:
      c.c.Rollback();

    cont_0:
      c.c.Reset(l);
      goto fail;

    success:
      c.c.SyncParent();
      return CreateGeometryTypeParameters(p, r, t, w, @as);

    fail:
      return default;
    }

    /// <summary>
    /// Tries three leading types in order: pseudo types, object identifier types, then the general
    /// types. The first leading type that parses wins. Later alternatives are never tried after
    /// that, because the bracket loop that follows cannot fail.
    /// </summary>
    protected virtual SqlDataType BuiltInType(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // BuiltInType <-- PseudoType { ArraySizeType }
      int f = 0;

      PgPseudoTypes l = null;
      SqlDataType p = null;
      PgArraySizeType r = null;
      IList<PgArraySizeType> t = null;
      int u = 0;
      SqlDataType w;
      if (s.MλAlloc(out c))
      {
        f = c.c.RootIndex;

        // A null result that is not a failure also falls through to the next alternative.
        c.c.Save();
        l = this.PseudoType(c.c.CreateFragment());
        if (l.MλIsFail()) { c.c.Rollback(); goto cont_0; }
        c.c.Sync();
        c.c.Commit();
        if ((w = l) != null)
        {
          p = w;

          // Collects zero or more bracket suffixes. The loop stops at the first ArraySizeType that
          // fails, and the cursor is left just after the last suffix that matched.
          u = (t == null) ? 0 : t.Count;
          do {
            c.c.Save();
            r = this.ArraySizeType(c.c.CreateFragment());
            if (r.MλIsFail()) { c.c.Rollback(); break; }
            c.c.Sync();
            c.c.Commit();
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t, r);
            u = (t == null) ? 0 : t.Count;
          } while (true);
          // With no suffix, t stays null and the length is 0. With "[] [3]", two entries are kept.
          Zenletia.Matchine.Runtime.MatcherOps.SetLength(t, u);
          goto success;
        }
      }

    // The cursor is reset to the start, so the next alternative parses the same tokens again.
    cont_0:
      c.c.Reset(f);
      // BuiltInType <-- ObjectIdentifierType { ArraySizeType }
      PgObjectIdentifierType by = null;
      SqlDataType cc = null;
      PgArraySizeType ch = null;
      IList<PgArraySizeType> cl = null;
      int ct = 0;
      SqlDataType db;
      if (s.MλAlloc(out c))
      {
        f = c.c.RootIndex;

        c.c.Save();
        by = this.ObjectIdentifierType(c.c.CreateFragment());
        if (by.MλIsFail()) { c.c.Rollback(); goto cont_0_0; }
        c.c.Sync();
        c.c.Commit();
        if ((db = by) != null)
        {
          cc = db;

          ct = (cl == null) ? 0 : cl.Count;
          do {
            c.c.Save();
            ch = this.ArraySizeType(c.c.CreateFragment());
            if (ch.MλIsFail()) { c.c.Rollback(); break; }
            c.c.Sync();
            c.c.Commit();
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref cl, ch);
            ct = (cl == null) ? 0 : cl.Count;
          } while (true);
          Zenletia.Matchine.Runtime.MatcherOps.SetLength(cl, ct);
          goto success_1;
        }
      }

    cont_0_0:
      c.c.Reset(f);
      // BuiltInType <-- AnsiTypes { ArraySizeType }
      SqlDataType df = null;
      SqlDataType @do = null;
      PgArraySizeType dt = null;
      IList<PgArraySizeType> el = null;
      int em = 0;
      if (s.MλAlloc(out c))
      {
        f = c.c.RootIndex;

        c.c.Save();
        df = this.AnsiTypes(c.c.CreateFragment());
        // This is the last alternative, so its failure ends the rule with default.
        if (df.MλIsFail()) { c.c.Rollback(); goto fail; }
        c.c.Sync();
        c.c.Commit();
        @do = df;

        em = (el == null) ? 0 : el.Count;
        do {
          c.c.Save();
          dt = this.ArraySizeType(c.c.CreateFragment());
          if (dt.MλIsFail()) { c.c.Rollback(); break; }
          c.c.Sync();
          c.c.Commit();
          Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref el, dt);
          em = (el == null) ? 0 : el.Count;
        } while (true);
        Zenletia.Matchine.Runtime.MatcherOps.SetLength(el, em);
        goto success_0;
      }

    fail:
      c.c.Reset(f);
      return default;

    // Each success label passes the leading type and its suffix list, which may be null, to
    // CreateType.
    success:
      c.c.SyncParent();
      return CreateType(p, t);

    success_1:
      c.c.SyncParent();
      return CreateType(cc, cl);

    success_0:
      c.c.SyncParent();
      return CreateType(@do, el);
    }

    /// <summary>
    /// Delegates to the base parser's Type rule on the caller's fragment itself, not on a child
    /// fragment. The MoveNext before the call only checks that at least one token remains.
    /// </summary>
    protected virtual SqlDataType AnsiTypes(in Fragment<Token> s)
    {
      //AnsiTypes --> Type
      CursorForFragment<Token> c = default;
      int f = 0;

      SqlDataType l = null;
      SqlDataType p = null;
      if (s.MλAlloc(out c))
      {
        f = c.c.RootIndex;

        if (!c.c.MoveNext()) goto fail;
        l = base.Type(in s);
        if (l.MλIsFail()) goto fail;
        p = l;
        // base.Type recorded on s how far it got; the cursor takes that position over so that
        // SyncParent below keeps it.
        c.c.Reset(s.EndIndex);
        goto success;
      }

    fail:
      c.c.Reset(f);
      return default;

      success:
      c.c.SyncParent();
      return p;
    }

    /// <summary>
    /// Accepts a bracket pair with an optional expression between the brackets. It gives "[]" a
    /// null expression and "[3]" the parsed expression.
    /// </summary>
    protected virtual PgArraySizeType ArraySizeType(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // ArraySizeType --> _LBRACK [ Expression ] _RBRACK
      uint f = 0U;
      int l = 0;

      Token p = null;
      SqlExpr r = null;
      SqlExpr t = null;
      Token u = null;
      var w = t;
      if (!s.MλAlloc(out c)) goto cont_0;
      l = c.c.RootIndex;

      if (!c.c.MoveNext()) goto fail;
      if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._LBRACK, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto fail;
      }
      MλMatched(c.c.Value);
      p = c.c.Value;

      // The mark is placed just after the opening bracket, and w keeps the empty expression value
      // for the retry.
      c.c.Save();
      f &= ~(0x1U);
      w = t;

      c.c.Save();
      // If the expression fails, or it parses but no closing bracket follows, the cursor returns
      // here. The closing bracket is then tried again with no expression.
      r = this.Expression(c.c.CreateFragment());
      if (r.MλIsFail()) { c.c.Rollback(); goto cont_0; }
      c.c.Sync();
      c.c.Commit();
      t = r;

    cont_0_0:
      if (!c.c.MoveNext()) goto cont_0;
      if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._RBRACK, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto cont_0;
      }
      MλMatched(c.c.Value);
      u = c.c.Value;

      goto success;

    // The first time through, bit 0x1 allows one retry without the expression. A second failure
    // means the closing bracket is missing, so the rule fails.
    cont_0:
      if ((f & 0x1) == 0)
      {
        f |= 0x1U;
        c.c.Restore();
        t = w;
        goto cont_0_0;
      }

      c.c.Rollback();

    fail:
      c.c.Reset(l);
      return default;

    success:
      c.c.SyncParent();
      return CreateArraySizeType(p, t, u);
    }

    /// <summary>
    /// Tries BIT VARYING with an optional size, then VARBIT with an optional size. If neither
    /// matches, it falls back to the base rule on the original fragment.
    /// </summary>
    protected override SqlDataType VaryingType(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // VaryingType <-- _BIT _VARYING [ DataTypeSize ]
      uint f = 0U;
      int l = 0;

      Token p = null;
      Token r = null;
      SqlDataTypeSize t = null;
      SqlDataTypeSize u = null;
      var w = u;
      SqlDataTypeSize @as;
      if (s.MλAlloc(out c))
      {
        l = c.c.RootIndex;

        if (!c.c.MoveNext()) goto cont_0;
        if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._BIT, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_0;
        }
        MλMatched(c.c.Value);
        p = c.c.Value;

        if (!c.c.MoveNext()) goto cont_0;
        if (c.c.Value == null || !c.c.Value.MλMatch(AnsiSql.Parser.Tokens._VARYING, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_0;
        }
        MλMatched(c.c.Value);
        r = c.c.Value;

        // The mark is placed after VARYING. If DataTypeSize fails or yields null, the cursor
        // restores here and the rule still succeeds with no size.
        c.c.Save();
        f &= ~(0x1U);
        w = u;

        c.c.Save();
        t = this.DataTypeSize(c.c.CreateFragment());
        if (t.MλIsFail()) { c.c.Rollback(); goto cont_1; }
        c.c.Sync();
        c.c.Commit();
        if ((@as = t) != null)
        {
          u = @as;
          goto success;
        }
      }

    // Bit 0x1 makes the size optional in exactly one way: it restores the mark and keeps u as the
    // null snapshot in w.
    cont_1: 
      if ((f & 0x1) == 0)
      {
        f |= 0x1U;
        c.c.Restore();
        u = w;
        goto success;
      }

      c.c.Rollback();

    // This is reached when BIT or VARYING did not match. The cursor resets so the VARBIT
    // alternative starts from the same token.
    cont_0:
      c.c.Reset(l);
      // VaryingType <-- _VARBIT [ DataTypeSize ]
      Token ch = null;
      SqlDataTypeSize cl = null;
      SqlDataTypeSize ct = null;
      var db = ct;
      if (s.MλAlloc(out c))
      {
        l = c.c.RootIndex;

        if (!c.c.MoveNext()) goto cont_2;
        if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._VARBIT, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto cont_2;
        }
        MλMatched(c.c.Value);
        ch = c.c.Value;

        c.c.Save();
        f &= ~(0x2U);
        db = ct;

        c.c.Save();
        cl = this.DataTypeSize(c.c.CreateFragment());
        if (cl.MλIsFail()) { c.c.Rollback(); goto cont_3; }
        c.c.Sync();
        c.c.Commit();
        if (cl != null)
        {
          var df = cl;
          ct = df;
          goto success_0;
        }
      }

    // Same optional-size handling as above, guarded by bit 0x2 and restoring to the mark placed
    // after VARBIT.
    cont_3: 
      if ((f & 0x2) == 0)
      {
        f |= 0x2U;
        c.c.Restore();
        ct = db;
        goto success_0;
      }

      c.c.Rollback();

    cont_2:
      c.c.Reset(l);

      // Both alternatives failed. The base parser gets the untouched fragment s.
      return base.VaryingType(in s);

    success:
      c.c.SyncParent();
      return CreateBitVaryingType(p, r, u);

    success_0:
      c.c.SyncParent();
      return CreateVarbitType(ch, ct);
    }

    /// <summary>
    /// Accepts a single VARIADIC token and builds a parameter mode from it. Any other token resets
    /// the cursor and leaves the decision to the base ParameterMode rule.
    /// </summary>
    protected override SqlBaseParameterMode ParameterMode(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // ParameterMode --> _VARIADIC
      int f = 0;
      if (s.MλAlloc(out c))
      {
        f = c.c.RootIndex;

        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._VARIADIC, this, default(RObjectType)))
            MλFailed(c.c.Value);
          else
          {
            MλMatched(c.c.Value);
            Token l = c.c.Value;

            c.c.SyncParent();
            return CreateVariadicParameterMode(l);
          }
        }
      }

      c.c.Reset(f);
      return base.ParameterMode(in s);
    }
  }
}
