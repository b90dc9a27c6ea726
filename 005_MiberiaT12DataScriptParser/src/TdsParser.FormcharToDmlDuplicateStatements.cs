/*
 * Parses several keyword-driven script statements from a token fragment into AST nodes. Each
 * method allocates a cursor over the fragment and steps through tokens with MoveNext. It tests
 * each token against an expected keyword with MλMatch, reports the outcome through MλMatched or
 * MλFailed, and hands the collected tokens to a Create factory. A missing leading keyword resets
 * the cursor to its root index and yields null, while optional trailing parts are bracketed by
 * Save and Restore so that a mismatch leaves their tokens null without rejecting the statement.
 * MacroCharset delegates its inner operand to SingleAccess on a sub-fragment taken at the cursor.
 */
using System;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

#nullable disable
namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
  /// <summary>
  /// Parses FORMCHAR followed by one optional option token, tried in the order OFF, ON, HEXCON,
  /// DEFAULT; the first match becomes option. For "FORMCHAR HEXCON", OFF and ON fail and are
  /// reported, then HEXCON is kept. When nothing matches, or no token follows FORMCHAR, the node is
  /// still built with a null option. point and set are only passed on to CreateFormchar.
  /// </summary>
  private TdsFormchar FormcharStatement(in Fragment<Token> s, Token point, Token set)
  {
    CursorForFragment<Token> cursor = default;
    Token formchar = null;
    Token option = null;
    Token value;
    if (s.MλAlloc(ref cursor))
    {
      int rootIndex = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      value = cursor.c.Value;
      if (!(value is not null && value.MλMatch<RObjectType>(Tokens._FORMCHAR, this, default)))
      {
        this.MλFailed(value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      this.MλMatched(value);
      formchar = value;
      // The position is saved here so that a missing or unmatched option can be undone with
      // Restore instead of failing the statement.
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return this.CreateFormchar(point, set, formchar, option);
      }
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._OFF, this, default))
      {
        this.MλMatched(value);
        option = value;
        cursor.c.SyncParent();
        return this.CreateFormchar(point, set, formchar, option);
      }
      this.MλFailed(value);
    }
    else
    {
      cursor.c.Restore();
    }
    // A token that failed the OFF test is tested again here against the remaining options, so OFF
    // and these three keywords act as one set of alternatives.
    value = cursor.c.Value;
    foreach (var keyword in new[] { Tokens._ON, Tokens._HEXCON, Tokens._DEFAULT })
    {
      if (value is not null && value.MλMatch<RObjectType>(keyword, this, default))
      {
        this.MλMatched(value);
        option = value;
        cursor.c.SyncParent();
        return this.CreateFormchar(point, set, formchar, option);
      }
      this.MλFailed(value);
    }
    // No option matched, so the cursor goes back to the saved position and the node is built from
    // FORMCHAR alone.
    cursor.c.Restore();
    cursor.c.SyncParent();
    return this.CreateFormchar(point, set, formchar, option);
  }

  /// <summary>
  /// Parses FOOTING followed by a required string constant, and both tokens go to CreateFooting.
  /// Any missing or mismatched token falls through to the reset below and null is returned, so
  /// there is no partial node.
  /// </summary>
  private TdsFooting FootingStatement(in Fragment<Token> s, Token point, Token set)
  {
    CursorForFragment<Token> cursor = default;
    int rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        Token value = cursor.c.Value;
        if (!(value is not null && value.MλMatch<RObjectType>(Tokens._FOOTING, this, default)))
        {
          this.MλFailed(value);
        }
        else
        {
          this.MλMatched(value);
          Token footing = value;
          if (cursor.c.MoveNext())
          {
            value = cursor.c.Value;
            if (!(value is not null && value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default)))
            {
              this.MλFailed(value);
            }
            else
            {
              this.MλMatched(value);
              cursor.c.SyncParent();
              return this.CreateFooting(point, set, footing, value);
            }
          }
        }
      }
    }
    cursor.c.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Tries two forms in turn. The first is EXITONDELAY OFF. The second is EXITONDELAY ON with an
  /// optional MAXREQTIME INTCON pair and an optional RC part whose value is an INTCON, ERRORCODE or
  /// ERRORLEVEL. The first form builds a node from the keyword and OFF only; the second passes all
  /// six tokens, any optional ones possibly null.
  /// </summary>
  private TdsExitOnDelay ExitOnDelayStatement(
    in Fragment<Token> s,
    Token point,
    Token set)
  {
    CursorForFragment<Token> cursor = default;
    int rootIndex = 0;
    Token value;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        value = cursor.c.Value;
        if (!(value is not null && value.MλMatch<RObjectType>(Tokens._EXITONDELAY, this, default)))
        {
          this.MλFailed(value);
        }
        else
        {
          this.MλMatched(value);
          Token keyword = value;
          if (cursor.c.MoveNext())
          {
            value = cursor.c.Value;
            if (!(value is not null && value.MλMatch<RObjectType>(Tokens._OFF, this, default)))
            {
              this.MλFailed(value);
            }
            else
            {
              this.MλMatched(value);
              cursor.c.SyncParent();
              return this.CreateExitOnDelay(point, set, keyword, value);
            }
          }
        }
      }
    }
    // The OFF form did not match, so the cursor is reset and the fragment is allocated again for
    // the ON form.
    cursor.c.Reset(rootIndex);

    Token exitOnDelay = null;
    Token on = null;
    Token maxReq = null;
    Token maxReqValue = null;
    Token rc = null;
    Token rcValue = null;
    Tuple<Token, Token> savedRc = Tuple.Create(rcValue, rc);
    bool tryRcKeywords = false;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      value = cursor.c.Value;
      if (!(value is not null && value.MλMatch<RObjectType>(Tokens._EXITONDELAY, this, default)))
      {
        this.MλFailed(value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      this.MλMatched(value);
      exitOnDelay = value;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      value = cursor.c.Value;
      if (!(value is not null && value.MλMatch<RObjectType>(Tokens._ON, this, default)))
      {
        this.MλFailed(value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      this.MλMatched(value);
      on = value;
      // Everything after ON is optional; this saved position is where a failed MAXREQTIME pair
      // returns to.
      cursor.c.Save();
      if (cursor.c.MoveNext())
      {
        bool maxReqMatched = false;
        value = cursor.c.Value;
        if (value is not null && value.MλMatch<RObjectType>(Tokens._MAXREQTIME, this, default))
        {
          this.MλMatched(value);
          maxReq = value;
          if (cursor.c.MoveNext())
          {
            value = cursor.c.Value;
            if (value is not null && value.MλMatch<RObjectType>(Tokens._INTCON, this, default))
            {
              this.MλMatched(value);
              maxReqValue = value;
              maxReqMatched = true;
            }
            else
            {
              this.MλFailed(value);
            }
          }
        }
        else
        {
          this.MλFailed(value);
        }
        // MAXREQTIME without a following INTCON is dropped as a whole: both tokens are cleared and
        // the cursor restored, so the node never holds MAXREQTIME without its value.
        if (!maxReqMatched)
        {
          cursor.c.Restore();
          maxReq = null;
          maxReqValue = null;
        }
      }
      // Second optional group; if no token follows, the node is built with the MAXREQTIME pair, if
      // any, and null RC tokens.
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return this.CreateExitOnDelay(point, set, exitOnDelay, on, maxReq, maxReqValue, rc, rcValue);
      }
      savedRc = Tuple.Create(rcValue, rc);
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._RC, this, default))
      {
        this.MλMatched(value);
        rc = value;
        if (cursor.c.MoveNext())
        {
          // An INTCON after RC completes the statement at once; for example "EXITONDELAY ON RC 8"
          // yields rc = RC and rcValue = 8.
          cursor.c.Save();
          value = cursor.c.Value;
          if (value is not null && value.MλMatch<RObjectType>(Tokens._INTCON, this, default))
          {
            this.MλMatched(value);
            rcValue = value;
            cursor.c.SyncParent();
            return this.CreateExitOnDelay(point, set, exitOnDelay, on, maxReq, maxReqValue, rc, rcValue);
          }
          this.MλFailed(value);
          // The token that failed the INTCON test is retried against ERRORCODE and ERRORLEVEL
          // below rather than rejected.
          tryRcKeywords = true;
        }
      }
      else
      {
        this.MλFailed(value);
      }
    }
    else
    {
      cursor.c.Restore();
      cursor.c.Restore();
      tryRcKeywords = true;
    }
    // rc keeps the RC token while rcValue takes the matched keyword, so "RC ERRORLEVEL" gives rc =
    // RC and rcValue = ERRORLEVEL.
    if (tryRcKeywords)
    {
      value = cursor.c.Value;
      foreach (var keyword in new[] { Tokens._ERRORCODE, Tokens._ERRORLEVEL })
      {
        if (value is not null && value.MλMatch<RObjectType>(keyword, this, default))
        {
          this.MλMatched(value);
          rcValue = value;
          cursor.c.SyncParent();
          return this.CreateExitOnDelay(point, set, exitOnDelay, on, maxReq, maxReqValue, rc, rcValue);
        }
        this.MλFailed(value);
      }
      // Neither keyword matched; after this rollback and the restore below, rc is overwritten from
      // savedRc, so an RC with no valid value is dropped from the node.
      cursor.c.Rollback();
    }
    cursor.c.Restore();
    // savedRc starts with the empty return-code tokens and is taken again once the RC test is
    // reached. It is read here on every fall-through path.
    rcValue = savedRc.Item1;
    rc = savedRc.Item2;
    cursor.c.SyncParent();
    return this.CreateExitOnDelay(point, set, exitOnDelay, on, maxReq, maxReqValue, rc, rcValue);
  }

  /// <summary>
  /// Parses SEPARATOR with an optional value (an integer or string constant) and an optional
  /// trailing ALL. Only SEPARATOR is required. For "SEPARATOR ALL", the value test fails on ALL and
  /// the cursor is restored. ALL is then matched by the second optional group, leaving
  /// separatorValue null.
  /// </summary>
  private TdsSeparator SeparatorStatement(in Fragment<Token> s, Token point, Token set)
  {
    CursorForFragment<Token> cursor = default;
    Token separator = null;
    Token separatorValue = null;
    Token all = null;
    if (!s.MλAlloc(ref cursor))
    {
      cursor.c.Restore();
      cursor.c.SyncParent();
      return this.CreateSeparator(point, set, separator, separatorValue, all);
    }
    int rootIndex = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    {
      cursor.c.Reset(rootIndex);
      return null;
    }
    Token value = cursor.c.Value;
    if (!(value is not null && value.MλMatch<RObjectType>(Tokens._SEPARATOR, this, default)))
    {
      this.MλFailed(value);
      cursor.c.Reset(rootIndex);
      return null;
    }
    this.MλMatched(value);
    separator = value;
    cursor.c.Save();
    if (!cursor.c.MoveNext())
    {
      cursor.c.Restore();
    }
    else
    {
      value = cursor.c.Value;
      bool found = false;
      // INTCON is tried before STRINGCON and the loop stops at the first match, so a failed INTCON
      // test is reported before a string constant is accepted.
      foreach (var keyword in new[] { Tokens._INTCON, Tokens._STRINGCON })
      {
        if (value is not null && value.MλMatch<RObjectType>(keyword, this, default))
        {
          this.MλMatched(value);
          separatorValue = value;
          found = true;
          break;
        }
        this.MλFailed(value);
      }
      if (!found)
        cursor.c.Restore();
    }
    // Each optional group saves its own position, so a failed ALL test undoes only this last step.
    cursor.c.Save();
    if (cursor.c.MoveNext())
    {
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._ALL, this, default))
      {
        this.MλMatched(value);
        all = value;
      }
      else
      {
        this.MλFailed(value);
        cursor.c.Restore();
      }
    }
    cursor.c.SyncParent();
    return this.CreateSeparator(point, set, separator, separatorValue, all);
  }

  /// <summary>
  /// Parses MACROCHARSET, an optional left parenthesis, a required SingleAccess operand and an
  /// optional right parenthesis. The operand is parsed by SingleAccess on a fragment created at the
  /// cursor, and its failure is detected with MλIsFail rather than a null test.
  /// </summary>
  protected TdsCommonMacrocharset MacroCharset(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    Token macroCharset = null;
    Token leftPar = null;
    Token rightPar = null;
    TdsSingleAccess access = null;
    if (!s.MλAlloc(ref cursor))
    {
      cursor.c.Restore();
      cursor.c.SyncParent();
      return this.CreateCommonMacroCharset(macroCharset, leftPar, access, rightPar);
    }
    int rootIndex = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    {
      cursor.c.Reset(rootIndex);
      return null;
    }
    Token value = cursor.c.Value;
    if (!(value is not null && value.MλMatch<RObjectType>(Tokens._MACROCHARSET, this, default)))
    {
      this.MλFailed(value);
      cursor.c.Reset(rootIndex);
      return null;
    }
    this.MλMatched(value);
    macroCharset = value;
    // canRetry records whether a left parenthesis was consumed; only then may the operand be tried
    // again from the position saved here, this time without the parenthesis.
    cursor.c.Save();
    bool canRetry;
    if (!cursor.c.MoveNext())
    {
      canRetry = false;
    }
    else
    {
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
      {
        this.MλMatched(value);
        leftPar = value;
        canRetry = true;
      }
      else
      {
        this.MλFailed(value);
        cursor.c.Restore();
        canRetry = false;
      }
    }
    // Runs at most twice. If "(" was taken but SingleAccess fails after it, the loop returns to
    // the position saved after MACROCHARSET, clears leftPar and tries SingleAccess once more.
    while (true)
    {
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      TdsSingleAccess singleAccess = this.SingleAccess(in fragment);
      if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsSingleAccess>(singleAccess))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        access = singleAccess;
        break;
      }
      cursor.c.Rollback();
      // With no retry left the operand is still required, so the whole statement is rejected and
      // null returned.
      if (!canRetry)
      {
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }
      cursor.c.Restore();
      leftPar = null;
      canRetry = false;
    }
    cursor.c.Save();
    if (cursor.c.MoveNext())
    {
      bool closed = false;
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
      {
        this.MλMatched(value);
        // A right parenthesis is kept only when a left one was kept. For "MACROCHARSET x )" the
        // RPAR matches but is not stored, the cursor is restored and rightPar stays null.
        if (leftPar is not null)
        {
          rightPar = value;
          closed = true;
        }
      }
      else
      {
        this.MλFailed(value);
      }
      if (!closed)
        cursor.c.Restore();
    }
    cursor.c.SyncParent();
    return this.CreateCommonMacroCharset(macroCharset, leftPar, access, rightPar);
  }

  /// <summary>
  /// Parses DUPLICATE followed by an optional INSERT or UPDATE, tried in that order; the matching
  /// token becomes operation. With no following token or neither keyword, CreateDmlDuplicate
  /// receives a null operation.
  /// </summary>
  protected TdsDmlDuplicate DmlDuplicate(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    Token duplicate = null;
    Token operation = null;
    Token value;
    if (s.MλAlloc(ref cursor))
    {
      int rootIndex = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      value = cursor.c.Value;
      if (!(value is not null && value.MλMatch<RObjectType>(Tokens._DUPLICATE, this, default)))
      {
        this.MλFailed(value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      this.MλMatched(value);
      duplicate = value;
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return this.CreateDmlDuplicate(duplicate, operation);
      }
      value = cursor.c.Value;
      if (value is not null && value.MλMatch<RObjectType>(Tokens._INSERT, this, default))
      {
        this.MλMatched(value);
        operation = value;
        cursor.c.SyncParent();
        return this.CreateDmlDuplicate(duplicate, operation);
      }
      this.MλFailed(value);
    }
    else
    {
      cursor.c.Restore();
    }
    // The token that failed the INSERT test is checked here against UPDATE, so "DUPLICATE UPDATE"
    // reports INSERT as failed before matching.
    value = cursor.c.Value;
    if (value is not null && value.MλMatch<RObjectType>(Tokens._UPDATE, this, default))
    {
      this.MλMatched(value);
      operation = value;
      cursor.c.SyncParent();
      return this.CreateDmlDuplicate(duplicate, operation);
    }
    this.MλFailed(value);
    // Neither operation matched, so the cursor returns to the position saved after DUPLICATE and
    // the node is built from DUPLICATE alone.
    cursor.c.Restore();
    cursor.c.SyncParent();
    return this.CreateDmlDuplicate(duplicate, operation);
  }
}
