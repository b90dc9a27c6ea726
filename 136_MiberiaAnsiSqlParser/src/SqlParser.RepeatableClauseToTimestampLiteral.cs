/*
 * Parses a repeatable clause, a dollar-sign positional parameter, and several SQL literal forms
 * (Unicode string, signed numeric, plain, date, interval, time and timestamp) from a token
 * fragment by recursive descent. Each rule allocates a cursor from its input fragment, records the
 * starting root index in m4, and checks tokens with MλMatch, reporting each result through
 * MλMatched or MλFailed. Sub-rules run on a child fragment made by CreateFragment after Save; a
 * failed sub-rule is followed by Rollback, a successful one by Sync and Commit. On success a rule
 * calls SyncParent and builds its node, usually through a Create* factory. On failure it rewinds
 * with Reset(m4) and returns null, so choice rules can try the next alternative from the same
 * start.
 */
#pragma warning disable CS0414

using System;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using FailMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser {
  public partial class SqlParser : BaseParser<SqlSource>, ISqlParser 
  {   
    /// <summary>
    /// Matches REPEATABLE, a left parenthesis, an Expression and a right parenthesis, in that
    /// order, reading each token with one MoveNext. A missing token, a mismatch, or an Expression
    /// that MλIsFail reports as failed skips the success label and falls through to the reset.
    /// </summary>
    protected virtual SqlRepeatableClause RepeatableClause(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      Token t1 = null;
      Token t2 = null;
      SqlExpr s1 = null;
      SqlExpr s2 = null;
      Token t3 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        if (c.c.MoveNext ()) {
          if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._REPEATABLE, this))) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            t1 = c.c.Value;
            if (c.c.MoveNext ()) {
              if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._LPAR, this))) {
                MλFailed(c.c.Value);
              }
              else {
                MλMatched(c.c.Value);
                t2 = c.c.Value;
                // Save brackets the Expression call so that a failed Expression can be undone by
                // Rollback; the right-parenthesis check happens only after the Sync and Commit
                // that follow a successful Expression.
                c.c.Save ();
                s1 = Expression(c.c.CreateFragment ());
                if (FailMatcherOps.MλIsFail (s1)) {
                  c.c.Rollback ();
                }
                else {
                  c.c.Sync ();
                  c.c.Commit ();
                  s2 = s1;
                  if (c.c.MoveNext ()) {
                    if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._RPAR, this))) {
                      MλFailed(c.c.Value);
                    }
                    else {
                      MλMatched(c.c.Value);
                      t3 = c.c.Value;
                      goto LBL1;
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Every failed path reaches this line, including a failed allocation. Reset(m4) rewinds to
      // the root index recorded at entry before null is returned.
      c.c.Reset (m4);
      goto LBL2;
LBL1:
      c.c.SyncParent ();
      // t1, t2 and t3 are non-null here, because each one passed its Value != null check before it
      // was stored.
      return CreateRepeatableClause(t1, t2, s2, t3);
LBL2:;
      return null;
    }
    
    /// <summary>
    /// Matches a dollar sign followed by one numeric token. A _REALCON token is tried first, then
    /// an _INTCON token at the same position. For a dollar sign followed by an integer-constant
    /// token, the _REALCON test fails and the _INTCON retry succeeds, giving
    /// CreateDollarExpression(dollar, integer).
    /// </summary>
    protected virtual SqlExpr PositionalParameterReference(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      uint e = 0u;
      int m4 = 0;
      Token t1 = null;
      Token t2 = null;
      if (!s.MλAlloc (out c)) {
        goto LBL4;
      }
      m4 = c.c.RootIndex;
      if (!c.c.MoveNext ()) {
        goto LBL3;
      }
      if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._DOLLARSIGN, this))) {
        MλFailed(c.c.Value);
        goto LBL3;
      }
      MλMatched (c.c.Value);
      t1 = c.c.Value;
      if (!c.c.MoveNext ()) {
        goto LBL3;
      }
      // Save marks the numeric token's position. Both alternatives test this same token, because
      // there is no MoveNext between the _REALCON and _INTCON checks.
      c.c.Save ();
      // Clears bit 0 of e. The bit records whether the _INTCON alternative has already been tried.
      e &= 4294967294u;
      if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._REALCON, this))) {
        MλFailed(c.c.Value);
        goto LBL2;
      }
      MλMatched (c.c.Value);
// Both numeric alternatives join here, so t2 holds whichever token matched.
LBL1: ;
      t2 = c.c.Value;
      goto LBL5;
LBL2:;
      // The bit guard lets _INTCON be tried only once. If control arrives here a second time, it
      // skips the test and falls through to Rollback.
      if ((e & 0x1L) == 0L) {
        e |= 1u;
        if (((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._INTCON, this))) {
          MλMatched (c.c.Value);
          goto LBL1;
        }
        MλFailed (c.c.Value);
      }
      // Undoes the Save made before the numeric token. The following label then rewinds to the
      // entry index.
      c.c.Rollback ();
LBL3:;
      c.c.Reset (m4);
      goto LBL6;
// This is reached only when the fragment cannot be allocated. It returns null.
LBL4:;
      goto LBL6;
LBL5:;
      c.c.SyncParent ();
      // Reached only after the dollar sign and one of the two numeric tokens have both matched.
      return CreateDollarExpression(t1, t2);
LBL6:;
      return null;
    }
    
    /// <summary>
    ///   A Literal can be:
    ///   <list type="bullet">
    ///     <item><description>for a numeric quantity: &lt;signed numeric literal&gt;</description></item>
    ///     <item><description>for a string: &lt;NCHAR STRING LITERAL&gt;</description></item>
    ///     <item><description>for a boolean: &lt;boolean literal&gt;</description></item>
    ///     <item><description>for a datetime: &lt;datetime literal&gt;</description></item>
    ///     <item><description>for an interval: &lt;interval literal&gt;</description></item>
    ///   </list>
    /// </summary>
    protected virtual SqlExpr LiteralExpression(in Fragment<Token> s) {
      // Ordered choice that returns the first alternative to succeed. Each alternative
      // re-allocates a cursor from the same fragment s, and a failed one is followed by Reset(m4),
      // so every attempt starts at the same token.
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      SqlUnicodeCharacterStringLiteral s1 = null;
      SqlUnicodeCharacterStringLiteral s2 = null;
      Fragment<Token> f1;
      // UnicodeCharacterStringLiteral starts by calling Literal and then requires a "U&" prefix,
      // so it must run before the plain Literal alternative below. Otherwise such a string would
      // be taken as a plain literal, and any UESCAPE part would not be attached.
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s1 = UnicodeCharacterStringLiteral(f1);
        if (FailMatcherOps.MλIsFail (s1)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s2 = s1;
          goto LBL1;
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      return s2;
LBL2:;
      SqlSignedNumericLiteral s3 = null;
      SqlSignedNumericLiteral s4 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s3 = SignedNumericLiteral(f1);
        if (FailMatcherOps.MλIsFail (s3)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s4 = s3;
          goto LBL3;
        }
      }
      c.c.Reset (m4);
      goto LBL4;
LBL3:;
      c.c.SyncParent ();
      return s4;
LBL4:;
      SqlLiteral s5 = null;
      SqlLiteral s6 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s5 = Literal(f1);
        if (FailMatcherOps.MλIsFail (s5)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s6 = s5;
          goto LBL5;
        }
      }
      c.c.Reset (m4);
      goto LBL6;
LBL5:;
      c.c.SyncParent ();
      // Of all the alternatives, only the plain Literal result is wrapped through
      // CreateLiteralExpression. Every other alternative returns its node directly.
      return CreateLiteralExpression(s6);
LBL6:;
      SqlDateLiteral s7 = null;
      SqlDateLiteral s8 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s7 = DateLiteral(f1);
        if (FailMatcherOps.MλIsFail (s7)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s8 = s7;
          goto LBL7;
        }
      }
      c.c.Reset (m4);
      goto LBL8;
LBL7:;
      c.c.SyncParent ();
      return s8;
LBL8:;
      SqlIntervalLiteral s9 = null;
      SqlIntervalLiteral s10 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s9 = IntervalLiteral(f1);
        if (FailMatcherOps.MλIsFail (s9)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s10 = s9;
          goto LBL9;
        }
      }
      c.c.Reset (m4);
      goto LBL10;
LBL9:;
      c.c.SyncParent ();
      return s10;
LBL10:;
      SqlTimeLiteral s11 = null;
      SqlTimeLiteral s12 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s11 = TimeLiteral(f1);
        if (FailMatcherOps.MλIsFail (s11)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s12 = s11;
          goto LBL11;
        }
      }
      c.c.Reset (m4);
      goto LBL12;
LBL11:;
      c.c.SyncParent ();
      return s12;
LBL12:;
      SqlTimestampLiteral s13 = null;
      SqlTimestampLiteral s14 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s13 = TimestampLiteral(f1);
        if (FailMatcherOps.MλIsFail (s13)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s14 = s13;
          goto LBL13;
        }
      }
      c.c.Reset (m4);
      goto LBL14;
LBL13:;
      c.c.SyncParent ();
      return s14;
LBL14:;
      // None of the seven alternatives matched.
      return null;
    }
    
    /// <summary>
    /// Matches a Literal whose Text begins with "U&amp;", optionally followed by an escape
    /// specifier. The StartsWith test is case-sensitive, so a literal beginning "u&amp;" is
    /// rejected and null is returned. If no UESCAPE part follows a "U&amp;" literal, the result is
    /// built with a null specifier.
    /// </summary>
    protected virtual SqlUnicodeCharacterStringLiteral UnicodeCharacterStringLiteral(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      SqlLiteral s1 = null;
      SqlLiteral s2 = null;
      SqlUnicodeEscapeSpecifier s3 = null;
      SqlUnicodeEscapeSpecifier s4 = null;
      Fragment<Token> f1;
      {
        SqlUnicodeEscapeSpecifier savedS4 = s4;
        uint e = 0u;
        if (s.MλAlloc (out c)) {
          m4 = c.c.RootIndex;
          c.c.Save ();
          
          f1 = c.c.CreateFragment();
          
          s1 = Literal(f1);
          if (FailMatcherOps.MλIsFail (s1)) {
            c.c.Rollback ();
            goto LBL1;
          }
          else {
            c.c.Sync ();
            c.c.Commit ();
            s2 = s1;
            // A literal without the prefix rejects the whole rule, even though Literal itself
            // succeeded.
            if (!s2.Text.StartsWith("U&")) {
              goto LBL1;
            }
            c.c.Save ();
            
            // Clears bit 0 of e, which marks that the empty choice for the optional specifier has
            // been taken.
            e &= 4294967294u;
            
            // Keeps the current s4 so it can be put back if the specifier attempt fails.
            savedS4 = s4;
            c.c.Save ();
            
            f1 = c.c.CreateFragment();
            
            s3 = UnicodeEscapeSpecifier(f1);
            if (FailMatcherOps.MλIsFail (s3)) {
              c.c.Rollback ();
            }
            else {
              c.c.Sync ();
              c.c.Commit ();
              s4 = s3;
              goto LBL2;
            }
          }
        }
        // If the specifier failed, the empty option is taken once: Restore is called, s4 returns
        // to its saved value, and the rule succeeds with the literal alone.
        if ((e & 0x1L) == 0L) {
          e |= 1u;
          
          c.c.Restore ();
          s4 = savedS4;
          goto LBL2;
        }
        c.c.Rollback ();
LBL1:;
        c.c.Reset (m4);
        goto LBL3;
      }
LBL2:;
      c.c.SyncParent ();
      // s4 is either the parsed specifier or the value saved before the optional attempt.
      return CreateUnicodeCharacterStringLiteral(s2, s4);
LBL3:;
      return null;
    }
    
    /// <summary>
    /// Matches the UESCAPE keyword followed by a string-constant token. The constant is converted
    /// through CallGetValidStringCon.
    /// </summary>
    protected virtual SqlUnicodeEscapeSpecifier UnicodeEscapeSpecifier(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      Token t1 = null;
      Token t2 = null;
      SqlLiteral s1 = null;
      SqlLiteral s2 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        if (c.c.MoveNext ()) {
          if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._UESCAPE, this))) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            t1 = c.c.Value;
            if (c.c.MoveNext ()) {
              if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._STRINGCON, this))) {
                MλFailed(c.c.Value);
              }
              else {
                MλMatched(c.c.Value);
                t2 = c.c.Value;
                // If the conversion is reported as failed or returns null, the rule is rejected
                // and rewound, even though both tokens matched.
                s1 = CallGetValidStringCon(t2);
                if (!FailMatcherOps.MλIsFail (s1)) {
                  s2 = s1;
                  if (s2 != null) {
                    goto LBL1;
                  }
                }
              }
            }
          }
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      return CreateUnicodeEscapeSpecifier(t1, s2);
LBL2:;
      return null;
    }
    
    /// <summary>
    /// Virtual hook around GetValidStringCon, so a subclass can change how escape strings are
    /// validated without overriding UnicodeEscapeSpecifier.
    /// </summary>
    protected virtual SqlLiteral CallGetValidStringCon(Token tk) 
    {
      return this.GetValidStringCon(tk);
    }
    
    /// <summary>
    /// Ordered choice of DateLiteral, TimeLiteral and TimestampLiteral, tried in that order, each
    /// from the same start. The first success is returned unchanged. Unlike LiteralExpression, this
    /// choice has no interval alternative.
    /// </summary>
    protected virtual SqlLiteralExpr DatetimeLiteral(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      SqlDateLiteral s1 = null;
      SqlDateLiteral s2 = null;
      Fragment<Token> f1;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s1 = DateLiteral(f1);
        if (FailMatcherOps.MλIsFail (s1)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s2 = s1;
          goto LBL1;
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      return s2;
LBL2:;
      SqlTimeLiteral s3 = null;
      SqlTimeLiteral s4 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s3 = TimeLiteral(f1);
        if (FailMatcherOps.MλIsFail (s3)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s4 = s3;
          goto LBL3;
        }
      }
      c.c.Reset (m4);
      goto LBL4;
LBL3:;
      c.c.SyncParent ();
      return s4;
LBL4:;
      SqlTimestampLiteral s5 = null;
      SqlTimestampLiteral s6 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        c.c.Save ();
        
        f1 = c.c.CreateFragment();
        
        s5 = TimestampLiteral(f1);
        if (FailMatcherOps.MλIsFail (s5)) {
          c.c.Rollback ();
        }
        else {
          c.c.Sync ();
          c.c.Commit ();
          s6 = s5;
          goto LBL5;
        }
      }
      c.c.Reset (m4);
      goto LBL6;
LBL5:;
      c.c.SyncParent ();
      return s6;
LBL6:;
      return null;
    }
    
    /// <summary>
    /// Matches the DATE keyword token followed by a Literal sub-rule. Either part failing resets to
    /// the start and returns null.
    /// </summary>
    protected virtual SqlDateLiteral DateLiteral(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      Token t1 = null;
      SqlLiteral s1 = null;
      SqlLiteral s2 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        if (c.c.MoveNext ()) {
          if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._DATE, this))) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            t1 = c.c.Value;
            c.c.Save ();
            
            s1 = Literal(c.c.CreateFragment ());
            if (FailMatcherOps.MλIsFail (s1)) {
              c.c.Rollback ();
            }
            else {
              c.c.Sync ();
              c.c.Commit ();
              s2 = s1;
              goto LBL1;
            }
          }
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      // The node pairs the keyword token with the literal that follows it.
      return CreateDateLiteral(t1, s2);
LBL2:;
      return null;
    }
    
    /// <summary>
    /// Same shape as DateLiteral but led by the TIME keyword.
    /// </summary>
    protected virtual SqlTimeLiteral TimeLiteral(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      Token t1 = null;
      SqlLiteral s1 = null;
      SqlLiteral s2 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        if (c.c.MoveNext ()) {
          if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._TIME, this))) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            t1 = c.c.Value;
            c.c.Save ();
            
            s1 = Literal(c.c.CreateFragment ());
            if (FailMatcherOps.MλIsFail (s1)) {
              c.c.Rollback ();
            }
            else {
              c.c.Sync ();
              c.c.Commit ();
              s2 = s1;
              goto LBL1;
            }
          }
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      return CreateTimeLiteral(t1, s2);
LBL2:;
      return null;
    }
    
    /// <summary>
    /// Same shape as DateLiteral but led by the TIMESTAMP keyword.
    /// </summary>
    protected virtual SqlTimestampLiteral TimestampLiteral(in Fragment<Token> s) {
      CursorForFragment<Token> c;
      c = default(CursorForFragment<Token>);
      int m4 = 0;
      Token t1 = null;
      SqlLiteral s1 = null;
      SqlLiteral s2 = null;
      if (s.MλAlloc (out c)) {
        m4 = c.c.RootIndex;
        if (c.c.MoveNext ()) {
          if (!((c.c.Value != null) && MλMatch<RObjectType>(c.c.Value, Tokens._TIMESTAMP, this))) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            t1 = c.c.Value;
            c.c.Save ();
            
            s1 = Literal(c.c.CreateFragment ());
            if (FailMatcherOps.MλIsFail (s1)) {
              c.c.Rollback ();
            }
            else {
              c.c.Sync ();
              c.c.Commit ();
              s2 = s1;
              goto LBL1;
            }
          }
        }
      }
      c.c.Reset (m4);
      goto LBL2;
LBL1:;
      c.c.SyncParent ();
      // Reached only when both the TIMESTAMP token and its following Literal matched.
      return CreateTimestampLiteral(t1, s2);
LBL2:;
      return null;
    }
  }
}
