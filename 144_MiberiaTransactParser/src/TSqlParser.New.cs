/*
 * Recognizes T-SQL table options for stretch settings, migration state and data deletion, and
 * wraps data compression, by walking a token cursor allocated from the incoming fragment. Each
 * method records its start index and marks positions with Save before each tentative step. On
 * failure it undoes those marks and resets to the start before returning null. Successful
 * sub-parses are committed and synced to the parent cursor, and the matched tokens then go to a
 * Create method that builds the node. OnTableStretchOrOffMigration chooses between
 * OffMigrationState and OnTableStretchOptions; the latter runs Seq over TableStretchOptions, and
 * all three build on KeywordEqualsExpr.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Transact.Parser
{
 public partial class TSqlParser : SqlParser
 {
  /// <summary>
  /// Tries the OFF migration form before the ON stretch form, and the first one that parses is
  /// wrapped in the Choice. When both fail, the result is the default Choice, which callers treat
  /// as no match.
  /// </summary>
  private Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> OnTableStretchOrOffMigration(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   int start = 0;
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    c.c.Save();
    Fragment<Token> fragment = c.c.CreateFragment();
    TSqlOffMigrationState offMigration = OffMigrationState(in fragment);
    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlOffMigrationState>(offMigration))
    {
     c.c.Rollback();
    }
    else
    {
     c.c.Sync();
     c.c.Commit();
     c.c.SyncParent();
     return (Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>)offMigration;
    }
   }
   // Returns the cursor to where the first attempt began, so the second alternative starts at the
   // same token.
   c.c.Reset(start);
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    c.c.Save();
    Fragment<Token> fragment = c.c.CreateFragment();
    TSqlOnTableStretchOptions stretchOptions = OnTableStretchOptions(in fragment);
    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlOnTableStretchOptions>(stretchOptions))
    {
     c.c.Rollback();
    }
    else
    {
     c.c.Sync();
     c.c.Commit();
     c.c.SyncParent();
     return (Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>)stretchOptions;
    }
   }
   c.c.Reset(start);
   return default(Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>);
  }

  /// <summary>
  /// Parses an optional ON, then an optional parenthesized, comma-separated list of one or more
  /// stretch options. It succeeds if ON or the opening parenthesis was kept. For example, ON alone
  /// yields on with null list fields. ON followed by an unclosed parenthesis also yields ON alone,
  /// because the incomplete group is dropped.
  /// </summary>
  protected virtual TSqlOnTableStretchOptions OnTableStretchOptions(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   Slice<Token> slice = default(Slice<Token>);
   Token on = null;
   Token lpar = null;
   IList<TSqlTableStretchOptions> options = null;
   IList<Token> commas = null;
   Token rpar = null;
   if (!s.MλAlloc(ref c))
   {
    return null;
   }
   int start = c.c.RootIndex;
   c.c.Save();
   // A missing ON is not an error: the cursor is restored and parsing goes on with the
   // parenthesized group.
   if (c.c.MoveNext())
   {
    bool isOn = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
    if (isOn)
    {
     this.MλMatched(c.c.Value);
     on = c.c.Value;
    }
    else
    {
     this.MλFailed(c.c.Value);
     c.c.Restore();
    }
   }
   int sliceStart = c.c.RootIndex + 1;
   c.c.Save();
   if (c.c.MoveNext())
   {
    bool parenthesized = false;
    bool isLpar = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
    if (!isLpar)
    {
     this.MλFailed(c.c.Value);
    }
    else
    {
     this.MλMatched(c.c.Value);
     lpar = c.c.Value;
     c.c.Save();
     Fragment<Token> fragment = c.c.CreateFragment();
     // Seq collects elements into options and separators into commas. The bounds 1 and
     // int.MaxValue demand at least one option, and a null result marks failure.
     bool? sequence = base.Seq<TSqlTableStretchOptions, TSqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<TSqlTableStretchOptions, TSqlParser>((TSqlParser parser, Fragment<Token> elementFragment) => parser.TableStretchOptions(in elementFragment)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue);
     if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequence))
     {
      c.c.Rollback();
     }
     else
     {
      c.c.Sync();
      c.c.Commit();
      if (c.c.MoveNext())
      {
       bool isRpar = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
       if (!isRpar)
       {
        this.MλFailed(c.c.Value);
       }
       else
       {
        this.MλMatched(c.c.Value);
        rpar = c.c.Value;
        parenthesized = true;
       }
      }
     }
    }
    // Any failed step of the group drops the whole group: no opening parenthesis, no options, or
    // no closing parenthesis. A partial list is therefore never passed to the factory.
    if (!parenthesized)
    {
     c.c.Restore();
     lpar = null;
     options = null;
     commas = null;
     rpar = null;
    }
   }
   c.c.CreateSlice(sliceStart, ref slice);
   // Succeeds when the keyword or the complete group survived; an input with neither falls through
   // to failure.
   if (on != null || lpar != null)
   {
    c.c.SyncParent();
    return CreateOnTableStretchOptions(on, lpar, options, commas, rpar);
   }
   // Undoes both marks, the one taken before ON and the one taken before the group, then resets to
   // the start.
   c.c.Rollback();
   c.c.Rollback();
   c.c.Reset(start);
   return null;
  }

  /// <summary>
  /// Matches either two keyword-equals pairs joined by a comma, or a single pair, trying the
  /// two-pair form first. For A = 1, B = 2 the result has first, comma and last set. For A = 1
  /// alone, the missing comma sends control to the retry, which reparses the same pair as last with
  /// first and comma null.
  /// </summary>
  protected virtual TSqlTableStretchOptions TableStretchOptions(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   TSqlKeywordEqualsExpr first = null;
   Token comma = null;
   if (!s.MλAlloc(ref c))
   {
    return null;
   }
   int start = c.c.RootIndex;
   c.c.Save();
   bool readyForLast = false;
   c.c.Save();
   Fragment<Token> fragment = c.c.CreateFragment();
   TSqlKeywordEqualsExpr leading = KeywordEqualsExpr(in fragment);
   if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlKeywordEqualsExpr>(leading))
   {
    c.c.Rollback();
   }
   else
   {
    c.c.Sync();
    c.c.Commit();
    first = leading;
    if (c.c.MoveNext())
    {
     bool isComma = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));
     if (!isComma)
     {
      this.MλFailed(c.c.Value);
     }
     else
     {
      this.MλMatched(c.c.Value);
      comma = c.c.Value;
      readyForLast = true;
     }
    }
   }
   // The loop runs at most twice: once for the tail of the two-pair form, and once for the
   // single-pair form after restoring the mark. A failed second pair after a comma also falls back
   // to the single-pair form.
   bool retried = false;
   while (true)
   {
    if (readyForLast)
    {
     c.c.Save();
     fragment = c.c.CreateFragment();
     TSqlKeywordEqualsExpr last = KeywordEqualsExpr(in fragment);
     if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlKeywordEqualsExpr>(last))
     {
      c.c.Rollback();
     }
     else
     {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return CreateTableStretchOptions(first, comma, last);
     }
    }
    if (retried)
    {
     break;
    }
    retried = true;
    // Returns to the mark taken before the leading pair, so the retry reads the same tokens.
    c.c.Restore();
    first = null;
    comma = null;
    readyForLast = true;
   }
   c.c.Rollback();
   c.c.Reset(start);
   return null;
  }

  /// <summary>
  /// Parses OFF or OFF_WITHOUT_DATA_RECOVERY, followed by a keyword-equals expression in
  /// parentheses. Both keywords are tested against the same token.
  /// </summary>
  protected virtual TSqlOffMigrationState OffMigrationState(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   Token off = null;
   Token lpar = null;
   TSqlKeywordEqualsExpr condition = null;
   Token rpar = null;
   if (!s.MλAlloc(ref c))
   {
    return null;
   }
   int start = c.c.RootIndex;
   // An empty fragment fails at once, before any mark is saved.
   if (!c.c.MoveNext())
   {
    c.c.Reset(start);
    return null;
   }
   // The mark is taken after the keyword token is read, so a restore returns to that token. This
   // lets the second keyword be tested on it.
   c.c.Save();
   bool keywordMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType));
   if (keywordMatched)
   {
    this.MλMatched(c.c.Value);
   }
   else
   {
    this.MλFailed(c.c.Value);
   }
   bool alternativeTried = false;
   // Makes at most two passes, the first with the OFF test result and the second with
   // OFF_WITHOUT_DATA_RECOVERY. A pass that matched its keyword but not the full parenthesized
   // form restores to the keyword token.
   while (true)
   {
    if (keywordMatched)
    {
     off = c.c.Value;
     if (c.c.MoveNext())
     {
      bool isLpar = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
      if (!isLpar)
      {
       this.MλFailed(c.c.Value);
      }
      else
      {
       this.MλMatched(c.c.Value);
       lpar = c.c.Value;
       c.c.Save();
       Fragment<Token> fragment = c.c.CreateFragment();
       TSqlKeywordEqualsExpr expression = KeywordEqualsExpr(in fragment);
       if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlKeywordEqualsExpr>(expression))
       {
        c.c.Rollback();
       }
       else
       {
        c.c.Sync();
        c.c.Commit();
        condition = expression;
        if (c.c.MoveNext())
        {
         bool isRpar = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
         if (!isRpar)
         {
          this.MλFailed(c.c.Value);
         }
         else
         {
          this.MλMatched(c.c.Value);
          rpar = c.c.Value;
          c.c.SyncParent();
          return CreateOffMigrationState(off, lpar, condition, rpar);
         }
        }
       }
      }
     }
     c.c.Restore();
    }
    if (alternativeTried)
    {
     break;
    }
    alternativeTried = true;
    keywordMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._OFF_WITHOUT_DATA_RECOVERY, this, default(RObjectType));
    if (keywordMatched)
    {
     this.MλMatched(c.c.Value);
    }
    else
    {
     this.MλFailed(c.c.Value);
    }
   }
   // Neither keyword form completed, so the keyword mark is rolled back and the cursor reset.
   c.c.Rollback();
   c.c.Reset(start);
   return null;
  }

  /// <summary>
  /// Wraps a successful DataCompression parse in a table option node; on failure it resets and
  /// returns null.
  /// </summary>
  protected virtual TSqlTableOptionDataCompression TableOptionDataCompression(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   int start = 0;
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    c.c.Save();
    Fragment<Token> fragment = c.c.CreateFragment();
    TSqlDataCompression compression = DataCompression(in fragment);
    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlDataCompression>(compression))
    {
     c.c.Rollback();
    }
    else
    {
     c.c.Sync();
     c.c.Commit();
     c.c.SyncParent();
     return CreateTableOptionDataCompression(compression);
    }
   }
   c.c.Reset(start);
   return null;
  }

  /// <summary>
  /// Matches DATA_DELETION and an equals sign, then hands both tokens to the overload that parses
  /// the ON or OFF value. All three parts must match or the whole option fails.
  /// </summary>
  protected virtual TSqlTableOptionDataDeletion TableOptionDataDeletion(in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   int start = 0;
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    if (c.c.MoveNext())
    {
     bool isDataDeletion = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DATA_DELETION, this, default(RObjectType));
     if (!isDataDeletion)
     {
      this.MλFailed(c.c.Value);
     }
     else
     {
      this.MλMatched(c.c.Value);
      Token dataDeletion = c.c.Value;
      if (c.c.MoveNext())
      {
       bool isEquals = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));
       if (!isEquals)
       {
        this.MλFailed(c.c.Value);
       }
       else
       {
        this.MλMatched(c.c.Value);
        Token equals = c.c.Value;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        TSqlTableOptionDataDeletion option = TableOptionDataDeletion(dataDeletion, equals, in fragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlTableOptionDataDeletion>(option))
        {
         c.c.Rollback();
        }
        else
        {
         c.c.Sync();
         c.c.Commit();
         c.c.SyncParent();
         return option;
        }
       }
      }
     }
    }
   }
   c.c.Reset(start);
   return null;
  }

  /// <summary>
  /// Parses the value of DATA_DELETION: either ON with an optional body, or OFF with no body. In
  /// both cases the keyword token fills the same argument of CreateTableOptionDataDeletion. The
  /// body is null for OFF, or when no body follows ON.
  /// </summary>
  protected virtual TSqlTableOptionDataDeletion TableOptionDataDeletion(Token dt, Token eq, in Fragment<Token> s)
  {
   CursorForFragment<Token> c = default(CursorForFragment<Token>);
   int start = 0;
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    if (c.c.MoveNext())
    {
     bool isOn = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
     if (!isOn)
     {
      this.MλFailed(c.c.Value);
     }
     else
     {
      this.MλMatched(c.c.Value);
      Token on = c.c.Value;
      // Takes two marks. On a failed body, one is rolled back and the other restored, so the
      // cursor returns to just after ON and the option still succeeds.
      c.c.Save();
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      TSqlDataDeletionBody body = DataDeletionBody(in fragment);
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlDataDeletionBody>(body))
      {
       c.c.Rollback();
       c.c.Restore();
       body = null;
      }
      else
      {
       c.c.Sync();
       c.c.Commit();
      }
      c.c.SyncParent();
      return CreateTableOptionDataDeletion(dt, eq, on, body);
     }
    }
   }
   // The ON branch failed, so the cursor is reset and allocated again to try OFF from the same
   // start.
   c.c.Reset(start);
   if (s.MλAlloc(ref c))
   {
    start = c.c.RootIndex;
    if (c.c.MoveNext())
    {
     bool isOff = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType));
     if (!isOff)
     {
      this.MλFailed(c.c.Value);
     }
     else
     {
      this.MλMatched(c.c.Value);
      Token off = c.c.Value;
      c.c.SyncParent();
      return CreateTableOptionDataDeletion(dt, eq, off, null);
     }
    }
   }
   c.c.Reset(start);
   return null;
  }
 }
}
