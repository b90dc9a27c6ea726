/*
 * Recursive-descent rules that turn a Python token stream into AST nodes for `try` statements
 * (`finally`, `except`, `except*`, `else`) and for `if`/`elif`/`else` chains. Each rule allocates
 * a cursor over its input fragment and records its root index. Before each sub-rule it calls Save,
 * hands a child fragment to that sub-rule, then calls Rollback if the result is a fail value, or
 * Sync and Commit if it is not. A rule that fails resets its cursor to the recorded root index and
 * returns null. A rule that succeeds calls SyncParent and builds its node from the captured tokens
 * and children, so callers see either a whole construct or no consumption at all.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using AnyTypeFailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using AST = Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
 public partial class PythonParser : BaseParser <AST.PySource>
 {
  /// <summary>
  /// Matches `try`, `:`, a Block and then a required Finally, in that order. If any step fails it
  /// returns null; otherwise it builds the node from both tokens and both children. No except or
  /// else clauses are tried here, so `try` with excepts has to be handled by TryExcepts.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyTryFinally TryFinally (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   int l0 = 0;
   Token t0 = null;
   Token t1 = null;
   Snowflake.SnowConvert.Python.AST.PyBlock b;
   Snowflake.SnowConvert.Python.AST.PyBlock b0 = null;
   Snowflake.SnowConvert.Python.AST.PyFinally f;
   Snowflake.SnowConvert.Python.AST.PyFinally f0 = null;
   // When allocation fails, every capture stays null and control falls through to the
   // reset-and-null exit.
   if (s . MλAlloc (ref c))
   {
    // Records the starting index so that the Reset before `l1` can rewind the cursor to where this
    // rule began if any later step fails.
    l0 = c . c . RootIndex;
    if (c . c . MoveNext ())
    {
     // A null token counts as a mismatch as well, so running out of input ends the rule without
     // throwing.
     if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _TRY, this)))
      MλFailed (c . c . Value);
     else
     {
      MλMatched (c . c . Value);
      t0 = c . c . Value;
      if (c . c . MoveNext ())
      {
       if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _COLON, this)))
        MλFailed (c . c . Value);
       else
       {
        MλMatched (c . c . Value);
        t1 = c . c . Value;
        // Save is taken before the child fragment is created, so the Rollback below can undo
        // whatever Block consumed when it fails.
        c . c . Save ();
        var l1 = c . c . CreateFragment ();
        b = Block (l1);
        if (AnyTypeFailOps . MλIsFail (b))
        {
         c . c . Rollback ();
        }
        else
        {
         // Sync and then Commit accept the child's consumption; the captured value is only kept
         // after both calls.
         c . c . Sync ();
         c . c . Commit ();
         b0 = b;
         c . c . Save ();
         l1 = c . c . CreateFragment ();
         f = Finally (l1);
         if (AnyTypeFailOps . MλIsFail (f))
         {
          c . c . Rollback ();
         }
         else
         {
          c . c . Sync ();
          c . c . Commit ();
          f0 = f;
          // Jumps past the failure reset; the success path must skip the Reset so the consumed
          // tokens stay consumed.
          goto l0;
         }
        }
       }
      }
     }
    }
   }
   c . c . Reset (l0);
   goto l1;
   l0:
   c . c . SyncParent ();
   // At this point t0, t1, b0 and f0 are all non-null, because this label is only reached after
   // the Finally match.
   return CreateTryFinally (t0, t1, b0, f0);
   l1:;
   return null;
  }

  /// <summary>
  /// Matches `try`, `:`, a Block, one or more Except clauses, an optional Else and an optional
  /// Finally. The bits of `l0` record which optional part has fallen back to its empty value. Bit 2
  /// is for else and bit 1 for finally, so each fallback path restores the state once and then
  /// carries on instead of failing.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyTryExcepts TryExcepts (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   uint l0 = 0;
   int l1 = 0;
   Token t0 = null;
   Token t1 = null;
   Snowflake.SnowConvert.Python.AST.PyBlock b;
   Snowflake.SnowConvert.Python.AST.PyBlock b0 = null;
   Snowflake.SnowConvert.Python.AST.PyExcept e;
   IList <Snowflake.SnowConvert.Python.AST.PyExcept> l2 = null;
   Snowflake.SnowConvert.Python.AST.PyExcept e1;
   Snowflake.SnowConvert.Python.AST.PyElse e2;
   Snowflake.SnowConvert.Python.AST.PyElse e3 = null;
   Snowflake.SnowConvert.Python.AST.PyFinally f;
   Snowflake.SnowConvert.Python.AST.PyFinally f0 = null;
   // `l3` and `l4` hold the finally and else values as they were before each optional attempt; the
   // fallback paths copy them back after a Restore.
   var l3 = f0;
   var l4 = e3;
   int l5 = 0;
   if (!s . MλAlloc (ref c))
    goto l5;
   l1 = c . c . RootIndex;
   if (!c . c . MoveNext ())
    goto l3;
   if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _TRY, this)))
   {
    MλFailed (c . c . Value);
    goto l3;
   }
   MλMatched (c . c . Value);
   t0 = c . c . Value;
   if (!c . c . MoveNext ())
    goto l3;
   if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _COLON, this)))
   {
    MλFailed (c . c . Value);
    goto l3;
   }
   MλMatched (c . c . Value);
   t1 = c . c . Value;
   c . c . Save ();
   Fragment <Token> l6 = c . c . CreateFragment ();
   b = Block (l6);
   if (AnyTypeFailOps . MλIsFail (b))
   {
    c . c . Rollback ();
    goto l3;
   }
   c . c . Sync ();
   c . c . Commit ();
   b0 = b;
   c . c . Save ();
   l6 = c . c . CreateFragment ();
   // The first Except is required, so if it fails the whole rule resets; only the extra clauses in
   // the loop below may be absent.
   e = Except (l6);
   if (AnyTypeFailOps . MλIsFail (e))
   {
    c . c . Rollback ();
    goto l3;
   }
   c . c . Sync ();
   c . c . Commit ();
   // `l5` tracks the list length after the last clause that was accepted. For example, three
   // clauses followed by a failed attempt leave `l5` at 3.
   RuntimeOps . AddBinding (ref l2, e);
   l5 =  l2 == null ? 0 :  l2 . Count;
   // Collects further Except clauses until one fails; that last failed attempt is rolled back, so
   // it consumes nothing.
   while (true)
   {
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    e1 = Except (l6);
    if (AnyTypeFailOps . MλIsFail (e1))
    {
     c . c . Rollback ();
     break;
    }
    c . c . Sync ();
    c . c . Commit ();
    RuntimeOps . AddBinding (ref l2, e1);
    l5 =  l2 == null ? 0 :  l2 . Count;
   }
   // Passes the length recorded after the last accepted clause, so the list handed to
   // CreateTryExcepts holds only the matched clauses.
   RuntimeOps . SetLength <Snowflake.SnowConvert.Python.AST.PyExcept> (l2, l5);
   {
    // The outer Save is the one matched by the Restore in the `l2` fallback; the inner Save pairs
    // with the Rollback or Commit of the Else attempt.
    c . c . Save ();
    // Clears the bit that is tested against 2u at `l2`, so a failed Else takes the
    // restore-and-continue path.
    l0 &= 4294967293u;
    l4 = e3;
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    e2 = Else (l6);
    if (AnyTypeFailOps . MλIsFail (e2))
    {
     c . c . Rollback ();
     goto l2;
    }
    c . c . Sync ();
    c . c . Commit ();
    e3 = e2;
   }
   // The Finally attempt is reached both after a successful Else and after the else fallback.
   l0:
   {
    c . c . Save ();
    // Clears the bit that is tested against 1u at `l1`, so a failed Finally takes the restore
    // path.
    l0 &= 4294967294u;
    l3 = f0;
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    f = Finally (l6);
    if (AnyTypeFailOps . MλIsFail (f))
    {
     c . c . Rollback ();
    }
    else
    {
     c . c . Sync ();
     c . c . Commit ();
     f0 = f;
     goto l4;
    }
   }
   // A failed Finally falls through to here: the first time, the bit is set, the state is
   // restored, f0 is set back to its saved null and parsing still succeeds.
   l1:
   if ((l0 & 1u) == 0)
   {
    l0 |= 1u;
    c . c . Restore ();
    f0 = l3;
    goto l4;
   }
   c . c . Rollback ();
   // Reached after a failed Else. It sets bit 2, restores the state, resets e3 and goes on to try
   // Finally, so a missing `else` does not fail the statement.
   l2:
   if ((l0 & 2u) == 0)
   {
    l0 |= 2u;
    c . c . Restore ();
    e3 = l4;
    goto l0;
   }
   c . c . Rollback ();
   // Common failure exit, which rewinds the cursor to the index taken at entry.
   l3:
   c . c . Reset (l1);
   goto l5;
   l4:
   c . c . SyncParent ();
   // e3 and f0 may be null here, but t0, t1, b0 and at least one except clause are always present.
   return CreateTryExcepts (t0, t1, b0, l2, e3, f0);
   l5:;
   return null;
  }

  /// <summary>
  /// Same control flow as TryExcepts, but the repeated clauses are parsed by ExceptStarBlock and
  /// the result is built by CreateTryExceptStar.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyTryExceptStar TryExceptStar (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   uint l0 = 0;
   int l1 = 0;
   Token t0 = null;
   Token t1 = null;
   Snowflake.SnowConvert.Python.AST.PyBlock b;
   Snowflake.SnowConvert.Python.AST.PyBlock b0 = null;
   Snowflake.SnowConvert.Python.AST.PyExceptStarBlock e;
   IList <Snowflake.SnowConvert.Python.AST.PyExceptStarBlock> l2 = null;
   Snowflake.SnowConvert.Python.AST.PyExceptStarBlock e1;
   Snowflake.SnowConvert.Python.AST.PyElse e2;
   Snowflake.SnowConvert.Python.AST.PyElse e3 = null;
   Snowflake.SnowConvert.Python.AST.PyFinally f;
   Snowflake.SnowConvert.Python.AST.PyFinally f0 = null;
   var l3 = f0;
   var l4 = e3;
   int l5 = 0;
   if (!s . MλAlloc (ref c))
    goto l5;
   l1 = c . c . RootIndex;
   if (!c . c . MoveNext ())
    goto l3;
   if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _TRY, this)))
   {
    MλFailed (c . c . Value);
    goto l3;
   }
   MλMatched (c . c . Value);
   t0 = c . c . Value;
   if (!c . c . MoveNext ())
    goto l3;
   if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _COLON, this)))
   {
    MλFailed (c . c . Value);
    goto l3;
   }
   MλMatched (c . c . Value);
   t1 = c . c . Value;
   c . c . Save ();
   Fragment <Token> l6 = c . c . CreateFragment ();
   b = Block (l6);
   if (AnyTypeFailOps . MλIsFail (b))
   {
    c . c . Rollback ();
    goto l3;
   }
   c . c . Sync ();
   c . c . Commit ();
   b0 = b;
   c . c . Save ();
   l6 = c . c . CreateFragment ();
   // At least one ExceptStarBlock is required; the loop below accepts any number of further ones.
   e = ExceptStarBlock (l6);
   if (AnyTypeFailOps . MλIsFail (e))
   {
    c . c . Rollback ();
    goto l3;
   }
   c . c . Sync ();
   c . c . Commit ();
   RuntimeOps . AddBinding (ref l2, e);
   l5 =  l2 == null ? 0 :  l2 . Count;
   while (true)
   {
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    e1 = ExceptStarBlock (l6);
    if (AnyTypeFailOps . MλIsFail (e1))
    {
     c . c . Rollback ();
     break;
    }
    c . c . Sync ();
    c . c . Commit ();
    RuntimeOps . AddBinding (ref l2, e1);
    l5 =  l2 == null ? 0 :  l2 . Count;
   }
   RuntimeOps . SetLength <Snowflake.SnowConvert.Python.AST.PyExceptStarBlock> (l2, l5);
   {
    c . c . Save ();
    // Clears the else bit so that a failed Else restores state and moves on to the optional
    // Finally, as in TryExcepts.
    l0 &= 4294967293u;
    l4 = e3;
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    e2 = Else (l6);
    if (AnyTypeFailOps . MλIsFail (e2))
    {
     c . c . Rollback ();
     goto l2;
    }
    c . c . Sync ();
    c . c . Commit ();
    e3 = e2;
   }
   l0:
   {
    c . c . Save ();
    l0 &= 4294967294u;
    l3 = f0;
    c . c . Save ();
    l6 = c . c . CreateFragment ();
    f = Finally (l6);
    if (AnyTypeFailOps . MλIsFail (f))
    {
     c . c . Rollback ();
    }
    else
    {
     c . c . Sync ();
     c . c . Commit ();
     f0 = f;
     goto l4;
    }
   }
   l1:
   if ((l0 & 1u) == 0)
   {
    l0 |= 1u;
    c . c . Restore ();
    f0 = l3;
    goto l4;
   }
   c . c . Rollback ();
   l2:
   if ((l0 & 2u) == 0)
   {
    l0 |= 2u;
    c . c . Restore ();
    e3 = l4;
    goto l0;
   }
   c . c . Rollback ();
   l3:
   c . c . Reset (l1);
   goto l5;
   l4:
   c . c . SyncParent ();
   return CreateTryExceptStar (t0, t1, b0, l2, e3, f0);
   l5:;
   return null;
  }

  /// <summary>
  /// Matches the current indentation, then `finally`, `:` and a Block, and returns null on any
  /// mismatch.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyFinally Finally (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   int l0 = 0;
   Token t0 = null;
   Token t1 = null;
   Snowflake.SnowConvert.Python.AST.PyBlock b;
   Snowflake.SnowConvert.Python.AST.PyBlock b0 = null;
   if (s . MλAlloc (ref c))
   {
    l0 = c . c . RootIndex;
    // MatchIndentation is checked against GetCurrentIndentation before the keyword is read, so a
    // `finally` at a different indentation does not match.
    if (!NullableFailOps . MλIsFail <bool> (MatchIndentation (ref c . c, GetCurrentIndentation ())) && c . c . MoveNext ())
    {
     if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _FINALLY, this)))
      MλFailed (c . c . Value);
     else
     {
      MλMatched (c . c . Value);
      t0 = c . c . Value;
      if (c . c . MoveNext ())
      {
       if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _COLON, this)))
        MλFailed (c . c . Value);
       else
       {
        MλMatched (c . c . Value);
        t1 = c . c . Value;
        c . c . Save ();
        var l1 = c . c . CreateFragment ();
        b = Block (l1);
        if (AnyTypeFailOps . MλIsFail (b))
        {
         c . c . Rollback ();
        }
        else
        {
         c . c . Sync ();
         c . c . Commit ();
         b0 = b;
         goto l0;
        }
       }
      }
     }
    }
   }
   // Rewinds to the recorded root index, so a failed Finally consumes nothing; callers rely on
   // this when Finally is optional.
   c . c . Reset (l0);
   goto l1;
   l0:
   c . c . SyncParent ();
   return CreateFinally (t0, t1, b0);
   l1:;
   return null;
  }

  /// <summary>
  /// Delegates entirely to IfElifOrElse and returns that node unchanged, or null with the cursor
  /// reset.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyIf If (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   int l0 = 0;
   Snowflake.SnowConvert.Python.AST.PyIf r = null;
   Snowflake.SnowConvert.Python.AST.PyIf r0 = null;
   if (s . MλAlloc (ref c))
   {
    l0 = c . c . RootIndex;
    c . c . Save ();
    var l1 = c . c . CreateFragment ();
    r = IfElifOrElse (l1);
    if (AnyTypeFailOps . MλIsFail (r))
    {
     c . c . Rollback ();
    }
    else
    {
     c . c . Sync ();
     c . c . Commit ();
     r0 = r;
     goto l0;
    }
   }
   c . c . Reset (l0);
   goto l1;
   l0:
   c . c . SyncParent ();
   return r0;
   l1:;
   return null;
  }

  /// <summary>
  /// Parses the head `if &lt;named-expr&gt; :` and its Block, then gives those pieces to
  /// IfElifOrElseRemaning, which builds the final node.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyIf IfElifOrElse (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   int l0 = 0;
   Token t0 = null;
   Snowflake.SnowConvert.Python.AST.PyNamedExpr n;
   Snowflake.SnowConvert.Python.AST.PyNamedExpr n0 = null;
   Token t1 = null;
   Snowflake.SnowConvert.Python.AST.PyBlock b;
   Snowflake.SnowConvert.Python.AST.PyBlock b0 = null;
   Snowflake.SnowConvert.Python.AST.PyIf r;
   Snowflake.SnowConvert.Python.AST.PyIf r0 = null;
   if (s . MλAlloc (ref c))
   {
    l0 = c . c . RootIndex;
    if (c . c . MoveNext ())
    {
     if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _IF_, this)))
      MλFailed (c . c . Value);
     else
     {
      MλMatched (c . c . Value);
      t0 = c . c . Value;
      c . c . Save ();
      var l1 = c . c . CreateFragment ();
      n = NamedExpr (l1);
      if (AnyTypeFailOps . MλIsFail (n))
      {
       c . c . Rollback ();
      }
      else
      {
       c . c . Sync ();
       c . c . Commit ();
       n0 = n;
       if (c . c . MoveNext ())
       {
        if (!(c.c.Value != null && c . c . Value . MλMatch <RObjectType> (Tokens . _COLON, this)))
         MλFailed (c . c . Value);
        else
        {
         MλMatched (c . c . Value);
         t1 = c . c . Value;
         c . c . Save ();
         l1 = c . c . CreateFragment ();
         b = Block (l1);
         if (AnyTypeFailOps . MλIsFail (b))
         {
          c . c . Rollback ();
         }
         else
         {
          c . c . Sync ();
          c . c . Commit ();
          b0 = b;
          c . c . Save ();
          l1 = c . c . CreateFragment ();
          // The already-parsed head is passed in so the tail rule can build either an if-elif or
          // an if-else node around it.
          r = IfElifOrElseRemaning (l1, t0, n0, t1, b0);
          if (AnyTypeFailOps . MλIsFail (r))
          {
           c . c . Rollback ();
          }
          else
          {
           c . c . Sync ();
           c . c . Commit ();
           r0 = r;
           goto l0;
          }
         }
        }
       }
      }
     }
    }
   }
   c . c . Reset (l0);
   goto l1;
   l0:
   c . c . SyncParent ();
   return r0;
   l1:;
   return null;
  }

  /// <summary>
  /// Tries two alternatives in turn on the same fragment. The first is an ElifStat, which yields
  /// CreateIfElif. The second is an optional Else, which yields CreateIfElse even if no else is
  /// found.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyIf IfElifOrElseRemaning (in Fragment <Token> s, Token @if, Snowflake.SnowConvert.Python.AST.PyNamedExpr expr, Token colon, Snowflake.SnowConvert.Python.AST.PyBlock block)
  {
   CursorForFragment <Token> c = default;
   uint l0 = 0;
   int l1 = 0;
   Snowflake.SnowConvert.Python.AST.PyElifStat e;
   Snowflake.SnowConvert.Python.AST.PyElifStat e0 = null;
   if (s . MλAlloc (ref c))
   {
    l1 = c . c . RootIndex;
    c . c . Save ();
    var l2 = c . c . CreateFragment ();
    // If ElifStat fails, the cursor is reset and the second alternative starts again from a
    // freshly allocated cursor.
    e = ElifStat (l2);
    if (AnyTypeFailOps . MλIsFail (e))
    {
     c . c . Rollback ();
    }
    else
    {
     c . c . Sync ();
     c . c . Commit ();
     e0 = e;
     goto l0;
    }
   }
   c . c . Reset (l1);
   goto l1;
   l0:
   c . c . SyncParent ();
   // The elif branch takes priority, so an `else` that follows the head is only looked for when no
   // elif matched.
   return CreateIfElif (@if, expr, colon, block, e0);
   l1:;
   // Everything from here on is the second alternative; e4 holds the else value from before the
   // attempt, so it can be restored.
   Snowflake.SnowConvert.Python.AST.PyElse e2;
   Snowflake.SnowConvert.Python.AST.PyElse e3 = null;
   Snowflake.SnowConvert.Python.AST.PyElse e4 = e3;
   // If this allocation fails, control still reaches the bit check below, with the bit clear.
   if (s . MλAlloc (ref c))
   {
    l1 = c . c . RootIndex;
    c . c . Save ();
    l0 &= 4294967294u;
    e4 = e3;
    c . c . Save ();
    var l2 = c . c . CreateFragment ();
    e2 = Else (l2);
    if (AnyTypeFailOps . MλIsFail (e2))
    {
     c . c . Rollback ();
    }
    else
    {
     c . c . Sync ();
     c . c . Commit ();
     e3 = e2;
     goto l2;
    }
   }
   // The first failure sets bit 1, restores state and puts back the saved null else, so a plain
   // `if` with no `else` still succeeds.
   if ((l0 & 1u) == 0)
   {
    l0 |= 1u;
    c . c . Restore ();
    e3 = e4;
   }
   else
   {
    c . c . Rollback ();
    c . c . Reset (l1);
    goto l3;
   }
   l2:
   c . c . SyncParent ();
   // e3 is null when no else clause matched, so the same factory builds both the plain if and the
   // if-else forms.
   return CreateIfElse (@if, expr, colon, block, e3);
   l3:;
   return null;
  }

  /// <summary>
  /// Requires the current indentation before delegating to ElifStatElifOrElse, and rewinds on
  /// failure so that IfElifOrElseRemaning can try its else alternative.
  /// </summary>
  Snowflake.SnowConvert.Python.AST.PyElifStat ElifStat (in Fragment <Token> s)
  {
   CursorForFragment <Token> c = default;
   int l0 = 0;
   Snowflake.SnowConvert.Python.AST.PyElifStat e;
   Snowflake.SnowConvert.Python.AST.PyElifStat e0 = null;
   if (s . MλAlloc (ref c))
   {
    l0 = c . c . RootIndex;
    // A mismatched indentation skips the inner match entirely and goes straight to the
    // reset-and-null exit.
    if (!NullableFailOps . MλIsFail <bool> (MatchIndentation (ref c . c, GetCurrentIndentation ())))
    {
     c . c . Save ();
     var l1 = c . c . CreateFragment ();
     e = ElifStatElifOrElse (l1);
     if (AnyTypeFailOps . MλIsFail (e))
     {
      c . c . Rollback ();
     }
     else
     {
      c . c . Sync ();
      c . c . Commit ();
      e0 = e;
      goto l0;
     }
    }
   }
   c . c . Reset (l0);
   goto l1;
   l0:
   c . c . SyncParent ();
   return e0;
   l1:;
   return null;
  }
 }
}
