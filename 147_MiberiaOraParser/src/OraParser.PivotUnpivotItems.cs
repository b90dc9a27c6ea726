/*
 * Parses the Oracle-specific parts of PIVOT and UNPIVOT clauses: the optional alias after a pivot,
 * the measure columns of an UNPIVOT, and each item of the IN list. Each method walks a token
 * Fragment with a CursorForFragment and tries its alternatives in a fixed order. A failed
 * alternative rewinds the cursor with Rollback or Reset to the start index taken from RootIndex,
 * and a successful one calls SyncParent before returning. PivotUnpivotAlias first rules out join
 * keywords, so a following join is not read as an alias. PivotInItem falls back to the base
 * SqlParser when its Oracle forms do not match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Parser
{
  public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser 
  {
    #region PivotUnpivotAlias MATCHER

    /// <summary>
    /// Use PivotUnpivotAlias as a Regular Expression.
    /// Returns a value if the token sequence matches PivotUnpivotAlias, or null otherwise.    /// </summary>
    protected virtual SqlAsClause PivotUnpivotAlias(in Fragment<Token> s)
    {
      // c is reused by every alternative below: MλAlloc sets it up on the fragment again for each
      // try, and y1 keeps the root index to rewind to.
      CursorForFragment<Token> c;
      c = default;
      // y is a bit set of the alternatives already tried within one group; each group clears its
      // own bits before it starts, e.g. 0x1, 0x2 and 0x4 for LEFT, RIGHT and FULL in the second
      // group.
      var y = (uint)0;
      var y1 = 0;
      // First guard: a bare JOIN token. If it comes next, the method returns null, so the keyword
      // is not taken as an alias.
      if (s.MλAlloc(ref c))
      {
        y1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            goto L_END;
          }
          this.MλFailed(c.c.Value);
        }
      }
      // JOIN did not match: rewind to the start so the next guard sees the same first token.
      c.c.Reset(y1);
      goto L_END0;
      L_END:
      c.c.SyncParent();
      // A join keyword follows, so no alias is produced here.
      return null;
      L_END0:
      if (!s.MλAlloc(ref c)) goto L_11;
      y1 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L_REWIND1;
      // Save marks the position just after the first token, so after a failed JOIN check, Restore
      // lets the next keyword be compared with that same token.
      c.c.Save();
      y &= ~(uint)0x4;
      y &= ~(uint)0x2;
      y &= ~(uint)0x1;
      if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INNER, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        goto L_12;
      }
      this.MλMatched(c.c.Value);
      // Shared tail for every first keyword of this group: the next token must be JOIN.
      L_10:
      if (c.c.MoveNext())
      {
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END1;
        }
        this.MλFailed(c.c.Value);
      }
      // JOIN did not follow, so return to the saved position and try the next untried first
      // keyword.
      L_11: c.c.Restore();
      L_12:
      if ((y & 0x1) == 0)
      {
        // The bit is set before the test, so each keyword is tried at most once and the loop
        // through L_10 ends. Example: for "LEFT X", INNER fails, LEFT matches, X is not JOIN,
        // Restore runs, RIGHT and FULL then fail, and Rollback ends the group.
        y |= 0x1;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_10;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x2) == 0)
      {
        y |= 0x2;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_10;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x4) == 0)
      {
        y |= 0x4;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FULL, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_10;
        }
        this.MλFailed(c.c.Value);
      }
      // Every alternative has been used: drop the save point and rewind to the start.
      c.c.Rollback();
      L_REWIND1:
      c.c.Reset(y1);
      goto L_END2;
      L_END1:
      c.c.SyncParent();
      return null;
      L_END2:
      if (!s.MλAlloc(ref c)) goto L_21;
      y1 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L_REWIND3;
      c.c.Save();
      y &= ~(uint)0x10;
      y &= ~(uint)0x8;
      if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        goto L_22;
      }
      this.MλMatched(c.c.Value);
      // OUTER and then JOIN must both follow; a mismatch on either goes to L_21 to retry with the
      // next first keyword.
      L_20:
      if (c.c.MoveNext())
      {
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OUTER, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          if (c.c.MoveNext())
          {
            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType)))
            {
              this.MλMatched(c.c.Value);
              goto L_END3;
            }
            this.MλFailed(c.c.Value);
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
      L_21: c.c.Restore();
      L_22:
      if ((y & 0x8) == 0)
      {
        y |= 0x8;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_20;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x10) == 0)
      {
        y |= 0x10;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FULL, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_20;
        }
        this.MλFailed(c.c.Value);
      }
      c.c.Rollback();
      L_REWIND3:
      c.c.Reset(y1);
      goto L_END4;
      L_END3:
      c.c.SyncParent();
      return null;
      L_END4:
      if (!s.MλAlloc(ref c)) goto L_30;
      y1 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L_REWIND5;
      if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CROSS, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        goto L_REWIND5;
      }
      this.MλMatched(c.c.Value);
      if (!c.c.MoveNext()) goto L_REWIND5;
      c.c.Save();
      y &= ~(uint)0x80;
      y &= ~(uint)0x40;
      y &= ~(uint)0x20;
      // JOIN is tried without a bit; the bit tests below cover the other second keywords.
      if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType)))
      {
        this.MλMatched(c.c.Value);
        goto L_END5;
      }
      this.MλFailed(c.c.Value);
      L_31:
      if ((y & 0x20) == 0)
      {
        y |= 0x20;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._APPLY, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END5;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x40) == 0)
      {
        y |= 0x40;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NATURAL, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END5;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x80) == 0)
      {
        y |= 0x80;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INNER, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END5;
        }
        this.MλFailed(c.c.Value);
      }
      c.c.Rollback();
      L_REWIND5:
      c.c.Reset(y1);
      goto L_END6;
      L_30: c.c.Restore();
      goto L_31;
      L_END5:
      c.c.SyncParent();
      return null;
      L_END6:
      if (s.MλAlloc(ref c))
      {
        y1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OUTER, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            if (c.c.MoveNext())
            {
              if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._APPLY, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                goto L_END7;
              }
              this.MλFailed(c.c.Value);
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      c.c.Reset(y1);
      goto L_END8;
      L_END7:
      c.c.SyncParent();
      return null;
      L_END8:
      if (!s.MλAlloc(ref c)) goto L_37;
      y1 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L_REWIND9;
      if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NATURAL, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        goto L_REWIND9;
      }
      this.MλMatched(c.c.Value);
      if (!c.c.MoveNext()) goto L_REWIND9;
      c.c.Save();
      y &= ~(uint)0x1000;
      y &= ~(uint)0x800;
      y &= ~(uint)0x400;
      y &= ~(uint)0x200;
      y &= ~(uint)0x100;
      if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType)))
      {
        this.MλMatched(c.c.Value);
        goto L_END9;
      }
      this.MλFailed(c.c.Value);
      L_38:
      if ((y & 0x100) == 0)
      {
        y |= 0x100;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INNER, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END9;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x200) == 0)
      {
        y |= 0x200;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END9;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x400) == 0)
      {
        y |= 0x400;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END9;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x800) == 0)
      {
        y |= 0x800;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FULL, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END9;
        }
        this.MλFailed(c.c.Value);
      }
      if ((y & 0x1000) == 0)
      {
        y |= 0x1000;
        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CROSS, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          goto L_END9;
        }
        this.MλFailed(c.c.Value);
      }
      c.c.Rollback();
      L_REWIND9:
      c.c.Reset(y1);
      goto L_END10;
      L_37: c.c.Restore();
      goto L_38;
      L_END9:
      c.c.SyncParent();
      return null;
      L_END10:
      SqlAsClause f = null;
      SqlAsClause f1 = null;
      if (s.MλAlloc(ref c))
      {
        y1 = c.c.RootIndex;
        c.c.Save();
        var v = this.AsClause(c.c.CreateFragment());
        // On failure, Rollback drops the save point and the method returns null; on success, Sync
        // and Commit keep the consumed tokens before SyncParent.
        if (v.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          f = v;
          f1 = f;
          goto L_END12;
        }
      }
      c.c.Reset(y1);
      goto L_END13;
      L_END12:
      c.c.SyncParent();
      return f1;
      L_END13:
      return null;
    }

    #endregion


    #region UnpivotMeasureColumns MATCHER

    /// <summary>
    /// Use UnpivotMeasureColumns as a Regular Expression.
    /// Returns a value if the token sequence matches UnpivotMeasureColumns, or null otherwise.    /// </summary>
    protected virtual Choice<SqlName, SqlColumnNameList> UnpivotMeasureColumns(in Fragment<Token> s)
    {
      // Here y is only the start index used for rewinding, not a bit set as in PivotUnpivotAlias.
      var c = default(CursorForFragment<Token>);
      var y = 0;
      SqlName f = null;
      SqlName f1 = null;
      // A single Name is tried before a ColumnNameList, so when both could match, the Name form
      // wins.
      if (s.MλAlloc(ref c))
      {
        y = c.c.RootIndex;
        c.c.Save();
        var v = this.Name(c.c.CreateFragment());
        if (v.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          f = v;
          f1 = f;
          goto L_END1;
        }
      }
      c.c.Reset(y);
      goto L_END2;
      L_END1:
      c.c.SyncParent();
      // The SqlName is converted to the Choice; callers tell the two forms apart by which value is
      // present.
      return f1;
      L_END2:
      SqlColumnNameList f2 = null;
      SqlColumnNameList f3 = null;
      if (s.MλAlloc(ref c))
      {
        y = c.c.RootIndex;
        c.c.Save();
        var v1 = this.ColumnNameList(c.c.CreateFragment());
        if (v1.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          f2 = v1;
          f3 = f2;
          goto L_END4;
        }
      }
      c.c.Reset(y);
      goto L_END5;
      L_END4:
      c.c.SyncParent();
      return f3;
      L_END5:
      return default(Choice<SqlName, SqlColumnNameList>);
    }

    #endregion


    /// <summary>
    /// isUnpivot selects one of two grammars: for PIVOT, a comma-separated list of AnySeq items;
    /// for UNPIVOT, a name or name list followed by an optional literal. If the selected form
    /// fails, base.PivotInItem is tried on the same fragment with the same flag.
    /// </summary>
    protected override ISqlPivotInItem PivotInItem(in Fragment<Token> s, bool isUnpivot)
    {
      var c = default(CursorForFragment<Token>);
      var y = (uint)0;
      var y1 = 0;
      IList<OraAnyKeywordAst> f = null;
      IList<Token> f1 = null;
      // isUnpivot is compared with false, so this branch runs only for PIVOT; MλMatched and
      // MλFailed record the outcome in the same way as token matches.
      if (MatchOps.MλMatch(isUnpivot, false, this, default(RStructType)))
      {
        MatchOps.MλMatched(this, isUnpivot);
        if (s.MλAlloc(ref c))
        {
          y1 = c.c.RootIndex;
          c.c.Save();
          var t = c.c.CreateFragment();
          // Seq collects from one up to int.MaxValue AnySeq results separated by COMMA. It fills f
          // with the items and f1 with a Token list, and both are passed to
          // CreateAnyKeywordSequence.
          if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<OraAnyKeywordAst, OraParser>(this, t, (p, s2) => p.AnySeq(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref f, ref f1, false, 1, int.MaxValue)))
          {
            c.c.Sync();
            c.c.Commit();
            goto L_END0;
          }
          else c.c.Rollback();
        }
        // The sequence did not match: rewind and fall through. The UNPIVOT test then fails on this
        // flag, which leads to the base call.
        c.c.Reset(y1);
        goto L_END1;
        L_END0:
        c.c.SyncParent();
        return CreateAnyKeywordSequence(f, f1);
      }
      else
      {
        MatchOps.MλFailed(this, isUnpivot);
      }
      L_END1:
      Choice<SqlColumnNameList, SqlName> f2 = default;
      Choice<SqlColumnNameList, SqlName> f3 = default;
      OraUnPivotInAsLiteral f4 = null;
      OraUnPivotInAsLiteral f5 = null;
      // y2 holds the value that f5 is reset to if the optional literal is skipped; it starts as
      // null.
      var y2 = f5;
      if (MatchOps.MλMatch(isUnpivot, true, this, default(RStructType)))
      {
        MatchOps.MλMatched(this, isUnpivot);
        if (s.MλAlloc(ref c))
        {
          y1 = c.c.RootIndex;
          c.c.Save();
          var v = this.NameOrNameList(c.c.CreateFragment());
          if (v.MλIsFail())
          {
            c.c.Rollback();
            goto L_REWIND2;
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            f2 = v;
          }
          f3 = f2;
          y &= ~(uint)0x1;
          // The Choice must hold one of its two values; an empty one counts as no match and
          // rewinds.
          if (!f3.HasValue1 && !f3.HasValue2) goto L_REWIND2;
          // Two save points are set here. The outer one lets the optional literal be dropped with
          // Restore, and the inner one is undone by Rollback when UnPivotInAsLiteral fails.
          c.c.Save();
          y2 = f5;
          c.c.Save();
          var u = this.UnPivotInAsLiteral(c.c.CreateFragment());
          if (u.MλIsFail())
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            f4 = u;
            f5 = f4;
            goto L_END3;
          }
        }
        // The literal is optional. On its first failure, bit 0x1 is set, the cursor goes back to
        // just after the name, f5 takes back its earlier null, and the item is built without a
        // literal.
        if ((y & 0x1) == 0)
        {
          y |= 0x1;
          c.c.Restore();
          f5 = y2;
          goto L_END3;
        }
        c.c.Rollback();
        L_REWIND2:
        c.c.Reset(y1);
        goto L_END4;
        L_END3:
        c.c.SyncParent();
        // f3 holds the column name or name list, and f5 holds the literal or null.
        return CreateUnPivotInClauseItem(f3, f5);
      }
      else
      {
        MatchOps.MλFailed(this, isUnpivot);
      }
      // Both Oracle forms failed, so the base parser gets the same fragment and flag.
      L_END4: return base.PivotInItem(s, isUnpivot);
    }

  }
}
