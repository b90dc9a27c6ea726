/*
 * Parses language statements, IF, WHILE and LOOP statements, routine parameter declarations and
 * routine bodies, overriding rules of the base SqlParser. Every rule follows the same pattern. It
 * allocates a cursor over the input fragment and tries its alternatives in order. For each
 * sub-rule it calls Save, runs the sub-rule on a fresh fragment, then calls Rollback on failure or
 * Sync and Commit on success. A failed alternative is undone with Reset to the remembered root
 * index before the next one starts, and each successful result is returned after SyncParent.
 * LanguageStatement is also used by IfStat for every body statement, and the IF, WHILE and LOOP
 * rules fall back to TryRecover when their strict form fails.
 */
namespace Miberia.Ora.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class OraParser : SqlParser
{
  #region Language Statement
  /// <summary>
  /// Tries four alternatives in this order and returns the first that succeeds: a lone semicolon, a
  /// statement not followed by a semicolon, a labeled statement, and finally any statement with an
  /// optional trailing semicolon. Returns null when that last Statement call fails. Order matters
  /// because the semicolon-less form is tried before the general one, so it wins only when its
  /// lookahead finds no semicolon.
  /// </summary>
  protected override ISqlStatement
    LanguageStatement(in Fragment<Token> s, FollowSet follow)
  {
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;

    // An empty statement: a lone semicolon
    if (s.MλAlloc(ref c))
    {
      // The root index is kept so that Reset can bring the cursor back to this start if the
      // alternative fails.
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        // Only a semicolon as the very first token makes an empty statement; any other token is
        // reported as failed and the next alternative is tried.
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SCOLON, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token emptySemicolon = c.c.Value;
          c.c.SyncParent();
          return CreateEmptyStatement(emptySemicolon);
        }
        this.MλFailed(c.c.Value);
      }
    }
    c.c.Reset(rootIndex);

    // A statement that is not followed by a semicolon
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      SqlStat withoutSemicolon = this.StatementWithoutSemicolon(in fragment, follow);
      // A failed parse rolls back to the Save just above, leaving the cursor where this
      // alternative began.
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(withoutSemicolon))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        // Looks one item ahead of the cursor to decide whether a semicolon follows the parsed
        // statement.
        Token next = null;
        if (MatcherOps.GetRelativeItem(ref c.c, 1, ref next))
        {
          // When a semicolon does follow, this alternative is dropped even though the statement
          // parsed. The cursor is reset, and the last alternative, through Semicolon, takes the
          // statement together with its terminator. The same fall-through happens when the
          // lookahead returns no item.
          if (next is not null && next.MλMatch(Tokens._SCOLON, this, default(RObjectType)))
          {
            this.MλMatched(next);
          }
          else
          {
            // No semicolon follows, so the statement is wrapped with a null terminator and
            // returned at once.
            this.MλFailed(next);
            c.c.SyncParent();
            return CreateLanguageStatement(withoutSemicolon, null);
          }
        }
      }
    }
    c.c.Reset(rootIndex);

    // A labeled statement
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      // The labeled statement is returned as LabeledStat built it, not wrapped by
      // CreateLanguageStatement.
      SqlBaseLabeledStat labeled = this.LabeledStat(ref fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(labeled))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        c.c.SyncParent();
        return labeled;
      }
    }
    c.c.Reset(rootIndex);

    // A statement with an optional semicolon
    ISqlStatement statement = null;
    // savedStatement is the value to fall back to if the optional semicolon part fails, paired
    // with the Restore further down.
    ISqlStatement savedStatement = statement;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      ISqlStatement parsed = this.Statement(in fragment, follow);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
      {
        c.c.Rollback();
        c.c.Reset(rootIndex);
        // A failing Statement ends the whole rule with null, after the cursor is reset to its
        // start.
        return null;
      }
      c.c.Sync();
      c.c.Commit();
      statement = parsed;
      // The first Save marks the point Restore returns to when the optional part fails; the second
      // pairs with the Commit or Rollback after Semicolon.
      c.c.Save();
      savedStatement = statement;
      c.c.Save();
      fragment = c.c.CreateFragment();
      // Semicolon wraps the statement whether or not a terminator is present, so this branch
      // normally returns. The code below returns the bare statement only when Semicolon's result
      // counts as a failure.
      OraStat terminated = Semicolon(in fragment, statement);
      if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(terminated))
      {
        c.c.Sync();
        c.c.Commit();
        c.c.SyncParent();
        return terminated;
      }
      c.c.Rollback();
    }
    // Rewinds to the first Save above, dropping whatever the optional part consumed, and returns
    // the statement unwrapped.
    c.c.Restore();
    statement = savedStatement;
    c.c.SyncParent();
    return statement;
  }

  // Rule Semicolon
  private Ora.Sql.Ast.OraStat
    Semicolon(in Fragment<Token> s, ISqlStatement stat)
  {
    // Matches an optional semicolon after an already parsed statement and wraps that statement
    // with CreateLanguageStatement. If the fragment starts with a semicolon, that token is passed
    // in. Otherwise the cursor is reset so nothing is consumed, and null is passed.
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SCOLON, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token semicolon = c.c.Value;
          c.c.SyncParent();
          return CreateLanguageStatement(stat, semicolon);
        }
        this.MλFailed(c.c.Value);
      }
    }
    c.c.Reset(rootIndex);
    // A missing semicolon is not a failure here; the rule still returns a wrapped statement.
    return CreateLanguageStatement(stat, null);
  }
  #endregion
  #region Other rules
  #region IfStat
  // Method overridden
  protected override SqlBaseIf
    IfStat(in Fragment<Token> s)
  {
    // Parses IF condition THEN, zero or more body statements, zero or more parts via ElseIf, an
    // optional Else part and END IF, then builds the node with CreateIfStatement. If that strict
    // form fails, a second alternative passes the input after the IF keyword to TryRecover.
    // Returns default when recovery fails too.
    var c = default(CursorForFragment<Token>);
    // _ok is a one-bit flag in _mask recording that the retry without the Else part has been made,
    // which limits the END IF loop below to two passes.
    const uint _ok = 1U << 0;
    uint _mask = 0U;
    int rootIndex = 0;
    Fragment<Token> fragment;
    Token ifToken = null;
    SqlExpr condition = null;
    Token thenToken = null;
    IList<ISqlStatement> body = null;
    IList<SqlElseIf> elseIfs = null;
    SqlElse elseClause = null;
    Token endToken = null;
    Token endIfToken = null;
    SqlElse savedElse = elseClause;
    // headerFailed is set true once a cursor is allocated; only a complete IF, expression, THEN
    // sequence clears it again.
    bool headerFailed = false;
    bool tryEnd = false;
    if (s.MλAlloc(ref c))
    {
      headerFailed = true;
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._IF_, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          ifToken = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          SqlExpr expression = this.Expression(ref fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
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
              if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._THEN, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                thenToken = c.c.Value;
                headerFailed = false;
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
      if (!headerFailed)
      {
        // Body statements are parsed with IfBodyFollow as the follow set until LanguageStatement
        // fails. Each success is appended through AddBinding, which takes the list by ref because
        // it starts null. SetLength then sets the list to the counted length.
        int bodyCount = body is null ? 0 : body.Count;
        while (true)
        {
          c.c.Save();
          fragment = c.c.CreateFragment();
          ISqlStatement bodyStatement = this.LanguageStatement(in fragment, IfBodyFollow);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bodyStatement))
          {
            c.c.Rollback();
            break;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref body, bodyStatement);
          bodyCount = body is null ? 0 : body.Count;
        }
        MatcherOps.SetLength<ISqlStatement>(body, bodyCount);
        // The parts returned by ElseIf are collected with the same loop, which stops at the first
        // failure.
        int elseIfCount = elseIfs is null ? 0 : elseIfs.Count;
        while (true)
        {
          c.c.Save();
          fragment = c.c.CreateFragment();
          SqlElseIf elseIf = this.ElseIf(ref fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(elseIf))
          {
            c.c.Rollback();
            break;
          }
          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding<SqlElseIf, SqlElseIf>(ref elseIfs, elseIf);
          elseIfCount = elseIfs is null ? 0 : elseIfs.Count;
        }
        MatcherOps.SetLength<SqlElseIf>(elseIfs, elseIfCount);
        // Marks the point to come back to if END IF cannot follow the Else part, clears the _ok
        // bit and keeps the earlier elseClause for that retry.
        c.c.Save();
        _mask &= ~_ok;
        savedElse = elseClause;
        c.c.Save();
        fragment = c.c.CreateFragment();
        SqlElse elsePart = this.Else(ref fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(elsePart))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          elseClause = elsePart;
          // tryEnd is set only when Else succeeded. Otherwise the first pass of the loop below
          // skips straight to the retry without Else.
          tryEnd = true;
        }
      }
    }
    if (!headerFailed)
    {
      // Tries END IF at most twice. For "IF a THEN x; ELSE y; END IF" the first pass matches END
      // IF after the Else part. For "IF a THEN x; END IF" Else fails and tryEnd stays false, so
      // the first pass goes to the retry, which restores the saved point and matches END IF
      // directly. If Else parsed but END IF does not follow it, the retry drops the Else part and
      // looks for END IF from before it.
      while (true)
      {
        if (tryEnd && c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            endToken = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._IF_, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                endIfToken = c.c.Value;
                c.c.SyncParent();
                return CreateIfStatement(ifToken, condition, thenToken, body, elseIfs, elseClause, endToken, endIfToken);
              }
              this.MλFailed(c.c.Value);
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
        if (0U == (_mask & _ok))
        {
          _mask |= _ok;
          c.c.Restore();
          elseClause = savedElse;
          tryEnd = true;
          continue;
        }
        // Both passes failed, so the strict alternative is abandoned and the cursor is rewound for
        // recovery.
        c.c.Rollback();
        break;
      }
    }
    c.c.Reset(rootIndex);

    // Recovery for a malformed IF statement
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._IF_, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token recoveryToken = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          // Recovery runs only after a literal IF token. TryRecover gets that token, the remaining
          // fragment, IfStatRecovery and SqlIfStatement.Factory to build the result.
          SqlIfStatement recovered = base.TryRecover<SqlIfStatement>(recoveryToken, ref fragment, IfStatRecovery, SqlIfStatement.Factory);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return recovered;
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
    }
    c.c.Reset(rootIndex);
    return default;
  }
  #endregion
  #region While
  // Method overridden
  protected override SqlWhile
    While(in Fragment<Token> s)
  {
    // Parses WHILE, a condition via Expression and a body via WhileBody, then builds the node with
    // CreateWhile. Every step must succeed; otherwise the cursor is reset and, if the input starts
    // with WHILE, TryRecover with WhileStatRecovery is tried instead. Returns default when both
    // fail.
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._WHILE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token whileToken = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          SqlExpr condition = this.Expression(ref fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(condition))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlBaseLoopBody body = this.WhileBody(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(body))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return CreateWhile(whileToken, condition, body);
            }
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
    }
    c.c.Reset(rootIndex);

    // Recovery for a malformed WHILE statement
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._WHILE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token recoveryToken = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          SqlWhile recovered = base.TryRecover<SqlWhile>(recoveryToken, ref fragment, WhileStatRecovery, SqlWhile.Factory);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return recovered;
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
    }
    c.c.Reset(rootIndex);
    return default;
  }
  #endregion
  #region Loop
  // Method overridden
  protected override SqlLoop
    Loop(in Fragment<Token> s)
  {
    // The strict form passes the whole input to LoopBody and wraps the result with CreateLoop; no
    // LOOP token is matched here. The recovery alternative, by contrast, starts only at a LOOP
    // token and passes the rest to TryRecover with LoopStatRecovery.
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      SqlLoopBody body = this.LoopBody(ref fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(body))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        c.c.SyncParent();
        return CreateLoop(body);
      }
    }
    c.c.Reset(rootIndex);

    // Recovery for a malformed LOOP statement
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LOOP, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          Token recoveryToken = c.c.Value;
          c.c.Save();
          fragment = c.c.CreateFragment();
          SqlLoop recovered = base.TryRecover<SqlLoop>(recoveryToken, ref fragment, LoopStatRecovery, SqlLoop.Factory);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return recovered;
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
    }
    c.c.Reset(rootIndex);
    return default;
  }
  #endregion
  #region ParameterDeclaration
  // Method overridden
  protected override SqlParameterDeclaration
    ParameterDeclaration(in Fragment<Token> s)
  {
    // Parses a name via PlParameterName, then an optional PlParameterDescription. A missing name
    // makes the rule fail with default. A failed description is dropped by restoring the cursor,
    // and the declaration is built with a null description. For example, a name followed by tokens
    // no description accepts yields CreatePlParameterDeclaration(name, null), with only the name
    // consumed.
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    SqlName name = null;
    OraPlParameterDescription description = null;
    OraPlParameterDescription savedDescription = description;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      SqlName parsedName = this.PlParameterName(in fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
      {
        c.c.Rollback();
        c.c.Reset(rootIndex);
        return default;
      }
      c.c.Sync();
      c.c.Commit();
      name = parsedName;
      // The first Save is the point Restore returns to; the second pairs with the Commit or
      // Rollback after PlParameterDescription.
      c.c.Save();
      savedDescription = description;
      c.c.Save();
      fragment = c.c.CreateFragment();
      OraPlParameterDescription parsedDescription = this.PlParameterDescription(in fragment);
      if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedDescription))
      {
        c.c.Sync();
        c.c.Commit();
        description = parsedDescription;
        c.c.SyncParent();
        return CreatePlParameterDeclaration(name, description);
      }
      c.c.Rollback();
    }
    c.c.Restore();
    description = savedDescription;
    c.c.SyncParent();
    return CreatePlParameterDeclaration(name, description);
  }
  #endregion
  #region RoutineBody
  // Method overridden
  protected override SqlRoutineBody
    RoutineBody(in Fragment<Token> s)
  {
    // Tries PlRoutineBody first and PlFunctionAggregateSource second, returning the first that
    // succeeds, so input both accept is parsed as a PlRoutineBody. When neither matches, the
    // cursor is reset and default is returned.
    var c = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      OraPlRoutineBody plBody = this.PlRoutineBody(in fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(plBody))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        c.c.SyncParent();
        return plBody;
      }
    }
    c.c.Reset(rootIndex);

    if (s.MλAlloc(ref c))
    {
      rootIndex = c.c.RootIndex;
      c.c.Save();
      fragment = c.c.CreateFragment();
      SqlRoutineBody aggregateSource = this.PlFunctionAggregateSource(in fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(aggregateSource))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        c.c.SyncParent();
        return aggregateSource;
      }
    }
    c.c.Reset(rootIndex);
    return default;
  }
  #endregion
  #endregion
}
