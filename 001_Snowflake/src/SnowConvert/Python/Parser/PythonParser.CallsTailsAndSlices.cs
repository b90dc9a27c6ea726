/*
 * Recursive-descent rules for Python function calls, the trailers that follow a primary expression
 * (called methods, dotted names, braced slices, argument lists, generator expressions), the await
 * keyword and subscripts. Each rule is bracketed by the same Save/Rollback/Sync/Commit pattern: it
 * returns an AST node, or null after calling Reset with the root index it took on entry. The
 * isNewLine flag is passed by ref through Tail, TailFuncCall, FuncCall and RParFuncCall, so a
 * newline seen at the end of a trailer reaches the caller. Ordered choices try their alternatives
 * in a fixed sequence, and the first one that succeeds wins. ParseTail is the public entry, and it
 * also requires that the whole token sequence is consumed.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser;

public partial class PythonParser : BaseParser<PySource>
{
  /// <summary>
  /// Matches a Name, an optional BackSlash, an LPAR, optional Arguments, and then the closing part
  /// through RParFuncCall. Each optional part is tried first with the part present and then without
  /// it. For "f()": BackSlash fails, so the first pass skips LPAR. The loop then sets bit 2 and
  /// retries from LPAR without the backslash. If Arguments then fails, the inner loop sets bit 1
  /// and calls RParFuncCall with null arguments, which matches the RPAR.
  /// </summary>
  private PyFuncCall FuncCall(in Fragment<Token> s, ref bool isNewLine)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    // Bit 1 records that the retry without Arguments has been used. Bit 2 records that the retry
    // without BackSlash has been used. Both retries are one-shot, which bounds the outer loop to
    // two passes.
    uint flags = 0;
    int index = 0;
    PyName name = null;
    Token backSlash = null;
    Token lpar = null;
    PyArguments arguments = null;
    PyFuncCall funcCall = null;
    // These copies are restored when a retry drops an optional part, so a value from the failed
    // attempt does not leak into the node that is built.
    PyArguments savedArguments = arguments;
    Token savedBackSlash = backSlash;
    Fragment<Token> fragment;
    bool matchLpar = false;
    bool retryArguments = false;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      PyName parsedName = this.Name(in fragment);
      // Without a leading name nothing else is tried, and the method returns null after rolling
      // back.
      if (AnyFail.MλIsFail<PyName>(parsedName))
      {
        c.c.Rollback();
        c.c.Reset(index);
        return null;
      }
      c.c.Sync();
      c.c.Commit();
      name = parsedName;
      c.c.Save();
      // 4294967293U equals ~2U, so this clears only bit 2 before the optional backslash is
      // attempted.
      flags &= 4294967293U;
      savedBackSlash = backSlash;
      c.c.Save();
      fragment = c.c.CreateFragment();
      Token parsedBackSlash = this.BackSlash(in fragment);
      // A failed backslash leaves matchLpar false. The first loop pass then does nothing but fall
      // through to the retry that skips the backslash.
      if (AnyFail.MλIsFail<Token>(parsedBackSlash))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        backSlash = parsedBackSlash;
        matchLpar = true;
      }
    }
    else
      retryArguments = true;
    while (true)
    {
      bool callRParFuncCall = false;
      bool handleArguments = retryArguments;
      retryArguments = false;
      if (matchLpar && c.c.MoveNext())
      {
        // A token other than LPAR leaves handleArguments false. This pass then moves straight to
        // the backslash retry, or ends the method if that retry has already run.
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          lpar = c.c.Value;
          c.c.Save();
          // 4294967294U equals ~1U, clearing bit 1 so that the no-arguments retry is still
          // available for this LPAR.
          flags &= 4294967294U;
          savedArguments = arguments;
          c.c.Save();
          fragment = c.c.CreateFragment();
          PyArguments parsedArguments = this.Arguments(in fragment);
          if (AnyFail.MλIsFail<PyArguments>(parsedArguments))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            arguments = parsedArguments;
            callRParFuncCall = true;
          }
          // Set even when Arguments failed, so the inner loop still gets the chance to retry with
          // arguments absent.
          handleArguments = true;
        }
      }
      while (handleArguments)
      {
        if (callRParFuncCall)
        {
          c.c.Save();
          fragment = c.c.CreateFragment();
          // The name, backslash, LPAR and arguments parsed so far are handed over, so RParFuncCall
          // builds the complete PyFuncCall once it matches the closing part.
          PyFuncCall parsedFuncCall = this.RParFuncCall(in fragment, name, backSlash, lpar, arguments, ref isNewLine);
          if (!AnyFail.MλIsFail<PyFuncCall>(parsedFuncCall))
          {
            c.c.Sync();
            c.c.Commit();
            funcCall = parsedFuncCall;
            c.c.SyncParent();
            return funcCall;
          }
          c.c.Rollback();
        }
        // First failure in this pass: Restore back to the Save made before Arguments, discard any
        // parsed arguments and try the closing part again without them. A second failure ends the
        // inner loop.
        if ((flags & 1U) == 0U)
        {
          flags |= 1U;
          c.c.Restore();
          arguments = savedArguments;
          callRParFuncCall = true;
        }
        else
        {
          c.c.Rollback();
          handleArguments = false;
        }
      }
      // If the backslash retry has already been used, both combinations have failed, and control
      // falls through to the final rollback and null.
      if ((flags & 2U) != 0U)
        break;
      flags |= 2U;
      c.c.Restore();
      backSlash = savedBackSlash;
      matchLpar = true;
    }
    c.c.Rollback();
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Two alternatives, tried in order. The first is RPAR followed by a BackSlashNlSeq. The second
  /// is a bare RPAR accepted when ThereIsNewLine does not fail, which also writes isNewLine. The
  /// second builds the call with a null newline sequence.
  /// </summary>
  private PyFuncCall RParFuncCall(
    in Fragment<Token> s,
    PyName expr,
    Token backSlash,
    Token lpar,
    PyArguments expr2,
    ref bool isNewLine)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    Token rpar = null;
    IList<Token> parsedNlSeq = null;
    IList<Token> nlSeq = null;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          rpar = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          // On success the newline sequence is stored in the node, and isNewLine is updated by the
          // called rule.
          parsedNlSeq = this.BackSlashNlSeq(in fragment, ref isNewLine);
          if (AnyFail.MλIsFail<IList<Token>>(parsedNlSeq))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            nlSeq = parsedNlSeq;
            c.c.SyncParent();
            return this.CreateFuncCall(expr, backSlash, lpar, expr2, rpar, nlSeq);
          }
        }
      }
    }
    // The first alternative failed, so the method resets to the entry index and allocates again
    // before matching the RPAR a second time.
    c.c.Reset(index);
    Token rparWithoutNlSeq = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          rparWithoutNlSeq = c.c.Value;
          // The out argument overwrites the caller's isNewLine only on this path.
          if (!AnyFail.MλIsFail<bool>(this.ThereIsNewLine(ref c.c, out isNewLine)))
          {
            c.c.SyncParent();
            return this.CreateFuncCall(expr, backSlash, lpar, expr2, rparWithoutNlSeq, null);
          }
        }
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Matches exactly one AWAIT token and wraps it in a node, consuming nothing else.
  /// </summary>
  private PyAwait Await(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    Token token = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._AWAIT, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          token = c.c.Value;
          c.c.SyncParent();
          return this.CreateAwait(token);
        }
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Works over a plain IEnumerable rather than a fragment. It succeeds only when a Tail matches
  /// and no token remains after it. Trailing input makes the result null even though Tail itself
  /// matched.
  /// </summary>
  public PyTail ParseTail(IEnumerable<Token> s)
  {
    CursorForEnum<Token> c = default(CursorForEnum<Token>);
    int index = 0;
    PyTail parsedTail = null;
    PyTail tail = null;
    if (AllocOps.MλAlloc<Token>(s, ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      parsedTail = this.Tail(in fragment);
      if (AnyFail.MλIsFail<PyTail>(parsedTail))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tail = parsedTail;
        // A successful MoveNext here means there are leftover tokens, so the parse is rejected and
        // reset.
        if (!c.c.MoveNext())
        {
          c.c.SyncParent();
          return tail;
        }
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Computes whether a newline is present at the current position. It seeds the ref flag with that
  /// value and hands it to the overload that chooses the kind of trailer.
  /// </summary>
  private PyTail Tail(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    bool isNewLine = false;
    bool thereIsNewLine = false;
    PyTail parsedTail = null;
    PyTail tail = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      // The result is checked with AnyFail, so a false value from ThereIsNewLine does not stop the
      // rule.
      isNewLine = this.ThereIsNewLine(ref c.c);
      if (!AnyFail.MλIsFail<bool>(isNewLine))
      {
        thereIsNewLine = isNewLine;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        parsedTail = this.Tail(in fragment, ref thereIsNewLine);
        if (AnyFail.MλIsFail<PyTail>(parsedTail))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          tail = parsedTail;
          c.c.SyncParent();
          return tail;
        }
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Ordered choice: call, dotted name, braced slices, arguments, generator expression. For input
  /// that more than one alternative can match, the earlier alternative decides the node type, so
  /// reordering changes the resulting tree.
  /// </summary>
  private PyTail Tail(in Fragment<Token> s, ref bool startWithNl)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    Fragment<Token> fragment;
    PyTailFuncCall parsedTailFuncCall = null;
    PyTailFuncCall tailFuncCall = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedTailFuncCall = this.TailFuncCall(in fragment, ref startWithNl);
      if (AnyFail.MλIsFail<PyTailFuncCall>(parsedTailFuncCall))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tailFuncCall = parsedTailFuncCall;
        c.c.SyncParent();
        return tailFuncCall;
      }
    }
    // Each alternative starts from a fresh allocation at the entry index, so a partial match by an
    // earlier alternative consumes nothing.
    c.c.Reset(index);
    PyTailDotName parsedTailDotName = null;
    PyTailDotName tailDotName = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedTailDotName = this.TailDotName(in fragment, ref startWithNl);
      if (AnyFail.MλIsFail<PyTailDotName>(parsedTailDotName))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tailDotName = parsedTailDotName;
        c.c.SyncParent();
        return tailDotName;
      }
    }
    c.c.Reset(index);
    PyTailBSlices parsedTailBSlices = null;
    PyTailBSlices tailBSlices = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedTailBSlices = this.TailBSlices(in fragment, ref startWithNl);
      if (AnyFail.MλIsFail<PyTailBSlices>(parsedTailBSlices))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tailBSlices = parsedTailBSlices;
        c.c.SyncParent();
        return tailBSlices;
      }
    }
    c.c.Reset(index);
    PyTailArguments parsedTailArguments = null;
    PyTailArguments tailArguments = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedTailArguments = this.TailArguments(in fragment, ref startWithNl);
      if (AnyFail.MλIsFail<PyTailArguments>(parsedTailArguments))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tailArguments = parsedTailArguments;
        c.c.SyncParent();
        return tailArguments;
      }
    }
    c.c.Reset(index);
    PyTailGenExp parsedTailGenExp = null;
    PyTailGenExp tailGenExp = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedTailGenExp = this.TailGenExp(in fragment, ref startWithNl);
      if (AnyFail.MλIsFail<PyTailGenExp>(parsedTailGenExp))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        tailGenExp = parsedTailGenExp;
        c.c.SyncParent();
        return tailGenExp;
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Matches an optional BACKSLASH, a DOT, an optional token of kind 54, and then a full FuncCall.
  /// It uses the same two-bit retry scheme as FuncCall: bit 1 covers the optional token and bit 2
  /// covers the backslash.
  /// </summary>
  private PyTailFuncCall TailFuncCall(in Fragment<Token> s, ref bool isNewLine)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    uint flags = 0;
    int index = 0;
    Token backSlash = null;
    Token dot = null;
    Token nameToken = null;
    PyFuncCall parsedFuncCall = null;
    PyFuncCall funcCall = null;
    Token savedNameToken = nameToken;
    Token savedBackSlash = backSlash;
    bool matchDot = false;
    bool retryName = false;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      // With no token at all, bit 2 is set up front. Only the no-backslash path runs, and its DOT
      // match then fails on the empty input.
      if (!c.c.MoveNext())
      {
        flags |= 2U;
        matchDot = true;
      }
      else
      {
        flags &= 4294967293U;
        savedBackSlash = backSlash;
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          backSlash = c.c.Value;
          matchDot = true;
        }
      }
    }
    else
      retryName = true;
    while (true)
    {
      bool callFuncCall = false;
      bool handleName = retryName;
      retryName = false;
      if (matchDot && c.c.MoveNext())
      {
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DOT, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          dot = c.c.Value;
          c.c.Save();
          if (!c.c.MoveNext())
          {
            flags |= 1U;
            callFuncCall = true;
          }
          else
          {
            flags &= 4294967294U;
            savedNameToken = nameToken;
            // When this token does not match, callFuncCall stays false. The inner loop then goes
            // straight to the retry that restores savedNameToken and calls FuncCall without it.
            if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(54, this, new RObjectType())))
              this.MλFailed(c.c.Value);
            else
            {
              this.MλMatched(c.c.Value);
              nameToken = c.c.Value;
              callFuncCall = true;
            }
          }
          handleName = true;
        }
      }
      while (handleName)
      {
        if (callFuncCall)
        {
          c.c.Save();
          Fragment<Token> fragment = c.c.CreateFragment();
          parsedFuncCall = this.FuncCall(in fragment, ref isNewLine);
          if (!AnyFail.MλIsFail<PyFuncCall>(parsedFuncCall))
          {
            c.c.Sync();
            c.c.Commit();
            funcCall = parsedFuncCall;
            c.c.SyncParent();
            // The node keeps the backslash, the dot and the optional token alongside the call. Any
            // of these that were skipped stays null.
            return this.CreateTailFuncCall(backSlash, dot, nameToken, funcCall);
          }
          c.c.Rollback();
        }
        if ((flags & 1U) == 0U)
        {
          c.c.Restore();
          flags |= 1U;
          nameToken = savedNameToken;
          callFuncCall = true;
        }
        else
        {
          c.c.Rollback();
          handleName = false;
        }
      }
      // After the backslash retry has run once, the method gives up. Otherwise it restores to
      // before the backslash and repeats the DOT match.
      if ((flags & 2U) != 0U)
        break;
      c.c.Restore();
      flags |= 2U;
      backSlash = savedBackSlash;
      matchDot = true;
    }
    c.c.Rollback();
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Matches an optional BACKSLASH followed by a DotName, and then requires ThereIsNewLine not to
  /// fail. Bit 1 marks that the retry without the backslash has been used. A failed DotName or
  /// newline check with the backslash leads to exactly one retry without it.
  /// </summary>
  private PyTailDotName TailDotName(in Fragment<Token> s, ref bool isNewLine)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    uint flags = 0;
    int index = 0;
    Token backSlash = null;
    PyDotName parsedDotName = null;
    PyDotName dotName = null;
    Token savedBackSlash = backSlash;
    bool parseDotName = false;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        flags |= 1U;
        parseDotName = true;
      }
      else
      {
        flags &= 4294967294U;
        savedBackSlash = backSlash;
        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, new RObjectType())))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          backSlash = c.c.Value;
          parseDotName = true;
        }
      }
    }
    while (true)
    {
      if (parseDotName)
      {
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        parsedDotName = this.DotName(in fragment);
        if (AnyFail.MλIsFail<PyDotName>(parsedDotName))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          dotName = parsedDotName;
          // isNewLine is written here only after the dotted name has been committed, and the
          // result is ignored apart from the failure check.
          if (!AnyFail.MλIsFail<bool>(this.ThereIsNewLine(ref c.c, out isNewLine)))
          {
            c.c.SyncParent();
            return this.CreateTailDotName(backSlash, dotName);
          }
        }
      }
      if ((flags & 1U) != 0U)
        break;
      c.c.Restore();
      flags |= 1U;
      backSlash = savedBackSlash;
      parseDotName = true;
    }
    c.c.Rollback();
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Wraps a BracedSlices match in a tail node and passes isNewLine through unchanged in meaning,
  /// so the newline state comes from BracedSlices.
  /// </summary>
  private PyTailBSlices TailBSlices(in Fragment<Token> s, ref bool isNewLine)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    PyBracedSlices parsedBracedSlices = null;
    PyBracedSlices bracedSlices = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      parsedBracedSlices = this.BracedSlices(in fragment, ref isNewLine);
      if (AnyFail.MλIsFail<PyBracedSlices>(parsedBracedSlices))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        bracedSlices = parsedBracedSlices;
        c.c.SyncParent();
        return this.CreateTailBSlices(bracedSlices);
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Ordered choice: a single slice is tried before a list of slices. SliceMultiple runs only when
  /// SliceSingle returns null, starting again from the entry index.
  /// </summary>
  private PySlices Slices(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    Fragment<Token> fragment;
    PySliceSingle parsedSliceSingle = null;
    PySliceSingle sliceSingle = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedSliceSingle = this.SliceSingle(in fragment);
      if (AnyFail.MλIsFail<PySliceSingle>(parsedSliceSingle))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        sliceSingle = parsedSliceSingle;
        c.c.SyncParent();
        return sliceSingle;
      }
    }
    c.c.Reset(index);
    PySliceMultiple parsedSliceMultiple = null;
    PySliceMultiple sliceMultiple = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parsedSliceMultiple = this.SliceMultiple(in fragment);
      if (AnyFail.MλIsFail<PySliceMultiple>(parsedSliceMultiple))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        sliceMultiple = parsedSliceMultiple;
        c.c.SyncParent();
        return sliceMultiple;
      }
    }
    c.c.Reset(index);
    return null;
  }

  /// <summary>
  /// Accepts one Slice only when the check after it passes. This lets the single form decline, so
  /// that Slices falls back to SliceMultiple.
  /// </summary>
  private PySliceSingle SliceSingle(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    int index = 0;
    PySlice parsedSlice = null;
    PySlice slice = null;
    if (s.MλAlloc(ref c))
    {
      index = c.c.RootIndex;
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      parsedSlice = this.Slice(in fragment);
      if (AnyFail.MλIsFail<PySlice>(parsedSlice))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        slice = parsedSlice;
        // This check goes through NullableFail rather than AnyFail, unlike the other checks here.
        // When it fails, the committed slice is abandoned by the Reset below.
        if (!NullableFail.MλIsFail<bool>(this.StopIfMatchToken(ref c.c, 56)))
        {
          c.c.SyncParent();
          return this.CreateSliceSingle(slice);
        }
      }
    }
    c.c.Reset(index);
    return null;
  }
}
