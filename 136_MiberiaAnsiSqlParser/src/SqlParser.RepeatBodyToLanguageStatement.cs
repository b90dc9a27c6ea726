/*
 * Recursive-descent rules for SQL procedural loop bodies: REPEAT … UNTIL, WHILE with a DO or LOOP
 * body, a bare LOOP, a statement list that may be wrapped in BEGIN … END, and a block label. Each
 * rule allocates a cursor over the token fragment it is given and records the root index, so that
 * any failure resets to that point and returns null. Sub-rules run on a fragment created at the
 * current position, between a Save and either Rollback on failure or Sync plus Commit on success.
 * A successful rule calls SyncParent before building its node through a Create… factory. Statement
 * lists are gathered by calling LanguageStatement until it fails, and three of the bodies accept a
 * trailing label only when the token after it exists and is not a colon.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.AnsiSql.Parser
{
  /// <summary>
  /// Parser
  /// </summary>
  public partial class SqlParser :
    Zenletia.Common.Tools.Parser.BaseParser<SqlSource>,
    ISqlParser
  {
    #region patterns

    /// <summary>
    /// Matches one or more statements, then UNTIL, a condition expression, END, REPEAT and an
    /// optional label name. For example, `s1; s2; UNTIL x &gt; 0 END REPEAT` yields two statements,
    /// the condition and a null label. If any required part is missing, the cursor resets to the
    /// rule's start and null is returned.
    /// </summary>
    protected virtual SqlRepeatBody RepeatBody(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      uint state = 0u;
      int start = 0;
      ISqlStatement statement;
      IList<ISqlStatement> statements = null;
      Token untilToken = null;
      SqlExpr expression;
      SqlExpr condition = null;
      Token endToken = null;
      Token repeatToken = null;
      SqlName name;
      SqlName label = null;
      Token next = null;
      SqlName savedLabel = label;
      int count;
      Fragment<Token> fragment;
      Token token;
      // Set only when a name after END REPEAT is followed by a token that is not a colon;
      // otherwise the label attempt is undone.
      bool keepLabel = false;

      if (s.MλAlloc(ref cursor))
      {
        // Root index where this rule began; every failure path resets here so the caller sees no
        // tokens consumed.
        start = cursor.c.RootIndex;
        // Bit 4 records whether at least one statement was parsed; bits 2 and 1 are used later
        // around the optional label.
        state &= ~4u;
        count = statements == null ? 0 : statements.Count;

        while (true)
        {
          // Each iteration takes a save point, so a failed statement attempt leaves the cursor
          // where the previous statement ended.
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          statement = LanguageStatement(in fragment, SemicolonFollow);

          // A failing statement ends the list rather than the rule; the at-least-one check comes
          // after the loop.
          if (FailTestOps.MλIsFail(statement))
          {
            cursor.c.Rollback();
            break;
          }

          // Sync pulls the position reached by the sub-rule back into this cursor, and Commit
          // drops the save point taken for it.
          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
          state |= 4u;
          count = statements == null ? 0 : statements.Count;
        }

        // The body needs at least one statement; with none, UNTIL is not looked for.
        if ((state & 4u) == 0u)
        {
          cursor.c.Reset(start);
          return null;
        }

        // Trims the bound list to the count recorded after the last successful add.
        MatcherOps.SetLength(statements, count);

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        // Every keyword check follows one pattern: advance one token, match it against the
        // expected kind, and on a mismatch report it through MλFailed and reset.
        if (token is null || !token.MλMatch<RObjectType>(Tokens._UNTIL, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        untilToken = token;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        expression = Expression(in fragment);

        if (FailTestOps.MλIsFail(expression))
        {
          cursor.c.Rollback();
          cursor.c.Reset(start);
          return null;
        }

        cursor.c.Sync();
        cursor.c.Commit();
        condition = expression;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        endToken = token;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._REPEAT, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        repeatToken = token;
        // Outer save point for the optional label; Restore returns to it when the label is not
        // kept, leaving the cursor just past REPEAT.
        cursor.c.Save();
        state &= ~2u;
        // label is still null here, so restoring savedLabel later clears any name taken during the
        // attempt.
        savedLabel = label;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        name = Name(in fragment);

        if (FailTestOps.MλIsFail(name))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          label = name;

          // Peeks one token past the name without consuming it. A colon there means the name opens
          // a labelled statement that follows, not a closing label of this loop.
          if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref next))
          {
            state &= ~1u;

            // For example, `END REPEAT lbl ;` keeps lbl, while `END REPEAT lbl :` drops it and
            // leaves `lbl :` for whatever rule comes next.
            if (next is null || !next.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
            {
              this.MλFailed(next);
              keepLabel = true;
            }
            else
              this.MλMatched(next);
          }
        }
      }

      // Reached when Name failed, when the name was followed by a colon, or when no token came
      // after it; the cursor returns to the outer save point and the label reverts to null.
      if (!keepLabel)
      {
        // Bit 2 guards the undo of the optional label so it happens at most once.
        if ((state & 2u) != 0u)
        {
          cursor.c.Rollback();
          cursor.c.Reset(start);
          return null;
        }

        state |= 2u;
        cursor.c.Restore();
        label = savedLabel;
      }

      // Propagates the consumed position to the caller's fragment before the node is built.
      cursor.c.SyncParent();
      return CreateRepeatBody(
        statements,
        untilToken,
        condition,
        endToken,
        repeatToken,
        label);
    }

    /// <summary>
    /// Matches WHILE, a condition expression and a body from WhileBody, all of them required. If
    /// any step fails, the cursor resets to the start and null is returned, so a caller can try
    /// another rule at the same position.
    /// </summary>
    protected virtual SqlWhile While(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      int start = 0;
      Token whileToken = null;
      SqlExpr expression;
      SqlExpr condition = null;
      SqlBaseLoopBody parsedBody;
      SqlBaseLoopBody body = null;
      Fragment<Token> fragment;
      Token token;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (cursor.c.MoveNext())
        {
          token = cursor.c.Value;

          // A token other than WHILE is reported through MλFailed and falls through to the shared
          // reset at the end.
          if (token is null || !token.MλMatch<RObjectType>(Tokens._WHILE, this, default(RObjectType)))
            this.MλFailed(token);
          else
          {
            this.MλMatched(token);
            whileToken = token;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            expression = Expression(in fragment);

            if (FailTestOps.MλIsFail(expression))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              condition = expression;
              // The body is parsed only after the condition is committed, so it starts at the
              // first token past the expression.
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              parsedBody = WhileBody(in fragment);

              if (FailTestOps.MλIsFail(parsedBody))
                cursor.c.Rollback();
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                body = parsedBody;
                cursor.c.SyncParent();
                return CreateWhile(
                  whileToken,
                  condition,
                  body);
              }
            }
          }
        }
      }

      // Common exit for every failed step.
      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Wraps LoopBody as a loop statement. It consumes exactly what LoopBody consumes and fails,
    /// with a reset to the start, whenever LoopBody fails.
    /// </summary>
    protected virtual SqlLoop Loop(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      int start = 0;
      SqlLoopBody parsedBody;
      SqlLoopBody body = null;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedBody = LoopBody(in fragment);

        if (FailTestOps.MλIsFail(parsedBody))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          body = parsedBody;
          cursor.c.SyncParent();
          return CreateLoop(body);
        }
      }

      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Ordered choice: a DO … END WHILE body is tried first, and a LOOP … END LOOP body only if
    /// that fails. If both fail, null is returned.
    /// </summary>
    protected virtual SqlBaseLoopBody WhileBody(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      int start = 0;
      SqlWhileDoBody parsedWhileDo;
      SqlWhileDoBody whileDo = null;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedWhileDo = WhileDoBody(in fragment);

        if (FailTestOps.MλIsFail(parsedWhileDo))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          whileDo = parsedWhileDo;
          cursor.c.SyncParent();
          return whileDo;
        }
      }

      // Undoes anything the first alternative consumed; the cursor is then allocated again from
      // the same fragment, so the second alternative starts at the same token.
      cursor.c.Reset(start);

      SqlLoopBody parsedLoop;
      SqlLoopBody loop = null;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedLoop = LoopBody(in fragment);

        if (FailTestOps.MλIsFail(parsedLoop))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          loop = parsedLoop;
          cursor.c.SyncParent();
          return loop;
        }
      }

      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Matches LOOP, zero or more statements, END, LOOP and an optional trailing label. For
    /// example, `LOOP END LOOP` gives an empty statement list. Unlike RepeatBody and WhileDoBody it
    /// has no at-least-one check, and it parses statements with EndBlockFollow rather than
    /// SemicolonFollow.
    /// </summary>
    protected virtual SqlLoopBody LoopBody(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      uint state = 0u;
      int start = 0;
      Token loopToken = null;
      ISqlStatement statement;
      IList<ISqlStatement> statements = null;
      Token endToken = null;
      Token endLoopToken = null;
      SqlName name;
      SqlName label = null;
      Token next = null;
      SqlName savedLabel = label;
      int count;
      Fragment<Token> fragment;
      Token token;
      bool keepLabel = false;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._LOOP, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        loopToken = token;
        count = statements == null ? 0 : statements.Count;

        while (true)
        {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          statement = LanguageStatement(in fragment, EndBlockFollow);

          if (FailTestOps.MλIsFail(statement))
          {
            cursor.c.Rollback();
            break;
          }

          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
          count = statements == null ? 0 : statements.Count;
        }

        // Runs even when no statement matched, since an empty body is allowed here.
        MatcherOps.SetLength(statements, count);

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        endToken = token;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        // The closing keyword repeats LOOP, so the pair END LOOP ends the body.
        if (token is null || !token.MλMatch<RObjectType>(Tokens._LOOP, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        endLoopToken = token;
        // The optional label follows the same rule as in RepeatBody: it is kept only if the token
        // after the name exists and is not a colon.
        cursor.c.Save();
        state &= ~2u;
        savedLabel = label;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        name = Name(in fragment);

        if (FailTestOps.MλIsFail(name))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          label = name;

          if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref next))
          {
            state &= ~1u;

            if (next is null || !next.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
            {
              this.MλFailed(next);
              keepLabel = true;
            }
            else
              this.MλMatched(next);
          }
        }
      }

      if (!keepLabel)
      {
        if ((state & 2u) != 0u)
        {
          cursor.c.Rollback();
          cursor.c.Reset(start);
          return null;
        }

        state |= 2u;
        cursor.c.Restore();
        label = savedLabel;
      }

      cursor.c.SyncParent();
      return CreateLoopBody(
        loopToken,
        statements,
        endToken,
        endLoopToken,
        label);
    }

    /// <summary>
    /// Matches DO, one or more statements parsed with SemicolonFollow, END, WHILE and an optional
    /// trailing label. For example, `DO s1; END WHILE` yields one statement and no label, while a
    /// DO with no statement after it fails the rule.
    /// </summary>
    protected virtual SqlWhileDoBody WhileDoBody(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      uint state = 0u;
      int start = 0;
      Token doToken = null;
      ISqlStatement statement;
      IList<ISqlStatement> statements = null;
      Token endToken = null;
      Token whileToken = null;
      SqlName name;
      SqlName label = null;
      Token next = null;
      SqlName savedLabel = label;
      int count;
      Fragment<Token> fragment;
      Token token;
      bool keepLabel = false;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._DO, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        doToken = token;
        state &= ~4u;
        count = statements == null ? 0 : statements.Count;

        while (true)
        {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          statement = LanguageStatement(in fragment, SemicolonFollow);

          if (FailTestOps.MλIsFail(statement))
          {
            cursor.c.Rollback();
            break;
          }

          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
          state |= 4u;
          count = statements == null ? 0 : statements.Count;
        }

        // Bit 4 is set by the first successful statement, so an empty DO block resets and returns
        // null.
        if ((state & 4u) == 0u)
        {
          cursor.c.Reset(start);
          return null;
        }

        MatcherOps.SetLength(statements, count);

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        endToken = token;

        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(start);
          return null;
        }

        token = cursor.c.Value;

        if (token is null || !token.MλMatch<RObjectType>(Tokens._WHILE, this, default(RObjectType)))
        {
          this.MλFailed(token);
          cursor.c.Reset(start);
          return null;
        }

        this.MλMatched(token);
        whileToken = token;
        cursor.c.Save();
        state &= ~2u;
        savedLabel = label;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        name = Name(in fragment);

        if (FailTestOps.MλIsFail(name))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          label = name;

          // Same colon lookahead as in the other bodies: a name followed by a colon is left for
          // the next rule.
          if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref next))
          {
            state &= ~1u;

            if (next is null || !next.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
            {
              this.MλFailed(next);
              keepLabel = true;
            }
            else
              this.MλMatched(next);
          }
        }
      }

      if (!keepLabel)
      {
        if ((state & 2u) != 0u)
        {
          cursor.c.Rollback();
          cursor.c.Reset(start);
          return null;
        }

        state |= 2u;
        cursor.c.Restore();
        label = savedLabel;
      }

      cursor.c.SyncParent();
      return CreateWhileDoBody(
        doToken,
        statements,
        endToken,
        whileToken,
        label);
    }

    /// <summary>
    /// Matches a statement list that is either wrapped in BEGIN … END or bare, backtracking through
    /// state bits instead of nested calls. Bit 4 means the no-BEGIN alternative is in effect, bit 2
    /// that a statement was parsed in the current attempt, and bit 1 that END has been treated as
    /// absent. A node is returned only when BEGIN and END are both present or both absent. Unlike
    /// the other rules here, this method is not virtual.
    /// </summary>
    protected SqlWhileBeginEndBody WhileBeginEndBody(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      uint state = 0u;
      int sliceStart = 0;
      int start = 0;
      Token beginToken = null;
      ISqlStatement statement;
      IList<ISqlStatement> statements = null;
      Slice<Token> slice = default;
      Token endToken = null;
      Token savedEnd = endToken;
      int count;
      Token savedBegin = beginToken;
      Fragment<Token> fragment;
      Token token;
      bool parseBody = false;
      bool checkSlice = false;
      bool retryEnd = false;

      if (!s.MλAlloc(ref cursor))
        retryEnd = true;
      else
      {
        start = cursor.c.RootIndex;
        // Save point before the optional BEGIN; the no-BEGIN retry restores to it.
        cursor.c.Save();

        // With no token at all, BEGIN is treated as absent straight away by setting bit 4.
        if (!cursor.c.MoveNext())
        {
          state |= 4u;
          parseBody = true;
        }
        else
        {
          state &= ~4u;
          savedBegin = beginToken;
          token = cursor.c.Value;

          // A token other than BEGIN leaves parseBody false, so control reaches the bit-4 check,
          // which restores the cursor and retries without BEGIN.
          if (token is null || !token.MλMatch<RObjectType>(Tokens._BEGIN, this, default(RObjectType)))
            this.MλFailed(token);
          else
          {
            this.MλMatched(token);
            beginToken = token;
            parseBody = true;
          }
        }
      }

      while (true)
      {
        if (parseBody)
        {
          parseBody = false;
          // Bit 2 is cleared for each attempt so the check below sees only statements parsed in
          // this attempt.
          state &= ~2u;
          count = statements == null ? 0 : statements.Count;

          while (true)
          {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            statement = LanguageStatement(in fragment, SemicolonFollow);

            if (FailTestOps.MλIsFail(statement))
            {
              cursor.c.Rollback();
              break;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
            state |= 2u;
            count = statements == null ? 0 : statements.Count;
          }

          // With no statement parsed, the END step is skipped and control falls to the BEGIN retry
          // or to failure.
          if ((state & 2u) != 0u)
          {
            MatcherOps.SetLength(statements, count);
            sliceStart = cursor.c.RootIndex + 1;
            // Save point before the optional END; clearing bit 1 below marks that the no-END
            // alternative has not been tried yet.
            cursor.c.Save();

            if (!cursor.c.MoveNext())
            {
              state |= 1u;
              checkSlice = true;
            }
            else
            {
              state &= ~1u;
              savedEnd = endToken;

              // END is looked for only when BEGIN was matched. Without BEGIN, checkSlice stays
              // false and the retry loop moves on to the no-END alternative.
              if (beginToken is not null)
              {
                token = cursor.c.Value;

                if (token is null || !token.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))
                  this.MλFailed(token);
                else
                {
                  this.MλMatched(token);
                  endToken = token;
                  checkSlice = true;
                }
              }
            }

            retryEnd = true;
          }
        }

        if (retryEnd)
        {
          retryEnd = false;

          // Loops over the END alternatives: first the one just parsed, then, while bit 1 is still
          // clear, the same state with END removed.
          while (true)
          {
            if (checkSlice)
            {
              checkSlice = false;
              cursor.c.CreateSlice(sliceStart, ref slice);

              // Balance check: `BEGIN s1; END` and `s1;` pass, but `BEGIN s1;` fails here with or
              // without END and so falls back to the no-BEGIN attempt.
              if (beginToken is not null && endToken is not null || beginToken is null && endToken is null)
              {
                cursor.c.SyncParent();
                return CreateWhileBeginEndBody(
                  beginToken,
                  statements,
                  endToken);
              }
            }

            // Returns to the save before END, restores endToken and checks the balance again with
            // END absent.
            if ((state & 1u) == 0u)
            {
              cursor.c.Restore();
              state |= 1u;
              endToken = savedEnd;
              checkSlice = true;
              continue;
            }

            // Both END alternatives failed; drop the save point and fall back to the BEGIN
            // alternatives.
            cursor.c.Rollback();
            break;
          }
        }

        // If BEGIN had been taken as present, retry the whole body from the save before BEGIN with
        // beginToken cleared.
        if ((state & 4u) == 0u)
        {
          cursor.c.Restore();
          state |= 4u;
          beginToken = savedBegin;
          parseBody = true;
          continue;
        }

        // Both BEGIN alternatives are exhausted, so the rule fails from its start.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
      }
    }

    /// <summary>
    /// Ordered choice between a name-colon label and a tagged label. The second is tried from the
    /// same start only when the first fails, and null is returned when neither matches.
    /// </summary>
    protected virtual SqlBaseLabel BeginLabel(
      in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default;
      int start = 0;
      SqlLabelNameColon parsedNameColon;
      SqlLabelNameColon nameColon = null;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedNameColon = LabelNameColon(in fragment);

        if (FailTestOps.MλIsFail(parsedNameColon))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          nameColon = parsedNameColon;
          cursor.c.SyncParent();
          return nameColon;
        }
      }

      cursor.c.Reset(start);

      SqlLabelTagged parsedTagged;
      SqlLabelTagged tagged = null;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedTagged = LabelTagged(in fragment);

        if (FailTestOps.MλIsFail(parsedTagged))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          tagged = parsedTagged;
          cursor.c.SyncParent();
          return tagged;
        }
      }

      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Statement rule used by every list loop above, where a fail value ends the list. Here it
    /// returns what StatementException produces; being virtual, it can be replaced in a derived
    /// parser.
    /// </summary>
    protected virtual ISqlStatement LanguageStatement(
      in Fragment<Token> s,
      FollowSet follow)
    {
      return StatementException();
    }

    #endregion
  }
}
