/*
 * Parses a dotted name (Attr) followed by a parenthesised argument list of positional and keyword
 * patterns into Python class-pattern nodes, using ordered alternatives with backtracking.
 * ClassPattern tries an empty list, then positional followed by keyword patterns, then positional
 * only, then keyword only. Each later attempt re-allocates the cursor and re-parses Attr from the
 * start. PositionalPatterns and the two KeywordPatterns overloads parse the lists, and the public
 * Parse* wrappers accept a whole token sequence only when nothing is left over. Sub-rule calls
 * follow one sequence: Save, CreateFragment and call, then Sync and Commit on success or Rollback
 * on failure, with SyncParent before a node is built.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
  using Snowflake.SnowConvert.Python.AST;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Zenletia.Parsers.Coco;
  using System.Linq;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Tools.Parser;
  using Zenletia.Matchine;
  using Zenletia.Matchine.Runtime;
  using Zenletia.Matchine.Runtime.Matcher;
  using Zenletia.Matchine.Runtime.Collections;
  using Zenletia.Matchine.Runtime.FailTest;
  #pragma warning disable

  public partial class PythonParser : BaseParser<PySource>
  {
    /// <summary>
    /// Tries four alternatives in a fixed order and returns the node from the first that matches.
    /// The order matters because PositionalPatterns is greedy: for "C(a, b)" the
    /// positional-plus-keyword attempt consumes "a, b", finds ")" where it needs a comma and fails,
    /// so the positional-only attempt then succeeds.
    /// </summary>
    private PyClassPattern ClassPattern(in Fragment<Token> s)
    {
      // One cursor is shared by all alternatives; each attempt reallocates it from s and records
      // its root index in r0 so a failure can Reset to it.
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bitmask with one bit per optional trailing comma: 1 for the positional-plus-keyword
      // attempt, 2 for positional only, 4 for keyword only. A set bit means the comma-less path
      // has already been taken, so a second failure gives up instead of retrying.
      UInt32 _m = 0U;
      int r0 = 0;
      PyAttr x0 = null;
      PyAttr x2 = null;
      Token x4 = null;
      Token x6 = null;
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> dr0r0 = c.c.CreateFragment();
        x0 = Attr(in dr0r0);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x2 = x0;
          if (c.c.MoveNext())
          {
            // A token counts as a mismatch when it is null, unless the expected token constant is
            // also null; otherwise MλMatch decides. Every token test below uses this form.
            if ((c.c.Value == null)?(Tokens._LPAR != null):!(c.c.Value.MλMatch(Tokens._LPAR, this)))
            {
              MλFailed(c.c.Value);
            }
            else
            {
              MλMatched(c.c.Value);
              x4 = c.c.Value;
              if (c.c.MoveNext())
              {
                if ((c.c.Value == null)?(Tokens._RPAR != null):!(c.c.Value.MλMatch(Tokens._RPAR, this)))
                {
                  MλFailed(c.c.Value);
                }
                else
                {
                  MλMatched(c.c.Value);
                  x6 = c.c.Value;
                  goto x14;
                }
              }
            }
          }
        }
      }
      // Reached on any failure of the empty-argument attempt, so the cursor goes back to the root
      // before the next alternative.
      c.c.Reset(r0);
      
      goto x15;
    x14:
      c.c.SyncParent();
      // Only the name and the two parentheses are bound for "C()"; the list and comma slots are
      // null.
      return CreateClassPattern(x2, x4, null, null, null, null, x6);
    x15:

      PyAttr x7 = null;
      PyAttr x9 = null;
      Token x11 = null;
      PyPositionalPatterns x13 = null;
      PyPositionalPatterns x15 = null;
      Token x17 = null;
      PyComma x20 = null;
      PyComma x22 = null;
      PyKeywordPatterns x24 = null;
      PyKeywordPatterns x26 = null;
      Token x28 = null;
      Token x30 = null;
      // x31 keeps the value x28 had before the optional comma, so the comma-less retry can restore
      // it.
      Token x31 = x28;
      if (!s.MλAlloc(ref c))
      {
        goto x42;
      }
      r0 = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> dr7r7 = c.c.CreateFragment();
      x7 = Attr(in dr7r7);
      if (MatcherOps.MλIsFail(x7))
      {
        c.c.Rollback();
        goto x43;
      }
      c.c.Sync();
      c.c.Commit();
      x9 = x7;
      if (!c.c.MoveNext())
      {
        goto x43;
      }
      if ((c.c.Value == null)?(Tokens._LPAR != null):!(c.c.Value.MλMatch(Tokens._LPAR, this)))
      {
        MλFailed(c.c.Value);
        goto x43;
      }
      MλMatched(c.c.Value);
      x11 = c.c.Value;
      c.c.Save();
      Fragment<Token> dr13r13 = c.c.CreateFragment();
      x13 = PositionalPatterns(in dr13r13);
      if (MatcherOps.MλIsFail(x13))
      {
        c.c.Rollback();
        goto x43;
      }
      c.c.Sync();
      c.c.Commit();
      x15 = x13;
      if (!c.c.MoveNext())
      {
        goto x43;
      }
      if ((c.c.Value == null)?(Tokens._COMMA != null):!(c.c.Value.MλMatch(Tokens._COMMA, this)))
      {
        MλFailed(c.c.Value);
        goto x43;
      }
      MλMatched(c.c.Value);
      x17 = c.c.Value;
      // The comma is taken from the positional list before KeywordPatterns receives that list by
      // ref and may replace it, so x22 reflects the list as PositionalPatterns built it. A failed
      // lookup abandons this alternative.
      x20 = GetLastComma(x15);
      if (MatcherOps.MλIsFail(x20))
      {
        goto x43;
      }
      x22 = x20;
      c.c.Save();
      Fragment<Token> dr24r24 = c.c.CreateFragment();
      // This overload also receives the comma just matched, which its second alternative hands to
      // the first keyword pattern.
      x24 = KeywordPatterns(in dr24r24, ref x15, x17);
      if (MatcherOps.MλIsFail(x24))
      {
        c.c.Rollback();
        goto x43;
      }
      c.c.Sync();
      c.c.Commit();
      x26 = x24;
      // The save point marks the spot before the optional trailing comma. If no token follows, bit
      // 1 is set at once and the jump to x46 fails on the next MoveNext, so the alternative ends.
      c.c.Save();
      if (!c.c.MoveNext())
      {
        _m |= 1U;
        goto x46;
      }
      // A token is present, so the comma-less path has not been tried yet for this attempt.
      _m &= 0XFFFFFFFEU;
      x31 = x28;
      if ((c.c.Value == null)?(Tokens._COMMA != null):!(c.c.Value.MλMatch(Tokens._COMMA, this)))
      {
        MλFailed(c.c.Value);
        goto x42;
      }
      MλMatched(c.c.Value);
      x28 = c.c.Value;
    x46:

      if (c.c.MoveNext())
      {
        if ((c.c.Value == null)?(Tokens._RPAR != null):!(c.c.Value.MλMatch(Tokens._RPAR, this)))
        {
          MλFailed(c.c.Value);
        }
        else
        {
          MλMatched(c.c.Value);
          x30 = c.c.Value;
          goto x45;
        }
      }
    // First failure after the save point: Restore returns to the spot before the optional comma,
    // x28 is cleared back to x31 and the closing parenthesis is tried again without a comma. A
    // second failure, with the bit already set, drops the save point and resets.
    x42:

      if ((_m & 1U) == 0U)
      {
        c.c.Restore();
        _m |= 1U;
        x28 = x31;
        goto x46;
      }
      c.c.Rollback();
    x43:

      c.c.Reset(r0);
      
      goto x44;
    x45:
      c.c.SyncParent();
      // The positional list passed here is x15 as KeywordPatterns left it through its ref
      // parameter.
      return CreateClassPattern(x9, x11, x15, x22, x26, x28, x30);
    x44:

      PyAttr x32 = null;
      PyAttr x34 = null;
      Token x36 = null;
      PyPositionalPatterns x38 = null;
      PyPositionalPatterns x40 = null;
      Token x43 = null;
      Token x45 = null;
      // Same optional-comma scheme as the attempt above, with its own bit (2) and backup x46 for
      // x43.
      Token x46 = x43;
      if (!s.MλAlloc(ref c))
      {
        goto x57;
      }
      r0 = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> dr32r32 = c.c.CreateFragment();
      x32 = Attr(in dr32r32);
      if (MatcherOps.MλIsFail(x32))
      {
        c.c.Rollback();
        goto x58;
      }
      c.c.Sync();
      c.c.Commit();
      x34 = x32;
      if (!c.c.MoveNext())
      {
        goto x58;
      }
      if ((c.c.Value == null)?(Tokens._LPAR != null):!(c.c.Value.MλMatch(Tokens._LPAR, this)))
      {
        MλFailed(c.c.Value);
        goto x58;
      }
      MλMatched(c.c.Value);
      x36 = c.c.Value;
      c.c.Save();
      Fragment<Token> dr38r38 = c.c.CreateFragment();
      x38 = PositionalPatterns(in dr38r38);
      if (MatcherOps.MλIsFail(x38))
      {
        c.c.Rollback();
        goto x58;
      }
      c.c.Sync();
      c.c.Commit();
      x40 = x38;
      // For "C(a, b,)" PositionalPatterns stops before the final comma, and this optional step
      // consumes it.
      c.c.Save();
      if (!c.c.MoveNext())
      {
        _m |= 2U;
        goto x61;
      }
      _m &= 0XFFFFFFFDU;
      x46 = x43;
      if ((c.c.Value == null)?(Tokens._COMMA != null):!(c.c.Value.MλMatch(Tokens._COMMA, this)))
      {
        MλFailed(c.c.Value);
        goto x57;
      }
      MλMatched(c.c.Value);
      x43 = c.c.Value;
    x61:

      if (c.c.MoveNext())
      {
        if ((c.c.Value == null)?(Tokens._RPAR != null):!(c.c.Value.MλMatch(Tokens._RPAR, this)))
        {
          MλFailed(c.c.Value);
        }
        else
        {
          MλMatched(c.c.Value);
          x45 = c.c.Value;
          goto x60;
        }
      }
    x57:

      if ((_m & 2U) == 0U)
      {
        c.c.Restore();
        _m |= 2U;
        x43 = x46;
        goto x61;
      }
      c.c.Rollback();
    x58:

      c.c.Reset(r0);
      
      goto x59;
    x60:
      c.c.SyncParent();
      // No keyword list and no separating comma; x43 is the trailing comma or null.
      return CreateClassPattern(x34, x36, x40, null, null, x43, x45);
    x59:

      PyAttr x47 = null;
      PyAttr x49 = null;
      Token x51 = null;
      PyKeywordPatterns x53 = null;
      PyKeywordPatterns x55 = null;
      Token x58 = null;
      Token x60 = null;
      // Keyword-only attempt, using bit 4 and backup x61 for x58.
      Token x61 = x58;
      if (!s.MλAlloc(ref c))
      {
        goto x72;
      }
      r0 = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> dr47r47 = c.c.CreateFragment();
      x47 = Attr(in dr47r47);
      if (MatcherOps.MλIsFail(x47))
      {
        c.c.Rollback();
        goto x73;
      }
      c.c.Sync();
      c.c.Commit();
      x49 = x47;
      if (!c.c.MoveNext())
      {
        goto x73;
      }
      if ((c.c.Value == null)?(Tokens._LPAR != null):!(c.c.Value.MλMatch(Tokens._LPAR, this)))
      {
        MλFailed(c.c.Value);
        goto x73;
      }
      MλMatched(c.c.Value);
      x51 = c.c.Value;
      c.c.Save();
      Fragment<Token> dr53r53 = c.c.CreateFragment();
      // Uses the single-argument overload, so no positional list is updated here.
      x53 = KeywordPatterns(in dr53r53);
      if (MatcherOps.MλIsFail(x53))
      {
        c.c.Rollback();
        goto x73;
      }
      c.c.Sync();
      c.c.Commit();
      x55 = x53;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        _m |= 4U;
        goto x76;
      }
      _m &= 0XFFFFFFFBU;
      x61 = x58;
      if ((c.c.Value == null)?(Tokens._COMMA != null):!(c.c.Value.MλMatch(Tokens._COMMA, this)))
      {
        MλFailed(c.c.Value);
        goto x72;
      }
      MλMatched(c.c.Value);
      x58 = c.c.Value;
    x76:

      if (c.c.MoveNext())
      {
        if ((c.c.Value == null)?(Tokens._RPAR != null):!(c.c.Value.MλMatch(Tokens._RPAR, this)))
        {
          MλFailed(c.c.Value);
        }
        else
        {
          MλMatched(c.c.Value);
          x60 = c.c.Value;
          goto x75;
        }
      }
    x72:

      if ((_m & 4U) == 0U)
      {
        c.c.Restore();
        _m |= 4U;
        x58 = x61;
        goto x76;
      }
      c.c.Rollback();
    x73:

      c.c.Reset(r0);
      
      goto x74;
    x75:
      c.c.SyncParent();
      return CreateClassPattern(x49, x51, null, null, x55, x58, x60);
    // Every alternative failed; the cursor was already reset to the root.
    x74:

      return default(PyClassPattern);
    }

    /// <summary>
    /// Succeeds only when PositionalPatterns matches and MoveNext then finds no token; trailing
    /// input returns the default value.
    /// </summary>
    public PyPositionalPatterns ParsePositionalPatterns(IEnumerable<Token> s)
    {
      CursorForEnum<Token> c = default(CursorForEnum<Token>);
      int r0 = 0;
      PyPositionalPatterns x0 = null;
      PyPositionalPatterns x6 = null;
      if (AllocOps.MλAlloc<Token>(s, ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> dr1r1 = c.c.CreateFragment();
        x0 = PositionalPatterns(in dr1r1);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x6 = x0;
          if (!c.c.MoveNext())
          {
            c.c.SyncParent();
            goto x8;
          }
        }
      }
      c.c.Reset(r0);
      
      goto x9;
    x8:
      return x6;
    x9:

      return default(PyPositionalPatterns);
    }

    /// <summary>
    /// Matches Pattern (COMMA Pattern)*, collecting patterns in x2 and commas in x4. A trailing
    /// comma not followed by a pattern is left unconsumed for the caller.
    /// </summary>
    private PyPositionalPatterns PositionalPatterns(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int r0 = 0;
      PyPattern x0 = null;
      IList<PyPattern> x2 = null;
      IList<Token> x4 = null;
      PyPattern x6 = null;
      PatternCounts2<int, int> x8 = null;
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> dr0r0 = c.c.CreateFragment();
        x0 = Pattern(in dr0r0);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x2, x0);
        // Loop head: each iteration saves the cursor so a failed comma-plus-pattern step can be
        // undone as a unit.
        x2:

          c.c.Save();
          if (!c.c.MoveNext())
          {
            // End of input; nothing was added in this iteration, so no truncation is needed before
            // returning.
            c.c.Rollback();
            goto x5;
          }
          // Snapshot of both list lengths before this iteration; null lists count as zero.
          x8 = new PatternCounts2<int, int>(((x2 == null)?(0):(x2.Count)), ((x4 == null)?(0):(x4.Count)));
          if ((c.c.Value == null)?(Tokens._COMMA != null):!(c.c.Value.MλMatch(Tokens._COMMA, this)))
          {
            MλFailed(c.c.Value);
            goto x7;
          }
          MλMatched(c.c.Value);
          // The comma is bound before the following pattern is known to match, so a failed pattern
          // leaves an extra comma that x7 removes.
          MatcherOps.AddBinding(ref x4, c.c.Value);
          c.c.Save();
          Fragment<Token> dr6r6 = c.c.CreateFragment();
          x6 = Pattern(in dr6r6);
          if (MatcherOps.MλIsFail(x6))
          {
            c.c.Rollback();
            goto x7;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x2, x6);
          // The second Commit closes the iteration's save point; the first closed the one taken
          // around Pattern.
          c.c.Commit();
          goto x2;
        x7:

          MatcherOps.SetLength(x2, x8.ptrns);
          MatcherOps.SetLength(x4, x8.commas);
          c.c.Rollback();
        x5:

          c.c.SyncParent();
          return CreatePositionalPatterns(x2, x4);
        }
      }
      c.c.Reset(r0);
      
      goto x10;
    x10:

      return default(PyPositionalPatterns);
    }

    /// <summary>
    /// Same whole-sequence wrapper as ParsePositionalPatterns, over the single-argument
    /// KeywordPatterns.
    /// </summary>
    public PyKeywordPatterns ParseKeywordPatterns(IEnumerable<Token> s)
    {
      CursorForEnum<Token> c = default(CursorForEnum<Token>);
      int r0 = 0;
      PyKeywordPatterns x0 = null;
      PyKeywordPatterns x6 = null;
      if (AllocOps.MλAlloc<Token>(s, ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> dr1r1 = c.c.CreateFragment();
        x0 = KeywordPatterns(in dr1r1);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x6 = x0;
          if (!c.c.MoveNext())
          {
            c.c.SyncParent();
            goto x8;
          }
        }
      }
      c.c.Reset(r0);
      
      goto x9;
    x8:
      return x6;
    x9:

      return default(PyKeywordPatterns);
    }

    /// <summary>
    /// Matches a leading Pattern followed by zero or more KeywordPattern, and passes the leading
    /// pattern and the list, which may be null, to CreateKeywordPatterns. Once the leading Pattern
    /// matches this rule cannot fail, because the loop accepts zero repetitions.
    /// </summary>
    private PyKeywordPatterns KeywordPatterns(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int r0 = 0;
      PyPattern x0 = null;
      PyPattern x2 = null;
      PyKeywordPattern x4 = null;
      IList<PyKeywordPattern> x6 = null;
      int x8 = 0;
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> dr0r0 = c.c.CreateFragment();
        x0 = Pattern(in dr0r0);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x2 = x0;
          // Count snapshot; SetLength at x5 cuts the list back to the last successful addition.
          x8 = ((x6 == null)?(0):(x6.Count));
        x6:

          c.c.Save();
          Fragment<Token> dr4r4 = c.c.CreateFragment();
          x4 = KeywordPattern(in dr4r4);
          if (MatcherOps.MλIsFail(x4))
          {
            c.c.Rollback();
            goto x5;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x6, x4);
          x8 = ((x6 == null)?(0):(x6.Count));
          goto x6;
        x5:

          MatcherOps.SetLength(x6, x8);
          goto x7;
        }
      }
      c.c.Reset(r0);
      
      goto x9;
    x7:
      c.c.SyncParent();
      return CreateKeywordPatterns(x2, x6);
    x9:

      return default(PyKeywordPatterns);
    }

    /// <summary>
    /// First tries the same Pattern-then-KeywordPattern* form as the other overload. Only when the
    /// leading Pattern fails does it try a second form that starts with a comma-aware
    /// KeywordPattern. Both forms hand the caller's positional list to CreateKeywordPatterns by
    /// ref.
    /// </summary>
    private PyKeywordPatterns KeywordPatterns(in Fragment<Token> s, ref PyPositionalPatterns pps, Token comma)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int r0 = 0;
      PyPattern x0 = null;
      PyPattern x2 = null;
      PyKeywordPattern x4 = null;
      IList<PyKeywordPattern> x6 = null;
      int x8 = 0;
      Fragment<Token> dr0r0;
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        dr0r0 = c.c.CreateFragment();
        x0 = Pattern(in dr0r0);
        if (MatcherOps.MλIsFail(x0))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          x2 = x0;
          x8 = ((x6 == null)?(0):(x6.Count));
        x6:

          c.c.Save();
          dr0r0 = c.c.CreateFragment();
          x4 = KeywordPattern(in dr0r0);
          if (MatcherOps.MλIsFail(x4))
          {
            c.c.Rollback();
            goto x5;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x6, x4);
          x8 = ((x6 == null)?(0):(x6.Count));
          goto x6;
        x5:

          MatcherOps.SetLength(x6, x8);
          goto x7;
        }
      }
      c.c.Reset(r0);
      
      goto x9;
    x7:
      c.c.SyncParent();
      // pps may be changed here, and ClassPattern reads it back.
      return CreateKeywordPatterns(x2, x6, ref pps);
    x9:

      PyKeywordPattern x9 = null;
      IList<PyKeywordPattern> x11 = null;
      PyKeywordPattern x13 = null;
      int x15 = 0;
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        dr0r0 = c.c.CreateFragment();
        // The first keyword pattern gets the comma that ClassPattern matched between the
        // positional and keyword parts; later ones use the plain overload.
        x9 = KeywordPattern(in dr0r0, comma);
        if (MatcherOps.MλIsFail(x9))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x11, x9);
          x15 = ((x11 == null)?(0):(x11.Count));
        x11:

          c.c.Save();
          dr0r0 = c.c.CreateFragment();
          x13 = KeywordPattern(in dr0r0);
          if (MatcherOps.MλIsFail(x13))
          {
            c.c.Rollback();
            goto x12;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref x11, x13);
          x15 = ((x11 == null)?(0):(x11.Count));
          goto x11;
        x12:

          MatcherOps.SetLength(x11, x15);
          goto x14;
        }
      }
      c.c.Reset(r0);
      
      goto x16;
    x14:
      c.c.SyncParent();
      // No leading pattern in this form, so default(PyPattern) is passed in its place.
      return CreateKeywordPatterns(default(PyPattern), x11, ref pps);
    // Both forms failed.
    x16:

      return default(PyKeywordPatterns);
    }
  }
}
