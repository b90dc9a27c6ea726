/*
 * Parser rules for a SQL dialect: a LIKE predicate with optional negation, quantifier and ESCAPE;
 * a parenthesized window specification; a split-to-table function call with an optional library
 * prefix and a RETURNS column list; and a WITH ERROR clause. Every rule gets a cursor from its
 * token fragment and records the root index. It then matches tokens, or calls sub-rules on child
 * fragments, wrapping each attempt in Save with Commit or Rollback. Bits in a local `state` word
 * record which alternative of each optional or choice has been used up, and the goto labels form a
 * backtracking chain through them. On success the rule calls SyncParent and a Create* factory. On
 * failure it calls Reset to the root index and returns the type's default.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
  public partial class TdParser : SqlParser
  {
    #region Query Specification

    #region QuantifiedComparisons

    /// <summary>
    /// Parse a like predicate on a char string including quantifiers (all|some|any) and escape clause.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> A like predicate </returns>
    protected override SqlExpr LikeExpression(SqlExpr l, in Fragment<Token> s)
    {
      // Meaning of each `state` bit (a set bit means that branch is spent): 0x10 is NOT tried,
      // 0x20 is the no-negation branch used, 0x02 is ANY tried, 0x04 is SOME tried, 0x08 is the
      // no-quantifier branch used, and 0x01 is the no-ESCAPE branch used. Circumflex and ALL have
      // no bit because each is always tried first.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint state = 0;
      int r0 = 0;
      Token @not = null;
      Token like = null;
      Token all = null;
      SqlExpr e1_l = null;
      SqlExpr e2 = null;
      SqlExpr e3 = null;
      SqlExpr e4 = null;
      SqlEscapeSpecifier escape = null;
      SqlEscapeSpecifier escape1 = null;
      // These snapshots are restored into escape1, all and @not whenever that optional part is
      // skipped. They hold null because they are copied before any match assigns the real
      // variables.
      SqlEscapeSpecifier result_1 = escape1;
      Token result_2 = all;
      Token result_3 = @not;
      /// Expression: Optional(@not:[#Circumflex;#Not]).@like:#Like.
      ///    @all:Optional(#All;[#Any;#Some]).@e1:UnaryExpression.
      ///    @e2:AddExpression.Optional(@escape:EscapeSpecifier)
      if (!s.MλAlloc(ref c)) goto l4;
      // r0 lets the final failure path call Reset back to where this rule began, so the caller
      // sees no tokens consumed.
      r0 = c.c.RootIndex;
      // This marks the spot before the optional negation. With no token left, the rule restores
      // and marks the empty branch as used, so a later failure does not retry it and instead ends
      // the rule.
      c.c.Save();
      if (!c.c.MoveNext())
      {
        /// Optional
        c.c.Restore();
        state |= 0x20;
        goto l1;
      }
      // 0xFFdf and 0xFFef clear only bits 0x20 and 0x10, which reopens both remaining negation
      // branches. A failed circumflex test jumps to l8 to test NOT on the same token.
      state &= 0xFFdf;
      result_3 = @not;
      state &= 0xFFef;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l8;
      }
      l0:
      @not = c.c.Value;
      l1:
      if (!c.c.MoveNext()) goto l7;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LIKE, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l7;
      }
      like = c.c.Value;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        /// Optional
        c.c.Restore();
        state |= 0x08;
        goto l3;
      }
      // This clears bits 0x08, 0x04 and 0x02 so that ANY, SOME and the empty branch are all still
      // open if ALL fails.
      state &= 0xFFf7;
      result_2 = all;
      state &= 0xFFfb;
      state &= 0xFFfd;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l6;
      }
      l2:
      all = c.c.Value;
      l3:
      c.c.Save();
      /// Call(UnaryExpression)
      var fragment_22 = c.c.CreateFragment();
      // The UnaryExpression result becomes the left operand of AddExpression. e4 therefore covers
      // a unary operand plus any additive tail that AddExpression accepts.
      e1_l = UnaryExpression(ref fragment_22);
      if (e1_l.MλIsFail())
      {
        c.c.Rollback();
        // A failed pattern operand sends control to l5, which backtracks into the quantifier
        // choice.
        goto l5;
      }
      c.c.Sync();
      c.c.Commit();
      e2 = e1_l;
      c.c.Save();
      /// Call(AddExpression)
      var fragment_25 = c.c.CreateFragment();
      e3 = AddExpression(e2, ref fragment_25);
      if (e3.MλIsFail())
      {
        c.c.Rollback();
        goto l5;
      }
      c.c.Sync();
      c.c.Commit();
      e4 = e3;
      c.c.Save();
      state &= 0xFFfe;
      result_1 = escape1;
      c.c.Save();
      /// Call(EscapeSpecifier)
      var fragment_30 = c.c.CreateFragment();
      // ESCAPE is optional. A failure drops into l4, where the predicate still succeeds with
      // escape1 reset to null.
      escape = EscapeSpecifier(ref fragment_30);
      if (escape.MλIsFail())
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        escape1 = escape;
        goto l10;
      }
      l4:
      if ((state & 0x01) == 0)
      {
        state |= 0x01;
        c.c.Restore();
        escape1 = result_1;
        goto l10;
      }
      c.c.Rollback();
      l5:
      if ((state & 0x08) != 0)
      {
        c.c.Rollback();
        goto l7;
      }
      c.c.Restore();
      l6:
      if ((state & 0x02) == 0)
      {
        state |= 0x02;
        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ANY_, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          goto l2;
        }
        MλFailed(c.c.Value);
      }
      if ((state & 0x04) == 0)
      {
        state |= 0x04;
        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SOME, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          goto l2;
        }
        MλFailed(c.c.Value);
      }
      if ((state & 0x08) == 0)
      {
        state |= 0x08;
        // This is the last quantifier alternative: rewind to before the quantifier token and parse
        // the pattern with `all` back to null.
        c.c.Restore();
        all = result_2;
        goto l3;
      }
      c.c.Rollback();
      l7:
      if ((state & 0x20) != 0)
      {
        c.c.Rollback();
        goto l9;
      }
      c.c.Restore();
      l8:
      if ((state & 0x10) == 0)
      {
        state |= 0x10;
        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          goto l0;
        }
        MλFailed(c.c.Value);
      }
      if ((state & 0x20) == 0)
      {
        state |= 0x20;
        c.c.Restore();
        @not = result_3;
        goto l1;
      }
      c.c.Rollback();
      l9:
      c.c.Reset(r0);
      return default(SqlExpr);
      l10:
      c.c.SyncParent();
      return CreateLikeQuantified(l, @not, like, all, e4, escape1);
    }
    #endregion


    #region WindowSpecification

    /// <summary>
    /// Parse a Sql window specification.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> A Sql window specification </returns>
    protected override SqlWindowSpecification WindowSpecification(in Fragment<Token> s)
    {
      // Meaning of each `state` bit (a set bit means that clause has been dropped): 0x10 is Name,
      // 0x08 is the partition clause, 0x04 is the order clause, 0x02 is WithTies, and 0x01 is the
      // frame clause.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint state = 0;
      int r0 = 0;
      Token l = null;
      SqlName n = null;
      SqlName n1 = null;
      SqlWindowPartitionClause p = null;
      SqlWindowPartitionClause p1 = null;
      SqlOrderBy o = null;
      SqlOrderBy o1 = null;
      SqlWithTies w = null;
      SqlWithTies w1 = null;
      SqlWindowFrameClause f = null;
      SqlWindowFrameClause f1 = null;
      Token r = null;
      SqlWindowFrameClause result_1 = f1;
      SqlWithTies result_2 = w1;
      SqlOrderBy result_3 = o1;
      SqlWindowPartitionClause result_4 = p1;
      SqlName result_5 = n1;
      /// Expression: @l:#LPar.Optional(@n:Name).
      ///    Optional(@p:WindowPartitionClause).
      ///    Optional(@o:WindowOrderClause).
      ///    Optional(@w:WithTies).
      ///    Optional(@f:WindowFrameClause).@r:#RPar
      if (!s.MλAlloc(ref c)) goto l5;
      r0 = c.c.RootIndex;
      // The opening parenthesis is mandatory and comes before any choice point, so failing it goes
      // straight to the final reset.
      if (!c.c.MoveNext()) goto l10;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l10;
      }
      l = c.c.Value;
      // Each optional clause below follows one pattern. There is an outer Save, its bit is
      // cleared, its absent value is captured, and an inner Save wraps the call. A failed call
      // jumps to that clause's label, which sets the bit, restores and continues with the clause
      // absent.
      c.c.Save();
      state &= 0xFFef;
      result_5 = n1;
      c.c.Save();
      /// Call(Name)
      var fragment_18 = c.c.CreateFragment();
      n = Name(ref fragment_18);
      if (n.MλIsFail())
      {
        c.c.Rollback();
        goto l9;
      }
      c.c.Sync();
      c.c.Commit();
      n1 = n;
      l0:
      c.c.Save();
      state &= 0xFFf7;
      result_4 = p1;
      c.c.Save();
      /// Call(WindowPartitionClause)
      var fragment_22 = c.c.CreateFragment();
      p = WindowPartitionClause(ref fragment_22);
      if (p.MλIsFail())
      {
        c.c.Rollback();
        goto l8;
      }
      c.c.Sync();
      c.c.Commit();
      p1 = p;
      l1:
      c.c.Save();
      state &= 0xFFfb;
      result_3 = o1;
      c.c.Save();
      /// Call(WindowOrderClause)
      var fragment_26 = c.c.CreateFragment();
      o = WindowOrderClause(ref fragment_26);
      if (o.MλIsFail())
      {
        c.c.Rollback();
        goto l7;
      }
      c.c.Sync();
      c.c.Commit();
      o1 = o;
      l2:
      c.c.Save();
      state &= 0xFFfd;
      result_2 = w1;
      c.c.Save();
      /// Call(WithTies)
      var fragment_30 = c.c.CreateFragment();
      w = WithTies(ref fragment_30);
      if (w.MλIsFail())
      {
        c.c.Rollback();
        goto l6;
      }
      c.c.Sync();
      c.c.Commit();
      w1 = w;
      l3:
      c.c.Save();
      state &= 0xFFfe;
      result_1 = f1;
      c.c.Save();
      /// Call(WindowFrameClause)
      var fragment_34 = c.c.CreateFragment();
      f = WindowFrameClause(ref fragment_34);
      if (f.MλIsFail())
      {
        c.c.Rollback();
        goto l5;
      }
      c.c.Sync();
      c.c.Commit();
      f1 = f;
      l4:
      if (c.c.MoveNext())
      {
        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          r = c.c.Value;
          goto l11;
        }
        MλFailed(c.c.Value);
      }
      l5:
      if ((state & 0x01) == 0)
      {
        state |= 0x01;
        c.c.Restore();
        f1 = result_1;
        goto l4;
      }
      c.c.Rollback();
      // Each backward jump (l6 to l3, l7 to l2, and so on) re-runs the later clauses' code, which
      // clears their bits again. For example, dropping WithTies means the frame clause is tried
      // afresh.
      l6:
      if ((state & 0x02) == 0)
      {
        state |= 0x02;
        c.c.Restore();
        w1 = result_2;
        goto l3;
      }
      c.c.Rollback();
      l7:
      if ((state & 0x04) == 0)
      {
        state |= 0x04;
        c.c.Restore();
        o1 = result_3;
        goto l2;
      }
      c.c.Rollback();
      l8:
      if ((state & 0x08) == 0)
      {
        state |= 0x08;
        c.c.Restore();
        p1 = result_4;
        goto l1;
      }
      c.c.Rollback();
      // Name is the first clause, so once it has also been dropped every combination has failed.
      l9:
      if ((state & 0x10) == 0)
      {
        state |= 0x10;
        c.c.Restore();
        n1 = result_5;
        goto l0;
      }
      c.c.Rollback();
      l10:
      c.c.Reset(r0);
      return default(SqlWindowSpecification);
      l11:
      c.c.SyncParent();
      return CreateWindowSpecification(l, n1, p1, o1, w1, f1, r);
    }
    #endregion

    #endregion

    #region SplitToTable Extension

    /// <summary>
    /// Parse a String Split to Table function.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> A Sql split to table function </returns>
    protected virtual TdSplitToTable SplitToTable(in Fragment<Token> s)
    {
      // Only bit 0x01 is used here; it records that the Sysfnlib prefix has been skipped.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint state = 0;
      int r0 = 0;
      TdSysfnlib sysfnlib = null;
      TdSysfnlib sysfnlib1 = null;
      Token l = null;
      SqlExpr e = null;
      SqlExpr e1 = null;
      Token ret = null;
      Token r1 = null;
      IList<TdReturnsElements> re = null;
      IList<Token> c4 = null;
      Token r = null;
      TdSysfnlib result_1 = sysfnlib1;
      /// Expression: Optional(@sysfnlib:Sysfnlib).
      ///    @l:#STRTOK_SPLIT_TO_TABLE.
      ///    @e:ParenthesizedValueExpression.
      ///    @ret:#Returns.
      ///    #LPar.
      ///    %re:ReturnsElements
      ///    %c4:#Comma.
      ///    @r:#RPar
      if (!s.MλAlloc(ref c)) goto l1;
      r0 = c.c.RootIndex;
      // The outer Save marks the spot before the optional prefix. A failed Sysfnlib call goes to
      // l1, which takes the no-prefix branch.
      c.c.Save();
      state &= 0xFFfe;
      result_1 = sysfnlib1;
      c.c.Save();
      /// Call(Sysfnlib)
      var fragment_12 = c.c.CreateFragment();
      sysfnlib = Sysfnlib(in fragment_12);
      if (sysfnlib.MλIsFail())
      {
        c.c.Rollback();
        goto l1;
      }
      c.c.Sync();
      c.c.Commit();
      sysfnlib1 = sysfnlib;
      // Trace for input starting with STRTOK_SPLIT_TO_TABLE: Sysfnlib fails on its first token, so
      // l1 sets 0x01, restores and returns here. The function keyword then matches the same token.
      l0:
      if (!c.c.MoveNext()) goto l1;
      // This keyword comes from the dialect's own Tokens class, unlike the AnsiTokens used for the
      // shared punctuation and keywords.
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._STRTOK_SPLIT_TO_TABLE, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      l = c.c.Value;
      c.c.Save();
      /// Call(ParenthesizedValueExpression)
      var fragment_15 = c.c.CreateFragment();
      // Calling through `base` uses the SqlParser version even if this class overrides
      // ParenthesizedValueExpression.
      e = base.ParenthesizedValueExpression(ref fragment_15);
      if (e.MλIsFail())
      {
        c.c.Rollback();
        goto l1;
      }
      c.c.Sync();
      c.c.Commit();
      e1 = e;
      // RETURNS and "(" are mandatory. Note that l holds the function keyword and r1 holds this
      // opening parenthesis.
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RETURNS, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      ret = c.c.Value;
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      r1 = c.c.Value;
      c.c.Save();
      var fragment_23 = c.c.CreateFragment();
      // Seq parses ReturnsElements items separated by COMMA, filling re with the items and c4 with
      // the separator tokens. It is bounded by 1 and int.MaxValue.
      if (base.Seq<TdReturnsElements, TdParser>(this, ref fragment_23, (p, s2) => p.ReturnsElements(in s2), AnsiTokens._COMMA,
                    ref re, ref c4, false, 1, int.MaxValue).MλIsFail())
      {
        // l2 first pops the Save made before the list, then joins the common failure path at l1.
        goto l2;
      }
      c.c.Sync();
      c.c.Commit();
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      r = c.c.Value;
      goto l3;

      // Every failure after the prefix arrives here. The first time, it retries from l0 without
      // the prefix. If the prefix had matched, the retry starts at the prefix token itself.
      l1:
      if ((state & 0x01) == 0)
      {
        state |= 0x01;
        c.c.Restore();
        sysfnlib1 = result_1;
        goto l0;
      }
      c.c.Rollback();
      c.c.Reset(r0);
      return default(TdSplitToTable);
      l2:
      c.c.Rollback();
      goto l1;
      l3:
      c.c.SyncParent();
      // sysfnlib1 is null when the call had no prefix.
      return CreateSplitToTable(sysfnlib1, l, e1, ret, r1, re, c4, r);
    }



    /// <summary>
    /// Select Returns Elements.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> returns elements of split to table function </returns>
    protected virtual TdReturnsElements ReturnsElements(in Fragment<Token> s)
    {
      // Name and Type are both required and either failure ends the rule. Only the trailing
      // attribute is optional, tracked by bit 0x01.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint state = 0;
      int r0 = 0;
      SqlName name = null;
      SqlName name1 = null;
      SqlDataType type = null;
      SqlDataType type1 = null;
      TdDataTypeAttribute attr = null;
      TdDataTypeAttribute attr1 = null;
      TdDataTypeAttribute result_1 = attr1;
      /// Expression: @name:Name.@type:Type.
      ///    Optional(@attr:DataTypeAttribute)
      if (!s.MλAlloc(ref c)) goto l0;
      r0 = c.c.RootIndex;
      c.c.Save();
      /// Call(Name)
      var fragment_7 = c.c.CreateFragment();
      name = Name(ref fragment_7);
      if (name.MλIsFail())
      {
        c.c.Rollback();
        goto l1;
      }
      c.c.Sync();
      c.c.Commit();
      name1 = name;
      c.c.Save();
      /// Call(Type)
      var fragment_9 = c.c.CreateFragment();
      type = Type(ref fragment_9);
      if (type.MλIsFail())
      {
        c.c.Rollback();
        goto l1;
      }
      c.c.Sync();
      c.c.Commit();
      type1 = type;
      c.c.Save();
      state &= 0xFFfe;
      result_1 = attr1;
      c.c.Save();
      /// Call(DataTypeAttribute)
      var fragment_13 = c.c.CreateFragment();
      attr = DataTypeAttribute(in fragment_13);
      // A missing attribute is not an error: control falls into l0, which records the skip and
      // returns with attr1 null.
      if (attr.MλIsFail())
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        attr1 = attr;
        goto l2;
      }
      l0:
      if ((state & 0x01) == 0)
      {
        state |= 0x01;
        c.c.Restore();
        attr1 = result_1;
        goto l2;
      }
      c.c.Rollback();
      l1:
      c.c.Reset(r0);
      return default(TdReturnsElements);
      l2:
      c.c.SyncParent();
      return CreateReturnsElements(name1, type1, attr1);
    }


    /// <summary>
    /// Select Sysfnlib.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> Sysfnlib keyword </returns>
    protected virtual TdSysfnlib Sysfnlib(in Fragment<Token> s)
    {
      // Two fixed tokens with no alternatives, so no Save is needed. A mismatch or end of input
      // simply resets to the root index.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int r0 = 0;
      Token sys = null;
      Token dot = null;
      /// Expression: @sys:#_SYSFNLIB.#Dot
      if (!s.MλAlloc(ref c)) goto l1;
      r0 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._TD_SYSFNLIB, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      sys = c.c.Value;
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      dot = c.c.Value;
      // This returns the prefix node holding both the library token and the dot, so later code can
      // keep the exact tokens.
      c.c.SyncParent();
      return CreateSysfnlib(sys, dot);
      l1:
      c.c.Reset(r0);
      return default(TdSysfnlib);
    }

    #endregion

    #region WithError Extension


    /// <summary>
    /// Parse a II WithError expression.
    /// </summary>
    /// <param name="s"> A fragment of tokens </param>
    /// <returns> A II WithError expression </returns>
    protected virtual TdWithError WithError(in Fragment<Token> s)
    {
      // Same fixed two-token shape as Sysfnlib: WITH must be followed directly by ERROR, otherwise
      // the rule resets to the root index and returns the default.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int r0 = 0;
      Token w = null;
      Token er = null;
      /// Expression: @w:#With.
      ///    @er:#Error
      if (!s.MλAlloc(ref c)) goto l1;
      r0 = c.c.RootIndex;
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      w = c.c.Value;
      if (!c.c.MoveNext()) goto l1;
      if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ERROR, this, default(RObjectType)))
      {
        MλMatched(c.c.Value);
      }
      else
      {
        MλFailed(c.c.Value);
        goto l1;
      }
      er = c.c.Value;
      c.c.SyncParent();
      return CreateWithError(w, er);
      l1:
      c.c.Reset(r0);
      return default(TdWithError);
    }


    #endregion

  }
}
