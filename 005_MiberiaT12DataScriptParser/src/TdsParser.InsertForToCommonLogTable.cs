/*
 * Recognizes several script clauses from a token fragment: insert-for, use-column-names,
 * array-support, serialize-on, filler, start position, string concatenation and log-table. Each
 * method either builds an AST node through a Create factory or returns null, or a default Choice,
 * when the tokens do not fit. Every rule follows the same cursor protocol. It allocates a cursor
 * over the fragment and keeps its root index, then consumes keywords with MoveNext and MλMatch,
 * reporting each outcome through MλMatched or MλFailed. Each sub-rule call is wrapped in Save and
 * CreateFragment, followed by Sync and Commit on success or Rollback on failure. A rule that
 * succeeds calls SyncParent before returning, and one that fails calls Reset with the saved root
 * index.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers;
using FailTest = Zenletia.Matchine.Runtime.FailTest;

namespace Miberia.T12Data.Script.Parser
{
  public partial class TdsParser
  {
    /// <summary>
    /// Matches INSERT FOR with an optional MISSING UPDATE tail. When the tail is absent, both tail
    /// tokens reach CreateTptInsertFor as null.
    /// </summary>
    protected TdsTptInsertFor InsertFor(in Fragment<Token> s)
    {
      // c.c is the working cursor; index1 keeps its root index so any failed step can Reset to
      // where this rule started.
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      Token tk1 = null;
      Token tk2 = null;
      Token tk3 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          // Each keyword test treats a null token as a mismatch and reports it through MλFailed,
          // after which control falls through to the Reset at the end.
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._INSERT, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType))) this.MλFailed(c.c.Value);
              else
              {
                this.MλMatched(c.c.Value);
                tk1 = c.c.Value;
                // Marks the position just after FOR so that a partly matched optional tail can be
                // undone with Restore.
                c.c.Save();
                if (c.c.MoveNext())
                {
                  // Snapshot of the tail tokens before the attempt, both still null here. It lets
                  // tk2 be cleared again when MISSING matched but UPDATE did not.
                  var q5 = new { tkud = tk3, tkm = tk2 };
                  bool optionalMatched = false;
                  if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._MISSING, this, default(RObjectType))) this.MλFailed(c.c.Value);
                  else
                  {
                    this.MλMatched(c.c.Value);
                    tk2 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                      if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))) this.MλFailed(c.c.Value);
                      else
                      {
                        this.MλMatched(c.c.Value);
                        tk3 = c.c.Value;
                        optionalMatched = true;
                      }
                    }
                  }
                  // Example: for INSERT FOR MISSING followed by any other token, MISSING matches
                  // and UPDATE fails. The cursor then goes back to just after FOR and tk2 returns
                  // to null, so the clause still succeeds as plain INSERT FOR.
                  if (!optionalMatched)
                  {
                    c.c.Restore();
                    tk3 = q5.tkud;
                    tk2 = q5.tkm;
                  }
                }
                // Reached whether or not the optional tail matched; only a failed INSERT or FOR
                // leads to the Reset below.
                c.c.SyncParent();
                return CreateTptInsertFor(tk, tk1, tk2, tk3);
              }
            }
          }
        }
      }
      // Any failed keyword lands here; the cursor returns to the rule's start and null tells the
      // caller the clause is absent.
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Matches USE followed by a column-name list, which is either a single access or a
    /// parenthesized name sequence.
    /// </summary>
    protected TdsTptUseColumnNames UseColumnNames(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      Choice<TdsSingleAccess, TdsParenthesizedNameSequence> v5 = default(Choice<TdsSingleAccess, TdsParenthesizedNameSequence>);
      Choice<TdsSingleAccess, TdsParenthesizedNameSequence> v6 = default(Choice<TdsSingleAccess, TdsParenthesizedNameSequence>);
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._USE, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.Save();
            {
              var v2 = c.c.CreateFragment();
              v5 = ColumnNames(v2);
            }
            // ColumnNames reports failure as a default Choice, so this test and the null check on
            // both sides below together decide whether a list was found.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v5)) c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              v6 = v5;
              // At most one side is set by ColumnNames. If neither is set, the method falls
              // through to Reset and returns null.
              if (v6.Value1 is not null || v6.Value2 is not null)
              {
                c.c.SyncParent();
                return CreateTptUseColumnNames(tk, v6);
              }
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Matches ARRAY SUPPORT followed by ON or OFF, and passes the three tokens, including the
    /// chosen switch token, to CreateTptArraySupport.
    /// </summary>
    protected TdsTptArraySupport ArraySupport(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      Token tk1 = null;
      Token tk2 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ARRAY, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SUPPORT, this, default(RObjectType))) this.MλFailed(c.c.Value);
              else
              {
                this.MλMatched(c.c.Value);
                tk1 = c.c.Value;
                if (c.c.MoveNext())
                {
                  c.c.Save();
                  // ON is tried first, and its failure is reported through MλFailed before OFF is
                  // tested on the same token. An input ending in OFF therefore still records one
                  // failed match.
                  bool switchMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
                  if (!switchMatched)
                  {
                    this.MλFailed(c.c.Value);
                    switchMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType));
                    if (!switchMatched) this.MλFailed(c.c.Value);
                  }
                  if (switchMatched)
                  {
                    this.MλMatched(c.c.Value);
                    tk2 = c.c.Value;
                    c.c.SyncParent();
                    return CreateTptArraySupport(tk, tk1, tk2);
                  }
                  // Neither ON nor OFF matched: the Save is undone and control falls through to
                  // Reset, so the method returns null.
                  c.c.Rollback();
                }
              }
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Same shape as UseColumnNames, but it requires the two keywords SERIALIZE and ON before the
    /// column-name list.
    /// </summary>
    protected TdsTptSerializeOn SerializeOn(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      Token tk1 = null;
      Choice<TdsSingleAccess, TdsParenthesizedNameSequence> v6 = default(Choice<TdsSingleAccess, TdsParenthesizedNameSequence>);
      Choice<TdsSingleAccess, TdsParenthesizedNameSequence> v7 = default(Choice<TdsSingleAccess, TdsParenthesizedNameSequence>);
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SERIALIZE, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))) this.MλFailed(c.c.Value);
              else
              {
                this.MλMatched(c.c.Value);
                tk1 = c.c.Value;
                c.c.Save();
                {
                  var v2 = c.c.CreateFragment();
                  v6 = ColumnNames(v2);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v6)) c.c.Rollback();
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  v7 = v6;
                  // As in UseColumnNames, a Choice with neither side set counts as no list, and
                  // the rule resets.
                  if (v7.Value1 is not null || v7.Value2 is not null)
                  {
                    c.c.SyncParent();
                    return CreateTptArraySupport(tk, tk1, v7);
                  }
                }
              }
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Ordered choice: a single access is tried first and returned as the first side of the Choice.
    /// Only if it fails is the cursor reset and reallocated from s to try a parenthesized sequence,
    /// which becomes the second side.
    /// </summary>
    protected Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNames(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      TdsSingleAccess v1 = null;
      TdsSingleAccess v2 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        c.c.Save();
        {
          var v3 = c.c.CreateFragment();
          v1 = SingleAccess(v3);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v1)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          v2 = v1;
          c.c.SyncParent();
          return v2;
        }
      }
      // First alternative failed; the cursor is put back to the rule's start so the second
      // alternative reads the same tokens from the beginning.
      c.c.Reset(index1);
      TdsParenthesizedNameSequence v4 = null;
      TdsParenthesizedNameSequence v5 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        c.c.Save();
        {
          var v3 = c.c.CreateFragment();
          v4 = ParenthesizedNameSequence(v3);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v4)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          v5 = v4;
          c.c.SyncParent();
          return v5;
        }
      }
      // Neither form matched; the default Choice has both sides null, which callers check for.
      c.c.Reset(index1);
      return default(Choice<TdsSingleAccess, TdsParenthesizedNameSequence>);
    }

    /// <summary>
    /// Parses a primary expression followed by an optional concatenation. StringConcatenation
    /// parses another StringExpression, so a chain a, concat, b, concat, c nests to the right as
    /// Expr(a, Concat(Expr(b, Concat(Expr(c, null))))).
    /// </summary>
    TdsTptStringExpression StringExpression(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      TdsExpr v2 = null;
      TdsExpr v3 = null;
      TdsTptStringConcatenation v5 = null;
      TdsTptStringConcatenation v6 = null;
      TdsTptStringConcatenation v7 = v6;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        c.c.Save();
        {
          var v4 = c.c.CreateFragment();
          v2 = PrimaryExpr(v4);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          v3 = v2;
          // Outer save point for the optional part. It is restored if the concatenation fails, so
          // tokens consumed during that attempt are given back.
          c.c.Save();
          v7 = v6;
          c.c.Save();
          {
            var v4 = c.c.CreateFragment();
            v5 = StringConcatenation(v4);
          }
          // A missing concatenation is not a failure: the primary expression is kept and the node
          // is built with a null concatenation.
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v5))
          {
            c.c.Rollback();
            c.c.Restore();
            v6 = v7;
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            v6 = v5;
          }
          c.c.SyncParent();
          return CreateTptStringExpression(v3, v6);
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Requires the concatenation token followed by a complete StringExpression. Without a right
    /// operand the concatenation fails, and StringExpression keeps only its primary expression.
    /// </summary>
    protected TdsTptStringConcatenation StringConcatenation(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      TdsTptStringExpression v2 = null;
      TdsTptStringExpression v3 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._CONCAT, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.Save();
            {
              var v4 = c.c.CreateFragment();
              // Mutual recursion with StringExpression; each level consumes at least the
              // concatenation token, so the chain ends when the tokens run out of concatenation
              // tokens.
              v2 = StringExpression(v4);
            }
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2)) c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              v3 = v2;
              c.c.SyncParent();
              return CreateTptStringConcatenation(tk, v3);
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Matches FILLER, a string literal, a start position and a data type in that order; all four
    /// must be present. point is not read here and is handed to CreateCommonFiller unchanged.
    /// </summary>
    protected virtual TdsCommonFiller CommonFiller(in Fragment<Token> s, Token point)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      Token tk1 = null;
      Token tk2 = null;
      TdsStartPosition v3 = null;
      TdsStartPosition v4 = null;
      SqlDataType v5 = null;
      SqlDataType v6 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._FILLER, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.Save();
            {
              var v2 = c.c.CreateFragment();
              // StringLiteral returns the literal token itself, which becomes the filler's second
              // factory argument.
              tk1 = StringLiteral(v2);
            }
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tk1)) c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              tk2 = tk1;
              c.c.Save();
              {
                var v7 = c.c.CreateFragment();
                v3 = StartPosition(v7);
              }
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v3)) c.c.Rollback();
              else
              {
                c.c.Sync();
                c.c.Commit();
                v4 = v3;
                // DataType reads directly from this cursor by reference rather than from a child
                // fragment. Because of that, no Save and Commit pair surrounds it, and only its
                // fail value is tested.
                v5 = DataType(ref c.c);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v5))
                {
                  v6 = v5;
                  c.c.SyncParent();
                  return CreateCommonFiller(point, tk, tk2, v4, v6);
                }
              }
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Ordered choice among a STAR token, a string literal and a number literal, each wrapped by
    /// CreateStartPosition. The first alternative that matches wins, and each later one is
    /// reallocated from s after Reset.
    /// </summary>
    protected TdsStartPosition StartPosition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.SyncParent();
            return CreateStartPosition(tk);
          }
        }
      }
      c.c.Reset(index1);
      // STAR did not match; the second alternative tries a string literal at the same starting
      // point.
      Token tk1 = null;
      Token tk2 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        c.c.Save();
        {
          var v1 = c.c.CreateFragment();
          tk1 = StringLiteral(v1);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tk1)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          tk2 = tk1;
          c.c.SyncParent();
          return CreateStartPosition(tk2);
        }
      }
      c.c.Reset(index1);
      // Last alternative: a number literal. If it also fails, the cursor resets and null makes
      // CommonFiller fail as a whole.
      Token v2 = null;
      Token tk3 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        c.c.Save();
        {
          var v1 = c.c.CreateFragment();
          v2 = NumberLiteral(v1);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          tk3 = v2;
          c.c.SyncParent();
          return CreateStartPosition(tk3);
        }
      }
      c.c.Reset(index1);
      return null;
    }

    /// <summary>
    /// Matches LOGTABLE followed by a table name. Like CommonFiller it is virtual and passes point
    /// through to its factory untouched.
    /// </summary>
    protected virtual TdsCommonLogTable CommonLogTable(in Fragment<Token> s, Token point)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int index1 = 0;
      Token tk = null;
      TdsTableName v2 = null;
      TdsTableName v3 = null;
      if (s.MλAlloc(ref c))
      {
        index1 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._LOGTABLE, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.Save();
            {
              var v4 = c.c.CreateFragment();
              v2 = TableName(v4);
            }
            // A missing or malformed table name rolls back the sub-parse and makes the whole
            // clause fail, even though LOGTABLE itself matched.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2)) c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              v3 = v2;
              c.c.SyncParent();
              return CreateCommonLogTable(point, tk, v3);
            }
          }
        }
      }
      c.c.Reset(index1);
      return null;
    }
  }

}
