/*
 * Recursive-descent rules for SHOW ERRORMAP, SHOW VERSIONS/VERSION, IF ... THEN statements and the
 * boolean comparison grammar their conditions use. Each rule allocates a cursor over its fragment
 * and records the root index. On a mismatch it resets the cursor to that index and returns null,
 * so a caller can try another rule at the same position. Sub-rules run on a fragment created from
 * the cursor, bracketed by Save, then Rollback on failure or Sync and Commit on success.
 * Conditions descend Expression → LogicalComparison → LogicalComparisonPart / ParentizedComparison
 * → BinaryComparison → PrimaryExpr, and ParentizedComparison recurses back into Expression inside
 * parentheses.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser {
  public partial class TdsParser: BaseParser<TdsSource>, IScriptParser {
    /// <summary>
    /// Matches the two-token sequence SHOW ERRORMAP and passes both tokens, with the caller's point
    /// token, to CreateShowErrorMap; any other input yields null after the cursor is reset.
    /// </summary>
    private ITdsScriptTopLevelStatement ShowErrorMapStatement(in Fragment<Token> s, Token point) {
      var c = default(CursorForFragment<Token>);
      var m60 = 0;
      Token b;
      Token d;
      if(s.MλAlloc(ref c)) {
        m60 = c.RootIndex;
        {
          if(c.MoveNext()) {
            if(c.Value.MλMatch(Tokens._SHOW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
              MλMatched(c.Value);
              b = c.Value;
              {
                if(c.MoveNext()) {
                  if(c.Value.MλMatch(Tokens._ERRORMAP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    MλMatched(c.Value);
                    d = c.Value;
                    goto m61;
                  }
                  MλFailed(c.Value);
                }
                goto m59;
              }
            }
            MλFailed(c.Value);
          }
          goto m59;
        }
      }
      // Every failed match lands here, and resetting to the recorded root index returns the cursor
      // to its starting position before null is returned.
      m59:
      c.Reset(m60);
      goto m62;
      m61:
      c.SyncParent();
      return CreateShowErrorMap(point, b, d);
      m62:
      return null;
    }
    /// <summary>
    /// Matches SHOW followed by either VERSIONS or VERSION; m receives whichever keyword token
    /// matched, so CreateShowVersions sees the spelling that was used.
    /// </summary>
    private ITdsScriptTopLevelStatement ShowVersionsStatement(in Fragment<Token> s, Token point) {
      var c = default(CursorForFragment<Token>);
      UInt32 g = 0;
      var m65 = 0;
      Token d = null;
      Token m = null;
      if(!(s.MλAlloc(ref c))) {
        goto m66;
      }
      m65 = c.RootIndex;
      if(!(c.MoveNext())) {
        goto m71;
      }
      if(c.Value.MλMatch(Tokens._SHOW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
        MλMatched(c.Value);
      }
      else {
        MλFailed(c.Value);
        goto m71;
      }
      d = c.Value;
      if(!(c.MoveNext())) {
        goto m71;
      }
      // The saved position marks the start of the keyword choice, so a failed alternative can be
      // rolled back as a unit.
      c.Save();
      // Clearing bit 0 marks the VERSION alternative as not yet tried; the bit is set before
      // VERSION is tested, so that alternative is tried at most once.
      g &= (UInt32)4294967294UL;
      if(c.Value.MλMatch(Tokens._VERSIONS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
        MλMatched(c.Value);
        goto m67;
      }
      else {
        MλFailed(c.Value);
        goto m68;
      }
    m67:
      m = c.Value;
      goto m69;
    // VERSIONS did not match this token, so the same token is tested against VERSION; for input
    // SHOW VERSION, VERSIONS fails here and VERSION then jumps to m67.
    m68:
      if((g & 0x01) != 0x01) {
        g |= 0x01;
        if(c.Value.MλMatch(Tokens._VERSION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m67;
        }
        MλFailed(c.Value);
      }
      // Neither keyword matched, so the choice point is rolled back and the whole rule resets to
      // the root index.
      c.Rollback();
    m71:
      c.Reset(m65);
      goto m70;
    m66:
      c.Restore();
      goto m68;
    m69:
      c.SyncParent();
      return CreateShowVersions(point, d, m);
    m70:
      return null;
    }
    /// <summary>
    /// Matches IF, a condition from Expression, THEN, and one statement from SemiColonStatement;
    /// the IF and THEN tokens, the condition and the body go to CreateIf, and failure of any piece
    /// resets to the start and returns null.
    /// </summary>
    private ITdsScriptTopLevelStatement IfStatement(in Fragment<Token> s, Token point) {
      var c = default(CursorForFragment<Token>);
      var m78 = 0;
      Token f;
      TdsExpr k;
      TdsExpr o;
      Token ac;
      ITdsScriptStatement ae;
      ITdsScriptStatement ag;
      if(s.MλAlloc(ref c)) {
        m78 = c.RootIndex;
        {
          if(c.MoveNext()) {
            if(c.Value.MλMatch(Tokens._IF_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
              MλMatched(c.Value);
              f = c.Value;
              // Saving before each delegated sub-rule lets a failed sub-parse be rolled back,
              // while Sync and Commit run on success before the cursor moves on to look for THEN.
              c.Save();
              {
                var m = c.CreateFragment();
                k = Expression(in m);
                if(k.MλIsFail()) {
                  c.Rollback();
                }
                else {
                  c.Sync();
                  c.Commit();
                  o = k;
                  if(c.MoveNext()) {
                    if(c.Value.MλMatch(Tokens._THEN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                      MλMatched(c.Value);
                      ac = c.Value;
                      c.Save();
                      m = c.CreateFragment();
                      ae = SemiColonStatement(in m);
                      if(ae.MλIsFail()) {
                        c.Rollback();
                      }
                      else {
                        c.Sync();
                        c.Commit();
                        ag = ae;
                        goto m79;
                      }
                    }
                    else {
                      MλFailed(c.Value);
                    }
                  }
                }
              }
            }
            else {
              MλFailed(c.Value);
            }
          }
        }
      }
      c.Reset(m78);
      goto m80;
    m79:
      c.SyncParent();
      return CreateIf(point, f, o, ac, ag);
    m80:
      return null;
    }
    /// <summary>
    /// Single-alternative wrapper: it returns LogicalComparison's result unchanged, or resets and
    /// returns null when that rule fails.
    /// </summary>
    private TdsExpr Expression(in Fragment<Token> s) {
      var c = default(CursorForFragment<Token>);
      var m88 = 0;
      TdsExpr e;
      TdsExpr h;
      if(s.MλAlloc(ref c)) {
        m88 = c.RootIndex;
        c.Save();
        {
          var m = c.CreateFragment();
          e = LogicalComparison(in m);
          if(e.MλIsFail()) {
            c.Rollback();
          }
          else {
            c.Sync();
            c.Commit();
            h = e;
            goto m89;
          }
        }
      }
      c.Reset(m88);
      goto m90;
    m89:
      c.SyncParent();
      return h;
    m90:
      return null;
    }
    /// <summary>
    /// The first alternative is a ParentizedComparison followed by one or more
    /// LogicalComparisonPart items; "a = 1 AND b = 2 OR c = 3" gives head a = 1 and the list [AND b
    /// = 2, OR c = 3] in source order. If no part follows, the cursor is reset and the second
    /// alternative returns a lone ParentizedComparison unwrapped, parsing it a second time.
    /// </summary>
    private TdsExpr LogicalComparison(in Fragment<Token> s) {
      var c = default(CursorForFragment<Token>);
      UInt32 g = 0;
      var m93 = 0;
      TdsExpr e;
      TdsExpr h;
      TdsLogicalOperationPart j;
      IList<TdsLogicalOperationPart> k = null;
      var m97 = 0;
      Fragment<Token> m;
      if(s.MλAlloc(ref c)) {
        m93 = c.RootIndex;
        c.Save();
        m = c.CreateFragment();
        e = ParentizedComparison(in m);
        if(e.MλIsFail()) {
          c.Rollback();
        }
        else {
          c.Sync();
          c.Commit();
          h = e;
          // Bit 0 records whether at least one part was bound, which decides whether the
          // repetition counts as matched.
          g &= (UInt32)4294967294UL;
          // m97 holds the list length after the last successful part; k starts null, so this is 0
          // on entry.
          m97 = k == null ? 0 : k.Count;
          L100:
          {
            // Each pass of the loop tries one more AND/OR part and jumps back on success, while
            // the first failure is rolled back and ends the loop.
            c.Save();
            m = c.CreateFragment();
            j = LogicalComparisonPart(in m);
            if(j.MλIsFail()) {
              c.Rollback();
              goto m99;
            }
            c.Sync();
            c.Commit();
            MatcherOps.AddBinding(ref k, j);
            g |= 0x01;
            m97 = k == null ? 0 : k.Count;
            goto L100;
          }
        // With bit 0 set, the list is cut to the count recorded after the last successful part
        // before the node is built; with it clear, the first alternative fails.
        m99:
          if((g & 0x01) != 0x00) {
            MatcherOps.SetLength(k, m97);
            goto m94;
          }
        }
      }
      c.Reset(m93);
      goto m95;
    m94:
      c.SyncParent();
      return CreateLogicalComparison(h, k);
    m95:
      TdsExpr l;
      TdsExpr o;
      // The second alternative starts from a fresh cursor on the same fragment and accepts a
      // single ParentizedComparison with no trailing AND/OR part.
      if(s.MλAlloc(ref c)) {
        m93 = c.RootIndex;
        c.Save();
        m = c.CreateFragment();
        l = ParentizedComparison(in m);
        if(l.MλIsFail()) {
          c.Rollback();
        }
        else {
          c.Sync();
          c.Commit();
          o = l;
          goto m101;
        }
      }
      c.Reset(m93);
      goto m102;
    m101:
      c.SyncParent();
      return o;
    m102:
      return null;
    }
    /// <summary>
    /// Matches one AND or OR keyword followed by a ParentizedComparison, and returns the connective
    /// token and the operand through CreateLogicalComparisonSequence.
    /// </summary>
    private TdsLogicalOperationPart LogicalComparisonPart(in Fragment<Token> s) {
      var c = default(CursorForFragment<Token>);
      UInt32 g = 0;
      var m105 = 0;
      Token e = null;
      TdsExpr h;
      TdsExpr k = null;
      if(!(s.MλAlloc(ref c))) {
        goto m106;
      }
      m105 = c.RootIndex;
      if(!(c.MoveNext())) {
        goto m111;
      }
      c.Save();
      // Bit 0 marks whether OR has been tried, and AND is always tested first.
      g &= (UInt32)4294967294UL;
      if(c.Value.MλMatch(Tokens._AND, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
        MλMatched(c.Value);
        goto m107;
      }
      else {
        MλFailed(c.Value);
        goto m108;
      }
    // Both connectives share this path: e keeps whichever keyword matched, and the right operand
    // must follow.
    m107:
      e = c.Value;
      c.Save();
      {
        var m = c.CreateFragment();
        h = ParentizedComparison(in m);
        if(h.MλIsFail()) {
          c.Rollback();
        }
        else {
          c.Sync();
          c.Commit();
          k = h;
          goto m109;
        }
      }
    m106:
      c.Restore();
    // After a failed AND, or a failed operand following AND, the same token is tested against OR;
    // once OR has been tried the rule rolls back, resets and returns null.
    m108:
      if((g & 0x01) != 0x01) {
        g |= 0x01;
        if(c.Value.MλMatch(Tokens._OR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m107;
        }
        MλFailed(c.Value);
      }
      c.Rollback();
    m111:
      c.Reset(m105);
      goto m110;
    m109:
      c.SyncParent();
      return CreateLogicalComparisonSequence(e, k);
    m110:
      return null;
    }
    /// <summary>
    /// The first alternative is an optional NOT, then "(" Expression ")", giving
    /// CreateParentizedComparison the NOT token or null, both parentheses and the inner expression.
    /// If it fails, a BinaryComparison is parsed from the start and returned directly.
    /// </summary>
    private TdsExpr ParentizedComparison(in Fragment<Token> s) {
      var c = default(CursorForFragment<Token>);
      UInt32 g = 0;
      var m113 = 0;
      Token e = null;
      Token h = null;
      TdsExpr k;
      TdsExpr l = null;
      Token n = null;
      Token p = null;
      if(!(s.MλAlloc(ref c))) {
        goto m116;
      }
      m113 = c.RootIndex;
      // This Save is the choice point for the optional NOT, so a later failure can return here and
      // retry without it.
      c.Save();
      if(!(c.MoveNext())) {
        // With no token left, bit 0 is set, so the no-NOT path counts as already taken and a
        // failure below ends the alternative.
        g |= 0x01;
      }
      else {
        g &= (UInt32)4294967294UL;
        // p keeps e's value from before the NOT attempt, which is null here, so the retry without
        // NOT can restore it.
        p = e;
        if(c.Value.MλMatch(Tokens._NOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
        }
        else {
          MλFailed(c.Value);
          goto m116;
        }
        e = c.Value;
      }
    // The parenthesised body is reached with or without a NOT, and the inner Expression call lets
    // input such as "(a = 1 AND (b = 2))" nest.
    m114:
      if(c.MoveNext()) {
        if(c.Value.MλMatch(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          h = c.Value;
          c.Save();
          {
            var m = c.CreateFragment();
            k = Expression(in m);
            if(k.MλIsFail()) {
              c.Rollback();
            }
            else {
              c.Sync();
              c.Commit();
              l = k;
              if(c.MoveNext()) {
                if(c.Value.MλMatch(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                  MλMatched(c.Value);
                  n = c.Value;
                  goto m115;
                }
                MλFailed(c.Value);
              }
            }
          }
        }
        else {
          MλFailed(c.Value);
        }
      }
    // On the first failure while NOT is still optional, the cursor is restored, the option is
    // marked used, e is cleared and parsing retries at m114. For "(a = 1)", NOT fails on "(" and
    // the retry matches the parentheses with e null. A second failure falls through to the reset.
    m116:
      if((g & 0x01) != 0x01) {
        c.Restore();
        g |= 0x01;
        e = p;
        goto m114;
      }
      c.Rollback();
      c.Reset(m113);
      goto m118;
    m115:
      c.SyncParent();
      return CreateParentizedComparison(e, h, l, n);
    m118:
      TdsExpr q;
      TdsExpr r;
      // The second alternative is a bare BinaryComparison such as "a = 1".
      if(s.MλAlloc(ref c)) {
        m113 = c.RootIndex;
        c.Save();
        {
          var m = c.CreateFragment();
          q = BinaryComparison(in m);
          if(q.MλIsFail()) {
            c.Rollback();
          }
          else {
            c.Sync();
            c.Commit();
            r = q;
            goto m119;
          }
        }
      }
      c.Reset(m113);
      goto m120;
    m119:
      c.SyncParent();
      return r;
    m120:
      return null;
    }
    /// <summary>
    /// The first alternative is PrimaryExpr, one comparison operator, then PrimaryExpr, built by
    /// CreateBinaryOperation with the operator token. The second is PrimaryExpr IN
    /// ExpressionValues, passed with the IN token and the value list. For "x IN (1, 2)", the first
    /// alternative parses x, finds no operator matching IN and resets, and the second parses x
    /// again.
    /// </summary>
    private TdsExpr BinaryComparison(in Fragment<Token> s) {
      var c = default(CursorForFragment<Token>);
      UInt32 g = 0;
      var m123 = 0;
      TdsExpr e;
      TdsExpr h = null;
      Token j = null;
      TdsExpr k;
      TdsExpr l = null;
      Fragment<Token> t;
      if(!(s.MλAlloc(ref c))) {
        goto m126;
      }
      m123 = c.RootIndex;
      c.Save();
      t = c.CreateFragment();
      e = PrimaryExpr(in t);
      if(e.MλIsFail()) {
        c.Rollback();
        goto m128;
      }
      c.Sync();
      c.Commit();
      h = e;
      // A left operand with no following token goes straight to the reset, and the IN alternative
      // then fails as well.
      if(!(c.MoveNext())) {
        goto m128;
      }
      c.Save();
      // These masks clear bits 0 through 5, one per operator tried after EQ: 0x01 NEQ, 0x02 GT,
      // 0x04 GTEQ, 0x08 LT, 0x10 LTEQ and 0x20 NOTEQ.
      g &= (UInt32)4294967263UL;
      g &= (UInt32)4294967279UL;
      g &= (UInt32)4294967287UL;
      g &= (UInt32)4294967291UL;
      g &= (UInt32)4294967293UL;
      g &= (UInt32)4294967294UL;
      if(c.Value.MλMatch(Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
        MλMatched(c.Value);
        goto m127;
      }
      else {
        MλFailed(c.Value);
        goto m129;
      }
    // All operators share this path: j keeps whichever one matched, and the right operand follows.
    m127:
      j = c.Value;
      c.Save();
      t = c.CreateFragment();
      k = PrimaryExpr(in t);
      if(k.MλIsFail()) {
        c.Rollback();
      }
      else {
        c.Sync();
        c.Commit();
        l = k;
        goto m130;
      }
    // When the right operand fails, the position is restored and testing resumes on the same
    // operator token with the next operator whose bit is still clear.
    m126:
      c.Restore();
    // Operators are tested in a fixed order, each at most once, and the first match jumps to m127;
    // for "a >= 1", NEQ and GT fail here and GTEQ matches.
    m129:
      if((g & 0x01) != 0x01) {
        g |= 0x01;
        if(c.Value.MλMatch(Tokens._NEQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      if((g & 0x02) != 0x02) {
        g |= 0x02;
        if(c.Value.MλMatch(Tokens._GT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      if((g & 0x04) != 0x04) {
        g |= 0x04;
        if(c.Value.MλMatch(Tokens._GTEQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      if((g & 0x08) != 0x08) {
        g |= 0x08;
        if(c.Value.MλMatch(Tokens._LT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      if((g & 0x10) != 0x10) {
        g |= 0x10;
        if(c.Value.MλMatch(Tokens._LTEQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      if((g & 0x20) != 0x20) {
        g |= 0x20;
        if(c.Value.MλMatch(Tokens._NOTEQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
          MλMatched(c.Value);
          goto m127;
        }
        MλFailed(c.Value);
      }
      // If no operator matched, the choice point is rolled back and the rule resets to its start
      // before the IN alternative is tried.
      c.Rollback();
    m128:
      c.Reset(m123);
      goto m131;
    m130:
      c.SyncParent();
      return CreateBinaryOperation(h, j, l);
    m131:
      TdsExpr m;
      TdsExpr n;
      Token o;
      TdsExpressionValues p;
      TdsExpressionValues q;
      if(s.MλAlloc(ref c)) {
        m123 = c.RootIndex;
        c.Save();
        {
          t = c.CreateFragment();
          m = PrimaryExpr(in t);
          if(m.MλIsFail()) {
            c.Rollback();
          }
          else {
            c.Sync();
            c.Commit();
            n = m;
            if(c.MoveNext()) {
              if(c.Value.MλMatch(Tokens._IN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                MλMatched(c.Value);
                o = c.Value;
                c.Save();
                {
                  t = c.CreateFragment();
                  p = ExpressionValues(in t);
                  if(p.MλIsFail()) {
                    c.Rollback();
                  }
                  else {
                    c.Sync();
                    c.Commit();
                    q = p;
                    goto m132;
                  }
                }
              }
              else {
                MλFailed(c.Value);
              }
            }
          }
        }
      }
      c.Reset(m123);
      goto m133;
    m132:
      c.SyncParent();
      return CreateBinaryOperation(n, o, q);
    m133:
      return null;
    }
  }
}
